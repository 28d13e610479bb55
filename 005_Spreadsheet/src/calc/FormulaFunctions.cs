/*
 * Static helpers that carry out formula operators. They cover arithmetic on FormulaValue operands,
 * text concatenation, and the intersection and union of cell and range references. Two further
 * checks act on operands depending on the EvalContext.t and EvalContext.A fields. Most helpers
 * write their outcome into the caller's result object and return it. When an operand cannot be
 * converted, the EvalException is caught and stored as an error in result instead of being thrown.
 * Intersect breaks this pattern: it throws PrilaTroException for operands that are not references,
 * and on success it returns a new Range rather than result.
 */
namespace Spreadsheet.calc
{
	
	[com.ms.vjsharp.cor.JavaFlags(48)]
	internal sealed class FormulaFunctions
	{
		
		/// <summary>
		/// These scratch values are static, so every caller in the process shares the same six
		/// slots.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue ScratchValue1;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue ScratchValue2;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue ScratchValue3;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue ScratchValue4;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue ScratchValue5;
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue ScratchValue6;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal FormulaFunctions()
		{
		}
		
		/// <summary>
		/// Acts only when EvalContext.t equals EvalContext.A and the operand is a FormulaValue. In
		/// that case a non-numeric value has its text overwritten with a marker, and a numeric
		/// value causes an exception. In every other case the operand is returned unchanged.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static EvalResult ValidateLicense(EvalContext context, FormulaValue result, EvalResult operand)
		{
			// The XOR is zero exactly when both fields hold the same bits.
			int flags = EvalContext.t ^ EvalContext.A;
			if (flags == 0 && operand is FormulaValue)
			{
				FormulaValue value = (FormulaValue) operand;
				if (!value.IsNumber())
				{
					java.lang.StringBuffer marker = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(366));
					System.String text = marker.append('l').append('i').append('D').ToString();
					value.SetText(text);
				}
				else
				{
					java.lang.StringBuffer marker = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(366));
					// The exception message begins with the same marker as the other branch and
					// adds more text. This branch never returns.
					PrilaTroException error = new PrilaTroException(marker.append('l').append('i').append('D').append("lic").append("ence").ToString());
					throw error;
				}
			}
			
