/*
 * Reads comma-separated rows from a URL stream into chart datasets. Each row's first field is a
 * date, and each later field is a value for the dataset at that position. readStream opens the
 * stream and readDataBlock keeps one tokenizer per line in dataBlockStrings. A convert method then
 * consumes the fields left to right through getTimeElement and getDoubleElement, so every row's
 * time must be read before its values. The format and time zone that getOptions sets decide how
 * dateParse reads dates. A first read builds datasets through getDatasetParameters; later reads
 * replace their data, or append it when reading from an incremental URL.
 */
using System;
using System.ComponentModel;
using valrinex.kavachart.chart;
using valrinex.kavachart.utility;
using com.ms.vjsharp.lang;

namespace valrinex.kavachart.applet {
public class DateStreamReader : valrinex.kavachart.utility.ParameterParser {
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public java.util.StringTokenizer tokenLine;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public java.util.Vector dataBlockStrings;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public java.io.InputStream myInputStream;
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public string incrementalUrl;
    [com.ms.vjsharp.cor.JavaFlags(0x0)]
    public java.text.DateFormat dateFormat;
    [com.ms.vjsharp.cor.JavaFlags(0x0)]
    public long startData;
    [com.ms.vjsharp.cor.JavaFlags(0x0)]
    public long endData;
    [com.ms.vjsharp.cor.JavaFlags(0x0)]
    public java.util.TimeZone timeZone;

    public DateStreamReader(valrinex.kavachart.chart.ChartInterface c, valrinex.kavachart.utility.GetParam g)
      : base(c, g) {
        this.initializeInstance();
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual void convertDataBlockToChartData(bool firstTime) {
        int cols;
        int col;
        int row;
        int tokenCount;
        double[] times;
        double[] data;
        double[] filteredTimes = null;
        double[] filteredData = null;
        int count = 0;
        // cols counts rows, not columns: there is one per kept line.
        cols = this.dataBlockStrings.size();
        times = new double[cols];
        data = new double[cols];
        // Uses time because that must be consistent across all data sets.
        for (row = 0; row < cols; row++) {
            // Consumes the first field of each row, so the field count and value reads below see
            // only the value fields.
            times[row] = this.getTimeElement(row);
        }
        
        // With either bound given, the filtered arrays are sized to the rows with a positive time;
        // for example, times 0, 500 and 900 give a count of 2.
        if ((startData != -1L) || (endData != -1L)) {
            for (row = 0; row < times.Length; row++) {
                if (times[row] > 0) {
                    count++;
                }
            }
            filteredTimes = new double[count];
            filteredData = new double[count];
        }
        
        // countTokens counts only the tokens left after the time. A row "1000,5,7" therefore
        // yields 2 datasets, with 5 going to dataset 0 and 7 to dataset 1. Only row 0 is counted,
        // so every row needs at least that many fields.
        tokenCount = ((java.util.StringTokenizer)this.dataBlockStrings.elementAt(0)).countTokens();
        for (col = 1; col <= tokenCount; col++) {
            for (row = 0; row < cols; row++) {
                data[row] = this.getDoubleElement(row);
            }
            
            // Values are copied in step with their times, so filteredTimes and filteredData stay
            // paired index by index.
            if ((startData != -1L) || (endData != -1L)) {
                int filtered = 0;
                for (int point = 0; point < times.Length; point++) {
                    if (times[point] > 0) {
                        filteredTimes[filtered] = times[point];
                        filteredData[filtered] = data[point];
                        filtered++;
                    }
                }
            }
            
            // The first read creates dataset col-1 from the arrays. Later reads overwrite the x
            // and y data of the dataset already at that index, which must exist.
            if ((startData == -1L) && (endData == -1L)) {
                if (firstTime) {
                    this.getDatasetParameters(col - 1, times, data, null, null);
                } else {
                    this.chart.getDatasets()[col - 1].replaceXData(times);
                    this.chart.getDatasets()[col - 1].replaceYData(data);
                }
            } else if (firstTime) {
                this.getDatasetParameters(col - 1, filteredTimes, filteredData, null, null);
            } else {
                this.chart.getDatasets()[col - 1].replaceXData(filteredTimes);
                this.chart.getDatasets()[col - 1].replaceYData(filteredData);
            }
        }
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual void convertDataBlockToIncrementalData(bool firstTime) {
        int cols;
        int col;
        int row;
        int tokenCount;
        double[] times;
        double[] data;
        cols = this.dataBlockStrings.size();
        times = new double[cols];
        data = new double[cols];
        // Uses time because that must be consistent across all data sets.
        for (row = 0; row < cols; row++) {
            times[row] = this.getTimeElement(row);
        }
        
        // With no rows there is nothing to append and no row 0 to count fields from.
        if (cols == 0) {
            return;
        }
        tokenCount = ((java.util.StringTokenizer)this.dataBlockStrings.elementAt(0)).countTokens();
        for (col = 1; col <= tokenCount; col++) {
            for (row = 0; row < cols; row++) {
                data[row] = this.getDoubleElement(row);
            }
            if (firstTime) {
                this.getDatasetParameters(col - 1, times, data, null, null);
            } else {
                // Later reads keep the existing points and add one Datum per new row, so data
                // accumulates across incremental reads.
                java.util.Vector datasetData = this.chart.getDatasets()[col - 1].getData();
                valrinex.kavachart.chart.Globals globals = this.chart.getGlobals();
                for (int point = 0; point < times.Length; point++) {
                    valrinex.kavachart.chart.Datum datum = new valrinex.kavachart.chart.Datum(times[point], data[point], globals);
                    datasetData.addElement(datum);
                }
            }
        }
    }

    public override void getOptions() {
        string option;
        // The time zone is read first so it can be set on the format created next.
        option = this.getParameter("inputTimeZone");
        if (option != null) {
            this.timeZone = java.util.TimeZone.getTimeZone(option);
        }
        
        option = this.getParameter("inputDateFormat");
        if (option != null) {
            this.dateFormat = java.text.DateFormat.getInstance();
            if (this.timeZone != null) {
                this.dateFormat.setTimeZone(this.timeZone);
            }
            // Only a SimpleDateFormat can take the pattern. Any other format is dropped, which
            // leaves dates parsed as plain numbers.
            if (this.dateFormat is java.text.SimpleDateFormat) {
                ((java.text.SimpleDateFormat)this.dateFormat).applyPattern(option);
            } else {
                this.dateFormat = null;
            }
        }
        
        // The range bounds are parsed after the format is set, so they use the same date pattern
        // as the data.
        option = this.getParameter("startData");
        if (option != null) {
            this.startData = this.dateParse(option);
        }
        
        option = this.getParameter("endData");
        if (option != null) {
            this.endData = this.dateParse(option);
        }
        
        option = this.getParameter("incrementalDataURL");
        if (option != null) {
            this.setIncrementalURL(option);
        }
        
        // The base options are read last, after this reader's date settings are in place.
        base.getOptions();
    }

    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual void readDataBlock() {
        string line = this.getLineFromURL(this.myInputStream);
        while (line != null) {
            // Lines of zero or one character are skipped, so blank lines do not become empty rows.
            if (line.Length > 1) {
                this.dataBlockStrings.addElement(new java.util.StringTokenizer(line, ","));
            }
            line = this.getLineFromURL(this.myInputStream);
        }
    }

    public virtual void readStream(string s) {
        // A call counts as first while no stream has been opened. A failed open leaves
        // myInputStream null, so the next call is still treated as first.
        bool firstTime = this.myInputStream == null;
        // After the first read, an incremental URL replaces the one passed in.
        if ((!firstTime) && (this.incrementalUrl != null)) {
            s = this.incrementalUrl;
        }
        this.myInputStream = this.openURL(s);
        if (this.myInputStream == null) {
            return;
        }
        // A fresh vector is made for each read, so rows from an earlier stream are not
        // reprocessed.
        this.dataBlockStrings = new java.util.Vector();
        this.readDataBlock();
        // This is a reference comparison. Only the same string instance as incrementalUrl takes
        // the append path; an equal string from elsewhere goes through a full conversion.
        if ((object) s == (object) this.incrementalUrl) {
            this.convertDataBlockToIncrementalData(firstTime);
        } else {
            this.convertDataBlockToChartData(firstTime);
        }
        if (!this.closeURL(this.myInputStream)) {
            return;
        }
    }

    public virtual void setIncrementalURL(string s) {
        this.incrementalUrl = s;
    }

    /// <summary>
    /// A date as milliseconds: by inputDateFormat when one is set, otherwise as a number of
    /// milliseconds. Text that is neither throws.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual long dateParse(string s) {
        // Trim removes spaces left around a field by the comma split; for example, " 1000" becomes
        // "1000".
        s = s.Trim();
        if (this.dateFormat == null) {
            return java.lang.Long.parseLong(s);
        }
        return this.dateFormat.parse(s).getTime();
    }

    /// <summary>
    /// The next field of a row as a date in milliseconds.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual double getTimeElement(int row) {
        java.util.StringTokenizer colValue = (java.util.StringTokenizer) this.dataBlockStrings.elementAt(row);
        return (double) this.dateParse(colValue.nextToken());
    }

