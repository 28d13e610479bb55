/*
 * Draws a string turned by an angle into an image, and measures the rectangle that such turned
 * text covers, with a settable colour and font.
 */
using System;
namespace valrinex.kavachart.chart
{
	/// <summary> Draws text at an angle (RotateString).</summary>
	public interface IRotateString
	{
		void drawString(System.String str, int x, int y, int angle, java.awt.Image img);
		java.awt.Rectangle getExtent(System.String str, int x, int y, int angle, java.awt.FontMetrics fm);
		void setColor(java.awt.Color color);
		void setFont(java.awt.Font font);
	}
}
