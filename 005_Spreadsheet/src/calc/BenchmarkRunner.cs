/*
 * Times a loaded CalcEngine by writing numbers into cell (5, 3) and reading back text from another
 * cell, printing each result and the elapsed milliseconds taken from DateTime.Now.
 */
using System;

namespace Spreadsheet.calc
{
	public class BenchmarkRunner
	{
		public BenchmarkRunner()
		{
		}

		private static void  main_time(CalcEngine args)
		{
			System.String res = "";
			
			long tAll1 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
			long t2 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
			
			for (int i = 1; i <= args.getSheetCount(); i++)
			{
				args.setActiveSheet(i);
				
				long tmp = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
				
				for (int j = 0; j < 10; j++)
				{
					args.setNumber(5, 3, (double) (1 + j));
					
					System.String s = args.getText(4, 3);
					System.Console.Out.WriteLine("result " + j + " : " + s);
				}
				
				long maxt = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond - tmp;
				System.Console.Out.WriteLine("Sheet: " + i + ": " + args.getSheetName(i) + ", Time: prilatro: " + maxt + " ms");
				
				res = res + maxt + "\t";
			}
			
			// The collection runs before the total is taken, so its time counts in the total.
			System.GC.Collect();
			long tAll2 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond - tAll1;
			System.Console.Out.WriteLine("* TOTAL CALC TIME: " + tAll2 + " ms *");
			
			res = res + tAll2;
			
			System.Console.Out.WriteLine("XLResults: " + res);
		}
		
		private static void  main_pp(CalcEngine args)
		{
			System.GC.Collect();
			
			long t1 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
			
			// Only sheet 2 is used.
			int j = 2;
			args.setActiveSheet(j);
			
			System.Console.Out.WriteLine("Sheet: " + args.getSheetName(j));
			
			long ppTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;

			args.setNumber(5, 3, ((double) 1));
			System.String s = args.getText(3, 3);
			long t3 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond - ppTime;

			System.Console.Out.WriteLine("pp: " + t3 + " ms");
			for (int i = 0; i < 5; i++)
			{
				args.setNumber(5, 3, ((double) 3 + i));
				// The timer starts after setNumber, so t3 covers only the getText read; the
				// collection after it falls outside t3 but inside the total.
				ppTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
				s = args.getText(4, 3);
				t3 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond - ppTime;
				
				System.Console.Out.WriteLine("result: " + s);
				System.Console.Out.WriteLine("t3: " + t3 + " ms");
				
				System.GC.Collect();
			}
			
			long t2 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond - t1;
			
			System.Console.Out.WriteLine("* TOTAL CALC TIME: " + t2 + " ms *");
		}
	}
}
