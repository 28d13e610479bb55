/*
 * Holds the drawing attributes of one chart element (fill and line color, line width and style,
 * marker shape and size, fill style and an optional image) and draws lines, polylines, arcs,
 * polygons, rectangles, markers and text on a java.awt.Graphics with them. Callers give y counted
 * up from the bottom, and each draw method turns it into screen y as globals.maxY - y before
 * drawing. When globals.java2Capable is set, lines and gradient or textured fills go to a GcHelper
 * created lazily on first need, and the setters clear that helper's cached stroke, gradient or
 * texture so it is rebuilt. Otherwise lines wider than one pixel are built from filled
 * quadrilaterals and circles. Static helpers format number labels and measure text that uses '|'
 * as a line break.
 */
namespace valrinex.kavachart.chart
{
	using System;
	using java.awt;
	
	
	public class Gc: java.io.Serializable
	{
		[System.NonSerialized]
		public java.awt.Image image;
		/// <summary>
		/// Ten fixed colors. In this class the array only supplies the count of distinct pie colors
		/// in the unique constructor; the colors themselves come from globals.colorPalette.
		/// </summary>
		public static java.awt.Color[] colors = new java.awt.Color[]{Color.blue, Color.red, new java.awt.Color(255, 140, 0), new java.awt.Color(128, 0, 128), 
			Color.magenta, new java.awt.Color(255, 69, 0), new java.awt.Color(199, 21, 133), new java.awt.Color(64, 224, 208), new java.awt.Color(0, 255, 0), 
			new java.awt.Color(255, 160, 122)};
		
		/// <summary>
		/// Sentinel color: a fill or line color equal to it makes the matching draw methods return
		/// without drawing. The static constructor assigns it again after this initializer runs.
		/// </summary>
		public static java.awt.Color TRANSPARENT = new java.awt.Color(1, 1, 1);
		public const int DEFAULT_FORMAT = 0;
		public const int COMMA_FORMAT = 1;
		public const int EURO_FORMAT = 2;
		
		/// <summary>
		/// Shared by every Gc: each unique instance takes the next palette index from it, so colors
		/// cycle across all instances rather than per chart.
		/// </summary>
		public static int individualCount = 0;
		
		/// <summary>
		/// Placement of text against its anchor point, read by drawSmartString.
		/// </summary>
		public const int keepBELOW = 0;
		public const int keepLEFT = 1;
		public const int keepABOVE = 2;
		public const int keepRIGHT = 3;
		
		public static java.awt.Font defaultFont;
		private static bool isInitialized;
		
		/// <summary> marker types </summary>
		public const int MK_NONE = -1;
		public const int MK_SQUARE = 0;
		public const int MK_DIAMOND = 1;
		public const int MK_CIRCLE = 2;
		public const int MK_TRIANGLE = 3;
		
		public int markerSize;
		public int markerStyle;
		
		/// <summary> fill styles </summary>
		public const int FILL_SOLID = - 1;
		public const int FILL_GRADIENT = 0;
		public const int FILL_TEXTURE = 1;
		
		public int fillStyle;
		
		/// <summary> line styles </summary>
		public const int LINE_SOLID = - 1;
		public const int LINE_DASH = 0;
		public const int LINE_DOT = 1;
		public const int LINE_DOT_DASH = 2;
		
		
		/// <summary>
		/// Separator of lines inside one label string; getStringWidth and getStringHeight split on
		/// it.
		/// </summary>
		public static readonly System.String LINE_BREAK = "|";
		
		public java.awt.Color fillColor;
		/// <summary>
		/// Not serialized, so after deserialization this is null and the next java2 draw call that
		/// needs it creates a new one.
		/// </summary>
		[System.NonSerialized]
		public GcHelper gcHelper;
		public Globals globals;
		public java.awt.Color lineColor;
		public int lineStyle;
		public int lineWidth;
		public bool outlineFills;
		
		/// <summary>
		/// globals must be set before assignColors, which reads globals.colorPalette; setDefaults
		/// runs first so only the colors are overridden.
		/// </summary>
		public Gc(int datasetNumber, Globals g)
		{
			setDefaults();
			if (g == null)
				g = new Globals();
			globals = g;
			
			assignColors(datasetNumber);
		}
		
		/// <summary>
		/// One color serves as both line and fill.
		/// </summary>
		public Gc(java.awt.Color clr, Globals g)
		{
			setDefaults();
			if (g == null)
				g = new Globals();
			globals = g;
			lineColor = clr;
			fillColor = clr;
		}
		
