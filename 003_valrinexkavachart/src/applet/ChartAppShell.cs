using System;
using valrinex.kavachart.chart;
using valrinex.kavachart.utility;

namespace valrinex.kavachart.applet {
/// <summary>
/// The base of the chart applets. A subclass makes its chart in init and calls getOptions, which
/// reads the shared parameters through a ParameterParser (with this applet as its GetParam), the
/// data named by dataURL, the dwell options and then the subclass's own getMyOptions. paint draws
/// the chart off screen, then drawMyStuff's overlays, and copies the image to the applet. A mouse
/// press on a datum shows its dwell pop-up:
///   dwellUseLabelString, dwellUseXValue, dwellUseYValue - "true" or "false", the parts shown
///   dwellLabelString, dwellXString, dwellYString - templates in which # is replaced by the value
/// </summary>
public abstract class ChartAppShell : java.applet.Applet, GetParam, java.awt.@event.MouseListener {
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public Chart chart;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public ParameterParser parser;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public java.util.Locale userLocale;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public bool gotImages;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public java.awt.MediaTracker imageTracker;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public bool showDataPopup;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public bool dwellLabelVisible;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public bool dwellUseString;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public bool dwellUseXValue;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public bool dwellUseYValue;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string dwellLabelString;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string dwellXString;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string dwellYString;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string dwellTitleString;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string dwellLabelXString;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string dwellLabelYString;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string dwellLabelLabelString;
    /// <summary>Scratch datum that subclasses format through the X and Y dwell strings.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public Datum dwellDat;
    /// <summary>A dataset built by buildCandleDataset and not yet taken by getDataset.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public Dataset pendingDataset;

    public abstract void getMyOptions();

    /// <summary>The chart's locale from the "locale" parameter (see ParameterParser.getLocale).</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual void initLocale() {
        this.userLocale = ParameterParser.getLocale(this.getParameter("locale"));
    }

    public virtual void getOptions() {
        if (this.parser == null) {
            this.parser = new ParameterParser(this.chart, this);
        }
        this.parser.getOptions();
        string option = this.getParameter("dataURL");
        if (option != null) {
            this.readDataURL(option);
        }
        getDwellOptions(this, ref this.dwellUseString, ref this.dwellUseXValue, ref this.dwellUseYValue, ref this.dwellLabelString, ref this.dwellXString, ref this.dwellYString);
        // The display list records what is drawn where, for the dwell pop-up.
        this.chart.getGlobals().useDisplayList = true;
        this.chart.getGlobals().displayList = new DisplayList(this.chart.getGlobals());
        this.getMyOptions();
    }

    /// <summary>The dwell parameters (see above) into the given fields, for an applet or a bean.</summary>
    public static void getDwellOptions(GetParam p, ref bool useString, ref bool useX, ref bool useY, ref string label, ref string x, ref string y) {
        string option = p.getParameter("dwellUseLabelString");
        if (option != null) {
            useString = com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(option, "true");
        }
        option = p.getParameter("dwellUseXValue");
        if (option != null) {
            useX = com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(option, "true");
        }
        option = p.getParameter("dwellUseYValue");
        if (option != null) {
            useY = com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(option, "true");
        }
        option = p.getParameter("dwellLabelString");
        if (option != null) {
            label = option;
        }
        option = p.getParameter("dwellXString");
        if (option != null) {
            x = option;
        }
        option = p.getParameter("dwellYString");
        if (option != null) {
            y = option;
        }
    }

