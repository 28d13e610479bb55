/*
 * Measures load time, evaluation time and heap use of a CalcEngine built from a model file,
 * printing every figure to standard output. RunLoadTest loads one model and calls
 * ProcessStateFiles twice with the same engine. Each pass applies an input state file, reads a
 * fixed grid of cells through RunRollupLoops, applies an output state and saves the text that call
 * returns. RunMemoryTest loads, disposes and reloads a model, pausing for Enter so the process can
 * be watched from outside. RunSpeedTest times a single state file against a different model, and
 * heap figures throughout are totalMemory, freeMemory and their difference.
 */
using System;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	public class CalcTestRunner
	{
		public CalcTestRunner() { }

		/// <summary>
		/// Reads cells only to drive the engine's evaluation; every returned number is discarded,
		/// so the printed time covers the reads alone. Rows run from 8 to 787 inclusive, which is
		/// 780 rows per column.
		/// </summary>
		static void RunRollupLoops(CalcEngine engine)
		{
			long start = java.lang.System.currentTimeMillis();
			int firstColumn = 15;
			int blockCount = 10;
			int lastRow = 787;
			String coSheet = "CO Rollup";
			int secondColumn = 23;
			for (int block = 0; block < blockCount; block++)
			{
				// The CO sheet advances 21 columns per block and reads two columns per row: block
				// 0 reads columns 15 and 23, and block 9 reads 204 and 212. That gives 10 × 780 ×
				// 2 = 15600 reads on this sheet.
				int column = firstColumn + block * 21;
				int otherColumn = secondColumn + block * 21;
				for (int row = 8; row <= lastRow; row++)
				{
					engine.getNumber(coSheet, row, column);
					engine.getNumber(coSheet, row, otherColumn);
				}
			}
			String rpSheet = "RP Rollup";
			for (int block = 0; block < blockCount; block++)
			{
				// The other four sheets advance 13 columns per block and read one column per row:
				// block 0 reads column 15 and block 9 reads 132, giving 7800 reads per sheet.
				int column = firstColumn + block * 13;
				for (int row = 8; row <= lastRow; row++)
				{
					engine.getNumber(rpSheet, row, column);
				}
			}
			String spSheet = "SP Rollup";
			for (int block = 0; block < blockCount; block++)
			{
				int column = firstColumn + block * 13;
				for (int row = 8; row <= lastRow; row++)
				{
					engine.getNumber(spSheet, row, column);
				}
			}
			String nprSheet = "TV1 NPR Rollup";
			for (int block = 0; block < blockCount; block++)
			{
				int column = firstColumn + block * 13;
				for (int row = 8; row <= lastRow; row++)
				{
					engine.getNumber(nprSheet, row, column);
				}
			}
			String prpSheet = "TV1 PRP Rollup";
			for (int block = 0; block < blockCount; block++)
			{
				int column = firstColumn + block * 13;
				for (int row = 8; row <= lastRow; row++)
				{
					engine.getNumber(prpSheet, row, column);
				}
			}
			// One total is printed for all five sheets, measured from the start of the method.
			java.lang.System.@out.println(new java.lang.StringBuffer().append("loop execution time: ").append(java.lang.System.currentTimeMillis() - start).append("ms").ToString());
		}
		/// <summary>
		/// Order matters here: the input state is applied before the cell reads and the output
		/// state after them. Only the output call's return value is written to resultPath, and
		/// FileWriter replaces any existing file there; the input call's return value is only
		/// printed.
		/// </summary>
		static void ProcessStateFiles(CalcEngine engine, String inputPath, String outputPath, String resultPath)
		{
			long start = java.lang.System.currentTimeMillis();
			String inputResult = engine.processXMLState(new java.io.File(inputPath));
			java.lang.System.@out.println(new java.lang.StringBuffer().append("input process time: ").append(java.lang.System.currentTimeMillis() - start).append("ms").ToString());
			java.lang.System.@out.println(new java.lang.StringBuffer().append("processXMLState return:\r\n").append(inputResult).ToString());
			RunRollupLoops(engine);
			// The timer is restarted so that the output figure leaves out the rollup reads, which
			// RunRollupLoops has already timed.
			start = java.lang.System.currentTimeMillis();
			String outputResult = engine.processXMLState(new java.io.File(outputPath));
			java.lang.System.@out.println(new java.lang.StringBuffer().append("output execution time: ").append(java.lang.System.currentTimeMillis() - start).append("ms").ToString());
			java.io.FileWriter writer = new java.io.FileWriter(resultPath);
			writer.write(outputResult);
			writer.close();
		}
		/// <summary>
		/// Each pause reads from standard input and swallows IOException, so a failed read lets the
		/// test carry on instead of ending it.
		/// </summary>
		public static void RunMemoryTest()
		{
			String modelPath = "C:\\Dev\\Projects\\Sample Client\\PensionModel\\3_Testing\\PensionModel.kdc";
			java.lang.System.@out.println(new java.lang.StringBuffer().append("b4 load Total memory: ").append(java.lang.Runtime.getRuntime().totalMemory()).append(", Free Memory: ").append(java.lang.Runtime.getRuntime().freeMemory()).append(", used: ").append(java.lang.Runtime.getRuntime().totalMemory() - java.lang.Runtime.getRuntime().freeMemory()).ToString());
			long start = java.lang.System.currentTimeMillis();
			CalcEngine engine = CalcEngine.getCalcEngine(modelPath);
			java.lang.System.@out.println(new java.lang.StringBuffer().append("loaded time: ").append(java.lang.System.currentTimeMillis() - start).append(" ms").ToString());
			try
			{
				java.lang.System.@out.println("Press <Enter> to continue...");
				java.lang.System.@in.read();
			}
			catch (java.io.IOException)
			{
			}
			// The engine is disposed and its only local reference is cleared before gc is
			// requested, so the engine can be collected before memory is printed; gc is only a
			// request to the runtime.
			engine.dispose();
			engine = null;
			java.lang.System.gc();
			java.lang.System.@out.println(new java.lang.StringBuffer().append("Total memory: ").append(java.lang.Runtime.getRuntime().totalMemory()).append(", Free Memory: ").append(java.lang.Runtime.getRuntime().freeMemory()).append(", used: ").append(java.lang.Runtime.getRuntime().totalMemory() - java.lang.Runtime.getRuntime().freeMemory()).ToString());
			try
			{
				java.lang.System.@out.println("Press <Enter> to continue...");
				java.lang.System.@in.read();
			}
			catch (java.io.IOException)
			{
			}
			// The same model is loaded a second time, but memory is printed only after this copy
			// is also disposed, not right after the load.
			CalcEngine reloaded = CalcEngine.getCalcEngine(modelPath);
			try
			{
				java.lang.System.@out.println("Press <Enter> to continue...");
				java.lang.System.@in.read();
			}
			catch (java.io.IOException)
			{
			}
			reloaded.dispose();
			reloaded = null;
			java.lang.System.gc();
			java.lang.System.@out.println(new java.lang.StringBuffer().append("Total memory: ").append(java.lang.Runtime.getRuntime().totalMemory()).append(", Free Memory: ").append(java.lang.Runtime.getRuntime().freeMemory()).append(", used: ").append(java.lang.Runtime.getRuntime().totalMemory() - java.lang.Runtime.getRuntime().freeMemory()).ToString());
			try
			{
				java.lang.System.@out.println("Press <Enter> to continue...");
				java.lang.System.@in.read();
			}
			catch (java.io.IOException)
			{
			}
		}
		/// <summary>
		/// Both passes reuse one engine and the same output state file. Index 0 pairs
		/// PrilaTroProcess_Input0.xml with CalcResults0.xml, and index 1 pairs Input1 with
		/// CalcResults1.
		/// </summary>
		public static void RunLoadTest()
		{
			String baseDir = "C:\\Dev\\Projects\\Sample Client\\PensionModel\\3_Testing\\FixOpts\\";
			String modelPath = new java.lang.StringBuffer().append(baseDir).append("PensionModel.kdc").ToString();
			String inputPrefix = new java.lang.StringBuffer().append(baseDir).append("PrilaTroProcess_Input").ToString();
			String outputPath = new java.lang.StringBuffer().append(baseDir).append("PrilaTroProcess_Output.xml").ToString();
			String resultPrefix = new java.lang.StringBuffer().append(baseDir).append("CalcResults").ToString();
			java.lang.System.@out.println(new java.lang.StringBuffer().append("loading: ").append(modelPath).ToString());
			long start = java.lang.System.currentTimeMillis();
			CalcEngine engine = CalcEngine.getCalcEngine(modelPath);
			java.lang.System.@out.println(new java.lang.StringBuffer().append("load time: ").append(java.lang.System.currentTimeMillis() - start).append("ms").ToString());
			java.lang.System.gc();
			java.lang.System.@out.println(new java.lang.StringBuffer().append("Total memory: ").append(java.lang.Runtime.getRuntime().totalMemory()).append(", Free Memory: ").append(java.lang.Runtime.getRuntime().freeMemory()).append(", used: ").append(java.lang.Runtime.getRuntime().totalMemory() - java.lang.Runtime.getRuntime().freeMemory()).ToString());
			// The bound is inclusive, so the loop makes exactly two passes: index 0 and index 1.
			for (int index = 0; index <= 1; index++)
			{
				ProcessStateFiles(engine, new java.lang.StringBuffer().append(inputPrefix).append(index).append(".xml").ToString(), outputPath, new java.lang.StringBuffer().append(resultPrefix).append(index).append(".xml").ToString());
			}
			engine.dispose();
			engine = null;
			java.lang.System.gc();
			java.lang.System.@out.println("kdcEngine nulled and GC called.");
			java.lang.System.@out.println(new java.lang.StringBuffer().append("Total memory: ").append(java.lang.Runtime.getRuntime().totalMemory()).append(", Free Memory: ").append(java.lang.Runtime.getRuntime().freeMemory()).append(", used: ").append(java.lang.Runtime.getRuntime().totalMemory() - java.lang.Runtime.getRuntime().freeMemory()).ToString());
			// The profiler report is printed after the engine is disposed, so it covers the load
			// and both passes.
			java.lang.System.@out.println(Profiler.GetReport());
		}
		public static void RunSpeedTest()
		{
			String baseDir = "C:\\Dev\\PrilaTroTest\\sample client\\speed prob\\";
			String modelPath = new java.lang.StringBuffer().append(baseDir).append("CreditModel.kdc").ToString();
			String statePath = new java.lang.StringBuffer().append(baseDir).append("AffordabilityStateResponse.xml").ToString();
			java.lang.System.@out.println(new java.lang.StringBuffer().append("b4 load Total memory: ").append(java.lang.Runtime.getRuntime().totalMemory()).append(", Free Memory: ").append(java.lang.Runtime.getRuntime().freeMemory()).append(", used: ").append(java.lang.Runtime.getRuntime().totalMemory() - java.lang.Runtime.getRuntime().freeMemory()).ToString());
			long start = java.lang.System.currentTimeMillis();
			CalcEngine engine = CalcEngine.getCalcEngine(modelPath);
			java.lang.System.@out.println(new java.lang.StringBuffer().append("loaded time: ").append(java.lang.System.currentTimeMillis() - start).append(" ms").ToString());
			java.lang.System.gc();
			java.lang.System.@out.println(new java.lang.StringBuffer().append("Total memory: ").append(java.lang.Runtime.getRuntime().totalMemory()).append(", Free Memory: ").append(java.lang.Runtime.getRuntime().freeMemory()).append(", used: ").append(java.lang.Runtime.getRuntime().totalMemory() - java.lang.Runtime.getRuntime().freeMemory()).ToString());
			java.io.File stateFile = new java.io.File(statePath);
			// The state file's text is printed by Workbook.ReadFile before processStart is taken,
			// so reading and printing it stay out of the timed figure.
			java.lang.System.@out.println(Workbook.ReadFile(new System.IO.FileInfo(stateFile.getPath())));
			// A separate start time keeps the model load and the memory report out of the XML
			// process time. This engine is never disposed.
			long processStart = java.lang.System.currentTimeMillis();
			String result = engine.processXMLState(stateFile);
			java.lang.System.@out.println(new java.lang.StringBuffer().append("XML process time: ").append(java.lang.System.currentTimeMillis() - processStart).append("ms").ToString());
			java.lang.System.@out.println(new java.lang.StringBuffer().append("processXMLState return:\r\n").append(result).ToString());
		}
	}
}
