/*
 * Draws a 44-by-44 AWT icon: nested filled circles, four six-point blade polygons each with a
 * lighter triangular edge, and a white centre disc whose radius is Shrink. SetShrink changes that
 * radius and requests a repaint. update draws each frame into an offscreen image before copying it
 * to the screen.
 */
using java.awt;
using com.ms.vjsharp.cor;

namespace Spreadsheet.calc
{
    [JavaFlags(32)]
    internal class IconPanel : Panel
    {
        [JavaFlags(0)]
        internal int Shrink = 0;
        /// <summary>
        /// Captured once in the constructor; update offsets the copied frame by its left and top
        /// values.
        /// </summary>
        Insets insets;

        public IconPanel()
        {
            insets = this.getInsets();
            // With no layout manager, the panel's size is set explicitly below.
            this.setLayout(null);
            this.setSize(44, 44);
        }

        public override void paint(Graphics g)
        {
            Graphics graphics = g;
            graphics.setColor(new Color(51, 153, 204));
            g.fillArc(4, 4, 32, 32, 0, 360);
            g.setColor(new Color(51, 102, 153));
            g.fillArc(8, 8, 24, 24, 0, 360);
            g.setColor(new Color(200, 200, 255));
            g.fillArc(16, 16, 8, 8, 0, 360);
            g.setColor(new Color(255, 255, 255));
            g.fillArc(18, 18, 4, 4, 0, 360);
            g.setColor(new Color(51, 102, 153));
            int[] bladeX1 = new int[] { 36, 34, 28, 18, 30, 28 };
            int[] bladeY1 = new int[] { 18, 11, 3, 0, 11, 12 };
            g.fillPolygon(bladeX1, bladeY1, 6);
            g.setColor(new Color(51, 153, 204));
            int[] edgeX1 = new int[] { 34, 28, 31 };
            int[] edgeY1 = new int[] { 16, 6, 15 };
            g.fillPolygon(edgeX1, edgeY1, 3);
            g.setColor(new Color(51, 102, 153));
            int[] bladeX2 = new int[] { 18, 11, 3, 0, 11, 12 };
            int[] bladeY2 = new int[] { 4, 6, 12, 22, 10, 12 };
            g.fillPolygon(bladeX2, bladeY2, 6);
            g.setColor(new Color(51, 153, 204));
            int[] edgeX2 = new int[] { 16, 6, 15 };
            int[] edgeY2 = new int[] { 6, 12, 9 };
            g.fillPolygon(edgeX2, edgeY2, 3);
            g.setColor(new Color(51, 102, 153));
            int[] bladeX3 = new int[] { 4, 6, 12, 22, 10, 12 };
            int[] bladeY3 = new int[] { 22, 29, 37, 40, 29, 28 };
            g.fillPolygon(bladeX3, bladeY3, 6);
            g.setColor(new Color(51, 153, 204));
            int[] edgeX3 = new int[] { 6, 12, 9 };
            int[] edgeY3 = new int[] { 24, 34, 25 };
            g.fillPolygon(edgeX3, edgeY3, 3);
            g.setColor(new Color(51, 102, 153));
            int[] bladeX4 = new int[] { 18, 29, 37, 40, 29, 28 };
            int[] bladeY4 = new int[] { 36, 34, 28, 18, 30, 28 };
            g.fillPolygon(bladeX4, bladeY4, 6);
            g.setColor(new Color(51, 153, 204));
            int[] edgeX4 = new int[] { 24, 34, 25 };
            int[] edgeY4 = new int[] { 34, 28, 31 };
            g.fillPolygon(edgeX4, edgeY4, 3);
            g.setColor(new Color(255, 255, 255));
            // Shrink is the disc radius around (20, 20). For example, Shrink 5 fills the 10-by-10
            // box starting at (15, 15), and Shrink 0 gives a zero-size arc.
            g.fillArc(20 - Shrink, 20 - Shrink, Shrink * 2, Shrink * 2, 0, 360);
        }

        /// <summary>
        /// Sets the centre-disc radius and schedules a repaint, so repeated calls with changing
        /// values animate the disc.
        /// </summary>
        [JavaFlags(20)]
        protected internal void SetShrink(int shrink)
        {
            Shrink = shrink;
            this.repaint();
        }

        /// <summary>
        /// Replaces the inherited update so the background is not cleared first. The whole frame is
        /// painted into a new image of the panel's current size and then drawn in one call.
        /// </summary>
        public override void update(Graphics g)
        {
            Image buffer = this.createImage(this.getSize().width, this.getSize().height);
            Graphics bufferGraphics = buffer.getGraphics();
            this.paint(bufferGraphics);
            g.drawImage(buffer, insets.left, insets.top, this);
        }
  }
}
