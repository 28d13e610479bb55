using System;

using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc
{    
    /// <summary>
    /// Fixed-capacity int stack that never grows. The pointer is the count of items, and the top
    /// item is at pointer minus one.
    /// </summary>
    [JavaFlags(32)]
    [JavaInterfaces("1;java/lang/Cloneable;")]
    internal class IntStack : ICloneable
    {
          private const System.Int32 _defaultStackSize = 5;
          private int[] aintStack;
          private System.Int32 intStackPointer;

        /// <summary>
        /// Empty stack constructor, allocates space for five ints.
        /// </summary>
        public IntStack()
        {
            intStackPointer = 0;
            aintStack = new System.Int32[_defaultStackSize];
        }

        /// <summary>
        /// Empty stack constructor accepting initial size parameter.
        /// </summary>
        public IntStack(System.Int32 initialCapacity)
        {
            // A capacity of 0 is allowed, but then every Push throws.
            if (initialCapacity < 0)
            {
                java.lang.StringBuffer _buf = new java.lang.StringBuffer("initialCapacity too small ");
                java.lang.IllegalArgumentException _exc;
                _exc = new java.lang.IllegalArgumentException(_buf.append(initialCapacity).ToString());
                throw _exc;
            }
            intStackPointer = 0;
            aintStack = new System.Int32[initialCapacity];
        }

        /// <summary>
        /// This method returns the int at the top of the random-access int-stack without removing it.
        /// @return an int
        /// </summary>
        virtual public System.Int32 Peek()
        {
            if (intStackPointer == 0)
            {
                java.util.EmptyStackException _e = new java.util.EmptyStackException();
                throw _e;
            }
            // Reads without moving the pointer; an empty stack throws EmptyStackException.
            return aintStack[intStackPointer - 1];
        }

        /// <summary>
        /// This method returns the int at the top of the random-access int-stack
        /// and removes it from the stack.
        /// @return an int
        /// </summary>
        [JavaFlags(17)]
        public System.Int32 Pop()
        {
            if (intStackPointer == 0)
            {
                java.util.EmptyStackException _e = new java.util.EmptyStackException();
                throw _e;
            }
            // The pointer moves down before the read. The popped slot is not cleared, and the next
            // Push overwrites it.
            intStackPointer = intStackPointer - 1;
            return aintStack[intStackPointer];
        }

        /// <summary>
        /// This method pushes (stores) an int onto the random-access int-stack.
        /// @param anIntegerToPush an int to push onto the stack
        /// </summary>
        [JavaFlags(17)]
        public void Push(System.Int32 anIntegerToPush)
        {
            // There is no capacity check. On a full stack the array write throws before the
            // increment, so the pointer stays unchanged.
            aintStack[intStackPointer] = anIntegerToPush;
            intStackPointer = 1 + intStackPointer;
        }
        [JavaFlags(32768)]
        public override System.String ToString()
        {
            return ObjectImpl.jloToString(this);
        }
        [JavaFlags(32772)]
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual System.Object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        [System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [JavaFlags(32768)]
        public virtual System.Object Clone()
        {
            // The clone gets its own copy of aintStack, so a Push on one does not touch the
            // slots of the other.
            IntStack copy = (IntStack)this.MemberwiseClone();
            copy.aintStack = (int[])aintStack.Clone();
            return copy;
        }
    }

}
