/*
 * Holds a cached, editable view of an element's attributes, with derived classes supplying Load,
 * Save, Clone and Compare for their own fields. Construction binds the cache to its element and
 * loads it. Edits mark both the cache and the document as changed, and SaveAttributes writes the
 * ID and calls Save only when a change is pending, then clears the flag. The element ID is kept in
 * step with the document's ID hash through the ElementID setter and the Connect/Disconnect pair.
 */
using Jalterel.Core.ResourceStrings;
using System;
using Core.Sys.NoRes;
using Core.Sys.PCL;
using Core.Sys.PCL;

namespace Core.Sys.ScaledXML
{
    [Serializable]
    public abstract class ElementCache
    {
        [NotNull]
        internal Element _ele;
        string _eleID;


        protected abstract void Load();
        protected abstract void Save();
        protected abstract ElementCache Clone();
        protected abstract bool Compare( ElementCache peer );



        /// <summary>
        /// Load runs here through LoadAttributes, so it executes before the derived class's
        /// constructor body has run.
        /// </summary>
        protected  ElementCache( [NotNull] Element ele )
        {
            _ele = ele;
            ele._eleCache = this;
            LoadAttributes();
        }

        protected  ElementCache() { }


        protected internal Element Element
        {
            get { return _ele; }
        }

        protected bool Changed { get; private set; }
        protected void SetChanged() { Changed = true; _ele.Doc.SetChanged(); }

        protected internal string ElementID 
        { 
            get { return _eleID; }
            set
            {
                // Only a real change touches the hash: null removes the element's entry, any other
                // value registers it, and either way the cache and document are marked changed.
                if ( _eleID != value )
                {
                    _eleID = value;
                    if ( value == null )
                        _ele.Doc.RemoveFromHash( _ele );
                    else
                        _ele.Doc.AddToHash( _ele, value );
                    SetChanged();
                }
            }
        }



        internal void ConnectElementID()
        {
            if ( _eleID != null )
                _ele.Doc.AddToHash( _ele, _eleID );            
        }

        internal void DisconnectElementID()
        {
            if ( _eleID != null )
                _ele.Doc.RemoveFromHash( _eleID );     
        }
        

        internal void LoadAttributes()
        {
            Load();

            // An ID read from the element replaces the field; a missing ID leaves any earlier
            // value in place.
            var id = _ele.GetIDValue();
            if ( id != null )
                _eleID = id;
        }

        internal void SaveAttributes()
        {
            if ( Changed )
            {
                if ( _eleID != null )
                    _ele.SetAttributeValue( Element.ATTR_ID, _eleID );
                else
                    _ele.RemoveAttribute( Element.ATTR_ID );

                Save();

                Changed = false;
            }
        }

        internal ElementCache CloneAttributes()
        {
            var clone = Clone();

            if ( clone != null )
            {
                // Flagged as changed so the next SaveAttributes writes the copied state out.
                clone.Changed = true;
                clone._eleID = _eleID;
            }

            return clone;
        }

        internal bool CompareAttributes( [NotNull] ElementCache peer )
        {
            if ( _eleID != peer._eleID ) 
                return false;

            return Compare( peer );
        }
    }
}
