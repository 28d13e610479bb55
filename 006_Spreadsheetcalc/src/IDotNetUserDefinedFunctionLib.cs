namespace Spreadsheet.calc
{
	/// <summary>
	/// provides intefaces so that code written in other dotNet languages can
	/// be passed to the calculator for evaluation.</summary>
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IDotNetUserDefinedFunctionLib
	{
		/// <summary>
		/// The three strings and the argument array are passed on from the calculator unchanged;
		/// the returned object becomes the function result.
		/// </summary>
		object evaluate (string first, string second, string third, object[] arguments);
	}
}
