using System;
using valrinex.kavachart.chart;

namespace valrinex.kavachart.applet {
/// <summary>
/// This chart is designed to plot Discontinuous Label Lines. 
/// By Label Lines, we mean lines plotted against the y axis with its own
/// set of labels. By discontinuous we mean that not all 
/// points must be connected by the line - this will allow spans of time to 
/// be graphed. Optional HTML PARAMs and their values are:
/// plotLinesOn - whether or not lines should be drawn between points of this chart 
/// plotLinesOff - whether or not lines should be hidden between points of this chart
/// useValueLabels - whether or not the datum labels should be drawn at each datum - USES THE LABEL GIVEN IN YOUR DATUM
/// individualMarkers - "true" or "false" - whether or not each set of data should have different markers
/// All PARAMs and values from its parent ChartAppShell.
/// </summary>
public class disLabelLineApp : ChartAppShell {
    /// <summary>
    /// Gets all the optional parameters for this chart from the HTML file.
    /// </summary>
    public override void getMyOptions() {
        string option;
        valrinex.kavachart.chart.LineChart lineChart = (valrinex.kavachart.chart.LineChart) this.chart;
        option = this.getParameter("plotLinesOn");
        if (option != null) {
            lineChart.setLineVisible(true);
        }
        // This is read after plotLinesOn, so if both are given the lines end up hidden. Neither
        // value is looked at.
        option = this.getParameter("plotLinesOff");
        if (option != null) {
            lineChart.setLineVisible(false);
        }
        // Any value, even "false", turns value labels on.
        option = this.getParameter("useValueLabels");
        if (option != null) {
            lineChart.getLine().setUseValueLabels(true);
        }

        // Only "true", in any case, turns individual markers on. Any other given value turns them
        // off.
        option = this.getParameter("individualMarkers");
        if (option != null) {
            lineChart.getLine().setIndividualMarkers(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(option, "true"));
        }
        
    }

    /// <summary>
    /// Applet called by a browser and used by the applet to perform
    /// one-time setup activities such as initializing member variables,
    /// loading parameters, etc.
    /// </summary>
    /// <overwrites>valrinex.kavachart.applet.ChartAppShell.init</overwrites>
    public override void init() {
        int dataset;
        int point;
        this.initLocale();
        
        this.chart = new LabelLineChart("My Chart", this.userLocale);
        this.chart.setDataRepresentation(new DiscontinuousLine());
        this.getOptions();
        // create dwell labels where a data point has an x or y set to 
        // Double.NEGATIVE_INFINITY
        valrinex.kavachart.chart.Dataset[] datasets = this.chart.getDatasets();
        // The scan runs after getOptions, so only points loaded by then are checked. Empty dataset
        // slots are skipped.
        for (dataset = 0; dataset < datasets.Length; dataset++) {
            if (datasets[dataset] != null) {
                for (point = 0; point < datasets[dataset].getData().size(); point++) {
                    valrinex.kavachart.chart.Datum dat = datasets[dataset].getDataElementAt(point);
                    // A point with either coordinate at negative infinity gets the label "D".
                    if ((dat.getX() == double.NegativeInfinity) || (dat.getY() == double.NegativeInfinity)) {
                        dat.setLabel("D");
                    }
                }
            }
        }
    }
}
}
