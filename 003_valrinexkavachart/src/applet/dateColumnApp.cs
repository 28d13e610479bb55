/*
 * Configures a date-based column chart applet from its parameters. init picks the locale, builds a
 * DateColumnChart with it, prepares the date stream reader and then calls getOptions. getMyOptions
 * casts the shared chart field back to DateColumnChart and applies the date axis, bar, colour and
 * outline settings, so it only works once init has stored that type.
 */
namespace valrinex.kavachart.applet
{
  public class dateColumnApp : DateApp
  {
    public override void getMyOptions()
    {
      this.initDateAxis((valrinex.kavachart.chart.DateAxis)this.chart.getXAxis());
      valrinex.kavachart.chart.DateColumnChart chart2 = (valrinex.kavachart.chart.DateColumnChart)this.chart;
      string string2;
      // Any value containing the case-sensitive substring true turns bar labels on, e.g. true or
      // istrue; TRUE or an absent parameter leaves them unchanged.
      string2 = getParameter("barLabelsOn");
      if (string2 != null && com.ms.vjsharp.lang.StringImpl.indexOf(string2, "true") != -1)
        ((valrinex.kavachart.chart.DataRepresentation)chart2.getBar()).setLabelsOn(true);
      string2 = getParameter("barBaseline");
      // Double.valueOf accepts forms such as 0 or -2.5; a value that does not parse throws instead
      // of being skipped.
      if (string2 != null)
        chart2.getBar().setBaseline(java.lang.Double.valueOf(string2).doubleValue());
      string2 = getParameter("barClusterWidth");
      if (string2 != null)
        chart2.getBar().setClusterWidth(java.lang.Double.valueOf(string2).doubleValue());
      string2 = getParameter("barLabelAngle");
      if (string2 != null)
        ((valrinex.kavachart.chart.DataRepresentation)chart2.getBar()).setLabelAngle(java.lang.Integer.parseInt(string2));
      string2 = getParameter("individualColors");
      if (string2 != null)
        chart2.setIndividualColors(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(string2, "true"));
      string2 = getParameter("useValueLabels");
      if (string2 != null)
        chart2.getBar().setUseValueLabels(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(string2, "true"));
      // Read after individualColors, so the outline fills follow the colour mode just set.
      string2 = getParameter("outlineColor");
      if (string2 != null)
        this.parser.activateOutlineFills(this.parser.getColor(string2), chart2.getIndividualColors());
    }

    public override void init()
    {
      this.initLocale();
      this.chart = (valrinex.kavachart.chart.Chart)new valrinex.kavachart.chart.DateColumnChart("My Chart", this.userLocale);
      this.initDateStreamReader();
      this.getOptions();
    }
  }
}
