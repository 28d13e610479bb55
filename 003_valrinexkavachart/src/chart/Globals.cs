using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> Settings shared by every part of one chart: the drawing size, 3D offsets, locale,
	/// display list and the colour palette.</summary>
	public class Globals : java.io.Serializable
	{
		public int maxX = 640;
		public int maxY = 480;
		public bool threeD;
		public int xOffset = 15;
		public int yOffset = 15;
		/// <summary> Java 2 drawing (GcHelper's strokes and gradients) is off: Gc draws through plain Graphics.</summary>
		public bool java2Capable = false;
		public Locale locale = Locale.getDefault();
		public DisplayList displayList;
		public bool useDisplayList;
		public java.awt.Font defaultFont = Gc.defaultFont;
		public ColorPalette colorPalette = new ColorPalette();
		/// <summary> The rotator and the image the chart is drawn into, as its painter gives them
		/// (Chart.setStringRotator, setImage); Gc draws text at an angle through them.</summary>
		public IRotateString stringRotator;
		public java.awt.Image image;

		public Globals()
		{
			displayList = new DisplayList(this);
		}

		public virtual int getMaxX() { return maxX; }
		public virtual int getMaxY() { return maxY; }
		public virtual bool isThreeD() { return threeD; }
		public virtual bool getUseDisplayList() { return useDisplayList; }
		public virtual DisplayList getDisplayList() { return displayList; }
		public virtual java.awt.Font getDefaultFont() { return defaultFont; }

		/// <summary> The palette: item colours for datasets (the Gc colours), black on white.</summary>
		[Serializable]
		public class ColorPalette
		{
			public java.awt.Color[] itemColors = Gc.colors;
			public java.awt.Color primaryForeground = java.awt.Color.black;

			public virtual java.awt.Color getItemColor(int i) { return itemColors[i % itemColors.Length]; }
			public virtual java.awt.Color getPrimaryForegroundColor() { return primaryForeground; }
		}
	}
}
