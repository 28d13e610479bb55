using System;
using valrinex.kavachart.chart;
using valrinex.kavachart.utility;

namespace valrinex.kavachart.servlet {
/// <summary>
/// The server-side counterpart of the chart applets: the parameters are properties set by the
/// host (setProperty), data and image URLs are resolved against a base URL (setBaseURL), and the
/// chart is drawn by a renderer, which calls drawMyStuff for the overlays. A subclass makes its
/// chart in init and calls getOptions, which reads the shared options through a ParameterParser,
/// the dwell options and then getMyOptions.
/// </summary>
public abstract class Bean : GetParam {
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public Chart chart;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public ParameterParser parser;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public java.util.Hashtable properties;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public java.net.URL baseURL;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public bool dwellUseString;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public bool dwellUseXValue;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public bool dwellUseYValue;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string dwellLabelString;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string dwellXString;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string dwellYString;

    public abstract void init();

    public abstract void getMyOptions();

    /// <summary>Sets a parameter; a null value removes it.</summary>
    public virtual void setProperty(string name, string value) {
        if (value == null) {
            this.properties.remove(name);
        } else {
            this.properties.put(name, value);
        }
    }

    /// <summary>The URL that data and image names are resolved against.</summary>
    public virtual void setBaseURL(java.net.URL url) {
        this.baseURL = url;
    }

    public virtual ChartInterface getChart() {
        return this.chart;
    }

    public virtual void getOptions() {
        if (this.parser == null) {
            this.parser = new ParameterParser(this.chart, this);
        }
        this.parser.getOptions();
        string option = this.getParameter("dataURL");
        if (option != null) {
            this.readDataURL(option);
        }
        valrinex.kavachart.applet.ChartAppShell.getDwellOptions(this, ref this.dwellUseString, ref this.dwellUseXValue, ref this.dwellUseYValue, ref this.dwellLabelString, ref this.dwellXString, ref this.dwellYString);
        this.getMyOptions();
    }

    /// <summary>Reads the data block named by dataURL: one dataset per line.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual void readDataURL(string url) {
        this.parser.getURLDataBlock(url);
    }

    /// <summary>Overlays drawn over the chart by the renderer; none here.</summary>
    public virtual void drawMyStuff(java.awt.Graphics g) {
    }

    /// <summary>dwellXString with # replaced by the datum's x.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual string getDwellLabelXString(Datum dat) {
        return this.dwellXString.Replace("#", java.text.NumberFormat.getInstance(this.chart.getGlobals().locale).format(dat.getX()));
    }

    /// <summary>dwellYString with # replaced by the datum's y.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual string getDwellLabelYString(Datum dat) {
        return this.dwellYString.Replace("#", java.text.NumberFormat.getInstance(this.chart.getGlobals().locale).format(dat.getY()));
    }

    /// <summary>dwellLabelString with # replaced by the datum's label (empty when it has none).</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual string getDwellLabelLabelString(Datum dat) {
        return this.dwellLabelString.Replace("#", dat.getLabel() == null ? "" : dat.getLabel());
    }

    public virtual string getParameter(string s) {
        return (string) this.properties.get(s);
    }

    public virtual java.awt.Image makeURLImage(string s) {
        try {
            return java.awt.Toolkit.getDefaultToolkit().getImage(new java.net.URL(this.baseURL, s));
        } catch (java.net.MalformedURLException) {
            java.lang.System.@out.println("bad image URL " + s);
            return null;
        }
    }

    /// <summary>A stream named relative to the base URL; null, after a message, when it can't be
    /// opened.</summary>
    public virtual java.io.InputStream openURL(string s) {
        try {
            return new java.net.URL(this.baseURL, s).openStream();
        } catch (java.io.IOException e) {
            java.lang.System.@out.println("can't open URL " + s + ": " + e.getMessage());
            return null;
        }
    }

    public Bean() {
        this.properties = new java.util.Hashtable();
        this.dwellUseString = false;
        this.dwellUseXValue = true;
        this.dwellUseYValue = true;
        this.dwellLabelString = "#";
        this.dwellXString = "X: #";
        this.dwellYString = "Y: #";
    }
}
}
