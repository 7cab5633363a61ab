using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.UI;
using Core.Sys;
using Ixrerio.Data.XVRes;
using Core.UI.Extended;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.XV;
using Ixrerio.Busi.PL;
using Core.Busi.XactNet;

namespace XV.UI.Residential {
	/// <summary>
	/// Summary description for Fireplace.
	/// </summary>
	public class Fireplace : UserControl, IPickListResizable {
		#region event declarations

		/// <summary>
		/// Defines event for when changed.
		/// </summary>
		public event FireplaceChangedEventHandler FireplaceChanged;

		/// <summary>
		/// Defines event for when a fireplace starts to be added.
		/// </summary>
		public event FireplaceStartAddingRowEventHandler FireplaceStartAddingRow;

		/// <summary>
		/// Defines event for when a fireplace finishes being added.
		/// </summary>
		public event FireplaceFinishAddingRowEventHandler FireplaceFinishAddingRow;

		/// <summary>
		/// Defines event for when fireplace needs to resize due to text height.
		/// Also used when more detail/less detail is clicked.
		/// </summary>
		public event PicklistStartResizeEventHandler PicklistStartResize;

		/// <summary>
		/// Defines event for when done resizing due to text height.
		/// </summary>
		public event PicklistFinishResizeEventHandler PicklistFinishResize;

		/// <summary>
		/// Defines event for when want to scroll fireplace into view.
		/// </summary>
		public event FireplaceScrollIntoViewEventHandler FireplaceScrollIntoView;

		#endregion

		#region private functions

		private static string REMOVE_BUTTON_TEXT {
			get {
				return XVRS.REMOVE;
			}
		}

		#endregion

		#region private variables

		private Picklist _pklstAdditionalFireplaceOptions;
		private LinkLabel _lblAddRemove;
		private ComboBox _cmbFireplaceType;
		private MoreLessDetailButton _btnMoreLessDetail;
		private readonly Container components = null;

		private bool _updating = false;

		#endregion

		#region protected variables

		/// <summary>
		/// Holds the FireplaceItems for this control.
		/// </summary>
		public List<FireplaceItem> _fireplaceArray = new List<FireplaceItem>();

		private bool _firstTimeFlag = true;

		#endregion

		#region constructor / dispose

