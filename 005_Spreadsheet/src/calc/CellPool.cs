/*
 * Keeps a growable stack of FormulaValue objects that are created once and then reused. Push hands
 * out the object at the current depth, creating it on first use, and advances the depth. Pop and
 * SetDepth only move the depth back, so a caller can save Depth and later restore it to release
 * everything pushed since. ItemAt gives direct indexed access and grows the array as needed. The
 * pool never clears an object it hands out again, so callers must overwrite whatever a reused slot
 * still holds.
 */
namespace Spreadsheet.calc
{
    public class CellPool
    {
        private FormulaValue[] items;
        private int depth;

        protected internal CellPool(int size)
        {
            // Every slot is filled up front, so only slots added later by Grow can be null.
            this.depth = 0;
            this.items = new FormulaValue[size];
            for (int i = 0; i < size; i++)
            {
                FormulaValue[] data = this.items;
                int index = i;
                FormulaValue data2 = new FormulaValue();
                data[index] = data2;
            }
        }

        /// <summary>
        /// Doubles the capacity; the new upper half is left null and is filled lazily by ItemAt or
        /// Push. A pool created with size 0 starts at one slot.
        /// </summary>
        private void Grow()
        {
            int num = this.items.Length == 0 ? 1 : this.items.Length * 2;
            FormulaValue[] data = new FormulaValue[num];
            java.lang.System.arraycopy(this.items, 0, data, 0, this.items.Length);
            this.items = data;
        }

        protected internal virtual FormulaValue ItemAt(int index)
        {
            // Grows repeatedly until the index fits; for example, index 9 on a 4-slot pool grows
            // it to 8 and then to 16.
            while (index >= this.items.Length)
            {
                this.Grow();
            }
            if (this.items[index] == null)
            {
                FormulaValue[] data = this.items;
                FormulaValue data2 = new FormulaValue();
                data[index] = data2;
            }
            return this.items[index];
        }

        protected internal virtual int Depth()
        {
            return this.depth;
        }

        protected internal virtual FormulaValue Push()
        {
            if (this.depth >= this.items.Length)
            {
                this.Grow();
            }
            if (this.items[this.depth] == null)
            {
                FormulaValue[] data = this.items;
                int index = this.depth;
                FormulaValue data2 = new FormulaValue();
                data[index] = data2;
            }
            FormulaValue cell = this.items[this.depth];
            this.depth++;
            return cell;
        }

        /// <summary>
        /// Only lowers the depth by one. The object stays in its slot and is handed out again by
        /// the next Push.
        /// </summary>
        protected internal virtual void Pop(FormulaValue cell)
        {
            this.depth--;
        }

        protected internal virtual void SetDepth(int value)
        {
            this.depth = value;
        }
    }
}
