/*
 * Converts between data values and pixel points with the axes swapped: the y axis range maps to
 * the horizontal direction and the x axis range to the vertical. The class caches the axis ranges
 * and chart size used to build the transform. Each conversion compares them with the chart's
 * current values and rebuilds the transform if any differ. Pixel y is flipped against the chart's
 * maximum Y in both directions.
 */
using System;
namespace valrinex.kavachart.parts
{
    public class SwapAxisDataTransform : java.io.Serializable
	{
        private valrinex.kavachart.chart.Transform dataXfm;
		private valrinex.kavachart.chart.Chart myChart;
		private double xAxisStart;
		private double xAxisEnd;
		private double yAxisStart;
		private double yAxisEnd;
		private int chartMaxX;
		private int chartMaxY;
		public SwapAxisDataTransform(valrinex.kavachart.chart.Chart c)
		{
			myChart = c;
			buildTransform();
		}
		private void  buildTransform()
		{
			xAxisStart = myChart.getXAxis().getAxisStart();
			xAxisEnd = myChart.getXAxis().getAxisEnd();
			yAxisStart = myChart.getYAxis().getAxisStart();
			yAxisEnd = myChart.getYAxis().getAxisEnd();
			chartMaxX = myChart.getGlobals().getMaxX();
			chartMaxY = myChart.getGlobals().getMaxY();
			valrinex.kavachart.chart.Plotarea plot = myChart.getPlotarea();
			java.awt.Point ll = new java.awt.Point(com.ms.vjsharp.util.Utilities.doubleToInt(chartMaxX * plot.getLlX()), com.ms.vjsharp.util.Utilities.doubleToInt(chartMaxY * plot.getLlY()));
			java.awt.Point ur = new java.awt.Point(com.ms.vjsharp.util.Utilities.doubleToInt(chartMaxX * plot.getUrX()), com.ms.vjsharp.util.Utilities.doubleToInt(chartMaxY * plot.getUrY()));
			// The y range is passed in the transform's horizontal slots, so a datum's Y value
			// lands on the horizontal pixel axis and its X on the vertical.
			dataXfm = new valrinex.kavachart.chart.Transform(yAxisStart, xAxisStart, yAxisEnd, xAxisEnd, ll, ur);
		}
		private bool checkDirty()
		{
			if ((xAxisStart != myChart.getXAxis().getAxisStart()) || (xAxisEnd != myChart.getXAxis().getAxisEnd()) || (yAxisStart != myChart.getYAxis().getAxisStart()) || (yAxisEnd != myChart.getYAxis().getAxisEnd()) || (chartMaxX != myChart.getGlobals().getMaxX()) || (chartMaxY != myChart.getGlobals().getMaxY()))
				return true;
			return false;
		}
		public virtual java.awt.Point datumToPoint(valrinex.kavachart.chart.Datum d)
		{
			if (checkDirty())
			{
				buildTransform();
			}
			// The datum is passed Y first, then X, to match the swapped transform. Example: with a
			// chart max Y of 400, a transform y of 100 becomes pixel y 300.
			java.awt.Point p = dataXfm.point(d.getY(), d.getX());
			p.y = myChart.getGlobals().getMaxY() - p.y;
			return p;
		}
		public virtual valrinex.kavachart.chart.Datum pointToDatum(java.awt.Point p)
		{
			if (checkDirty())
			{
				buildTransform();
			}
			// p.y is un-flipped first. The transform's vertical value is passed first and its
			// horizontal value second, which mirrors datumToPoint.
			return new valrinex.kavachart.chart.Datum(dataXfm.yValue(myChart.getGlobals().getMaxY() - p.y), dataXfm.xValue(p.x), myChart.getGlobals());
		}

        [Obsolete()]
        public virtual void  resize()
		{
		}

		public virtual new System.Object MemberwiseClone()
		{
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
			{
				System.Object tempCloneVar = base.MemberwiseClone();
				return tempCloneVar;
			}
		}

        public override System.String ToString()
		{
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
