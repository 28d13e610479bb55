/*
 * Sets up a date-based line chart applet: init builds a DateLineChart for the user locale plus the
 * date stream reader, and getMyOptions applies date axis and line parameters to it.
 */
namespace valrinex.kavachart.applet
{
  public class dateLineApp : DateApp
  {
    public override void getMyOptions()
    {
      valrinex.kavachart.chart.DateLineChart chart2 = (valrinex.kavachart.chart.DateLineChart)this.chart;
      string string2;
      this.initDateAxis((valrinex.kavachart.chart.DateAxis)chart2.getXAxis());
      string2 = getParameter("plotLinesOn");
      if (string2 != null)
        chart2.setLineVisible(true);
      // Only presence counts, so if both plotLinesOn and plotLinesOff are given, this later check
      // wins and lines stay hidden.
      string2 = getParameter("plotLinesOff");
      if (string2 != null)
        chart2.setLineVisible(false);
      string2 = getParameter("individualMarkers");
      if (string2 != null && com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(string2, "true"))
        chart2.getLine().setIndividualMarkers(true);
    }

    public override void init()
    {
      this.initLocale();
      this.chart = new valrinex.kavachart.chart.DateLineChart(this.userLocale);
      this.initDateStreamReader();
      this.getOptions();
    }
  }
}