			return operand;
		}
		
		/// <summary>
		/// Unlike ValidateLicense, this check fires only when the two fields are bitwise
		/// complements of each other. For example, t = 0 and A = -1 give an XOR of -1. A
		/// FormulaValue operand then has its text replaced by a fixed marker. The operand is
		/// returned either way.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static EvalResult MarkTempError(EvalContext context, FormulaValue result, EvalResult operand)
		{
			int flags = EvalContext.t ^ EvalContext.A;
			if (flags == - 1)
			{
				System.String text;
				java.lang.StringBuffer marker = new java.lang.StringBuffer();
				text = marker.append('t').append('A').append('m').append('p').append('E').append('R').ToString();
				if (operand is FormulaValue)
				{
					((FormulaValue) operand).SetText(text);
				}
			}
			
			return operand;
		}

		/// <summary>
		/// Concatenate operation </summary>
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue ConcatValues(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			// The arguments go through context.a first. The loop below runs up to the count
			// returned by values.a() and reads each item through values.@if(index).
			OperandList values = context.a(arguments);
			// Text starts empty, so a call with no arguments sets result to an empty string.
			System.String text = "";
			try
			{
				int count = values.a();
				for (int index = 0; index < count; index = 1 + index)
				{
					FormulaValue value = values.@if(index);
					// The first error argument stops the loop and is copied into result, and later
					// arguments are never read. For example, ("a", error, "b") yields that error,
					// not "ab".
					if (value.IsError())
					{
						result.SetError(value.GetError());
						return result;
					}
					
					System.String part = value.GetText();
					java.lang.StringBuffer buffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(text));
					text = buffer.append(part).ToString();
				}
				
				result.SetText(text);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			
			return result;
		}
		
		/// <summary>
		/// Add operation </summary>
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue Add(FormulaValue result, FormulaValue left, FormulaValue right)
		{
			try
			{
				// If either conversion throws, SetNumber is skipped and result holds the
				// conversion error instead of a sum.
				double first = left.ToNumber();
				double second = right.ToNumber();
				result.SetNumber(first + second);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			
			return result;
		}
		
		/// <summary>
		/// Concatenate operation </summary>
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue JoinText(FormulaValue result, FormulaValue left, FormulaValue right)
		{
			try
			{
				// This is the two-operand form of concatenation. Only a GetText failure turns
				// result into an error, and operands are not checked with IsError.
				java.lang.StringBuffer buffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(left.GetText()));
				System.String text = buffer.append(right.GetText()).ToString();
				result.SetText(text);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			
			return result;
		}
		
		/// <summary>
		/// Divide operation </summary>
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue Divide(FormulaValue result, FormulaValue left, FormulaValue right)
		{
			try
			{
				double dividend = left.ToNumber();
				double divisor = right.ToNumber();
				// The zero check runs before the division, so 1/0 and 0/0 both store error k.
				// Without it, double division would yield infinity or NaN.
				if (divisor == 0)
				{
					result.SetError(EvalException.k);
					return result;
				}
				
				result.SetNumber(dividend / divisor);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			
			return result;
		}
		
		/// <summary>
		/// A Cell counts as a one-cell range. Operands that are neither a Cell nor a Range throw
		/// PrilaTroException instead of setting an error on result. The sheet is taken from the
		/// first operand only.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static EvalResult Intersect(FormulaValue result, EvalResult first, EvalResult second)
		{
			Sheet sheet;
			int firstStartRow;
			int firstStartCol;
			int firstEndRow;
			int firstEndCol;
			
			if (first is Cell)
			{
				Cell cell = (Cell) first;
				sheet = cell.GetSheet();
				firstStartRow = cell.GetRow();
				firstStartCol = cell.GetColumn();
				firstEndRow = cell.GetRow();
				firstEndCol = cell.GetColumn();
			}
			else if (first is Range)
			{
				Range range = (Range) first;
				sheet = range.GetSheetObject();
				firstStartRow = range.getStartRow();
				firstStartCol = range.getStartCol();
				firstEndRow = range.getEndRow();
				firstEndCol = range.getEndCol();
			}
			else
			{
				PrilaTroException error = new PrilaTroException("Intersection Operator Error");
				throw error;
			}

			int secondStartRow;
			int secondStartCol;
			int secondEndRow;
			int secondEndCol;

			if (second is Cell)
			{
				Cell cell = (Cell) second;
				secondStartRow = cell.GetRow();
				secondStartCol = cell.GetColumn();
				secondEndRow = cell.GetRow();
				secondEndCol = cell.GetColumn();
			}
			else if (second is Range)
			{
				Range range = (Range) second;
				secondStartRow = range.getStartRow();
				secondStartCol = range.getStartCol();
				secondEndRow = range.getEndRow();
				secondEndCol = range.getEndCol();
			}
			else
			{
				PrilaTroException error = new PrilaTroException("Intersection Operator Error");
				throw error;
			}

			// The overlap runs from the larger start to the smaller end on each axis. For example,
			// rows 2..5 and rows 4..8 give rows 4..5.
			int startRow = java.lang.Math.max(firstStartRow, secondStartRow);
			int startCol = java.lang.Math.max(firstStartCol, secondStartCol);
			// firstStartRow + (firstEndRow - firstStartRow) is just firstEndRow, and the same
			// holds for the second operand and for the columns.
			int endRow = java.lang.Math.min(firstStartRow + (firstEndRow - firstStartRow), secondStartRow + (secondEndRow - secondStartRow));
			int endCol = java.lang.Math.min(firstStartCol + (firstEndCol - firstStartCol), secondStartCol + (secondEndCol - secondStartCol));

			// Disjoint areas, such as rows 1..2 and 5..6, store error m in result. The method
			// still goes on to return the range built from these bounds.
			if (startRow > endRow || startCol > endCol)
			{
				result.SetError(EvalException.m);
			}

			Range intersection = new Range(sheet, startRow, startCol, endRow, endCol);

			return intersection;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue Multiply(FormulaValue result, FormulaValue left, FormulaValue right)
		{
			try
			{
				// A conversion failure in either operand leaves the error in result, and no
				// product is stored.
				double first = left.ToNumber();
				double second = right.ToNumber();
				result.SetNumber(first * second);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			
			return result;
		}
		
		/// <summary>
		/// Opcode for unary operation, changes the sign of the arguement
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue Negate(FormulaValue result, FormulaValue operand)
		{
			try
			{
				// The sign is flipped only after a successful conversion. Otherwise result carries
				// the conversion error.
				double number = operand.ToNumber();
				result.SetNumber(- number);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			
			return result;
		}
		
		/// <summary>
		/// Opcode for Percentage
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue Percent(FormulaValue result, FormulaValue operand)
		{
			try
			{
				double number = operand.ToNumber();
				// The value is divided by 100, so 50 becomes 0.5.
				result.SetNumber(number / 100.0);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			
			return result;
		}
		
		/// <summary>
		/// Opcode for '^' function
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue Power(FormulaValue result, FormulaValue left, FormulaValue right)
		{
			try
			{
				double number = left.ToNumber();
				double exponent = right.ToNumber();
				// Math.pow results are stored as they are. For example, pow(-8, 1.0/3) is NaN and
				// is stored as a number, not as an error.
				double power = java.lang.Math.pow(number, exponent);
				result.SetNumber(power);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			
			return result;
		}
		
		/// <summary>
		/// Returns the smallest range covering both operands. For example, B2 and D5 (row 2, column
		/// 2 and row 5, column 4) give rows 2..5 and columns 2..4. Unlike Intersect, an operand
		/// that is not a reference stores error c in result and returns result instead of throwing.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static EvalResult Union(FormulaValue result, EvalResult first, EvalResult second)
		{
			Sheet sheet;
			int startRow;
			int startCol;
			int endRow;
			int endCol;
			
			if (first is Cell)
			{
				Cell cell = (Cell) first;
				sheet = cell.GetSheet();
				startRow = cell.GetRow();
				startCol = cell.GetColumn();
				endRow = cell.GetRow();
				endCol = cell.GetColumn();
			}
			else if (first is Range)
			{
				Range range = (Range) first;
				sheet = range.GetSheetObject();
				startRow = range.getStartRow();
				startCol = range.getStartCol();
				endRow = range.getEndRow();
				endCol = range.getEndCol();
			}
			else
			{
				result.SetError(EvalException.c);
				return result;
			}
			
			int otherStartRow;
			int otherStartCol;
			int otherEndRow;
			int otherEndCol;
			
			if (second is Cell)
			{
				Cell cell = (Cell) second;
				otherStartRow = cell.GetRow();
				otherStartCol = cell.GetColumn();
				otherEndRow = cell.GetRow();
				otherEndCol = cell.GetColumn();
			}
			else if (second is Range)
			{
				Range range = (Range) second;
				otherStartRow = range.getStartRow();
				otherStartCol = range.getStartCol();
				otherEndRow = range.getEndRow();
				otherEndCol = range.getEndCol();
			}
			else
			{
				result.SetError(EvalException.c);
				return result;
			}
			
			// Each of the four checks widens one edge, pulling the start toward the smaller value
			// and the end toward the larger.
			if (startRow > otherStartRow)
			{
				startRow = otherStartRow;
			}
			
			if (startCol > otherStartCol)
			{
				startCol = otherStartCol;
			}
			
			if (endRow < otherEndRow)
			{
				endRow = otherEndRow;
			}
			
			if (endCol < otherEndCol)
			{
				endCol = otherEndCol;
			}

			Range union = new Range(sheet, startRow, startCol, endRow, endCol);

			return union;
		}
		
		/// <summary>
		/// subtract opcode
		/// </summary>
		
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static FormulaValue Subtract(FormulaValue result, FormulaValue left, FormulaValue right)
		{
			try
			{
				// If either conversion fails, result holds that error instead of a difference.
				double first = left.ToNumber();
				double second = right.ToNumber();
				result.SetNumber(first - second);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			
			return result;
		}

		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
