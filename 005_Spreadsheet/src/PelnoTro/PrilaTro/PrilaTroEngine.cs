/*
 * Wraps a CalcEngine as a designer component whose settings can be given before any workbook is
 * loaded. Active sheet, formula overwrite and auto persist are kept in fields; setting FileName
 * loads the engine and then applies them, and setting them afterwards also passes them straight to
 * the engine. Calls that read or change the workbook go through the Engine property, which fails
 * until a workbook is loaded, and through Call, which turns engine exceptions into this
 * namespace's exception types.
 */
using System;
using System.ComponentModel;
using Spreadsheet.calc;

namespace PelnoTro.PrilaTro
{
	/// <summary>
	/// The kinds of cell content, with the engine's codes.
	/// </summary>
	public enum CellType
	{
		/// <summary>
		/// Each member equals its engine code, so GetCellType can cast the engine's int straight to
		/// this enum.
		/// </summary>
		Formula = CalcEngine.FORMULA,
		Blank = CalcEngine.EMPTY,
		Number = CalcEngine.NUM,
		Text = CalcEngine.TXT,
		Boolean = CalcEngine.BOOL,
		Error = CalcEngine.ERR,
		Date = CalcEngine.DATE
	}

	/// <summary>
	/// The engine keeps no cell protection: formula cells are the ones a grid must not write back,
	/// so Unprotected is compared with the cell kind.
	/// </summary>
	public sealed class PrilaTroCellProtection
	{
		public const CellType Unprotected = CellType.Formula;

		private PrilaTroCellProtection()
		{
		}
	}

	/// <summary>
	/// A designer component over one calculation engine. Setting FileName loads the workbook; the
	/// settings given before that apply to the loaded workbook. Engine errors reach callers as
	/// PrilaTroException, circular references as CircularReferenceException.
	/// </summary>
	public class PrilaTroEngine : Component
	{
		private CalcEngine engine;
		private string fileName;
		/// <summary>
		/// Int32.MinValue means no index was given; it is never passed to the engine.
		/// </summary>
		private int activeSheetIndex = Int32.MinValue;
		private string activeSheetName;
		private bool allowCellFormulaOverwrite;
		private bool autoPersist = true;

		public PrilaTroEngine()
		{
		}

		/// <summary>
		/// The engine's circular reference exception becomes this namespace's one, keeping only the
		/// message; a PrilaTroException, such as the one the Engine property throws, passes through
		/// unchanged, and anything else is wrapped with the original as its inner exception.
		/// </summary>
		private static Exception Wrap(Exception e)
		{
			if (e is Spreadsheet.calc.CircularReferenceException)
				return new CircularReferenceException(e.Message);
			if (e is PrilaTroException)
				return e;
			return new PrilaTroException(e.Message, e);
		}

		private CalcEngine Engine
		{
			get
			{
				if (engine == null)
					throw new PrilaTroException("No workbook is loaded: set FileName first.");
				return engine;
			}
		}

		[DefaultValue(null)]
		public string FileName
		{
			get { return fileName; }
			set
			{
				// The name is stored before loading, so it stays set even when the load throws; a
				// null name only clears it, and an engine already loaded stays in use.
				fileName = value;
				if (value == null)
					return;
				try
				{
					engine = CalcEngine.getCalcEngine(value);
					engine.setAllowCellFormulaOverwrite(allowCellFormulaOverwrite);
					engine.setAutoPersist(autoPersist);
					// A sheet name wins over an index here, and setting the index clears the name,
					// so the later of the two setters decides.
					if (activeSheetName != null)
						engine.setActiveSheet(activeSheetName);
					else if (activeSheetIndex != Int32.MinValue)
						engine.setActiveSheet(activeSheetIndex);
				}
				catch (Exception e)
				{
					throw Wrap(e);
				}
			}
		}

		/// <summary>The active sheet, counted from 1.</summary>
		public int ActiveSheetIndex
		{
			get { return engine == null ? activeSheetIndex : engine.getActiveSheetIndex(); }
			set
			{
				activeSheetIndex = value;
				activeSheetName = null;
				// Before a load the value only waits in the field; setting Int32.MinValue goes
				// back to no index given.
				if (engine != null && value != Int32.MinValue)
					Call(() => engine.setActiveSheet(value));
			}
		}

		public string ActiveSheetName
		{
			get { return engine == null ? activeSheetName : engine.getActiveSheetName(); }
			set
			{
				activeSheetName = value;
				if (engine != null && value != null)
					Call(() => engine.setActiveSheet(value));
			}
		}

		public bool AllowCellFormulaOverwrite
		{
			get { return allowCellFormulaOverwrite; }
			set
			{
				allowCellFormulaOverwrite = value;
				if (engine != null)
					engine.setAllowCellFormulaOverwrite(value);
			}
		}

		public bool AutoPersist
		{
			get { return autoPersist; }
			set
			{
				autoPersist = value;
				if (engine != null)
					engine.setAutoPersist(value);
			}
		}

		/// <summary>
		/// The Browsable(false) properties are hidden from the designer's property grid, since they
		/// read the loaded workbook and throw until FileName is set.
		/// </summary>
		[Browsable(false)]
		public int SheetCount
		{
			get { return Call(() => Engine.getSheetCount()); }
		}

		[Browsable(false)]
		public int StaticMaxRow
		{
			get { return Call(() => Engine.getStaticMaxRow()); }
		}

		[Browsable(false)]
		public int StaticMaxCol
		{
			get { return Call(() => Engine.getStaticMaxCol()); }
		}

		[Browsable(false)]
		public string WorkbookName
		{
			get { return Call(() => Engine.getWorkbookName()); }
		}

		private static T Call<T>(Func<T> call)
		{
			try
			{
				return call();
			}
			catch (Exception e)
			{
				throw Wrap(e);
			}
		}

		private static void Call(Action call)
		{
			// Adapts an Action to the Func overload by returning a dummy 0, so both share one
			// wrapping path.
			Call(() => { call(); return 0; });
		}

		public static string GetColumnHeaderTextFromNumber(int column)
		{
			// Static and not wrapped, as it needs no loaded workbook.
			return CalcEngine.getColumnHeaderTextFromNumber(column);
		}

		public string GetSheetName(int sheetIndex)
		{
			return Call(() => Engine.getSheetName(sheetIndex));
		}

		public int GetSheetIndex(string sheetName)
		{
			return Call(() => Engine.getSheetIndex(sheetName));
		}

		public void Recalc()
		{
			Call(() => Engine.recalc());
		}

		public CellType GetCellType(int row, int col)
		{
			return (CellType)Call(() => Engine.getCellType(row, col));
		}

		public string GetFormattedText(int row, int col)
		{
			return Call(() => Engine.getFormattedText(row, col));
		}

		public void SetText(int row, int col, string text)
		{
			Call(() => Engine.setText(row, col, text));
		}

		public void SetValue(int row, int col, string value)
		{
			Call(() => Engine.setValue(row, col, value));
		}

		public double GetNumberFromNamedCell(string name)
		{
			return Call(() => Engine.getNumberFromNamedCell(name));
		}

		public string GetTextFromNamedCell(string name)
		{
			return Call(() => Engine.getTextFromNamedCell(name));
		}

		public void SetNumberInNamedCell(string name, double value)
		{
			Call(() => Engine.setNumberInNamedCell(name, value));
		}

		public void SetValueInNamedCell(string name, string value)
		{
			Call(() => Engine.setValueInNamedCell(name, value));
		}

		public double[] GetNumberArrayFrom1DRange(string name)
		{
			return Call(() => Engine.getNumberArrayFrom1DRange(name));
		}
	}
}
