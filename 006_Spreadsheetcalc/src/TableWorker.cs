/*
 * Thread holding a Cell, a lock object created per worker, and a pending Expression that
 * GetPending returns as is.
 */
namespace Spreadsheet.calc
{
	using System;
	
	internal class TableWorker : java.lang.Thread
	{
		internal System.Object lockObject;
		internal Cell table;
		internal Expression pending;
		internal TableWorker(Cell table)
		{
			this.lockObject = new System.Object();
			this.table = table;
		}
		
		protected internal virtual Expression GetPending()
		{
			return this.pending;
		}
	}
}
