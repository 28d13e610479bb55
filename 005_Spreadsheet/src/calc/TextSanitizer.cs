namespace Spreadsheet.calc
{
	using System;
	
	/// <summary>
	/// Contains Utility Functions for String manipulation
	/// </summary>
	public sealed class TextSanitizer
	{
		
		public TextSanitizer()
		{
		}
		
		/// <summary>
		/// Removes these characters from a String:
		/// space ' " * / : &lt; &gt; ? |
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(12)]
		protected internal static System.String StripFormulaChars(System.String text)
		{
			// Works on the default-charset bytes and sizes the result by the byte count.
			sbyte[] bytes = com.ms.vjsharp.lang.StringImpl.getBytes(text);
			int kept = 0;
			int length = bytes.Length;
			sbyte[] result = new sbyte[length];
			
			for (int index = 0; index < length; index = 1 + index)
			{
				// Each listed byte is skipped, which drops space, double quote, apostrophe,
				// asterisk, slash, colon, angle brackets, question mark and bar.
				switch (bytes[index])
				{
					case 32: 
					case 34: 
					case 39: 
					case 42: 
					case 47: 
					case 58: 
					case 60: 
					case 62: 
					case 63: 
					case 124: 
						continue;
				}
				result[kept] = bytes[index];
				kept = 1 + kept;
			}
			
			// Only the first kept bytes are turned back into a string; the rest of the buffer is
			// unused.
			return com.ms.vjsharp.lang.StringImpl.createString(result, 0, kept);
		}
		
		/// <summary>
		/// Calls the {@link #replace(String, String, String, int)} with max
		/// equal to <tt>1</tt>.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static System.String ReplaceAll(System.String text, System.String forThis, System.String replaceWithThis)
		{
			// The limit of 1 is ignored by ReplaceLimited, so this still replaces every
			// occurrence.
			return TextSanitizer.ReplaceLimited(text, forThis, replaceWithThis, 1);
		}
		
		/// <summary>
		/// Replaces every occurrence of a portion of a string.  Note that no
		/// escape characters can be used in either the portion to replace or
		/// the replacement string.
		/// </summary>
		/// <param name="text">
		/// String to look for &amp;
		/// substitute with
		/// </param>
		/// <param name="forThis">
		/// String that should
		/// be replaced
		/// </param>
		/// <param name="replaceWithThis">
		/// Replacement
		/// String
		/// </param>
		/// <param name="max">
		/// not applied; every occurrence is replaced
		/// </param>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static System.String ReplaceLimited(System.String text, System.String forThis, System.String replaceWithThis, int max)
		{
			// Replacing a string with itself would change nothing, so the input is returned as is.
			if (com.ms.vjsharp.lang.StringImpl.equals(forThis, replaceWithThis))
			{
				return text;
			}
			
			int searchLength = com.ms.vjsharp.lang.StringImpl.length(forThis);
			
			// An empty search string would match at every position and never advance, so it is
			// rejected here.
			if (searchLength == 0)
			{
				return text;
			}

			java.lang.StringBuffer buffer = new java.lang.StringBuffer();
			int start = 0;
			int found = 0;
			// Searching resumes after the whole match, so overlapping matches are not replaced:
			// "aaa" with "aa" replaced by "b" gives "ba".
			for (; (found = com.ms.vjsharp.lang.StringImpl.indexOf(text, forThis, start)) >= 0; start = found + com.ms.vjsharp.lang.StringImpl.length(forThis))
			{
				buffer.append(com.ms.vjsharp.lang.StringImpl.substring(text, start, found));
				buffer.append(replaceWithThis);
			}
			
			// Appends whatever follows the last match, or the whole text when nothing matched.
			buffer.append(com.ms.vjsharp.lang.StringImpl.substring(text, start));
			
			return buffer.ToString();
		}
		
		/// <summary>
		/// Calls the {@link #replace(String, String, String, int)} with max
		/// equal to <tt>Integer.MAX_VALUE</tt>.
		/// </summary>
		/// <param name="text">
		/// see
		/// {@link #replace(String, String, String, int)}
		/// </param>
		/// <param name="forThis">
		/// see
		/// {@link #replace(String, String, String, int)}
		/// </param>
		/// <param name="replaceWithThis">
		/// see
		/// {@link #replace(String, String, String, int)}</param>
		[com.ms.vjsharp.cor.JavaFlags(28)]
		protected internal static System.String ReplaceAllMatches(System.String text, System.String forThis, System.String replaceWithThis)
		{
			return TextSanitizer.ReplaceLimited(text, forThis, replaceWithThis, int.MaxValue);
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