		public Gc(Globals g)
		{
			setDefaults();
			if (g == null)
				g = new Globals();
			globals = g;
			fillColor = java.awt.Color.black;
			lineColor = java.awt.Color.black;
		}
		
		/// <summary>
		/// Without unique the colors stay unset. With unique it takes palette index individualCount
		/// modulo qty, where qty is 10, or colors.Length for pies (also ten entries here), so the
		/// fourth unique Gc created gets index 3 and the eleventh wraps to 0.
		/// </summary>
		public Gc(bool unique, Globals g, bool isPie)
		{
			setDefaults();
			if (g == null)
				g = new Globals();
			globals = g;
			if (!unique)
				return ;
			int qty = 10;
			if (isPie)
				qty = colors.Length;
			assignColors(individualCount % qty);
			individualCount++;
		}
		
		private void  assignColors(int index)
		{
			// if unknown #, assume palette and color scheme won't change,
			// so, they can be assigned as we go, using system of colors
			fillColor = globals.colorPalette.getItemColor(index);
			lineColor = fillColor;
		}
		
		/// <summary>
		/// Strokes an elliptical arc as a polyline of one-degree steps. startAngle is where it
		/// starts and endAngle is the sweep added to it, both in degrees, counterclockwise in the
		/// y-up space; a negative sweep runs clockwise. Radii are the integer halves of
		/// heightWidth.x and heightWidth.y.
		/// </summary>
		public virtual void  drawArc(java.awt.Graphics g, java.awt.Point center, java.awt.Point heightWidth, int startAngle, int endAngle)
		{
			if (lineColor == TRANSPARENT)
				return ;
			
			// One degree per step, negated for a negative sweep so the points run backwards.
			double deltaangle = Math.PI / 180;
			if (endAngle < 0)
				deltaangle = - deltaangle;
			
			double angle = startAngle / 180d * Math.PI;
			double realendangle = endAngle / 180d * Math.PI;
			// Point count equals the sweep in whole degrees: start 0 and sweep 90 give step 90,
			// with points at 0 to 88 degrees plus a last point forced to exactly 90.
			int step = com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Abs(realendangle / deltaangle));
			
			// Sweeps under two degrees draw nothing.
			if (step < 2)
				return ;
			
			double endangle = angle;
			double x, y;
			
			float[] xa = new float[step];
			float[] ya = new float[step];
			
			for (int i = 0; i < step; i++)
			{
				// Snap the final point to start plus sweep so rounding of the step count never
				// leaves the arc short.
				if (i == step - 1)
					endangle = angle + realendangle;
				
				x = center.x + (Math.Cos(endangle) * (heightWidth.x / 2));
				y = center.y + (Math.Sin(endangle) * (heightWidth.y / 2));
				
				xa[i] = (float) x;
				ya[i] = (float) y;
				endangle += deltaangle;
			}
			
			Point[] points = new Point[xa.Length];
			
			for (int index = 0; index < xa.Length; index++)
			{
				points[index] = new Point(com.ms.vjsharp.util.Utilities.floatToInt(xa[index]), com.ms.vjsharp.util.Utilities.floatToInt(ya[index]));
			}
			
			// drawPolyline applies the y flip and the line width, so points here stay in y-up
			// coordinates.
			drawPolyline(g, points);
		}
		
		/// <summary>
		/// Centers the image on pt, flipping y; with no image set nothing is drawn.
		/// </summary>
		public virtual void  drawImage(java.awt.Graphics g, java.awt.Point pt)
		{
			if (image != null)
			{
				g.drawImage(image, pt.x - image.getWidth(null) / 2, globals.maxY - pt.y - image.getHeight(null) / 2, null);
			}
		}
		
		/// <summary>
		/// On the java2 path the points go unflipped to GcHelper.drawLine; otherwise widths over
		/// one become a two-point drawThickLine call and width one is a plain line with flipped y.
		/// </summary>
		public virtual void  drawLine(java.awt.Graphics g, int startx, int starty, int endx, int endy)
		{
			if (lineColor == TRANSPARENT)
				return ;
			g.setColor(lineColor);
			
			// check graphic context
			if (globals.java2Capable)
			{
				if (gcHelper == null)
					gcHelper = new GcHelper(this);
				gcHelper.drawLine(g, new java.awt.Point(startx, starty), new java.awt.Point(endx, endy));
			}
			else
			{
				if (lineWidth > 1)
				{
					java.awt.Point[] line = new java.awt.Point[2];
					line[0] = new java.awt.Point(startx, starty);
					line[1] = new java.awt.Point(endx, endy);
					drawThickLine(g, line, lineWidth, globals);
				}
				else
					g.drawLine(startx, globals.maxY - starty, endx, globals.maxY - endy);
			}
		}
		
