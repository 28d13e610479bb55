/*
 * Renders bars by tiling the dataset style's image inside each bar rectangle, and falls back to a
 * plain fill when there is no image. tileHorizontal chooses between a grid of images and a single
 * centred column.
 */
namespace valrinex.kavachart.chart {
    using System.ComponentModel;
    using java.awt;
    using java.awt.image;

    public class Pictogram : Bar {
        /// <summary>
        /// When false, the tile width becomes the bar width, so one image is centred per row.
        /// </summary>
        public bool tileHorizontal;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void cw() {
            this.tileHorizontal = false;
        }

        public Pictogram() {
            this.cw();
        }

        public Pictogram(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot)
            : base(d, xAx, yAx, subplot) {
            this.cw();
        }

        /// <summary>
        /// Image centres start half an image in from ll and step by the image size while below ur.
        /// For example, a 20x30 image in a 100x90 rectangle gives x centres 10 to 90 in steps of 20
        /// and y centres 15, 45 and 75.
        /// </summary>
        public virtual void fillRectWithImage(Graphics g, Gc gc, Point ll, Point ur) {
            Image image = gc.getImage();
            if (image == null) {
                gc.fillRect(g, ll, ur);
                return;
            }
            int width = image.getWidth(null);
            int height = image.getHeight(null);
            if (!this.tileHorizontal) {
                width = ur.x - ll.x;
            }
            Graphics graphics2 = g.create();
            // The clip flips ur.y to a top edge using maxY - ur.y and trims any image overhang. It
            // is applied to a copy of the graphics that is disposed at the end, so the caller's
            // graphics context is left unchanged.
            graphics2.clipRect(ll.x, this.globals.getMaxY() - ur.y, ur.x - ll.x, ur.y - ll.y);
            int num = ll.y + (height / 2);
            int num2 = ll.x + (width / 2);
            Point pt = new Point();
            while (num < ur.y) {
                while (num2 < ur.x) {
                    pt.x = num2;
                    pt.y = num;
                    gc.drawImage(graphics2, pt);
                    num2 += width;
                }
                num2 = ll.x + (width / 2);
                num += height;
            }
            graphics2.dispose();
        }

        public virtual bool getTileHorizontal() {
            return this.tileHorizontal;
        }

        public virtual void setTileHorizontal(bool tileHorizontal) {
            this.tileHorizontal = tileHorizontal;
        }
    }
}
