namespace Spreadsheet.calc
{
	/// <summary>
	/// The helper the J# compiler emits for class literals and synchronized blocks: the
	/// java.lang.Class of a .NET type, and taking an object's monitor.
	/// </summary>
	internal class __n3dd5e814ad6b667eca28007b
	{
		internal static java.lang.Class getClass(System.Type type)
		{
			return java.lang.Class.forName(type.FullName);
		}
		
		internal static void Enter(object lockObject)
		{
			System.Threading.Monitor.Enter(lockObject);
		}
	}
}
