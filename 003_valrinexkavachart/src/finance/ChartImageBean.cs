/*
 * Produces the same multi-window candlestick finance chart as the applet class, but from a
 * servlet-side bean. init builds a CandlestickComboChart with a FinanceComboReader, and
 * getMyOptions reads per-window and global parameters. drawMyStuff paints buy/sell markers and
 * end-value labels over the chart. Unlike the applet class, buildCandleData returns its dataset
 * straight to the caller instead of parking it. Buy/sell markers come from the volume series of
 * window 1 crossing a band around that window's first threshold line, and are drawn onto window 0
 * at the matching price values.
 */
using System;
using java.lang;
using java.awt;
using java.util;
using java.io;
using java.awt.@event;
using java.text;
using valrinex.kavachart.servlet;

namespace valrinex.kavachart.finance
{
	/// <summary>
	/// indicators is computed during option parsing and used while drawing; labels carries the
	/// end-value formatting set from parameters.
	/// </summary>
	public class ChartImageBean : valrinex.kavachart.servlet.DateApp
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public BuySellIndicatorSet indicators;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public EndValueLabels labels;
		/// <summary>
		/// Appends a closing quote and the start of an ALT attribute, then the enabled dwell parts
		/// in turn: label text and x value each end with a newline, and the y value comes last;
		/// nothing here appends the closing quote of the attribute.
		/// </summary>
		private void addToolTipText(StringBuffer sb, valrinex.kavachart.chart.Datum d)
		{
			sb.append("\" ALT=\"");
			
            if (this.dwellUseString)
            {
                sb.append(this.getDwellLabelLabelString(d));
                sb.append("\n");
            }

            if (this.dwellUseXValue)
            {
                sb.append(this.getDwellLabelXString(d));
                sb.append("\n");		
            }

            if (this.dwellUseYValue)
            {
                sb.append(this.getDwellLabelYString(d));
            }
		}

		/// <summary>Builds a dataset of [CandlestickDatum] objects from a set of 
		/// x,high,low,open,close arrays.
		/// </summary>
		/// <param name="x">an ordered array of x dimension values</param>
		/// <param name="high">an array of high values corresponding to dates of the x array</param>
		/// <param name="low">an array of low values corresponding to dates of the x array</param>
		/// <param name="open">an array of open values corresponding to dates of the x array</param>
		/// <param name="close">an array of close values corresponding to dates of the x array</param>
		/// <returns>a dataset of <link> CandlestickDatum</link> objects.</returns>
		public virtual valrinex.kavachart.chart.Dataset buildCandleData(double[] x, double[] high, double[] low, double[] open, double[] close)
		{
			// Each array is indexed by i up to x.Length, so shorter high, low, open or close
			// arrays make the loop throw.
			valrinex.kavachart.chart.Globals globals = this.chart.getGlobals();
				
			valrinex.kavachart.chart.Dataset ds=new valrinex.kavachart.chart.Dataset();
			ds.setGlobals(globals);
			Vector v=ds.getData();
			for (int i=0;i<x.Length;i++)
			{
				valrinex.kavachart.chart.CandlestickDatum cd=new valrinex.kavachart.chart.CandlestickDatum(x[i],high[i],low[i],open[i],close[i],globals);
				v.addElement(cd);
			}
			return ds;

		}

		/// <summary>
		/// Buy/sell markers are drawn only on window 0, and only if getMyOptions built them; each
		/// window with endValueDisplay set then gets its end-value label.
		/// </summary>
		public override void drawMyStuff(Graphics g)
		{
			bool DISPLAY_END_VALUE = true;
			
			CandlestickComboChart chart = (CandlestickComboChart) this.chart;
			if (this.indicators != null)
			{
				indicators.draw(chart.chartWindow(0),g);
			}

			for (int i = 0; i < chart.chartWindows.size(); i++)
			{
				{
					ChartWindow w = chart.chartWindow(i);
					if (w.endValueDisplay == DISPLAY_END_VALUE)
					{
						this.labels.draw(w,g);
					}
				}
			}
		}


