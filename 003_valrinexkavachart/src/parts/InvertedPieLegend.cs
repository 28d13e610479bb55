/*
 * Draws a pie chart's legend in reverse order, with the last data element first, either in rows
 * (doHorizontalIcons) or in columns (doVerticalIcons). Both methods take their entries from the
 * first dataset only. Each swatch is filled with the element's own Gc and is added to the global
 * display list when both display-list switches are on. The element's string is drawn beside the
 * swatch with each '|' turned into a space. Icon width, height and gap are fractions that are
 * scaled by the chart's maxX and maxY.
 */
namespace valrinex.kavachart.parts
{
	
	using System.Runtime.CompilerServices;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using java.awt;
	using java.io;
	using java.lang;
	using java.util;
	using valrinex.kavachart.chart;
	
	[JavaInterfaces("1;com/ve/kavachart/chart/LegendInterface;")]
	public class InvertedPieLegend : PieLegend, LegendInterface
	{
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(36)]
        public override void doHorizontalIcons(Graphics g)
        {
            int count = datasets[0].getData().size();
            g.setFont(labelFont);
            FontMetrics fontMetrics = g.getFontMetrics();
            int cellW = cellWidth(count, fontMetrics);
            int maxX = globals.getMaxX();
            int maxY = globals.getMaxY();
            // iconWidth, iconHeight and iconGap are fractions of the chart size, so a value of
            // 0.05 with maxX 400 gives a 20-pixel swatch. iconGap is also added unscaled to the
            // legend corner before transforming.
            int iconW = Utilities.doubleToInt(((double)iconWidth) * ((double)maxX));
            int iconH = Utilities.doubleToInt(((double)iconHeight) * ((double)maxY));
            int gap = Utilities.doubleToInt(((double)iconGap) * ((double)maxX));
            Point point = transform.point(llX + iconGap, llY + iconGap);
            Point point2 = new Point(point.x + iconW, point.y + iconH);
            int startX = point.x;
            // This is the number of cells that fit on one row, and the wrap test in the loop uses
            // the same inequality, so a row wraps after exactly perRow cells. A result of 0 or
            // less is clamped to 1, so the division below never divides by zero.
            int perRow = (maxX - point.x + gap) / cellW;
            if (perRow <= 1)
            {
                perRow = 1;
            }
            // rows is the row count minus one. With 3 entries per row, 7 entries give 7/3 = 2, and
            // 6 entries give 2 and then 1 because the last row is full.
            int rows = count / perRow;
            if ((count % perRow) == 0)
            {
                rows--;
            }
            // Drawing starts on the far row and steps back one cellHeight at each wrap, so after
            // drawing in reverse the first element lands on the starting row.
            int offset = (rows * cellHeight());
            point.translate(0, offset);
            point2.translate(0, offset);
            for (int i = count - 1; i >= 0; i--)
            {
                if ((((point.x - gap) + cellW) > maxX))
                {
                    point.x = startX;
                    point2.x = startX + iconW;
                    point.translate(0, -cellHeight());
                    point2.translate(0, -cellHeight());
                }
                // The swatch is filled through the element's own Gc, so each legend entry matches
                // its pie slice.
                datasets[0].getDataElementAt(i).getGc().fillRect(g, point, point2);
                if ((useDisplayList && globals.getUseDisplayList()))
                {
                    globals.getDisplayList().addRectangle(datasets[0].getDataElementAt(i), point, point2);
                }
                g.setColor(labelColor);
                backgroundGc.drawString(g, point2.x + gap, point.y, StringImpl.replace(datasets[0].getDataElementAt(i).getString(), '|', ' '));
                point.translate(cellW, 0);
                point2.translate(cellW, 0);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(36)]
        public override void doVerticalIcons(Graphics g)
        {
            g.setFont(labelFont);
            FontMetrics fontMetrics = g.getFontMetrics();
            int count = datasets[0].getData().size();
            int cellW = cellWidth(count, fontMetrics);
            int height = cellHeight();
            int maxX = globals.getMaxX();
            int maxY = globals.getMaxY();
            int iconW = Utilities.doubleToInt(((double)iconWidth) * ((double)maxX));
            int iconH = Utilities.doubleToInt(((double)iconHeight) * ((double)maxY));
            Point point = transform.point(llX + iconGap, llY + iconGap);
            Point point2 = new Point(point.x + iconW, point.y + iconH);
            int startY = point.y;
            // Entries run downward from the start point. When a swatch passes maxY, the next one
            // starts again at startY one cellW to the right.
            for (int i = count - 1; i >= 0; i--)
            {
                datasets[0].getDataElementAt(i).getGc().fillRect(g, point, point2);
                if ((useDisplayList && globals.getUseDisplayList()))
                {
                    globals.getDisplayList().addRectangle(datasets[0].getDataElementAt(i), point, point2);
                }
                g.setColor(labelColor);
                // The label sits a fixed 2 pixels right of the swatch, not one scaled gap.
                backgroundGc.drawString(g, point2.x + 2, point.y, StringImpl.replace(datasets[0].getDataElementAt(i).getString(), '|', ' '));
                point.translate(0, height);
                point2.translate(0, height);
                if (point2.y > globals.getMaxY())
                {
                    point.y = startY;
                    point2.y = point.y + iconH;
                    point.translate(cellW, 0);
                    point2.translate(cellW, 0);
                }
            }
        }

        public InvertedPieLegend()
        {
        }
	}
}
