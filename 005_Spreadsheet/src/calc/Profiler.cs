/*
 * Collects per-function call counts and timings in shared static state. StartTimer and StopTimer
 * must be called in matching nested pairs, and each function code is stored at slot function + 1
 * in CallCounts, AggregateTimes and Timers. AggregateTimes adds each call's full wall time, while
 * a slot's TimerSlot runs only while that function is the innermost active call. Starting a nested
 * call pauses the enclosing slot, and stopping it resumes that slot. GetReport formats every slot
 * with calls into a text table followed by the collected messages, then clears the messages.
 */
using java.lang;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc
{
    [JavaFlags(32)]
    internal class Profiler
    {
        [JavaFlags(26)]
        private static string reportTitle;
        public static int TotalCalls;
        public static int[] CallCounts;
        public static TimerSlot[] Timers;
        public static long[] AggregateTimes;
        public static IntStack ActiveCalls;
        [JavaFlags(8)]
        internal static long StartTime;
        private static java.util.Stack CallStartTimes = new java.util.Stack();
        [JavaFlags(8)]
        internal static string Messages;
        [JavaFlags(28)]
        protected internal static string[] FunctionNames;
        private const int MaxEntries = 1000;

        [JavaFlags(0)]
        internal Profiler()
        {
        }

        /// <summary>
        /// Each message is preceded by a line break, so the messages section of the report starts
        /// on its own line.
        /// </summary>
        public static void AppendMessage(string message)
        {
            StringBuffer buffer = new StringBuffer(StringImpl.valueOf(Profiler.Messages));
            Profiler.Messages = buffer.append("\r\n").append(message).ToString();
        }

        [JavaFlags(12)]
        protected internal static void ClearMessages()
        {
            Profiler.Messages = "";
        }

        /// <summary>
        /// Must follow a matching StartTimer, since it pops both the start-time stack and
        /// ActiveCalls.
        /// </summary>
        [JavaFlags(12)]
        protected internal static void StopTimer(int function)
        {
            // AggregateTimes uses the start time recorded for this call, so for
            // nested calls an outer total also includes inner time.
            long callStarted = ((java.lang.Long)Profiler.CallStartTimes.pop()).longValue();
            Profiler.AggregateTimes[function + 1] += java.lang.System.currentTimeMillis() - callStarted;
            // Pauses this call's slot, then resumes the slot of the call that is now innermost.
            // The exception is swallowed when this was the outermost call.
            Profiler.StopSlotTimer(Profiler.ActiveCalls.Pop());
            try
            {
                Profiler.StartSlotTimer(Profiler.ActiveCalls.Peek());
            }
            catch (java.util.EmptyStackException)
            {
            }
        }

        [JavaFlags(12)]
        protected internal static string GetReport()
        {
            string report = "************ PROFILING INFORMATION ************";
            StringBuffer headerBuffer = new StringBuffer(StringImpl.valueOf(report));
            report = headerBuffer.append("\r\nID\tName\t\t\tCalls\t\tAgg time\tTtl time\tAvg time (ms)").ToString();
            StringBuffer ruleBuffer = new StringBuffer(StringImpl.valueOf(report));
            report = ruleBuffer.append("\r\n---\t----------\t\t--------\t----------\t----------\t-----------").ToString();
            long totalTime = 0;
            for (int i = 0; i < Profiler.CallCounts.Length; ++i)
            {
                if (Profiler.CallCounts[i] > 0)
                {
                    // Tabs pad the name column by length: names of up to 7 characters get three
                    // tabs, up to 15 get two, and longer names get one.
                    string padding = Profiler.FunctionNames[i].Length <= 7 ? "\t\t\t" : Profiler.FunctionNames[i].Length <= 15 ? "\t\t" : "\t";
                    StringBuffer rowBuffer = new StringBuffer(StringImpl.valueOf(report));
                    // The ID column prints i - 1, which undoes the slot offset and shows the
                    // function code. Avg divides the slot's timer time by its call count, rounded
                    // to 3 places.
                    report = rowBuffer.append("\r\n").append(i - 1).append("\t").append(Profiler.FunctionNames[i]).append(padding).append(Profiler.CallCounts[i]).append("\t\t").append(Profiler.AggregateTimes[i]).append("\t\t").append(Profiler.Timers[i].Elapsed).append("\t\t").append(MoreMath.round((double)Profiler.Timers[i].Elapsed / Profiler.CallCounts[i], 3)).ToString();
                    // The total uses timer time, which excludes nested calls, so no time is
                    // counted twice across slots.
                    totalTime += Profiler.Timers[i].Elapsed;
                }
            }
            StringBuffer footerBuffer = new StringBuffer(StringImpl.valueOf(report));
            report = footerBuffer.append("\r\n-------------------------------------------").ToString();
            StringBuffer callsBuffer = new StringBuffer(StringImpl.valueOf(report));
            report = callsBuffer.append("\r\nTotal Calls: ").append(Profiler.TotalCalls).ToString();
            StringBuffer totalBuffer = new StringBuffer(StringImpl.valueOf(report));
            report = totalBuffer.append("\r\nTtl Time: ").append(totalTime).append(" ms").ToString();
            StringBuffer averageBuffer = new StringBuffer(StringImpl.valueOf(report));
            report = averageBuffer.append("\r\nAvg Time per call: ").append(MoreMath.round((double)totalTime / Profiler.TotalCalls, 3)).append(" ms").ToString();
            StringBuffer messagesHeaderBuffer = new StringBuffer(StringImpl.valueOf(report));
            report = messagesHeaderBuffer.append("\r\n\r\n---------------- MESSAGES -----------------").ToString();
            StringBuffer messagesBuffer = new StringBuffer(StringImpl.valueOf(report));
            report = messagesBuffer.append(Profiler.Messages).ToString();
            // Messages are cleared after each report, so the next report shows only newer
            // messages.
            Profiler.ClearMessages();
            return report;
        }

        [JavaFlags(12)]
        protected internal static void StartTimer(int function)
        {
            ++Profiler.TotalCalls;
            ++Profiler.CallCounts[function + 1];
            Profiler.StartTime = java.lang.System.currentTimeMillis();
            Profiler.CallStartTimes.push(new java.lang.Long(Profiler.StartTime));
            try
            {
                // Pauses the enclosing call's slot. When no call is active, the empty stack throws
                // and nothing is paused.
                Profiler.StopSlotTimer(Profiler.ActiveCalls.Peek());
            }
            catch (java.util.EmptyStackException)
            {
            }
            // For example, A starts at 0, a nested B runs from 10 to 30, and A stops at 50.
            // AggregateTimes then gives A 50 and B 20, while the slot timers give A 10 + 20 = 30
            // and B 20.
            Profiler.ActiveCalls.Push(function + 1);
            Profiler.StartSlotTimer(function + 1);
        }

        private static void StartSlotTimer(int slot)
        {
            // Timer slots are created on first use and reused after that, so Elapsed accumulates
            // across calls.
            if (Profiler.Timers[slot] == null)
            {
                Profiler.Timers[slot] = new TimerSlot();
            }
            TimerSlot timer = Profiler.Timers[slot];
            // A timer that is already running keeps its original Started time, so starting it
            // again loses no elapsed time.
            if (timer.Running)
            {
                timer.Running = true;
            }
            else
            {
                timer.Running = true;
                timer.Started = java.lang.System.currentTimeMillis();
            }
        }

        private static void StopSlotTimer(int slot)
        {
            TimerSlot timer = Profiler.Timers[slot];
            // Stopping a slot that never started throws, while stopping one that is already paused
            // does nothing.
            if (timer == null)
            {
                PrilaTroException error = new PrilaTroException("formula timer never started");
                throw error;
            }
            else if (timer.Running)
            {
                timer.Running = false;
                timer.Elapsed = timer.Elapsed + (java.lang.System.currentTimeMillis() - timer.Started);
            }
        }
  }
}