		/// <summary>
		/// Same routing as the integer overload; lineWidth &lt; 2 here and lineWidth &gt; 1 there
		/// split integer widths identically.
		/// </summary>
		public virtual void  drawLine(java.awt.Graphics g, java.awt.Point start, java.awt.Point end)
		{
			if (lineColor == TRANSPARENT)
				return ;
			g.setColor(lineColor);
			// check graphic context
			if (globals.java2Capable)
			{
				if (gcHelper == null)
					gcHelper = new GcHelper(this);
				gcHelper.drawLine(g, start, end);
			}
			else
			{
				if (lineWidth < 2)
					g.drawLine(start.x, globals.maxY - start.y, end.x, globals.maxY - end.y);
				else
				{
					java.awt.Point[] line = new java.awt.Point[2];
					line[0] = start;
					line[1] = end;
					drawThickLine(g, line, lineWidth, globals);
				}
			}
		}
		
		
		/// <summary> Draws a marker of a designated size and shape one of MK_SQUARE, MK_DIAMOND,
		/// MK_CIRCLE  or MK_TRIANGLE at a specified position on a designated Graphics
		/// object. The size is roughly equal to the width of the marker in pixels
		/// </summary>
		public static void  drawMarker(java.awt.Graphics g, int x, int y, int type, int size)
		{
			int pad = size / 2;
			switch (type)
			{
				
				case MK_SQUARE:
					g.fillRect(x - pad, y - pad, size, size);
					break;
				
				
				case MK_DIAMOND:  {
						int[] xPoints = new int[4];
						int[] yPoints = new int[4];
						xPoints[0] = x - pad;
						yPoints[0] = y;
						xPoints[1] = x;
						yPoints[1] = y + pad;
						xPoints[2] = x + pad;
						yPoints[2] = y;
						xPoints[3] = x;
						yPoints[3] = y - pad;
						g.fillPolygon(xPoints, yPoints, 4);
                        break;
					}
				
				case MK_CIRCLE:
					g.fillOval(x - pad, y - pad, size, size);
					break;
				
				
				// Triangle points up on screen: base at y + pad, apex at y - pad.
				case MK_TRIANGLE:  {
						int[] xPoints = new int[3];
						int[] yPoints = new int[3];
						xPoints[0] = x - pad;
						yPoints[0] = y + pad;
						xPoints[1] = x;
						yPoints[1] = y - pad;
						xPoints[2] = x + pad;
						yPoints[2] = y + pad;
						g.fillPolygon(xPoints, yPoints, 3);
                        break;
					}
			}
		}
		
		/// <summary>
		/// Gradient and texture fills with java2Capable go wholly to the helper and skip the
		/// outline below; all other cases fill solid.
		/// </summary>
		public virtual void  drawPolygon(java.awt.Graphics g, java.awt.Point[] pts)
		{
			if (fillColor == TRANSPARENT)
				return ;
			
			// check fill style and java version
			if (globals.java2Capable)
			{
				if (fillStyle == FILL_GRADIENT || fillStyle == FILL_TEXTURE)
				{
					if (gcHelper == null)
						gcHelper = new GcHelper(this);
					gcHelper.drawPolygon(g, pts);
					return ;
				}
			}
			
			g.setColor(fillColor);
			int i;
			int[] x = new int[pts.Length];
			int[] y = new int[pts.Length];
			for (i = 0; i < pts.Length; i++)
			{
				x[i] = pts[i].x;
				// Flip to screen y.
				y[i] = globals.maxY - pts[i].y;
			}
			g.fillPolygon(x, y, pts.Length);
			
			// possibly draw outline
			if (outlineFills)
			{
				// Outline uses lineColor through drawPolyline, then drawLine closes the shape from
				// the last vertex back to the first.
				drawPolyline(g, pts);
				drawLine(g, pts[0], pts[pts.Length - 1]);
			}
		}
		
		/// <summary>
		/// A single point draws nothing, but the Graphics color has already been set to lineColor.
		/// Without java2 support, widths over one go to drawThickLine and width one joins
		/// consecutive points with flipped y.
		/// </summary>
		public virtual void  drawPolyline(java.awt.Graphics g, java.awt.Point[] pts)
		{
			if (lineColor == TRANSPARENT)
				return ;
			g.setColor(lineColor);
			if (pts.Length == 1)
				return ;
			// check graphic context
			if (globals.java2Capable)
			{
				if (gcHelper == null)
					gcHelper = new GcHelper(this);
				gcHelper.drawPolyline(g, pts);
			}
			else
			{
				// check that line width
				if (lineWidth > 1)
					drawThickLine(g, pts, lineWidth, globals);
				else
				{
					// default
					for (int i = 1; i < pts.Length; i++)
						g.drawLine(pts[i - 1].x, globals.maxY - pts[i - 1].y, pts[i].x, globals.maxY - pts[i].y);
				}
			}
		}
		
