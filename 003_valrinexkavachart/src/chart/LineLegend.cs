/*
 * Draws the legend for line charts. Each dataset in use gets a short line segment in its own
 * style, with its image and marker centred on that line and its name as a label, where '|' is
 * replaced by spaces. The horizontal layout fills rows and wraps to a new row when the next cell
 * would pass maxX. The vertical layout stacks entries and wraps to a new column at maxY. Both
 * layouts draw each entry the same way, and when the legend's and the globals' display-list flags
 * are both set, they register each icon rectangle against its dataset.
 */
namespace valrinex.kavachart.chart {
    using System;
    using System.Runtime.CompilerServices;
    using com.ms.vjsharp.util;
    using java.awt;

    public class LineLegend : Legend, LegendInterface {
        public LineLegend() {
        }

        public LineLegend(Dataset[] d, Globals g)
            : base(d, g) {
        }
        
        /// <summary>
        /// Both icon methods lock on this legend instance, so calls to either of them on the same
        /// legend run one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void doHorizontalIcons(Graphics g) {
            int num = datasetsInUse();
            g.setFont(getLabelFont());
            FontMetrics fontMetrics = g.getFontMetrics();
            // Half the maximum font ascent is the vertical offset of the icon line and marker
            // within each cell.
            int num2 = fontMetrics.getMaxAscent() / 2;
            int num3 = cellWidth(num, fontMetrics);
            // The icon size and gap are stored as fractions and are scaled by the graph width and
            // height into pixels.
            int x = Utilities.doubleToInt(iconWidth * gWidth);
            int num5 = Utilities.doubleToInt(iconHeight * gHeight);
            int num22 = Utilities.doubleToInt(iconGap * gWidth);
            // point is the icon's lower-left corner and point2 is its opposite corner. num4 keeps
            // the starting x that each row wrap returns to.
            Point point = transform.point(llX + iconGap, llY + iconGap);
            Point point2 = new Point(point.x + x, point.y + num5);
            int num4 = point.x;
            // Cells per row is the space from the first icon to maxX, plus one gap, divided by the
            // cell width. It is forced to at least 1 so the division below never divides by zero.
            int num6 = (globals.maxX - point.x + num22) / num3;
            if (num6 < 1) {
                num6 = 1;
            }
            // num7 is the row count minus one. With 5 entries at 2 per row, 5/2 = 2 (3 rows). With
            // 4 entries, 4/2 = 2 divides exactly, so it drops to 1 (2 rows).
            int num7 = num / num6;
            if ((num % num6) == 0) {
                num7--;
            }
            int num8 = num7 * cellHeight();
            // Both corners shift to the last row's offset, so the first entries land there and
            // each wrap moves back one cell height toward the starting row.
            point.translate(0, num8);
            point2.translate(0, num8);
            if (!invertLegend) {
                for (int i = 0; i < num; i++) {
                    // A wrap happens when this cell would pass maxX. Entry 0 is exempt, so a
                    // single over-wide cell still draws on the first row.
                    if (((point.x - num22) + num3) > globals.maxX && (i != 0)) {
                        point.x = num4;
                        point2.x = num4 + x;
                        point.translate(0, -cellHeight());
                        point2.translate(0, -cellHeight());
                    }
                    // The line spans the icon width, and the image and marker are centred on its
                    // midpoint.
                    datasets[i].gc.drawLine(g, point.x, point.y + num2, point.x + x, num2 + point.y);
                    Point[] pointArray2 = new Point[] { new Point(point.x + x / 2, point.y + num2) };
                    datasets[i].gc.drawImage(g, pointArray2[0]);
                    datasets[i].gc.drawPolymarker(g, pointArray2);
                    if (useDisplayList && globals.useDisplayList) {
                        globals.displayList.addRectangle(datasets[i], point, point2);
                    }
                    g.setColor(labelColor);
                    // The label starts one icon gap past the icon's far edge.
                    backgroundGc.drawString(g, point2.x + num22, point.y, datasets[i].getName().Replace('|', ' '));
                    point.translate(num3, 0);
                    point2.translate(num3, 0);
                }
            } else {
                // The inverted branch walks the datasets from last to first through the same
                // cells. It has no exemption for its first entry.
                for (int j = num - 1; j >= 0; j--) {
                    if (((point.x - num22) + num3) > globals.maxX) {
                        point.x = num4;
                        point2.x = num4 + x;
                        point.translate(0, -cellHeight());
                        point2.translate(0, -cellHeight());
                    }
                    datasets[j].gc.drawLine(g, point.x, point.y + num2, point.x + x, num2 + point.y);
                    Point[] pointArray = new Point[] { new Point(point.x + x / 2, point.y + num2) };
                    datasets[j].gc.drawImage(g, pointArray[0]);
                    datasets[j].gc.drawPolymarker(g, pointArray);
                    if (useDisplayList && globals.useDisplayList) {
                        globals.displayList.addRectangle(datasets[j], point, point2);
                    }
                    g.setColor(labelColor);
                    backgroundGc.drawString(g, point2.x + num22, point.y, datasets[j].getName().Replace('|', ' '));
                    point.translate(num3, 0);
                    point2.translate(num3, 0);
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void doVerticalIcons(Graphics g) {
            g.setFont(getLabelFont());
            FontMetrics fontMetrics = g.getFontMetrics();
            int num = fontMetrics.getMaxAscent() / 2;
            int num2 = datasetsInUse();
            int num3 = cellWidth(num2, fontMetrics);
            int num4 = cellHeight();
            int x = Utilities.doubleToInt(iconWidth * gWidth);
            int num6 = Utilities.doubleToInt(iconHeight * gHeight);
            Point point = transform.point(llX + iconGap, llY + iconGap);
            Point point2 = new Point(point.x + x, point.y + num6);
            int num5 = point.y;
            if (!invertLegend) {
                for (int i = 0; i < num2; i++) {
                    datasets[i].gc.drawLine(g, point.x, point.y + num, point.x + x, num + point.y);
                    Point[] pointArray2 = new Point[] { new Point(point.x + x / 2, point.y + num) };
                    datasets[i].gc.drawImage(g, pointArray2[0]);
                    datasets[i].gc.drawPolymarker(g, pointArray2);
                    if (useDisplayList && globals.useDisplayList) {
                        globals.displayList.addRectangle(datasets[i], point, point2);
                    }
                    g.setColor(labelColor);
                    // Labels here sit a fixed 2 pixels past the icon, rather than one icon gap as
                    // in the horizontal layout.
                    backgroundGc.drawString(g, point2.x + 2, point.y, datasets[i].getName().Replace('|', ' '));
                    point.translate(0, num4);
                    point2.translate(0, num4);
                    if (point2.y > globals.maxY) {
                        point.y = num5;
                        point2.y = point.y + num6;
                        point.translate(num3, 0);
                        point2.translate(num3, 0);
                    }
                }
            } else {
                // Rows per column is the span from the starting y to maxY divided by the cell
                // height. The integer division happens before the cast, and the result is clamped
                // to the range 1 to the entry count.
                double num7 = (double) ((globals.maxY - num5) / num4);
                int num8 = (int) num7;
                if (num8 == 0) {
                    num8 = 1;
                }
                if (num8 > num2) {
                    num8 = num2;
                }
                // Dataset order is kept, but each column fills from its last row back toward the
                // start. With 3 rows and 5 entries, entries 0, 1 and 2 take rows 2, 1 and 0, and
                // entries 3 and 4 take rows 2 and 1 of the next column.
                point.y = num5 + ((num8 - 1) * num4);
                point2.y = point.y + num6;
                for (int j = 0; j < num2; j++) {
                    datasets[j].gc.drawLine(g, point.x, point.y + num, point.x + x, num + point.y);
                    Point[] pointArray = new Point[] { new Point(point.x + x / 2, point.y + num) };
                    datasets[j].gc.drawImage(g, pointArray[0]);
                    datasets[j].gc.drawPolymarker(g, pointArray);
                    if (useDisplayList && globals.useDisplayList) {
                        globals.displayList.addRectangle(datasets[j], point, point2);
                    }
                    g.setColor(labelColor);
                    backgroundGc.drawString(g, point2.x + 2, point.y, datasets[j].getName().Replace('|', ' '));
                    point.translate(0, -num4);
                    point2.translate(0, -num4);
                    // Once a step drops below the starting y, drawing restarts at the column's
                    // last row, one cell width to the right.
                    if (point.y < num5) {
                        point.y = num5 + ((num8 - 1) * num4);
                        point2.y = point.y + num6;
                        point.translate(num3, 0);
                        point2.translate(num3, 0);
                    }
                }
            }
        }
    }
}
