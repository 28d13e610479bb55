/*
 * Holds one chart element's screen box, its dataset and datum indices, a percentage and the av
 * flag, with plain getters and setters. One constructor fills the indices and percentage, the
 * other the box and indices. compare orders two sectors by percentage.
 */
namespace valrinex.kavachart.chart
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
    using java.awt;
    using System.ComponentModel;

	public class Sector
	{
		[JavaFlags(0)]
		public int xLoc, yLoc, width, height;
		[JavaFlags(0)]
		public int datasetNumber, datumNumber;
		[JavaFlags(0)]
		public double percentage;
		[JavaFlags(0)]
		public bool av;
		public Sector()
		{
			// initFields runs first in each constructor, so av starts false until a constructor or
			// setIsDataset sets it.
			this.initFields();
		}
		public Sector(int datasetNum, int datumNum, double percent, bool dataset)
		{
			// The box fields stay at 0 with this constructor.
			this.initFields();
			datasetNumber = datasetNum;
			datumNumber = datumNum;
			percentage = percent;
			av = dataset;
		}
		public Sector(int x, int y, int w, int h, int datasetNum, int datumNum, bool dataset)
		{
			// percentage stays at 0 with this constructor.
			this.initFields();
			xLoc = x;
			yLoc = y;
			width = w;
			height = h;
			datasetNumber = datasetNum;
			datumNumber = datumNum;
			av = dataset;
		}
		public static bool compare(valrinex.kavachart.chart.Sector s1, valrinex.kavachart.chart.Sector s2)
		{
			// Returns true only when s1's percentage is strictly greater; for example, 31 against
			// 30 gives true, and 30 against 30 gives false.
			bool retVal = false;
			if (s1.percentage > s2.percentage)
			{
					retVal = true;
			}
			return retVal;
		}
		virtual public int getDatasetNumber()
		{
			return datasetNumber;
		}
		virtual public int getDatumNumber()
		{
			return datumNumber;
		}
		virtual public int getHeight()
		{
			return height;
		}
		virtual public double getPercentage()
		{
			return percentage;
		}
		virtual public int getWidth()
		{
			return width;
		}
		virtual public int getXLoc()
		{
			return xLoc;
		}
		virtual public int getYLoc()
		{
			return yLoc;
		}
		virtual public bool isDataset()
		{
			return av;
		}
		virtual public void  setDatasetNumber(int v)
		{
			datasetNumber = v;
		}
		virtual public void  setDatumNumber(int argDatumNumber)
		{
			datumNumber = argDatumNumber;
		}
		virtual public void  setHeight(int v)
		{
			height = v;
		}
		virtual public void  setIsDataset(bool argIsDataset)
		{
			av = argIsDataset;
		}
		virtual public void  setPercentage(double argPercentage)
		{
			percentage = argPercentage;
		}
		virtual public void  setWidth(int v)
		{
			width = v;
		}
		virtual public void  setXLoc(int v)
		{
			xLoc = v;
		}
		virtual public void  setYLoc(int v)
		{
			yLoc = v;
		}
		[JavaFlags(32770)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private void  initFields()
		{
			av = false;
		}
		[JavaFlags(32772)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			// Returns the base class's field-by-field copy after calling ObjectImpl.clone.
			return base.MemberwiseClone();
		}
		[JavaFlags(32769)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
