/*
 * Holds a long Min and Max together with a HasValue flag.
 */
namespace Spreadsheet.calc {
	internal class NumericRange {
		internal bool HasValue;
		internal long Min;
		internal long Max;
		
		internal NumericRange() {
		}
	}
}
