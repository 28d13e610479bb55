namespace Spreadsheet.calc
{
	/// <summary>
	/// The thread SplashDialog starts when its OK button is pressed or its window is closed; it
	/// keeps the dialog it was started for.
	/// </summary>
	internal class DetectionThread : java.lang.Thread
	{
		private SplashDialog dialog;
		
		internal DetectionThread(SplashDialog dialog)
		{
			this.dialog = dialog;
		}
	}
}
