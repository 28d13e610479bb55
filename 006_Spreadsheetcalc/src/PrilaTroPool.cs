/*
 * Keeps CalcEngine instances per template path for reuse. A single shared pool comes from
 * getInstance. checkOut pops a checked-in engine or loads a new one and records it as checked out,
 * and checkIn moves it back, subject to an optional static limit. The other methods count engines,
 * list template keys and report engine timestamps, and preLoadPool fills the checked-in stack
 * ahead of use.
 */
using System;
using System.Runtime.CompilerServices;

using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc
{
    /// <summary>
    /// Pool of CalcEngine instances keyed by template path. prilaTroPresence holds the checked-in
    /// engines and prilaTroAbsence the checked-out ones, with one Stack per key in each table. The
    /// constructor is private, so instances come only from inside the class.
    /// </summary>
    public class PrilaTroPool
  {
      /// <summary>
      /// _freeze guards getInstance; the Synchronized methods lock the pool instance instead.
      /// </summary>
      private static object _freeze;
      private static PrilaTroPool prilaTroPool;
      private java.util.Hashtable prilaTroPresence;
      private java.util.Hashtable prilaTroAbsence;
      /// <summary>
      /// Static and shared by every pool; it stays 0, meaning no limit, until setPoolLimit is
      /// called, and it can't be set back to 0 afterwards.
      /// </summary>
      private static System.Int32 poolLimit;

      static PrilaTroPool()
      {
          _freeze = new object();
      }
      private PrilaTroPool()
      {
          prilaTroPresence = new java.util.Hashtable();
          prilaTroAbsence = new java.util.Hashtable();
      }
      /// <summary>
      /// The one pool, made on first use under _freeze.
      /// </summary>
      public static PrilaTroPool getInstance()
      {
          __n3dd5e814ad6b667eca28007b.Enter(_freeze);
          try
          {
              if (prilaTroPool == null)
                  prilaTroPool = new PrilaTroPool();
              return prilaTroPool;
          }
          finally
          {
              // Releases _freeze on every path out, including a throw from the constructor.
              System.Threading.Monitor.Exit(_freeze);
          }
      }
      /// <summary>
      /// Takes the engine checked in last for the template, or loads the template when none is
      /// checked in, and counts it as checked out.
      /// </summary>
      [JavaThrownExceptions("1;java/io/IOException;")]
      [MethodImpl(MethodImplOptions.Synchronized)]
      virtual public CalcEngine checkOut(System.String pathToTemplate)
      {
          // The Synchronized attribute locks this pool for the whole call, so checkOut and checkIn
          // on one pool do not interleave; a path seen for the first time gets empty stacks in
          // both tables here.
          java.util.Stack presence = getPresenceStack(pathToTemplate);
          CalcEngine calcEngine;
          if (presence.empty())
              calcEngine = CalcEngine.getCalcEngine(pathToTemplate);
          else
              calcEngine = (CalcEngine)presence.pop();
          getAbsenceStack(pathToTemplate).push(calcEngine);
          return calcEngine;
      }
      /// <summary>
      /// Gives a checked-out engine back. With a limit set, at most that many engines stay checked
      /// in per template; an engine over the limit is let go.
      /// </summary>
      [MethodImpl(MethodImplOptions.Synchronized)]
      virtual public void checkIn(System.String pathToTemplate, CalcEngine calcEngine)
      {
          // removeElement drops the first equal entry; an engine that was never checked out is not
          // found, yet it is still pushed below.
          getAbsenceStack(pathToTemplate).removeElement(calcEngine);
          java.util.Stack presence = getPresenceStack(pathToTemplate);
          // With a limit of 2 and two engines already checked in, a third one is not pushed and
          // the pool keeps no reference to it.
          if (poolLimit == 0 || presence.size() < poolLimit)
              presence.push(calcEngine);
      }
      /// <summary>
      /// Sums the stack sizes over every template key.
      /// </summary>
      virtual public System.Int32 countCheckedIn()
      {
          System.Int32 _sum;
          _sum = 0;
          java.util.Enumeration _values = prilaTroPresence.elements();
          while (_values.hasMoreElements())
          {
              java.util.Stack _stack = (java.util.Stack)_values.nextElement();
              System.Int32 _size = _stack.size();
              _sum = _sum + _size;
          }
          return _sum;
      }
      virtual public System.Int32 countCheckedIn(System.String key)
      {
          // Returns -1 for an unknown key, which tells it apart from a known key whose stack is
          // empty (0).
          java.util.Stack _stack = (java.util.Stack)prilaTroPresence.get(key);
          if (_stack != null)
              return _stack.size();
          else
              return -1;
      }
      virtual public System.Int32 countCheckedOut()
      {
          System.Int32 _sum;
          _sum = 0;
          java.util.Enumeration _values = prilaTroAbsence.elements();
          while (_values.hasMoreElements())
          {
              java.util.Stack _stack = (java.util.Stack)_values.nextElement();
              System.Int32 _size = _stack.size();
              _sum = _sum + _size;
          }
          return _sum;
      }
      virtual public System.Int32 countCheckedOut(System.String key)
      {
          java.util.Stack _stack = (java.util.Stack)prilaTroAbsence.get(key);
          if (_stack != null)
              return _stack.size();
          else
              return -1;
      }
      /// <summary>
      /// Counts keys, not engines. createHashStack adds a key to both tables together, so this also
      /// equals the key count of prilaTroAbsence.
      /// </summary>
      virtual public System.Int32 countKDCFiles()
      {
          return prilaTroPresence.size();
      }
      private void createHashStack(System.String str)
      {
          java.util.Stack stack;
          // Puts fresh stacks in both tables, replacing any stacks already stored under this key;
          // the getters call this only when their own table lacks the key.
          prilaTroPresence.put(str, stack = new java.util.Stack());
          prilaTroAbsence.put(str, stack = new java.util.Stack());
      }
      private java.util.Stack getAbsenceStack(System.String key)
      {
          // Creating on a miss means any key passed to checkOut or checkIn becomes a template key
          // counted by countKDCFiles and listed by getKDCNames, even if it holds no engines.
          java.util.Stack _stack = (java.util.Stack)prilaTroAbsence.get(key);
          if (_stack == null)
          {
              createHashStack(key);
              _stack = (java.util.Stack)prilaTroAbsence.get(key);
          }
          return _stack;
      }
      virtual public System.String[] getCheckedInTimeStamps(System.String key)
      {
          // An unknown key yields an empty array; entries run from the bottom of the stack, the
          // engine pushed earliest, up to the top.
          java.util.Stack stack = (java.util.Stack)prilaTroPresence.get(key);
          System.Int32 len = stack != null ? stack.size() : 0;
          System.String[] timeStamps = new System.String[len];
          if (stack != null)
          {
              System.Int32 index = 0;
              java.util.Enumeration e = stack.elements();
              while (e.hasMoreElements())
              {
                  CalcEngine ce = (CalcEngine)e.nextElement();
                  // Each engine's timestamp is turned into text with its ToString.
                  timeStamps[index] = ce.getTimestamp().ToString();
                  index = 1 + index;
              }
          }
          return timeStamps;
      }
      virtual public System.String[] getCheckedOutTimeStamps(System.String key)
      {
          java.util.Stack stack;
          stack = (java.util.Stack)prilaTroAbsence.get(key);
          System.Int32 len = stack != null ? stack.size() : 0;
          System.String[] timeStamps = new System.String[len];
          if (stack != null)
          {
              System.Int32 index = 0;
              java.util.Enumeration e = stack.elements();
              while (e.hasMoreElements())
              {
                  CalcEngine ce = (CalcEngine)e.nextElement();
                  timeStamps[index] = ce.getTimestamp().ToString();
                  index = 1 + index;
              }
          }
          return timeStamps;
      }
      private java.util.Stack getPresenceStack(System.String key)
      {
          java.util.Stack _stack = (java.util.Stack)prilaTroPresence.get(key);
          if (_stack == null)
          {
              createHashStack(key);
              _stack = (java.util.Stack)prilaTroPresence.get(key);
          }
          return _stack;
      }
      virtual public System.String[] getKDCNames()
      {
          System.Int32 index = 0;
          // The names come in Hashtable enumeration order, not in the order the keys were added.
          System.Int32 arraySize = prilaTroPresence.size();
          System.String[] arrayOfNames = new System.String[arraySize];
          java.util.Enumeration e = prilaTroPresence.keys();
          while (e.hasMoreElements())
          {
              arrayOfNames[index] = (System.String)e.nextElement();
              index = 1 + index;
          }
          return arrayOfNames;
      }
      /// <summary>
      /// 0 means no limit has been set.
      /// </summary>
      public static System.Int32 getPoolLimit()
      {
          return poolLimit;
      }
      [JavaThrownExceptions("1;java/io/IOException;")]
      virtual public void preLoadPool(System.String pathToTemplate , System.Int32 nPreload)
        {
          PrilaTroPool ref0 = this;
          // Pushes nPreload newly loaded engines straight onto the checked-in stack without the
          // poolLimit test that checkIn applies; 0 or a negative count loads none, and if a load
          // throws IOException the engines pushed before it stay.
          for (System.Int32 i = 0; i < nPreload; i = 1 + i)
          {
              CalcEngine calcEngine = CalcEngine.getCalcEngine(pathToTemplate);
              java.util.Stack stack = ref0.getPresenceStack(pathToTemplate);
              stack.push(calcEngine);
          }
      }
      public static void setPoolLimit(System.Int32 init)
      {
          // Zero and negatives are rejected with an ArrayIndexOutOfBoundsException whose message
          // ends with the value, such as "Invalid pool limit:0".
          if (init > 0)
              poolLimit = init;
          else
          {
              java.lang.StringBuffer msg = new java.lang.StringBuffer("Invalid pool limit:");
              java.lang.ArrayIndexOutOfBoundsException ex;
              ex = new java.lang.ArrayIndexOutOfBoundsException(msg.append(init).ToString());
              throw ex;
          }
      }
      [JavaFlags(32768)]
      public override System.String ToString()
      {
          return ObjectImpl.jloToString(this);
      }
      [JavaFlags(32772)]
      [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
      virtual public System.Object MemberwiseClone()
      {
          ObjectImpl.clone(this);
          return base.MemberwiseClone();
      }
  }
}
