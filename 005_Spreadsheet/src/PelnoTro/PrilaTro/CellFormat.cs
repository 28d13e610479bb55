/*
 * Wraps a Spreadsheet.calc.CellFormat and exposes its format string read-only.
 */
namespace PelnoTro.PrilaTro
{
	/// <summary>
	/// Contains information about a PrilaTro cell
	/// </summary>
	public class CellFormat
	{
		#region Fields
		private Spreadsheet.calc.CellFormat myRawCellFormat;
		#endregion

		#region Constructors
		/// <summary>
		/// Stores fmt as given with no null check, so a null fmt fails only when Format is read.
		/// </summary>
		internal CellFormat(Spreadsheet.calc.CellFormat fmt)
		{
			myRawCellFormat = fmt;
		}
		#endregion

		#region Properties
		public virtual string Format
		{
			get
			{
				return myRawCellFormat.getFormat();
			}
		}
		#endregion
	}
}