		/// <summary>
		/// contructor
		/// </summary>
		public Fireplace() {

			// This call is required by the Windows.Forms Designer.

			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// The designer builds a template row whose controls are later removed by
			// AddFireplaceItem, so the rows never overlap them.
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Dispose method
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) {
			// could be getting called more than once
			// side effect of windows forms designer
			if (disposing) {
				// Each row's handlers are unhooked before the list is emptied, so the rows no
				// longer call back into this control.
				ClearFireplaceItems();
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Fireplace));
			this._pklstAdditionalFireplaceOptions = new Core.UI.Picklist();
			this._lblAddRemove = new System.Windows.Forms.LinkLabel();
			this._cmbFireplaceType = new System.Windows.Forms.ComboBox();
			this._btnMoreLessDetail = new Core.UI.MoreLessDetailButton();
			this.SuspendLayout();
			// 
			// _pklstAdditionalFireplaceOptions
			// 
			this._pklstAdditionalFireplaceOptions.AddRemoveButton = true;
			this._pklstAdditionalFireplaceOptions.AddRemoveLeft = 432;
			this._pklstAdditionalFireplaceOptions.AddRemoveSecondColumnLeft = 426;
			this._pklstAdditionalFireplaceOptions.AllowPast100 = false;
			this._pklstAdditionalFireplaceOptions.AllowUnder100 = false;
			this._pklstAdditionalFireplaceOptions.AlternatingBackColor = System.Drawing.SystemColors.ControlLight;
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
			this._pklstAdditionalFireplaceOptions.Location = new System.Drawing.Point(8, 40);
			this._pklstAdditionalFireplaceOptions.Name = "_pklstAdditionalFireplaceOptions";
			this._pklstAdditionalFireplaceOptions.NumberOfPicklistItems = 0;
			this._pklstAdditionalFireplaceOptions.OneColumn = true;
			this._pklstAdditionalFireplaceOptions.Percent = false;
			this._pklstAdditionalFireplaceOptions.PercentSignSecondColumnLeft = 400;
			this._pklstAdditionalFireplaceOptions.PicklistItemHeight = 25;
			this._pklstAdditionalFireplaceOptions.SecondColumnLeft = 0;
			this._pklstAdditionalFireplaceOptions.ShowErrorIcons = false;
			this._pklstAdditionalFireplaceOptions.Size = new System.Drawing.Size(472, 56);
			this._pklstAdditionalFireplaceOptions.SquareFootageSecondColumnLeft = 400;
			this._pklstAdditionalFireplaceOptions.SuspendColumnProperties = false;
			this._pklstAdditionalFireplaceOptions.SuspendTotalLabelsVisibilites = false;
			this._pklstAdditionalFireplaceOptions.TabIndex = 8;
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
			// 
			// _lblAddRemove
			// 
			this._lblAddRemove.Location = new System.Drawing.Point(280, 13);
			this._lblAddRemove.Name = "_lblAddRemove";
			this._lblAddRemove.Size = new System.Drawing.Size(48, 16);
			this._lblAddRemove.TabIndex = 6;
			this._lblAddRemove.TabStop = true;
			this._lblAddRemove.Text = "Remove";
			// 
			// _cmbFireplaceType
			// 
			this._cmbFireplaceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbFireplaceType.Location = new System.Drawing.Point(8, 8);
			this._cmbFireplaceType.Name = "_cmbFireplaceType";
			this._cmbFireplaceType.Size = new System.Drawing.Size(160, 21);
			this._cmbFireplaceType.TabIndex = 5;
			// 
			// _btnMoreLessDetail
			// 
			this._btnMoreLessDetail.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnMoreLessDetail.Image = ((System.Drawing.Image)(resources.GetObject("_btnMoreLessDetail.Image")));
			this._btnMoreLessDetail.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._btnMoreLessDetail.Location = new System.Drawing.Point(176, 7);
			this._btnMoreLessDetail.MoreDetail = true;
			this._btnMoreLessDetail.Name = "_btnMoreLessDetail";
			this._btnMoreLessDetail.Size = new System.Drawing.Size(94, 24);
			this._btnMoreLessDetail.TabIndex = 9;
			this._btnMoreLessDetail.Text = "More Detail";
			this._btnMoreLessDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnMoreLessDetail.TextLess = "Less Detail";
			this._btnMoreLessDetail.TextMore = "More Detail";
			// 
			// Fireplace
			// 
			this.Controls.Add(this._btnMoreLessDetail);
			this.Controls.Add(this._pklstAdditionalFireplaceOptions);
			this.Controls.Add(this._lblAddRemove);
			this.Controls.Add(this._cmbFireplaceType);
			this.Name = "Fireplace";
			this.Size = new System.Drawing.Size(488, 104);
			this.ResumeLayout(false);

		}
		#endregion

		#region public functions

		/// <summary>
		/// Adds a new fireplace when the add item is clicked, otherwise removes the clicked item.
		/// </summary>
		/// <param name="index">The index of the item that was changed.</param>
		public void AddFireplaceIsPossible(int index) {
			// Row 0 is the only row marked IsAddItem, so index 0 always adds and any other index
			// removes.
			FireplaceItem itm = _fireplaceArray[index];
			if (itm.IsAddItem) {
				// already existing fireplace has changed so
				// add blank one at end
				AddNewFireplaceItem(index);
				// else remove it now that have taken value
			} else {
				RemoveFireplaceItem(index);
			}
		}

		/// <summary>
		/// Adds the item to the control.
		/// </summary>
		/// <param name="item">The item to add.</param>
		public void AddFireplaceItem([NotNull]FireplaceItem item) {
			// if first time then remove a few controls so not overlapped
			if (_firstTimeFlag) {
				// The first real item takes the place of the designer's template controls. Without
				// this the template would stay drawn under the first row. ClearFireplace does not
				// reset this flag, so the template controls are never shown again.
				Controls.Remove(_cmbFireplaceType);
				Controls.Remove(_btnMoreLessDetail);
				Controls.Remove(_lblAddRemove);
				Controls.Remove(_pklstAdditionalFireplaceOptions);
				_firstTimeFlag = false;
			}

			RegisterEvents(item);
			// Only the first item added becomes the add row. Every later row shows the remove text
			// and sits below it.
			item.IsAddItem = _fireplaceArray.Count == 0;
			_fireplaceArray.Add(item);
			// Row 0 carries the only add button, so it is enabled while there are fewer than 20
			// rows. For example, 19 rows leave it enabled and 20 rows disable it.
			SetAllowAdd();
			Controls.Add(item);
			item.HideFireplaceOptions();
			if (item.FireplaceTypeCount > 0) {
				item.FireplaceTypeSelectedIndex = 0;
			}
			item.SetFireplaceTypeFocus();
		}

