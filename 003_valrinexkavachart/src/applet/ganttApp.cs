using System;
using System.ComponentModel;
using valrinex.kavachart.chart;
using com.ms.vjsharp.lang;

namespace valrinex.kavachart.applet {
/// <summary>
/// Gantt charts plot a line segment for each data set between pairs of points. <br>
/// Optional HTML PARAMs and their values are: <br>
///     labelsOn - "true" or "false" - whether or not datum labels should be drawn at each datum <br>
///     barClusterWidth - The nubmer of units wide each cluster of bars is (0.5 gives 50% spacing between bars) <br>
///     barLabelAngle - A number in degrees to which the labels should tilt counterclockwise <br>
///     individualColors - "true" or "false" - whether or not bars from different clusters should have different colors <br>
///     useValueLabels - "true" or "false" - whether or not each bar should be labeled with its value <br>
///     outlineColor - "red", "blue", etc. - the color of the outline of the bars, not their fill <br>
///     dwellStartString - "Start: #" - whatever you want to appear before the starting label on the dwell start pop up. # is replaced with the label. <br>
///     dwellEndString - "End: #" - whatever you want to appear before the ending label on the dwell end pop up. # is replaced with the label. <br>
///     dwellIndefiniteString - "Indefinite" - whatever you want to appear for an indefinite dwell range (label = "-1")
/// </summary>
public class ganttApp : dateLineApp {
    [com.ms.vjsharp.cor.JavaFlags(0x0)]
    public string dwellStartString;
    [com.ms.vjsharp.cor.JavaFlags(0x0)]
    public string dwellEndString;
    [com.ms.vjsharp.cor.JavaFlags(0x0)]
    public string undefinedString;

    public override void getMyOptions() {
        string option;
        GanttChart ganttChart = (GanttChart) this.chart;
        // On this chart the date axis is the y axis.
        this.initDateAxis((valrinex.kavachart.chart.DateAxis) ganttChart.getYAxis());
        // Presence alone turns labels on; the value is ignored.
        option = this.getParameter("labelsOn");
        if (option != null) {
            ((valrinex.kavachart.chart.DataRepresentation) ganttChart.getBar()).setLabelsOn(true);
        }
        
        option = this.getParameter("barClusterWidth");
        if (option != null) {
            // Double.valueOf throws NumberFormatException on a non-numeric value.
            ganttChart.getBar().setClusterWidth(java.lang.Double.valueOf(option).doubleValue());
        }

        // The value is parsed as an integer, so a value such as "45.5" throws
        // NumberFormatException.
        option = this.getParameter("barLabelAngle");
        if (option != null) {
            ((valrinex.kavachart.chart.DataRepresentation) ganttChart.getBar()).setLabelAngle(java.lang.Integer.valueOf(option).intValue());
        }

        option = this.getParameter("individualColors");
        if (option != null) {
            ((BarChart) ganttChart).setIndividualColors(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(option, "true"));
        }

        option = this.getParameter("useValueLabels");
        if (option != null) {
            ganttChart.getBar().setUseValueLabels(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(option, "true"));
        }

        option = this.getParameter("dwellStartString");
        if (option != null) {
            this.dwellStartString = option;
        }
        
        option = this.getParameter("dwellEndString");
        if (option != null) {
            this.dwellEndString = option;
        }
        
        option = this.getParameter("dwellIndefiniteString");
        if (option != null) {
            this.undefinedString = option;
        }
        
        // This is read after individualColors, so the outline fills follow the setting that option
        // just applied.
        option = this.getParameter("outlineColor");
        if (option != null) {
            this.parser.activateOutlineFills(this.parser.getColor(option), ((BarChart) ganttChart).getIndividualColors());
        }

    }

    /// <summary>
    /// Applet called by a browser and used by the applet to perform
    /// one-time setup activities such as initializing member variables,
    /// loading parameters, etc.
    /// </summary>
    /// <overwrites>valrinex.kavachart.applet.ChartAppShell.init</overwrites>
    public override void init() {
        this.initLocale();
        this.chart = new GanttChart("My Chart");
        // The parser is replaced before getOptions, so options are read through the
        // GanttDateReader.
        this.parser = new GanttDateReader(this.chart, this);
        this.getOptions();
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public override void displayInfo(java.util.Vector list) {
        bool displayData = false;
        valrinex.kavachart.chart.Dataset dwellDataset = null;
        // dwellDataset is the last Dataset seen before a Datum. A Datum listed before any Dataset
        // is passed with null. With several Datum entries, the last one sets the strings.
        for (int counter = 0; counter < list.size(); counter++) {
            object obj = list.elementAt(counter);
            if (obj is valrinex.kavachart.chart.Dataset) {
                this.dwellTitleString = ((valrinex.kavachart.chart.Dataset) obj).getName();
                dwellDataset = (valrinex.kavachart.chart.Dataset) obj;
            }
            if (obj is valrinex.kavachart.chart.Datum) {
                this.dwellLabelXString = this.getDwellLabelXString((valrinex.kavachart.chart.Datum) obj, dwellDataset);
                this.dwellLabelYString = this.getDwellLabelYString((valrinex.kavachart.chart.Datum) obj, dwellDataset);
                this.dwellLabelLabelString = this.getDwellLabelLabelString((valrinex.kavachart.chart.Datum) obj);
                displayData = true;
             }
        }
        // The pop-up is shown only if the list held a Datum.
        if (displayData) {
            this.showDataPopup = true;
            this.repaint();
        }
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public override string getDwellLabelXString(valrinex.kavachart.chart.Datum dat, valrinex.kavachart.chart.Dataset dataset) {
        // One scratch Datum is created lazily and reused for both the start and the end.
        if (this.dwellDat == null) {
            this.dwellDat = new valrinex.kavachart.chart.Datum(0.0, 0.0, this.chart.getGlobals());
        }

        // The start template is set even when the start turns out to be indefinite.
        this.dwellXString = this.dwellStartString;
        // The start comes from Y2, and -1 marks it as indefinite.
        if (dat.getY2() == -1.0) {
            return this.undefinedString;
        }
        // The date is placed in X so that the base X formatting renders it.
        this.dwellDat.setX(dat.getY2());
        return base.getDwellLabelXString(this.dwellDat);
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public override string getDwellLabelYString(valrinex.kavachart.chart.Datum dat, valrinex.kavachart.chart.Dataset dataset) {
        if (this.dwellDat == null) {
            this.dwellDat = new valrinex.kavachart.chart.Datum(0.0, 0.0, this.chart.getGlobals());
        }

        // The end uses the same X formatting path, with the end template and Y as the date. Here
        // too, -1 means indefinite.
        this.dwellXString = this.dwellEndString;
        if (dat.getY() == -1.0) {
            return this.undefinedString;
        }
        this.dwellDat.setX(dat.getY());
        return base.getDwellLabelXString(this.dwellDat);
    }

    public ganttApp() {
        this.initializeInstance();
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [com.ms.vjsharp.cor.JavaFlags(0x8002)]
    private void initializeInstance() {
        this.dwellStartString = "Start: #";
        this.dwellEndString = "End: #";
        this.undefinedString = "Indefinite";
    }
}
}
