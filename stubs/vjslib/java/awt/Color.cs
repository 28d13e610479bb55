// Stand-in for the J# class library (vjslib): java.awt.Color, an opaque sRGB colour held as 0xAARRGGBB.
namespace java.awt
{
	public class Color
	{
		public static readonly Color white = new Color(255, 255, 255);
		public static readonly Color lightGray = new Color(192, 192, 192);
		public static readonly Color gray = new Color(128, 128, 128);
		public static readonly Color darkGray = new Color(64, 64, 64);
		public static readonly Color black = new Color(0, 0, 0);
		public static readonly Color red = new Color(255, 0, 0);
		public static readonly Color pink = new Color(255, 175, 175);
		public static readonly Color orange = new Color(255, 200, 0);
		public static readonly Color yellow = new Color(255, 255, 0);
		public static readonly Color green = new Color(0, 255, 0);
		public static readonly Color magenta = new Color(255, 0, 255);
		public static readonly Color cyan = new Color(0, 255, 255);
		public static readonly Color blue = new Color(0, 0, 255);

		private readonly int value;

		/// <summary>Each component is 0-255 (masked to 8 bits); the colour is opaque.</summary>
		public Color(int r, int g, int b)
		{
			value = unchecked((int)0xFF000000) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF);
		}

		/// <summary>Each component is 0.0-1.0, rounded to 0-255.</summary>
		public Color(float r, float g, float b) : this((int)(r * 255 + 0.5f), (int)(g * 255 + 0.5f), (int)(b * 255 + 0.5f))
		{
		}

		/// <summary>Reads rgb as 0xRRGGBB; the top byte is ignored and the colour is opaque.</summary>
		public Color(int rgb)
		{
			value = unchecked((int)0xFF000000) | (rgb & 0xFFFFFF);
		}

		public virtual int getRed() { return (value >> 16) & 0xFF; }
		public virtual int getGreen() { return (value >> 8) & 0xFF; }
		public virtual int getBlue() { return value & 0xFF; }
		public virtual int getRGB() { return value; }

		/// <summary>Java's brighter: each component divided by 0.7, keeping a floor of 3 so black brightens.</summary>
		public virtual Color brighter()
		{
			int r = getRed(), g = getGreen(), b = getBlue();
			int i = (int)(1.0 / (1.0 - 0.7));
			if (r == 0 && g == 0 && b == 0)
				return new Color(i, i, i);
			if (r > 0 && r < i) r = i;
			if (g > 0 && g < i) g = i;
			if (b > 0 && b < i) b = i;
			return new Color(System.Math.Min((int)(r / 0.7), 255), System.Math.Min((int)(g / 0.7), 255), System.Math.Min((int)(b / 0.7), 255));
		}

		public override bool Equals(object obj)
		{
			Color c = obj as Color;
			return c != null && c.value == value;
		}

		public override int GetHashCode() { return value; }

		public override string ToString()
		{
			return "java.awt.Color[r=" + getRed() + ",g=" + getGreen() + ",b=" + getBlue() + "]";
		}

		internal System.Drawing.Color ToDrawing() { return System.Drawing.Color.FromArgb(value); }
	}
}
