/*
 * Draws a horizontal time axis, where each point of the first dataset takes one equal step and its
 * X value is read as a millisecond timestamp through Date.setTime. scale() sets the axis to one
 * step per point and picks a starting label granularity (minute, hour, day, month or year) from
 * the span between the first and last timestamps. drawGrids and drawLabels then walk the points in
 * order to find the indexes where that calendar unit changes, and draw stripes, lines or labels
 * there through whereOnAxis. Every walk shares tmpDate, the two Calendar fields and lastIteration,
 * so getNextIndex and getNextGridIndex must follow a first-transition call at the same frequency.
 * Both drawing methods reset lastIteration and lastLabel to -1 when they finish.
 */
using System.Runtime.CompilerServices;
using com.ms.vjsharp.util;
using valrinex.kavachart.chart;
using java.awt;
using java.text;
using java.util;

namespace valrinex.kavachart.parts
{
	public partial class FinanceAxis : Axis
	{
		/// <summary>
		/// initFields sets this to a short date format for the default locale.
		/// </summary>
		public Format primaryLabelFormat;
		public Format userPrimaryLabelFormat;
		public Format secondaryLabelFormat;
		public Format userSecondaryLabelFormat;
		// Starting/Ending Label dates
		public Date   startDate;
		public Date   endDate;
		// The spacing between labels
		public int   labelStep;
		/// <summary>
		/// Scratch Date that every walk reuses to turn a point's X into a calendar time; it keeps
		/// no useful value between calls.
		/// </summary>
		public Date tmpDate;
		public Locale userSpecLocale;
		/// <summary>
		/// Durations in milliseconds; ONE_MONTH is 28 * ONE_DAY and ONE_YEAR is 365 * ONE_DAY.
		/// </summary>
		public const long ONE_MINUTE = 60000L;
		public const long FIVE_MINUTES = 300000L;
		public const long TEN_MINUTES = 600000L;
		public const long FIFTEEN_MINUTES = 900000L;
		public const long HALF_HOUR = 1800000L;
		public const long ONE_HOUR = 3600000L;
		public const long TWO_HOURS = 7200000L;
		public const long ONE_DAY = 86400000L;
		public const long ONE_MONTH = 2419200000L;
		public const long ONE_YEAR = 31536000000L;
		//Constants indicating which format has been chosen
		public const int MINUTE_LABELS = 0;
		public const int HOUR_LABELS = 1;
		public const int DAY_LABELS = 2;
		public const int MONTH_LABELS = 3;
		public const int YEAR_LABELS = 4;
		/// <summary>
		/// gridMultiplier is the number of gridFrequency units between grid boundaries.
		/// yearLabelMultiplier is the number of extra label steps skipped after each label at
		/// YEAR_LABELS; initFields sets it to 0, so every year change gets a label.
		/// </summary>
		public int labelFrequency, gridFrequency, gridMultiplier, yearLabelMultiplier;
		//For DateFormats on Axis
		public DateFormat minuteFormat;
		public DateFormat hourFormat;
		public DateFormat dayFormat;
		public DateFormat monthFormat;
		public DateFormat yearFormat;
		public DateFormat dayOfWeekFormat;
		/// <summary>
		/// labelCalendar holds the boundary a grid walk moves toward, and iterationCalendar holds
		/// the time of the point being examined; both come from Calendar.getInstance, so boundaries
		/// use the default time zone.
		/// </summary>
		public Calendar labelCalendar, iterationCalendar;
		/// <summary>
		/// lastIteration holds the calendar field value (minute, hour, date, month or year) of the
		/// point the last walk stopped on; getNextIndex moves forward until that value changes.
		/// </summary>
		public int lastIteration, lastLabel;
		/// <summary>
		/// When true, alternate bands between grid boundaries are filled instead of lines being
		/// drawn.
		/// </summary>
		public bool stripeGrids;


		/// <summary>
		/// userSpecLocale is still null at this point, so setDefaultFormats builds the formats for
		/// the default locale.
		/// </summary>
		public FinanceAxis() : base()
		{
			this.initFields();
			setDefaultFormats();
		}

