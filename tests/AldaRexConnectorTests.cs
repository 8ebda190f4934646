/*
 * Signs a player in through the Facebook call and reads the reply's status code in the callback.
 * It then asks to extend the education club and expects a 402 reply, with the club still expired.
 */
using AldaRex;
using UnityEngine;
using Xunit;

public class AldaRexConnectorTests
{
	[Fact]
	public void FacebookSignInReplyIsParsedAndTheSubscriptionStaysUnpaid()
	{
		Game.Start();

		// -1 means no reply yet. The loop below steps at most five frames and stops as soon as the
		// callback has set a code.
		int signInCode = -1;
		new PR_User().AuthenticateWithFacebook("kid@example.com", 7, "1001", "{\"id\":\"1001\",\"name\":\"Test Kid\"}",
			www => { PR_Resource.LoadJData(www.text, out signInCode); return 0; });
		for (int i = 0; i < 5 && signInCode == -1; i++) EngineLoop.Step();

		Assert.Equal(200, signInCode);
		Assert.True(PR_User.LoggedIn);
		Assert.Equal("Test Kid", PR_User.User.name);
		Assert.True(PR_User.User.HasEducationClubExpired());

		int extendCode = -1;
		PR_User.ExtendSubscriptionDays("education_club", 30, "hiypay", "mpt", www => { extendCode = PR_Resource.GetStatusCode(www.text); return 0; });
		for (int i = 0; i < 5 && extendCode == -1; i++) EngineLoop.Step();

		Assert.Equal(402, extendCode);
		Assert.True(PR_User.User.HasEducationClubExpired());
	}
}