		/// <summary>
		/// Adds a new FireplaceItem.
		/// </summary>
		/// <param name="fireplaceTypes"></param>
		/// <param name="optionGroups"></param>
		/// <param name="optionGroupsDisp"></param>
		/// <param name="optionDescs"></param>
		/// <param name="optionDisps"></param>
		/// <param name="optionTags"></param>
		/// <param name="optionValues"></param>
		/// <param name="fireplaceType"></param>
		/// <param name="moreDetailShowing"></param>
		/// <param name="key"></param>
		/// <param name="first"></param>
		public void AddFireplaceItem(
			System.Collections.DictionaryEntry[] fireplaceTypes,
			string[] optionGroups,
			string[] optionGroupsDisp,
			string[] optionDescs,
			string[] optionDisps,
			string[] optionTags,
			int[] optionValues,
			string fireplaceType,
			bool moreDetailShowing,
			int key,
			bool first) {
			FireplaceItem fireplaceItem;
			// When the item is not the first, a row is appended by copying row 0's types and
			// options, and that new last row is then filled. The first call reuses row 0, which
			// must already have been added through AddFireplaceItem(FireplaceItem).
			if (!first) {
				AddFireplaceIsPossible(0);
				fireplaceItem = _fireplaceArray[_fireplaceArray.Count - 1];
			} else {
				fireplaceItem = _fireplaceArray[0];
			}

			fireplaceItem.Key = key;

			fireplaceItem.PopulateData(
				fireplaceTypes,
				optionGroups,
				optionGroupsDisp,
				optionDescs,
				optionDisps,
				optionTags,
				optionValues);

			// Opens the options and sets the button to its less detail text, so the button matches
			// the expanded state. AdjustHeight then makes room for the taller row.
			if (moreDetailShowing) {
				fireplaceItem.ShowFireplaceOptions();
				fireplaceItem.InMoreDetailState = false;
				fireplaceItem.MoreDetailText = fireplaceItem.GetLessDetailText();
				AdjustHeight();
			}

			// The type is reset to the first entry before the requested type is applied. If
			// fireplaceType matches no entry, the row may keep this default.
			if (fireplaceItem.FireplaceTypeCount > 0) {
				fireplaceItem.FireplaceTypeSelectedIndex = 0;
			}

			fireplaceItem.FireplaceType = fireplaceType;
			fireplaceItem.SetFireplaceTypeFocus();
		}

		/// <summary>
		/// Adds a new FireplaceItem.
		/// This overload passes in group, desc, tag and value
		/// as comma separated string.
		/// </summary>
		/// <param name="fireplaceTypes"></param>
		/// <param name="optionGroups"></param>
		/// <param name="optionGroupsDisp"></param>
		/// <param name="optionDescs"></param>
		/// <param name="optionDisps"></param>
		/// <param name="optionTags"></param>
		/// <param name="optionValues"></param>
		/// <param name="fireplaceType"></param>
		/// <param name="moreDetailShowing"></param>
		/// <param name="key"></param>
		/// <param name="first"></param>
		public void AddFireplaceItem(
			System.Collections.DictionaryEntry[] fireplaceTypes,
			string optionGroups,
			string[] optionGroupsDisp,
			string optionDescs,
			string[] optionDisps,
			string optionTags,
			string optionValues,
			string fireplaceType,
			bool moreDetailShowing,
			int key,
			bool first) {
			// The comma separated lists must line up by position, because entry n of each list
			// describes option n.
			string[] optionGroupsString = GetStringArray(optionGroups);
			string[] optionDescsString = GetStringArray(optionDescs);
			string[] optionTagsString = GetStringArray(optionTags);
			int[] optionValuesString = GetIntArray(optionValues);

			AddFireplaceItem(
				fireplaceTypes,
				optionGroupsString,
				optionGroupsDisp,
				optionDescsString,
				optionDisps,
				optionTagsString,
				optionValuesString,
				fireplaceType,
				moreDetailShowing,
				key,
				first);
		}

