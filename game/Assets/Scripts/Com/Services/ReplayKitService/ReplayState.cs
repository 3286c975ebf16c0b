/*
 * Names the three replay states: start, end and discard.
 */
namespace Assets.Scripts.Com.Services.ReplayKitService
{
	public enum ReplayState
	{
		start,
		end,
		discard
	}
}
