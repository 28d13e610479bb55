/*
 * Keeps a growable array of CalcValue objects that are handed out in stack order. Acquire returns
 * the slot at the current position and moves the position forward, and Release moves it back.
 * Position and SetPosition let a caller record a mark and later return to it, so later
 * acquisitions reuse the same objects. ItemAt reads any slot directly and grows the array the same
 * way Acquire does.
 */
namespace Spreadsheet.calc
   {
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public class CellPool
      {
		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal CellPool(int capacity)
         {
			position=0;
			// Zero capacity is allowed; Grow then starts the array at one slot.
			if(capacity<=-1)
          {
				throw new java.lang.NegativeArraySizeException();
			}
			items=new CalcValue[capacity];
			for(int index=0;index<capacity;index++)
         {
				items[index]=new CalcValue();
			}
		}

		private void Grow()
         {
			// Doubling leaves the new slots past the old length null, and ItemAt or Acquire fill
			// them only when they are reached.
			CalcValue[] larger=new CalcValue[items.Length==0?1:items.Length*2];
			java.lang.System.arraycopy(items,0,larger,0,items.Length);
			items=larger;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal virtual CalcValue ItemAt(int index)
         {
			// Growth repeats until the index fits: with 4 slots, index 9 grows the array to 8 and
			// then to 16.
			while(index>=items.Length)
         {
				Grow();
			}
			if(items[index]==null)
         {
				items[index]=new CalcValue();
			}
			return items[index];
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal virtual int Position()
         {
			return position;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal virtual CalcValue Acquire()
         {
			if(position>=items.Length)
         {
				Grow();
			}
			if(items[position]==null)
         {
				items[position]=new CalcValue();
			}
			CalcValue item=items[position];
			position=position+1;
			return item;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal virtual void Release(CalcValue value)
         {
			// The argument is not used; only the position moves back by one.
			position=position-1;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal virtual void SetPosition(int newPosition)
         {
			position=newPosition;
		}

		private CalcValue[] items;

		private int position;
	}
}
