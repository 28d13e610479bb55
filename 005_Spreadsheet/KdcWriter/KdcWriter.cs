using System;
using System.IO;
using Spreadsheet.calc;

namespace KdcWriter
{
	/// <summary>
	/// Usage: KdcWriter workbook.xml workbook.kdc. Saves the workbook XML with Workbook.SaveKdc, then
	/// loads the file back through CalcEngine.getCalcEngine, so a workbook that does not load fails here.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 2)
			{
				Console.Error.WriteLine("usage: KdcWriter workbook.xml workbook.kdc");
				return 2;
			}
			Workbook.SaveKdc(File.ReadAllText(args[0]), new java.io.FileOutputStream(args[1]));
			CalcEngine engine = CalcEngine.getCalcEngine(args[1]);
			engine.recalc();
			Console.WriteLine(args[1] + ": " + engine.getSheetCount() + " sheet(s), " + engine.getNameCount() + " name(s)");
			return 0;
		}
	}
}
