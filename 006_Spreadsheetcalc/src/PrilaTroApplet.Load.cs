namespace Spreadsheet.calc
{
	using System;
	
	public partial class PrilaTroApplet
	{
		/// <summary>
		/// Loads the workbook named by the page (a path or a URL); a workbook that cannot be read
		/// gives null, and the reason is printed.
		/// </summary>
		private CalcEngine LoadEngine(System.String fileName)
		{
			try
			{
				return CalcEngine.getCalcEngine(fileName);
			}
			catch (java.io.IOException e)
			{
				System.Console.Out.WriteLine(e.getMessage());
				return null;
			}
		}
	}
}
