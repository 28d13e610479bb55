/*
 * Draws a dial needle for each dataset. The first datum's y value is mapped to an angle along the
 * SpeedoAxis arc and drawn from the centre in one of four styles, with an optional label at the
 * tip. draw calls doNeedle for each dataset; doNeedle computes the tip in plot coordinates and
 * hands off to doArrowLine, doFatPointer or doSweepRegion. Each point passes through
 * plotarea.transform before the dataset's gc draws it.
 */
using System;
using valrinex.kavachart.chart;

namespace valrinex.kavachart.chart
{
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;java/io/Serializable;")]
	public class Speedo:DataRepresentation, java.io.Serializable
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int needleStyle;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public double alarmThreshold;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public SpeedoAxis axis;
		public Speedo()
		{
			call_Speedo();
		}
		/// <summary>
		/// globals is read from subplot, so subplot must not be null.
		/// </summary>
		public Speedo(Dataset[] d, SpeedoAxis ax, Plotarea subplot)
		{
			call_Speedo();
			            datasets = d;
			axis = ax;
			            plotarea = subplot;
			globals = subplot.globals;
		}
		
		/// <summary>
		/// Draws the shaft, then two barbs from the tip to points 6 degrees either side of the
		/// needle. The barb points lie at 0.45 of the circle sizes, short of the tip's 0.5, so the
		/// barbs slant back toward the centre.
		/// </summary>
		private void  doArrowLine(java.awt.Graphics g, int whichSet, double startx, double starty, double endx, double endy, double radians)
		{
			datasets[whichSet].gc.drawLine(g, plotarea.transform.point(startx, starty), plotarea.transform.point(endx, endy));
			radians -= 0.10471975511965977;	// 6 degrees
			double headendx, headendy;
			headendx = axis.centerX + (axis.hCircleSize * 0.45) * java.lang.Math.cos(radians);
			headendy = axis.centerY + (axis.vCircleSize * 0.45) * java.lang.Math.sin(radians);
			datasets[whichSet].gc.drawLine(g, plotarea.transform.point(endx, endy), plotarea.transform.point(headendx, headendy));
			radians += 0.20943951023931953;	// 12 degrees
			headendx = axis.centerX + (axis.hCircleSize * 0.45) * java.lang.Math.cos(radians);
			headendy = axis.centerY + (axis.vCircleSize * 0.45) * java.lang.Math.sin(radians);
			datasets[whichSet].gc.drawLine(g, plotarea.transform.point(endx, endy), plotarea.transform.point(headendx, headendy));
		}
		
		/// <summary>
		/// Builds a five-point outline. Two points sit 0.01 either side of the centre at right
		/// angles to the needle, two shoulders lie 0.45 of the circle sizes out from them, and the
		/// tip sits between the shoulders. The point order walks the outline once around.
		/// </summary>
		private void  doFatPointer(java.awt.Graphics g, int whichSet, double endx, double endy, double radians)
		{
			double ninety = java.lang.Math.PI / 2, headendx, headendy, startx, starty, orgx, orgy, headstartx, headstarty;
			int n = 5;
			java.awt.Point[] temp = new java.awt.Point[n];
			startx = axis.centerX + .01 * java.lang.Math.cos(radians + ninety);
			starty = axis.centerY + .01 * java.lang.Math.sin(radians + ninety);
			orgx = axis.centerX + .01 * java.lang.Math.cos(radians - ninety);
			orgy = axis.centerY + .01 * java.lang.Math.sin(radians - ninety);
			headstartx = orgx + (axis.hCircleSize * 0.45) * java.lang.Math.cos(radians);
			headstarty = orgy + (axis.vCircleSize * 0.45) * java.lang.Math.sin(radians);
			headendx = startx + (axis.hCircleSize * 0.45) * java.lang.Math.cos(radians);
			headendy = starty + (axis.vCircleSize * 0.45) * java.lang.Math.sin(radians);
			temp[0] = plotarea.transform.point(startx, starty);
			temp[1] = plotarea.transform.point(orgx, orgy);
			temp[2] = plotarea.transform.point(headstartx, headstarty);
			temp[3] = plotarea.transform.point(endx, endy);
			temp[4] = plotarea.transform.point(headendx, headendy);
			datasets[whichSet].gc.drawPolygon(g, temp);
		}
		
