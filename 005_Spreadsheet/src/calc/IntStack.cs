namespace Spreadsheet.calc
{
	using System;
	using System.ComponentModel;
	
	/// <summary>
	/// IntStack is an restricted implementation of stack for int primitive
	/// </summary>
	
	[com.ms.vjsharp.cor.JavaFlags(32)]
	[com.ms.vjsharp.cor.JavaInterfaces("1;java/lang/Cloneable;")]
	internal class IntStack : System.ICloneable
	{
		/// <summary>
		/// Small default for the short operand stacks used during evaluation.
		/// </summary>
		private const int DefaultCapacity = 5;
		private int[] items;
		
		private int count;
		
		public IntStack()
		{
			this.count = 0;
			this.items = new int[DefaultCapacity];
		}
		
		public IntStack(int initialCapacity)
		{
			// Zero is allowed; Push grows a zero-length array to length 1.
			if (initialCapacity < 0)
			{
				java.lang.StringBuffer message = new java.lang.StringBuffer("initialCapacity too small ");
				java.lang.IllegalArgumentException error = new java.lang.IllegalArgumentException(message.append(initialCapacity).ToString());
				throw error;
			}
			
			this.count = 0;
			this.items = new int[initialCapacity];
		}
		
		/// <summary>
		/// Returns the last item inthe stack without removing it from the stack
		/// if the stack is empty, will cause an execptions </summary>
		/// <returns> int top of the stack </returns>
		public virtual int Peek()
		{
			if (this.count == 0)
			{
				java.util.EmptyStackException empty = new java.util.EmptyStackException();
				throw empty;
			}
			
			return this.items[this.count - 1];
		}
		
		/// <summary>
		/// Pops the stack.  {@link EmptyStackException} is thrown if an attempt
		/// is made to get the top of the stack when the stack is empty.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int Pop()
		{
			if (this.count == 0)
			{
				java.util.EmptyStackException empty = new java.util.EmptyStackException();
				throw empty;
			}
			
			// Popped slots are not cleared; the value stays until a later Push overwrites it.
			this.count = this.count - 1;
			
			return this.items[this.count];
		}
		
		/// <summary>
		/// Pushes int onto the stack.  Note that the capacity will grow if
		/// current capacity is exceeded.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void Push(int value)
		{
			// Grows to twice plus one so a zero capacity still grows: 0 becomes 1, 5 becomes 11.
			if (this.count == this.items.Length)
			{
				int[] grown = new int[this.items.Length * 2 + 1];
				// Only the occupied slots are copied; slots above count hold no meaningful value.
				System.Array.Copy(this.items, grown, this.count);
				this.items = grown;
			}
			this.items[this.count] = value;
			this.count++;
		}

		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual System.Object Clone()
		{
            // The clone gets its own copy of items, so pushes on one do not change values seen by
            // the other.
            IntStack copy = (IntStack)this.MemberwiseClone();
            copy.items = (int[])this.items.Clone();
            return copy;
		}
	}
}
