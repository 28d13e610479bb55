/*
 * Represents spreadsheet error values such as #DIV/0! and #N/A as eight shared instances, one per
 * code 0 to 7, with code 0 standing for no error text. FromText maps error text to a code and
 * FromCode maps the code to the shared instance, so equal texts yield the same object; ToString
 * maps back to the text. Equals compares codes only. SetCustomMessage is static, so once it is
 * called, every instance returns that text from ToString, whatever its code.
 */
namespace Spreadsheet.calc {
		
	using System;
	
	/**
	 * errorコードを列挙的に定数化したクラス
	 */
	[Serializable]
		public class FormulaError : Exception {
		private const long serialVersionUID = 1240786069969499840L;
		private static bool hasCustomText;
		private static String customText;
		protected internal const sbyte CodeEmpty = 0;
		private const sbyte CodeNull = 1;
		private const sbyte CodeDivZero = 2;
		private const sbyte CodeValue = 3;
		private const sbyte CodeRef = 4;
		private const sbyte CodeName = 5;
		private const sbyte CodeNum = 6;
		private const sbyte CodeNotAvailable = 7;
		private static String emptyText;
		private static String nullText;
		private static String divZeroText;
		private static String valueText;
		private static String refText;
		private static String nameText;
		private static String numText;
		private static String notAvailableText;
		
		public static FormulaError Empty;
		public static FormulaError NullRef;
		public static FormulaError DivZero;
		public static FormulaError ValueError;
		public static FormulaError RefError;
		public static FormulaError NameError;
		public static FormulaError NumError;
		public static FormulaError NotAvailable;
		private sbyte code;
		
		static FormulaError() {
			Empty = new FormulaError(CodeEmpty);
			NullRef = new FormulaError(CodeNull);
			DivZero = new FormulaError(CodeDivZero);
			ValueError = new FormulaError(CodeValue);
			RefError = new FormulaError(CodeRef);
			NameError = new FormulaError(CodeName);
			NumError = new FormulaError(CodeNum);
			NotAvailable = new FormulaError(CodeNotAvailable);
		}
		
		private FormulaError(sbyte code) {
			this.code = code;
		}
		
		public sealed override bool Equals(Object obj) {
			FormulaError other = obj as FormulaError;
			if (other != null && code == other.code)
				return true;
			else
				return false;
		}
		
		protected internal sbyte GetCode() {
			return code;
		}
		
		/// <summary>
		/// Matching is exact and case-sensitive; any other text, including "#null!", returns 0, and
		/// a null text throws on the Equals call.
		/// </summary>
		private static sbyte ParseCode(String text) {
			if (text.Equals("#N/A"))
				return 7;
			if (text.Equals("#REF!"))
				return 4;
			if (text.Equals("#DIV/0!"))
				return 2;
			if (text.Equals("#NULL!"))
				return 1;
			if (text.Equals("#NUM!"))
				return 6;
			if (text.Equals("#VALUE!"))
				return 3;
			if (text.Equals("#NAME?"))
				return 5;
			return 0;
		}

		/// <summary>
		/// Codes outside 1 to 7 fall back to Empty rather than failing.
		/// </summary>
		protected internal static FormulaError FromCode(sbyte code) {
			switch (code) {
				case 1:
					return NullRef;
				
				case 2:
					return DivZero;
				
				case 3:
					return ValueError;
				
				case 4:
					return RefError;
				
				case 5:
					return NameError;
				
				case 6:
					return NumError;
				
				case 7:
					return NotAvailable;
				}
			return Empty;
		}
		
		/// <summary>
		/// Example: "#REF!" parses to 4 and comes back as RefError, whose ToString is "#REF!"
		/// unless a custom message is set.
		/// </summary>
		protected internal static FormulaError FromText(String text) {
			sbyte parsed = ParseCode(text);
			return FromCode(parsed);
		}
		
		/// <summary>
		/// Nothing here sets hasCustomText back to false, so the override stays in effect for every
		/// instance from then on.
		/// </summary>
		protected internal static void SetCustomMessage(String text) {
			hasCustomText = true;
			customText = text;
		}
		
		public override String ToString() {
			if (hasCustomText) {
				return customText;
			}
			switch (code) {
				
				case 1:
					return "#NULL!";
				
				case 2:
					return "#DIV/0!";
				
				case 3:
					return "#VALUE!";
				
				case 4:
					return "#REF!";
				
				case 5:
					return "#NAME?";
				
				case 6:
					return "#NUM!";
				
				case 7:
					return "#N/A";
				}
			return "";
		}
		}
}
