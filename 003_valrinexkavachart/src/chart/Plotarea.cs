using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> The rectangle the data is drawn in, held as fractions (0 to 1) of the drawing size,
	/// with the transform from those fractions to pixels (y pointing up) and a Gc for its fill.</summary>
	public class Plotarea : java.io.Serializable
	{
		public double llX = 0.2;
		public double llY = 0.2;
		public double urX = 0.8;
		public double urY = 0.8;
		public Transform transform;
		public Gc gc;
		public Globals globals;

		public Plotarea()
		{
		}

		public Plotarea(Globals g)
		{
			setGlobals(g);
		}

		public virtual void setGlobals(Globals g)
		{
			globals = g;
			gc = new Gc(java.awt.Color.white, g);
			resize(g.maxX, g.maxY);
		}

		public virtual Globals getGlobals() { return globals; }

		/// <summary> Rebuilds the fraction-to-pixel transform for a new drawing size.</summary>
		public virtual void resize(int w, int h)
		{
			transform = new Transform(0, 0, 1, 1, new java.awt.Point(0, 0), new java.awt.Point(w, h));
		}

		/// <summary> Fills the plot rectangle with the Gc's fill colour (3D: shifted by the offsets too).</summary>
		public virtual void draw(java.awt.Graphics g)
		{
			if (g == null)
				return;
			java.awt.Point ll = transform.point(llX, llY);
			java.awt.Point ur = transform.point(urX, urY);
			gc.fillRect(g, ll, ur);
			if (globals.threeD)
				gc.fillRect(g, new java.awt.Point(ll.x + globals.xOffset, ll.y + globals.yOffset), new java.awt.Point(ur.x + globals.xOffset, ur.y + globals.yOffset));
		}

		public virtual Gc getGc() { return gc; }
		public virtual void setGc(Gc g) { gc = g; }
		public virtual double getLlX() { return llX; }
		public virtual double getLlY() { return llY; }
		public virtual double getUrX() { return urX; }
		public virtual double getUrY() { return urY; }
		public virtual void setLlX(double d) { llX = d; }
		public virtual void setLlY(double d) { llY = d; }
		public virtual void setUrX(double d) { urX = d; }
		public virtual void setUrY(double d) { urY = d; }
	}
}