		/// <summary>
		/// A marker needs both a marker style and a visible fill color; each point is flipped to
		/// screen y before drawMarker.
		/// </summary>
		public virtual void  drawPolymarker(java.awt.Graphics g, java.awt.Point[] pts)
		{
			if (markerStyle == MK_NONE)
				return ;
			if (fillColor == TRANSPARENT)
				return ;
			g.setColor(fillColor);
			for (int i = 0; i < pts.Length; i++)
				drawMarker(g, pts[i].x, globals.maxY - pts[i].y, markerStyle, markerSize);
		}
		
		/// <summary>
		/// Draws a wide line without Java2D strokes: every segment becomes a filled quadrilateral
		/// offset lw to each side, so the band is 2*lw wide, and each interior vertex gets a filled
		/// circle of diameter 2*lw to round the joints. Points are in y-up coordinates and are
		/// flipped here.
		/// </summary>
		private static void  drawThickLine(java.awt.Graphics g, java.awt.Point[] pts, int lw, Globals gl)
		{
			if (pts.Length == 0)
				return ;

			double lineWidth = lw;
			
			double[] xArray = new double[pts.Length];
			double[] yArray = new double[pts.Length];
			
			for (int i = 0; i < pts.Length; i++)
			{
				xArray[i] = pts[i].x;
				yArray[i] = gl.maxY - pts[i].y;
			}
			
			// One entry per segment, so a single point yields empty arrays and no segments.
			double[] excossArray = new double[xArray.Length - 1];
			double[] exsinArray = new double[xArray.Length - 1];
			
			for (int iang = 1; iang < xArray.Length; iang++)
			{
				// Atan2 takes dx first, so cos(ang) is dy/length and sin(ang) is dx/length, making
				// the offset (lw*cos, -lw*sin) perpendicular to the segment. For a segment from
				// (0,0) to (10,0), ang is pi/2 and the corners sit at y = -lw and y = +lw.
				double ang = System.Math.Atan2(xArray[iang] - xArray[iang - 1], yArray[iang] - yArray[iang - 1]);
				excossArray[iang - 1] = System.Math.Cos(ang);
				exsinArray[iang - 1] = System.Math.Sin(ang);
			}
			
			int[] polyX = new int[4];
			int[] polyY = new int[4];
			
			for (int p = 1; p < xArray.Length; p++)
			{
				polyX[0] = com.ms.vjsharp.util.Utilities.doubleToInt(xArray[p - 1] + lineWidth * excossArray[p - 1]);
				polyY[0] = com.ms.vjsharp.util.Utilities.doubleToInt(yArray[p - 1] - lineWidth * exsinArray[p - 1]);
				polyX[1] = com.ms.vjsharp.util.Utilities.doubleToInt(xArray[p] + lineWidth * excossArray[p - 1]);
				polyY[1] = com.ms.vjsharp.util.Utilities.doubleToInt(yArray[p] - lineWidth * exsinArray[p - 1]);
				polyX[2] = com.ms.vjsharp.util.Utilities.doubleToInt(xArray[p] - lineWidth * excossArray[p - 1]);
				polyY[2] = com.ms.vjsharp.util.Utilities.doubleToInt(yArray[p] + lineWidth * exsinArray[p - 1]);
				polyX[3] = com.ms.vjsharp.util.Utilities.doubleToInt(xArray[p - 1] - lineWidth * excossArray[p - 1]);
				polyY[3] = com.ms.vjsharp.util.Utilities.doubleToInt(yArray[p - 1] + lineWidth * exsinArray[p - 1]);
				
				g.fillPolygon(polyX, polyY, 4);
			}
			
			// Only interior vertices get a joint circle; the two ends stay square.
			for (int p = 1; p < xArray.Length - 1; p++)
			{
				g.fillOval(com.ms.vjsharp.util.Utilities.doubleToInt(xArray[p] - lineWidth), com.ms.vjsharp.util.Utilities.doubleToInt(yArray[p] - lineWidth), com.ms.vjsharp.util.Utilities.doubleToInt(lineWidth) * 2, com.ms.vjsharp.util.Utilities.doubleToInt(lineWidth) * 2);
			}
		}
		
		
		/// <summary> Draws a string with its baseline at (x, y), y up from the bottom.</summary>
		public virtual void  drawString(java.awt.Graphics g, int x, int y, System.String str)
		{
			GcHelper.drawString(g, x, y, str, globals);
		}
		
