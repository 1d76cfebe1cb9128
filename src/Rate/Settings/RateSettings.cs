/*
 * Holds values that the game's GetSettings returns and that StartWithDelegate reads once.
 */
namespace ElmeMex.Rate.Settings
{
	public class RateSettings
	{
		//Core Settings
		public int QuestionLimitPerVersion { get; set; }
		public double MinimumActiveTimePerSession { get; set; }
		//UI Settings
		public bool WillUseNativePopup { get; set; }
		/// <summary>
		/// Each Texts field is read at start, so Texts must be set.
		/// </summary>
		public RateTextsConfig Texts { get; set; }
	}

	public class RateTextsConfig
	{
		public string Title { get; set; }
		public string Message { get; set; }
		public string OkButton { get; set; }
		/// <summary>
		/// LaterButton fills the native cancel label, and OkButton fills the rate label.
		/// </summary>
		public string LaterButton { get; set; }
	}
}
