using System;
using valrinex.kavachart.chart;
using java.awt;
using java.util;
namespace valrinex.kavachart.utility
{
/// <summary> The value parsing of ParameterParser: colours, number and label lists, datasets
/// with their properties, and axis threshold lines.</summary>
public partial class ParameterParser
{
    private static readonly string[] colorNames = { "black", "blue", "cyan", "darkGray", "gray", "green", "lightGray", "magenta", "orange", "pink", "red", "white", "yellow" };
    private static readonly Color[] namedColors = { Color.black, Color.blue, Color.cyan, Color.darkGray, Color.gray, Color.green, Color.lightGray, Color.magenta, Color.orange, Color.pink, Color.red, Color.white, Color.yellow };

    /// <summary>
    /// A colour by AWT name (any case) or as hexadecimal RGB ("ff8800", "#ff8800" or "0xff8800").
    /// Text that is neither gives black.
    /// </summary>
    public virtual Color getColor(string s)
    {
        string t = s.Trim();
        for (int i = 0; i < colorNames.Length; i++)
            if (string.Equals(t, colorNames[i], StringComparison.OrdinalIgnoreCase))
                return namedColors[i];
        if (t.StartsWith("#"))
            t = t.Substring(1);
        else if (t.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            t = t.Substring(2);
        int rgb;
        if (int.TryParse(t, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out rgb))
            return new Color(rgb);
        return Color.black;
    }

    /// <summary>
    /// The numbers of a delimited list; an empty or non-numeric entry (a gap) becomes negative
    /// infinity. Null gives null.
    /// </summary>
    public virtual double[] getVals(string s)
    {
        if (s == null)
            return null;
        string[] parts = getLabels(s);
        double[] vals = new double[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            double d;
            vals[i] = double.TryParse(parts[i].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : double.NegativeInfinity;
        }
        return vals;
    }

    /// <summary> The entries of a delimited list, as given. Null gives null.</summary>
    public virtual string[] getLabels(string s)
    {
        if (s == null)
            return null;
        return s.Split(new string[] { delimiter }, StringSplitOptions.None);
    }

    /// <summary>
    /// Reads dataset number which from the parameters datasetNxValues, datasetNyValues,
    /// datasetNy2Values and datasetNy3Values (with its name, labels and properties); false when it
    /// has no y values.
    /// </summary>
    public virtual bool getDataset(int which)
    {
        string p = "dataset" + which;
        return getDatasetParameters(which, getVals(getParameter(p + "xValues")), getVals(getParameter(p + "yValues")), getVals(getParameter(p + "y2Values")), getVals(getParameter(p + "y3Values")));
    }

    /// <summary>
    /// A dataset's look: datasetNColor (fill and line), datasetNLineColor, datasetNLabelColor,
    /// datasetNLabelFont, datasetNMarker (style), datasetNLineWidth and datasetNImage.
    /// </summary>
    public virtual void getDatasetPropertiesFromParameters(int which, Dataset d)
    {
        string p = "dataset" + which;
        string ss = getParameter(p + "Color");
        if (ss != null)
        {
            d.getGc().setFillColor(getColor(ss));
            d.getGc().setLineColor(getColor(ss));
        }
        ss = getParameter(p + "LineColor");
        if (ss != null)
            d.getGc().setLineColor(getColor(ss));
        ss = getParameter(p + "LabelColor");
        if (ss != null)
            d.setLabelColor(getColor(ss));
        ss = getParameter(p + "LabelFont");
        if (ss != null)
            d.setLabelFont(getFont(ss));
        ss = getParameter(p + "Marker");
        if (ss != null)
            d.getGc().setMarkerStyle(java.lang.Integer.parseInt(ss.Trim()));
        ss = getParameter(p + "LineWidth");
        if (ss != null)
            d.getGc().setLineWidth(java.lang.Integer.parseInt(ss.Trim()));
        ss = getParameter(p + "Image");
        if (ss != null)
            d.getGc().setImage(makeURLImage(ss));
    }

    /// <summary>
    /// Threshold lines of an axis from sThresholdLineValues, with sThresholdLineColors (one colour
    /// per value, black when missing).
    /// </summary>
    public virtual void getThresholdLineValues(string s, AxisInterface ax)
    {
        double[] vals = getVals(getParameter(s + "ThresholdLineValues"));
        if (vals == null)
            return;
        string[] colors = getLabels(getParameter(s + "ThresholdLineColors"));
        Axis axis = (Axis) ax;
        if (axis.thresholdLines == null)
            axis.thresholdLines = new Vector();
        for (int i = 0; i < vals.Length; i++)
        {
            Color c = colors != null && i < colors.Length ? getColor(colors[i]) : Color.black;
            axis.thresholdLines.addElement(new ThresholdLine(vals[i], new Gc(c, this.chart.getGlobals())));
        }
    }
}
}
