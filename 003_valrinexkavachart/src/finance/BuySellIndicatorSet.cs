/*
 * Draws buy and sell markers on a chart, one for each Datum in data. draw maps each datum to a
 * pixel point through a DataTransform built for the chart. The sign of Y2 picks the marker: above
 * zero gives buy, while zero or below gives sell. Each marker is a black five-sided tag with its
 * tip on the point and a white letter inside.
 */
namespace valrinex.kavachart.finance
{
	using com.ms.vjsharp.cor;
	using valrinex.kavachart.chart;
	using java.awt;
	using java.util;
	using System.ComponentModel;
	
	public class BuySellIndicatorSet
	{
		/// <summary>
		/// Must hold only Datum objects, since draw casts each element.
		/// </summary>
		[JavaFlags(4)]
		public Vector data;

		public BuySellIndicatorSet()
		{
			this.InitInstanceFields();
		}

		public virtual void  draw(Chart c, Graphics g)
		{
			DataTransform d = new DataTransform(c);
			for (int i = 0; i < data.size(); i++)
			{
				Datum datum = (Datum)data.elementAt(i);
				if (datum.getY2() > 0)
				{
					drawBuyIndicator(g, d.datumToPoint(datum));
				}
				else
				{
					drawSellIndicator(g, d.datumToPoint(datum));
				}
			}
		}
		
		/// <summary>
		/// The tag points up, with its tip at p and its body 4 to 14 pixels below it and 10 wide; p
		/// (100, 50) gives corners (105, 54), (105, 64), (95, 64) and (95, 54).
		/// </summary>
		public virtual void  drawBuyIndicator(Graphics g, Point p)
		{
			g.setColor(Color.black);
			int[] xpoints = new int[5];
			int[] ypoints = new int[5];
			xpoints[0] = p.x;
			ypoints[0] = p.y;
			xpoints[1] = p.x + 5;
			ypoints[1] = p.y + 4;
			xpoints[2] = p.x + 5;
			ypoints[2] = p.y + 14;
			xpoints[3] = p.x - 5;
			ypoints[3] = p.y + 14;
			xpoints[4] = p.x - 5;
			ypoints[4] = p.y + 4;
			g.fillPolygon(xpoints, ypoints, 5);
			g.setColor(Color.white);
			g.drawString("B", p.x - 4, p.y + 13);
		}
		
		/// <summary>
		/// The mirror image of the buy tag, hanging above the point with its tip at p.
		/// </summary>
		public virtual void  drawSellIndicator(Graphics g, Point p)
		{
			g.setColor(Color.black);
			int[] xpoints = new int[5];
			int[] ypoints = new int[5];
			xpoints[0] = p.x;
			ypoints[0] = p.y;
			xpoints[1] = p.x + 5;
			ypoints[1] = p.y - 4;
			xpoints[2] = p.x + 5;
			ypoints[2] = p.y - 14;
			xpoints[3] = p.x - 5;
			ypoints[3] = p.y - 14;
			xpoints[4] = p.x - 5;
			ypoints[4] = p.y - 4;
			g.fillPolygon(xpoints, ypoints, 5);
			g.setColor(Color.white);
			g.drawString("S", p.x - 4, p.y - 3);
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]private void InitInstanceFields()
		{
			data = new Vector();
		}
		
		[JavaFlags(4100)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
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
