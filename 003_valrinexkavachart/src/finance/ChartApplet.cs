/*
 * Configures and draws a multi-window candlestick finance chart inside an applet. init creates a
 * CandlestickComboChart and a FinanceComboReader. getMyOptions reads applet parameters for each
 * chart window, the x axis and the end-value labels. drawMyStuff paints buy/sell markers and
 * end-value labels over the chart. Candle data goes into pendingDataset, which getDataset hands
 * out once and then clears. Buy/sell markers come from the volume series of window 1 crossing a
 * band around that window's first threshold line; they are placed at the matching price points and
 * drawn onto window 0.
 */
using System;
using java.lang;
using java.awt;
using java.util;
using java.io;
using java.awt.@event;
using java.text;
using valrinex.kavachart.applet;

namespace valrinex.kavachart.finance
{
	/// <summary>
	/// indicators is filled while options are parsed and read again at draw time; labels holds the
	/// end-value formatting that getMyOptions sets and drawMyStuff uses.
	/// </summary>
	public class ChartApplet : valrinex.kavachart.applet.DateApp 
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public BuySellIndicatorSet indicators;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public EndValueLabels labels;
		/// <summary>
		/// Appends a closing quote and the start of an ALT attribute, then each enabled dwell part
		/// in turn: label text, then x value, each followed by a newline, and the y value last with
		/// no newline; no closing quote is appended here.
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

		public override void buildCandleDataset(double[] x, double[] high, double[] low, double[] open, double[] close)
		{
			// Every datum shares the chart's Globals, so the new dataset scales and styles like
			// the chart's others.
			valrinex.kavachart.chart.Globals globals = this.chart.getGlobals();

			valrinex.kavachart.chart.Dataset ds=new valrinex.kavachart.chart.Dataset();
			ds.setGlobals(globals);
			Vector v=ds.getData();
			// One CandlestickDatum is built per x entry, indexed up to x.Length, so high, low,
			// open and close must each be at least as long as x or indexing throws.
			for (int i=0;i<x.Length;i++)
			{
				valrinex.kavachart.chart.CandlestickDatum cd=new valrinex.kavachart.chart.CandlestickDatum(x[i],high[i],low[i],open[i],close[i],globals);
				v.addElement(cd);
			}
			// The dataset is parked rather than returned; getDataset is what passes it on.
			pendingDataset=ds;

		}

		/// <summary>
		/// Markers go only onto window 0 and are skipped when getMyOptions built no indicator set;
		/// end-value labels are drawn for each window whose endValueDisplay flag is true.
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
		/// Both arguments are ignored; the dataset from the last buildCandleDataset call is
		/// returned and cleared, so a second call returns null until another dataset is built.
		/// </summary>
		public override valrinex.kavachart.chart.Dataset getDataset(valrinex.kavachart.chart.ChartInterface chart, int setNumber)
		{
			valrinex.kavachart.chart.Dataset ds=pendingDataset;
			pendingDataset=null;
			return ds;
		}

