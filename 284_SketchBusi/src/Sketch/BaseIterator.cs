/*
 * Wraps an enumerator over Base objects together with the filter it was created with: one TypeID
 * or a TypeIDs set, a derived-types flag and a parent object. Dispose releases the enumerator once
 * and suppresses finalization.
 */
using System;
using System.Collections.Generic;

namespace Sketch
{
  namespace Busi
  {
    public class BaseIterator : IDisposable
    {
      internal BaseIterator(IEnumerator<Base> enumerator, TypeID type, bool getDerived, Base parent)
      {
        Enumerator = enumerator;
        Type = type;
        SingleType = true;
        GetDerived = getDerived;
        ParentObj = parent;
      }

      internal BaseIterator(IEnumerator<Base> enumerator, TypeIDs types, bool getDerived, Base parent)
      {
        Enumerator = enumerator;
        Types = types;
        SingleType = false;
        GetDerived = getDerived;
        ParentObj = parent;
      }

      ~BaseIterator()
      {
        Dispose(false);
      }

      public void Dispose()
      {
        Dispose(true);
        GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Runs its body at most once; the enumerator is disposed only through an explicit Dispose
      /// call, while the finalizer just marks the iterator disposed.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
        if(!Disposed)
        {
          if(disposing && Enumerator != null)
          {
            Enumerator.Dispose();
          }
          Disposed = true;
        }
      }

      private bool Disposed { get; set; }

      internal IEnumerator<Base> Enumerator { get; private set; }

      internal Base ParentObj { get; private set; }

      /// <summary>
      /// True when built with a single TypeID, in which case Types is left unset; otherwise Type is
      /// left unset.
      /// </summary>
      public bool SingleType { get; private set; }

      public TypeID Type { get; private set; }

      public TypeIDs Types { get; private set; }

      public bool GetDerived { get; private set; }
    }
  }
}
