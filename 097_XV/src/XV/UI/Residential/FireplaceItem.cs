/*
 * Implements a user control for one fireplace entry: a type dropdown, a more/less detail button
 * that shows or hides an options picklist, and an add/remove link. PopulateData caches the option
 * arrays and fills both the dropdown and the picklist. The Get methods later read selections and
 * counts back, combining the cached arrays with live picklist values. User actions on the child
 * controls are re-raised as this control's own events (changed, add/remove clicked, more detail
 * clicked, scroll into view). Showing or hiding the picklist resizes the control's height so a
 * parent can restack its items.
 */
using Core.Sys;
using Core.UI;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data;
using Ixrerio.Data.XVRes;

namespace XV.UI.Residential
{
	public delegate void FireplaceAddRemoveClickedEventHandler(object sender, EventArgs e);
	public delegate void FireplaceMoreDetailClickedEventHandler(object sender, EventArgs e);
	public delegate void FireplaceItemChangedEventHandler(object sender, EventArgs e);
	public delegate void FireplaceItemScrollIntoViewEventHandler(object sender);

	public class FireplaceItem : UserControl
	{
		private const int SCROLL_BAR_ADJUST = 20;

		private ComboBox _cmbFireplaceType;
		private LinkLabel _lblAddRemove;
		private Picklist _pklstAdditionalFireplaceOptions;
		private Container components = null;

		// data
		private string[] _optionGroups;
		/// <summary>
		/// Together with _optionGroups above, these are parallel arrays filled by PopulateData.
		/// Index i of each array describes the same option, and GetFireplaceOption and the
		/// comma-joining Get methods read them back by index.
		/// </summary>
		private string[] _optionGroupsDisp;
		private string[] _optionDescs;
		private string[] _optionDisps;
		private string[] _optionTags;
		private int[] _optionValues;

		/// <summary>
		/// Running width passed by ref to every FormUtils.AdjustDropdownWidth call from this
		/// control; it is not reset when PopulateFireplaceTypes clears the items.
		/// </summary>
		private int _greatestWidth;
		private MoreLessDetailButton _btnMoreLessDetail;
		/// <summary>
		/// Stays -1 until a caller assigns Key; this control only stores and returns it.
		/// </summary>
		private int _key = -1;
		public event FireplaceAddRemoveClickedEventHandler AddRemoveClicked;
		public event FireplaceMoreDetailClickedEventHandler MoreDetailClicked;
		public event FireplaceItemChangedEventHandler FireplaceItemChanged;
		public event FireplaceItemScrollIntoViewEventHandler FireplaceItemScrollIntoView;
		private static string LESS_DETAIL
			{
			get
				{
				return XVRS.LESS_DETAIL;
				}
			}
		private static string MORE_DETAIL
			{
			get
				{
				return XVRS.MORE_DETAIL;
				}
			}

