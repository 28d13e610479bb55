namespace Spreadsheet.calc
{
	/// <summary>
	/// <p>This interface defines how a viewer that is implemented by the user
	/// is called to display the data of a CalcEngine.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterface]
	public interface ISheetViewer
	{
		/// <summary>
		/// This method displays the data from the CalcEngine.
		/// </summary>
		/// <param name="frame">
		/// the current frame that owns the calculator.
		/// </param>
		/// <param name="eng">
		/// The CalcEngine containing the sheet to display.
		/// </param>
		void  displayKDSheetViewer(java.awt.Frame frame, CalcEngine eng);
	}
}
