/*
 * Records hit-test shapes for a drawn chart: each add method turns a shape into a closed array of
 * points and appends it to primitiveList while appending its owner object to objectList at the
 * same index, so the two vectors stay parallel. contains converts the query point to the list's
 * y-up coordinates using globals.maxY, tests it against every stored polygon with an even-odd and
 * winding crossing test, and appends the owner of every match to the caller's vector. clear
 * replaces both vectors. Most methods are synchronized so adds and lookups on one list do not
 * interleave.
 */
using com.ms.vjsharp.cor;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.util;
using java.util;
using java.awt;

namespace valrinex.kavachart.chart
{
    /// <summary>
    /// Summary description for DisplayList.
    /// </summary>
	[JavaInterfaces("1;java/io/Serializable;")]
	public class DisplayList : java.io.Serializable
	{
 		/**
 		 * Accumulates primitives defined as an array of points corresponding
 		 * to the shape coordinates (e.g. Point[2] would be a line).
 		 */
	    [JavaFlags(4)]
		public java.util.Vector primitiveList;
		/** 
		* Generic objects corresponsing to the primitives in "primitiveList."
		*/
	    [JavaFlags(4)]
		public java.util.Vector objectList;
	    
	    /// <summary>
	    /// Needed by contains for maxY; the no-argument constructor leaves it null, so it must be
	    /// assigned before any lookup.
	    /// </summary>
	    [JavaFlags(0)]
	    public Globals globals;
	    
	    public DisplayList()
	    {
	        DisplayList scorch = this;
	        scorch.initFields();
	    }
	    
		public DisplayList(Globals g)
	    {
	        DisplayList scorch = this;
	        scorch.initFields();
	        globals = g;
		}
		
