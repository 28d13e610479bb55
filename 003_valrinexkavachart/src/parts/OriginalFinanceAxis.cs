using System;
using valrinex.kavachart.chart;
using System.ComponentModel;
namespace valrinex.kavachart.parts
{
    /// <summary>
    /// Bottom date axis over category indices: step i maps to the X of datasets[0] element i, and
    /// labels appear only where the hour, date, month or year changes between neighbouring
    /// elements.
    /// </summary>
    public class OriginalFinanceAxis : Axis
	{
		public java.text.Format primaryLabelFormat;
		public java.text.Format userPrimaryLabelFormat;
		public java.text.Format secondaryLabelFormat;
		public java.text.Format userSecondaryLabelFormat;
		public java.util.Date startDate;
		public java.util.Date endDate;
		public int labelStep;
		public java.util.Date tmpDate;
		public java.util.Locale userSpecLocale;
		/// <summary>
		/// Millisecond spans compared against differences of Datum X values, so X must hold epoch
		/// milliseconds.
		/// </summary>
		public const long ONE_MINUTE = 60000L;
		public const long FIVE_MINUTES = 300000L;
		public const long TEN_MINUTES = 600000L;
		public const long FIFTEEN_MINUTES = 900000L;
		public const long HALF_HOUR = 1800000L;
		public const long ONE_HOUR = 3600000L;
		public const long TWO_HOURS = 7200000L;
		public const long ONE_DAY = 86400000L;
		/// <summary>
		/// This is 28 days (28 * 86400000), not a calendar month; the thresholds that use it are
		/// approximate.
		/// </summary>
		public const long ONE_MONTH = 2419200000L;
		public const long ONE_YEAR = 365 * ONE_DAY;
		/// <summary>
		/// Label frequencies are ordered from finest to coarsest; refineLabelFrequency only ever
		/// increments this value and stops at YEAR_LABELS.
		/// </summary>
		public const int HOUR_LABELS = 0;
		public const int DAY_LABELS = 1;
		public const int MONTH_LABELS = 2;
		public const int YEAR_LABELS = 3;
		public int labelFrequency;
		public java.text.DateFormat hourFormat;
		public java.text.DateFormat dayFormat;
		public java.text.DateFormat monthFormat;
		public java.text.DateFormat yearFormat;
		public java.text.DateFormat dayOfWeekFormat;
		public java.util.Calendar labelCalendar;
		public java.util.Calendar iterationCalendar;
        /// <summary>
        /// Calendar field value of the last label drawn; getNextIndex advances until the field
        /// differs from it. -1 means no label yet.
        /// </summary>
        public int lastIteration;
		public int lastLabel;
		public bool stripeGrids;
		public OriginalFinanceAxis()
        {
			primaryLabelFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
			labelStep = 10;
			tmpDate = new java.util.Date();
			userSpecLocale = null;
			labelFrequency = HOUR_LABELS;
			labelCalendar = java.util.Calendar.getInstance();
			iterationCalendar = java.util.Calendar.getInstance();
			lastIteration = - 1;
			lastLabel = - 1;
			stripeGrids = true;
            setDefaultFormats();
        }
		/// <summary>
		/// This constructor leaves the DateFormat fields null; draw fills them through
		/// setDefaultFormats before the first paint.
		/// </summary>
		public OriginalFinanceAxis(Dataset[] datasets, Plotarea plotarea):base(datasets, true, plotarea)
		{
			InitializeFields();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void  doDraw(java.awt.Graphics g)
		{
			g.setFont(getLabelFont());
			int descent;
			java.awt.FontMetrics fm = g.getFontMetrics();
			System.String label;
			java.awt.Color labelColor = getLabelColor();
			getGridGc().setFillColor(getGridGc().getLineColor());
			bool drawGridLines = getGridVis(), drawLabels = getLabelVis();
			if ((drawGridLines == false) && (drawLabels == false))
			{
				return ;
			}
			descent = 0;
            // Labels and grids are only drawn for the bottom axis
            if (getSide() == 0)
            {
                // Justification code passed to drawSmartString for both the first label and the
                // transition labels.
                const int labelJustification = 3;
                // These will be the same for all the grid lines
                int xLeft = com.ms.vjsharp.util.Utilities.doubleToInt(plotarea.getLlX() * globals.getMaxX());
                int xRight = com.ms.vjsharp.util.Utilities.doubleToInt(plotarea.getUrX() * globals.getMaxX());
                int yBot = com.ms.vjsharp.util.Utilities.doubleToInt(plotarea.getLlY() * globals.getMaxY());
                int yTop = com.ms.vjsharp.util.Utilities.doubleToInt(plotarea.getUrY() * globals.getMaxY());
                startPoint = new java.awt.Point(xLeft, yBot);
                java.awt.Point lineStart = new java.awt.Point(0, yBot); // Y coordinates of grid lines, all same for a plot
                java.awt.Point lineEnd = new java.awt.Point(0, yTop);
                // First we draw the first major label, no grid line.  Logic is to draw the first label
                // left justified to the axis, then draw the rest of the labels/grids centered on the intervals.
                int first_w, first_h, firstX;
                // Labels sit 10 pixels below the plot's lower edge.
                first_h = yBot - 10;
                Gc lineGc = getLineGc();
                Gc gridGc = getGridGc();
                // We have a phantom tick at the end if we're not bar scaling, since all the labels line up on the tick
                if (!getBarScaling())
                {
                    // Without bar scaling the first and last labels fall on the axis ends, so
                    // numLabels points span numLabels - 1 intervals.
                    increment = getIncrement(xRight, xLeft, numLabels - 1);
                }
                else
                {
                    // OK, here's the deal.  If we're bar scaling, our ticks are in the middle of our labels,
                    // so we need to calculate an increment as if we were one extra label wider, thus sqeezing
                    // half an increment on either side of our datasets
                    increment = getIncrement(xRight, xLeft, numLabels);
                }
                // Decide how often to draw the labels.
                refineLabelFrequency(fm);
                // Get the first label, figure its width, and see if we can fit any more on the rest of
                // the same line.
                label = getLabel(0);
                firstX = whereOnAxis(0, 1);
                // The first label gets 1.5 times its text width as clearance; the next transition
                // is drawn beside it only if it lies past that point.
                first_w = firstX + com.ms.vjsharp.util.Utilities.doubleToInt(fm.stringWidth(label) * 1.5);
                // Get the next index which will show a label.
                int index = getFirstTransition();
                // Find out how many spaces to the next transition, for the next iteration
                int w = whereOnAxis((index + 1), 1);
                // Loops through the data and writes the labels
                lineStart.x = 0;
                // lineStart.x keeps the left edge of the stripe in progress; each stripe runs from
                // the previous label X to the current one.
                lineEnd.x = 0;
                // See if we can fit another label on the same line
                if (w > first_w)
                {
                    // Yep, cram another label in there
                    if (drawLabels)
                    {
                        g.setColor(labelColor);
                        lineGc.drawSmartString(g, firstX, first_h, labelJustification, getLabelAngle(), fm, label);
                    }
                    // Draw grid line only if labels shown.
                    if (drawGridLines)
                    {
                        // Grid line for the first label/ minor tick
                        if (!stripeGrids)
                        {
                            gridGc.drawLine(g, firstX, startPoint.y, firstX, yTop);
                        }
                        lineStart.x = firstX;
                    }
                    // We just drew the first one, so bump the index
                    if (index == 0)
                    {
                        // Find the next one to draw out, for the rest of the gridlines/labels
                        // Its safe to modify index because we return from getFirstTransition with index at the right place
                        index = getNextIndex(index);
                    }
                }
                else
                {
                    // don't have room to include another label on the left, so use
                    // leftmost plot x coordinate as start of grid
                    if (drawGridLines)
                    {
                        if (!stripeGrids)
                        {
                            gridGc.drawLine(g, firstX, startPoint.y, firstX, yTop);
                        }
                        lineStart.x = com.ms.vjsharp.util.Utilities.doubleToInt(plotarea.getLlX() * globals.getMaxX());
                    }
                }
                // Based on the frequency (hourly/daily etc) drawLabel goes through the datasets
                // finding the next time index up to draw.  It returns the index at where it stopped.
                // Outer loop picks up where inner loop left off
                int cnt = 0;
                // getNextIndex returns numElements once no further transition exists, which ends
                // this loop.
                while (index < (datasets[0].getData().size()))
                {
                    label = getLabel(index);
                    // Draw the label and the grid
                    int x = whereOnAxis(index, 1);
                    if (drawLabels)
                    {
                        g.setColor(labelColor);
                        lineGc.drawSmartString(g, x, first_h, labelJustification, getLabelAngle(), fm, label);
                    }
                    if (drawGridLines)
                    {
                        if (!stripeGrids)
                        {
                            gridGc.drawLine(g, x, startPoint.y, x, yTop);
                        }
                        else
                        {
                            // only draw every other stripe
                            if ((cnt % 2) == 0)
                            {
                                lineEnd.x = x;
                                gridGc.fillRect(g, lineStart, lineEnd);
                            }
                        }
                        lineStart.x = x;
                        cnt++;
                    }
                    // Get the index for the next time to draw out a date.
                    index = getNextIndex(index);
                }

                // Draw the last stripe if needed
                if ((cnt % 2) == 0)
                {
                    if ((drawGridLines && stripeGrids) == true)
                    {
                        lineEnd.x = com.ms.vjsharp.util.Utilities.doubleToInt(plotarea.getUrX() * globals.getMaxX());
                        gridGc.fillRect(g, lineStart, lineEnd);
                    }
                }
            }
            // kludgy, but we'll take the last axis label height for the title height
            if (descent == 0)
            {
                descent = fm.getMaxAscent();
            }
            if(getTitleString() != null){
                drawTitle(g, descent);
            }
			// Resets the iteration state so the next paint starts its transition walk from
			// scratch.
			lastLabel = - 1;
			lastIteration = - 1;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override void  draw(java.awt.Graphics g)
		{
            // monthFormat is null after the datasets constructor, so the formats are built lazily
            // here.
            if (monthFormat == null)
            {
                setDefaultFormats();
            }
            if (getAutoScale())
            {
                scale();
            }
			if (getLineVis())
			{
				drawLine(g);
			}
			drawTicks(g);
			doDraw(g);
		}
		public override bool getAutoScale()
		{
			return true;
		}
		/// <summary>
		/// Returns the index of the first element at which the field one level above the frequency
		/// (the hour for hourly labels and so on) changes, and sets lastIteration to that field's
		/// value. Returns numElements when no change exists.
		/// </summary>
		private int getFirstTransition()
		{
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(0).getX()));
			iterationCalendar.setTime(tmpDate);
			// First see if the iterationCalendar falls exactly on a tick, if not we'll use
			// index 0 to paint a somewhat odd label
			int firstIndex = 0;
			int numElements = datasets[0].getData().size();
			int iteration;
			double dataWidth;
			switch (labelFrequency)
			{
				
				case HOUR_LABELS: 
					// If so use 0 and go, if not, see how far we have to go to get to the next tick
					iteration = iterationCalendar.get(java.util.Calendar.MINUTE);
					// Minute 0 counts as already on an hourly boundary, so element 0 itself is the
					// first transition.
					if (iteration == iterationCalendar.getMinimum(java.util.Calendar.MINUTE))
					{
						// Calendar.HOUR is the 12-hour field, so 1 AM and 1 PM hold the same value
						// here.
						lastIteration = iterationCalendar.get(java.util.Calendar.HOUR);
						return firstIndex;
					}
					// The MINUTES in our iteration calendar were not on a tick, so we need to get
					// the next required tick
					iteration = iterationCalendar.get(java.util.Calendar.HOUR);
					while ((iterationCalendar.get(java.util.Calendar.HOUR) == iteration) && (++firstIndex < numElements))
					{
						tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(firstIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(java.util.Calendar.HOUR);
					break;
				
				case DAY_LABELS: 
					iteration = iterationCalendar.get(java.util.Calendar.HOUR);
					if (iteration == iterationCalendar.getMinimum(java.util.Calendar.HOUR))
					{
						lastIteration = iterationCalendar.get(java.util.Calendar.DATE);
						return firstIndex;
					}
					// The HOURS in our iteration calendar were not on a tick, so we need to get
					// the next required tick
					iteration = iterationCalendar.get(java.util.Calendar.DATE);
					while ((iterationCalendar.get(java.util.Calendar.DATE) == iteration) && (++firstIndex < numElements))
					{
						tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(firstIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(java.util.Calendar.DATE);
					break;
				
				case MONTH_LABELS: 
					iteration = iterationCalendar.get(java.util.Calendar.DATE);
					if (iteration == iterationCalendar.getMinimum(java.util.Calendar.DATE))
					{
						lastIteration = iterationCalendar.get(java.util.Calendar.MONTH);
						return firstIndex;
					}
					// The DATES in our iteration calendar were not on a tick, so we need to get
					// the next required tick
					iteration = iterationCalendar.get(java.util.Calendar.MONTH);
					while ((iterationCalendar.get(java.util.Calendar.MONTH) == iteration) && (++firstIndex < numElements))
					{
						tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(firstIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(java.util.Calendar.MONTH);
					break;
				
				case YEAR_LABELS: 
					iteration = iterationCalendar.get(java.util.Calendar.MONTH);
					if (iteration == iterationCalendar.getMinimum(java.util.Calendar.MONTH))
					{
						lastIteration = iterationCalendar.get(java.util.Calendar.YEAR);
						return firstIndex;
					}
					// The MONTHS in our iteration calendar were not on a tick, so we need to get
					// the next required tick
					iteration = iterationCalendar.get(java.util.Calendar.YEAR);
					while ((iterationCalendar.get(java.util.Calendar.YEAR) == iteration) && (++firstIndex < numElements))
					{
						tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(firstIndex).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(java.util.Calendar.YEAR);
					break;
				
			}

			// No need to show lonely element twice!
			if ((firstIndex == 1) && (numElements > 1))
			{
				dataWidth = datasets[0].getDataElementAt(1).getX() - datasets[0].getDataElementAt(0).getX();
				tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(0).getX()));
				iterationCalendar.setTime(tmpDate);
				switch (labelFrequency)
				{
					
					case HOUR_LABELS: 
						if (dataWidth < TWO_HOURS)
						{
							firstIndex = 0;
							lastIteration = iterationCalendar.get(java.util.Calendar.HOUR);
						}
						break;
					
					case DAY_LABELS: 
						if (dataWidth < (ONE_DAY * 2))
						{
							firstIndex = 0;
							lastIteration = iterationCalendar.get(java.util.Calendar.DATE);
						}
						break;
					
					case MONTH_LABELS: 
						// For months and years the test is "wider than", the reverse of the hour
						// and day cases above.
						if (dataWidth > (ONE_MONTH * 2))
						{
							firstIndex = 0;
							lastIteration = iterationCalendar.get(java.util.Calendar.MONTH);
						}
						break;
					
					case YEAR_LABELS: 
						if (dataWidth > (ONE_YEAR * 2))
						{
							firstIndex = 0;
							lastIteration = iterationCalendar.get(java.util.Calendar.YEAR);
						}
						break;
					
				}
			}
			return firstIndex;
		}
		public virtual java.util.Locale getLocale()
		{
			return userSpecLocale;
		}
		/// <summary>
		/// Scans forward from currentIndex until the calendar field differs from lastIteration,
		/// then records the new value. Each call moves past at least the elements equal to
		/// lastIteration.
		/// </summary>
		private int getNextIndex(int currentIndex)
		{
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(currentIndex).getX()));
			iterationCalendar.setTime(tmpDate);
			int index = currentIndex;
			int numElements = datasets[0].getData().size();
			switch (labelFrequency)
			{
				
				case HOUR_LABELS: 
					while ((iterationCalendar.get(java.util.Calendar.HOUR) == lastIteration) && (++index < numElements))
					{
						tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(java.util.Calendar.HOUR);
					return index;
				
				case DAY_LABELS: 
					while ((iterationCalendar.get(java.util.Calendar.DATE) == lastIteration) && (++index < numElements))
					{
						tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(java.util.Calendar.DATE);
					return index;
				
				case MONTH_LABELS: 
					while ((iterationCalendar.get(java.util.Calendar.MONTH) == lastIteration) && (++index < numElements))
					{
						tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(java.util.Calendar.MONTH);
					return index;

				case YEAR_LABELS: 
					while ((iterationCalendar.get(java.util.Calendar.YEAR) == lastIteration) && (++index < numElements))
					{
						tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(datasets[0].getDataElementAt(index).getX()));
						iterationCalendar.setTime(tmpDate);
					}
					lastIteration = iterationCalendar.get(java.util.Calendar.YEAR);
					return index;
				
			}
			// Reached only for an unknown labelFrequency; returning 0 would make the drawing loop
			// restart at the first element.
			return 0;
		}
		public virtual bool getStripeGrids()
		{
			return stripeGrids;
		}
		/// <summary>
		/// Moves to coarser labels while the first label, with clearance, would overlap the next
		/// transition. Example: a label 40 px wide at x=100 needs the next one past 160.
		/// </summary>
		private void  refineLabelFrequency(java.awt.FontMetrics fm)
		{
			int firstIndex = getFirstTransition();
			int numElements = datasets[0].getData().size();
			if (firstIndex >= numElements)
			{
				lastLabel = - 1;
				return;
			}
			System.String label = getLabel(firstIndex);
			int x = whereOnAxis(firstIndex, 1);
			int w = com.ms.vjsharp.util.Utilities.doubleToInt(fm.stringWidth(label) * 1.5);
			int first_w = x + w;
			// Get the next index which will show a label.
			int nextIndex = getNextIndex(firstIndex);
			// Find out how many spaces to the next transition, for the next iteration
			int nextx = whereOnAxis(nextIndex, 1);
			while ((nextx < first_w) && (labelFrequency < YEAR_LABELS))
			{
				// Get bigger text
				labelFrequency++;
				firstIndex = getFirstTransition();
				if (firstIndex >= numElements)
				{
					break;
				}
				nextIndex = getNextIndex(firstIndex);
				nextx = whereOnAxis(nextIndex, 1);
				x = whereOnAxis(firstIndex, 1);
				// Inside the loop the clearance is plain text width with no 1.5 factor, and label
				// keeps the text from before the loop.
				w = fm.stringWidth(label);
				first_w = x + w;
			}
			lastLabel = - 1;
		}

		/// <summary>
		/// The scale is by element index, not time. Example: 5 elements give 0..4, or -0.5..4.5
		/// with bar scaling so each element is centred in its own slot.
		/// </summary>
		public override void  scale()
		{
			setInitialLabelFrequency();
			java.util.Vector data = datasets[0].getData();
			int size = data.size();

			if (getBarScaling())
			{
				axisStart = - 0.5;
				axisEnd = size - 0.5;
			}
			else
			{
				axisStart = 0.0;
				axisEnd = size - 1.0;
			}
			numLabels = size;
			numGrids = numMajTicks = numLabels - 1;
			// More than 50 major ticks would crowd the axis, so they are hidden; they are never
			// shown again automatically.
			if (numMajTicks > 50)
			{
				setMajTickVis(false);
			}
		}
		public virtual void  setDayFormat(java.text.DateFormat f)
		{
			dayFormat = f;
		}
		/// <summary>
		/// Fills only null formats, so formats set through the setters stay in place. The locale is
		/// read when the formats are built, so setLocale after the first draw has no effect unless
		/// the formats are null.
		/// </summary>
		private void  setDefaultFormats()
		{
			java.util.Locale l;
			if (userSpecLocale == null)
				l = java.util.Locale.getDefault();
			else
				l = userSpecLocale;
			if (hourFormat == null)
			{
				hourFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.SHORT, l);
				((java.text.SimpleDateFormat) hourFormat).applyPattern("hh:mm");
			}
			if (dayFormat == null)
			{
				dayFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, l);
				((java.text.SimpleDateFormat) dayFormat).applyPattern("d");
			}
			if (dayOfWeekFormat == null)
			{
				dayOfWeekFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, l);
				((java.text.SimpleDateFormat) dayOfWeekFormat).applyPattern("EE");
			}
			if (monthFormat == null)
			{
				monthFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, l);
				((java.text.SimpleDateFormat) monthFormat).applyPattern("MMM");
			}
			if (yearFormat == null)
			{
				yearFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, l);
				((java.text.SimpleDateFormat) yearFormat).applyPattern("yyyy");
			}
		}
		public virtual void  setHourFormat(java.text.DateFormat f)
		{
			hourFormat = f;
		}
		private void  setInitialLabelFrequency()
		{
			double tmpStart, tmpEnd;
			tmpStart = datasets[0].getDataElementAt(0).getX(); // Same position on X datsets have!
			tmpEnd = ((Datum) datasets[0].getData().lastElement()).getX();
			// Absolute span, so datasets in descending time order pick the same frequency.
			long t = java.lang.Math.abs(com.ms.vjsharp.util.Utilities.doubleToLong(tmpEnd - tmpStart));

			if (t < ONE_DAY * 5) // less than five days, go hourly
				labelFrequency = HOUR_LABELS;
			else if (t < ONE_MONTH * 3)
				labelFrequency = DAY_LABELS; // less than three months, go daily
			else if (t < ONE_MONTH * 36)
				labelFrequency = MONTH_LABELS; // less than 36 months, go monthly
			else
				labelFrequency = YEAR_LABELS; // otherwise, go yearly
		}
		public virtual void  setLocale(java.util.Locale l)
		{
			userSpecLocale = l;
		}
		public virtual void  setMonthFormat(java.text.DateFormat f)
		{
			monthFormat = f;
		}
		public virtual void  setStripeGrids(bool stripe)
		{
			stripeGrids = stripe;
		}
		public virtual void  setYearFormat(java.text.DateFormat f)
		{
			yearFormat = f;
		}
		public override int whereOnAxis(int whichStep, int whichElement)
		{
			if (getBarScaling())
			{
                // With bar scaling the label points move half an increment right, to the centre of
                // each bar slot.
                return com.ms.vjsharp.util.Utilities.doubleToInt(base.whereOnAxis(whichStep, whichElement) + increment * 0.5);
			}
			else
			{
				return base.whereOnAxis(whichStep, whichElement);
			}
		}
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeFields()
        {
            primaryLabelFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
            labelStep = 10;
            tmpDate = new java.util.Date();
            userSpecLocale = null;
            labelFrequency = HOUR_LABELS;
            labelCalendar = java.util.Calendar.getInstance();
            iterationCalendar = java.util.Calendar.getInstance();
            lastIteration = -1;
            lastLabel = -1;
            stripeGrids = true;
        }
}
}
