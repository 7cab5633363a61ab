/*
 * Represents one node of a nestable tree: a name attribute plus three child collections,
 * Attachments, Items and a Groups container of further Group elements, which is what lets groups
 * nest. Each child wrapper is built on first read with this group as its parent and cached in a
 * field. Setters hand the incoming value to Assign on that cached wrapper rather than replacing
 * the field. DestroySubElements drops all three cached fields.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Busi
{
    public partial class Group : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("GROUP");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        private Groups _groups;
        private Items _items;
        private Attachments _attachments;
        
        public Group() : base(TAG_ID)
        {
        }

        public Group([NotNullAttribute]Group peer) : base(peer)
        {
        }

        public string Name
        {
            get
            {
                return this.ReadString(ATTR_NAME);
            }
            set
            {
                this.Write(ATTR_NAME, value);
            }
        }

        [NotNullAttribute]
        public Attachments Attachments
        {
            get
            {
                // Builds the wrapper once; later reads return the same instance until
                // DestroySubElements clears the field.
                if (this._attachments == null)
                {
                    this._attachments = new Attachments(this);
                }
                return this._attachments;
            }
            set
            {
                // Reads through the getter so the wrapper exists first; the field keeps its own
                // object and value is only passed to Assign.
                this.Attachments.Assign(value);
            }
        }

        [NotNullAttribute]
        public Items Items
        {
            get
            {
                if (this._items == null)
                {
                    this._items =
                        new Items(this);
                }
                return this._items;
            }
            set
            {
                this.Items.Assign(value);
            }
        }

        [NotNullAttribute]
        public Groups Groups
        {
            get
            {
                if (this._groups == null)
                {
                    this._groups = new Groups(this);
                }
                return this._groups;
            }
            set
            {
                this.Groups.Assign(value);
            }
        }

        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            // Cleared after the base call so the next property read constructs a fresh wrapper
            // instead of returning the cached one.
            this._attachments = null;
            this._groups = null;
            this._items = null;
        }
    }
}
