/*
 * Store event outcomes valued 0 to 3; Successful is 0 and so is the default value.
 */
namespace DingaStore
{
	public enum DingaStoreEventType
	{
		Successful,
		Illegal,
		Failed,
		Unknown
	}
}
