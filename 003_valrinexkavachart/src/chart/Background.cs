#define TRACE
#define DEBUG
using System;
namespace valrinex.kavachart.chart
{
	/// <summary> Draws the chart background, its background image, the title
	/// and the subtitle.
	/// </summary>
	public class Background : java.io.Serializable
	{
		/// <summary>
		/// Gc used to fill the whole chart before anything else is drawn; setGc gives it this
		/// background's globals.
		/// </summary>
		public Gc gc;
		public java.awt.Color titleColor;
		public java.awt.Font titleFont;
		public System.String titleString;
		public java.awt.Color subTitleColor;
		public java.awt.Font subTitleFont;
		public System.String subTitleString;
		public bool useDisplayList;
		public Globals globals;
		public java.lang.Double titleX;
		public java.lang.Double titleY;
		public java.lang.Double subTitleX;
		public java.lang.Double subTitleY;
		/// <summary>
		/// User-set fonts win over titleFont and subTitleFont, which initFonts rebuilds from the
		/// global default font on every draw.
		/// </summary>
		public java.awt.Font userTitleFont;
		public java.awt.Font userSubTitleFont;
		
		/// <summary> Gets the Gc for the background. </summary>
		public virtual Gc getGc()
		{
			return gc;
		}
		
		/// <summary> Sets the background Gc. </summary>
		public virtual void  setGc(Gc g)
		{
			gc = g;
			// Assumes g is not null. If globals is still null here, the Gc keeps a null globals
			// reference.
			gc.globals = globals;
		}
		
		/// <summary> Gets the subtitle color. </summary>
		public virtual java.awt.Color getSubTitleColor()
		{
			return subTitleColor;
		}
		
		/// <summary> Sets the subtitle color. </summary>
		public virtual void  setSubTitleColor(java.awt.Color c)
		{
			subTitleColor = c;
		}
		
		/// <summary> Gets the subtitle font. </summary>
		public virtual java.awt.Font getSubTitleFont()
		{
			// A font set through setSubTitleFont outlives initFonts; with none set, the derived
			// default is returned.
			if (userSubTitleFont != null)
				return userSubTitleFont;
			return subTitleFont;
		}
		
		/// <summary> Sets the subtitle font. </summary>
		public virtual void  setSubTitleFont(java.awt.Font f)
		{
			userSubTitleFont = f;
		}
		
		/// <summary> Gets the subtitle text. </summary>
		public virtual System.String getSubTitleString()
		{
			return subTitleString;
		}
		
		/// <summary> Set the subtitle. </summary>
		public virtual void  setSubTitleString(System.String s)
		{
			subTitleString = s;
		}
		
		/// <summary> Gets the subtitle x coordinate in graph space. </summary>
		public virtual java.lang.Double getSubTitleX()
		{
			return subTitleX;
		}
		
		/// <summary> Sets the subtitle x coordinate in graph space. </summary>
		public virtual void  setSubTitleX(java.lang.Double d)
		{
			subTitleX = d;
		}
		
		/// <summary> Gets the subtitle y coordinate in graph space. </summary>
		public virtual java.lang.Double getSubTitleY()
		{
			return subTitleY;
		}
		
		/// <summary> Sets the subtitle y coordinate in graph space. </summary>
		public virtual void  setSubTitleY(java.lang.Double d)
		{
			subTitleY = d;
		}
		
		/// <summary> Gets the title color. </summary>
		public virtual java.awt.Color getTitleColor()
		{
			return titleColor;
		}
		
		/// <summary> Sets the title color. </summary>
		public virtual void  setTitleColor(java.awt.Color c)
		{
			titleColor = c;
		}
		
		/// <summary> Gets the title font. </summary>
		public virtual java.awt.Font getTitleFont()
		{
			if (userTitleFont != null)
				return userTitleFont;
			return titleFont;
		}
		
		/// <summary> Sets the title font. </summary>
		public virtual void  setTitleFont(java.awt.Font f)
		{
			userTitleFont = f;
		}
		
		/// <summary> Gets the title for the chart </summary>
		public virtual System.String getTitleString()
		{
			return titleString;
		}
		
		/// <summary> Sets the title for the chart </summary>
		public virtual void  setTitleString(System.String s)
		{
			titleString = s;
		}
		
		/// <summary> Gets the title x coordinate in graph space. </summary>
		public virtual java.lang.Double getTitleX()
		{
			return titleX;
		}
		
		/// <summary> Sets the title x coordinate in graph space. </summary>
		public virtual void  setTitleX(java.lang.Double d)
		{
			titleX = d;
		}
		
		/// <summary> Gets the title y coordinate in graph space. </summary>
		public virtual java.lang.Double getTitleY()
		{
			return titleY;
		}
		
		/// <summary> Sets the title y coordinate in graph space. </summary>
		public virtual void  setTitleY(java.lang.Double d)
		{
			titleY = d;
		}
		
		/// <summary> Gets the use display list status. </summary>
		public virtual bool getUseDisplayList()
		{
			return useDisplayList;
		}
		
		/// <summary> Sets whether or not to use the display list. </summary>
		public virtual void  setUseDisplayList(bool onOff)
		{
			useDisplayList = onOff;
		}
		
