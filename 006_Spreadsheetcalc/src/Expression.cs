namespace Spreadsheet.calc
{
	/// <summary>
	/// The expression a TableWorker holds as pending; TableWorker only stores and hands it out.
	/// </summary>
	internal class Expression
	{
	}
}
