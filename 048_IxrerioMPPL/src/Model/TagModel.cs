/*
 * Wraps a single tag so its name and value can be edited, normalizing each on write and then
 * raising the matching event.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.PL;
using Core.Data;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.MP.PL.Model
{
    public class TagModel : IModel
    {
        public Action EventTagValueChanged;
        public Action EventTagNameChanged;

        /// <summary>
        /// Kept for presenters to query; the Name and Value setters here do not check it.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public string Name {
            get {
                return _tag.Name;
            }
            set {
                // Names are stored upper-case, so "size" is saved as "SIZE"; a null name stays
                // null.
                _tag.Name = value != null ? value.ToUpper() : null;
                if (EventTagNameChanged != null) {
                    EventTagNameChanged();
                }
            }
        }

        public PriceList PriceList { get; private set; }

        public string Value {
            get {
                return _tag.TagStringValue;
            }
            set {
                // The value is stored only after StandardizeCodeList has processed it, so reading
                // Value back may differ from what was assigned.
                _tag.SetValue(PriceList.StandardizeCodeList(value));
                if (EventTagValueChanged != null) {
                    EventTagValueChanged();
                }
            }
        }

        public TagModel(Tag t, PriceList list, bool readOnly)
        {
            if (t == null) {
                throw new System.ArgumentNullException("t");
            }
            if (list == null) {
                throw new System.ArgumentNullException("list");
            }
            _tag = t;
            PriceList = list;
            IsReadOnly = readOnly;
        }

        private readonly Tag _tag;
    }
}