    /// <summary>
    /// The next field of a row as a number; a field that is not a number is a gap (negative
    /// infinity), as in getVals.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual double getDoubleElement(int row) {
        java.util.StringTokenizer colValue = (java.util.StringTokenizer) this.dataBlockStrings.elementAt(row);
        return this.getVals(colValue.nextToken())[0];
    }

    /// <summary>
    /// Fills the y arrays of dataset m from the next fields of each row: high, low and close for
    /// an HLOC set of a FinComboChart, otherwise one value with y2 and y3 left as gaps. False
    /// once the first row has no fields left.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(0x4)]
    public virtual bool getYElements(int colSize, int m, double[] y, double[] y2, double[] y3) {
        // Only row 0 is checked, so all rows are assumed to share its field count.
        if (colSize == 0 || !((java.util.StringTokenizer) this.dataBlockStrings.elementAt(0)).hasMoreTokens()) {
            return false;
        }
        // Each call consumes one field per row, or three for an HLOC dataset, so m advances in
        // step with the fields read.
        bool hloc = (this.chart is FinComboChart) && ((FinComboChart) this.chart).dataAllocation[m] == FinComboChart.HLOC;
        for (int row = 0; row < colSize; row++) {
            y[row] = this.getDoubleElement(row);
            y2[row] = hloc ? this.getDoubleElement(row) : double.NegativeInfinity;
            y3[row] = hloc ? this.getDoubleElement(row) : double.NegativeInfinity;
        }
        return true;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [com.ms.vjsharp.cor.JavaFlags(0x8002)]
    private void initializeInstance() {
        this.dateFormat = null;
        // -1 marks a range bound as not given.
        this.startData = -1L;
        this.endData = -1L;
    }
}
}
