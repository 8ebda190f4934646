using Xunit;

public class TextConversionTests
{
	[Theory]
	[InlineData("မြန်မာ", "\u103B\u1019\u1014\u1039\u1019\u102C")]
	[InlineData("သင်္ချိုင်း", "\u101E\u1001\u1064\u103A\u102D\u1033\u1004\u1039\u1038")]
	[InlineData("ကျွန်တော်", "\u1000\u107D\u103C\u1014\u1039\u1031\u1010\u102C\u1039")]
	[InlineData("ဗုဒ္ဓ", "\u1017\u102F\u1012\u1076")]
	[InlineData("ရှေ့", "\u1031\u101B\u103D\u1095")]
	public void UnicodeAndZawgyiConvertBothWays(string unicode, string zawgyi)
	{
		Assert.Equal(zawgyi, PR_CodeConverter.ConvertUnicodeToZawgyi(unicode));
		Assert.Equal(unicode, PR_CodeConverter.ConvertZawgyiToUnicode(zawgyi));
	}
}
