/*
 * Converts whole numbers between binary, octal, decimal and hexadecimal text. Each method parses
 * its argument's text with java.lang.Long.parseLong in the source radix. It then either stores the
 * value as a number or formats it with Long.toBinaryString, toOctalString or toHexString. Every
 * method fills the result object the caller supplies and returns that same object, so a
 * FormulaError raised inside becomes the result's error instead of escaping. The Places variants
 * pass the formatted digits to PadToPlaces, which left-pads them with zeros from the static zeros
 * string to a requested width, or reports #NUM! when the digits do not fit.
 */
using System;
using com.ms.vjsharp.util;

namespace Spreadsheet.calc {

	/// <summary>
	/// Holds no instance state; the two static fields are set once in the static constructor, and
	/// every conversion writes into the result object it is given.
	/// </summary>
	internal sealed class BaseConversions {
		#region Static fields defined in this class

		/// <summary>
		/// Source of padding for PadToPlaces: the padded text is this run of zeros followed by the
		/// digits, so its length bounds the widest result PadToPlaces can build.
		/// </summary>
		private static System.String zeros;

		private static int defaultPlaces;

		#endregion Static fields defined in this class



		internal BaseConversions() {
		}

		protected internal static CalcValue BinToDec(CalcValue result, CalcValue value) {
            try
            {
			// The value is read as text in base 2. Parsing errors from Long.parseLong are not
			// FormulaError; the dispatcher (UserFunctionCall) turns them into #NUM!.
			long number = java.lang.Long.parseLong(value.AsText(), 2);
			// Binary "1010" parses to 10 and is stored as a number rather than as text.
			result.SetNumber(number);
            }
            catch (FormulaError error)
            {
			    // A FormulaError raised while reading the argument or storing the value replaces
			    // the result with that error; every conversion below repeats this pattern.
			    result.SetError(error);
                return result;
            }         
            return result;
		}

		protected internal static CalcValue BinToOct(CalcValue result, CalcValue value) {
            try
            {
                long number = java.lang.Long.parseLong(value.AsText(), 2);
                // The octal text has no leading zeros: binary "111111" parses to 63 and is written
                // as "77".
                string digits = java.lang.Long.toOctalString(number);
			    result.SetText(digits);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }         
            return result;
		}

