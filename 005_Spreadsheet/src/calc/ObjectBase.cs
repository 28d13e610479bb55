/*
 * Empty internal class whose only member is a parameterless internal constructor.
 */
namespace Spreadsheet.calc
{
    internal class ObjectBase
    {
        internal ObjectBase()
        {
        }
    }
}