		/// <summary>
		/// Runs in two passes over the windows: the first sets defaults shared by every window, and
		/// the second applies parameters named window0…, window1… on top of them. Global x-axis,
		/// gap, margin and end-value parameters are read after both passes.
		/// </summary>
		public override void getMyOptions()
		{
			CandlestickComboChart chart = (CandlestickComboChart) this.chart;
			for (int i = 0; i < chart.chartWindows.size(); i++)
			{
				{
					ChartWindow w = chart.chartWindow(i);
					// The shared yAxis options and the chart's plot fill colour are copied into
					// each window first; the per-window colour and axis options in the second pass
					// come later and take precedence.
					parser.parseAxOptions("yAxis",w.getYAxis());
					w.getPlotarea().getGc().setFillColor(chart.getPlotarea().getGc().getFillColor());
					//always turn on X axis labels for chart window 0
					if (i == 0)
					{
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
						// Double.valueOf throws on a non-numeric value, and nothing here catches
						// it.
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
						// Matching is exact and case-sensitive: symbol selects format 1,
						// percentage selects format 2, and any other text leaves the format
						// unchanged.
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
						// This parameter can only switch the display on; a value of false leaves
						// the flag as it was.
						if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(parValue, "true"))
						{
							w.endValueDisplay = true;
						}
					}

					parValue = this.getParameter("window" + i + "ThresholdLineValues");
					if (parValue != null)
					{
						// Values, colours and styles are comma lists matched by position. When the
						// colour or style list runs short, nextToken throws
						// NoSuchElementException. That exception is swallowed, so the line is
						// still added with default settings. Example: values 10,20 with colours
						// red give the second line the default colour, and its style token is
						// never read.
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
							// The value is parsed outside the try block, so a malformed number is
							// not swallowed like a missing colour or style.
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

									// Names are compared ignoring case: SOLID gives style 1, DASH
									// gives style 0, and any other name keeps the ThresholdLine
									// default.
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
					// The same global parameter is re-read on each window pass; it is the
					// half-width of the band around the threshold, with a default of 0.5.
					parValue = this.getParameter("indicatorThreshold");
					if (parValue != null)
					{
						indicatorThreshold = java.lang.Double.valueOf(parValue).doubleValue();
					}

					// Window 1 is treated as the volume window, and its first threshold line is
					// the centre of the band. Example: threshold 2 and indicatorThreshold 0.5 give
					// a band of 1.5 to 2.5. With volumes 3, 3, 1, 3, validSetup starts true. Index
					// 1 then adds a +1 marker, index 2 adds a -1 marker and index 3 adds a +1
					// marker. Values inside the band never add a marker.
					if (i == 1 && w.thresholdLines != null)
					{
                        BuySellIndicatorSet indSet = new BuySellIndicatorSet();
                        // This needs a non-empty thresholdLines vector, datasets 0 and 1 already
                        // loaded, and a price set at least as long as the volume set.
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

                            // A +1 marker is allowed only when validSetup is true, and it clears
                            // the flag; a -1 marker needs the flag false and sets it. Consecutive
                            // markers therefore alternate in sign.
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
                        // This replaces any earlier marker set; other windows leave it untouched.
                        this.indicators = indSet;
					}
				}
			}	
						
			// The locale is read first because the date-format parameters below use it.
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
				// Without a locale, the default short date-time format is used; with one, the
				// short date format for that locale. applyPattern then replaces the pattern either
				// way, so the locale only affects symbols such as month names.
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
				// Integer.valueOf throws on non-numeric text.
				chart.userTopMargin = Integer.valueOf(parValue1);
			}

			parValue1 = this.getParameter("endValuePrecision");
			if (parValue1 != null)
			{
				this.labels.precision = java.lang.Integer.parseInt(parValue1);
			}

			parValue1 = this.getParameter("endValueUsesDollarSign");
			if (parValue1 != null)
			{
				// Boolean.valueOf gives true only for the text true, in any case; any other text
				// sets false.
				this.labels.useDollarSign = java.lang.Boolean.valueOf(parValue1).booleanValue();
			}

			parValue1 = this.getParameter("endValueUsesPercentageFormat");
			if (parValue1 != null)
			{
				this.labels.usePercentageFormat = java.lang.Boolean.valueOf(parValue1).booleanValue();
			}
		}

		/// <summary>
		/// The chart and parser must exist before getOptions runs, because getMyOptions casts chart
		/// to CandlestickComboChart and calls parser. Inset date axes are switched on before
		/// options are read, and datasets are aligned last.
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
		public ChartApplet () 
		{
			// initFields creates labels here, so getMyOptions can set its precision and formats
			// without a null check.
			this.initFields();
		} //ChartApplet
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[com.ms.vjsharp.cor.JavaFlags(32770)]
		private void initFields () 
		{
			this.pendingDataset = null;
			this.indicators = null;
			this.labels = new EndValueLabels();
		} //initFields
		
	} //ChartApplet
} //valrinex.kavachart.finance