		protected internal static CalcValue BinToOctPlaces(CalcValue result, CalcValue value, CalcValue places) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText(), 2);
			System.String digits = java.lang.Long.toOctalString(number);
			// Binary "101" gives octal "5"; with places 3 PadToPlaces turns it into "005".
			PadToPlaces(result, digits, places);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }           
            return result;
		}

		protected internal static CalcValue DecToBin(CalcValue result, CalcValue value) {
            try
            {
			// With no radix argument, parseLong reads base-10 integer text, so the argument's text
			// must be a plain integer such as "10".
			long number = java.lang.Long.parseLong(value.AsText());
			// For a negative input, toBinaryString gives the 64-bit two's-complement form, so -1
			// becomes sixty-four 1 digits, while 10 gives "1010".
			System.String digits = java.lang.Long.toBinaryString(number);
			result.SetText(digits);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }           
            return result;
		}

		protected internal static CalcValue DecToBinPlaces(CalcValue result, CalcValue value, CalcValue places) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText());
            System.String digits = java.lang.Long.toBinaryString(number);
			PadToPlaces(result, digits, places);
		    }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }             
            return result;
		}

		protected internal static CalcValue DecToHex(CalcValue result, CalcValue value) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText());
            // toHexString writes lowercase letters, so 255 gives "ff"; a negative input gives all
            // 16 hex digits, and -1 becomes "ffffffffffffffff".
            System.String digits = java.lang.Long.toHexString(number);
			result.SetText(digits);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }            
            return result;
		}

		protected internal static CalcValue DecToHexPlaces(CalcValue result, CalcValue value, CalcValue places) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText());
            System.String digits = java.lang.Long.toHexString(number);
			// 255 with places 4 becomes "00ff"; with places 1 the two digits exceed the width, so
			// the result is #NUM!.
			PadToPlaces(result, digits, places);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }           
            return result;
		}

		protected internal static CalcValue DecToOct(CalcValue result, CalcValue value) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText());
			System.String digits = java.lang.Long.toOctalString(number);
			result.SetText(digits);
		    }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }            
            return result;
		}

		protected internal static CalcValue DecToOctPlaces(CalcValue result, CalcValue value, CalcValue places) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText());
            System.String digits = java.lang.Long.toOctalString(number);
			PadToPlaces(result, digits, places);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }            
            return result;
		}

		protected internal static CalcValue HexToBin(CalcValue result, CalcValue value) {
            try
            {
			// With radix 16, parseLong accepts hex letters in either case, so "FF" and "ff" both
			// parse to 255.
			long number = java.lang.Long.parseLong(value.AsText(), 16);
            System.String digits = java.lang.Long.toBinaryString(number);
			result.SetText(digits);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }           
            return result;
		}

		protected internal static CalcValue HexToBinPlaces(CalcValue result, CalcValue value, CalcValue places) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText(), 16);
            System.String digits = java.lang.Long.toBinaryString(number);
			PadToPlaces(result, digits, places);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }           
            return result;
		}

		protected internal static CalcValue HexToDec(CalcValue result, CalcValue value) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText(), 16);
			// Hex "FF" is stored as the number 255.
			result.SetNumber((System.Double)number);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }           
            return result;
		}

		protected internal static CalcValue HexToOct(CalcValue result, CalcValue value) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText(), 16);
			System.String digits = java.lang.Long.toOctalString(number);
			result.SetText(digits);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }         
            return result;
		}

		protected internal static CalcValue HexToOctPlaces(CalcValue result, CalcValue value, CalcValue places) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText(), 16);
			System.String digits = java.lang.Long.toOctalString(number);
			PadToPlaces(result, digits, places);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }          
            return result;
		}

		protected internal static CalcValue OctToBin(CalcValue result, CalcValue value) {
            try
            {
			// Radix 8 rejects the digits 8 and 9; octal "17" parses to 15 and is written as
			// "1111".
			long number = java.lang.Long.parseLong(value.AsText(), 8);
			System.String digits = java.lang.Long.toBinaryString(number);
			result.SetText(digits);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }           
            return result;
		}

		protected internal static CalcValue OctToBinPlaces(CalcValue result, CalcValue value, CalcValue places) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText(), 8);
			System.String digits = java.lang.Long.toBinaryString(number);
			PadToPlaces(result, digits, places);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }        
            return result;
		}

		protected internal static CalcValue OctToDec(CalcValue result, CalcValue value) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText(), 8);
			result.SetNumber((System.Double)number);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }          
            return result;
		}

		protected internal static CalcValue OctToHex(CalcValue result, CalcValue value) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText(), 8);
			System.String digits = java.lang.Long.toHexString(number);
			result.SetText(digits);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }  
            return result;
		}

		protected internal static CalcValue OctToHexPlaces(CalcValue result, CalcValue value, CalcValue places) {
            try
            {
			long number = java.lang.Long.parseLong(value.AsText(), 8);
			System.String digits = java.lang.Long.toHexString(number);
			PadToPlaces(result, digits, places);
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
                return result;
            }  
            return result;
		}

		/// <summary>
		/// Writes the digits into result, left-padded with zeros to exactly the width given by
		/// places. It builds the zeros string followed by the digits and keeps the last width
		/// characters. Nothing is returned; the outcome lives only in result.
		/// </summary>
		private static void PadToPlaces(CalcValue result, System.String digits, CalcValue places) {
			int width = 0;
            
            try
			{
                // A places argument that is not a valid number leaves width at 0, so any non-empty
                // digit string fails the next check and produces #NUM!.
                if (places.IsValidNumber())
			    {
				    width = Utilities.doubleToInt(places.AsNumber());
			    }           
				// Digits wider than the requested places are an error rather than being cut:
				// "1010" with places 3 gives #NUM!, while places 4 passes.
				if (width < digits.Length)
				{
					result.SetError(FormulaError.NumError);
					return ;
				}             
				// Example: digits "101" with width 5 first becomes the zeros followed by "101",
				// and Substring keeps the final 5 characters, "00101"; when width equals the digit
				// count, the digits come back unchanged.
				System.Text.StringBuilder builder = new System.Text.StringBuilder(zeros);
				digits = System.String.Concat(builder.Append(digits).ToString());
				digits = digits.Substring(digits.Length - width);
				result.SetText(digits);
			}
            catch (FormulaError error)
            {
				// A FormulaError raised while reading places is recorded in result, the same way
				// the public conversions handle theirs.
				result.SetError(error);
                return;
			}         
            return ;
		}

		/// <summary>
		/// The static constructor runs before any conversion, so zeros is ready when PadToPlaces
		/// first reads it.
		/// </summary>
		static BaseConversions() {
			zeros = "000000000000000000000000000000000000000000000000000000000000";		
			defaultPlaces = 10;

		}

	}
}