		public FireplaceItem()
		{
			// This call is required by the Windows.Forms Designer.
			SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			InitializeComponent();
			LanguageReplacer.Replace( this );

			// Items are DictionaryEntry values, so the dropdown shows each entry's Value text
			// while FireplaceType and GetFireplaceTypes work with its Key.
			this._cmbFireplaceType.DisplayMember = "Value";
			this._cmbFireplaceType.ValueMember = "Key";
			this._cmbFireplaceType.SelectedIndexChanged += new EventHandler(this._cmbFireplaceType_SelectedIndexChanged);
			this._cmbFireplaceType.GotFocus += new EventHandler(this._cmbFireplaceType_GotFocus);
			this._pklstAdditionalFireplaceOptions.PicklistChanged += new PicklistChangedEventHandler(this._pklstAdditionalFireplaceOptions_PicklistChanged);
			// InitializeComponent set fixed English captions; these lines replace them with the
			// XVRS texts.
			this._btnMoreLessDetail.Text = MORE_DETAIL;
			this._btnMoreLessDetail.TextLess = XVRS.LESS_DETAIL;
			this._btnMoreLessDetail.TextMore = XVRS.MORE_DETAIL;
			// Sizes the button to fit the longer of its two captions plus 27 px, e.g. captions
			// measuring 62 and 70 px give a 97 px button. The add/remove link is then placed 4 px
			// to the right of it, so a longer caption does not overlap the link.
			int lessWidth = TextRenderer.MeasureText( this._btnMoreLessDetail.TextLess, this._btnMoreLessDetail.Font ).Width;
			int moreWidth = TextRenderer.MeasureText( this._btnMoreLessDetail.TextMore, this._btnMoreLessDetail.Font ).Width;
			int width = Math.Max( lessWidth, moreWidth ) + 27;
			this._btnMoreLessDetail.Width = width;
			this._lblAddRemove.Left = this._btnMoreLessDetail.Right + 4;
		}
		// Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		// InitializeComponent
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager( typeof( FireplaceItem ) );
			this._cmbFireplaceType = new ComboBox();
			this._lblAddRemove = new LinkLabel();
			this._pklstAdditionalFireplaceOptions = new Picklist();
			this._btnMoreLessDetail = new MoreLessDetailButton();
			this.SuspendLayout();
			// 
			// _cmbFireplaceType
			// 
			this._cmbFireplaceType.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbFireplaceType.Location = new Point( 8, 8 );
			this._cmbFireplaceType.Name = "_cmbFireplaceType";
			this._cmbFireplaceType.Size = new Size( 198, 21 );
			this._cmbFireplaceType.TabIndex = 0;
			// 
			// _lblAddRemove
			// 
			this._lblAddRemove.Location = new Point( 312, 11 );
			this._lblAddRemove.Name = "_lblAddRemove";
			this._lblAddRemove.Size = new Size( 82, 16 );
			this._lblAddRemove.TabIndex = 2;
			this._lblAddRemove.TabStop = true;
			this._lblAddRemove.Text = "Add";
			this._lblAddRemove.LinkClicked += new LinkLabelLinkClickedEventHandler( this._lblAddRemove_LinkClicked );
			// 
			// _pklstAdditionalFireplaceOptions
			// 
			this._pklstAdditionalFireplaceOptions.AddRemoveButton = true;
			this._pklstAdditionalFireplaceOptions.AddRemoveLeft = 432;
			this._pklstAdditionalFireplaceOptions.AddRemoveSecondColumnLeft = 426;
			this._pklstAdditionalFireplaceOptions.AllowPast100 = false;
			this._pklstAdditionalFireplaceOptions.AllowUnder100 = false;
			this._pklstAdditionalFireplaceOptions.AlternatingBackColor = SystemColors.Control;
			this._pklstAdditionalFireplaceOptions.CheckBox = true;
			this._pklstAdditionalFireplaceOptions.CheckBoxLeft = 10;
			this._pklstAdditionalFireplaceOptions.CheckBoxSecondColumnWidth = 152;
			this._pklstAdditionalFireplaceOptions.CheckBoxWidth = 152;
			this._pklstAdditionalFireplaceOptions.ComboBox = true;
			this._pklstAdditionalFireplaceOptions.ComboBoxLeft = 172;
			this._pklstAdditionalFireplaceOptions.ComboBoxSecondColumnLeft = 172;
			this._pklstAdditionalFireplaceOptions.ComboBoxSecondColumnWidth = 152;
			this._pklstAdditionalFireplaceOptions.ComboBoxWidth = 152;
			this._pklstAdditionalFireplaceOptions.DistributePercentsOverGroupsOnly = false;
			this._pklstAdditionalFireplaceOptions.Location = new Point( 8, 40 );
			this._pklstAdditionalFireplaceOptions.Name = "_pklstAdditionalFireplaceOptions";
			this._pklstAdditionalFireplaceOptions.NumberOfPicklistItems = 0;
			this._pklstAdditionalFireplaceOptions.OneColumn = true;
			this._pklstAdditionalFireplaceOptions.Percent = false;
			this._pklstAdditionalFireplaceOptions.PercentSignSecondColumnLeft = 400;
			this._pklstAdditionalFireplaceOptions.PicklistItemHeight = 25;
			this._pklstAdditionalFireplaceOptions.SecondColumnLeft = 0;
			this._pklstAdditionalFireplaceOptions.ShowErrorIcons = false;
			this._pklstAdditionalFireplaceOptions.Size = new Size( 472, 56 );
			this._pklstAdditionalFireplaceOptions.SquareFootageSecondColumnLeft = 400;
			this._pklstAdditionalFireplaceOptions.SuspendColumnProperties = false;
			this._pklstAdditionalFireplaceOptions.SuspendTotalLabelsVisibilites = false;
			this._pklstAdditionalFireplaceOptions.TabIndex = 3;
			this._pklstAdditionalFireplaceOptions.UpDown = true;
			this._pklstAdditionalFireplaceOptions.UpDownDecrement = 1;
			this._pklstAdditionalFireplaceOptions.UpDownIncrement = 1;
			this._pklstAdditionalFireplaceOptions.UpDownLeft = 358;
			this._pklstAdditionalFireplaceOptions.UpDownMax = 100;
			this._pklstAdditionalFireplaceOptions.UpDownMaxLength = 3;
			this._pklstAdditionalFireplaceOptions.UpDownMin = 0;
			this._pklstAdditionalFireplaceOptions.UpDownSecondColumnLeft = 358;
			this._pklstAdditionalFireplaceOptions.UpDownSecondColumnWidth = 42;
			this._pklstAdditionalFireplaceOptions.UpDownUseCommas = false;
			this._pklstAdditionalFireplaceOptions.UpDownWidth = 42;
			this._pklstAdditionalFireplaceOptions.UseSecondColumnProperties = false;
			this._pklstAdditionalFireplaceOptions.UseSystemColors = true;
			this._btnMoreLessDetail.FlatStyle = FlatStyle.System;
			this._btnMoreLessDetail.Image = ((Image)( resources.GetObject( "_btnMoreLessDetail.Image" ) ));
			this._btnMoreLessDetail.ImageAlign = ContentAlignment.MiddleRight;
			this._btnMoreLessDetail.Location = new Point( 212, 5 );
			this._btnMoreLessDetail.MoreDetail = true;
			this._btnMoreLessDetail.Name = "_btnMoreLessDetail";
			this._btnMoreLessDetail.Size = new Size( 94, 24 );
			this._btnMoreLessDetail.TabIndex = 1;
			this._btnMoreLessDetail.Text = "More Detail";
			this._btnMoreLessDetail.TextAlign = ContentAlignment.MiddleLeft;
			this._btnMoreLessDetail.TextLess = "Less Detail";
			this._btnMoreLessDetail.TextMore = "More Detail";
			this._btnMoreLessDetail.Click += new EventHandler( this._btnMoreLessDetail_Click );
			// 
			// FireplaceItem
			// 
			this.Controls.Add( this._btnMoreLessDetail );
			this.Controls.Add( this._pklstAdditionalFireplaceOptions );
			this.Controls.Add( this._lblAddRemove );
			this.Controls.Add( this._cmbFireplaceType );
			this.Name = "FireplaceItem";
			this.Size = new Size( 488, 104 );
			this.ResumeLayout( false );

		}

