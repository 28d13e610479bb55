/*
 * Reads Gantt rows in which the first field is a label and the remaining fields come in pairs of
 * dates, one pair per dataset. The labels are kept on the reader so that getLabels can return them
 * once the data has been converted.
 */
using valrinex.kavachart.chart;
using valrinex.kavachart.utility;
using com.ms.vjsharp.lang;

namespace valrinex.kavachart.applet {
public class GanttDateReader : DateStreamReader {
    [com.ms.vjsharp.cor.JavaFlags(0x0)]
    public string[] labels;

    public GanttDateReader(valrinex.kavachart.chart.ChartInterface c, valrinex.kavachart.utility.GetParam g)
      : base(c, g) {
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public override void convertDataBlockToChartData(bool firstTime) {
        double[] data;
        double[] y2s;
        double[] times;
        int col;
        int tokenCount;
        int row;
        int stringCount = this.dataBlockStrings.size();
        // Consumes the label field of each row before any dates are read.
        this.labels = new string[stringCount];
        data = new double[stringCount];
        y2s = new double[stringCount];
        times = new double[stringCount];
        for (row = 0; row < stringCount; row++) {
            this.labels[row] = this.getLabelElement(row);
            times[row] = row;
        }
        
        // Counted after the label is consumed, so a row "Task,a,b,c,d" gives 4 tokens and two
        // datasets.
        tokenCount = ((java.util.StringTokenizer) this.dataBlockStrings.elementAt(0)).countTokens();
        // col steps by 2 per pair inside the loop. After the step, col/2 - 1 is the dataset index:
        // col 3 gives 0 and col 5 gives 1.
        for (col = 1; col <= tokenCount; ) {
            for (row = 0; row < stringCount; row++) {
                // Reads two successive fields per row, the first into data and the second into
                // y2s.
                data[row] = this.getTimeElement(row);
                y2s[row] = this.getTimeElement(row);
            }
            
            col += 2;
            if (firstTime) {
                this.getDatasetParameters(col / 2 - 1, null, y2s, data, null);
                this.chart.getDatasets()[col / 2 - 1].replaceLabels(this.labels);
            } else {
                this.chart.getDatasets()[col / 2 - 1].replaceLabels(this.labels);
                this.chart.getDatasets()[col / 2 - 1].replaceYData(data);
                this.chart.getDatasets()[col / 2 - 1].replaceY2Data(y2s);
            }
        }
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual string getLabelElement(int row) {
        java.util.StringTokenizer colValue = (java.util.StringTokenizer) this.dataBlockStrings.elementAt(row);
        string label = colValue.nextToken();
        return label;
    }

    /// <summary>
    /// Labels from the last conversion take priority over those from the base parser.
    /// </summary>
    public override string[] getLabels(string s) {
        if (this.labels != null) {
            return this.labels;
        }
        return base.getLabels(s);
    }
}
}
