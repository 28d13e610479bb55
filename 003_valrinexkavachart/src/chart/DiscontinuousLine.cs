/*
 * Draws a line chart that breaks each line at data points labeled "D". doLine scans the set for
 * such labels; with none and no scatter mode it falls back to the base line, otherwise
 * doDiscontinuousLine cuts the data into runs between "D" points and draws each run with
 * doLineSegment and doMarkerSegment. Because doDiscontinuousLine already draws markers, doMarkers
 * skips the base markers when doLine last found a break, and doElementLabel suppresses labels on
 * "D" points. doLine must run for a set before doMarkers, since they share the hasDiscontinuities
 * flag.
 */
using com.ms.vjsharp.cor;
using System.ComponentModel;
using java.util;
using java.awt;

namespace valrinex.kavachart.chart
{
	public class DiscontinuousLine : Line
	{
		/// <summary>
		/// Set by doLine for the set it last scanned and read by doMarkers, so its value only
		/// describes the most recently drawn set.
		/// </summary>
		[JavaFlags(0)]
		public bool hasDiscontinuities;

		public DiscontinuousLine()
	    {
			DiscontinuousLine scorch = this;
			scorch.initFields();
	    }
	    
	    /**
	     * Creates a line using the specified datasets and
	     * axes. 
	     * @param d the datasets to use
	     * @param xAx the x axes
	     * @param yAx the y axes
	     */
		public DiscontinuousLine(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot) 
		{
			DiscontinuousLine scorch = this;
			scorch.initFields();
		}
		
		private void doDiscontinuousLine(Graphics g, int whichSet) 
		{
			DiscontinuousLine scorch = this;
			double[] xarr;
			double[] xData = datasets[whichSet].getXValues();
			double[] yarr;
			double[] yData = datasets[whichSet].getYValues();
			int index;
			int i;
			
		    Vector tempVector = new Vector();

		    for (index = 0; index < xData.Length; index++)
		    {
			   // Collects consecutive points up to the next "D" label; the outer loop's increment
			   // then steps past that "D" point. For labels N,N,D,N the runs are elements 0-1 and
			   // element 3, and the "D" point itself is never drawn.
			   for (; ((index < xData.Length) && !"D".Equals(datasets[whichSet].getDataElementAt(index).label)); index++)
			   {
				   tempVector.addElement(datasets[whichSet].getDataElementAt(index));
			   }
			   // A "D" at the first position or two "D" points in a row leave an empty run, which
			   // gives zero-length arrays here.
			   xarr = new double[tempVector.size()];
			   yarr = new double[tempVector.size()];
			   for (i = 0; i < xarr.Length; i++)
			   {
				   Datum d = (Datum)tempVector.elementAt(i);
				   xarr[i] = d.x;
				   yarr[i] = d.y;
			   }
			   if (!scatterPlot)
			   {
			       scorch.doLineSegment(xarr, yarr, whichSet, g);
			   }
			   scorch.doMarkerSegment(xarr, yarr, whichSet, tempVector, g);
			   tempVector.removeAllElements();
		    }
		}
		
		[JavaFlags(4)]
		public override void doElementLabel(Graphics g, int whichSet, int whichElement)
		{
			Datum d = datasets[whichSet].getDataElementAt(whichElement);
			if ("D".Equals(d.label))
			{
				return;
			}
			base.doElementLabel(g, whichSet, whichElement);
		}
		
		[JavaFlags(4)]
		public override void doLine(Graphics g, int whichSet)
		{
			DiscontinuousLine scorch = this;


	        hasDiscontinuities = false;
	        for (int i = 0; i < datasets[whichSet].getData().size(); i++) 
	        {
				if ("D".Equals(datasets[whichSet].getDataElementAt(i).label))
				{
		            hasDiscontinuities = true;
	            }
	        }

		    // Scatter plots always take the run-based path, which draws markers only because
		    // doLineSegment is skipped when scatterPlot is set.
		    if (!hasDiscontinuities && !scatterPlot)
		    {
		        base.doLine(g, whichSet);
		    }
		    else
		    {
				scorch.doDiscontinuousLine(g, whichSet);
		    }

		}
		
