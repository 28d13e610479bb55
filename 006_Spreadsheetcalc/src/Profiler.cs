namespace Spreadsheet.calc {
	/// <summary>
	/// Declares no members.
	/// </summary>
	internal class Profiler {
	}
}
