namespace valrinex.kavachart.contrib
{
	using com.ms.vjsharp.cor;
	using valrinex.kavachart.applet;
	using valrinex.kavachart.chart;
	using java.awt;
	using java.awt.@event;
	using java.awt.image;
	using java.lang;
	using System.ComponentModel;

    /**
    * A subclass of {@link ChartAppShell ChartAppShell} whose visible x axis range is chosen with a scrollbar.
    * Each scrollbar position moves the axis start by <code>scrollIncrement</code> from <code>baseStartingValue</code>.
    */
	[JavaInterfaces("1;java/awt/event/AdjustmentListener;")]
	public class scrollingArea : valrinex.kavachart.applet.areaApp, java.awt.@event.AdjustmentListener
	{
        /// <summary>
        /// Defaults to 10; paint does not read it.
        /// </summary>
        [JavaFlags(4)] public int scrollWindows;
        [JavaFlags(4)] public double scrollIncrement;
        [JavaFlags(4)] public double baseStartingValue;
        [JavaFlags(4)] public Scrollbar myScrollbar;
        [JavaFlags(4)] public Dimension offScreenSize;
        [JavaFlags(4)] public Image offScreenImage;
        [JavaFlags(4)] public Graphics offScreenGraphics;

        /**
         * Builds the area chart, then the horizontal scrollbar along the bottom with one position
         * per window, registered so that each adjustment repaints. PARAMs: scrollWindows (the
         * number of positions), scrollIncrement (the x width of a window; by default the first
         * dataset's x range over scrollWindows) and scrollStart (the x of the first window; by
         * default the first dataset's smallest x).
         */
        public override void init()
        {
            base.init();
            string option = getParameter("scrollWindows");
            if (option != null)
            {
                scrollWindows = Integer.parseInt(option);
            }
            Dataset first = this.chart.getDatasets()[0];
            option = getParameter("scrollStart");
            baseStartingValue = (option != null) ? java.lang.Double.valueOf(option).doubleValue() : first.minX();
            option = getParameter("scrollIncrement");
            scrollIncrement = (option != null) ? java.lang.Double.valueOf(option).doubleValue() : (first.maxX() - first.minX()) / scrollWindows;
            this.chart.getXAxis().setAutoScale(false);
            myScrollbar = new Scrollbar(Scrollbar.HORIZONTAL, 0, 1, 0, scrollWindows);
            myScrollbar.setBounds(0, getSize().height - 16, getSize().width, 16);
            myScrollbar.addAdjustmentListener(this);
            add(myScrollbar);
        }

        /**
         * Every time the user adjusts the scrollbar, re-paint.
         */
        public override void  adjustmentValueChanged(AdjustmentEvent e)
        {
            repaint();
        }

        /// <summary>
        /// Sets the visible x range from the scrollbar, then renders the chart off screen and
        /// copies it to the screen in one step.
        /// </summary>
        public override void  paint(Graphics g)
        {
            if (gotImages)
            {
                try
                {
                    // When images are in use, painting waits for them; an interrupt ends this
                    // paint without drawing.
                    this.imageTracker.waitForID(0);
                }
                catch (InterruptedException)
                {
                    return;
                }
            }

            if (showDataPopup)
            {
                // While the popup is up, the last rendered image is reused, so scrolling does not
                // redraw until it closes.
                g.drawImage(this.chart.getImage(), 0, 0, this);
                this.drawDataPopup(g);
                dwellLabelVisible = true;
            }
            else
            {
                dwellLabelVisible = false;
                int index = myScrollbar.getValue();
                // Each window is scrollIncrement wide; for example base 0, increment 5, position 3
                // shows 15 to 20.
                double start = baseStartingValue + (index * scrollIncrement);
                this.chart.getXAxis().setAxisStart(start);
                this.chart.getXAxis().setAxisEnd(start + scrollIncrement);
                // A new off-screen image is made on every paint, so a resized window is picked up
                // right away.
                offScreenImage = createImage(getSize().width, getSize().height);
                offScreenSize = getSize();
                if ((offScreenSize.height != this.chart.getHeight()) || (offScreenSize.width != this.chart.getWidth()))
                {
                    this.chart.resize(offScreenSize.width, offScreenSize.height);
                }
                offScreenGraphics = offScreenImage.getGraphics();
                this.chart.setImage(offScreenImage);
                // A default rotator is set only when none is present, so one set by the caller is
                // kept.
                if (this.chart.getStringRotator() == null)
                {
                    this.chart.setStringRotator(new RotateString(this));
                }

                if (offScreenGraphics != null)
                {
                    this.chart.drawGraph(offScreenGraphics);
                }
                else
                {
                    java.lang.System.@out.println("null graphics in app shell");
                }

                this.drawMyStuff(offScreenGraphics);
                g.drawImage(offScreenImage, 0, 0, (ImageObserver)null);

                // showDataPopup is false in this branch, so this always takes the else path unless
                // drawing changes the flag.
                if (showDataPopup)
                {
                    this.drawDataPopup(g);
                    dwellLabelVisible = true;
                }
                else
                {
                    dwellLabelVisible = false;
                }
            }
            return;

        }

        public scrollingArea()
        {
            this.InitInstanceFields();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]private void InitInstanceFields()
        {
            scrollWindows = 10;
        }
    }
}