		public bool IsAddItem { get; set; }
		public string AddRemoveText { get { return _lblAddRemove.Text; } set { _lblAddRemove.Text = value; } }
		public string FireplaceType
		{
			get
			{
				// Unboxes the selected DictionaryEntry, so it needs a selection: with SelectedItem
				// null the cast throws.
				return ((DictionaryEntry)_cmbFireplaceType.SelectedItem).Key.ToString();
			}
			set
			{
				// Every item is compared, so with duplicate keys the last match stays selected; a
				// value matching no key leaves the selection as it was.
				foreach( DictionaryEntry entry in _cmbFireplaceType.Items )
				{
					if( entry.Key.ToString() == value )
					{
						_cmbFireplaceType.SelectedItem = entry;
					}
				}
			}
		}
		/// <summary>
		/// Reads the picklist's item list directly, so options added through AddFireplaceOption are
		/// counted too.
		/// </summary>
		public int FireplaceOptionCount { get { return _pklstAdditionalFireplaceOptions._picklistItemList.Count; } }
		public int FireplaceTypeCount { get { return _cmbFireplaceType.Items.Count; } }
		public int FireplaceTypeSelectedIndex { get { return _cmbFireplaceType.SelectedIndex; } set { _cmbFireplaceType.SelectedIndex = value; } }
		public bool InMoreDetailState { get { return _btnMoreLessDetail.MoreDetail; } set { _btnMoreLessDetail.MoreDetail = value; } }
		public int Key { get { return _key; } set { _key = value; } }
		/// <summary>
		/// True while the button shows the MORE_DETAIL caption, which is while the options are
		/// hidden; GetMoreDetailShowing returns the opposite.
		/// </summary>
		public bool MoreDetail { get { return _btnMoreLessDetail.Text == MORE_DETAIL; } }
		public string MoreDetailText { get { return _btnMoreLessDetail.Text; } set { _btnMoreLessDetail.Text = value; } }

