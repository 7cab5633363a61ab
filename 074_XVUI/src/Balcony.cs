/*
 * Keeps a vertical stack of BalconyItem rows whose first row serves as a template and add button.
 * AddBalconyFromIH builds that first row and rebuilds a flat description-to-tag lookup, and later
 * rows copy the first row's choice lists. Clicking the first row's button inserts a new row
 * directly below it, while clicking any other row removes that row; both restack the rows by Top
 * and grow or shrink Height by one row. SetBalconyItem fills rows from stored data, the getters
 * read values back with tags found through the lookup, CombineLikeItems merges matching rows, and
 * row changes are forwarded through BalconyItemChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.UI.Global;
using Core.UI;
using Core.Sys;
using System.Collections.Generic;
using Ixrerio.Data.XVRes;
using Core.UI.Extended;

namespace XV.UI
{
	public class Balcony : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// List order is display order; index 0 is the template row that the add and remove logic
        /// relies on.
        /// </summary>
        public List<BalconyItem> _alBalconyItems;

        /// <summary>
        /// Parallel to _tagList: the tag for a description sits at the same index, which GetTag
        /// depends on.
        /// </summary>
        private List<String> _descList;
        private List<String> _tagList;

        /// <summary>
        /// Copied onto every existing row and onto each row AddBalcony creates.
        /// </summary>
        private Boolean _allowChangedEvent;

        private System.ComponentModel.Container components;

        /// <summary>
        /// Button text given to rows created by AddBalcony.
        /// </summary>
        private static String REMOVE_TEXT
        {
            get { return XVRS.REMOVE; }
        }

        /// <summary>
        /// Raised when any row reports a change, and also when a checked row is removed.
        /// </summary>
        public event EventHandler BalconyItemChanged;

        //Default Constructor
        public Balcony()
		{
			// The row list is created by Initialize; the lookup lists are created afterwards.
			InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
			Initialize();
            _descList = new List<String>();
            _tagList = new List<String>();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void Initialize()
		{
            _alBalconyItems = new List<BalconyItem>();
		}


        /// <summary>
        /// Takes the parent's background color before striping, so odd rows blend with the parent.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            //Bubble up the background color.
            if (Parent != null)
                BackColor = Parent.BackColor;
            ResetColors();
        }

        /// <summary>
        /// Even rows get the system Control color and odd rows the control's own color; with three
        /// rows, rows 0 and 2 are Control-colored.
        /// </summary>
        private void ResetColors()
        {
            for (int i = 0; i < _alBalconyItems.Count; i++)
            {
                BalconyItem item = _alBalconyItems[i];
                if (i % 2 == 0)
                {
                    item.BackColor = Color.FromKnownColor(KnownColor.Control);
                }
                else
                {
                    item.BackColor = BackColor;
                }
            }
        }

        /// <summary>
        /// Appends descriptions and tags separately, so the pairing holds only if each call passes
        /// lists of equal length.
        /// </summary>
        public void AddDescTag( List<String> descArray, List<String> tagArray )
        {
            foreach( String desc in descArray )
                _descList.Add( desc );

            foreach( String tag in tagArray )
                _tagList.Add( tag );
        }

        /// <summary>
        /// IndexOf picks the first matching description, so a description repeated across the
        /// material, size and railing lists maps to its first tag; an unknown description gives
        /// index -1, and the list indexer throws.
        /// </summary>
        public String GetTag( String desc )
        {
            return _tagList[ _descList.IndexOf( desc ) ];
        }

        /// <summary>
        /// Applies to existing rows and, through the field, to rows added later.
        /// </summary>
        public void AllowChangedEvent( Boolean allow )
        {
            _allowChangedEvent = allow;
            foreach( BalconyItem item in _alBalconyItems )
                item._allowChangedEvent = allow;
        }

        /// <summary>
        /// The first row's button adds a row and every other row's button removes itself; a checked
        /// row raises the change event before it goes.
        /// </summary>
        private void AddBalconyResponse(object sender, EventArgs e)
        {
            BalconyItem item = (BalconyItem)sender;

            if (_alBalconyItems.IndexOf(item) == 0) //it's the top row
            {
                AddBalcony( false );
            }
            else
            {
                if(item.Checked)
                    BalconyItemChangedResponse(sender, e);

                RemoveBalcony(item);
            }
        }

        private void BalconyItemChangedResponse(object sender, EventArgs e)
        {
            if (BalconyItemChanged != null)
                BalconyItemChanged(sender, e);
        }


        /// <summary>
        /// Replaces the lookup with the material, size and railing lists in that order and builds
        /// the template row at the origin with the first entry of each list selected.
        /// </summary>
        public void AddBalconyFromIH( List<String> material, List<String> materialTag, List<String> size, List<String> sizeTag, List<String> railing, List<String> railingTag )
        {
            BalconyItem item = new BalconyItem();

            _descList.Clear();
            _tagList.Clear();

            AddDescTag( material, materialTag );
            AddDescTag( size, sizeTag );
            AddDescTag( railing, railingTag );

            item.AddMaterialItems( material.ToArray() );
            item.MaterialSelectedIndex = 0;
            item.AddSizeItems( size.ToArray() );
            item.SizeSelectedIndex = 0;
            item.AddRailingWallTypeItems( railing.ToArray() );
            item.RailingSelectedIndex = 0;
            item.Location = new Point(0, 0);

            RegisterAddRemoveEvent(item);
            RegisterBalconyItemChangedEvent(item);

            _alBalconyItems.Add(item);
            Controls.Add(item);
        }

        /// <summary>
        /// During loading the new row is appended at the end and left unchecked; otherwise it goes
        /// directly below the template and is checked. With three rows 25 pixels high, inserting at
        /// 1 puts the new row at 25 and moves the old rows 1 and 2 to 50 and 75.
        /// </summary>
        private void AddBalcony(Boolean loading)
        {
            BalconyItem item = new BalconyItem();
            BalconyItem toClone = _alBalconyItems[0];

            int newPos;

            if (!loading)
            {
                newPos = 1;
            }
            else
            {
                newPos = _alBalconyItems.Count;
            }

            item.AddMaterialItems( toClone.GetMaterialItems().ToArray() );
            item.MaterialSelectedIndex = 0;
            item.AddSizeItems( toClone.GetSizeItems().ToArray() );
            item.SizeSelectedIndex = 0;
            item.AddRailingWallTypeItems( toClone.GetRailingWallTypeItems().ToArray() );
            item.RailingSelectedIndex = 0;
            item._allowChangedEvent = _allowChangedEvent;
            item.AddRemoveText = REMOVE_TEXT;

            item.Top = toClone.Bottom;

            //resize our height since we added a row
            Height += item.Height;

            RegisterAddRemoveEvent(item);
            RegisterBalconyItemChangedEvent(item);

            if (!loading)
                item.Checked = true;

            _alBalconyItems.Insert(newPos, item); //add the new BalconyItem

            //reposition the rest
            for (int i = newPos; i < _alBalconyItems.Count; i++)
            {
                BalconyItem item2 = _alBalconyItems[i];
                BalconyItem item1 = _alBalconyItems[i - 1];
                item2.Top = item1.Bottom;
                _alBalconyItems[i] = item2;
            }

            Controls.Add(item);
        
            ResetTabOrder();
        }

        /// <summary>
        /// Rows from the removed index onward move up to close the gap; removal is only triggered
        /// from rows other than the first, so that index is at least 1.
        /// </summary>
        private void RemoveBalcony(BalconyItem item)
        {
            int index = _alBalconyItems.IndexOf(item);
            Height = Height - item.Height;
            _alBalconyItems.Remove(item);

            for (int i = index; i < _alBalconyItems.Count; i++)
            {
                BalconyItem item2 = _alBalconyItems[i];
                BalconyItem item1 = _alBalconyItems[i - 1];
                item2.Top = item1.Bottom;
                _alBalconyItems[i] = item2;
            }

            Controls.Remove(item);
        }

        /// <summary>
        /// Tab order follows list order.
        /// </summary>
        public void ResetTabOrder()
        {
            for (int i = 0; i < _alBalconyItems.Count; i++)
            {
                BalconyItem item = _alBalconyItems[i];
                item.TabIndex = i;
            }
        }

        /// <summary>
        /// Height shrinks to one row before the list is emptied, so at least one row must exist;
        /// all child controls, the template included, are removed.
        /// </summary>
        public void Clear()
        {
            Height = _alBalconyItems[0].Height;
            this.Controls.Clear();
            _alBalconyItems.Clear();
        }

        /// <summary>
        /// The first stored balcony fills the template row; each later one is appended as an
        /// unchecked row. Three stored entries end up in rows 0, 1 and 2.
        /// </summary>
        public void SetBalconyItem( String material, String size, String railing, int balconyCount, Boolean first )
        {
            BalconyItem item;

            if( first ) {
                item = _alBalconyItems[0];
            } else {
                AddBalcony( true );
                item = _alBalconyItems[_alBalconyItems.Count - 1];
            }

            item.MaterialDesc = material;
            item.SizeDesc = size;
            item.RailingDesc = railing;
            item.BalconyCount = balconyCount;
        }

        public String GetBalconyItemMaterialDesc( int index )
        {
            BalconyItem item = _alBalconyItems[index];
            return item.MaterialDesc;
        }

        /// <summary>
        /// The tag comes from the current description through GetTag.
        /// </summary>
        public String GetBalconyItemMaterialTag( int index )
        {
            BalconyItem item = _alBalconyItems[index];
            return GetTag(item.MaterialDesc);
        }

        public String GetBalconyItemSizeDesc( int index )
        {
            BalconyItem item = _alBalconyItems[index];
            return item.SizeDesc;
        }

        public String GetBalconyItemSizeTag( int index )
        {
            BalconyItem item = _alBalconyItems[index];
            return GetTag(item.SizeDesc);
        }

        public String GetBalconyItemRailingDesc( int index )
        {
            BalconyItem item = _alBalconyItems[index];
            return item.RailingDesc;
        }

        public String GetBalconyItemRailingTag( int index )
        {
            BalconyItem item = _alBalconyItems[index];
            return GetTag(item.RailingDesc);
        }

        public int GetCount( int index )
        {
            BalconyItem item = _alBalconyItems[index];
            return item.BalconyCount;
        }

        /// <summary>
        /// For each row, every other matching row is folded into it and removed from both the
        /// controls and the list; count and j are decremented so the row that slides into position
        /// j is still checked. Matching rows 0 and 2 with counts 2 and 3 leave row 0 with a count
        /// of 5.
        /// </summary>
        public void CombineLikeItems()
        {
            int count = _alBalconyItems.Count;
            for (int i = 0; i < count; i++)
            {
                BalconyItem item1 = _alBalconyItems[i];

                for (int j = 0; j < count; j++)
                {
                    BalconyItem item2 = _alBalconyItems[j];
                    if (i != j && item1.Matches(item2))
                    {
                        item1.BalconyCount += item2.BalconyCount;
                        Controls.Remove(item2);
                        _alBalconyItems.RemoveAt(j);
                        count--;
                        j--;
                    }
                }
            }
        }

        private void RegisterAddRemoveEvent(BalconyItem item)
        {
            // Add/remove clicks from every row go to one handler, which tells rows apart by their
            // list index.
            item.AddRemoveClicked += new EventHandler(AddBalconyResponse);
        }

        private void RegisterBalconyItemChangedEvent(BalconyItem item)
        {
            item.BalconyItemChanged += new EventHandler(BalconyItemChangedResponse);
        }

        #region Component Designer generated code
		
        /// <summary>
        /// Sets the font and a one-row default size; rows are added at runtime.
        /// </summary>
        private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Balcony
			// 
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Name = "Balcony";
			this.Size = new System.Drawing.Size(802, 25);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
