/*
 * Holds nothing but int constants, grouped in blocks that each start at a round number (1, 30, 40,
 * 60, 100, 150, 190, 200, 300, 400, 500, 600, 650, 700) with unused gaps between them.
 * UserFunctionCall.Dispatch uses these constants as the case labels of one switch, so every value
 * must stay distinct: two equal values would be duplicate labels and fail to compile. A number
 * that falls in a gap, such as 20 or 999, matches no case and gives #NAME?. Because stored
 * formulas carry the number itself, changing a constant changes what existing formulas call.
 */
namespace Spreadsheet.calc
{
	/// <summary>
	/// The one numbering table of the engine: a stored formula calls a function by its number
	/// (FormulaParser turns a bare number into a UserFunctionCall), and UserFunctionCall.evaluate
	/// runs the function of that number. Numbers are grouped by library; a number of
	/// UserFunctionBase or more names a user function declared by a udf element of the workbook.
	/// </summary>
	internal sealed class FunctionNumbers
	{
		// Operators (FormulaOperators and OperatorHelpers).
		internal const int Add = 1;
		/// <summary>
		/// Operators 1 to 15 take two arguments each, except Negate, which reads only the first.
		/// </summary>
		internal const int Subtract = 2;
		internal const int Multiply = 3;
		internal const int Divide = 4;
		internal const int Power = 5;
		internal const int Concat = 6;
		internal const int Negate = 7;
		internal const int Equal = 8;
		internal const int NotEqual = 9;
		internal const int Less = 10;
		internal const int LessOrEqual = 11;
		internal const int Greater = 12;
		internal const int GreaterOrEqual = 13;
		/// <summary>
		/// RangeOp and Intersect are fetched with ReferenceAt, so a Cell or Range operand reaches
		/// the helper as itself rather than as a single value.
		/// </summary>
		internal const int RangeOp = 14;
		internal const int Intersect = 15;

		// Logical (OperatorHelpers).
		internal const int If = 30;
		/// <summary>
		/// And and Or receive the whole argument list unevaluated, together with the workbook, so
		/// Dispatch checks no argument count for them.
		/// </summary>
		internal const int And = 31;
		internal const int Or = 32;
		internal const int Not = 33;
		/// <summary>
		/// True and False read no argument; any written ones are never evaluated.
		/// </summary>
		internal const int True = 34;
		internal const int False = 35;

		// Information (Operators).
		internal const int IsBlank = 40;
		internal const int IsErr = 41;
		internal const int IsError = 42;
		internal const int IsEven = 43;
		internal const int IsLogical = 44;
		internal const int IsNA = 45;
		internal const int IsNonText = 46;
		internal const int IsNumber = 47;
		internal const int IsOdd = 48;
		internal const int IsRef = 49;
		internal const int IsText = 50;
		internal const int N = 51;
		internal const int NA = 52;
		internal const int Type = 53;

		// Text (FormulaOperators).
		internal const int Concatenate = 60;

		// Math (MathFunctions).
		internal const int Abs = 100;
		internal const int Acos = 101;
		internal const int Acosh = 102;
		internal const int Asin = 103;
		internal const int Asinh = 104;
		internal const int Atan = 105;
		internal const int Atan2 = 106;
		internal const int Atanh = 107;
		internal const int Ceiling = 108;
		internal const int Combin = 109;
		internal const int Cos = 110;
		internal const int Cosh = 111;
		/// <summary>
		/// CountIf reads a reference first and a value second; SumIf, further down, reads two or
		/// three references.
		/// </summary>
		internal const int CountIf = 112;
		internal const int Degrees = 113;
		internal const int Even = 114;
		internal const int Exp = 115;
		internal const int Fact = 116;
		internal const int Floor = 117;
		internal const int Int = 118;
		internal const int Ln = 119;
		internal const int Log10 = 120;
		internal const int Log = 121;
		internal const int Mod = 122;
		internal const int MRound = 123;
		internal const int Odd = 124;
		/// <summary>
		/// Pi, and Rand below, read no argument.
		/// </summary>
		internal const int Pi = 125;
		internal const int PowerFunction = 126;
		internal const int Radians = 127;
		internal const int Rand = 128;
		internal const int RandBetween = 129;
		internal const int Round = 130;
		internal const int RoundUp = 131;
		internal const int RoundDown = 132;
		internal const int Sign = 133;
		internal const int Sin = 134;
		internal const int Sinh = 135;
		internal const int Sqrt = 136;
		internal const int SumIf = 137;
		internal const int Tan = 138;
		internal const int Tanh = 139;
		internal const int Trunc = 140;

		// List functions (ListProcessor through MathFunctions.DispatchCode2 to 10).
		internal const int Average = 150;
		/// <summary>
		/// The list functions, like And and Or, take the unevaluated argument list with the
		/// workbook, so any count is passed on unchecked.
		/// </summary>
		internal const int Count = 151;
		internal const int CountA = 152;
		internal const int CountBlank = 153;
		internal const int Max = 154;
		internal const int Min = 155;
		internal const int Product = 156;
		internal const int Sum = 157;
		internal const int SumSq = 158;

