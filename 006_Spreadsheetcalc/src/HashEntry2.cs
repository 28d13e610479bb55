/*
 * One node of a chained hash bucket, holding the hash, a string key, a value and the next node.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	[JavaFlags(48)]
	sealed class HashEntry2
	{
		[JavaFlags(0)]
		internal int hash;
		[JavaFlags(0)]
		internal System.String key;
		[JavaFlags(0)]
		internal System.Object value;
		[JavaFlags(0)]
		internal HashEntry2 next;
		[JavaFlags(0)]
		internal HashEntry2()
		{
		}
	}
}
