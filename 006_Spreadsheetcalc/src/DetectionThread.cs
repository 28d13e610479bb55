namespace Spreadsheet.calc
{
	/// <summary>
	/// The thread SplashDialog starts when its OK button is pressed or its window is closed; it
	/// keeps the dialog it was started for. The server detection it stands for is licence machinery
	/// that is not rebuilt here (and is not to be): it has no run(), so it does nothing, nothing sets
	/// SplashDialog.detected, and no code of the product opens the splash.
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
