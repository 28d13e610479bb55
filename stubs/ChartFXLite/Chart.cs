// Stand-in for SoftwareFX.ChartFX.Lite (Chart, COD), the commercial chart control GraphVB's Form1 uses:
// only what Form1 calls. A plain WinForms control that keeps the values it is given and paints them as one
// line per series, scaled to the values, with the series legends.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SoftwareFX.ChartFX.Lite
{
	/// <summary>What OpenData opens; Form1 opens the values.</summary>
	public enum COD
	{
		Values
	}

	public class Chart : Control
	{
		private double[,] values = new double[0, 0];
		private readonly LegendList serLeg;
		private readonly ValueTable value;
		private double min, max;
		private bool toolBar;

		public Chart()
		{
			serLeg = new LegendList(this);
			value = new ValueTable(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = Color.White;
		}

		/// <summary>Whether the chart's tool bar is shown; kept only, this stand-in has no tool bar.</summary>
		public bool ToolBar
		{
			get { return toolBar; }
			set { toolBar = value; }
		}

		/// <summary>The series legends, by series number.</summary>
		public LegendList SerLeg
		{
			get { return serLeg; }
		}

		/// <summary>The values, by series and point.</summary>
		public ValueTable Value
		{
			get { return value; }
		}

		/// <summary>Starts a new set of values: series by points, all 0.</summary>
		public void OpenData(COD what, int series, int points)
		{
			values = new double[series, points];
			Invalidate();
		}

		/// <summary>Scales the axis to the values held and repaints.</summary>
		public void RecalcScale()
		{
			min = 0;
			max = 0;
			foreach (double v in values)
			{
				min = Math.Min(min, v);
				max = Math.Max(max, v);
			}
			Invalidate();
		}

		private static readonly Color[] SeriesColors = { Color.RoyalBlue, Color.IndianRed, Color.SeaGreen, Color.DarkOrange };

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int series = values.GetLength(0), points = values.GetLength(1);
			Rectangle plot = new Rectangle(40, 10, Width - 50, Height - 30 - 16 * series);
			g.DrawRectangle(Pens.Black, plot);
			if (plot.Width <= 0 || plot.Height <= 0)
				return;
			double span = max - min == 0 ? 1 : max - min;
			g.DrawString(max.ToString("G4"), Font, Brushes.Black, 0, plot.Top);
			g.DrawString(min.ToString("G4"), Font, Brushes.Black, 0, plot.Bottom - Font.Height);
			for (int s = 0; s < series; s++)
			{
				Color color = SeriesColors[s % SeriesColors.Length];
				if (points > 1)
				{
					PointF[] line = new PointF[points];
					for (int p = 0; p < points; p++)
						line[p] = new PointF(plot.Left + plot.Width * p / (float)(points - 1),
							plot.Bottom - (float)((values[s, p] - min) / span * plot.Height));
					using (Pen pen = new Pen(color, 2))
						g.DrawLines(pen, line);
				}
				int y = plot.Bottom + 6 + 16 * s;
				using (Brush brush = new SolidBrush(color))
				{
					g.FillRectangle(brush, plot.Left, y + 3, 20, 6);
					g.DrawString(serLeg[s] ?? "", Font, Brushes.Black, plot.Left + 26, y);
				}
			}
		}

		/// <summary>Chart.SerLeg: a legend text per series.</summary>
		public class LegendList
		{
			private readonly Chart chart;
			private string[] legends = new string[0];

			internal LegendList(Chart chart)
			{
				this.chart = chart;
			}

			public string this[int series]
			{
				get { return series < legends.Length ? legends[series] : null; }
				set
				{
					if (series >= legends.Length)
						Array.Resize(ref legends, series + 1);
					legends[series] = value;
					chart.Invalidate();
				}
			}
		}

		/// <summary>Chart.Value: the value of a point of a series, within what OpenData opened.</summary>
		public class ValueTable
		{
			private readonly Chart chart;

			internal ValueTable(Chart chart)
			{
				this.chart = chart;
			}

			public double this[int series, int point]
			{
				get { return chart.values[series, point]; }
				set { chart.values[series, point] = value; }
			}
		}
	}
}
