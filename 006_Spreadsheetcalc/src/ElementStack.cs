/*
 * Array-backed last-in-first-out stack of Cell objects that starts with room for 50 and doubles
 * its array when a push finds it full.
 */
namespace Spreadsheet.calc {
		
	using System;
	
	public class ElementStack {
		private const int DefaultCapacity = 50;
		private Cell[] items;
		private int count;
		
		public ElementStack() {
			count = 0;
			items = new Cell[50];
		}

		public virtual void EnsureCapacity(int size) {
			if (items.Length <= size) {
				Cell[] grown = new Cell[items.Length * 2];
				Array.Copy(items, 0, grown, 0, count);
				items = grown;
			}
		}
		
		protected internal Cell GetItem(int index) {
			return items[index];
		}
		
		public int Size() {
			return count;
		}
			
		/// <summary>
		/// Peek and Pop throw InvalidOperationException on an empty stack; Pop leaves the popped
		/// reference in the array.
		/// </summary>
		public virtual Cell Peek() {
			if (count == 0) {
				InvalidOperationException error = new InvalidOperationException();
				throw error;
			}
			return items[count - 1];
		}
			
		public Cell Pop() {
			if (count == 0) {
				InvalidOperationException error = new InvalidOperationException();
				throw error;
			}
			count--;
			return items[count];
		}
			
		public void Push(Cell cell) {
			if (count == items.Length) {
				EnsureCapacity(count);
			}
			items[count] = cell;
			count++;
		}
		
		/// <summary>
		/// Sets the depth directly with no bounds check, so callers must keep it between 0 and the
		/// array length.
		/// </summary>
		public void SetCount(int newCount) {
			count = newCount;
		}
	}
}