		// _btnMoreLessDetail_Click
		private void _btnMoreLessDetail_Click( object sender, EventArgs e )
		{
			// Branches on the button's MoreDetail flag as it reads when this handler runs: false
			// opens the options and true closes them. In both cases MoreDetailClicked is raised
			// afterwards.
			if( _btnMoreLessDetail.MoreDetail == false )
			{
				ShowFireplaceOptions();
			}
			else
			{
				HideFireplaceOptions();
			}
			OnMoreDetailClicked();
			// Scrolling is requested only for a non-null sender; calling this handler with null
			// toggles the options and notifies listeners without asking the parent to scroll.
			if( sender != null )
			{
				OnFireplaceItemScrollIntoView( sender );
			}
		}

		// _cmbFireplaceType_GotFocus
		private void _cmbFireplaceType_GotFocus( object sender, EventArgs e )
		{
			// Forwards the combo's focus as this control's own GotFocus, so parents watching the
			// FireplaceItem see it.
			this.OnGotFocus( e );
		}

		// _cmbFireplaceType_SelectedIndexChanged
		private void _cmbFireplaceType_SelectedIndexChanged( object sender, EventArgs e )
		{
			OnFireplaceItemChanged();
		}

		// _pklstAdditionalFireplaceOptions_PicklistChanged
		private void _pklstAdditionalFireplaceOptions_PicklistChanged( object sender, PicklistChangedEventArgs e )
		{
			OnFireplaceItemChanged();
		}

