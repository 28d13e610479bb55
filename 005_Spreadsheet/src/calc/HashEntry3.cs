/*
 * Forms one link of a bucket chain in IntHashtable, holding the int key, the hash it was filed
 * under, the stored value and the next entry.
 */
namespace Spreadsheet.calc
{
    internal class HashEntry3
    {
        internal int hash;
        internal int key;
        internal object value;
        internal HashEntry3 next;

        internal HashEntry3()
        {
        }

        /// <summary>
        /// Copies this entry and, recursively, every entry after it in the chain; the copies share
        /// the same value objects.
        /// </summary>
        protected internal virtual object MemberwiseClone()
        {
            HashEntry3 entry = new HashEntry3();
            entry.hash = this.hash;
            entry.key = this.key;
            entry.value = this.value;
            if (this.next != null)
            {
                entry.next = (HashEntry3) this.next.MemberwiseClone();
            }
            else
            {
                entry.next = null;
            }
            return entry;
        }
    }
}
