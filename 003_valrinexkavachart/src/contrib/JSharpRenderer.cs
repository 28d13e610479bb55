/*
 * Renders a chart into an in-memory .NET bitmap and writes it out as a PNG file. draw creates a
 * bitmap at the chart's width and height and wraps a Graphics for it in a JSharpGraphics. It gives
 * the chart a JSharpRotateString over that same wrapper, then paints the chart and then the
 * overlay. saveChart and dispose use the bitmap and wrapper that draw creates, so they must be
 * called after draw.
 */
namespace valrinex.kavachart.contrib
{
	using com.ms.vjsharp.cor;
	using valrinex.kavachart.chart;
	using valrinex.kavachart.servlet;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	
	/** 
	* Implements Chart Rendering using .Net primitives.
	*/
	public class JSharpRenderer
	{
		[JavaFlags(4096)]
		public JSharpGraphics jsGraphics;
        private System.Drawing.Bitmap m_bmp;
		
		public JSharpRenderer()
		{
			this.InitInstanceFields();
		}

		public virtual void  dispose()
		{
			// The wrapper is disposed before the bitmap it draws on, and both fields are nulled,
			// so another draw is needed before saving again.
			jsGraphics.dispose();
			jsGraphics = null;
            m_bmp.Dispose();
            m_bmp = null;
		}
		
		public virtual void  draw(ChartInterface chart, Bean overlay)
		{
            m_bmp = new Bitmap(chart.getWidth(), chart.getHeight());
            System.Drawing.Graphics ng = System.Drawing.Graphics.FromImage(m_bmp);
            jsGraphics = new JSharpGraphics(ng);
            chart.setStringRotator(new JSharpRotateString(jsGraphics));
			chart.paint(jsGraphics);
			// The overlay is painted after the chart so its marks sit on top of it.
			overlay.drawMyStuff(jsGraphics);
		}

        public virtual void saveChart(String dir, String fileName)
        {
            // The path is joined with a forward slash, and the image is encoded as PNG whatever
            // extension the file name carries.
            m_bmp.Save(dir + "/" + fileName, ImageFormat.Png);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]private void InitInstanceFields()
        {
            jsGraphics = null;
        }

        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4100)]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [JavaFlags(4097)]
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
