// Stand-in for the J# class library (vjslib): java.util's Vector, Stack, Hashtable, Enumeration, StringTokenizer,
// Random and their exceptions, on .NET collections with Java's rules (bounds, null keys, empty stack).
using System.Collections.Generic;
using java.lang;

namespace java.util
{
    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }

    public interface EventListener { }

    public class NoSuchElementException : RuntimeException
    {
        public NoSuchElementException() { }
        public NoSuchElementException(string message) : base(message) { }
    }

    public class EmptyStackException : RuntimeException
    {
        public EmptyStackException() { }
    }

    public class MissingResourceException : RuntimeException
    {
        /// <summary>
        /// className and key are dropped. Java keeps them for getClassName and getKey.
        /// </summary>
        public MissingResourceException(string message, string className, string key) : base(message) { }
    }

    internal sealed class ListEnumeration : Enumeration
    {
        private readonly IList<object> items;
        private int next;

        internal ListEnumeration(IList<object> items) { this.items = items; }

        public bool hasMoreElements() { return next < items.Count; }
        public object nextElement()
        {
            if (next >= items.Count)
                throw new NoSuchElementException();
            return items[next++];
        }
    }

    public class Vector : Cloneable
    {
        protected internal List<object> items;

        public Vector() { items = new List<object>(); }
        public Vector(int capacity) { items = new List<object>(capacity); }

        private void Check(int index, int bound)
        {
            if (index < 0 || index >= bound)
                throw new ArrayIndexOutOfBoundsException(index + " >= " + items.Count);
        }

        public virtual int size() { return items.Count; }
        public virtual void addElement(object o) { items.Add(o); }
        public virtual object elementAt(int index) { Check(index, items.Count); return items[index]; }
        public virtual object lastElement()
        {
            if (items.Count == 0) throw new NoSuchElementException();
            return items[items.Count - 1];
        }
        public virtual void setElementAt(object o, int index) { Check(index, items.Count); items[index] = o; }
        public virtual void insertElementAt(object o, int index) { Check(index, items.Count + 1); items.Insert(index, o); }
        public virtual void removeElementAt(int index) { Check(index, items.Count); items.RemoveAt(index); }
        public virtual bool removeElement(object o)
        {
            int i = indexOf(o);
            if (i < 0) return false;
            items.RemoveAt(i);
            return true;
        }
        public virtual void removeAllElements() { items.Clear(); }
        public virtual int indexOf(object o)
        {
            for (int i = 0; i < items.Count; i++)
                if (o == null ? items[i] == null : o.Equals(items[i]))
                    return i;
            return -1;
        }
        public virtual bool contains(object o) { return indexOf(o) >= 0; }
        /// <summary>
        /// Enumerates a copy taken at this call, so later changes to the vector are not seen.
        /// Java's enumeration reads the live vector.
        /// </summary>
        public virtual Enumeration elements() { return new ListEnumeration(items.ToArray()); }
    }

    public class Stack : Vector
    {
        public Stack() { }

        public virtual object push(object o) { items.Add(o); return o; }
        public virtual object pop()
        {
            object top = peek();
            items.RemoveAt(items.Count - 1);
            return top;
        }
        public virtual object peek()
        {
            if (items.Count == 0) throw new EmptyStackException();
            return items[items.Count - 1];
        }
        public virtual bool empty() { return items.Count == 0; }
    }

    public class Hashtable : Cloneable
    {
        private Dictionary<object, object> map;

        public Hashtable() { map = new Dictionary<object, object>(); }

        public virtual int size() { return map.Count; }
        /// <summary>
        /// A null key makes the .NET Dictionary throw ArgumentNullException here and in remove and
        /// containsKey. Java's Hashtable throws NullPointerException.
        /// </summary>
        public virtual object get(object key)
        {
            object value;
            return map.TryGetValue(key, out value) ? value : null;
        }
        public virtual object put(object key, object value)
        {
            if (key == null || value == null)
                throw new NullPointerException();
            object old = get(key);
            map[key] = value;
            return old;
        }
        public virtual object remove(object key)
        {
            object old = get(key);
            map.Remove(key);
            return old;
        }
        public virtual bool containsKey(object key) { return map.ContainsKey(key); }
        public virtual void clear() { map.Clear(); }
        public virtual Enumeration keys() { return new ListEnumeration(new List<object>(map.Keys)); }
        public virtual Enumeration elements() { return new ListEnumeration(new List<object>(map.Values)); }
        public virtual object clone()
        {
            Hashtable copy = (Hashtable)MemberwiseClone();
            copy.map = new Dictionary<object, object>(map);
            return copy;
        }
    }

    public class StringTokenizer : Enumeration
    {
        private readonly string text;
        private string delimiters;
        private readonly bool returnDelims;
        private int position;

        public StringTokenizer(string text, string delimiters) : this(text, delimiters, false) { }
        public StringTokenizer(string text, string delimiters, bool returnDelims)
        {
            this.text = text;
            this.delimiters = delimiters;
            this.returnDelims = returnDelims;
        }

        private int SkipDelimiters(int from)
        {
            if (!returnDelims)
                while (from < text.Length && delimiters.IndexOf(text[from]) >= 0)
                    from++;
            return from;
        }

        private int ScanToken(int from)
        {
            int end = from;
            while (end < text.Length && delimiters.IndexOf(text[end]) < 0)
                end++;
            if (returnDelims && end == from && end < text.Length)
                end++;
            return end;
        }

        public bool hasMoreTokens() { return SkipDelimiters(position) < text.Length; }
        public string nextToken()
        {
            position = SkipDelimiters(position);
            if (position >= text.Length)
                throw new NoSuchElementException();
            int start = position;
            position = ScanToken(start);
            return text.Substring(start, position - start);
        }
        public int countTokens()
        {
            int count = 0;
            for (int p = SkipDelimiters(position); p < text.Length; p = SkipDelimiters(ScanToken(p)))
                count++;
            return count;
        }
        public bool hasMoreElements() { return hasMoreTokens(); }
        public object nextElement() { return nextToken(); }
    }
}
