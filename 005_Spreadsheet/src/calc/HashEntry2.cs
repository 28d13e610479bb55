/*
 * Node of an IntHashTable bucket chain, holding one int key, its SharedFormula, and the next node
 * in that bucket.
 */
using com.ms.vjsharp.cor;

namespace Spreadsheet.calc
{
    [JavaFlags(32)]
    internal class HashEntry2
    {
        [JavaFlags(0)]
        internal int Key;
        [JavaFlags(0)]
        internal SharedFormula Value;
        [JavaFlags(0)]
        internal HashEntry2 Next;

        [JavaFlags(0)]
        internal HashEntry2()
        {
        }
  }
}