    /// <summary>Reads the data block named by dataURL: one dataset per line.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual void readDataURL(string url) {
        this.parser.getURLDataBlock(url);
    }

    /// <summary>Builds a dataset of CandlestickDatum from x, high, low, open and close arrays and
    /// holds it for getDataset.</summary>
    public virtual void buildCandleDataset(double[] x, double[] high, double[] low, double[] open, double[] close) {
        Globals globals = this.chart.getGlobals();
        Dataset ds = new Dataset();
        ds.setGlobals(globals);
        for (int i = 0; i < x.Length; i++) {
            ds.getData().addElement(new CandlestickDatum(x[i], high[i], low[i], open[i], close[i], globals));
        }
        this.pendingDataset = ds;
    }

    /// <summary>The dataset held by buildCandleDataset, or else the chart's dataset setNumber.</summary>
    public virtual Dataset getDataset(ChartInterface chart, int setNumber) {
        if (this.pendingDataset != null) {
            Dataset ds = this.pendingDataset;
            this.pendingDataset = null;
            return ds;
        }
        return chart.getDatasets()[setNumber];
    }

    /// <summary>Overlays drawn over the chart after each paint; none here.</summary>
    public virtual void drawMyStuff(java.awt.Graphics g) {
    }

    /// <summary>
    /// Renders the chart at the applet's size into an off-screen image, adds the overlays, copies
    /// it to g and draws the dwell pop-up when one is up.
    /// </summary>
    public override void paint(java.awt.Graphics g) {
        if (this.gotImages) {
            try {
                this.imageTracker.waitForID(0);
            } catch (java.lang.InterruptedException) {
                return;
            }
        }
        java.awt.Dimension size = this.getSize();
        java.awt.Image offScreenImage = this.createImage(size.width, size.height);
        if ((size.height != this.chart.getHeight()) || (size.width != this.chart.getWidth())) {
            this.chart.resize(size.width, size.height);
        }
        java.awt.Graphics offScreenGraphics = offScreenImage.getGraphics();
        this.chart.setImage(offScreenImage);
        if (this.chart.getStringRotator() == null) {
            this.chart.setStringRotator(new RotateString(this));
        }
        this.chart.drawGraph(offScreenGraphics);
        this.drawMyStuff(offScreenGraphics);
        g.drawImage(offScreenImage, 0, 0, (java.awt.image.ImageObserver) null);
        if (this.showDataPopup) {
            this.drawDataPopup(g);
            this.dwellLabelVisible = true;
        } else {
            this.dwellLabelVisible = false;
        }
    }

    /// <summary>The dwell pop-up: the dataset name over the enabled parts, in a boxed note at the
    /// top left of the plot.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual void drawDataPopup(java.awt.Graphics g) {
        java.util.Vector lines = new java.util.Vector();
        if (this.dwellTitleString != null) {
            lines.addElement(this.dwellTitleString);
        }
        if (this.dwellUseString && this.dwellLabelLabelString != null) {
            lines.addElement(this.dwellLabelLabelString);
        }
        if (this.dwellUseXValue && this.dwellLabelXString != null) {
            lines.addElement(this.dwellLabelXString);
        }
        if (this.dwellUseYValue && this.dwellLabelYString != null) {
            lines.addElement(this.dwellLabelYString);
        }
        java.awt.FontMetrics fm = g.getFontMetrics();
        int width = 0;
        for (int i = 0; i < lines.size(); i++) {
            width = java.lang.Math.max(width, fm.stringWidth((string) lines.elementAt(i)));
        }
        int height = lines.size() * fm.getHeight();
        g.setColor(java.awt.Color.white);
        g.fillRect(5, 5, width + 8, height + 6);
        g.setColor(java.awt.Color.black);
        g.drawRect(5, 5, width + 8, height + 6);
        for (int i = 0; i < lines.size(); i++) {
            g.drawString((string) lines.elementAt(i), 9, 8 + fm.getAscent() + i * fm.getHeight());
        }
    }

    /// <summary>
    /// Takes the objects found under a mouse press: the last Dataset names the pop-up, a Datum
    /// sets its strings and shows it.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual void displayInfo(java.util.Vector list) {
        bool displayData = false;
        Dataset dwellDataset = null;
        for (int counter = 0; counter < list.size(); counter++) {
            object obj = list.elementAt(counter);
            if (obj is Dataset) {
                this.dwellTitleString = ((Dataset) obj).getName();
                dwellDataset = (Dataset) obj;
            }
            if (obj is Datum) {
                this.dwellLabelXString = this.getDwellLabelXString((Datum) obj, dwellDataset);
                this.dwellLabelYString = this.getDwellLabelYString((Datum) obj, dwellDataset);
                this.dwellLabelLabelString = this.getDwellLabelLabelString((Datum) obj);
                displayData = true;
            }
        }
        if (displayData) {
            this.showDataPopup = true;
            this.repaint();
        }
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual string getDwellLabelXString(Datum dat, Dataset dataset) {
        return this.getDwellLabelXString(dat);
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual string getDwellLabelYString(Datum dat, Dataset dataset) {
        return this.getDwellLabelYString(dat);
    }

    /// <summary>dwellXString with # replaced by the datum's x.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual string getDwellLabelXString(Datum dat) {
        return this.dwellXString.Replace("#", this.formatDwellValue(dat.getX()));
    }

    /// <summary>dwellYString with # replaced by the datum's y.</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual string getDwellLabelYString(Datum dat) {
        return this.dwellYString.Replace("#", this.formatDwellValue(dat.getY()));
    }

    /// <summary>dwellLabelString with # replaced by the datum's label (empty when it has none).</summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual string getDwellLabelLabelString(Datum dat) {
        return this.dwellLabelString.Replace("#", dat.getLabel() == null ? "" : dat.getLabel());
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual string formatDwellValue(double d) {
        return java.text.NumberFormat.getInstance(this.chart.getGlobals().locale).format(d);
    }

    /// <summary>An image named relative to the page (the document base); paint waits for the
    /// images made here.</summary>
    public virtual java.awt.Image makeURLImage(string s) {
        java.awt.Image image = this.getImage(this.getDocumentBase(), s);
        if (this.imageTracker == null) {
            this.imageTracker = new java.awt.MediaTracker(this);
        }
        this.imageTracker.addImage(image, 0);
        this.gotImages = true;
        return image;
    }

    /// <summary>A stream named relative to the page (the document base); null, after a message,
    /// when it can't be opened.</summary>
    public virtual java.io.InputStream openURL(string s) {
        try {
            return new java.net.URL(this.getDocumentBase(), s).openStream();
        } catch (java.io.IOException e) {
            java.lang.System.@out.println("can't open URL " + s + ": " + e.getMessage());
            return null;
        }
    }

    /// <summary>A press on a datum shows its pop-up; a press elsewhere hides it.</summary>
    public virtual void mousePressed(java.awt.@event.MouseEvent e) {
        java.util.Vector list = new java.util.Vector();
        Globals globals = this.chart.getGlobals();
        if (globals.useDisplayList && globals.displayList.contains(new java.awt.Point(e.getX(), e.getY()), list)) {
            this.displayInfo(list);
        } else if (this.showDataPopup) {
            this.showDataPopup = false;
            this.repaint();
        }
    }

    public virtual void mouseClicked(java.awt.@event.MouseEvent e) {
    }

    public virtual void mouseReleased(java.awt.@event.MouseEvent e) {
    }

    public virtual void mouseEntered(java.awt.@event.MouseEvent e) {
    }

    public virtual void mouseExited(java.awt.@event.MouseEvent e) {
    }

    public ChartAppShell() {
        this.dwellUseString = false;
        this.dwellUseXValue = true;
        this.dwellUseYValue = true;
        this.dwellLabelString = "#";
        this.dwellXString = "X: #";
        this.dwellYString = "Y: #";
        this.addMouseListener(this);
    }
}
}