		/// <summary>
		/// Row 0 is the add row, so clicking it appends a row and clicking any other row removes
		/// that row. The add limit is then checked again for the new count.
		/// </summary>
		private void AddFireplaceResponse(object sender, EventArgs e) {
			int index = _fireplaceArray.IndexOf((FireplaceItem)sender);
			AddFireplaceIsPossible(index);
			SetAllowAdd();
			OnFireplaceChanged();
		}

		private void AddNewFireplaceItem(int index) {
			// tell anyone that cares that we are resizing
			// in massive way
			OnPicklistStartResize();

			// allow adding to start
			OnFireplaceStartAddingRow();

			// Count is read before the insert, so the new row always goes at the end of the list.
			int i = _fireplaceArray.Count;

			// create new fireplace item
			FireplaceItem nti = new FireplaceItem();

			// get the one that was changed to copy it
			FireplaceItem fti = _fireplaceArray[index];

			// put new one below it
			nti.Top = fti.Top + fti.Height;

			// copy properties from passed in fireplace item
			// this way we get the colors and same positioning
			// and regions without worrying about goofing it up

			System.Collections.DictionaryEntry[] fpTypes =
				new System.Collections.DictionaryEntry[fti.FireplaceTypeCount];
			string[] optionGroups = new string[fti.FireplaceOptionCount];
			string[] optionGroupsDisp = new string[fti.FireplaceOptionCount];
			string[] optionDescs = new string[fti.FireplaceOptionCount];
			string[] optionDisps = new string[fti.FireplaceOptionCount];
			string[] optionTags = new string[fti.FireplaceOptionCount];
			int[] optionValues = new int[fti.FireplaceOptionCount];

			for (int loopIndex = 0; loopIndex < fti.FireplaceTypeCount; loopIndex++) {
				System.Collections.DictionaryEntry dict = fti.GetFireplaceType(loopIndex);
				nti.AddFireplaceType(dict);
				fpTypes[loopIndex] = dict;
			}

			for (int loopIndex = 0; loopIndex < fti.FireplaceOptionCount; loopIndex++) {
				string text = "";
				string textDispl = "";
				string desc = "";
				string descDispl = "";
				string tag = "";
				fti.GetFireplaceOption(
					ref text,
					ref textDispl,
					ref desc,
					ref descDispl,
					ref tag,
					loopIndex);
				nti.AddFireplaceOption(text, desc, tag);
				optionGroups[loopIndex] = text;
				optionGroupsDisp[loopIndex] = textDispl;
				optionDescs[loopIndex] = desc;
				optionDisps[loopIndex] = descDispl;
				optionTags[loopIndex] = tag;
				// The new row copies row 0's option lists, but its option values start at 0 rather
				// than copying row 0's counts.
				optionValues[loopIndex] = 0;
			}

			nti.PopulateData(
				fpTypes,
				optionGroups,
				optionGroupsDisp,
				optionDescs,
				optionDisps,
				optionTags,
				optionValues);

			if (nti.FireplaceTypeCount > 0) {
				nti.FireplaceTypeSelectedIndex = 0;
			}

			// can remove this new one
			nti.AddRemoveText = REMOVE_BUTTON_TEXT;

			// add it to the array at correct place
			_fireplaceArray.Insert(i, nti);

			// register events for this one
			RegisterEvents(_fireplaceArray[i]);

			// turn off resizing of picklist (so our tabindex numbers dont get messed up)
			_updating = true;

			// move all remaining controls one down
			// the first one doesent move
			for (int loopIndex = i; loopIndex < _fireplaceArray.Count; loopIndex++) {
				// move next one down
				FireplaceItem cti = _fireplaceArray[loopIndex];
				FireplaceItem ti = _fireplaceArray[loopIndex - 1];
				cti.Top = ti.Top + ti.Height;
				_fireplaceArray[loopIndex] = cti;
			}

			// turn back on resizing of picklist
			Controls.Add(nti);
			_updating = false;

			// make sure they are all in correct tab order
			for (int loopIndex = 0; loopIndex < _fireplaceArray.Count; loopIndex++) {
				FireplaceItem cti = _fireplaceArray[loopIndex];
				cti.TabIndex = loopIndex;
			}

			// set focus on new field
			nti.SetFireplaceTypeFocus();
			nti.Select();
			nti.HideFireplaceOptions();

			// need to redo all the colors
			OnPaint(new PaintEventArgs(CreateGraphics(), ClientRectangle));

			AdjustHeight();

			OnFireplaceFinishAddingRow();
			// The new row is passed as the sender, so listeners can scroll it into view.
			OnPicklistFinishResize(nti);
		}