		/**
		 * Add an arc to the object list (not tested, but the concept is workable)
		 * For partial arcs use the pattern if the following example:
		 * angles start at 0 degrees (cos 0 = 1 to the top of the chart)
		 * addArc(this, new Point(width/2, height/2), new Point(width, height),
		 * 	angle-60, 120); // draw an angle of 120 degreees at angle - 60
		 */
	    [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void addArc(object obj, Point center, Point widthHeight,
			int startAngle, int arcAngle)
		{
			Point[] cpArray;
			double x, y;
			int px, py;
			int numPoints;
			// Samples the arc every 2π/100 radians, 3.6 degrees, so a 120-degree arc yields about
			// 33 points; angles are converted from degrees to radians before sampling.
			double radStep = 2 * java.lang.Math.PI / 100;
			int i;
			
			x = (((double)startAngle) / 180) * java.lang.Math.PI;
			y = (((double)arcAngle) / 180) * java.lang.Math.PI;
			numPoints = Utilities.doubleToInt(y / radStep);
			// Two extra slots hold the exact end point of the arc and, last, the center, which
			// closes the outline as a pie slice.
			cpArray = new Point[numPoints+2];
			cpArray[numPoints+1] = center;
			px = center.x + Utilities.doubleToInt(
				java.lang.Math.cos(x+y) * (widthHeight.x / 2));
			py = center.y + Utilities.doubleToInt(
				java.lang.Math.sin(x+y) * (widthHeight.y / 2));
			cpArray[numPoints] = new Point(px, py);
			for (i = 0; i < numPoints; i++)
			{
				px = center.x + Utilities.doubleToInt(
					java.lang.Math.cos(x) * (widthHeight.x / 2));
				py = center.y + Utilities.doubleToInt(
					java.lang.Math.sin(x) * (widthHeight.y / 2));
				cpArray[i] = new Point(px, py);
				x += radStep;
			}
			primitiveList.addElement(cpArray);
			objectList.addElement(obj);
		}
		
		public virtual void addLine(object obj, Point start, Point end)
		{
			int error = 2;
			Point p1, p2;
			
			// Pads the box spanned by start and end by 2 pixels on each side, so thin lines can
			// still be picked.
			p1 = new Point(start.x - error, start.y - error);
			p2 = new Point(end.x + error, end.y + error);
			addRectangle(obj, p1, p2);
		}
		
		/**
		 * Add an generic object to the object list which can be pointed back to.
		 */
	    [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void addPolygon(object obj, Point[] p)
		{
			Point[] cpArray;
			int i;
			// Only the array is copied; the Point objects stay shared with the caller.
			cpArray = new Point[p.Length];
			for (i = 0; i < p.Length; i++)
			{
				cpArray[i] = p[i];
			}
			primitiveList.addElement(cpArray);
			objectList.addElement(obj);
		}
		
	    [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void addPolyline(object obj, Point[] p)
		{
			Point[] cpArray;
			int i;
			int n = p.Length * 2;
			cpArray = new Point[n];
			// Builds a band around the polyline: the first half holds the given points shifted by
			// (2,2), the second half in reverse order holds points 4 below the shifted ones. For
			// (10,10),(20,10) the array becomes (12,12),(22,12),(18,8),(8,8), a closed outline 2
			// pixels either side. The shift is applied to the passed-in Point objects themselves.
			for (i = 0; i < p.Length; i++)
			{
				cpArray[i] = p[i];
				cpArray[i].translate(2, 2);
				cpArray[cpArray.Length - i - 1] = new Point(p[i].x - 4, p[i].y - 4);
			}
			primitiveList.addElement(cpArray);
			objectList.addElement(obj);
		}
		
	    [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void addRectangle(object obj, Point ll, Point ur)
		{
			Point[] cpArray;
			cpArray = new Point[4];
			// Corners go in order around the rectangle so the crossing test sees four proper
			// edges.
			cpArray[0] = new Point(ll.x,ll.y);
			cpArray[1] = new Point(ll.x,ur.y);
			cpArray[2] = new Point(ur.x,ur.y);
			cpArray[3] = new Point(ur.x,ll.y);
			primitiveList.addElement(cpArray);
			objectList.addElement(obj);
		}
		
	    [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void addTextString(object obj, int llx, int lly, 
			string s, FontMetrics fm)
		{
			int height = fm.getHeight();
			int width = fm.stringWidth(s);
			Point[] cpArray;
			
			cpArray = new Point[4];
			// The box grows upward from the lower-left corner by the font height, matching the
			// y-up coordinates used in lookups.
			cpArray[0] = new Point(llx,lly);
			cpArray[1] = new Point(llx,lly+height);
			cpArray[2] = new Point(llx+width,lly+height);
			cpArray[3] = new Point(llx+width,lly);
			primitiveList.addElement(cpArray);
			objectList.addElement(obj);
		}

	    [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void clear()
		{
       		primitiveList = new java.util.Vector();
       		objectList = new java.util.Vector();
		}
		
	    [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool contains(Point p, Vector yourVector)
		{
			DisplayList scorch = this;

		    if (scorch.traverseList(p, yourVector))
		    {
		        return true;
		    }

		    return false;
		}

        private bool inPolygon(Point pickpt, Point[] pts)
        {
	        int n = pts.Length;        
	        int counter = 0;
	        int crossings = 0;
	        int i;
	        {
	            i = 0;
				for (; i < n; i++)
	            {
	                int j = i + 1;
	                if (j == n)
	                {
	                    j = 0;
	                }
	                int xi = pts[i].x - pickpt.x;
	                int yi = pts[i].y - pickpt.y;
	                int xj = pts[j].x - pickpt.x;
	                int yj = pts[j].y - pickpt.y;
	                // With the pick point moved to the origin, only edges that straddle the
	                // vertical line x = 0 and have an endpoint above it can cross the upward ray.
	                if (xi <= 0 && xj <= 0 || yi <= 0 && yj <= 0 || xi > 0 && xj > 0)
	                {
	                    continue;
	                }
	                long x;
	                // The cross product is computed in long to avoid int overflow; zero means the
	                // pick point lies on the edge's line, which is skipped.
	                if ((x = xi * (long)yj - yi * (long)xj) == 0)
	                {
	                    continue;
	                }
	                // The crossing height on x = 0 equals x divided by (xi - xj), so matching
	                // signs keep only crossings above the pick point.
	                if ((x > 0 ? 1 : 0) != (xi - xj > 0 ? 1 : 0))
	                {
	                    continue;
	                }
	                counter++;
	                if (x < 0)
	                {
	                    crossings += -1;
	                }
	                if (x > 0)
	                {
	                    crossings++;
	                }
	            }
	        }
	        // Inside when the crossing count is odd or the signed winding sum is nonzero.
	        counter &= 1;
	        if (counter == 0 && crossings != 0)
	        {
	            counter = 1;
	        }
	        if (counter == 1)
	        {
	            return true;
	        }
	        return false;
		}
        
        private bool traverseList(Point p, Vector userVector)
    	{
    		DisplayList scorch = this;
	       	Point[] poly;
	    	Point compPoint;
	    	int i;
	    	bool isFound = false;
	    
	    	// Flips the y coordinate with globals.maxY to match the stored shapes; every matching
	    	// shape adds its object, so overlapping shapes all report.
	    	compPoint = new Point(p.x, globals.maxY - p.y);
	    	for (i=0; i < primitiveList.size(); i++)
	    	{
	    	    poly = (Point[])primitiveList.elementAt(i);
	    	    if (scorch.inPolygon(compPoint, poly))
	    	    {
	    	        userVector.addElement(objectList.elementAt(i));
	    	        isFound = true;
	    	    }
	    	}
	    	return isFound;
    	}
		[JavaFlags(32770)]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		private void initFields()
		{
			primitiveList = new java.util.Vector();
			objectList = new java.util.Vector();
		}

		[JavaFlags(32769)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[JavaFlags(32772)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			// The copy is shallow, so both lists share the same vectors.
			return base.MemberwiseClone();
		}

	}
}
