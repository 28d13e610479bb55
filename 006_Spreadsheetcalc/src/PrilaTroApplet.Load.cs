namespace Spreadsheet.calc
{
	using System;
	
	public partial class PrilaTroApplet
	{
		/// <summary>
		/// Loads the workbook named by the page, a name relative to the page's document base (or
		/// a full URL); a workbook that cannot be read gives null, and the reason is printed.
		/// </summary>
		private CalcEngine LoadEngine(System.String fileName)
		{
			try
			{
				java.net.URL url = new java.net.URL(this.getDocumentBase(), fileName);
				return CalcEngine.getCalcEngine(url.toExternalForm());
			}
			catch (java.io.IOException e)
			{
				System.Console.Out.WriteLine(e.getMessage());
				return null;
			}
		}
	}
}