		private void SetAllowAdd() {
			int count = _fireplaceArray.Count;
			if (count == 0)
				return;

			// only allow 20 now
			bool allowAdd = _fireplaceArray.Count < 20;
			_fireplaceArray[0].SetAddEnabled(allowAdd);
		}

		/// <summary>
		/// Resizes the height of the usercontrol to fit the items in it.
		/// </summary>
		public void AdjustHeight() {
			Height = FormUtils.AdjustControlHeight(this);
		}

		/// <summary>
		/// Clears all items from this control.
		/// </summary>
		public void ClearFireplace() {
			for (int loopIndex = 0; loopIndex < _fireplaceArray.Count; loopIndex++) {
				FireplaceItem fpItem = _fireplaceArray[loopIndex];
				// The rows' event handlers stay attached here. Only Dispose unhooks them, through
				// ClearFireplaceItems.
				Controls.Remove(fpItem);
			}
			_fireplaceArray.Clear();
		}

		private void FireplaceChangedResponse(object sender, EventArgs e) {
			OnFireplaceChanged();
		}

		/// <summary>
		/// Returns the number of FireplaceItem(s) in this control.
		/// </summary>
		/// <returns></returns>
		public int GetCount() {
			return _fireplaceArray.Count;
		}

		/// <summary>
		/// Gets the total value of option totals from all fireplaces
		/// </summary>
		/// <returns></returns>
		public int GetFireplaceOptionTotalSumByKey(string key) {
			int sum = 0;
			int count = GetCount();
			for (int index = 0; index < count; index++) {
				FireplaceItem itm = _fireplaceArray[index];
				sum += itm.GetValueByKey(key);
			}
			return sum;
		}

		/// <summary>
		/// Returns the number of fireplaces with a type other than the first
		/// whose type matches the key.
		/// </summary>
		/// <returns></returns>
		public int GetFireplaceTypeTotalSumByKey(string key) {
			int sum = 0;
			int count = GetCount();
			for (int loopIndex = 0; loopIndex < count; loopIndex++) {

				// get the index of the combobox
				int comboBoxIndex = GetFireplaceTypeSelectedIndex(loopIndex);

				// if this one is not "none" then total it up
				if (comboBoxIndex > 0) {
					FireplaceItem itm = _fireplaceArray[loopIndex];
					// see if items key matches passed in key
					if (itm.FireplaceType == key) {
						// add 1 for each
						sum += 1;
					}
				}
			}
			return sum;
		}

		/// <summary>
		/// Returns the fireplace type at the specified index in control.
		/// </summary>
		/// <param name="index">The index of the item to get the value for.</param>
		/// <returns></returns>
		public string GetFireplaceTypes(int index) {
			// Only an index greater than the count returns the default value. The same check
			// appears in the getters below.
			if (index > _fireplaceArray.Count) {
				return "";
			}
			FireplaceItem itm = _fireplaceArray[index];
			return itm.GetFireplaceTypes();
		}

		/// <summary>
		/// Returns the fireplace type index of the combobox at the specified index.
		/// </summary>
		/// <param name="index">The index of the item to get the value for.</param>
		/// <returns>The index of the combobox of the item.</returns>
		public int GetFireplaceTypeSelectedIndex(int index) {
			if (index > _fireplaceArray.Count)
				return -1;
			FireplaceItem itm = _fireplaceArray[index];
			return itm.FireplaceTypeSelectedIndex;
		}

		/// <summary>
		/// Gets the fireplace type as a string held in the fireplace type combobox.
		/// </summary>
		/// <param name="index">The index of fireplace to get.</param>
		/// <returns>The fireplace type.</returns>
		public string GetFireplaceTypeText(int index) {
			if (index > _fireplaceArray.Count) {
				return "";
			}
			FireplaceItem itm = _fireplaceArray[index];
			return itm.FireplaceType;
		}

