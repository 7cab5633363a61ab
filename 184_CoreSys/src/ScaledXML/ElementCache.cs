/*
 * Derived classes cache an XML element's attributes and write them back when asked. The
 * constructor links the cache and the element both ways, then loads the attributes and picks up
 * any ID value the element carries. Edits go through SetChanged, which flags both this cache and
 * the owning document. SaveAttributes writes the ID attribute and calls Save only when something
 * changed. ElementID keeps the document's ID hash in step with the cached value.
 */
namespace Core.Sys.ScaledXML
{
    using JetBrains.Annotations;

    public abstract class ElementCache
    {
        /// <summary>
        /// The owning element; the constructor also sets the element's _eleCache back to this
        /// object.
        /// </summary>
        [NotNull]
        internal Element _ele;
        private string _eleID;

        protected internal Element Element
        {
            get
            {
                return _ele;
            }
        }

        protected bool Changed
        {
            get; private set;
        }

        /// <summary>
        /// Also flags the owning document, so a save there knows this element has pending attribute
        /// writes.
        /// </summary>
        protected void SetChanged()
        {
            Changed = true;
            _ele._doc.SetChanged();
        }

        /// <summary>
        /// Setting the same value does nothing; null removes the element from the document hash,
        /// anything else registers it under the new value, and either way SaveAttributes will then
        /// write or remove the ID attribute.
        /// </summary>
        protected internal string ElementID
        {
            get
            {
                return _eleID;
            }
            set
            {
                if (_eleID != value)
                {
                    _eleID = value;
                    if (value == null)
                    {
                        _ele._doc.RemoveFromHash(_ele);
                    }
                    else
                    {
                        _ele._doc.AddToHash(_ele, value);
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Re-registers the cached ID with the document hash without marking anything changed; it
        /// is a no-op when there is no ID.
        /// </summary>
        internal void ConnectElementID()
        {
            if (_eleID != null)
            {
                _ele._doc.AddToHash(_ele, _eleID);
            }
        }

        internal void DisconnectElementID()
        {
            if (_eleID != null)
            {
                _ele._doc.RemoveFromHash(_eleID);
            }
        }

        protected abstract void Load();
        protected abstract void Save();

        /// <summary>
        /// _ele must be set before LoadAttributes, because Load and GetIDValue both read the
        /// element.
        /// </summary>
        protected ElementCache([NotNull] Element ele)
        {
            _ele = ele;
            ele._eleCache = this;
            LoadAttributes();
        }

        /// <summary>
        /// Leaves _ele unset, so it must be assigned before any member that touches the element
        /// runs.
        /// </summary>
        protected ElementCache()
        {
        }

        // This is called when an element is first loaded.
        internal void LoadAttributes()
        {
            Load();
            // Check to see if there's a UID to set up.
            string id = _ele.GetIDValue();
            if (id != null)
            {
                // Writes the field directly rather than through ElementID, so loading neither
                // touches the hash nor marks a change; a null ID keeps any earlier value.
                _eleID = id;
            }
        }

        // This is called when an element's attribute's might be changed.
        internal void SaveAttributes()
        {
            // An unchanged cache skips writing entirely, so the element's attributes are left as
            // they are.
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

        protected abstract ElementCache Clone();

        /// <summary>
        /// The copy is flagged changed so its ID and attributes get written on its next
        /// SaveAttributes; a null from Clone is returned as is.
        /// </summary>
        internal ElementCache CloneAttributes()
        {
            var ret = Clone();
            if (ret != null)
            {
                ret.Changed = true;
                ret._eleID = _eleID;
            }
            return ret;
        }

        protected abstract bool Compare(ElementCache peer);
        /// <summary>
        /// The IDs must match before derived Compare runs, and two null IDs count as equal.
        /// </summary>
        internal bool CompareAttributes([NotNull] ElementCache peer)
        {
            if (_eleID != peer._eleID)
            {
                return false;
            }
            return Compare(peer);
        }
    }
}