		/// <summary> Draws a string placed against (x, y) by alignment (keepBELOW, keepLEFT, keepABOVE,
		/// keepRIGHT).</summary>
		public virtual void  drawSmartString(java.awt.Graphics g, int x, int y, int alignment, int angle, java.awt.FontMetrics fm, System.String str)
		{
			GcHelper.drawSmartString(g, x, y, alignment, angle, fm, str, globals);
		}
		
		/// <summary>
		/// Casting truncates toward zero, so 45.9 degrees becomes 45.
		/// </summary>
		public virtual void  drawSmartString(java.awt.Graphics g, int x, int y, int alignment, double angle, java.awt.FontMetrics fm, System.String str)
		{
			drawSmartString(g, x, y, alignment, (int) angle, fm, str);
		}
		
		/// <summary> Fills an arc about a specific center point (i.e., a pac-man mouth) in the 
		/// polar coordinates, which would translate to pizza slices
		/// </summary>
		public virtual void  fillArc(java.awt.Graphics g, java.awt.Point center, java.awt.Point heightWidth, int startAngle, int endAngle)
		{
			if (fillColor == TRANSPARENT)
				return ;
			
			int step;
			double x, y;
			
			float[] xa = null;
			float[] ya = null;
			
			double deltaangle = Math.PI / 180;
			
			// 1 degree
			if (endAngle == 0)
				return ;
			
			
			double angle = startAngle / 180d * Math.PI;
			double realendangle = endAngle / 180d * Math.PI;
			// Unlike drawArc, no absolute value is taken, so any negative sweep gives step < 2 and
			// is drawn as the triangle below; a zero sweep has already returned.
			step = com.ms.vjsharp.util.Utilities.doubleToInt(realendangle / deltaangle);
			
			double endangle;
			
			// Small or negative sweeps become a triangle of the two rim points and the center.
			// Example: start 0 and sweep -30 give rim points at 0 and -30 degrees.
			if (step < 2)
			{
				xa = new float[3];
				ya = new float[3];
				xa[2] = center.x;
				ya[2] = center.y;
				xa[0] = (float) (center.x + (Math.Cos(angle) * (heightWidth.x / 2)));
				ya[0] = (float) (center.y + (Math.Sin(angle) * (heightWidth.y / 2)));
				xa[1] = (float) (center.x + (Math.Cos(angle + realendangle) * (heightWidth.x / 2)));
				ya[1] = (float) (center.y + (Math.Sin(angle + realendangle) * (heightWidth.y / 2)));
			}
			else
			{
				
				// step rim points are followed by the center at index step, so the polygon closes
				// through the center as a pie slice.
				xa = new float[step + 1];
				ya = new float[xa.Length];
				xa[step] = center.x;
				ya[step] = center.y;
				
				endangle = angle;
				for (int i = 0; i < step; i++)
				{
					if (i == step - 1)
						endangle = angle + realendangle;
					
					x = center.x + (Math.Cos(endangle) * (heightWidth.x / 2));
					y = center.y + (Math.Sin(endangle) * (heightWidth.y / 2));
					
					xa[i] = (float) x;
					ya[i] = (float) y;
					endangle += deltaangle;
				}
			}
			// Without java2 support the float vertices are rounded to Points and passed to
			// drawPolygon, which flips y and applies fill style and outline.
			if (globals.java2Capable)
			{
				getHelper().drawPolygon(g, xa, ya);
			}
			else
			{
				java.awt.Point[] points = new java.awt.Point[xa.Length];
				
				for (int index = 0; index < xa.Length; index++)
				{
					points[index] = new java.awt.Point(java.lang.Math.round(xa[index]), java.lang.Math.round(ya[index]));
				}
				
				drawPolygon(g, points);
			}
		}
		
