/*
 * Reads named string parameters through a GetParam source and applies them to a ChartInterface:
 * axis settings, datasets, fonts, locales and annotations. Every lookup goes through getParameter,
 * and a null result means the parameter is absent, so each setting is applied only when present.
 * Datasets come either from parameters (getDatasets) or from URL streams (getURLDatasets,
 * getURLDataBlock). URL data flows through openURL, getLineFromURL and the parsing helpers into
 * getDatasetParameters, which picks a chart.addDataset overload. The shared gotDatasets flag makes
 * whichever loading path runs first the only one that runs. Axis setup runs through
 * getAxisOptions, then parseAxOptions, then the keyword scan in getAxisOptions(ax, s).
 */
using System;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using valrinex.kavachart.chart;
using java.awt;
using java.io;
using java.lang;
using java.net;
using java.text;
using java.util;
using valrinex.kavachart.utility;
namespace valrinex.kavachart.utility
{
public partial class ParameterParser
{
    /// <summary>
    /// Chart that every parsed setting is written to. It is set once in the constructor and never
    /// null-checked.
    /// </summary>
    [JavaFlagsAttribute(4)]
    public ChartInterface chart;
    /// <summary>
    /// Source of parameter values, input streams and images. getParameter, openURL and makeURLImage
    /// all delegate to it, so it must be set before any parsing method runs.
    /// </summary>
    [JavaFlagsAttribute(4)]
    public GetParam getter;
    /// <summary>
    /// Separator that the instance getFont uses between font name, size and style. The static
    /// getFont takes its own delimiter instead.
    /// </summary>
    public String delimiter = ",";
    [JavaFlagsAttribute(4)]
    public double[] yArr = new double[] { 234.0, 543.0, 234.0, 654.0 };
    [JavaFlagsAttribute(0)]
    public bool gotDatasets = false;
    [JavaFlagsAttribute(4)]
    public URL myUrl;
    [JavaFlagsAttribute(4)]
    public Format defaultNumberFormat = NumberFormat.getInstance();
    [JavaFlagsAttribute(4)]
    public Format dataRepFormat = null;
    [JavaFlagsAttribute(4)]
    public Format yAxisFormat = null;
    [JavaFlagsAttribute(4)]
    public Format xAxisFormat = null;
    [JavaFlagsAttribute(4)]
    public Enumeration dataProvider = null;

    /// <summary>
    /// Stores both collaborators as given and does nothing else. Parsing starts only when a caller
    /// invokes one of the get methods.
    /// </summary>
    public ParameterParser(ChartInterface c, GetParam g)
    {
        this.chart = c;
        this.getter = g;
    }

    /// <summary>
    /// Sets the outline colour on every non-null dataset of the chart. Without individualColors,
    /// only a dataset's own Gc is recoloured, and only if its outline fills are already on. With
    /// individualColors, the dataset Gc's outline flag still decides, but then each data element's
    /// own Gc gets outline fills switched on and the colour set.
    /// </summary>
    public virtual void activateOutlineFills(Color color, bool individualColors)
    {
        // The chart's dataset array is fetched again on each pass and each check, so the loop
        // bound and the element reads use whatever the chart returns at that moment.
        for (int i = 0; i < this.chart.getDatasets().Length; i++)
        {
            // Dataset slots can be null, and those slots are skipped.
            if (this.chart.getDatasets()[i] != null)
            {
                Dataset d = this.chart.getDatasets()[i];
                if (!individualColors)
                {
                    Gc gc = d.getGc();
                    if (gc.getOutlineFills())
                    {
                        gc.setLineColor(color);
                    }
                    ;
                }
                else
                {
                    // The dataset-level flag is the gate here, even though the colour is written
                    // to the element Gcs rather than to the dataset Gc.
                    if (d.getGc().getOutlineFills())
                    {
                        for (int j = 0; j < d.getData().size(); j++)
                        {
                            Gc gc = d.getDataElementAt(j).getGc();
                            gc.setOutlineFills(true);
                            gc.setLineColor(color);
                        }
                        ;
                    }
                    ;
                }
                ;
            }
            ;
        }
        ;
    }

    /// <summary>
    /// Single-dataset form of the method above, with the same rules. d must not be null, because
    /// getGc is called on it without a check.
    /// </summary>
    public virtual void activateOutlineFills(Dataset d, Color color, bool individualColors)
    {
        if (!individualColors)
        {
            Gc gc = d.getGc();
            if (gc.getOutlineFills())
            {
                gc.setLineColor(color);
            }
            ;
        }
        else
        {
            if (d.getGc().getOutlineFills())
            {
                for (int i = 0; i < d.getData().size(); i++)
                {
                    Gc gc = d.getDataElementAt(i).getGc();
                    gc.setOutlineFills(true);
                    gc.setLineColor(color);
                }
                ;
            }
            ;
        }
        ;
    }

