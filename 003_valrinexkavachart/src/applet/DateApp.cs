using System;
using valrinex.kavachart.chart;

namespace valrinex.kavachart.applet {
/// <summary>
/// The base of the date applets: data comes from a comma-separated stream named by dataURL, read
/// by a DateStreamReader (a date, then one value per dataset on each line; see its
/// inputDateFormat, startData and endData). Optional PARAMs for the date axis:
///   dateFormat - a SimpleDateFormat pattern for the axis labels, e.g. "MMM d"
///   dateScalingType - "second", "minute", "hour", "day", "week", "month" or "year"
///   dateStepSize - the number of those units per label
/// Dwell X values are shown as dates (dwellDateFormat, a pattern, or the locale's default).
/// </summary>
public abstract class DateApp : ChartAppShell {
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public java.text.DateFormat dwellDateFormat;

    /// <summary>Makes the parser a DateStreamReader unless it already is one.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual void initDateStreamReader() {
        if (!(this.parser is DateStreamReader)) {
            this.parser = new DateStreamReader(this.chart, this);
        }
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual void initDateAxis(DateAxis axis) {
        string option = this.getParameter("dateFormat");
        if (option != null) {
            axis.setDateFormat(new java.text.SimpleDateFormat(option, this.chart.getGlobals().locale));
        }
        option = this.getParameter("dateScalingType");
        if (option != null) {
            string[] names = { "second", "minute", "hour", "day", "week", "month", "year" };
            for (int i = 0; i < names.Length; i++) {
                if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(option, names[i])) {
                    axis.setScalingType(DateAxis.SECOND_SCALING + i);
                }
            }
        }
        option = this.getParameter("dateStepSize");
        if (option != null) {
            axis.setStepSize(java.lang.Integer.parseInt(option));
        }
        option = this.getParameter("dwellDateFormat");
        if (option != null) {
            this.dwellDateFormat = new java.text.SimpleDateFormat(option, this.chart.getGlobals().locale);
        }
    }

    /// <summary>The date stream named by dataURL, read after the reader's options.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public override void readDataURL(string url) {
        this.initDateStreamReader();
        ((DateStreamReader) this.parser).readStream(url);
    }

    /// <summary>dwellXString with # replaced by the datum's x as a date.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public override string getDwellLabelXString(Datum dat) {
        java.text.DateFormat format = this.dwellDateFormat;
        if (format == null) {
            format = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, this.chart.getGlobals().locale);
        }
        return this.dwellXString.Replace("#", format.format(new java.util.Date(com.ms.vjsharp.util.Utilities.doubleToLong(dat.getX()))));
    }
}
}