		/// <summary>
		/// Corners may come in any order: left and right are sorted here and the top edge is the
		/// larger y. Example: ll (10,20), ur (30,50) and maxY 100 fill x 10, screen y 50, width 20,
		/// height 30.
		/// </summary>
		public virtual void  fillRect(java.awt.Graphics g, java.awt.Point ll, java.awt.Point ur)
		{
			if (fillColor == TRANSPARENT)
				return ;
			
			int left, right;
			
			if (ll.x > ur.x)
			{
				left = ur.x; right = ll.x;
			}
			else
			{
				left = ll.x; right = ur.x;
			}
			
			// check for current graphics
			if (globals.java2Capable)
			{
				// check fill style and java version
				if (fillStyle == FILL_GRADIENT || fillStyle == FILL_TEXTURE)
				{
					if (gcHelper == null)
						gcHelper = new GcHelper(this);
					gcHelper.fillRect(g, ll, ur);
					return ;
				}
			}
			
			g.setColor(fillColor);
			if (ur.y > ll.y)
				g.fillRect(left, globals.maxY - ur.y, right - left, ur.y - ll.y);
			else
				g.fillRect(left, globals.maxY - ll.y, right - left, ll.y - ur.y);
			
			// outline
			if (outlineFills)
			{
				// A transparent line color skips only the outline; the fill is already drawn.
				if (lineColor == TRANSPARENT)
					return ;
				g.setColor(lineColor);
				if (ur.y > ll.y)
					g.drawRect(left, globals.getMaxY() - ur.y, right - left, ur.y - ll.y);
				else
					g.drawRect(left, globals.getMaxY() - ll.y, right - left, ll.y - ur.y);
			}
		}
		
		
		/// <summary>generate a string that first truncates precision at "labelPrecision" digits
		/// and then formats this string in one of three ways
		/// </summary>
		[Obsolete]
		public static System.String formattedLabel(System.String s, int format, int labelPrecision)
		{
			// this part enforces the OLD version of precision
			int dot = s.LastIndexOf('.');
			// Precision is cut, not rounded. labelPrecision 0 or a string ending in ".0" drops the
			// fraction; otherwise digits after the dot beyond labelPrecision are removed, so
			// "3.14159" with precision 2 becomes "3.14".
			if (dot != - 1)
			{
				int length = s.Length;
				if (labelPrecision == 0 || (dot == (length - 2) && s[length - 1] == '0'))
					s = s.Substring(0, dot);
				else if (length > (dot + 1 + labelPrecision))
					s = s.Substring(0, dot + 1 + labelPrecision);
			}
			
			// Default format returns the truncated text without digit grouping.
			if (format == Gc.DEFAULT_FORMAT)
				return s;
			
			char comma;
			char period;
			
			// COMMA_FORMAT groups with ',' and keeps '.'; any other format groups with '.' and
			// uses ',' as the decimal mark.
			if (format == COMMA_FORMAT)
			{
				comma = '\x002C'; //',';
				period = '\x002E'; //'.';
			}
			else
			{
				comma = '\x002E'; //'.';
				period = '\x002C'; //',';
			}
			
			// pointindex is found before the EURO replacement, so it still marks the decimal
			// position afterwards.
			int pointindex = s.IndexOf('\x002E');
			
			if (pointindex == - 1)
				pointindex = s.Length;
			else if (format == EURO_FORMAT)
				s = s.Replace('\x002E', '\x002C'); //'.', ','
			char[] newstr;
			// Integer digits, not counting a leading minus. There is one separator per full group
			// of three, less one when the digits divide evenly: 7 digits give 7/3 = 2 separators,
			// 6 digits give 6/3 - 1 = 1.
			int digits = pointindex - ((s.Length > 0 && s[0] == '\x002D') ? 1 : 0);
			if (digits % 3 != 0 || digits == 0)
				newstr = new char[s.Length + digits / 3];
			else
				newstr = new char[s.Length + digits / 3 - 1];
			
			char[] oldstr = s.ToCharArray();
			int index1 = oldstr.Length - 1;
			int index2 = newstr.Length - 1;
			
			// Copy the decimal part, dot included, from the end so it keeps its place at the tail.
			while (index1 >= pointindex)
			{
				newstr[index2] = oldstr[index1];
				index2--;
				index1--;
			}
			int sign;
			if (oldstr[0] == '\x002D') //'-'
				sign = 1;
			else
				sign = 0;
			
			// Walk the integer part forward, putting a separator before each digit whose distance
			// from the dot is a multiple of three, but never before the first digit or right after
			// a minus. Example: "-1234567.89" with COMMA_FORMAT gives "-1,234,567.89", and
			// "1234.5" with EURO_FORMAT gives "1.234,5".
			index2 = 0; index1 = 0;
			while (index1 < pointindex)
			{
				if ((((pointindex - index1) % 3 == 0) && index2 > sign) && index1 < pointindex)
				{
					newstr[index2] = comma;
					index2++;
				}
				newstr[index2] = oldstr[index1];
				index1++; index2++;
			}
			
			return new System.String(newstr);
		}
		
