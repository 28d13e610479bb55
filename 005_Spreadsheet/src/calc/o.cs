using System;
namespace Spreadsheet.calc
{
	/// <summary>
	/// Walks the buckets from the last index to the first, following each chain through next.
	/// Yields the keys, boxed as Integer, or the values.
	/// </summary>
	internal class HashtableEnumerator2:java.util.Enumeration
	{
		internal bool returnKeys;
		internal int index;
		internal HashEntry3[] table;
		internal HashEntry3 current;
		
		internal HashtableEnumerator2(HashEntry3[] table, bool returnKeys)
		{
			this.table = table;
			this.returnKeys = returnKeys;
			// The index starts past the end and is decremented before each use.
			this.index = table.Length;
		}

		public bool hasMoreElements()
		{
			// Leaves current on the next non-empty bucket. nextElement also works without a prior
			// call.
			if (current != null)
				return true;
			while (index-- > 0)
				if ((current = table[index]) != null)
					return true;
			return false;
		}
		
		public System.Object nextElement()
		{
			if (current == null)
				do 
				{
					if (index-- <= 0)
						break;
				}
				while ((current = table[index]) == null);
			
			if (current != null)
			{
				HashEntry3 e = current;
				current = e.next;
				
				if (returnKeys)
					return new java.lang.Integer(e.key);
				else
					return e.value;
			}
			// Reached only after every bucket has been passed.
			throw new java.util.NoSuchElementException("IntHashtableEnumerator");
		}
	}
	
	internal class CalcThread:java.lang.Thread
	{
		internal System.Object lockObject;
		internal Cell workbook;
		internal EvalResult result;
		internal CalcThread(Cell w)
		{
			lockObject = new System.Object();
			workbook = w;
		}

		/// <summary>
		/// Null unless result has been assigned.
		/// </summary>
		protected internal virtual EvalResult GetResult()
		{
			return result;
		}
	}
	
	/// <summary>
	/// Starts with 100 slots and doubles when full.
	/// </summary>
	public class OperandList
	{
		private FormulaValue[] entries;
		private int count;
		
		public OperandList()
		{
			entries = new FormulaValue[100];
		}
		
		public void  Add(FormulaValue aDependentEntry)
		{
			if (count >= entries.Length)
			{
				FormulaValue[] bigger = new FormulaValue[2 * entries.Length];
				Array.Copy(entries, 0, bigger, 0, count);
				entries = bigger;
			}
			entries[count++] = aDependentEntry;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void RemoveAt(int position)
		{
			if (position >= count)
				throw new java.lang.ArrayIndexOutOfBoundsException(position + " >= " + count);
			else if (position < 0)
				throw new java.lang.ArrayIndexOutOfBoundsException(position);
			else
			{
				
				// With count 5 and position 1, three entries shift down one slot.
				int nmoved = count - position - 1;
				
				if (nmoved > 0)
				{
					Array.Copy(entries, position + 1, entries, position, nmoved);
				}
				
				count--;
				// Clears the freed slot so the list no longer references the removed entry.
				entries[count] = null;
			}
		}
		
		public int Size()
		{
			return count;
		}
	}
	
	
	/// <summary>
	/// Console timings in milliseconds, taken from DateTime.Now ticks.
	/// </summary>
	public class BenchmarkRunner
	{
		public BenchmarkRunner()
		{
		}

		private static void  main_time(CalcEngine args)
		{
			System.String res = "";
			
			long tAll1 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
			long t2 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
			
			// Sheet numbers run from 1 to getSheetCount.
			for (int i = 1; i <= args.getSheetCount(); i++)
			{
				args.setActiveSheet(i);
				
				long tmp = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
				
				for (int j = 0; j < 10; j++)
				{
					// Each sheet writes 1..10 into cell (5, 3) and reads the text at (4, 3).
					args.setNumber(5, 3, (double) (1 + j));
					
					System.String s = args.getText(4, 3);
					System.Console.Out.WriteLine("result " + j + " : " + s);
				}
				
				long maxt = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond - tmp;
				System.Console.Out.WriteLine("Sheet: " + i + ": " + args.getSheetName(i) + ", Time: prilatro: " + maxt + " ms");
				
				// res collects tab-separated per-sheet times, with the total appended last.
				res = res + maxt + "\t";
			}
			
			// The total includes this collection.
			System.GC.Collect();
			long tAll2 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond - tAll1;
			System.Console.Out.WriteLine("* TOTAL CALC TIME: " + tAll2 + " ms *");
			
			res = res + tAll2;
			
			System.Console.Out.WriteLine("XLResults: " + res);
		}
		
		private static void  main_pp(CalcEngine args)
		{
			System.GC.Collect();
			
			long t1 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
			
			int j = 2;
			args.setActiveSheet(j);
			
			System.Console.Out.WriteLine("Sheet: " + args.getSheetName(j));
			
			long ppTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;

			// The first read is timed apart from the five that follow. The GC between reads falls
			// outside each t3 window but inside the total.
			args.setNumber(5, 3, ((double) 1));
			System.String s = args.getText(3, 3);
			long t3 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond - ppTime;

			System.Console.Out.WriteLine("pp: " + t3 + " ms");
			for (int i = 0; i < 5; i++)
			{
				args.setNumber(5, 3, ((double) 3 + i));
				ppTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
				s = args.getText(4, 3);
				t3 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond - ppTime;
				
				System.Console.Out.WriteLine("result: " + s);
				System.Console.Out.WriteLine("t3: " + t3 + " ms");
				
				System.GC.Collect();
			}
			
			long t2 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond - t1;
			
			System.Console.Out.WriteLine("* TOTAL CALC TIME: " + t2 + " ms *");
		}
	}
	
	/// <summary>
	/// Describes a callable function: its name, category, text, allowed argument count range and
	/// volatile flag.
	/// </summary>
	public class FunctionHandle
	{
		internal bool isVolatile;
		internal System.String name;
		internal System.String category;
		internal System.String description;
		internal int minArgs;
		internal int maxArgs;
		
		public FunctionHandle(System.String name, System.String category, System.String description, int minArgs, int maxArgs, bool isVolatile)
		{
			this.name = name;
			this.category = category;
			this.description = description;
			this.minArgs = minArgs;
			this.maxArgs = maxArgs;
			this.isVolatile = isVolatile;
		}
    }
}
