/*
 * Lists the results that networks report to listeners through EventResult.
 */
namespace Plugin
{
	public enum EventTypes
	{
		FetchFailed,
		FetchSuccess,
		Failed,
		Opened,
		Skipped,
		Finished,
		Closed
	}
}