		public virtual java.awt.Color getFillColor()
		{
			return fillColor;
		}
		
		public virtual java.awt.Image getImage()
		{
			return image;
		}
		
		public virtual java.awt.Color getLineColor()
		{
			return lineColor;
		}
		
		public virtual int getLineStyle()
		{
			return lineStyle;
		}
		
		public virtual int getLineWidth()
		{
			return lineWidth;
		}
		
		public virtual int getMarkerSize()
		{
			return markerSize;
		}
		
		public virtual int getMarkerStyle()
		{
			return markerStyle;
		}
		
		public virtual bool getOutlineFills()
		{
			return outlineFills;
		}
		
		/// <summary>
		/// Width of the widest '|'-separated line; StringTokenizer skips empty pieces, so "a||b"
		/// counts as two lines.
		/// </summary>
		public static int getStringWidth(java.awt.FontMetrics fm, System.String str)
		{
			int maxwidth = 0;
			int width;
			System.String substr;
			java.util.StringTokenizer st = new java.util.StringTokenizer(str, LINE_BREAK);
			
			while (st.hasMoreTokens())
			{
				substr = st.nextToken();
				width = fm.stringWidth(substr);
				if (width > maxwidth)
					maxwidth = width;
			}
			return maxwidth;
		}
		
		public static int getStringHeight(java.awt.FontMetrics fm, System.String str)
		{
			int maxheight = 0;
			int singleheight = fm.getMaxAscent();
			java.util.StringTokenizer st = new java.util.StringTokenizer(str, LINE_BREAK);
			int num = st.countTokens();
			// Each line is one max ascent tall with a gap of ascent/5 + 1 between lines: ascent 10
			// and three lines give 30 + 3*2 = 36. With no tokens num is 0 and the result is
			// -(ascent/5 + 1).
			maxheight = singleheight * num + (singleheight / 5 + 1) * (num - 1);
			
			return maxheight;
		}
		
		/// <summary>
		/// Runs once before first use of Gc, after the static field initializers, so TRANSPARENT
		/// ends up as the instance made in init.
		/// </summary>
		static Gc()
		{
			init();
		}
		
		private static void  init()
		{
			lock(typeof(Gc))
			{
				defaultFont = new java.awt.Font("sanserif", java.awt.Font.PLAIN, 12);
				TRANSPARENT = new java.awt.Color(1, 1, 1);
			}
		}
		
		
		/*
		* turns SciNumbers (or exponential strings) into non-scientific format
		*
		*/
		[Obsolete]
		public static System.String nonSciNumberStr(System.String s, int eIndex)
		{
			int exp;
			int num0;
			int epluspos;
			char[] zeros = null;
			System.String bstr;
			// eIndex is the position of the exponent marker. With a '+' the exponent is read after
			// it; otherwise it is read from just after eIndex, so a '-' sign is parsed with it.
			epluspos = s.IndexOf('+');
			if (epluspos == - 1)
				exp = System.Int32.Parse(s.Substring(eIndex + 1));
			else
				exp = System.Int32.Parse(s.Substring(epluspos + 1));
			
			bstr = s.Substring(0, eIndex).Trim();
			
			// num0 becomes the count of zeros to insert. For a mantissa with a dot and a positive
			// exponent it is the exponent minus the fraction digits, which bstr.Length - dotIndex
			// - 1 counts; for a negative exponent it is -exp - dotIndex zeros after "0.".
			int dotIndex = bstr.IndexOf('.');
			if (dotIndex == - 1)
			{
				if (exp > 0)
					num0 = exp;
				else
					num0 = - exp;
			}
			else if (exp > 0)
				num0 = exp - (bstr.Length - dotIndex) + 1;
			else
				num0 = - exp - dotIndex;
			
			if (num0 > 0)
			{
				zeros = new char[num0];
				num0 = 0;
				while (num0 < zeros.Length)
				{
					zeros[num0] = '0';
					num0++;
				}
			}
			
			if (dotIndex == - 1)
			{
				// if there's no decimal place, neg exponent or pos exp, add zeros
				// to end, then a decimal point (if neg)
				if (exp < 0)
					return ("0." + new System.String(zeros) + bstr);
				else
					return (bstr + new System.String(zeros));
			}
			else
			{
				// Examples: "1.5E-3" gives num0 2 and "0.0015"; "1.5E+3" gives num0 2 and "1500".
				if (exp < 0)
					return ("0." + new System.String(zeros) + bstr.Substring(0, dotIndex) + bstr.Substring(dotIndex + 1));
				else if (zeros != null)
					return (bstr.Substring(0, dotIndex) + bstr.Substring(dotIndex + 1) + new System.String(zeros));
				else
				{
					// Exponent shorter than the fraction: num0 is negative and the dot moves right
					// by exp places. "1.234E1" gives num0 -2, decimalpoint 3 and "12.34".
					int decimalpoint = bstr.Length + num0;
					return (bstr.Substring(0, dotIndex) + bstr.Substring(dotIndex + 1, decimalpoint - (dotIndex + 1)) + '.' + bstr.Substring(decimalpoint));
				}
			}
		}
		