		// Licence traps (FormulaOperators, MathFunctions): numbered like any other function.
		internal const int ApplyRandom = 190;
		/// <summary>
		/// Each of these four takes its first argument through ReferenceAt, the same way as other
		/// functions that read a reference.
		/// </summary>
		internal const int ApplyTempMarker = 191;
		internal const int Recalculate = 192;
		internal const int Pause = 193;

		// Statistical (StatisticalFunctions).
		internal const int AveDev = 200;
		internal const int AverageA = 201;
		internal const int BetaDist = 202;
		internal const int GeoMean = 203;
		internal const int Large = 204;
		internal const int MaxA = 205;
		internal const int Median = 206;
		internal const int MinA = 207;
		internal const int Mode = 208;
		internal const int NormDist = 209;
		internal const int NormSDist = 210;
		internal const int Percentile = 211;
		internal const int PercentRank = 212;
		internal const int Permut = 213;
		internal const int Quartile = 214;
		internal const int Rank = 215;
		internal const int Small = 216;
		internal const int StDev = 217;
		internal const int StDevA = 218;
		internal const int StDevP = 219;
		internal const int StDevPA = 220;
		/// <summary>
		/// Subtotal evaluates its first argument as a value and passes the rest on unevaluated, as
		/// a list.
		/// </summary>
		internal const int Subtotal = 221;
		internal const int TDist = 222;
		internal const int TTest = 223;
		internal const int Var = 224;
		internal const int VarA = 225;
		internal const int VarP = 226;
		internal const int VarPA = 227;

		// Financial (FinancialCalculator).
		internal const int DB = 300;
		internal const int DDB = 301;
		internal const int FV = 302;
		internal const int IPmt = 303;
		internal const int Irr = 304;
		internal const int IsPmt = 305;
		internal const int Mirr = 306;
		internal const int NPer = 307;
		internal const int Npv = 308;
		internal const int Pmt = 309;
		internal const int PPmt = 310;
		internal const int PV = 311;
		internal const int Rate = 312;
		internal const int Sln = 313;
		internal const int Syd = 314;
		internal const int Vdb = 315;

		// Database (DatabaseFunctions).
		internal const int DAverage = 400;
		internal const int DCount = 401;
		internal const int DCountA = 402;
		internal const int DGet = 403;
		internal const int DMax = 404;
		internal const int DMin = 405;
		internal const int DProduct = 406;
		internal const int DStDev = 407;
		internal const int DStDevP = 408;
		internal const int DSum = 409;
		internal const int DVar = 410;
		internal const int DVarP = 411;

		// Base conversions (BaseConversions).
		internal const int Bin2Dec = 500;
		internal const int Bin2Oct = 501;
		internal const int Dec2Bin = 502;
		internal const int Dec2Hex = 503;
		internal const int Dec2Oct = 504;
		internal const int Hex2Bin = 505;
		internal const int Hex2Dec = 506;
		internal const int Hex2Oct = 507;
		internal const int Oct2Bin = 508;
		internal const int Oct2Dec = 509;
		internal const int Oct2Hex = 510;

		// Dates (EDate serial numbers).
		internal const int Date = 600;
		/// <summary>
		/// Year through Second each read one argument as a serial number and return one part of the
		/// EDate built from it.
		/// </summary>
		internal const int Year = 601;
		internal const int Month = 602;
		internal const int Day = 603;
		internal const int Weekday = 604;
		internal const int Hour = 605;
		internal const int Minute = 606;
		internal const int Second = 607;
		/// <summary>
		/// Now and Today read no argument; Today is Now's serial number rounded down to a whole
		/// number.
		/// </summary>
		internal const int Now = 608;
		internal const int Today = 609;

		// Lookups (LookupFunctions).
		internal const int VLookup = 650;
		/// <summary>
		/// VLookup and HLookup take three or four arguments and Match two or three; the shorter
		/// form leaves the search type to the default in LookupFunctions.
		/// </summary>
		internal const int HLookup = 651;
		internal const int Match = 652;

		// Sheet scripts (SheetScriptFunctions).
		internal const int HideColumn = 700;
		internal const int HideRow = 701;
		internal const int HideSheet = 702;
		internal const int InsertHtml = 703;
		internal const int StoreCount = 704;

		/// <summary>
		/// User functions (udf elements, Workbook.formatList): the udf's own id, from this number
		/// up, is its function number.
		/// </summary>
		internal const int UserFunctionBase = 1000;

		/// <summary>
		/// The private constructor keeps the class from being instantiated, leaving only its
		/// constants in use.
		/// </summary>
		private FunctionNumbers()
		{
		}
	}
}
