/*
 * Draws a stem-and-leaf display on a horizontal bar chart. For each bar, doBar takes the LeafDatum
 * at that index and writes its leaf values as text in one row, starting just right of the
 * baseline.
 */
using System;
using System.ComponentModel;
using valrinex.kavachart.chart;
namespace valrinex.kavachart.parts
{
    public class StemLeaf:HorizBar
	{
		public java.text.NumberFormat numberFormat;
		public double stemSize;
		public StemLeaf()
		{
            InitializeFields();
		}
		public StemLeaf(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot):base(d, xAx, yAx, subplot)
		{
			InitializeFields();
		}
        public override void doBar(java.awt.Graphics g, double howWide, int whichSet, int whichBar, bool individualColors)
		{
			
			double x;
			// The cast needs every element of the set to be a LeafDatum. The bar index also serves
			// as the y data value, so bar i sits at y = i.
			LeafDatum ld = (LeafDatum) datasets[whichSet].getDataElementAt(whichBar);

			java.awt.FontMetrics fm = g.getFontMetrics();

			x = baseline;
			double y = (double) whichBar;
			java.awt.Point xPoint = dataXfm.point(x, y);
			// The text is shifted by half the font's maximum ascent, and 5 pixels to the right of
			// the baseline point.
			xPoint.y = xPoint.y - fm.getMaxAscent() / 2;
			xPoint.x = xPoint.x + 5;
			
			if (ld.values.size() == 0)
			{
				
				System.String st = "0";
				datasets[whichSet].getGc().drawString(g, xPoint.x, xPoint.y, st);
				return ;
			}
			else
			{
				
				for (int i = 0; i < ld.values.size(); i++)
				{
					double vals = ((java.lang.Double) ld.values.elementAt(i)).doubleValue();
					System.String st = numberFormat.format(vals);
					
					datasets[whichSet].getGc().drawString(g, xPoint.x, xPoint.y, st);
					// Each leaf moves right by the width of "M", so leaves sit in equal slots
					// whatever their own width.
					xPoint.x = xPoint.x + fm.stringWidth("M");
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeFields()
        {
            numberFormat = java.text.NumberFormat.getInstance();
            stemSize = 10.0;
        }
    }
}
