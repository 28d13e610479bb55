using System;
using valrinex.kavachart.chart;

namespace valrinex.kavachart.applet {
/// <summary>
/// Plots datasets as filled areas over a numeric x axis. Optional PARAMs:
///   plotLinesOn / plotLinesOff - draws or hides the outline of each area
///   individualMarkers - "true" or "false" - whether each point gets its own marker
/// All PARAMs and values from its parent ChartAppShell.
/// </summary>
public class areaApp : ChartAppShell {
    public override void getMyOptions() {
        LineChart lineChart = (LineChart) this.chart;
        string option = this.getParameter("plotLinesOn");
        if (option != null) {
            lineChart.setLineVisible(true);
        }
        option = this.getParameter("plotLinesOff");
        if (option != null) {
            lineChart.setLineVisible(false);
        }
        option = this.getParameter("individualMarkers");
        if (option != null) {
            lineChart.getLine().setIndividualMarkers(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(option, "true"));
        }
    }

    public override void init() {
        this.initLocale();
        this.chart = new LineChart("My Chart", this.userLocale);
        // The areas stack, so the y axis scales to the stacked sums.
        this.chart.setYAxis(new StackAxis());
        this.chart.setDataRepresentation(new Area());
        this.getOptions();
    }

    /// <summary>A scroll bar's move (scrollingArea listens for them); this applet has none.</summary>
    public virtual void adjustmentValueChanged(java.awt.@event.AdjustmentEvent e) {
    }
}
}
