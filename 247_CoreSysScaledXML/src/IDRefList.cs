/*
 * Stores integer IDs as an ICollection<int> whose Add skips values already present, and allows
 * removal, clearing and reads by index. A list can be built empty, from any sequence, from another
 * list, or from a string parsed by ArrayConversions, and ToString writes it back through the same
 * helper. Compare treats two lists as equal when they have the same count and every entry of this
 * list occurs in the peer, so order is ignored.
 */
using System;
using Core.Sys.NoRes;
using Core.Sys.PCL;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Jalterel.Core.Calculations;

// ReSharper disable CheckNamespace
namespace Core.Sys.ScaledXML
{
    public class IDRefList
        : ICollection<int>
    {
        private List<int> _intList;

        public IDRefList()
        { 
            _intList = new List<int>( 4 ); 
        }

        public IDRefList( IEnumerable<int> peer )
        { 
            _intList = new List<int>();

            AddRange( peer );
        }

        public IDRefList( [CanBeNull] IDRefList peer )
        {
            // A null peer, or one with no inner list, yields an empty list rather than an error.
            if ( peer != null && peer._intList != null )
                _intList = new List<int>( peer._intList );
            else
                _intList = new List<int>( 4 ); 
        }

        internal IDRefList( string data )
        {
            // Parsed entries go in as given, without the repeat check Add performs; a null parse
            // result gives an empty list.
            var intData = ArrayConversions.StringToIntArray( data );

            _intList = intData != null 
                     ? new List<int>( intData )
                     : new List<int>( 4 ); 
        }

        public int Count
        {
            get { return _intList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Compare( [NotNull] IDRefList peer )
        {
            var list     = _intList;
            var peerList = peer._intList;

            if ( list.Count != peerList.Count )
                return false;

            foreach ( var inx in list )
                if ( !peerList.Contains( inx ) )
                    return false;

            return true;
        }

        public override string ToString()
        {
            return ArrayConversions.IntArrayToString( _intList.ToArray() ) ?? string.Empty;
        }

        public IEnumerator GetEnumerator()
        {
            return _intList.GetEnumerator();
        }
        IEnumerator<int> IEnumerable<int>.GetEnumerator()
        {
            return _intList.GetEnumerator();
        }

        public bool Contains( int item )
        {
            return _intList.Contains( item );
        }

        public void CopyTo( int[] array, int arrayIndex )
        {
            _intList.CopyTo( array, arrayIndex );
        }

        public void Add( int item )
        {
            // Contains is a linear scan, so each Add takes time in proportion to Count; adding 3
            // to [1, 3] leaves the list unchanged.
            if ( !_intList.Contains( item ) )
                _intList.Add( item );
        }

        public void AddRange( [NotNull] IEnumerable<int> items )
        {
            // A null sequence adds nothing.
            if ( items != null )
                foreach ( var item in items )
                    Add( item );
        }

        public void Clear()
        {
            _intList.Clear();
        }

        public bool Remove( int item )
        {
            return _intList.Remove( item );
        }

        public int this[int n]
        {
            get { return _intList[ n ]; }
        }
    }
}
