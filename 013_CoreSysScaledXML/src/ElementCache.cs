/*
 * An abstract cache of one element's attributes. The constructor links the cache to its element
 * through the element's _eleCache field, then loads values through the subclass Load and the
 * element's ID value. Edits go through SetChanged, which marks both the cache and the owning
 * document. SaveAttributes writes back only while the cache is marked changed. The ID is mirrored
 * in the document's hash: the ElementID setter adds or removes the hash entry, and
 * ConnectElementID and DisconnectElementID register or drop an ID loaded without the setter.
 */
using System;
using Core.Sys.NoRes;
using Core.Sys.PCL;

namespace Core.Sys.ScaledXML
{
    [Serializable]
    public abstract class ElementCache
    {
        [NotNull]
        internal Element _ele;
        private string _eleID;
        protected abstract void Load();
        protected abstract void Save();
        protected abstract ElementCache Clone();
        protected abstract bool Compare(ElementCache peer);
        /// <summary>
        /// Load runs inside this base constructor, so a subclass's constructor body has not yet run
        /// when its Load override executes.
        /// </summary>
        protected ElementCache([NotNull]Element ele)
        {
            _ele = ele;
            ele._eleCache = this;
            LoadAttributes();
        }
        /// <summary>
        /// Leaves _ele unset, so members that reach _ele.Doc cannot be used until an element is
        /// assigned.
        /// </summary>
        protected ElementCache()
        {
        }
        protected internal Element Element
        {
            get
            {
                return _ele;
            }
        }
        protected bool Changed { get; private set; }
        protected void SetChanged()
        {
            Changed = true;
            _ele.Doc.SetChanged();
        }
        protected internal string ElementID
        {
            get
            {
                return _eleID;
            }
            set
            {
                // Setting the same ID again neither touches the hash nor marks the cache changed.
                if (_eleID != value)
                {
                    _eleID = value;
                    if (value == null)
                    {
                        _ele.Doc.RemoveFromHash(_ele);
                    }
                    else
                    {
                        _ele.Doc.AddToHash(_ele, value);
                    }
                    SetChanged();
                }
            }
        }

        internal void ConnectElementID()
        {
            if (_eleID != null)
            {
                _ele.Doc.AddToHash(_ele, _eleID);
            }
        }

        internal void DisconnectElementID()
        {
            if (_eleID != null)
            {
                _ele.Doc.RemoveFromHash(_eleID);
            }
        }

        internal void LoadAttributes()
        {
            Load();
            var id = _ele.GetIDValue();
            // A null ID from the element keeps any ID already cached, so reloading never clears
            // it.
            if (id != null)
            {
                _eleID = id;
            }
        }

        internal void SaveAttributes()
        {
            // Writes nothing unless something was changed since the last save; the ID attribute is
            // written, or removed when the ID is null, before the subclass Save.
            if (Changed)
            {
                if (_eleID != null)
                {
                    _ele.SetAttributeValue(Element.ATTR_ID, _eleID);
                }
                else
                {
                    _ele.RemoveAttribute(Element.ATTR_ID);
                }
                Save();
                Changed = false;
            }
        }

        internal ElementCache CloneAttributes()
        {
            var newEleCache = Clone();
            if (newEleCache != null)
            {
                // The clone is marked changed so its first SaveAttributes writes everything out;
                // the ID is copied past the setter, so it is not added to the document hash here.
                newEleCache.Changed = true;
                newEleCache._eleID = _eleID;
            }
            return newEleCache;
        }

        internal bool CompareAttributes([NotNull] ElementCache peer)
        {
            // IDs are compared as strings first; the subclass Compare runs only when they match.
            if (_eleID != peer._eleID)
            {
                return false;
            }
            return Compare(peer);
        }
    }
}