		/// <summary>
		/// Returns the moreDetail of each fireplaceItem.
		/// </summary>
		/// <param name="index">The index of the item to get the value for.</param>
		/// <returns></returns>
		public bool GetMoreDetailShowing(int index) {
			if (index > _fireplaceArray.Count) {
				return false;
			}
			FireplaceItem itm = _fireplaceArray[index];
			return itm.GetMoreDetailShowing();
		}

		/// <summary>
		/// Returns the descriptions of the picklist items in the item as commq delimited.
		/// </summary>
		/// <param name="index">The index of the item to get the description for.</param>
		/// <returns></returns>
		public string GetOptionDescs(int index) {
			if (index > _fireplaceArray.Count) {
				return "";
			}
			FireplaceItem itm = _fireplaceArray[index];
			return itm.GetOptionDescs();
		}

		/// <summary>
		/// Returns the option groups of the picklist items in the item as comma delimited.
		/// </summary>
		/// <param name="index">The index of the item to get the option  for.</param>
		/// <returns></returns>
		public string GetOptionGroups(int index) {
			if (index > _fireplaceArray.Count) {
				return "";
			}
			FireplaceItem itm = _fireplaceArray[index];
			return itm.GetOptionGroups();
		}

		/// <summary>
		/// Returns the tags of the picklist items in the item as comma delimited.
		/// </summary>
		/// <param name="index">The index of the item to get the tag for.</param>
		/// <returns></returns>
		public string GetOptionTags(int index) {
			if (index > _fireplaceArray.Count) {
				return "";
			}
			FireplaceItem itm = _fireplaceArray[index];
			return itm.GetOptionTags();
		}

		/// <summary>
		/// Returns the values of the picklist items in the item as comma delimited.
		/// </summary>
		/// <param name="index">The index of the item to get the value for.</param>
		/// <returns></returns>
		public string GetOptionValues(int index) {
			if (index > _fireplaceArray.Count) {
				return "";
			}
			FireplaceItem itm = _fireplaceArray[index];
			return itm.GetOptionValues();
		}

		/// <summary>
		/// Turns a comma separated value into an array of ints.
		/// </summary>
		/// <param name="commaSepString"></param>
		/// <returns></returns>
		private static int[] GetIntArray(string commaSepString) {
			List<string> list = new List<string>();
			int commaPosBegin = 0;
			int commaPosEnd;
			string theString;

			// The text is split at every comma and the last piece is added after the loop. So ""
			// gives one empty entry, and "1,2," gives "1", "2" and "".
			commaPosEnd = commaSepString.IndexOf(',', commaPosBegin);
			while (commaPosEnd != -1) {
				theString = commaSepString.Substring(commaPosBegin, commaPosEnd - commaPosBegin);
				list.Add(theString);
				if (commaPosEnd + 1 <= commaSepString.Length)
					commaPosBegin = (commaPosEnd + 1);
				commaPosEnd = commaSepString.IndexOf(',', commaPosBegin);
			}
			theString = commaSepString.Substring(commaPosBegin);
			list.Add(theString);

			// create string list
			int count = list.Count;
			int[] stringList = new int[count];
			for (int loopIndex = 0; loopIndex < count; loopIndex++) {
				string item = list[loopIndex];
				int i;
				// A piece that does not parse stays 0. For example, "3,a,5" gives [3, 0, 5] and ""
				// gives [0].
				if (int.TryParse(item, out i)) {
					stringList[loopIndex] = i;
				}
			}
			return stringList;
		}

		/// <summary>
		/// Turns a comma separated value into an array.
		/// </summary>
		/// <param name="commaSepString"></param>
		/// <returns></returns>
		private static string[] GetStringArray(string commaSepString) {
			List<string> list = new List<string>();
			int commaPosBegin = 0;
			int commaPosEnd;
			string theString;

			// This uses the same split as GetIntArray, but the pieces are kept as text without
			// trimming. So "a, b" gives "a" and " b".
			commaPosEnd = commaSepString.IndexOf(',', commaPosBegin);
			while (commaPosEnd != -1) {
				theString = commaSepString.Substring(commaPosBegin, commaPosEnd - commaPosBegin);
				list.Add(theString);
				if (commaPosEnd + 1 <= commaSepString.Length)
					commaPosBegin = (commaPosEnd + 1);
				commaPosEnd = commaSepString.IndexOf(',', commaPosBegin);
			}
			theString = commaSepString.Substring(commaPosBegin);
			list.Add(theString);

			// create string list
			int count = list.Count;
			string[] stringList = new string[count];
			for (int loopIndex = 0; loopIndex < count; loopIndex++) {
				stringList[loopIndex] = list[loopIndex];
			}
			return stringList;
		}

