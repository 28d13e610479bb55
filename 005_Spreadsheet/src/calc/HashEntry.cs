/*
 * Singly linked chain node pairing an int key with text and a value.
 */
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	[JavaFlags(48)]
	internal sealed class HashEntry
	{
		internal int key;
		internal string text;
		internal object value;
		internal HashEntry next;
		
		internal HashEntry()
		{
		}
	}
}