    /// <summary>
    /// Reports success as a bool instead of throwing. On an IOException it prints a message and
    /// returns false. The callers in this class ignore the result.
    /// </summary>
    public virtual bool closeURL(InputStream myInputStream)
    {
        try
        {
            myInputStream.close();
        }
        catch (IOException eee)
        {
            java.lang.System.@out.println("can\'t close URL");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Applies the y axis parameters before the x axis ones. parseAxOptions skips an axis that is
    /// null. The xAxisLabels and yAxisLabels strings are split by getLabels and added to the
    /// matching axis.
    /// </summary>
    public virtual void getAxisOptions()
    {
        this.parseAxOptions("yAxis", this.chart.getYAxis());
        this.parseAxOptions("xAxis", this.chart.getXAxis());
        String ss = this.getParameter("xAxisLabels");
        if (ss != null)
        {
            this.getAxisLabels(ss, this.chart.getXAxis());
        }
        ;
        ss = this.getParameter("yAxisLabels");
        if (ss != null)
        {
            this.getAxisLabels(ss, this.chart.getYAxis());
        }
        ;
    }

    /// <summary>
    /// Scans s for keywords with a case-sensitive substring search, not by splitting into tokens.
    /// Case is what keeps pairs apart: "noAutoScale" holds "AutoScale" with a capital A, so it does
    /// not also match "autoScale". Likewise "minTickOn" does not match "tickOn". When both keywords
    /// of a pair appear, the later check wins. For example, "autoScale,noAutoScale" leaves
    /// auto-scaling off.
    /// </summary>
    public virtual void getAxisOptions(AxisInterface ax, String s)
    {
        // The two grid-off sub-options are only looked at when sciLogScaling is present.
        // "sciLogScaling" does not trigger the plain "logScaling" check below, because of the
        // capital L.
        if (StringImpl.indexOf(s, "sciLogScaling") != -1)
        {
            if (ax is Axis)
            {
                ((Axis)((Object)ax)).setSciLogScaling(true);
            }
            ;
            if (StringImpl.indexOf(s, "sciLogMajorGridOff") != -1)
            {
                ((Axis)((Object)ax)).setSciLogUseMajorGrids(false);
            }
            ;
            if (StringImpl.indexOf(s, "sciLogMinorGridOff") != -1)
            {
                ((Axis)((Object)ax)).setSciLogUseMinorGrids(false);
            }
            ;
        }
        ;
        if (StringImpl.indexOf(s, "logScaling") != -1)
        {
            ax.setLogScaling(true);
        }
        ;
        if (StringImpl.indexOf(s, "autoScale") != -1)
        {
            ax.setAutoScale(true);
        }
        ;
        if (StringImpl.indexOf(s, "noAutoScale") != -1)
        {
            ax.setAutoScale(false);
        }
        ;
        if (StringImpl.indexOf(s, "lineOn") != -1)
        {
            ax.setLineVis(true);
        }
        ;
        if (StringImpl.indexOf(s, "lineOff") != -1)
        {
            ax.setLineVis(false);
        }
        ;
        if (StringImpl.indexOf(s, "labelsOn") != -1)
        {
            ax.setLabelVis(true);
        }
        ;
        if (StringImpl.indexOf(s, "labelsOff") != -1)
        {
            ax.setLabelVis(false);
        }
        ;
        if (StringImpl.indexOf(s, "gridOn") != -1)
        {
            ax.setGridVis(true);
        }
        ;
        if (StringImpl.indexOf(s, "gridOff") != -1)
        {
            ax.setGridVis(false);
        }
        ;
        if (StringImpl.indexOf(s, "tickOn") != -1)
        {
            ax.setMajTickVis(true);
        }
        ;
        if (StringImpl.indexOf(s, "tickOff") != -1)
        {
            ax.setMajTickVis(false);
        }
        ;
        if (StringImpl.indexOf(s, "minTickOn") != -1)
        {
            ax.setMinTickVis(true);
        }
        ;
        if (StringImpl.indexOf(s, "minTickOff") != -1)
        {
            ax.setMinTickVis(false);
        }
        ;
        // Each side keyword moves the axis only from one specific side value: rightAxis moves 1 to
        // 3, leftAxis 3 to 1, topAxis 0 to 2 and bottomAxis 2 to 0. An axis on any other side
        // keeps its side.
        if (StringImpl.indexOf(s, "rightAxis") != -1)
        {
            if (ax.getSide() == 1)
            {
                ax.setSide(3);
            }
            ;
        }
        ;
        if (StringImpl.indexOf(s, "leftAxis") != -1)
        {
            if (ax.getSide() == 3)
            {
                ax.setSide(1);
            }
            ;
        }
        ;
        if (StringImpl.indexOf(s, "topAxis") != -1)
        {
            if (ax.getSide() == 0)
            {
                ax.setSide(2);
            }
            ;
        }
        ;
        if (StringImpl.indexOf(s, "bottomAxis") != -1)
        {
            if (ax.getSide() == 2)
            {
                ax.setSide(0);
            }
            ;
        }
        ;
        if (StringImpl.indexOf(s, "rotateTitle") != -1)
        {
            ax.setTitleRotated(true);
        }
        ;
        // Both label formats use the chart's global locale. If both keywords are present, percent
        // is applied last and replaces currency.
        if (StringImpl.indexOf(s, "currencyLabels") != -1)
        {
            ax.setLabelFormat(NumberFormat.getCurrencyInstance(this.chart.getGlobals().locale));
        }
        ;
        if (StringImpl.indexOf(s, "percentLabels") != -1)
        {
            ax.setLabelFormat(NumberFormat.getPercentInstance(this.chart.getGlobals().locale));
        }
        ;
    }

    /// <summary>
    /// Builds the dataset with index which and adds it to the chart. It returns false when yArr is
    /// null, which is what ends the loading loops. For which = 2 the keys read are "dataset2Name",
    /// "dataset2Labels" and "dataset2URLLabels". A missing name falls back to "dataset2".
    /// </summary>
    public virtual bool getDatasetParameters(int which, double[] xArr, double[] yArr, double[] y2Arr, double[] y3Arr)
    {
        String[] labelArray = null;
        String ss = this.getParameter("dataset" + System.Convert.ToString(which) + "Name");
        String name;
        if (ss != null)
        {
            name = ss;
        }
        else
        {
            name = "dataset" + System.Convert.ToString(which);
        }
        ;
        ss = this.getParameter("dataset" + System.Convert.ToString(which) + "Labels");
        if (ss != null)
        {
            labelArray = this.getLabels(ss);
        }
        ;
        // Read after the inline labels, so labels taken from the first line of a URL replace any
        // from datasetNLabels.
        ss = this.getParameter("dataset" + System.Convert.ToString(which) + "URLLabels");
        if (ss != null)
        {
            java.io.InputStream @in;
            if ((@in = this.openURL(ss)) != null)
            {
                ss = this.getLineFromURL(@in);
                labelArray = this.getLabels(ss);
                this.closeURL(@in);
            }
            ;
        }
        ;
        // The addDataset overload is picked by which arrays are non-null. If y, y2 and y3 are all
        // present, the labels are not passed and xArr is passed as it is, even if null. Otherwise,
        // in turn: y2 with labels, then y2 without labels, then y alone with or without labels. In
        // each of these, a null xArr selects the overload without x values.
        if (y3Arr != null && y2Arr != null && yArr != null)
        {
            this.chart.addDataset(name, xArr, yArr, y2Arr, y3Arr);
        }
        else
        {
            if (y2Arr != null && yArr != null && labelArray != null)
            {
                if (xArr == null)
                {
                    this.chart.addDataset(name, yArr, y2Arr, labelArray);
                }
                else
                {
                    this.chart.addDataset(name, xArr, yArr, y2Arr, labelArray);
                }
                ;
            }
            else
            {
                if (y2Arr != null && yArr != null && labelArray == null)
                {
                    if (xArr == null)
                    {
                        this.chart.addDataset(name, yArr, y2Arr);
                    }
                    else
                    {
                        this.chart.addDataset(name, xArr, yArr, y2Arr);
                    }
                    ;
                }
                else
                {
                    if (yArr != null)
                    {
                        if (labelArray != null)
                        {
                            if (xArr == null)
                            {
                                this.chart.addDataset(name, yArr, labelArray);
                            }
                            else
                            {
                                this.chart.addDataset(name, xArr, yArr, labelArray);
                            }
                            ;
                        }
                        else
                        {
                            if (xArr == null)
                            {
                                this.chart.addDataset(name, yArr);
                            }
                            else
                            {
                                this.chart.addDataset(name, xArr, yArr);
                            }
                            ;
                        }
                        ;
                    }
                    ;
                }
                ;
            }
            ;
        }
        ;
        // With no y values nothing was added, and false tells the caller to stop.
        if (yArr == null)
        {
            return false;
        }
        else
        {
            // Assumes the dataset just added is stored at index which in the chart's dataset
            // array.
            this.getDatasetPropertiesFromParameters(which, this.chart.getDatasets()[which]);
            return true;
        }
    }

    /// <summary>
    /// Walks the dataset indices from 0 upward and stops at the first index for which getDataset
    /// returns false. A gap in the numbering therefore hides every later dataset.
    /// </summary>
    public virtual void getDatasets()
    {
        int which = 0;
        if (this.gotDatasets)
        {
            return;
        }
        ;
        this.gotDatasets = true;
        for (; this.getDataset(which); which++)
        {
        }
        ;
    }

    /// <summary>
    /// Returns null for any input.
    /// </summary>
    [JavaFlagsAttribute(4)]
    public virtual double[] getDateVals(String s)
    {
        return null;
    }

    /// <summary>
    /// Parses "name&lt;delimiter&gt;size&lt;delimiter&gt;style". For "Serif, 12, 1": i = 5 and the
    /// name is "Serif"; j = 9, so the size comes from " 12" and trims to 12; the style comes from "
    /// 1" and becomes 1. The result is Font("Serif", 1, 12), with style before size in the
    /// constructor. The name is not trimmed. A missing delimiter gives a negative index, so
    /// substring throws. Text that is not a number makes Integer.valueOf throw. Both exceptions
    /// reach the caller.
    /// </summary>
    public virtual Font getFont(String str)
    {
        String name;
        int size;
        int style;
        int i = StringImpl.indexOf(str, this.delimiter, 0);
        name = StringImpl.substring(str, 0, i);
        int j = StringImpl.indexOf(str, this.delimiter, i + 1);
        size = Integer.valueOf(StringImpl.trim(StringImpl.substring(str, i + 1, j))).intValue();
        style = Integer.valueOf(StringImpl.trim(StringImpl.substring(str, j + 1))).intValue();
        Font f = new Font(name, style, size);
        // A constructor result is never null, so the Gc.defaultFont return is not reached on this
        // path.
        if (f != null)
        {
            return f;
        }
        ;
        return Gc.defaultFont;
    }

    /// <summary>
    /// Same parsing as the instance overload, but with the delimiter passed in, so it can be used
    /// without a parser. A null delimiter falls back to a comma.
    /// </summary>
    public static Font getFont(String str, String delimiter)
    {
        if (delimiter == null)
        {
            delimiter = ",";
        }
        ;
        String name;
        int size;
        int style;
        int i = StringImpl.indexOf(str, delimiter, 0);
        name = StringImpl.substring(str, 0, i);
        int j = StringImpl.indexOf(str, delimiter, i + 1);
        size = Integer.valueOf(StringImpl.trim(StringImpl.substring(str, i + 1, j))).intValue();
        style = Integer.valueOf(StringImpl.trim(StringImpl.substring(str, j + 1))).intValue();
        Font f = new Font(name, style, size);
        if (f != null)
        {
            return f;
        }
        ;
        return Gc.defaultFont;
    }

    /// <summary>
    /// Reads one line a byte at a time and holds the lock on this parser while doing so. Each byte
    /// becomes one char, with no character-set decoding. Bytes 10 and 13 (LF and CR) end a line
    /// only after some text has been read, so CRLF pairs and blank lines are skipped. For example,
    /// "1,2\r\n\r\n3" yields "1,2", then "3", then null.
    /// </summary>
    public virtual String getLineFromURL(InputStream myInputStream)
    {
        lock (this)
        {
            int x = -1;
            StringBuffer buf = new StringBuffer(256);
            while (true)
            {
                try
                {
                    x = myInputStream.read();
                }
                catch (IOException eee)
                {
                    java.lang.System.@out.println("bad i/o operation");
                    return null;
                }
                // At end of stream a partial last line is still returned. Null means there is no
                // more data, and also comes back after an IOException.
                if (x == -1)
                {
                    if (buf.length() == 0)
                    {
                        return null;
                    }
                    ;
                    return buf.ToString();
                }
                else
                {
                    if (x == 10 || x == 13)
                    {
                        if (buf.length() > 0)
                        {
                            return buf.ToString();
                        }
                        ;
                    }
                    else
                    {
                        buf.append((char)x);
                    }
                    ;
                }
                ;
            }
        }
    }

    /// <summary>
    /// Returns null when the parameter is absent. Every caller in this class relies on that to
    /// leave a setting unchanged.
    /// </summary>
    public virtual String getParameter(String s)
    {
        return this.getter.getParameter(s);
    }

    /// <summary>
    /// Treats each line of the URL as the y values of one dataset, numbered 0, 1, 2 and so on, with
    /// no x values. It returns false only when urlStr is null or the stream cannot be opened.
    /// </summary>
    [JavaFlagsAttribute(4)]
    public virtual bool getURLDataBlock(String urlStr)
    {
        double[] xArr = null;
        double[] yArr = null;
        String temp;
        int n = 0;
        java.io.InputStream @in;
        if (urlStr != null)
        {
            if ((@in = this.openURL(urlStr)) == null)
            {
                return false;
            }
            ;
        }
        else
        {
            return false;
        }
        ;
        // Set before reading, so a later getDatasets or getURLDatasets call returns at once and
        // cannot add the same datasets a second time.
        this.gotDatasets = true;
        while ((temp = this.getLineFromURL(@in)) != null)
        {
            yArr = this.getVals(temp);
            this.getDatasetParameters(n, xArr, yArr, null, null);
            n++;
        }
        ;
        this.closeURL(@in);
        return true;
    }

    /// <summary>
    /// Reads the keys "datasetNxURL", "datasetNyURL" and "datasetNy2URL". Only the first line of
    /// each stream is parsed. The result of getDatasetParameters is passed on, so a dataset without
    /// y values returns false and ends getURLDatasets.
    /// </summary>
    [JavaFlagsAttribute(4)]
    public virtual bool getURLDataset(int which)
    {
        double[] xArr = null;
        double[] yArr = null;
        double[] y2Arr = null;
        String ss = this.getParameter("dataset" + System.Convert.ToString(which) + "xURL");
        String temp;
        int i;
        java.io.InputStream @in;
        if (ss != null)
        {
            if ((@in = this.openURL(ss)) != null)
            {
                temp = this.getLineFromURL(@in);
                xArr = this.getVals(temp);
                this.closeURL(@in);
            }
            ;
        }
        ;
        ss = this.getParameter("dataset" + System.Convert.ToString(which) + "yURL");
        int numpoints;
        if (ss != null)
        {
            // The value "fake" is matched without regard to case. Instead of opening a URL, it
            // fills five random values, each in the range 0 to 10 but never 10, from Math.random.
            if (StringImpl.equalsIgnoreCase(ss, "fake"))
            {
                numpoints = 5;
                yArr = new double[numpoints];
                for (i = 0; i < 5; i++)
                {
                    yArr[i] = 10.0 * java.lang.Math.random();
                }
                ;
            }
            else
            {
                if ((@in = this.openURL(ss)) != null)
                {
                    temp = this.getLineFromURL(@in);
                    yArr = this.getVals(temp);
                    this.closeURL(@in);
                }
                ;
            }
            ;
        }
        ;
        ss = this.getParameter("dataset" + System.Convert.ToString(which) + "y2URL");
        if (ss != null)
        {
            if (StringImpl.equalsIgnoreCase(ss, "fake"))
            {
                numpoints = 5;
                y2Arr = new double[numpoints];
                for (i = 0; i < 5; i++)
                {
                    y2Arr[i] = 10.0 * java.lang.Math.random();
                }
                ;
            }
            else
            {
                if ((@in = this.openURL(ss)) != null)
                {
                    temp = this.getLineFromURL(@in);
                    y2Arr = this.getVals(temp);
                    this.closeURL(@in);
                }
                ;
            }
            ;
        }
        ;
        // An xyURL parameter is only reported on the console. It adds no data.
        ss = this.getParameter("dataset" + System.Convert.ToString(which) + "xyURL");
        if (ss != null)
        {
            java.lang.System.@out.println("xyVals not supported yet");
        }
        ;
        return this.getDatasetParameters(which, xArr, yArr, y2Arr, null);
    }

    /// <summary>
    /// URL counterpart of getDatasets, with the same run-once flag and the same stop at the first
    /// index that yields no y values.
    /// </summary>
    [JavaFlagsAttribute(4)]
    public virtual void getURLDatasets()
    {
        int which = 0;
        if (this.gotDatasets)
        {
            return;
        }
        ;
        this.gotDatasets = true;
        for (; this.getURLDataset(which); which++)
        {
        }
        ;
    }

    /// <summary>
    /// Splits s with getLabels and adds the result to the axis. ax must not be null.
    /// </summary>
    [JavaFlagsAttribute(4)]
    public virtual void getAxisLabels(String s, AxisInterface ax)
    {
        String[] labelArray = this.getLabels(s);
        ax.addLabels(labelArray);
    }

    public virtual Image makeURLImage(String s)
    {
        return this.getter.makeURLImage(s);
    }

    public virtual InputStream openURL(String s)
    {
        return this.getter.openURL(s);
    }

    /// <summary>
    /// s is a key prefix such as "yAxis". Options are then read from keys like "yAxisOptions" and
    /// "yAxisStart". The Options keywords run first, so explicit parameters read later can set the
    /// same property again.
    /// </summary>
    public virtual void parseAxOptions(String s, AxisInterface ax)
    {
        if (ax == null)
        {
            return;
        }
        ;
        String ss = this.getParameter(s + "Options");
        if (ss != null)
        {
            this.getAxisOptions(ax, ss);
        }
        ;
        ss = this.getParameter(s + "Start");
        if (ss != null)
        {
            // Double.valueOf and Integer.parseInt throw on text that is not a number, and this
            // method does not catch them.
            ax.setAxisStart(java.lang.Double.valueOf(ss).doubleValue());
        }
        ;
        ss = this.getParameter(s + "End");
        if (ss != null)
        {
            ax.setAxisEnd(java.lang.Double.valueOf(ss).doubleValue());
        }
        ;
        ss = this.getParameter(s + "LabelFont");
        if (ss != null)
        {
            ax.setLabelFont(this.getFont(ss));
        }
        ;
        ss = this.getParameter(s + "LabelAngle");
        if (ss != null)
        {
            ax.setLabelAngle(Integer.parseInt(ss));
        }
        ;
        ss = this.getParameter(s + "LabelPrecision");
        if (ss != null)
        {
            ax.setLabelPrecision(Integer.parseInt(ss));
        }
        ;
        ss = this.getParameter(s + "LabelFormat");
        if (ss != null)
        {
            ax.setLabelFormat(Integer.parseInt(ss));
        }
        ;
        // One colour sets the label, line, grid and tick colours together. The LabelColor,
        // LineColor, GridColor and TickColor keys are read afterwards, so each can override its
        // part. For example, Color red with GridColor blue gives blue grid lines and red
        // everything else.
        ss = this.getParameter(s + "Color");
        if (ss != null)
        {
            ax.setLabelColor(this.getColor(ss));
            ax.getLineGc().setLineColor(this.getColor(ss));
            ax.getGridGc().setLineColor(this.getColor(ss));
            ax.getTickGc().setLineColor(this.getColor(ss));
        }
        ;
        ss = this.getParameter(s + "LabelColor");
        if (ss != null)
        {
            ax.setLabelColor(this.getColor(ss));
        }
        ;
        ss = this.getParameter(s + "LineColor");
        if (ss != null)
        {
            ax.getLineGc().setLineColor(this.getColor(ss));
        }
        ;
        ss = this.getParameter(s + "GridColor");
        if (ss != null)
        {
            ax.getGridGc().setLineColor(this.getColor(ss));
        }
        ;
        ss = this.getParameter(s + "GridWidth");
        if (ss != null)
        {
            ax.getGridGc().setLineWidth(Integer.parseInt(ss));
        }
        ;
        ss = this.getParameter(s + "GridStyle");
        if (ss != null)
        {
            ax.getGridGc().setLineStyle(Integer.parseInt(ss));
        }
        ;
        ss = this.getParameter(s + "TickColor");
        if (ss != null)
        {
            ax.getTickGc().setLineColor(this.getColor(ss));
        }
        ;
        ss = this.getParameter(s + "TickLength");
        if (ss != null)
        {
            ax.setMajTickLength(Integer.parseInt(ss));
        }
        ;
        ss = this.getParameter(s + "MinTickLength");
        if (ss != null)
        {
            ax.setMinTickLength(Integer.parseInt(ss));
        }
        ;
        ss = this.getParameter(s + "TickCount");
        if (ss != null)
        {
            ax.setNumMajTicks(Integer.parseInt(ss));
        }
        ;
        ss = this.getParameter(s + "MinTickCount");
        if (ss != null)
        {
            ax.setNumMinTicks(Integer.parseInt(ss));
        }
        ;
        ss = this.getParameter(s + "GridCount");
        if (ss != null)
        {
            ax.setNumGrids(Integer.parseInt(ss));
        }
        ;
        ss = this.getParameter(s + "LabelCount");
        if (ss != null)
        {
            ax.setNumLabels(Integer.parseInt(ss));
        }
        ;
        ss = this.getParameter(s + "Title");
        if (ss != null)
        {
            ax.setTitleString(ss);
        }
        ;
        ss = this.getParameter(s + "TitleColor");
        if (ss != null)
        {
            ax.setTitleColor(this.getColor(ss));
        }
        ;
        ss = this.getParameter(s + "TitleFont");
        if (ss != null)
        {
            ax.setTitleFont(this.getFont(ss));
        }
        ;
        ss = this.getParameter(s + "StepSize");
        if (ss != null)
        {
            ax.setAxisStepSize(java.lang.Double.valueOf(ss).doubleValue());
        }
        ;
        // Threshold lines are read last, after all other axis settings.
        this.getThresholdLineValues(s, ax);
    }

    /// <summary>
    /// Maps a name to a Locale. Named constants are matched without regard to case. Any other value
    /// is split at its first underscore: "pt_BR" gives language "pt" and country "BR", and
    /// "es_MX_x" gives language "es" and country "MX_x". A value with no underscore makes substring
    /// throw; that exception is caught, and null is returned. A null input also returns null.
    /// </summary>
    public static Locale getLocale(String s)
    {
        if (s == null)
        {
            return null;
        }
        ;
        Locale l = null;
        if (StringImpl.equalsIgnoreCase(s, "canada"))
        {
            l = Locale.CANADA;
        }
        else
        {
            // Names that contain an underscore, such as "canada_french", are checked before the
            // generic split, so they give the constant and not Locale("canada", "french").
            if (StringImpl.equalsIgnoreCase(s, "canada_french"))
            {
                l = Locale.CANADA_FRENCH;
            }
            else
            {
                if (StringImpl.equalsIgnoreCase(s, "china"))
                {
                    l = Locale.CHINA;
                }
                else
                {
                    if (StringImpl.equalsIgnoreCase(s, "chinese"))
                    {
                        l = Locale.CHINESE;
                    }
                    else
                    {
                        if (StringImpl.equalsIgnoreCase(s, "english"))
                        {
                            l = Locale.ENGLISH;
                        }
                        else
                        {
                            if (StringImpl.equalsIgnoreCase(s, "france"))
                            {
                                l = Locale.FRANCE;
                            }
                            else
                            {
                                if (StringImpl.equalsIgnoreCase(s, "french"))
                                {
                                    l = Locale.FRENCH;
                                }
                                else
                                {
                                    if (StringImpl.equalsIgnoreCase(s, "german"))
                                    {
                                        l = Locale.GERMAN;
                                    }
                                    else
                                    {
                                        if (StringImpl.equalsIgnoreCase(s, "germany"))
                                        {
                                            l = Locale.GERMANY;
                                        }
                                        else
                                        {
                                            if (StringImpl.equalsIgnoreCase(s, "italian"))
                                            {
                                                l = Locale.ITALIAN;
                                            }
                                            else
                                            {
                                                if (StringImpl.equalsIgnoreCase(s, "italy"))
                                                {
                                                    l = Locale.ITALY;
                                                }
                                                else
                                                {
                                                    if (StringImpl.equalsIgnoreCase(s, "japan"))
                                                    {
                                                        l = Locale.JAPAN;
                                                    }
                                                    else
                                                    {
                                                        if (StringImpl.equalsIgnoreCase(s, "japanese"))
                                                        {
                                                            l = Locale.JAPANESE;
                                                        }
                                                        else
                                                        {
                                                            if (StringImpl.equalsIgnoreCase(s, "korea"))
                                                            {
                                                                l = Locale.KOREA;
                                                            }
                                                            else
                                                            {
                                                                if (StringImpl.equalsIgnoreCase(s, "korean"))
                                                                {
                                                                    l = Locale.KOREAN;
                                                                }
                                                                else
                                                                {
                                                                    if (StringImpl.equalsIgnoreCase(s, "PRC"))
                                                                    {
                                                                        l = Locale.PRC;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (StringImpl.equalsIgnoreCase(s, "simplified_chinese"))
                                                                        {
                                                                            l = Locale.SIMPLIFIED_CHINESE;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (StringImpl.equalsIgnoreCase(s, "taiwan"))
                                                                            {
                                                                                l = Locale.TAIWAN;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (StringImpl.equalsIgnoreCase(s, "traditional_chinese"))
                                                                                {
                                                                                    l = Locale.TRADITIONAL_CHINESE;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (StringImpl.equalsIgnoreCase(s, "UK"))
                                                                                    {
                                                                                        l = Locale.UK;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (StringImpl.equalsIgnoreCase(s, "US"))
                                                                                        {
                                                                                            l = Locale.US;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                // indexOf returns -1 when there is no underscore, so
                                                                                                // substring(0, -1) throws the exception caught
                                                                                                // below.
                                                                                                String language = StringImpl.substring(s, 0, StringImpl.indexOf(s, "_"));
                                                                                                String country = StringImpl.substring(s, StringImpl.length(language) + 1);
                                                                                                l = new Locale(language, country);
                                                                                            }
                                                                                            catch (StringIndexOutOfBoundsException err)
                                                                                            {
                                                                                                java.lang.System.@out.println("Invalid locale");
                                                                                            }
                                                                                        }
                                                                                        ;
                                                                                    }
                                                                                    ;
                                                                                }
                                                                                ;
                                                                            }
                                                                            ;
                                                                        }
                                                                        ;
                                                                    }
                                                                    ;
                                                                }
                                                                ;
                                                            }
                                                            ;
                                                        }
                                                        ;
                                                    }
                                                    ;
                                                }
                                                ;
                                            }
                                            ;
                                        }
                                        ;
                                    }
                                    ;
                                }
                                ;
                            }
                            ;
                        }
                        ;
                    }
                    ;
                }
                ;
            }
            ;
        }
        ;
        return l;
    }

    /// <summary>
    /// Casts the chart to Chart, so it works only when the chart object is that class. The
    /// annotation is created at (100, 100) and added to the chart before its options are read, so
    /// each setting below changes the annotation the chart already holds. Keys use the index, for
    /// example "annotation3XLoc" for index 3.
    /// </summary>
    public virtual void addAnnotation(int index, String label)
    {
        Chart c = (Chart)this.chart;
        Annotation a = new Annotation(c, label, 100, 100);
        c.addAnnotation(a);
        String ss = this.getParameter("annotation" + index + "CoordinateSpace");
        // Only the value "axis", matched without regard to case, selects axis coordinates. These
        // are read as doubles, and a missing XLoc or YLoc leaves that coordinate unchanged.
        if (ss != null && StringImpl.equalsIgnoreCase(ss, "axis"))
        {
            a.setUseAxisCoordinates(true);
            ss = this.getParameter("annotation" + index + "XLoc");
            if (ss != null)
            {
                a.setXLoc(java.lang.Double.valueOf(ss).doubleValue());
            }
            ;
            ss = this.getParameter("annotation" + index + "YLoc");
            if (ss != null)
            {
                a.setYLoc(java.lang.Double.valueOf(ss).doubleValue());
            }
            ;
        }
        else
        {
            // In pixel mode the locations are whole numbers, and a missing XLoc or YLoc becomes 0.
            a.setUseAxisCoordinates(false);
            int xloc = 0;
            int yloc = 0;
            ss = this.getParameter("annotation" + index + "XLoc");
            if (ss != null)
            {
                xloc = Integer.parseInt(ss);
            }
            ;
            ss = this.getParameter("annotation" + index + "YLoc");
            if (ss != null)
            {
                yloc = Integer.parseInt(ss);
            }
            ;
            a.setPixelLocation(new Point(xloc, yloc));
        }
        ;
        ss = this.getParameter("annotation" + index + "BackgroundColor");
        if (ss != null)
        {
            a.getGc().setFillColor(this.getColor(ss));
        }
        ;
        // Setting an outline colour also switches outline drawing on, so the colour alone is
        // enough.
        ss = this.getParameter("annotation" + index + "OutlineColor");
        if (ss != null)
        {
            a.getGc().setLineColor(this.getColor(ss));
            a.getGc().setOutlineFills(true);
        }
        ;
        ss = this.getParameter("annotation" + index + "FillBackground");
        if (ss != null)
        {
            // Only "true", matched without regard to case, turns the background fill on. Any other
            // value present turns it off.
            a.setFillBackground(StringImpl.equalsIgnoreCase(ss, "true"));
        }
        ;
        ss = this.getParameter("annotation" + index + "Font");
        if (ss != null)
        {
            // Uses the instance getFont, so the font string is split on this parser's delimiter.
            a.setLabelFont(this.getFont(ss));
        }
        ;
        ss = this.getParameter("annotation" + index + "LabelColor");
        if (ss != null)
        {
            a.setLabelColor(this.getColor(ss));
        }
        ;
        ss = this.getParameter("annotation" + index + "Alignment");
        if (ss != null)
        {
            // above sets alignment 2, below 0, right 3 and left 1. Any other value leaves the
            // alignment as the Annotation constructor set it.
            if (StringImpl.equalsIgnoreCase(ss, "above"))
            {
                a.setAlignment(2);
            }
            else
            {
                if (StringImpl.equalsIgnoreCase(ss, "below"))
                {
                    a.setAlignment(0);
                }
                else
                {
                    if (StringImpl.equalsIgnoreCase(ss, "right"))
                    {
                        a.setAlignment(3);
                    }
                    else
                    {
                        if (StringImpl.equalsIgnoreCase(ss, "left"))
                        {
                            a.setAlignment(1);
                        }
                    }
                    ;
                }
                ;
            }
            ;
        }
        ;
    }
}
}
