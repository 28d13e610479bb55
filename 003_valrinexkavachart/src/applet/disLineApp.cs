/*
 * Builds a line chart whose data representation is a DiscontinuousLine, applies the line
 * parameters, then labels points that hold negative infinity. Unlike the date applets it sets up
 * no date axis or date stream reader.
 */
namespace valrinex.kavachart.applet
{
  public class disLineApp : ChartAppShell
  {
    public override void getMyOptions()
    {
      string string2;
      valrinex.kavachart.chart.LineChart chart2 = (valrinex.kavachart.chart.LineChart)this.chart;
      string2 = getParameter("plotLinesOn");
      if (string2 != null)
        chart2.setLineVisible(true);
      string2 = getParameter("plotLinesOff");
      if (string2 != null)
        chart2.setLineVisible(false);
      // Presence alone switches value labels on; even the value false enables them.
      string2 = getParameter("useValueLabels");
      if (string2 != null)
        chart2.getLine().setUseValueLabels(true);
      string2 = getParameter("individualMarkers");
      if (string2 != null)
        chart2.getLine().setIndividualMarkers(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(string2, "true"));
    }

    public override void init()
    {
      this.initLocale();
      this.chart = (valrinex.kavachart.chart.Chart)new valrinex.kavachart.chart.LineChart("My Chart", this.userLocale);
      this.chart.setDataRepresentation((valrinex.kavachart.chart.DataRepresentation)new valrinex.kavachart.chart.DiscontinuousLine());
      this.getOptions();
      // Null dataset slots are skipped; any datum whose X or Y is negative infinity, e.g. (3,
      // -Infinity), gets the label D.
      for (int i = 0;i < this.chart.getDatasets().Length;i++)
      {
        if (this.chart.getDatasets()[i] != null)
          for (int j = 0;j < this.chart.getDatasets()[i].getData().size();j++)
          {
            valrinex.kavachart.chart.Datum datum = this.chart.getDatasets()[i].getDataElementAt(j);
            if (datum.getX() == double.NegativeInfinity || datum.getY() == double.NegativeInfinity)
              datum.setLabel("D");
          }
      }
    }
  }
}
