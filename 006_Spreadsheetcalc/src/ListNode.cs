/*
 * Node of a singly linked list: each holds an int value and the SharedFormula it belongs to, with
 * Next linking to the following node.
 */
using com.ms.vjsharp.lang;
namespace Spreadsheet.calc
{
    internal class ListNode
    {
        internal int Value;

        internal SharedFormula Owner;

        internal ListNode Next;

        internal ListNode()
        {
        }

        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }

        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
