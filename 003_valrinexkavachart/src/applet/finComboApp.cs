using System;
using System.Text;
using valrinex.kavachart.chart;

namespace valrinex.kavachart.applet {
/// <summary>
/// Plots a single Financial Combo chart.
/// Optional HTML PARAMs and their values are:
///   individualMarkers, "true" or "false", Specifies whether each set of data should have different markers
///   individualColors, "true" or "false", Specifies whether each set of data should have different colors
///   useValueLabels, "true" or "false", Specifies whether each datum should be labeled with its value
///   lineColor, "red", "lightGray", "dark cyan", etc. Specifies the line's color
///   lineWidth, "1", "2.5", Specifies the line's width
///   lineStyle, "SolidLine", "DashDotDotLine", "Specifies the line's style
///   plotLinesOn, "true" or "false", Specifies whether the lines are visible
///   plotLinesOff, "true" or "false", Specifies whether the lines are visible
///   plotPointsOn, "true" or "false", Specifies whether the markers are visible
///   plotPointsOff, "true" or "false", Specifies whether the markers are visible
///   splitWindow, "true" or "false", Specifies whether the data Y values should be split between 1 and 0 - not valid with Line Stock Combo Charts
///   useFillColors, "true" or "false", Specifies whether to use fill colors for markers
///   
///   data The data used in the chart. Format is:
///     X1 Y1 Y2 Y3 Y4, the next set of numbers below, X2 Y1 Y2 Y3 Y4 is the next set of data, and so on.
/// <b>Example:</b>
///     data: <br> 
///     2.1 3.0 5.0<br>
///     2.4 4.0 5.5<br>
///     3.1 3.0 5.7<br>
///     4.9 4.0 7.0<br>
/// </summary>
public class finComboApp : DateApp {

    [com.ms.vjsharp.cor.JavaFlags(0x0)] 
    public java.util.StringTokenizer tokenLine;

    public override void getMyOptions() {
        string option;
        FinComboChart finComboChart = (FinComboChart) this.chart;
        this.initDateAxis((valrinex.kavachart.chart.DateAxis) finComboChart.getXAxis());
        // Only "false", in any case, changes the split. Any other value leaves the chart's own
        // setting.
        option = this.getParameter("splitWindow");
        if ((option != null) && com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(option, "false")) {
            finComboChart.setSplitWindow(false);
        }

    }

    /// <summary>
    /// Applet called by a browser and used by the applet to perform
    /// one-time setup activities such as initializing member variables,
    /// loading parameters, etc.
    /// </summary>
    /// <overwrites>valrinex.kavachart.applet.ChartAppShell.init</overwrites>
    public override void init() {
        int i;
        string param;
        FinComboChart finComboChart;
        this.initLocale();
        finComboChart = new FinComboChart(this.userLocale);
        this.chart = finComboChart;
        // The parser is replaced before initDateStreamReader and getOptions run, so both see the
        // FinComboDateReader.
        this.parser = new FinComboDateReader(this.chart, this);
        this.initDateStreamReader();

        // Checks dataset0Type through dataset19Type, mapping "Line" to 0, "Stick" to 1 and "HLOC"
        // to 2. Matching is exact and case-sensitive. Other values leave that slot's allocation
        // unchanged.
        for (i = 0; i < 20; i++) {
            param = this.getParameter(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append("dataset").Append(i).ToString()).Append("Type").ToString());
            if (param != null) {
                if (param == "Line") {
                    finComboChart.dataAllocation[i] = 0;
                } else if (param == "HLOC") {
                    finComboChart.dataAllocation[i] = 2;
                } else if (param == "Stick") {
                    finComboChart.dataAllocation[i] = 1;
                }
            }
        }
        // Dataset types are set before getOptions runs.
        this.getOptions();
    }
}
}
