/*
 * Collects profiling data in static arrays indexed by function slot and formats it as a
 * tab-aligned text report. Callers fill CallCounts, Timers, AggregateTimes and FunctionNames for a
 * slot and add to TotalCalls and Messages. GetReport reads them, lists only slots with a positive
 * call count, adds totals and an overall average, then appends the message log and clears it. All
 * state is static, so it is shared across the whole program.
 */
namespace Spreadsheet.calc {
	/// <summary>
	/// Per-function call counts and times, and a message log, printed by GetReport. Slot i holds
	/// function id i - 1.
	/// </summary>
	internal class Profiler {
		private const int MaxEntries = 1000;
		public static int TotalCalls;
		/// <summary>
		/// All arrays share the 1000-slot index; a slot with calls must also have a name and a
		/// TimerSlot, or GetReport throws on it.
		/// </summary>
		public static int[] CallCounts = new int[MaxEntries];
		public static TimerSlot[] Timers = new TimerSlot[MaxEntries];
		public static long[] AggregateTimes = new long[MaxEntries];
		internal static string Messages;
		protected internal static string[] FunctionNames = new string[MaxEntries];

		protected internal static void ClearMessages()
		{
			Profiler.Messages = "";
		}

		protected internal static string GetReport()
		{
			string report = "************ PROFILING INFORMATION ************";
			java.lang.StringBuffer headerBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(report));
			report = headerBuffer.append("\r\nID\tName\t\t\tCalls\t\tAgg time\tTtl time\tAvg time (ms)").ToString();
			java.lang.StringBuffer ruleBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(report));
			report = ruleBuffer.append("\r\n---\t----------\t\t--------\t----------\t----------\t-----------").ToString();
			long totalTime = 0;
			for (int i = 0; i < Profiler.CallCounts.Length; ++i)
			{
				if (Profiler.CallCounts[i] > 0)
				{
					// Pads by name length so the columns line up: up to 7 characters get three
					// tabs, 8 to 15 get two, longer names get one.
					string padding = Profiler.FunctionNames[i].Length <= 7 ? "\t\t\t" : Profiler.FunctionNames[i].Length <= 15 ? "\t\t" : "\t";
					java.lang.StringBuffer rowBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(report));
					// The average column is that slot's elapsed time divided by its call count in
					// double arithmetic and passed to MoreMath.round with 3; for example, 250 ms
					// over 4 calls divides to 62.5.
					report = rowBuffer.append("\r\n").append(i - 1).append("\t").append(Profiler.FunctionNames[i]).append(padding).append(Profiler.CallCounts[i]).append("\t\t").append(Profiler.AggregateTimes[i]).append("\t\t").append(Profiler.Timers[i].Elapsed).append("\t\t").append(MoreMath.round((double)Profiler.Timers[i].Elapsed / Profiler.CallCounts[i], 3)).ToString();
					// Only listed slots add to totalTime, so the total covers the same rows the
					// report shows.
					totalTime += Profiler.Timers[i].Elapsed;
				}
			}
			java.lang.StringBuffer footerBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(report));
			report = footerBuffer.append("\r\n-------------------------------------------").ToString();
			java.lang.StringBuffer callsBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(report));
			report = callsBuffer.append("\r\nTotal Calls: ").append(Profiler.TotalCalls).ToString();
			java.lang.StringBuffer totalBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(report));
			report = totalBuffer.append("\r\nTtl Time: ").append(totalTime).append(" ms").ToString();
			java.lang.StringBuffer averageBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(report));
			// This is also double division, so a TotalCalls of 0 raises no divide-by-zero
			// exception here.
			report = averageBuffer.append("\r\nAvg Time per call: ").append(MoreMath.round((double)totalTime / Profiler.TotalCalls, 3)).append(" ms").ToString();
			java.lang.StringBuffer messagesHeaderBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(report));
			report = messagesHeaderBuffer.append("\r\n\r\n---------------- MESSAGES -----------------").ToString();
			java.lang.StringBuffer messagesBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(report));
			report = messagesBuffer.append(Profiler.Messages).ToString();
			// Clearing here means a second report shows only messages logged after the first one.
			Profiler.ClearMessages();
			return report;
		}
	}

	/// <summary>
	/// The time one profiled function has run, in milliseconds.
	/// </summary>
	internal class TimerSlot {
		internal long Elapsed;
	}
}
