/*
 * Holds a cell's style: an id, a background colour, a font and an optional CellFormat. The
 * constructor sets all fields, and the getters return them as stored. The static constructor runs
 * the runtime object helper's class initialiser first, then sets defaultFormat.
 */
namespace Spreadsheet.calc
{
	using System;
	
	/// <summary>
	/// Style of any cell
	/// </summary>
	public class Style
	{
		private int id;
		private CellFormat format;
		private java.awt.Color backgroundColor;
		private KDFont font;
		[com.ms.vjsharp.cor.JavaFlags(26)]
		private static System.String defaultFormat;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal Style(int id, System.String formatText, java.awt.Color backgroundColor, KDFont font)
		{
			this.id = id;
			// Null format text leaves format null, so getFormat returns null for such a style.
			if (formatText != null)
			{
				this.format = new CellFormat(formatText);
			}

			this.backgroundColor = backgroundColor;
			this.font = font;
		}
		
		public virtual java.awt.Color getBackgroundColor()
		{
			return backgroundColor;
		}
		
		public virtual KDFont getFont()
		{
			return this.font;
		}
		
		public virtual CellFormat getFormat()
		{
			return format;
		}

		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		static Style()
		{
			// RunClassConstructor makes sure ObjectImpl's static state is initialised before this
			// class uses it.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(com.ms.vjsharp.lang.ObjectImpl).TypeHandle);
			defaultFormat = "General";
		}
	}
}