		#endregion

		#region protected functions

		/// <summary>
		/// Handler for when the fireplace changes.
		/// </summary>
		protected virtual void OnFireplaceChanged() {
			if (FireplaceChanged != null) {
				FireplaceChanged(this, new EventArgs());
			}
		}

		protected virtual void OnFireplaceFinishAddingRow() {
			if (FireplaceFinishAddingRow != null) {
				FireplaceFinishAddingRow(this, new EventArgs());
			}
		}

		protected virtual void OnFireplaceStartAddingRow() {
			if (FireplaceStartAddingRow != null) {
				FireplaceStartAddingRow(this, new EventArgs());
			}
		}

		protected virtual void OnPicklistStartResize() {
			if (PicklistStartResize != null) {
				PicklistStartResize(this, new EventArgs());
			}
		}

		/// <summary>
		/// The visible control is raised as the sender in place of this control. This lets
		/// listeners scroll to the row that changed.
		/// </summary>
		protected virtual void OnPicklistFinishResize(object visibleCntrl) {
			if (PicklistFinishResize != null) {
				PicklistFinishResize(visibleCntrl, new EventArgs());
			}
		}

		private void OnFireplaceScrollIntoView([NotNull]object sender) {
			if (FireplaceScrollIntoView != null) {
				FireplaceScrollIntoView(sender);
			}
		}

		private void MoreDetailResponse(object sender, EventArgs e) {
			// tell anyone that cares that we are resizing
			// in massive way
			OnPicklistStartResize();
			// allow adding to start
			OnFireplaceStartAddingRow();

			// Both branches restack every row below the clicked one, putting each row's Top at the
			// Bottom of the row above it. So either branch follows the clicked row's new height.
			int index = _fireplaceArray.IndexOf((FireplaceItem)sender);
			FireplaceItem fpItem = _fireplaceArray[index];
			// if moredetail is checked, move everything below
			// it down one
			if (!fpItem.MoreDetail) {
				MoveDownControls(index);
			} else {
				// move everything below it up one
				MoveUpControls(index);
			}

			AdjustHeight();
			OnFireplaceFinishAddingRow();
			OnPicklistFinishResize(sender);
		}

		private void ScrollIntoViewResponse([CanBeNull]object sender) {
			if (sender != null) {
				OnFireplaceScrollIntoView(sender);
			}
		}

		private void MoveDownControls(int index) {
			// The bound is Controls.Count, which relies on Controls holding only the fireplace
			// rows, in list order.
			for (
				int loopIndex = index + 1;
				loopIndex < Controls.Count;
				loopIndex++) {
				FireplaceItem fpItemDown = _fireplaceArray[loopIndex];
				FireplaceItem fpItemUp = _fireplaceArray[loopIndex - 1];
				fpItemDown.Top = fpItemUp.Bottom;
			}
		}

		/// <summary>
		/// Moves up control starting with the control after the passed in index.
		/// </summary>
		/// <param name="index"></param>
		private void MoveUpControls(int index) {
			for (int loopIndex = index + 1; loopIndex < Controls.Count; loopIndex++) {
				FireplaceItem fpItemDown = _fireplaceArray[loopIndex];
				FireplaceItem fpItemUp = _fireplaceArray[loopIndex - 1];
				fpItemDown.Top = fpItemUp.Bottom;
			}
		}

		/// <summary>
		/// gotfocus event
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">empty</param>
		private void MyFireplaceItemGotFocus(object sender, EventArgs e) {
			OnGotFocus(e);
		}