		// _lblAddRemove_LinkClicked
		private void _lblAddRemove_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			OnAddRemoveClicked();
		}

		// AddFireplaceOption
		public void AddFireplaceOption( string group, string desc, string tag )
		{
			// An empty group adds an ungrouped item; otherwise the item is filed under the group.
			// Each item starts at value 0 and, unlike in PopulateData, is not recorded in the
			// cached option arrays.
			if( group.Length == 0 )
			{
				_pklstAdditionalFireplaceOptions.AddPicklistItem( desc, tag, 0, true );
			}
			else
			{
				_pklstAdditionalFireplaceOptions.AddPicklistItem( group, desc, tag, 0, true );
			}
		}

		// AddFireplaceType
		public void AddFireplaceType( DictionaryEntry type )
		{
			_cmbFireplaceType.Items.Add( type );
			if( _cmbFireplaceType != null )
			{
				FormUtils.AdjustDropdownWidth( _cmbFireplaceType, type.Value.ToString(), ref _greatestWidth );
			}
		}

		// GetFireplaceOption
		public void GetFireplaceOption( ref string group, ref string groupDisp, ref string desc,
			ref string disp, ref string tag, int index )
		{
			// desc and tag come from the picklist item, while group, groupDisp and disp come from
			// the cached arrays at the same index. This relies on the picklist order matching the
			// arrays, as PopulateFireplaceOptions builds it.
			PicklistItem pi = _pklstAdditionalFireplaceOptions._picklistItemList[index];
			group = this._optionGroups[index];
			groupDisp = this._optionGroupsDisp[index];
			desc = pi.CheckBoxText;
			disp = _optionDisps[index];
			tag = pi.Key;
		}

		// GetFireplaceType
		public DictionaryEntry GetFireplaceType( int index )
		{
			return (DictionaryEntry)_cmbFireplaceType.Items[index];
		}

		// GetFireplaceTypes
		public string GetFireplaceTypes()
		{
			// Joins the keys with commas, e.g. keys A, B and C give "A,B,C"; an empty dropdown
			// gives "".
			string types = "";
			int count = _cmbFireplaceType.Items.Count;
			for( int i = 0; i < count; i++ )
			{
				if (i != 0)
				{
					types += ",";
				}
				types += ((DictionaryEntry)_cmbFireplaceType.Items[i]).Key.ToString();
			}
			return types;
		}

		// GetLessDetailText
		public string GetLessDetailText()
		{
			return LESS_DETAIL;
		}

		// GetMoreDetailShowing
		public bool GetMoreDetailShowing()
		{
			return ( !this.MoreDetail );
		}

		// GetOptionDescs
		public string GetOptionDescs()
		{
			string descs = "";
			// Needs PopulateData to have run, because _optionDescs is null before that; an empty
			// array yields "".
			int count = _optionDescs.Length;
			for( int i = 0; i < count; i++ )
			{
				if (i != 0)
				{
					descs += ",";
				}
				descs += _optionDescs[i];
			}
			return descs;
		}

		// GetOptionGroups
		public string GetOptionGroups()
		{
			string groups = "";
			// Same join as GetOptionDescs, over the cached groups.
			int count = _optionGroups.Length;
			for( int i = 0; i < count; i++ )
			{
				if (i != 0)
				{
					groups += ",";
				}
				groups += _optionGroups[i];
			}
			return groups;
		}

		// GetOptionTags
		public string GetOptionTags()
		{
			string tags = "";
			// Returns the cached tags as passed to PopulateData, not the keys currently held in
			// the picklist.
			int count = _optionTags.Length;
			for( int i = 0; i < count; i++ )
			{
				if (i != 0)
				{
					tags += ",";
				}
				tags += _optionTags[i];
			}
			return tags;
		}

		// GetOptionValues
		public string GetOptionValues()
		{
			string values = "";
			// Loops over _optionValues but looks each value up by _optionTags[i], so the tags
			// array must be at least as long. The numbers returned are the picklist's current
			// values, not the initial ones: tags X and Y currently at 2 and 0 give "2,0".
			int count = _optionValues.Length;
			for( int i = 0; i < count; i++ )
			{
				string key = _optionTags[i];
				int val = _pklstAdditionalFireplaceOptions.GetValueByKey( key );
				if (i != 0)
				{
					values += ",";
				}
				values += val.ToString();
			}
			return values;
		}

		// GetValueByKey
		public int GetValueByKey( string key )
		{
			return _pklstAdditionalFireplaceOptions.GetValueByKey( key );
		}

		// HideFireplaceOptions
		public void HideFireplaceOptions()
		{
			_pklstAdditionalFireplaceOptions.Visible = false;
			_btnMoreLessDetail.Text = MORE_DETAIL;
			// Shrinks the control to end where the picklist begins (40 px with the designer
			// layout), which drops the space the hidden list used.
			this.Height = _pklstAdditionalFireplaceOptions.Top;
		}

		// OnAddRemoveClicked
		protected virtual void OnAddRemoveClicked()
		{
			// Each raiser invokes its event only when a handler is attached, passing this control
			// and a new EventArgs.
			if (AddRemoveClicked != null)
			{
				AddRemoveClicked( this, new EventArgs() );
			}
		}

		// OnFireplaceItemChanged
		protected virtual void OnFireplaceItemChanged()
		{
			if (FireplaceItemChanged != null)
			{
				FireplaceItemChanged( this, new EventArgs() );
			}
		}

		// OnMoreDetailClicked
		protected virtual void OnMoreDetailClicked()
		{
			if (MoreDetailClicked != null)
			{
				MoreDetailClicked( this, new EventArgs() );
			}
		}

		// OnFireplaceItemScrollIntoView
		private void OnFireplaceItemScrollIntoView( [ NotNull ] object sender )
		{
			// Unlike the other raisers, this one passes the clicked control as sender (the detail
			// button) rather than this control.
			if( FireplaceItemScrollIntoView != null )
			{
				FireplaceItemScrollIntoView( sender );
			}
		}

		// PopulateData
		public void PopulateData( DictionaryEntry[] fireplaceTypes, string[] optionGroups, string[] optionGroupsDisp, string[] optionDescs, string[] optionDisps, string[] optionTags, int[] optionValues )
		{
			// Caches the arrays before filling the controls, so later Get calls can index them.
			// The cached values stay the initial ones; current values come from the picklist.
			_optionGroups = optionGroups;
			_optionGroupsDisp = optionGroupsDisp;
			_optionDescs = optionDescs;
			_optionDisps = optionDisps;
			_optionTags = optionTags;
			_optionValues = optionValues;
			PopulateFireplaceTypes( fireplaceTypes );
			PopulateFireplaceOptions( optionGroupsDisp, optionDisps, optionTags, optionValues );
		}

		// PopulateFireplaceOptions
		public void PopulateFireplaceOptions( string[] optionsGroupsDisp, string[] optionDisps, string[] optionTags, int[] optionValues )
		{
			_pklstAdditionalFireplaceOptions.ClearPicklist();
			// The count is taken from the group-display array, so the other three arrays must be
			// at least as long. Clearing the picklist first makes a repeat call replace the items
			// rather than append to them.
			int count = optionsGroupsDisp.Length;
			for( int i = 0; i < count; i++ )
			{
				string groupDisp = optionsGroupsDisp[i];
				string disp = optionDisps[i];
				string tag = optionTags[i];
				int value = optionValues[i];
				if( groupDisp.Length == 0 )
				{
					_pklstAdditionalFireplaceOptions.AddPicklistItem( disp, tag, value, true );
				}
				else
				{
					_pklstAdditionalFireplaceOptions.AddPicklistItem( groupDisp, disp, tag, value, true );
				}
			}
		}

		// PopulateFireplaceTypes
		public void PopulateFireplaceTypes( DictionaryEntry[] fireplaceTypes )
		{
			// Clearing does not reset _greatestWidth, so the dropdown keeps any width it grew to
			// earlier.
			_cmbFireplaceType.Items.Clear();
			int count = fireplaceTypes.Length;
			for( int i = 0; i < count; i++ )
			{
				if( _cmbFireplaceType != null )
				{
					_cmbFireplaceType.Items.Add( fireplaceTypes[i] );
					FormUtils.AdjustDropdownWidth( _cmbFireplaceType, fireplaceTypes[i].Value.ToString(), ref _greatestWidth );
				}
			}
		}

		// SetEnabled
		public void SetEnabled( bool enabled )
		{
			_cmbFireplaceType.Enabled = enabled;
			_pklstAdditionalFireplaceOptions.Enabled = enabled;
			_lblAddRemove.Enabled = enabled;
			// The detail button is left enabled whatever the argument, so the picklist can still
			// be shown or hidden.
			_btnMoreLessDetail.Enabled = true;
		}

		// SetAddEnabled
		public void SetAddEnabled(bool enabled)
		{
			_lblAddRemove.Enabled = enabled;
		}
		// SetFireplaceTypeFocus
		public void SetFireplaceTypeFocus()
		{
			_cmbFireplaceType.Focus();
		}

		// ShowFireplaceOptions
		public void ShowFireplaceOptions()
		{
			_pklstAdditionalFireplaceOptions.Visible = true;
			_btnMoreLessDetail.Text = LESS_DETAIL;
			// Grows the control down to the picklist's bottom edge (96 px with the designer layout
			// of 40 + 56).
			this.Height = _pklstAdditionalFireplaceOptions.Bottom;
		}
	}
}
