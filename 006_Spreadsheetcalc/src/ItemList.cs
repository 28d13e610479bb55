/*
 * Append-only list of CalcValue held in an array that starts at 100 slots and doubles when full.
 * Get indexes the array directly, so an index at or past the count but within the capacity returns
 * null.
 */
namespace Spreadsheet.calc
{
	using System;
	
	public class ItemList
	{
		private CalcValue[] items;
		private int count;
		public ItemList()
		{
			this.items = new CalcValue[100];
		}
		
		public void Add(CalcValue element)
		{
			if (this.count >= this.items.Length)
			{
				CalcValue[] tmp = new CalcValue[this.items.Length * 2];
				System.Array.Copy(this.items, 0, tmp, 0, this.count);
				this.items = tmp;
			}
			this.items[this.count++] = element;
		}
		
		public int GetCount()
		{
			return this.count;
		}
		
		public CalcValue Get(int index)
		{
			return this.items[index];
		}
	}
}
