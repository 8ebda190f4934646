/*
 * Payment result interface that adds a 64-bit ErrorCode to the members of IResult.
 */
namespace Facebook.Unity
{
	public interface IPayResult : IResult
	{
		long ErrorCode
		{
			get;
		}
	}
}
