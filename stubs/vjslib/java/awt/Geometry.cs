// Stand-in for the J# class library (vjslib): java.awt geometry (Point, Dimension, Rectangle, Insets, Polygon).
namespace java.awt
{
	public class Point
	{
		public int x;
		public int y;

		public Point() { }
		public Point(int x, int y) { this.x = x; this.y = y; }

		public virtual void translate(int dx, int dy) { x += dx; y += dy; }
		public override bool Equals(object obj) { Point p = obj as Point; return p != null && p.x == x && p.y == y; }
		/// <summary>
		/// Java's Point hashes the bits of x and y as doubles, so these hash codes differ from
		/// Java's, though Equals gives the same results.
		/// </summary>
		public override int GetHashCode() { return x * 31 + y; }
		public override string ToString() { return "java.awt.Point[x=" + x + ",y=" + y + "]"; }
	}

	public class Dimension
	{
		public int width;
		public int height;

		public Dimension(int width, int height) { this.width = width; this.height = height; }

		public override bool Equals(object obj) { Dimension d = obj as Dimension; return d != null && d.width == width && d.height == height; }
		/// <summary>
		/// Java's Dimension hashes as sum * (sum + 1) / 2 + width, where sum = width + height; this
		/// stub uses width * 31 + height instead.
		/// </summary>
		public override int GetHashCode() { return width * 31 + height; }
		public override string ToString() { return "java.awt.Dimension[width=" + width + ",height=" + height + "]"; }
	}

	public class Rectangle
	{
		public int x;
		public int y;
		public int width;
		public int height;

		public Rectangle() { }
		public Rectangle(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public override bool Equals(object obj)
		{
			Rectangle r = obj as Rectangle;
			return r != null && r.x == x && r.y == y && r.width == width && r.height == height;
		}
		public override int GetHashCode() { return ((x * 31 + y) * 31 + width) * 31 + height; }
		public override string ToString() { return "java.awt.Rectangle[x=" + x + ",y=" + y + ",width=" + width + ",height=" + height + "]"; }
	}

	public class Insets
	{
		public int top;
		public int left;
		public int bottom;
		public int right;

		public Insets(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
		public override bool Equals(object obj)
		{
			Insets i = obj as Insets;
			return i != null && i.top == top && i.left == left && i.bottom == bottom && i.right == right;
		}
		public override int GetHashCode() { return ((top * 31 + left) * 31 + bottom) * 31 + right; }
	}

	public class Polygon
	{
		public int npoints;
		public int[] xpoints;
		public int[] ypoints;

		public Polygon() { xpoints = new int[4]; ypoints = new int[4]; }

		public virtual void addPoint(int x, int y)
		{
			if (npoints == xpoints.Length)
			{
				System.Array.Resize(ref xpoints, npoints * 2 + 1);
				System.Array.Resize(ref ypoints, npoints * 2 + 1);
			}
			xpoints[npoints] = x;
			ypoints[npoints] = y;
			npoints++;
		}
	}
}