		/// <summary>
		/// Unlike the default constructor, this one does not call setDefaultFormats, so the
		/// DateFormat fields stay null until their setters are called.
		/// </summary>
		public FinanceAxis(Dataset[] datasets, Plotarea plotarea) : base(datasets, true, plotarea)
		{
			this.initFields();
		}
		/// <summary>
		/// Synchronized locks the instance, because the walks below change the shared calendars and
		/// lastIteration.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void drawGrids(Graphics g)
		{
			bool gridVisible = this.getGridVis();
			if (!gridVisible)
				return ;
			// Stripe fills use the grid line color, so stripes and lines look the same.
			getGridGc().setFillColor(getGridGc().getLineColor());
			setGridFrequency();
			switch (this.getSide())
			{
				case 0:
				{
					// Plot area coordinates are fractions; multiplying them by the global maxima
					// gives pixels.
					int col = Utilities.doubleToInt(plotarea.getLlX() * globals.getMaxX());
					int row = Utilities.doubleToInt(plotarea.getLlY() * globals.getMaxY());
					int urow = Utilities.doubleToInt(plotarea.getUrY() * globals.getMaxY());
					startPoint = new Point(col, row);
					Gc gc = getGridGc();
					// Column of the first point; a line is drawn there only in line mode.
					int tcol = whereOnAxis(0, 1);
					int startIndex = getFirstGridTransition(gridFrequency);
					Point p1 = new Point(0, startPoint.y);
					Point p2 = new Point(0, urow);
					if (!stripeGrids)
					{
						gc.drawLine(g, tcol, startPoint.y, tcol, urow);
					}
					// The first stripe starts at the plot area's left edge, not at the first
					// point.
					p1.x = Utilities.doubleToInt(plotarea.getLlX() * globals.getMaxX());
					int gridcount = 0;
					// getNextGridIndex returns the data size once no later boundary exists, which
					// ends the loop.
					for (int x = startIndex; x < datasets[0].getData().size(); x = getNextGridIndex(x))
					{
						tcol = whereOnAxis(x, 1);
						if (!stripeGrids)
						{
							gc.drawLine(g, tcol, startPoint.y, tcol, urow);
						}
						else if (gridcount % 2 == 0)
						{
							p2.x = tcol;
							gc.fillRect(g, p1, p2);
						}
						p1.x = tcol;
						gridcount++;
					}
					// An even final count means the band after the last boundary is still open, so
					// it is filled up to the right edge. With two boundaries, for example, the
					// count ends at 2 and the right edge closes the band.
					if (gridcount % 2 == 0)
					{
						if (gridVisible && stripeGrids)
						{
							p2.x = Utilities.doubleToInt(plotarea.getUrX() * globals.getMaxX());
							gc.fillRect(g, p1, p2);
						}
					}
					break;
				}

			}
			// Resetting these means no walk state leaks into the next drawing pass.
			lastLabel = -1;
			lastIteration = -1;
		}
		/// <summary>
		/// Synchronized for the same shared walk state as drawGrids; for any side other than 0,
		/// only the title is drawn.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void drawLabels(Graphics g)
		{
			g.setFont(this.getLabelFont());
			int xoffset;
			FontMetrics fm = g.getFontMetrics();
			string label;
			Color labelColor = this.getLabelColor();
			if (!this.getLabelVis())
				return ;
			//This variable stores the resulting height of the drawn yAxis title,
			// for use in calculating any potential label rotations
			int titleBound = 0;
			switch (this.getSide())
			{
				case 0:
				{
					int col = Utilities.doubleToInt(plotarea.getLlX() * globals.getMaxX());
					int ucol = Utilities.doubleToInt(plotarea.getUrX() * globals.getMaxX());
					int row = Utilities.doubleToInt(plotarea.getLlY() * globals.getMaxY());
					startPoint = new Point(col, row);
					// The label row is offset from the axis row by the font's maximum ascent, and
					// also by the tick length when major ticks show, so labels clear the ticks.
					if (this.getMajTickVis())
						xoffset = startPoint.y - this.getMajTickLength() - fm.getMaxAscent() + 2;
					else
						xoffset = startPoint.y - fm.getMaxAscent() + 1;
					Gc lineGc = getLineGc();
					// draw the labels
					if (!this.getBarScaling())
						increment = getIncrement(ucol, col, numLabels - 1);
					else
						increment = getIncrement(ucol, col, numLabels);
					// This runs after increment is set because it measures label spacing with
					// whereOnAxis, and before getFirstTransition so the loop uses the final
					// frequency.
					refineLabelFrequency(fm);
					label = getLabel(0);
					int tcol = whereOnAxis(0, 1);
					// Each label reserves 1.5 times its width. For example, a 20-pixel label at
					// column 50 reserves up to column 80.
					int endcol = tcol + Utilities.doubleToInt(fm.stringWidth(label) * 1.5);
					int startIndex = getFirstTransition(labelFrequency);
					int tcol2 = whereOnAxis(startIndex, 1);
					g.setColor(labelColor);
					// The label at index 0 is drawn only if the first transition label starts more
					// than 5 pixels past its reserved end. Otherwise endcol is set to 0, so the
					// transition label wins the space.
					if ((tcol2 - endcol) > 5)
					{
						lineGc.drawSmartString(g, tcol, xoffset, 3, this.getLabelAngle(), fm, label);
					}
					else
					{
						endcol = 0;
					}
					// getFirstTransition has just set lastIteration, which the getNextIndex calls
					// in this loop depend on.
					while (startIndex < datasets[0].getData().size())
					{
						label = getLabel(startIndex);
						tcol = whereOnAxis(startIndex, 1);
						// A label that would crowd the one before it (by the same clearance) is skipped.
						if ((tcol - endcol) > 5)
						{
							lineGc.drawSmartString(g, tcol, xoffset, 3, this.getLabelAngle(), fm, label);
							endcol = tcol + Utilities.doubleToInt(fm.stringWidth(label) * 1.5);
						}
						startIndex = getNextIndex(startIndex);
						// At year granularity, yearLabelMultiplier extra steps are taken per
						// label; with the default 0, each year is labelled.
						if (labelFrequency == YEAR_LABELS)
						{
							for (int x = 0; x < yearLabelMultiplier; x++)
								startIndex = getNextIndex(startIndex);
						}
					}
					break;
				}

			}
			// titleBound is not changed above, so drawTitle receives the font's maximum ascent.
			if (titleBound == 0) titleBound = fm.getMaxAscent();

			if (getTitleString() != null)
			{
				drawTitle(g, titleBound);
			}
			lastLabel = -1;
			lastIteration = -1;
		}
		/// <summary>
		/// Coarsens labelFrequency (up to YEAR_LABELS) until the second label clears the first one
		/// by half its width again, as OriginalFinanceAxis does.
		/// </summary>
		private void refineLabelFrequency(FontMetrics fm)
		{
			// The data size bounds every index this method looks at.
			int size = datasets[0].getData().size();
			int firstIndex = getFirstTransition(labelFrequency);
			// No transition inside the data at this frequency (e.g. no year change in a month of
			// days): there is no second label to space out.
			if (firstIndex >= size)
			{
				lastLabel = -1;
				return;
			}
			string label = getLabel(firstIndex);
			// The first label's right end plus half its width again. For example, a 40-pixel label
			// at column 100 gives 160, and a second label at column 150 forces a coarser
			// frequency.
			int first_w = whereOnAxis(firstIndex, 1) + Utilities.doubleToInt(fm.stringWidth(label) * 1.5);
			int nextx = whereOnAxis(getNextIndex(firstIndex), 1);
			while ((nextx < first_w) && (labelFrequency < YEAR_LABELS))
			{
				labelFrequency++;
				firstIndex = getFirstTransition(labelFrequency);
				// When the first transition already lies past the data, the method uses size so
				// the check below restores the finer frequency.
				int nextIndex = firstIndex < size ? getNextIndex(firstIndex) : size;
				// Fewer than two labels at the coarser frequency (a short span): the finer one
				// stays, its crowded labels skipped as drawLabels draws them.
				if (nextIndex >= size)
				{
					labelFrequency--;
					break;
				}
				nextx = whereOnAxis(nextIndex, 1);
				first_w = whereOnAxis(firstIndex, 1) + fm.stringWidth(label);
			}
			// Only lastLabel is reset here; lastIteration is set again by getFirstTransition in
			// drawLabels.
			lastLabel = -1;
		}
		/// <summary>
		/// scale sets numMajTicks to size - 1, so ticks at steps 0..numMajTicks give one tick per
		/// data point; nothing is drawn when major ticks are hidden.
		/// </summary>
		public override void drawTicks(Graphics g)
		{
			if (this.getMajTickVis())
			{
				Gc gc = this.getTickGc();
				int ticklen = this.getMajTickLength();
				int col = Utilities.doubleToInt(plotarea.getLlX() * globals.getMaxX());
				int ucol = Utilities.doubleToInt(plotarea.getUrX() * globals.getMaxX());
				int row = Utilities.doubleToInt(plotarea.getLlY() * globals.getMaxY());
				startPoint = new Point(col, row);
				endPoint = new Point(ucol, row);
				if (!this.getBarScaling())
					increment = getIncrement(ucol, col, numMajTicks);
				else
					increment = getIncrement(ucol, col, numMajTicks + 1);
				int urow = row - ticklen;
				for (int i = 0; i < (numMajTicks + 1); i++)
				{
					int tcol = whereOnAxis(i, 4);
					gc.drawLine(g, tcol, row, tcol, urow);
				}
			}
		}