		private java.awt.Color randomColor()
		{
			float R = (float) java.lang.Math.random(); // R: Red
			float G = (float) java.lang.Math.random(); // G: Green
			float B = (float) java.lang.Math.random(); // B: Blue
			
			return new java.awt.Color(R, G, B);
		}

		/// <summary>
		/// Clears the helper's cached gradient and texture so the next gradient or texture fill is
		/// rebuilt with the new color.
		/// </summary>
		public virtual void  setFillColor(java.awt.Color c)
		{
			fillColor = c;
			if (gcHelper != null)
			{
				gcHelper.gradient = null;
				gcHelper.texture = null;
			}
		}
		
		public virtual void  setImage(java.awt.Image i)
		{
			image = i;
		}

		public virtual void  setLineColor(java.awt.Color c)
		{
			lineColor = c;
		}
		
		public virtual void  setLineStyle(int i)
		{
			lineStyle = i;
			// default line style : solid ~ dash of infinite length
			// dash : 10 pts ~ dash of length 10 pts
			// dot  : 2 pts ~ dash of length 2 pts
			// dot-dash  : 2 pts + 2 pts + 10 pts ~ dash of length 2 pt, dash off 2 pts + dash of length 10 pts
			// stroke will be built with GcHelper when needed.
			if (gcHelper != null)
				gcHelper.stroke = null;
		}
		
		/// <summary>
		/// Dropping the cached stroke forces the helper to rebuild it with the new width, as
		/// setLineStyle does for the dash pattern.
		/// </summary>
		public virtual void  setLineWidth(int i)
		{
			lineWidth = i;
			// stroke will be built with GcHelper when needed.
			if (gcHelper != null)
				gcHelper.stroke = null;
		}
		
		public virtual void  setMarkerSize(int i)
		{
			markerSize = i;
		}
		
		public virtual void  setMarkerStyle(int i)
		{
			markerStyle = i;
		}
		
		public virtual void  setOutlineFills(bool outline)
		{
			outlineFills = outline;
		}

		/// <summary>
		/// Returns null in this class; it is virtual.
		/// </summary>
		public virtual GcHelper getHelper()
		{
			return null;
		}
		
		public virtual void  setSecondaryFillColor(java.awt.Color c)
		{
			// Only the java2 path stores a secondary color; otherwise the call does nothing.
			if (globals.java2Capable)
			{
				getHelper().secondaryFillColor = c;
				gcHelper.gradient = null;
				gcHelper.texture = null;
			}
		}
		
		public virtual java.awt.Color getSecondaryFillColor()
		{
			// Without java2 support there is no second color, so the fill color is reported
			// instead.
			if (!globals.java2Capable)
				return fillColor;
			else
				return getHelper().secondaryFillColor;
		}
		
		public virtual int getTexture()
		{
			// Without java2 support this reports 1 rather than reading a helper.
			if (!globals.java2Capable)
				return 1;
			else
				return getHelper().textureType;
		}
		
		/* Filling Methods */
		public virtual void  setFillStyle(int style)
		{
			fillStyle = style;
		}
		
		public virtual int getFillStyle()
		{
			return fillStyle;
		}
		
		public virtual void  setGlobals(Globals g)
		{
			globals = g;
		}
		
		public virtual Globals getGlobals()
		{
			return globals;
		}
		
		/// <summary>
		/// lineStyle -1 is LINE_SOLID, and MK_NONE means drawPolymarker draws nothing until a
		/// marker style is set. gcHelper starts null and is created on the first java2 draw that
		/// needs it.
		/// </summary>
		private void  setDefaults()
		{
			lineStyle = - 1; // solid line
			lineWidth = 1; // 1 pixel wide
			outlineFills = false;
			
			markerSize = 6;
			markerStyle = MK_NONE;
			
			fillStyle = FILL_SOLID;
			
			// graphic context helper
			gcHelper = null;
		}
	}
}
