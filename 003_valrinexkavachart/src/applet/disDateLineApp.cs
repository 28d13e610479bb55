using System;
using valrinex.kavachart.chart;

namespace valrinex.kavachart.applet {
/// <summary>
/// This chart is designed to plot Discontinuous Date Lines. 
/// By Date Lines, we mean lines plotted against the x axis over a number of
/// y axes for different sets of data. By discontinuous we mean that not all 
/// points must be connected by the line - this will allow spans of time to 
/// be graphed. Optional HTML PARAMs and their values are:
/// plotLinesOn - whether or not lines should be drawn between points of this chart 
/// plotLinesOff - whether or not lines should be hidden between points of this chart
/// All PARAMs and values from its parent DateApp.
/// </summary>
public class disDateLineApp : DateApp {
    /// <summary>
    /// Gets all the optional parameters for this chart from the HTML file.
    /// </summary>
    public override void getMyOptions() {
        string option;
        // The x axis is cast to DateAxis, so this chart's x axis must be date-based.
        DateLineChart dateLineChart = (DateLineChart) this.chart;
        this.initDateAxis((valrinex.kavachart.chart.DateAxis) dateLineChart.getXAxis());
        option = this.getParameter("plotLinesOn");
        if (option != null) {
            ((valrinex.kavachart.chart.LineChart) dateLineChart).setLineVisible(true);
        }
        // This is read after plotLinesOn, so if both are given the lines end up hidden. Either
        // option acts on its presence alone; its value is ignored.
        option = this.getParameter("plotLinesOff");
        if (option != null) {
            ((valrinex.kavachart.chart.LineChart) dateLineChart).setLineVisible(false);
        }
    }

    /// <summary>
    /// Applet called by a browser and used by the applet to perform
    /// one-time setup activities such as initializing member variables,
    /// loading parameters, etc.
    /// </summary>
    /// <overwrites>valrinex.kavachart.applet.DateApp.init</overwrites>
    public override void init() {
        int dataset;
        int point;
        this.initLocale();
        
        this.chart = new DateLineChart(this.userLocale);
        this.chart.setDataRepresentation(new DiscontinuousLine());
        this.initDateStreamReader();
        this.getOptions();
        // create dwell labels where a data point has an x or y set to 
        // Double.NEGATIVE_INFINITY
        valrinex.kavachart.chart.Dataset[] datasets = this.chart.getDatasets();
        // The scan runs after getOptions, so it only sees points present by then. Empty dataset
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