		/// <summary>
		/// The axis range always comes from the data in scale(), whatever auto-scale setting the
		/// base class holds.
		/// </summary>
		public override bool getAutoScale()
		{
			return true;
		}
		/// <summary>
		/// Returns the index of the first point at or after the first grid boundary, or the data
		/// size if none exists, and leaves lastIteration at that point's field value. HOUR, MONTH
		/// and YEAR return 0 at once when the first point already sits on a boundary (minute 0, day
		/// 1 or January). For HOUR with gridMultiplier 2, a first point at 09:20 gives a target of
		/// 09:00 + 2h = 11:00, and the walk stops at the first point not before 11:00.
		/// </summary>
		private int getFirstGridTransition(int frequency)
		{
			tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(0).getX()));
			iterationCalendar.setTime(tmpDate);
			labelCalendar.setTime(tmpDate);
			int index = 0;
			int size = datasets[0].getData().size();
			int val;
			switch (frequency)
			{
				case MINUTE_LABELS:
				{
					val = iterationCalendar.get(Calendar.MINUTE);
					// With gridMultiplier 1, every minute is a multiple, so the index stays 0.
					if (gridMultiplier > 1)
					{
						// If no point's minute is a multiple of gridMultiplier, the index stops at
						// size, the end of the data.
						while ((val % gridMultiplier) != 0)
						{
							if (((++index) >= size)) break;
							tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
							iterationCalendar.setTime(tmpDate);
							val = iterationCalendar.get(Calendar.MINUTE);
						}
					}
					lastIteration = iterationCalendar.get(Calendar.MINUTE);
					break;
				}

				case HOUR_LABELS:
				{
					val = iterationCalendar.get(Calendar.MINUTE);
					if (val == iterationCalendar.getMinimum(Calendar.MINUTE))
					{
						lastIteration = iterationCalendar.get(Calendar.HOUR);
						return 0;
					}
					labelCalendar.set(Calendar.MINUTE, labelCalendar.getMinimum(Calendar.MINUTE));
					labelCalendar.add(Calendar.HOUR, gridMultiplier);
					while (iterationCalendar.before(labelCalendar))
					{
						if (((++index) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.HOUR);
					break;
				}

				case DAY_LABELS:
				{
					// The target is the first point's date plus gridMultiplier days, with the HOUR
					// field set to its minimum.
					labelCalendar.add(Calendar.DATE, gridMultiplier);
					labelCalendar.set(Calendar.HOUR, labelCalendar.getMinimum(Calendar.HOUR));
					while (iterationCalendar.before(labelCalendar))
					{
						if (((++index) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.DATE);
					break;
				}

				case MONTH_LABELS:
				{
					val = iterationCalendar.get(Calendar.DATE);
					if (val == iterationCalendar.getMinimum(Calendar.DATE))
					{
						lastIteration = iterationCalendar.get(Calendar.MONTH);
						return 0;
					}
					labelCalendar.add(Calendar.MONTH, gridMultiplier);
					labelCalendar.set(Calendar.DATE, labelCalendar.getMinimum(Calendar.DATE));
					while (iterationCalendar.before(labelCalendar))
					{
						if (((++index) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.MONTH);
					break;
				}

				case YEAR_LABELS:
				{
					val = iterationCalendar.get(Calendar.MONTH);
					if (val == iterationCalendar.getMinimum(Calendar.MONTH))
					{
						lastIteration = iterationCalendar.get(Calendar.YEAR);
						return 0;
					}
					labelCalendar.add(Calendar.YEAR, gridMultiplier);
					labelCalendar.set(Calendar.MONTH, labelCalendar.getMinimum(Calendar.MONTH));
					while (iterationCalendar.before(labelCalendar))
					{
						if (((++index) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.YEAR);
					break;
				}

			}
			// When the boundary falls on the second point, the first point may be used instead.
			// HOUR and DAY do this when the gap between the first two points is under TWO_HOURS or
			// 2 * ONE_DAY; MONTH and YEAR do it when the gap exceeds 2 * ONE_MONTH or 2 *
			// ONE_YEAR. MINUTE is left unchanged.
			if ((index == 1) && (size > 1))
			{
				double delta = datasets[0].getDataElementAt(1).getX() - datasets[0].getDataElementAt(0).getX();
				tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(0).getX()));
				iterationCalendar.setTime(tmpDate);
				switch (frequency)
				{
					case HOUR_LABELS:
					{
						if (delta < 7.2E+06)
						{
							index = 0;
							lastIteration = iterationCalendar.get(Calendar.HOUR);
						}
						break;
					}

					case DAY_LABELS:
					{
						if (delta < 1.728E+08)
						{
							index = 0;
							lastIteration = iterationCalendar.get(Calendar.DATE);
						}
						break;
					}

					case MONTH_LABELS:
					{
						if (delta > 4.8384E+09)
						{
							index = 0;
							lastIteration = iterationCalendar.get(Calendar.MONTH);
						}
						break;
					}

					case YEAR_LABELS:
					{
						if (delta > 6.3072E+10)
						{
							index = 0;
							lastIteration = iterationCalendar.get(Calendar.YEAR);
						}
						break;
					}
				}
			}
			return index;
		}
		/// <summary>
		/// Returns the index of the first point where the label unit changes, or the data size, and
		/// sets lastIteration to that point's field value for getNextIndex. For HOUR, points at
		/// 09:40, 09:50 and 10:00 give index 2 with lastIteration 10, while a first point at minute
		/// 0 returns 0.
		/// </summary>
		private int getFirstTransition(int frequency)
		{
			tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(0).getX()));
			iterationCalendar.setTime(tmpDate);
			int index = 0;
			int size = datasets[0].getData().size();
			int val;
			switch (frequency)
			{
				case MINUTE_LABELS:
				{
					val = iterationCalendar.get(Calendar.MINUTE);
					// If no point in the data has a minute divisible by 5, the index stops at
					// size, the end of the data.
					while ((val % 5) != 0)
					{
						if (((++index) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
						val = iterationCalendar.get(Calendar.MINUTE);
					}
					lastIteration = iterationCalendar.get(Calendar.MINUTE);
					break;
				}

				case HOUR_LABELS:
				{
					val = iterationCalendar.get(Calendar.MINUTE);
					if (val == iterationCalendar.getMinimum(Calendar.MINUTE))
					{
						lastIteration = iterationCalendar.get(Calendar.HOUR_OF_DAY);
						return 0;
					}
					val = iterationCalendar.get(Calendar.HOUR_OF_DAY);
					while (iterationCalendar.get(Calendar.HOUR_OF_DAY) == val)
					{
						if (((++index) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.HOUR_OF_DAY);
					break;
				}

				case DAY_LABELS:
				{
					val = iterationCalendar.get(Calendar.HOUR_OF_DAY);
					if (val == iterationCalendar.getMinimum(Calendar.HOUR_OF_DAY))
					{
						lastIteration = iterationCalendar.get(Calendar.DATE);
						return 0;
					}
					val = iterationCalendar.get(Calendar.DATE);
					while (iterationCalendar.get(Calendar.DATE) == val)
					{
						if (((++index) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.DATE);
					break;
				}

				case MONTH_LABELS:
				{
					val = iterationCalendar.get(Calendar.DATE);
					if (val == iterationCalendar.getMinimum(Calendar.DATE))
					{
						lastIteration = iterationCalendar.get(Calendar.MONTH);
						return 0;
					}
					val = iterationCalendar.get(Calendar.MONTH);
					while (iterationCalendar.get(Calendar.MONTH) == val)
					{
						if (((++index) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.MONTH);
					break;
				}

				case YEAR_LABELS:
				{
					val = iterationCalendar.get(Calendar.MONTH);
					if (val == iterationCalendar.getMinimum(Calendar.MONTH))
					{
						lastIteration = iterationCalendar.get(Calendar.YEAR);
						return 0;
					}
					val = iterationCalendar.get(Calendar.YEAR);
					while (iterationCalendar.get(Calendar.YEAR) == val)
					{
						if (((++index) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.YEAR);
					break;
				}

			}
			return index;
		}

		/// <summary>
		/// Returns only what setLocale stored, which may be null; it does not fall back to the
		/// default locale.
		/// </summary>
		public virtual Locale getLocale()
		{
			return userSpecLocale;
		}
		/// <summary>
		/// Moves from currentIndex to the first point whose time is not before the next boundary.
		/// The boundary is currentIndex's time with the lower field cleared, plus gridMultiplier
		/// units. For MONTH with multiplier 3, a point on Jan 15 gives Jan 1 + 3 months = Apr 1.
		/// The method returns the data size when no such point exists.
		/// </summary>
		private int getNextGridIndex(int currentIndex)
		{
			tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(currentIndex).getX()));
			iterationCalendar.setTime(tmpDate);
			labelCalendar.setTime(tmpDate);
			int nextIndex = currentIndex;
			int size = datasets[0].getData().size();
			switch (gridFrequency)
			{
				case MINUTE_LABELS:
				{
					labelCalendar.set(Calendar.SECOND, labelCalendar.getMinimum(Calendar.SECOND));
					labelCalendar.add(Calendar.MINUTE, gridMultiplier);
					while (iterationCalendar.before(labelCalendar))
					{
						if (((++nextIndex) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.MINUTE);
					break;
				}

				case HOUR_LABELS:
				{
					labelCalendar.set(Calendar.MINUTE, labelCalendar.getMinimum(Calendar.MINUTE));
					labelCalendar.add(Calendar.HOUR, gridMultiplier);
					while (iterationCalendar.before(labelCalendar))
					{
						if (((++nextIndex) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.HOUR);
					break;
				}

				case DAY_LABELS:
				{
					labelCalendar.set(Calendar.HOUR, labelCalendar.getMinimum(Calendar.HOUR));
					labelCalendar.add(Calendar.DATE, gridMultiplier);
					while (iterationCalendar.before(labelCalendar))
					{
						if (((++nextIndex) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.DATE);
					break;
				}

				case MONTH_LABELS:
				{
					labelCalendar.set(Calendar.DATE, labelCalendar.getMinimum(Calendar.DATE));
					labelCalendar.add(Calendar.MONTH, gridMultiplier);
					while (iterationCalendar.before(labelCalendar))
					{
						if (((++nextIndex) >= size)) break;
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.MONTH);
					break;
				}

				case YEAR_LABELS:
				{
					labelCalendar.set(Calendar.MONTH, labelCalendar.getMinimum(Calendar.MONTH));
					labelCalendar.add(Calendar.YEAR, gridMultiplier);
					for (int z = 0; z < gridMultiplier; z++)
					{
						while (iterationCalendar.before(labelCalendar))
						{
							if (((++nextIndex) >= size)) break;
							tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
							iterationCalendar.setTime(tmpDate);
						}
					}
					lastIteration = iterationCalendar.get(Calendar.YEAR);
					break;
				}

			}
			return nextIndex;
		}
		/// <summary>
		/// Depends on lastIteration from getFirstTransition or the previous call. MINUTE moves at
		/// least one point, then on to the next minute that is a multiple of 5. The other cases
		/// move forward while the field still equals lastIteration. For DAY with lastIteration 14
		/// and points on the 14th, 14th and 15th, the method returns the 15th's index and sets
		/// lastIteration to 15. The data size is returned at the end of the data.
		/// </summary>
		private int getNextIndex(int currentIndex)
		{
			tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(currentIndex).getX()));
			iterationCalendar.setTime(tmpDate);
			int nextIndex = currentIndex;
			int size = datasets[0].getData().size();
			switch (labelFrequency)
			{
				case MINUTE_LABELS:
				{
					if ((++nextIndex) >= size) return nextIndex;
					tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
					iterationCalendar.setTime(tmpDate);
					while (((iterationCalendar.get(Calendar.MINUTE) % 5) != 0) && ((++nextIndex) < size))
					{
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.MINUTE);
					return nextIndex;
				}

				case HOUR_LABELS:
				{
					while ((iterationCalendar.get(Calendar.HOUR) == lastIteration) && ((++nextIndex) < size))
					{
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.HOUR);
					return nextIndex;
				}

				case DAY_LABELS:
				{
					while ((iterationCalendar.get(Calendar.DATE) == lastIteration) && ((++nextIndex) < size))
					{
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.DATE);
					return nextIndex;
				}

				case MONTH_LABELS:
				{
					while ((iterationCalendar.get(Calendar.MONTH) == lastIteration) && ((++nextIndex) < size))
					{
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.MONTH);
					return nextIndex;
				}

				case YEAR_LABELS:
				{
					while ((iterationCalendar.get(Calendar.YEAR) == lastIteration) && ((++nextIndex) < size))
					{
						tmpDate.setTime(Utilities.doubleToLong(datasets[0].getDataElementAt(nextIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(Calendar.YEAR);
					return nextIndex;
				}

			}
			// Reached only when labelFrequency is not one of the five label constants.
			return 0;
		}
		//*************************************************
		//
		// Basic Accessor methods
		//
		//*************************************************
		public virtual bool getStripeGrids()
		{
			return stripeGrids;
		}
		//*************************************************
		//
		// Overrides of Axis methods
		//
		//*************************************************
		public override void  scale()
		{
			// The label frequency is chosen first from the time span, before any drawing refines
			// it.
			this.setInitialLabelFrequency();
			Vector data = datasets[0].getData();
			int size = data.size();
			// Positions on the axis are point indexes. For 10 points, bar scaling gives -0.5..9.5,
			// leaving half a step around each end bar; otherwise the range is 0..9.
			if (this.getBarScaling())
			{
				axisStart = - 0.5;
				axisEnd = size - 0.5;
			}
			else
			{
				axisStart = 0;
				axisEnd = size - 1;
			}
			numLabels = size;
			numGrids = numMajTicks = numLabels - 1;
			// Don't draw major ticks if we have more than 50
			if (numMajTicks > 50)
				this.setMajTickVis(false);
		}

		public virtual void setDayFormat(DateFormat f)
		{
			dayFormat = f;
		}
		/// <summary>
		/// Only formats that are still null are filled, so formats set earlier through setters are
		/// kept. The applied pattern replaces the locale's short pattern, so the locale only
		/// affects symbols such as month and weekday names.
		/// </summary>
		private void setDefaultFormats()
		{
			Locale tmpLocale;
			if (userSpecLocale == null)
				tmpLocale = Locale.getDefault();
			else
				tmpLocale = userSpecLocale;
			//Minute Format
			if (minuteFormat == null)
			{
				minuteFormat = DateFormat.getTimeInstance(DateFormat.SHORT, tmpLocale);
				((SimpleDateFormat)minuteFormat).applyPattern("hh:mm");
			}
			//Hour Format
			if (hourFormat == null)
			{
				hourFormat = DateFormat.getTimeInstance(DateFormat.SHORT, tmpLocale);
				((SimpleDateFormat)hourFormat).applyPattern("h");
			}
			//DayFormat
			if (dayFormat == null)
			{
				dayFormat = DateFormat.getDateInstance(DateFormat.SHORT, tmpLocale);
				((SimpleDateFormat)dayFormat).applyPattern("d");
			}
			if (dayOfWeekFormat == null)
			{
				dayOfWeekFormat = DateFormat.getDateInstance(DateFormat.SHORT, tmpLocale);
				((SimpleDateFormat)dayOfWeekFormat).applyPattern("EE");
			}
			//MonthFormat
			if (monthFormat == null)
			{
				monthFormat = DateFormat.getDateInstance(DateFormat.SHORT, tmpLocale);
				((SimpleDateFormat)monthFormat).applyPattern("MMM");
			}
			//yearFormat
			if (yearFormat == null)
			{
				yearFormat = DateFormat.getDateInstance(DateFormat.SHORT, tmpLocale);
				((SimpleDateFormat)yearFormat).applyPattern("yyyy");
			}
		}
		/// <summary>
		/// Uses the absolute span between the first and last X, so point order does not matter. The
		/// bands are: under 3 hours, minutes; under 5 * ONE_DAY, hours; under 8 * ONE_MONTH, days;
		/// under 60 * ONE_MONTH, months; otherwise years. For example, a 10-day span (864000000)
		/// gives DAY_LABELS, and because it is under 21 days (1814400000), gridMultiplier is 1.
		/// </summary>
		private void setGridFrequency()
		{
			double low = datasets[0].getDataElementAt(0).getX();
			double high = ((Datum) datasets[0].getData().lastElement()).getX();
			long delta = System.Math.Abs(Utilities.doubleToLong(high - low));
			if (delta < 10800000L)//3 hours
			{
				gridFrequency = MINUTE_LABELS;
				if (delta < 1200000L)
					gridMultiplier = 1;
				else if (delta < ONE_HOUR)
					gridMultiplier = 5;
				else if (delta < TWO_HOURS)
					gridMultiplier = 15;
				else
					gridMultiplier = 30;
			}
			else if (delta < 432000000L)
			{
				gridFrequency = HOUR_LABELS;
				if (delta < ONE_DAY)
					gridMultiplier = 1;
				else if (delta < 172800000L)
					gridMultiplier = 2;
				else
					gridMultiplier = 4;
			}
			else if (delta < 19353600000L)
			{
				gridFrequency = DAY_LABELS;
				if (delta < 1814400000L)
					gridMultiplier = 1;
				else if (delta < 7257600000L)
					gridMultiplier = 7;
				else
					gridMultiplier = 14;
			}
			else if (delta < 145152000000L)
			{
				gridFrequency = MONTH_LABELS;
				if (delta < 43545600000L)
					gridMultiplier = 1;
				else if (delta < 87091200000L)
					gridMultiplier = 3;
				else
					gridMultiplier = 6;
			}
			else
			{
				gridFrequency = YEAR_LABELS;
				gridMultiplier = 1;
			}
		}
		public virtual void setHourFormat(DateFormat f)
		{
			hourFormat = f;
		}
		/// <summary>
		/// Same span as setGridFrequency, but the DAY band ends at 3 * ONE_MONTH and the MONTH band
		/// at 36 * ONE_MONTH. A 100-day span (8640000000) therefore starts at MONTH_LABELS, and
		/// refineLabelFrequency may still coarsen it.
		/// </summary>
		private void setInitialLabelFrequency()
		{
			double low = datasets[0].getDataElementAt(0).getX();
			double high = ((Datum) datasets[0].getData().lastElement()).getX();
			long delta = System.Math.Abs(Utilities.doubleToLong(high - low));
			if (delta < 10800000L)//3 hours
				labelFrequency = MINUTE_LABELS;
			else if (delta < 432000000L)
				labelFrequency = HOUR_LABELS;
			else if (delta < 7257600000L)
				labelFrequency = DAY_LABELS;
			else if (delta < 87091200000L)
				labelFrequency = MONTH_LABELS;
			else
				labelFrequency = YEAR_LABELS;
		}
		/// <summary>
		/// Only stores the locale. Formats already built by setDefaultFormats in the default
		/// constructor keep the locale they were built with.
		/// </summary>
		public virtual void setLocale(Locale l)
		{
			userSpecLocale = l;
		}
		public virtual void setMinuteFormat(DateFormat f)
		{
			minuteFormat = f;
		}
		public virtual void setMonthFormat(DateFormat f)
		{
			monthFormat = f;
		}
		public virtual void setStripeGrids(bool stripe)
		{
			stripeGrids = stripe;
		}
		public virtual void setYearFormat(DateFormat f)
		{
			yearFormat = f;
		}
		/// <summary>
		/// With bar scaling, each position moves half an increment to the middle of its slot; for
		/// example, a base position of 100 with increment 20 gives 110.
		/// </summary>
		public override int whereOnAxis(int whichStep, int whichElement)
		{
			if (this.getBarScaling())
			{
				return Utilities.doubleToInt((base.whereOnAxis(whichStep, whichElement) + (increment * 0.5)));
			}
			else
			{
				return base.whereOnAxis(whichStep, whichElement);
			}
		}
		/// <summary>
		/// Both frequencies start at HOUR_LABELS with one unit per grid, stripes are on, and the
		/// walk markers are -1 until a walk sets them.
		/// </summary>
		private void  initFields()
		{
			primaryLabelFormat = DateFormat.getDateInstance(DateFormat.SHORT);
			labelStep = 10;
			tmpDate = new Date();
			userSpecLocale = null;
			labelFrequency = HOUR_LABELS;
			gridFrequency = HOUR_LABELS;
			gridMultiplier = 1;
			yearLabelMultiplier = 0;
			labelCalendar = Calendar.getInstance();
			iterationCalendar = Calendar.getInstance();
			lastIteration = - 1;
			lastLabel = - 1;
			stripeGrids = true;
		}
	}
}
