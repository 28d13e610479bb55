/*
 * Draws an area chart in which data points carrying the label "D" get special handling. draw first
 * passes every such point, by set and element index, to setDiscontinuity, then runs the base area
 * drawing, then calls resetValuesFromSaveBuffer to write the y values recorded in saveBuffer back
 * onto their data points and empty the buffer, so each draw starts with an empty buffer.
 */
using com.ms.vjsharp.cor;
using System.ComponentModel;
using java.lang;
using java.util;
using java.awt;

namespace valrinex.kavachart.chart
{
	public partial class DiscontinuousArea : Area
	{
		private Vector saveBuffer;

		public DiscontinuousArea(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot) 
		{
			DiscontinuousArea scorch = this;
			scorch.initFields();
		}
		
		public override void draw(Graphics g)
		{
			DiscontinuousArea scorch = this;

			for (int whichSet =0; whichSet < datasets.Length; whichSet++)
			{
		        if (datasets[whichSet] != null)
		        {
			        Dataset dSet = datasets[whichSet];
			        for (int whichElement = 0;
				        whichElement < dSet.getData().size(); 
				        whichElement++)
			        {
				        if ("D".Equals(dSet.getDataElementAt(whichElement).label))
				        {
					        scorch.setDiscontinuity(whichSet, whichElement);
				        }
			        }
		        }
	        }
			base.draw(g);
	        scorch.resetValuesFromSaveBuffer();
		}
		
		private void resetValuesFromSaveBuffer() 
		{
	        // Reads saveBuffer as consecutive triples: an Integer set index, an Integer element
	        // index and a Double y value. The two inner increments plus the loop's own step
	        // advance one triple per pass, so the buffer length must be a multiple of three.
	        for (int index = 0 ; index < saveBuffer.size(); index++)
	        {
				int whichSet = ((Integer)(saveBuffer.elementAt(index))).intValue();
				index ++;
				int whichElement = ((Integer)(saveBuffer.elementAt(index))).intValue();
				index ++;
		        datasets[whichSet].getDataElementAt(whichElement).y = 
											((java.lang.Double)(saveBuffer.elementAt(index))).doubleValue();
	        }
	        saveBuffer.removeAllElements();
		}
		[JavaFlags(32770)]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		private void initFields()
		{
			saveBuffer = new Vector();
		}
	}
}
