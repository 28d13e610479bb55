/*
 * Holds a style's id, background color, font and cell format. At construction the format is built
 * from the given text through CellFormat, and it stays null when no text is given. The getters
 * return the stored objects.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	public class Style
	{
		private int id;
		private CellFormat format;
		private java.awt.Color backgroundColor;
		private KDFont font;
		[JavaFlags(4)]
		protected internal Style(int id, System.String formatText, java.awt.Color backgroundColor, KDFont font)
		{
			this.id = id;
			if (formatText != null)
			{
				format = new CellFormat(formatText);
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
	}
}
