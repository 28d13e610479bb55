namespace valrinex.kavachart.applet {
/// <summary>
/// ChartDataReader which reads data from a Text file or HTML in a very specific format, and
/// configures a Dataset in the chart given to it upon creation.
/// </summary>
public class FinComboDateReader : DateStreamReader {
    /// <summary>
    /// The constructor of a FinComboDateReader.
    /// </summary>
    /// <param name="c">The chart which is to be configured at the successful
    /// completion of this reader's task.</param>
    public FinComboDateReader(valrinex.kavachart.chart.ChartInterface c, valrinex.kavachart.utility.GetParam g)
        : base(c, g) {
    }
    /// <summary>
    /// The method which actually configes the chart associated with this object
    /// as specified in the comments of this class.
    /// </summary>
    /// <returns>void</returns>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public override void convertDataBlockToChartData(bool tf) {
        // The flag is ignored. Every call builds datasets through getDatasetParameters rather than
        // replacing existing data.
        int m, n;
        int colSize = this.dataBlockStrings.size();

        double[] x = new double[colSize];
        double[] y = new double[colSize];
        double[] y2 = new double[colSize];
        double[] y3 = new double[colSize];
        for (n = 0; n < colSize; n++) {
            x[n] = this.getTimeElement(n);
        }
        
        // Each pass makes one dataset, indexed by m, until getYElements returns false. The same y
        // arrays are refilled on every pass.
        for (m = 0; this.getYElements(colSize, m, y, y2, y3); m++) {
            this.getDatasetParameters(m, x, y, y2, y3);
        }
    }

    /// <summary>
    /// This always converts as a first read and never switches to the incremental URL.
    /// </summary>
    public virtual void getMyDatasets(string s) {
        this.myInputStream = this.openURL(s);
        if (this.myInputStream == null) {
            return;
        }
        this.dataBlockStrings = new java.util.Vector();
        this.readDataBlock();
        this.convertDataBlockToChartData(true);
        if (!this.closeURL(this.myInputStream)) {
            return;
        }
    }

    /// <summary>
    /// Reads each line from the text file or HTML giving the chart's data set, and
    /// and parses the line of data using ","s as delimiters.
    /// </summary>
    /// <overwrites>valrinex.kavachart.utility.ParameterParser.readDataBlock</overwrites>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public override void readDataBlock() {
        // Same rule as the base reader: lines under two characters are skipped, and empty fields
        // vanish.
        string line = this.getLineFromURL(this.myInputStream);
        while (line != null) {
            if (line.Length > 1) {
                this.dataBlockStrings.addElement(new java.util.StringTokenizer(line, ","));
            }
            line = this.getLineFromURL(this.myInputStream);
        }
    }

}
}
