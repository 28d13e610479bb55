namespace valrinex.kavachart.parts
{
	using System;
	
	using Datum = valrinex.kavachart.chart.Datum;
	using Globals = valrinex.kavachart.chart.Globals;
	
	/// <summary> Class defines a LeafDatum which is a 'Datum'
	/// that is used for a leaf (ie. LeafPlot), the LeafDatum
	/// has an addValue method which is used to add a data value
	/// (which normally represents a leaf) and this data value
	/// must be a Double.
	/// <br>
	/// Listed below are methods which you can use from a Datum:<br>
	/// addValue 
	/// </br>
	/// 
	/// </summary>
	public class LeafDatum:Datum
	{
		public java.util.Vector values;
		
		/// <summary> Constructor for a LeafDatum using HiLo Type data,<br><br><br> 
		/// <b>Example Usage:<br></b>
		/// LeafDatum myLD = new LeafDatum(2.0,17.1,12.3,13.1,myGlobals);
		/// </br></br></br></br></br></br> 
		/// </summary>
		/// <param name="dataX">this represents a specific X data value, ie. lets say this 
		/// Datum is on the 20th day of the month, therefore dataX would = 20
		/// </param>
		/// <param name="hi">a Hi value
		/// </param>
		/// <param name="lo">a Lo value
		/// </param>
		/// <param name="close">a Close value</param>
		/// <param name="g">this must be a reference to the main KavaChart Globals Class
		/// </param>
		public LeafDatum(double dataX, double hi, double lo, double close, Globals g):base(dataX, hi, lo, close, g)
		{
			// Each constructor passes its arguments unchanged to the matching Datum constructor
			// and then creates the leaf list, so every LeafDatum starts with zero leaves whichever
			// value combination built it.
			InitClassMembers();
		}
		
		/// <summary> Constructor for a LeafDatum using 3D Data,<br><br>
		/// Note that the main difference between this constructor and the basic
		/// Datum Class is that the double dataZ is implemented for 3D Data Plotting
		/// as is the element value which represents the set element that this DataX,
		/// dataY and dataZ belong to.<br><br>
		/// <b>Example Usage:<br></b>
		/// LeafDatum myLD = new LeafDatum(2.0,17.1,1.0,5,myGlobals);
		/// </br></br></br></br></br></br>
		/// </summary>
		/// <param name="dataX">this represents a specific X data value
		/// </param>
		/// <param name="dataY">this represents a specific Y data value
		/// </param>
		/// <param name="dataZ">this represents a specific Z data value
		/// </param>
		/// <param name="element">this represents the set number that this Datum is a part of
		/// </param>
		/// <param name="g">this must be a reference to the main KavaChart Globals Class
		/// </param>
		public LeafDatum(double dataX, double dataY, double dataZ, int element, Globals g):base(dataX, dataY, dataZ, element, g)
		{
			// As above, the leaf list is created only after the 3D base values are set, and it
			// starts empty.
			InitClassMembers();
		}
		
		/// <summary> Constructor for a LeafDatum using 3D Data,<br><br>
		/// Note that the main difference between this constructor and the basic
		/// Datum Class is that the double dataZ is implemented for 3D Data Plotting
		/// as is the element value which represents the set element that this DataX,
		/// dataY and dataZ belong to.<br><br>
		/// <b>Example Usage:<br></b>
		/// LeafDatum myLD = new LeafDatum(2.0,17.1,1.0,"Hi There",5,myGlobals);
		/// </br></br></br></br></br></br>
		/// </summary>
		/// <param name="dataX">this represents a specific X data value
		/// </param>
		/// <param name="dataY">this represents a specific Y data value
		/// </param>
		/// <param name="dataZ">this represents a specific Z data value
		/// </param>
		/// <param name="str">this is used if you wish to set a specific string to 
		/// a specific Datum
		/// </param>
		/// <param name="element">this represents the set number that this Datum is a part of
		/// </param>
		/// <param name="g">this must be a reference to the main KavaChart Globals Class
		/// </param>
		public LeafDatum(double dataX, double dataY, double dataZ, System.String str, int element, Globals g):base(dataX, dataY, dataZ, str, element, g)
		{
			// The base constructor stores the string and set number first; the leaf list is
			// created afterwards and starts empty.
			InitClassMembers();
		}
		
		/// <summary> Constructor for a LeafDatum, the setNumber is used to indicate
		/// which set this Datum belongs to.
		/// <br><br>
		/// <b>Example Usage:<br></b>
		/// LeafDatum myLD = new LeafDatum(2.0,17.1,1,myGlobals);
		/// </br></br></br></br></br></br>
		/// </summary>
		/// <param name="dataX">this represents a specific X data value
		/// </param>
		/// <param name="dataY">this represents a specific Y data value
		/// </param>
		/// <param name="setNumber">this represents the set number that this Datum is a part of
		/// </param>
		/// <param name="g">this must be a reference to the main KavaChart Globals Class
		/// </param>
		public LeafDatum(double dataX, double dataY, int setNumber, Globals g):base(dataX, dataY, setNumber, g)
		{
			// The set number is passed to the base constructor; the leaf list still starts empty.
			InitClassMembers();
		}
		
		/// <summary> Constructor for a LeafDatum, the str variable is used
		/// to set a specific string to this Datum.
		/// <br><br>
		/// <b>Example Usage:<br></b>
		/// LeafDatum myLD = new LeafDatum(2.0,17.1,"Hi There",1,myGlobals);
		/// </br></br></br></br></br></br>
		/// </summary>
		/// <param name="dataX">this represents a specific X data value
		/// </param>
		/// <param name="dataY">this represents a specific Y data value
		/// </param>
		/// <param name="str">this is used if you wish to set a specific string to 
		/// a specific Datum
		/// </param>
		/// <param name="element">this represents the set number that this Datum is a part of
		/// </param>
		/// <param name="g">this must be a reference to the main KavaChart Globals Class
		/// </param>
		public LeafDatum(double dataX, double dataY, System.String str, int element, Globals g):base(dataX, dataY, str, element, g)
		{
			// The string and set number are passed through to the base; the leaf list is created
			// after the base call and starts empty.
			InitClassMembers();
		}
		
		/// <summary> Constructor for a LeafDatum with a specific string, which
		/// can also be individualized.
		/// <br><br>
		/// <b>Example Usage:<br></b>
		/// LeafDatum myLD = new LeafDatum(2.0,17.1,"Hi There",true,myGlobals);
		/// </br></br></br></br></br></br>
		/// </summary>
		/// <param name="dataX">this represents a specific X data value
		/// </param>
		/// <param name="dataY">this represents a specific Y data value
		/// </param>
		/// <param name="str">this is used if you wish to set a specific string to 
		/// a specific Datum
		/// </param>
		/// <param name="individual">if this is true, then this Datum will be 
		/// individualized
		/// </param>
		/// <param name="g">this must be a reference to the main KavaChart Globals Class
		/// </param>
		public LeafDatum(double dataX, double dataY, System.String str, bool individual, Globals g):base(dataX, dataY, str, individual, g)
		{
			// The individual flag is passed to the base constructor; the leaf list is created
			// afterwards and starts empty.
			InitClassMembers();
		}
		
		/// <summary> Constructor for a LeafDatum, this is the basic constructor used if only
		/// an X and Y datum is required.
		/// <br><br>
		/// <b>Example Usage:<br></b>
		/// LeafDatum myLD = new LeafDatum(2.0,17.1,myGlobals);
		/// </br></br></br></br></br></br>
		/// </summary>
		/// <param name="dataX">this represents a specific X data value
		/// </param>
		/// <param name="dataY">this represents a specific Y data value
		/// </param>
		/// <param name="g">this must be a reference to the main KavaChart Globals Class
		/// </param>
		public LeafDatum(double dataX, double dataY, Globals g):base(dataX, dataY, g)
		{
			// This is the plain X and Y form; the Y given here is also what getStemSize returns.
			InitClassMembers();
		}
		
		/// <summary> Constructor for a LeafDatum which can be individualized.
		/// <br><br>
		/// <b>Example Usage:<br></b>
		/// LeafDatum myLD = new LeafDatum(2.0,17.1,true,myGlobals);
		/// </br></br></br></br></br></br>
		/// </summary>
		/// <param name="dataX">this represents a specific X data value
		/// </param>
		/// <param name="dataY">this represents a specific Y data value
		/// </param>
		/// <param name="individual">if this is true, then this Datum will be 
		/// individualized
		/// </param>
		/// <param name="g">this must be a reference to the main KavaChart Globals Class
		/// </param>
		public LeafDatum(double dataX, double dataY, bool individual, Globals g):base(dataX, dataY, individual, g)
		{
			// The individual flag is passed to the base constructor, and the leaf list starts
			// empty.
			InitClassMembers();
		}
		
		/// <summary> Constructor for a LeafDatum, which has a Y value, a string, and an element value
		/// which represents the set which this Y Datum belongs to.
		/// <br><br>
		/// <b>Example Usage:<br></b>
		/// LeafDatum myLD = new LeafDatum(17.1,"Hi There",0,myGlobals);
		/// </br></br></br></br></br></br>
		/// </summary>
		/// <param name="dataY">this represents a specific Y data value
		/// </param>
		/// <param name="str">this is used if you wish to set a specific string to 
		/// a specific Datum
		/// </param>
		/// <param name="element">this represents the set number that this Datum is a part of
		/// </param>
		/// <param name="g">this must be a reference to the main KavaChart Globals Class
		/// </param>
		public LeafDatum(double dataY, System.String str, int element, Globals g):base(dataY, str, element, g)
		{
			// No X value is given here, so whatever X the base constructor assigns is what this
			// point uses; the Y given here is the stem size.
			InitClassMembers();
		}
		
		
		/// <summary> adds a data value to the values Vector 
		/// <br><br> 
		/// <b>Example Usage:<br></b>
		/// java.lang.Double myDV = new java.lang.Double(23.1);
		/// myLD.addValue(myDV);
		/// </br></br></br></br></br></br>
		/// </summary>
		/// <param name="d">this should represent the actual Data value.
		/// </param>
		public override void  addValue(java.lang.Double d)
		{
			// Leaves go into the list in call order with no sorting, duplicate check or null
			// check, so two equal values give two leaves and any order a chart needs must come
			// from whoever reads the list.
			values.addElement(d);
		}

		/// <summary>
		/// The stem size of a leaf point is its Y value, so for a point built with dataY 17.1 the
		/// stem size is 17.1; the leaf values added through addValue play no part in it.
		/// </summary>
		public override double getStemSize()
		{
			// A point built only from dataX and dataY gets a stem size equal to that Y, so
			// changing Y after construction changes the stem size as well.
			return this.getY();
		}

		/// <summary>
		/// This attribute hides the helper from the editor's member lists; the method is still
		/// called by every constructor above.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[com.ms.vjsharp.cor.JavaFlags(32770)]
		private void InitClassMembers()
		{
			// A fresh empty Vector for each instance, so leaves added to one LeafDatum are never
			// seen by another; it runs only after the base constructor has finished, which means
			// any leaves stored in values during that base call are replaced here.
			values = new java.util.Vector();
		}
	}
}
