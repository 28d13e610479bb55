/*
 * Walks a chained bucket table from the last bucket down to the first. It follows each bucket's
 * entries through next before moving to an earlier bucket, and yields each entry's hash boxed as
 * an Integer or its value, as chosen at construction.
 */
using System;
namespace Spreadsheet.calc
{
	internal class BucketEnumerator : java.util.Enumeration
	{
internal bool returnKeys;

internal int bucketIndex;

internal BucketEntry[] buckets;

internal BucketEntry current;

internal BucketEnumerator(BucketEntry[] table, bool keys)
{
buckets = table;
returnKeys = keys;
this.bucketIndex = table.Length;
}

public bool hasMoreElements()
{
if (current != null)
{
return true;
}
// Post-decrement: starting from table.Length, the first slot read is Length-1, and the loop stops
// after slot 0.
while (this.bucketIndex-- > 0)
{
current = buckets[this.bucketIndex];
if (current != null)
{
return true;
}
}
return false;
}

public System.Object nextElement()
{
				if (current == null)
				{
						while (this.bucketIndex-- > 0 && (current = buckets[this.bucketIndex]) == null)
						{
								;
						}
				}
				if (current != null)
				{
						BucketEntry entry = current;
						current = entry.next;
						return returnKeys ? (System.Object) new java.lang.Integer(entry.hash) : (System.Object) entry.value;
				}
				else
				{
						java.util.NoSuchElementException error = new java.util.NoSuchElementException("IntCellHashtableEnumerator");
						throw error;
				}
		}
}
}
