/*
 * Holds values that StartNewsfeed reads once and hands to the native newsfeed before starting it.
 */
namespace ElmeMex.Newsfeed.Settings
{
	public class NewsfeedSettings
	{
		public string ApplicationId { get; set; }
		public string DeviceId { get; set; }
		public bool IsSandbox { get; set; }
		public bool HasToShowBadge { get; set; }
		public int MinimumSessionDuration { get; set; }
	}
}
