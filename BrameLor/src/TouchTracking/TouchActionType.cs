/*
 * Enumerates six touch phases, from Entered through Cancelled.
 */
namespace TouchTracking
{
	public enum TouchActionType
	{
		Entered,
		Pressed,
		Moved,
		Released,
		Exited,
		Cancelled
	}
}
