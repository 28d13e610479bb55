/*
 * Four small types: an enumerator over a chained hash table of HashEntry3 buckets, a thread
 * subclass that carries a Cell, a lock object and an EvalResult, a growable array of FormulaValue
 * operands, and a record of function metadata.
 */
using System;
namespace Spreadsheet.calc
{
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
			// Scanning starts past the last bucket and moves toward index 0.
			this.index = table.Length;
		}

		public bool hasMoreElements()
		{
			// Leaves current on the entry it finds, so the next nextElement returns that entry
			// without scanning again.
			if (current != null)
				return true;
			while (index-- > 0)
				if ((current = table[index]) != null)
					return true;
			return false;
		}
		
		public System.Object nextElement()
		{
			// Finds the next bucket itself when hasMoreElements was not called first. Within a
			// bucket it follows the next chain before moving to a lower index.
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
				
				// Keys are returned boxed as java.lang.Integer, values as stored.
				if (returnKeys)
					return new java.lang.Integer(e.key);
				else
					return e.value;
			}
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

		protected internal virtual EvalResult GetResult()
		{
			return result;
		}
	}
	
	public class OperandList
	{
		private FormulaValue[] entries;
		private int count;
		
		public OperandList()
		{
			// Starts with 100 slots and doubles when full, so the 101st Add grows the array to
			// 200.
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
				
				int nmoved = count - position - 1;
				
				if (nmoved > 0)
				{
					Array.Copy(entries, position + 1, entries, position, nmoved);
				}
				
				count--;
				entries[count] = null;
			}
		}
		
		public int Size()
		{
			return count;
		}
	}
	
	
	public class FunctionHandle
	{
		internal bool isVolatile;
		internal System.String name;
		internal System.String category;
		internal System.String description;
		internal int minArgs;
		internal int maxArgs;
		
		/// <summary>
		/// Stores the name, category, description, argument count limits and volatility flag as
		/// given, without checking them.
		/// </summary>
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