		/// <summary>
		/// The first pass gives every window shared defaults; the second applies the
		/// window-numbered parameters, so those override the defaults. Chart-wide settings follow
		/// both passes.
		/// </summary>
		public override void getMyOptions()
		{
			CandlestickComboChart chart = (CandlestickComboChart) this.chart;
			for (int i = 0; i < chart.chartWindows.size(); i++)
			{
				{
					ChartWindow w = chart.chartWindow(i);
					// The shared yAxis options and the chart's plot fill colour are applied to
					// every window before any per-window colour or axis option, which is why those
					// later ones win.
					parser.parseAxOptions("yAxis",w.getYAxis());
					w.getPlotarea().getGc().setFillColor(chart.getPlotarea().getGc().getFillColor());
					//always turn on X axis labels for chart window 0
					if (i == 0)
					{
						// Only window 0 shows x labels by default; a windowNxLabelsVisible
						// parameter in the next pass can change this.
						w.xLabelsVisible = true;
					}
					else
					{
						//and for all others turn off the x labels by default
						w.xLabelsVisible = false;
					}
				}
			}
			for (int i = 0; i < chart.chartWindows.size(); i++)
			{
				{
					ChartWindow w = chart.chartWindow(i);
					string parValue = this.getParameter("window" + i + "HeightFactor");
					if (parValue != null)
					{
						// sizeFactor comes straight from Double.valueOf, which throws on malformed
						// text.
						w.sizeFactor = java.lang.Double.valueOf(parValue).doubleValue();
					}				

					parValue = this.getParameter("window" + i + "Color");
					if (parValue != null)
					{
						w.getPlotarea().getGc().setFillColor(parser.getColor(parValue));
					}

					parser.parseAxOptions("window" + i + "Axis",w.getYAxis());

					parValue = this.getParameter("window" + i + "xLabelsVisible");
					if (parValue != null)
					{
						w.xLabelsVisible = com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(parValue, "true");
					}
					parValue = this.getParameter("window" + i + "AxisFormat");
					if (parValue != null)
					{
						// The comparison is case-sensitive: symbol sets format 1, percentage sets
						// format 2, and other values are ignored.
						if (com.ms.vjsharp.lang.StringImpl.equals(parValue, "symbol"))
						{
							w.setAxisFormat(1);
						}
						else if (com.ms.vjsharp.lang.StringImpl.equals(parValue, "percentage"))
						{
							w.setAxisFormat(2);
						}
					}
					parValue = this.getParameter("window" + i + "DisplayEndValue");
					if (parValue != null)
					{
						// Only the value true, in any case, has an effect; false does not clear a
						// flag that is already set.
						if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(parValue, "true"))
						{
							w.endValueDisplay = true;
						}
					}

					parValue = this.getParameter("window" + i + "ThresholdLineValues");
					if (parValue != null)
					{
						// The three comma lists are consumed in step, one token each per threshold
						// line. A shorter colour or style list makes nextToken throw
						// NoSuchElementException, which is caught, so that line keeps its
						// defaults. A missing colour also skips the style read for the same line.
						StringTokenizer lines = new StringTokenizer(parValue,",");
						StringTokenizer colors = null;
						StringTokenizer styles = null;

						parValue = this.getParameter("window" + i + "ThresholdLineColors");
						if (parValue != null)
						{
							colors = new StringTokenizer(parValue,",");
						}

						parValue = this.getParameter("window" + i + "ThresholdLineStyles");
						if (parValue != null)
						{
							styles = new StringTokenizer(parValue,",");
						}

						while (lines.hasMoreTokens())
						{
							parValue = lines.nextToken();
							ThresholdLine tl = new ThresholdLine();
							// A malformed value throws from Double.valueOf before the try block
							// and is not caught.
							tl.value = java.lang.Double.valueOf(parValue).doubleValue();
							try
							{
								if (colors != null)
								{
									tl.color = parser.getColor(colors.nextToken());
								}

								if (styles != null)
								{
									parValue = styles.nextToken();

									// SOLID maps to style 1 and DASH to style 0, ignoring case;
									// unknown names keep the default style.
									if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(parValue, "SOLID"))
									{
										tl.style = (short) 1;
									}
									else if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(parValue, "DASH"))
									{
										tl.style = (short) 0;
									}
								}
							}
							catch (java.util.NoSuchElementException)
							{
							}

							w.addThresholdLine(tl);
						}
					} // end "if" threshold line
						
