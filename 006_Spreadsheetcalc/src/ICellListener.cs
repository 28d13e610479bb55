/*
 * Callback interface: OnChanged receives a name and an IRecordSource event.
 */
namespace Spreadsheet.calc
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaFlags(1536)]
	internal interface ICellListener
	{
		void  OnChanged(string name, IRecordSource cellEvent);
	}
}