		private void doLineSegment(double[] xarr, double[] yarr, int whichSet, Graphics g)
		{
			if (!globals.threeD)
			{
			  	datasets[whichSet].gc.drawPolyline(g, 
			  	dataXfm.pointList(xarr, yarr));
			} 
			else /* three-D is TRUE */
			{
				Point[] pts;
				int xOffset;
				int yOffset;
				// In 3D each set is pushed back by an equal share of the global depth offset;
				// integer division truncates, so with xOffset 20 and 4 sets each step is 5 and set
				// 2 moves 10 pixels. Each segment becomes a four-point ribbon joining the two
				// endpoints to copies shifted by one more step, filled and then outlined.
				int factorOffset = globals.xOffset / numDatasets;
				int yFactor = globals.yOffset / numDatasets;
				xOffset = factorOffset * whichSet;
				yOffset = yFactor * whichSet;
				int i;

				pts = new Point[4];
				for (i = 0; i < xarr.Length - 1; i++)
				{
					pts[0] = dataXfm.point(xarr[i], yarr[i]);
					pts[0].translate(xOffset, yOffset);
					pts[1] = new Point(pts[0].x + factorOffset,
						pts[0].y + yFactor);
					pts[3] = dataXfm.point(xarr[i+1], yarr[i+1]);
					pts[3].translate(xOffset, yOffset);
					pts[2] = new Point(pts[3].x + factorOffset,
						pts[3].y + yFactor);
					datasets[whichSet].gc.drawPolygon(g, pts);
					datasets[whichSet].gc.drawPolyline(g, pts);
				}
			}
		}
		
	    /**
	     * Draws the markers on the specified Graphics context.
	     */
		[JavaFlags(4)]
		public override void doMarkers(Graphics g, int whichSet)
		{
			DiscontinuousLine scorch = this;

			// In scatter mode markers come from doLine's run-based path, which also refreshes
			// hasDiscontinuities for this set.
			if (scatterPlot)
			{
				scorch.doLine(g, whichSet);
			}

		    if (hasDiscontinuities)
		    {
		        return;
		    }

			base.doMarkers(g, whichSet);
		}
		
		private void doMarkerSegment(double[] xarr, double[] yarr, int whichSet,
			java.util.Vector dataVector, Graphics g)
		{
			Point pStart, pEnd;
			bool isSetOnly = true;
			int width;
			int height;

			// With no per-point markers, no set image and markerStyle -1 nothing is drawn; the
			// method only continues to register hit areas when useDisplayList is on, in which case
			// the set image is not stamped.
			if (!individualMarkers && datasets[whichSet].gc.image == null &&
			    datasets[whichSet].gc.markerStyle == -1)
			{
				if (useDisplayList)
				{
					isSetOnly = false;
				}
				else
				{
					return;
				}
			}

			if (individualMarkers)
			{
				isSetOnly = false;
			}
			if (isSetOnly && datasets[whichSet].gc.image != null)
			{
				width = datasets[whichSet].gc.image.getWidth(null);
				height = datasets[whichSet].gc.image.getHeight(null);
			}
			else
			{
				// The 8 by 8 size is used only for the hit rectangles; an actual set image
				// supplies its own width and height instead.
				width = 8;
				height = 8;
				Point[] pts;
				Point[] cpArray;
				int i;
				if (individualMarkers)
				{
				    pts = dataXfm.pointList(xarr, yarr);
				    cpArray = new Point[1];
				    for (i = 0; i < xarr.Length; i++)
				    {
					   Gc gc = datasets[whichSet].getDataElementAt(i).gc;
					   if (gc.image != null)
					   {
						   gc.drawImage(g, pts[i]);
					   }
					   else
					   {
						   cpArray[0] = pts[i];
						   gc.drawPolymarker(g, cpArray); 
					   }
				    }
				}
				else
				{
				    datasets[whichSet].gc.drawPolymarker(g, 
				    dataXfm.pointList(xarr, yarr));
				}
			}
			for (int i = 0; i < yarr.Length; i++)
			{
			    if (isSetOnly)
			    {
					datasets[whichSet].gc.drawImage(g, 
					dataXfm.point(xarr[i], yarr[i])); 
			    }
	            if (useDisplayList && globals.useDisplayList)
	            {
					// Centers a width by height box on the point: a point at (100,50) with 8 by 8
					// gives pEnd (104,54) and pStart (96,46). The same box is registered three
					// times, for the dataset, the datum and this line, so a hit test returns all
					// three.
					pEnd = dataXfm.point(xarr[i], yarr[i]);
		            pEnd.translate(width/2, height/2);
		            pStart = new Point(pEnd.x - width, pEnd.y - height);
					globals.displayList.addRectangle(datasets[whichSet], pStart, pEnd); 
					globals.displayList.addRectangle(dataVector.elementAt(i), pStart, pEnd); 
					globals.displayList.addRectangle(this, pStart, pEnd); 
		        }
			}
		}
		[JavaFlags(32770)]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		private void initFields()
		{
			hasDiscontinuities = false;
		}
	}
}
