/*
 * Wraps one int so callers can share it and update it atomically through Interlocked. Exchange and
 * CompareExchange return the previous value; Increment and Decrement return the new one.
 */
using System.Threading;

namespace Core.Sys
{
  public class AtomicIntWrapper
  {
    private int _int;

    public int Read()
    {
      return _int;
    }

    //Performs interlocked exchange
    public int Exchange(int value)
    {
      return Interlocked.Exchange(ref _int, value);
    }

    //Performs an interlocked compare exchange
    public int CompareExchange(int comparand, int value)
    {
      // Takes the comparand before the value, the reverse of Interlocked's argument order.
      return Interlocked.CompareExchange(ref _int, value, comparand);
    }

    public int Increment()
    {
      return Interlocked.Increment(ref _int);
    }

    public int Decrement()
    {
      return Interlocked.Decrement(ref _int);
    }
  }
}
