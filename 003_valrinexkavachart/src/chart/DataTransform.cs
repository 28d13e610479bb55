using System;
using java.awt;
using com.ms.vjsharp.cor;

namespace valrinex.kavachart.chart
{
    [JavaInterfaces("1;java/io/Serializable;")]
    public class DataTransform : java.io.Serializable
    {
        private Transform dataXfm;
	private Chart myChart;

        private double xAxisStart;
        private double xAxisEnd;

        private double yAxisStart;
        private double yAxisEnd;

        private int chartMaxX;
        private int chartMaxY;

        /**
         * Establishes a coordinate transformation between data values 
         * and panel coordinates.
         *
         */
        public DataTransform(Chart c) 
        {
	    myChart = c;
            buildTransform();
        }

	private void buildTransform()
	{
	    xAxisStart = myChart.getXAxis().getAxisStart();
	    xAxisEnd = myChart.getXAxis().getAxisEnd();

	    yAxisStart = myChart.getYAxis().getAxisStart();
	    yAxisEnd = myChart.getYAxis().getAxisEnd();

	    chartMaxX = myChart.globals.maxX;
	    chartMaxY = myChart.globals.maxY;

	    int xSide = myChart.getYAxis().getSide();
	    int ySide = myChart.getXAxis().getSide();
	    
	    // When the Y axis sits on side 0 or 2 and the X axis on side 1 or 3, the axes are swapped:
	    // the Y axis range drives horizontal screen position and the X axis range drives vertical.
	    if ( (xSide == 0 || xSide == 2) && 
		 (ySide == 1 || ySide == 3))
		{
                    dataXfm = new Transform(
                                   yAxisStart, xAxisStart, yAxisEnd, xAxisEnd,
                                   myChart.plotarea.transform.point(myChart.plotarea.llX, myChart.plotarea.llY),
                                   myChart.plotarea.transform.point(myChart.plotarea.urX, myChart.plotarea.urY));

		    // Log scaling follows the swapped roles, so the Y axis setting controls horizontal
		    // scaling.
		    dataXfm.logXScaling = myChart.getYAxis().getLogScaling();
		    dataXfm.logYScaling = myChart.getXAxis().getLogScaling();
		}
	    else
		{
		    dataXfm = new Transform(
					    xAxisStart, yAxisStart, xAxisEnd, yAxisEnd,
					    myChart.plotarea.transform.point(myChart.plotarea.llX, myChart.plotarea.llY),
					    myChart.plotarea.transform.point(myChart.plotarea.urX, myChart.plotarea.urY));
		    
                    dataXfm.logXScaling = myChart.getXAxis().getLogScaling();
                    dataXfm.logYScaling = myChart.getYAxis().getLogScaling();

		}
	}

        /**
         * Determines if the transform parameters are dirty and 
         * need to be recalculated.
         * 
         * @returns True of the transform params are outdated and need to 
         * be recalculated.
         */
        private bool checkDirty() 
        {
            // Exact comparisons are intended: any change in an axis range or the drawing size,
            // however small, forces a rebuild.
            if ((xAxisStart != myChart.getXAxis().getAxisStart()) ||
                (xAxisEnd != myChart.getXAxis().getAxisEnd()) ||
		(yAxisStart != myChart.getYAxis().getAxisStart()) ||
		(yAxisEnd != myChart.getYAxis().getAxisEnd()) ||
		(chartMaxX != myChart.globals.maxX) || 
                (chartMaxY != myChart.globals.maxY))
                    return true;
	
	    return false;
        }

        /**
         * Gets the (x,y) coordinates within a graph's display panel 
         * from the datum value.
         * 
         * @param d The Datum object to translate.
         * @returns A Point that represents the (x,y) coordinates within 
         * the graph.
         */
        public virtual Point datumToPoint(Datum d) 
        {
            // Rebuilds lazily, so conversions stay correct after axis ranges or the drawing size
            // change, with no explicit resize call.
            if (checkDirty()) 
            {
                buildTransform();
            }

            Point p = dataXfm.point(d.x, d.y);
            // Flips the vertical coordinate against globals.maxY, so a y of 0 from the transform
            // lands at the bottom of the drawing area rather than the top.
            p.y = myChart.globals.maxY - p.y;
            return(p);
        }

        /**
         * Converts an (x,y) coordinate from the graph's display panel 
         * to a Datum object.
         * 
         * @param p A Point object that contains the coordinates to be 
         * converted.
         * @returns A Datum object that represents the (x,y) values.
         */
        public virtual Datum pointToDatum(Point p) 
        {
            if (checkDirty()) 
            {
                buildTransform();
            }
	    
            // Undoes the vertical flip from datumToPoint before inverting, so a point converted
            // there and back yields the same x and y values.
            Datum d = new Datum(dataXfm.xValue(p.x), dataXfm.yValue(myChart.globals.maxY - p.y), myChart.globals);
            return(d);
        }

	/// <summary>
	/// Kept as a no-op; resizing is detected through checkDirty instead.
	/// </summary>
	[ObsoleteAttribute(null, false)]
        public virtual void resize(){}
    }
}
