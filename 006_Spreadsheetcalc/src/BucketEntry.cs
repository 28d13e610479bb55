/*
 * Chain node holding a hash, a Cell value and the next node.
 */
namespace Spreadsheet.calc
{
	internal class BucketEntry
	{
		internal int hash;
		internal Cell value;
		internal BucketEntry next;
		internal BucketEntry()
		{
		}
	}
}