		/// <summary> Default constructor. </summary>
		public Background()
		{
			gc = new Gc(java.awt.Color.white, null);
			
			// These are user configurable fields
			titleColor = java.awt.Color.black;
			// The title is four points larger than the default font, e.g. a 12 point default gives
			// a 16 point title.
			titleFont = new java.awt.Font(Gc.defaultFont.getFamily(), Gc.defaultFont.getStyle(), Gc.defaultFont.getSize() + 4);
			titleString = null;
			
			subTitleColor = java.awt.Color.black;
			subTitleFont = Gc.defaultFont;
			subTitleString = null;
			
			useDisplayList = true;
			
			userTitleFont = null;
			userSubTitleFont = null;
		}
		
		/// <summary> Constructor.  </summary>
		public Background(Globals g)
		{
			gc = new Gc(java.awt.Color.white, null);
			
			// These are user configurable fields
			titleColor = java.awt.Color.black;
			titleFont = new java.awt.Font(Gc.defaultFont.getFamily(), Gc.defaultFont.getStyle(), Gc.defaultFont.getSize() + 4);
			titleString = null;
			
			subTitleColor = java.awt.Color.black;
			subTitleFont = Gc.defaultFont;
			subTitleString = null;
			
			useDisplayList = true;
			
			userTitleFont = null;
			userSubTitleFont = null;
			
			globals = g;
			gc.globals = g;
		}
		
		/// <summary> The component rendering method. </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void  draw(java.awt.Graphics g)
		{
			// The value 7 for y is only a starting value; it is overwritten before the title is
			// drawn, or it stays as the base for a default-placed subtitle when there is no title.
			int x = 0, y = 7;
			
			java.awt.FontMetrics fm;
			
			if (g == null)
			{
				System.Console.Out.WriteLine("null graphics in background");
				return ;
			}
			
			// With outline fills the rectangle is pulled in by one pixel at the top and right,
			// presumably so the outline stays inside the chart.
			if (gc.getOutlineFills())
				gc.fillRect(g, new java.awt.Point(0, 1), new java.awt.Point(globals.maxX - 1, globals.maxY));
			else
				gc.fillRect(g, new java.awt.Point(0, 0), new java.awt.Point(globals.maxX, globals.maxY));
			
			if (useDisplayList && globals.useDisplayList)
				globals.displayList.addRectangle(this, new java.awt.Point(0, 0), new java.awt.Point(globals.maxX, globals.maxY));
			
			// The image is drawn here only when globals says the platform is not Java2 capable.
			if (gc.image != null && !globals.java2Capable)
				g.drawImage(gc.image, 0, 0, null);
			
			// This must run before the fonts are read, because it rebuilds titleFont and
			// subTitleFont from the current global default.
			initFonts();
			if (titleString != null)
			{
				g.setFont(getTitleFont());
				g.setColor(titleColor);
				fm = g.getFontMetrics();
				
				// center in x if na
				if (titleX == null)
				{
					// Centered horizontally, e.g. maxX 640 and a 100 pixel string give x = 320 -
					// 50 = 270.
					x = globals.maxX / 2 - fm.stringWidth(titleString) / 2;
				}
				else
					x = (int) (titleX.doubleValue() * globals.maxX);
				if (titleY == null)
				{
					// The baseline sits 10 pixels below the tallest ascent, so the text clears the
					// top edge.
					y = fm.getMaxAscent() + 10;
				}
				else
					y = globals.maxY - (int) (titleY.doubleValue() * globals.maxY);
				
				g.drawString(titleString, x, y);
				if (useDisplayList && globals.useDisplayList)
					globals.displayList.addTextString(this, x, y, titleString, fm);
			}
			
			if (subTitleString != null)
			{
				g.setFont(getSubTitleFont());
				g.setColor(subTitleColor);
				fm = g.getFontMetrics();
				
				// center in x if na
				if (subTitleX == null)
				{
					x = globals.maxX / 2 - fm.stringWidth(subTitleString) / 2;
				}
				else
					x = (int) (subTitleX.doubleValue() * globals.maxX);
				if (subTitleY == null)
				{
					// A default-placed subtitle goes under the previous baseline: either the
					// title's y or the initial 7 when there is no title or the title had an
					// explicit Y.
					y = y + fm.getMaxAscent() + 3;
				}
				else
					y = globals.maxY - (int) (subTitleY.doubleValue() * globals.maxY);
				
				g.drawString(subTitleString, x, y);
				if (useDisplayList && globals.useDisplayList)
					globals.displayList.addTextString(this, x, y, subTitleString, fm);
			}
		}
		/// <summary> Derives the title and subtitle fonts from the default font. </summary>
		public virtual void  initFonts()
		{
			// Without globals the fonts from the constructor are kept.
			if (globals == null)
				return ;
			
			subTitleFont = globals.getDefaultFont();
			titleFont = new java.awt.Font(subTitleFont.getFamily(), subTitleFont.getStyle(), subTitleFont.getSize() + 4);
		}
		
		/// <summary> Redoes any pixel-specific calculations to account for the change.  </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void  resize(int w, int h)
		{
		}
	}
}