		/// <summary>
		/// Uses the datum's own label if there is one, else the formatted y value. For angles
		/// strictly between 180 and 360 the text uses origin 0 and sits 5 pixels up, instead of
		/// origin 2 and 5 down.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  doLabel(java.awt.Graphics g, int whichSet, double x, double y, double degrees)
		{
			java.awt.Point p = plotarea.transform.point(x, y);
			System.String label;
			
			Datum d = datasets[whichSet].getDataElementAt(0);
			if (d.label != null)
			{
				label = d.label;
			}
			else
			{
				label = formatLabel(d.y);
			}
			g.setFont(datasets[whichSet].getLabelFont());
			g.setColor(datasets[whichSet].labelColor);
			java.awt.FontMetrics fm = g.getFontMetrics();
			int HOrigin = 2;
			int yOffset = 5;
			if (degrees > 180 && degrees < 360)
			{
				HOrigin = 0;
				yOffset = -5;
			}
			datasets[whichSet].gc.drawSmartString(g, p.x, p.y + yOffset, HOrigin, 0, fm, label);
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  doNeedle(int whichSet, java.awt.Graphics g)
		{
			double value, tempangle, startx, starty, endx, endy;
			double value1;
			double value3;
			
			value = datasets[whichSet].getDataElementAt(0).y;
			
			// With no axis given, yAxis is used if it is a SpeedoAxis; otherwise nothing is drawn.
			if (axis == null)
			{
				if (yAxis is SpeedoAxis)
				{
					axis = (SpeedoAxis) yAxis;
				}
				else
				{
					return ;
				}
			}
			
			startx = axis.centerX;
			starty = axis.centerY;
			
			// Degrees per data unit. The value is measured back from the arc's far end. Example:
			// startAngle 0, arcLength 180 and an axis from 0 to 100 put value 25 at 180 - 25*1.8 =
			// 135 degrees.
			tempangle = axis.arcLength / (axis.axisEnd - axis.axisStart);
			
			//Calculate the endx and endy on the solid curve based on the value
			value3 = (axis.startAngle + axis.arcLength) - (value - axis.axisStart) * tempangle;
			value1 = value3 / 180 * java.lang.Math.PI;
			
			// The tip lies at half of hCircleSize and vCircleSize from the centre, so an
			// elliptical dial stretches the needle.
			endx = axis.centerX + (axis.hCircleSize * 0.5) * java.lang.Math.cos(value1);
			endy = axis.centerY + (axis.vCircleSize * 0.5) * java.lang.Math.sin(value1);
			
			switch (needleStyle)
			{
				
				case 0: 
					doArrowLine(g, whichSet, startx, starty, endx, endy, value1);
					break;
				
				case 1: 
					datasets[whichSet].gc.drawLine(g, plotarea.transform.point(startx, starty), plotarea.transform.point(endx, endy));
					break;
				
				case 2: 
					doFatPointer(g, whichSet, endx, endy, value1);
					break;
				
				case 3: 
					doSweepRegion(g, whichSet, com.ms.vjsharp.util.Utilities.doubleToInt(value3));
					break;
				
				default: 
					break;
				
			}
			
			if (labelsOn)
			{
				doLabel(g, whichSet, endx, endy, value3);
			}
		}
		
		/// <summary>
		/// With a negative arcLength the fill runs from startAngle + arcLength to the needle;
		/// otherwise it runs from the needle to startAngle + arcLength. Example: startAngle 0,
		/// arcLength 180 and a needle at 135 fill 135 to 180. Degrees are truncated by the int
		/// casts.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  doSweepRegion(java.awt.Graphics g, int whichSet, int endDegrees)
		{
			double startDegree, arcLength;
			if (axis.arcLength < 0)
			{
				startDegree = axis.startAngle + axis.arcLength;
				arcLength = endDegrees - startDegree;
			}
			else
			{
				startDegree = endDegrees;
				arcLength = (axis.startAngle + axis.arcLength) - endDegrees;
			}
			
			datasets[whichSet].gc.fillArc(g, plotarea.transform.point(axis.centerX, axis.centerY), plotarea.transform.point(axis.hCircleSize, axis.vCircleSize), (int) startDegree, (int) arcLength);
		}
		
		/// <summary>
		/// Synchronized on this object. The loop stops at the first null dataset, so any entries
		/// after it are not drawn.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override void  draw(java.awt.Graphics g)
		{
			
			if (g == null)
				return ;
			
			for (int i = 0; i < datasets.Length && datasets[i] != null; i++)
				doNeedle(i, g);
		}
		
		public virtual double getAlarmThreshold()
		{
			return alarmThreshold;
		}
		
		public virtual int getNeedleStyle()
		{
			return needleStyle;
		}
		
		public virtual void  setAlarmThreshold(double num)
		{
			alarmThreshold = num;
		}
		
		public virtual void  setNeedleStyle(int num)
		{
			needleStyle = num;
		}
		
		/// <summary>
		/// Defaults shared by both constructors: needle style 0, the arrow line, and a zero alarm
		/// threshold.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[com.ms.vjsharp.cor.JavaFlags(32770)]
		private void  call_Speedo()
		{
			needleStyle = 0;
			alarmThreshold = 0.0;
		}
	}
}
