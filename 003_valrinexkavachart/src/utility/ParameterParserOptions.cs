/*
 * Copies chart settings from named parameters onto the chart: title, colours and plot area first,
 * then the legend, datasets, axis options and annotations. Each setting changes only when
 * getParameter returns non-null, so a missing parameter leaves the chart's current value in place.
 * Datasets, axes and annotations are read by other ParameterParser methods called at the end,
 * after the delimiter has been set.
 */
using System;
using valrinex.kavachart.chart;
using com.ms.vjsharp.lang;
namespace valrinex.kavachart.utility
{
/// <summary> The general options of ParameterParser: the delimiter, titles, colours, legend and
/// plot area, the datasets, the axes and the annotations.</summary>
public partial class ParameterParser
{
    /// <summary>
    /// Reads the options every chart shares. Datasets come from datasetNyURL parameters when
    /// dataset0yURL is given, otherwise from datasetNyValues parameters.
    /// </summary>
    public virtual void getOptions()
    {
        // The delimiter is set before anything else because getVals and getLabels split lists on
        // it, and the dataset and threshold-line readers called below would otherwise use the
        // previous delimiter.
        String ss = this.getParameter("delimiter");
        if (ss != null)
            this.delimiter = ss;
        ss = this.getParameter("titleString");
        if (ss != null)
            this.chart.getBackground().setTitleString(ss);
        ss = this.getParameter("titleFont");
        if (ss != null)
            this.chart.getBackground().setTitleFont(this.getFont(ss));
        ss = this.getParameter("titleColor");
        if (ss != null)
            this.chart.getBackground().setTitleColor(this.getColor(ss));
        ss = this.getParameter("subTitleString");
        if (ss != null)
            this.chart.getBackground().setSubTitleString(ss);
        ss = this.getParameter("backgroundColor");
        if (ss != null)
            this.chart.getBackground().getGc().setFillColor(this.getColor(ss));
        ss = this.getParameter("plotAreaColor");
        if (ss != null)
            this.chart.getPlotarea().getGc().setFillColor(this.getColor(ss));
        ss = this.getParameter("plotAreaLeft");
        // Plot area edges are parsed with java.lang.Double.valueOf, so text that is not a number
        // raises an exception instead of being skipped.
        if (ss != null)
            this.chart.getPlotarea().setLlX(java.lang.Double.valueOf(ss).doubleValue());
        ss = this.getParameter("plotAreaBottom");
        if (ss != null)
            this.chart.getPlotarea().setLlY(java.lang.Double.valueOf(ss).doubleValue());
        ss = this.getParameter("plotAreaRight");
        if (ss != null)
            this.chart.getPlotarea().setUrX(java.lang.Double.valueOf(ss).doubleValue());
        ss = this.getParameter("plotAreaTop");
        if (ss != null)
            this.chart.getPlotarea().setUrY(java.lang.Double.valueOf(ss).doubleValue());
        // Legend options need a Chart; other ChartInterface charts skip them.
        if (this.chart is Chart)
        {
            Chart c = (Chart) this.chart;
            // legendOn and legendOff are tested for presence only and their values are ignored;
            // when both are given, legendOff wins because it is applied second.
            if (this.getParameter("legendOn") != null)
                c.setLegendVisible(true);
            if (this.getParameter("legendOff") != null)
                c.setLegendVisible(false);
        }
        // This is tested separately from the Chart check, so any chart whose getLegend returns a
        // Legend gets these options.
        if (this.chart.getLegend() is Legend)
        {
            Legend legend = (Legend) this.chart.getLegend();
            // Presence turns vertical layout on; no parameter here turns it back off.
            if (this.getParameter("legendVertical") != null)
                legend.verticalLayout = true;
            ss = this.getParameter("legendLabelFont");
            if (ss != null)
                legend.setLabelFont(this.getFont(ss));
            ss = this.getParameter("legendLabelColor");
            if (ss != null)
                legend.labelColor = this.getColor(ss);
            ss = this.getParameter("legendllX");
            if (ss != null)
                legend.setLlX(java.lang.Double.valueOf(ss).doubleValue());
            ss = this.getParameter("legendllY");
            if (ss != null)
                legend.setLlY(java.lang.Double.valueOf(ss).doubleValue());
        }
        if (this.getParameter("dataset0yURL") != null)
            this.getURLDatasets();
        else
            this.getDatasets();
        this.getAxisOptions();
        // Annotations are numbered from 0; the first missing label ends them.
        for (int i = 0; (ss = this.getParameter("annotation" + i + "Label")) != null; i++)
            this.addAnnotation(i, ss);
    }
}
}