					//if this is the volume window and there's a threshold line, draw the buy-sell indicators

				
					 // if we're talking about the volume window
					double indicatorThreshold = 0.5;
					// This chart-wide parameter is read again on every window pass; it sets the
					// half-width of the band, with a default of 0.5.
					parValue = this.getParameter("indicatorThreshold");
					if (parValue != null)
					{
						indicatorThreshold = java.lang.Double.valueOf(parValue).doubleValue();
					}

					// Worked example: a first threshold of 100 and indicatorThreshold 10 give a
					// band of 90 to 110. Volumes 80, 120, 105, 85 start validSetup false because
					// 80 is not above 110. Index 1 (120) adds a +1 marker, index 2 (105) stays
					// inside the band, and index 3 (85) adds a -1 marker.
					if (i == 1 && w.thresholdLines != null)
					{
                        BuySellIndicatorSet indSet = new BuySellIndicatorSet();
                        // This needs at least one threshold line on window 1, datasets 0 and 1
                        // present, and at least as many price points as volume points.
                        double currThreshold = ((ThresholdLine)w.thresholdLines.elementAt(0)).value;
                        double threshPlus = currThreshold + indicatorThreshold;

                        double threshMinus = currThreshold - indicatorThreshold;
                        valrinex.kavachart.chart.Datum d;
                        valrinex.kavachart.chart.Dataset priceData = this.chart.getDatasets()[0];
                        valrinex.kavachart.chart.Dataset volData = this.chart.getDatasets()[1];

                        double lastValue = volData.getDataElementAt(0).getY();

                        //consider the demand to be asc if the first value is above the upper threshold
                        bool validSetup = (lastValue > threshPlus) ? true : false;

                        for (int j=1;j<volData.getData().size();j++)
                        {
                            double currValue = volData.getDataElementAt(j).getY();
                            valrinex.kavachart.chart.Datum priceDatum = priceData.getDataElementAt(j);

                            // Because each marker flips validSetup, the next marker must cross the
                            // opposite side of the band, so markers alternate between +1 and -1.
                            if (currValue > threshPlus && validSetup != false)
                            {
                                //new high volume, demand has shifted to desc
                                d = new valrinex.kavachart.chart.Datum(j,priceDatum.getY(),(valrinex.kavachart.chart.Globals)null);
                                d.setY2(1);
                                indSet.data.addElement(d);
                                validSetup = false;
                            }
                            else if (currValue < threshMinus && validSetup == false)
                            {
                                d = new valrinex.kavachart.chart.Datum(j,priceDatum.getY(),(valrinex.kavachart.chart.Globals)null);
                                d.setY2(-1);
                                indSet.data.addElement(d);
                                validSetup = true;
                            }
                            lastValue = currValue;
                        }		
                        // A new set replaces any previous one; only window 1 can produce it.
                        this.indicators = indSet;
					}
				}
			}	
						
			// loc is set before the format parameters so they can use it; if no locale is given it
			// stays null.
			Locale loc = null;
			string parValue1 = this.getParameter("locale");
			if (parValue1 != null)
			{
				valrinex.kavachart.chart.Axis xaxis = chart.getXAxis();
				loc = CandlestickComboChart.matchLocale(parValue1);
				((valrinex.kavachart.parts.FinanceAxis)xaxis).setLocale(loc);				
			}

			parValue1 = this.getParameter("stripeGrids");
			if (parValue1 != null)
			{
				((valrinex.kavachart.parts.FinanceAxis)chart.getXAxis()).setStripeGrids(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(parValue1, "true"));
			}

			parValue1 = this.getParameter("gap");
			if (parValue1 != null)
			{
				double gap = java.lang.Double.valueOf(parValue1).doubleValue();				
				chart.interWindowGap = gap;
			}

			valrinex.kavachart.parts.FinanceAxis xaxis1 = (valrinex.kavachart.parts.FinanceAxis)chart.getXAxis();
			parValue1 = this.getParameter("dayFormat");
			if (parValue1 != null)
			{
				DateFormat df;
				// A null locale selects the default short date-time format; otherwise the locale's
				// short date format is used. applyPattern then overrides the pattern, so the
				// locale only influences names and symbols.
				if (loc == null)
				{
					df = DateFormat.getInstance();
				}
				else
				{
					df = DateFormat.getDateInstance(3,loc);
				}
				((java.text.SimpleDateFormat) df).applyPattern(parValue1);
				xaxis1.setDayFormat(df);							
			}
			parValue1 = this.getParameter("monthFormat");
			if (parValue1 != null)
			{
				DateFormat df;
				if (loc == null)
				{
					df = DateFormat.getInstance();
				}
				else
				{
					df = DateFormat.getDateInstance(3,loc);
				}
				((java.text.SimpleDateFormat) df).applyPattern(parValue1);
				xaxis1.setMonthFormat(df);							
			}
			parValue1 = this.getParameter("yearFormat");
			if (parValue1 != null)
			{
				DateFormat df;
				if (loc == null)
				{
					df = DateFormat.getInstance();
				}
				else
				{
					df = DateFormat.getDateInstance(3,loc);
				}
				((java.text.SimpleDateFormat) df).applyPattern(parValue1);
				xaxis1.setYearFormat(df);							
			}
			parValue1 = this.getParameter("hourFormat");
			if (parValue1 != null)
			{
				DateFormat df;
				if (loc == null)
				{
					df = DateFormat.getInstance();
				}
				else
				{
					df = DateFormat.getDateInstance(3,loc);
				}
				((java.text.SimpleDateFormat) df).applyPattern(parValue1);
				xaxis1.setHourFormat(df);							
			}

			parValue1 = this.getParameter("topMargin");
			if (parValue1 != null)
			{
				// A non-numeric topMargin makes Integer.valueOf throw.
				chart.userTopMargin = Integer.valueOf(parValue1);
			}

			parValue1 = this.getParameter("endValuePrecision");
			if (parValue1 != null)
			{
				// parseInt throws on non-integer text.
				this.labels.precision = java.lang.Integer.parseInt(parValue1);
			}

			parValue1 = this.getParameter("endValueUsesDollarSign");
			if (parValue1 != null)
			{
				// Boolean.valueOf returns true only for the text true, ignoring case, and false
				// for anything else, including typos.
				this.labels.useDollarSign = java.lang.Boolean.valueOf(parValue1).booleanValue();
			}

			parValue1 = this.getParameter("endValueUsesPercentageFormat");
			if (parValue1 != null)
			{
				this.labels.usePercentageFormat = java.lang.Boolean.valueOf(parValue1).booleanValue();
			}
		}

		/// <summary>
		/// chart and parser are created before getOptions, since getMyOptions casts chart to
		/// CandlestickComboChart and uses parser. The insetDateAxes switch is applied before
		/// options are read, and alignDatasets runs last.
		/// </summary>
		public override void init()
		{
			this.chart = new CandlestickComboChart();
			this.parser = new FinanceComboReader(this.chart, this);

			string parValue = this.getParameter("insetDateAxes");
			if (parValue != null)
			{
				if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(parValue, "true"))
				{
					((CandlestickComboChart) this.chart).useInsetDateAxes();
				}
			}


			this.getOptions();
			((CandlestickComboChart) this.chart).alignDatasets();
		}
		public ChartImageBean () 
		{
			// initFields creates labels, which getMyOptions writes to without checking for null.
			this.initFields();
		} //ChartImageBean
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[com.ms.vjsharp.cor.JavaFlags(32770)]
		private void initFields () 
		{
			this.pendingDatasets = null;
			this.indicators = null;
			this.labels = new EndValueLabels();
		} //initFields
		
	} //ChartImageBean
} //valrinex.kavachart.finance
