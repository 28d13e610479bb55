using System;
using valrinex.kavachart.chart;

namespace valrinex.kavachart.servlet {
/// <summary>
/// The base of the date beans: data comes from the comma-separated stream named by dataURL,
/// read by the parser when it is a DateStreamReader (made here otherwise). Dwell X values are
/// shown as dates.
/// </summary>
public abstract class DateApp : Bean {
    /// <summary>Datasets made by the bean and not yet given to its chart.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public java.util.Vector pendingDatasets;

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public override void readDataURL(string url) {
        if (!(this.parser is valrinex.kavachart.applet.DateStreamReader)) {
            this.parser = new valrinex.kavachart.applet.DateStreamReader(this.chart, this);
        }
        ((valrinex.kavachart.applet.DateStreamReader) this.parser).readStream(url);
    }

    /// <summary>dwellXString with # replaced by the datum's x as a date.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public override string getDwellLabelXString(Datum dat) {
        java.text.DateFormat format = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, this.chart.getGlobals().locale);
        return this.dwellXString.Replace("#", format.format(new java.util.Date(com.ms.vjsharp.util.Utilities.doubleToLong(dat.getX()))));
    }
}
}