		/// <summary>
		/// Takes over the parent's back color and resets the item colors.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe) {
			// Recoloring is skipped at design time and while rows are being moved. The control
			// takes its parent's back color so the even rows blend in.
			if (!DesignMode && !Design.DesignTime && !_updating) {
				if (Parent != null) {
					BackColor = Parent.BackColor;
				}
				ResetColors();
			}
		}

		/// <summary>
		/// Registers events to watch for fireplaceItem events.
		/// </summary>
		/// <param name="item">The item to register events for.</param>
		private void RegisterEvents([NotNull]FireplaceItem item) {
			item.AddRemoveClicked +=
				new FireplaceAddRemoveClickedEventHandler(AddFireplaceResponse);
			item.FireplaceItemChanged +=
				new FireplaceItemChangedEventHandler(FireplaceChangedResponse);
			item.GotFocus +=
				new EventHandler(MyFireplaceItemGotFocus);
			item.MoreDetailClicked +=
				new FireplaceMoreDetailClickedEventHandler(MoreDetailResponse);
			item.FireplaceItemScrollIntoView +=
				new FireplaceItemScrollIntoViewEventHandler(ScrollIntoViewResponse);
		}

		/// <summary>
		/// Clears items from this control and property this usercontrols items
		/// array.
		/// </summary>
		private void ClearFireplaceItems() {
			// The handlers are removed with new delegates to the same methods, which matches the
			// subscriptions made in RegisterEvents.
			foreach (FireplaceItem item in _fireplaceArray) {
				if (item != null) {
					item.AddRemoveClicked -=
						new FireplaceAddRemoveClickedEventHandler(AddFireplaceResponse);
					item.FireplaceItemChanged -=
						new FireplaceItemChangedEventHandler(FireplaceChangedResponse);
					item.GotFocus -= new EventHandler(MyFireplaceItemGotFocus);
					item.MoreDetailClicked -=
						new FireplaceMoreDetailClickedEventHandler(MoreDetailResponse);
					item.FireplaceItemScrollIntoView -=
						new FireplaceItemScrollIntoViewEventHandler(ScrollIntoViewResponse);
				}
			}
			_fireplaceArray.Clear();
		}

		/// <summary>
		/// Removes fireplace from control.
		/// </summary>
		/// <param name="index">The index of the item to be removed.</param>
		private void RemoveFireplaceItem(int index) {
			// tell anyone that cares that we are resizing
			// in massive way
			OnPicklistStartResize();

			// remove the item from the item array
			_fireplaceArray.RemoveAt(index);

			// remove the control at that position
			Controls.RemoveAt(index);

			// turn off resizing of picklist
			_updating = true;

			// move all remaining ones up one
			for (int loopIndex = index; loopIndex <= _fireplaceArray.Count; loopIndex++) {
				if (loopIndex != _fireplaceArray.Count) {
					FireplaceItem currItm = _fireplaceArray[loopIndex];
					FireplaceItem prevItm = _fireplaceArray[loopIndex - 1];
					currItm.Top = prevItm.Bottom;
					_fireplaceArray[loopIndex] = currItm;
				}
			}

			// turn back on resizing of picklist
			_updating = false;

			// recalculate colors go back through array and switch all
			// the colors
			OnPaint(new PaintEventArgs(CreateGraphics(), ClientRectangle));

			// give focus to last item
			FireplaceItem lastItem = _fireplaceArray[index - 1];
			lastItem.Focus();
			lastItem.Select();

			AdjustHeight();

			// the original passed in value does not even exist anymore
			// so pass in the last item
			OnPicklistFinishResize(lastItem);
		}

		/// <summary>
		/// Reset colors for the BackColor and Color of each element based on its order
		/// and the BackColor and Color of the container.
		/// </summary>
		private void ResetColors() {
			for (int loopIndex = 0; loopIndex < _fireplaceArray.Count; loopIndex++) {
				FireplaceItem itm = _fireplaceArray[loopIndex];
				// Rows are shaded alternately: even rows take the container's back color and odd
				// rows take the system Control color. For example, rows 0 and 2 match the
				// container and row 1 is shaded.
				itm.BackColor = loopIndex % 2 == 0
					? BackColor
					: Color.FromKnownColor(KnownColor.Control);
			}
		}

		/// <summary>
		/// Enables or disables all fireplace items.
		/// </summary>
		/// <param name="enabled"></param>
		public void SetEnabled(bool enabled) {
			int count = _fireplaceArray.Count;
			for (int loopIndex = 0; loopIndex < count; loopIndex++) {
				FireplaceItem itm = _fireplaceArray[loopIndex];
				itm.SetEnabled(enabled);
			}
		}
		#endregion
	}
}
