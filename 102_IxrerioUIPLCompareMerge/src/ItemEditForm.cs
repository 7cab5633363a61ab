/*
 * Shows one price-list item, and optionally one of its activities, side by side as it stands in a
 * source and a target price list, and writes edits back into the source item. Initialize stores
 * both items, fills _controlArray with one header/source/target control triple per
 * ItemAttributeEnum value, then SetFormInfo fills both columns through SetOneInfo, hides the
 * activity group when neither side has the activity, and marks differing rows in red. In the
 * source column, typing a new untaxed unit price recalculates market conditions, and OK copies the
 * source description, market conditions and definition texts into the source item. The two
 * Activity Info buttons open the matching price list if it is not yet loaded and show an activity
 * detail dialog. Initialize must run before the form is shown, because the control table and the
 * Translator are only ready after it.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Core.MP;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.PLCompareMerge;
using Ixrerio.UI.Low;

#endregion // Using directives

namespace Ixrerio.UI.PLCompareMerge
{
	/// <summary>
	/// Dialog comparing a source and a target item; the source side is editable and the target text
	/// boxes are read-only.
	/// </summary>
	public class ItemEditForm : Xm8Form
	{
		#region Constants
		/// <summary>
		/// Two fixed decimals: 12.5 is shown as "12.50".
		/// </summary>
		private const string DEFAULT_FORMAT_STRING = "F2";
		/// <summary>
		/// Percent format multiplies by 100, so MaxDeprecPercent is divided by 100 first: 25
		/// becomes 0.25 and displays as 25 percent.
		/// </summary>
		private const string PERCENT_FORMAT_STRING = "P";
		#endregion // Constants

		#region Fields

		private PriceList _sourcePL;
		private PriceList _targetPL;
		private ItemDoc _sourceItem;
		private ItemDoc _targetItem;
		/// <summary>
		/// Holds both price list names, the price lists themselves, the open methods and the labor
		/// efficiencies used by the activity info buttons.
		/// </summary>
		private MergeProgressInfo _info;
		/// <summary>
		/// Null when only the item is being compared; it then selects the item-only window title
		/// and skips all activity rows.
		/// </summary>
		private string _actCode;
		private System.Windows.Forms.Panel _panelButtons;
		private System.Windows.Forms.Button _buttonCancel;
		private System.Windows.Forms.Button _buttonOK;
		private System.Windows.Forms.Panel _panelSrc;
		private System.Windows.Forms.Label _labelNameSrc;
		private System.Windows.Forms.Label _labelNameTrg;
		private System.Windows.Forms.TextBox _textBoxDescSrc;
		private System.Windows.Forms.TextBox _textBoxDescTrg;
		private System.Windows.Forms.Label _labelDAHdr;
		private System.Windows.Forms.Label _labelCalcHdr;
		private System.Windows.Forms.Label _labelUnitHdr;
		private System.Windows.Forms.Label _labelPAHdr;
		private System.Windows.Forms.Label _labelIQHdr;
		private System.Windows.Forms.Label _labelLifeExpectancyHdr;
		private System.Windows.Forms.Label _labelMaxDeprecHdr;
		private System.Windows.Forms.Label _labelDAValSrc;
		private System.Windows.Forms.Label _labelCalcValSrc;
		private System.Windows.Forms.Label _labelUnitValSrc;
		private System.Windows.Forms.Label _labelPAValSrc;
		private System.Windows.Forms.Label _labelIQValSrc;
		private System.Windows.Forms.Label _labelLifeExpectancyValSrc;
		private System.Windows.Forms.Label _labelMaxDeprecValSrc;
		private System.Windows.Forms.Label _labelMaxDeprecValTrg;
		private System.Windows.Forms.Label _labelLifeExpectancyValTrg;
		private System.Windows.Forms.Label _labelIQValTrg;
		private System.Windows.Forms.Label _labelPAValTrg;
		private System.Windows.Forms.Label _labelUnitValTrg;
		private System.Windows.Forms.Label _labelCalcValTrg;
		private System.Windows.Forms.Label _labelDAValTrg;
		private System.Windows.Forms.Label _labelMCHdr;
		private System.Windows.Forms.Label _labelEquHdr;
		private System.Windows.Forms.Label _labelMatHdr;
		private System.Windows.Forms.Label _labelRLHdr;
		private System.Windows.Forms.Label _labelUUPHdr;
		private System.Windows.Forms.Label _labelMCValSrc;
		private System.Windows.Forms.Label _labelEquValSrc;
		private System.Windows.Forms.Label _labelMatValSrc;
		private System.Windows.Forms.Label _labelRLValSrc;
		private System.Windows.Forms.Label _labelUnitUUPSrc;
		private System.Windows.Forms.Label _labelUnitRLSrc;
		private System.Windows.Forms.Label _labelUnitMatSrc;
		private System.Windows.Forms.Label _labelUnitEquSrc;
		private System.Windows.Forms.Label _labelUnitMCSrc;
		private System.Windows.Forms.Label _labelUnitMCTrg;
		private System.Windows.Forms.Label _labelUnitEquTrg;
		private System.Windows.Forms.Label _labelUnitMatTrg;
		private System.Windows.Forms.Label _labelUnitRLTrg;
		private System.Windows.Forms.Label _labelUnitUUPTrg;
		private System.Windows.Forms.Label _labelMCValTrg;
		private System.Windows.Forms.Label _labelEquValTrg;
		private System.Windows.Forms.Label _labelMatValTrg;
		private System.Windows.Forms.Label _labelRLValTrg;
		private System.Windows.Forms.Button _btnActInfoSrc;
		private System.Windows.Forms.Button _btnActInfoTrg;
		private System.Windows.Forms.Label _labelXVACVHdr;
		private System.Windows.Forms.Label _labelXVACVValSrc;
		private System.Windows.Forms.Label _labelXVACVValTrg;
		private System.Windows.Forms.Label _labelIgnorePrefixHdr;
		private System.Windows.Forms.Label _labelIgnorePrefixValSrc;
		private System.Windows.Forms.Label _labelIgnorePrefixValTrg;
		private System.Windows.Forms.Panel _panelTrg;
		private System.Windows.Forms.Label _labelDescHdr;
		private System.Windows.Forms.TextBox _textBoxReferenceSrc;
		private System.Windows.Forms.TextBox _textBoxQualitySrc;
		private System.Windows.Forms.TextBox _textBoxExcludedSrc;
		private System.Windows.Forms.TextBox _textBoxIncludedSrc;
		private System.Windows.Forms.TextBox _textBoxExcludedTrg;
		private System.Windows.Forms.TextBox _textBoxIncludedTrg;
		private System.Windows.Forms.Label _labelNotesHdr;
		private System.Windows.Forms.Label _labelReferenceHdr;
		private System.Windows.Forms.Label _labelQualityHdr;
		private System.Windows.Forms.Label _labelExcludedHdr;
		private System.Windows.Forms.Label _labelDefinitionHdr;
		private System.Windows.Forms.TextBox _textBoxNotesSrc;
		private System.Windows.Forms.TextBox _textBoxNotesTrg;
		private System.Windows.Forms.TextBox _textBoxReferenceTrg;
		private System.Windows.Forms.TextBox _textBoxQualityTrg;
		private System.Windows.Forms.Panel _panelActSrc;
		private System.Windows.Forms.Panel _panelActTrg;
		private System.Windows.Forms.GroupBox _groupBoxAct;
		private System.Windows.Forms.GroupBox _groupBoxItm;
		private System.Windows.Forms.Label _labelIncludedHdr;
		private System.Windows.Forms.Label _labelGraphicHdr;
		private System.Windows.Forms.Label _labelGraphicValSrc;
		private System.Windows.Forms.Label _labelGraphicValTrg;
		private Core.UI.NumberBox _textBoxUUPValTrg;
		private Core.UI.NumberBox _textBoxUUPValSrc;
		private System.Windows.Forms.Panel _panel;
		private System.Windows.Forms.TextBox _textBoxGreenSrc;
		private System.Windows.Forms.Label _labelGreenHdr;
		private System.Windows.Forms.TextBox _textBoxGreenTrg;
		/// <summary>
		/// Row 0 is the header, row 1 the source control and row 2 the target control; the column
		/// is the integer value of an ItemAttributeEnum member, so every member used must be below
		/// 31. Unregistered slots and rows without a header stay null.
		/// </summary>
		private Control[,] _controlArray = new Control[3, 31];
		/// <summary>
		/// Starts true because the designer height includes the activity group; SetFormInfo uses it
		/// to shrink the form only once.
		/// </summary>
		private bool _actShowing = true;
		#endregion // Fields

		#region Constructor
		public ItemEditForm() : base()
		{
			InitializeComponent();
			ReplaceLanguage();
		}
		#endregion //Constructor

		#region AddToArray()
		/// <summary>
		/// Registers one attribute row. Labels in every row except Title lose the designer's
		/// FixedSingle border, so only the two price list name labels keep a box.
		/// </summary>
		private void AddToArray(ItemAttributeEnum attr, Control header,
			Control source, Control target)
		{
			// An enum value of 31 or more would throw IndexOutOfRangeException here.
			_controlArray[0, (int)attr] = header;
			_controlArray[1, (int)attr] = source;
			_controlArray[2, (int)attr] = target;

			if (attr != ItemAttributeEnum.Title)
			{
				if (header is Label)
				{
					((Label)header).BorderStyle = BorderStyle.None;
				}
				if (source is Label)
				{
					((Label)source).BorderStyle = BorderStyle.None;
				}
				if (target is Label)
				{
					((Label)target).BorderStyle = BorderStyle.None;
				}
			}
		}
		#endregion
		#region InitControlArrays();
		private void InitControlArrays()
		{
			// SetOneInfo disables column 0 and hides column 1 by number rather than by attribute,
			// so those columns refer to whichever attributes have the values 0 and 1.
			AddToArray(ItemAttributeEnum.ItemContainers, _groupBoxItm, _panelSrc, _panelTrg);
			AddToArray(ItemAttributeEnum.ActContainers, _groupBoxAct, _panelActSrc, _panelActTrg);
			// Title has no header, so SetColors never compares the two name labels.
			AddToArray(ItemAttributeEnum.Title, null, _labelNameSrc, _labelNameTrg);
			AddToArray(ItemAttributeEnum.Description, _labelDescHdr, _textBoxDescSrc, _textBoxDescTrg);
			AddToArray(ItemAttributeEnum.DefaultActivity, _labelDAHdr, _labelDAValSrc, _labelDAValTrg);
			AddToArray(ItemAttributeEnum.Calc, _labelCalcHdr, _labelCalcValSrc, _labelCalcValTrg);
			AddToArray(ItemAttributeEnum.Unit, _labelUnitHdr, _labelUnitValSrc, _labelUnitValTrg);
			AddToArray(ItemAttributeEnum.PriceAttributes, _labelPAHdr, _labelPAValSrc, _labelPAValTrg);
			AddToArray(ItemAttributeEnum.IQCode, _labelIQHdr, _labelIQValSrc, _labelIQValTrg);
			AddToArray(ItemAttributeEnum.LifeExpectancy, _labelLifeExpectancyHdr, _labelLifeExpectancyValSrc, _labelLifeExpectancyValTrg);
			AddToArray(ItemAttributeEnum.MaxDepr, _labelMaxDeprecHdr, _labelMaxDeprecValSrc, _labelMaxDeprecValTrg);
			AddToArray(ItemAttributeEnum.StraightLineDepr, _labelXVACVHdr, _labelXVACVValSrc, _labelXVACVValTrg);
			AddToArray(ItemAttributeEnum.IgnorePrefix, _labelIgnorePrefixHdr, _labelIgnorePrefixValSrc, _labelIgnorePrefixValTrg);

			AddToArray(ItemAttributeEnum.Labor, _labelRLHdr, _labelRLValSrc, _labelRLValTrg);
			// Unit rows have no header, so SetColors skips them and a unit difference colors
			// nothing by itself.
			AddToArray(ItemAttributeEnum.LaborUnits, null, _labelUnitRLSrc, _labelUnitRLTrg);
			AddToArray(ItemAttributeEnum.Material, _labelMatHdr, _labelMatValSrc, _labelMatValTrg);
			AddToArray(ItemAttributeEnum.MaterialUnits, null, _labelUnitMatSrc, _labelUnitMatTrg);
			AddToArray(ItemAttributeEnum.Equipment, _labelEquHdr, _labelEquValSrc, _labelEquValTrg);
			AddToArray(ItemAttributeEnum.EquipmentUnits, null, _labelUnitEquSrc, _labelUnitEquTrg);
			AddToArray(ItemAttributeEnum.MarketConditions, _labelMCHdr, _labelMCValSrc, _labelMCValTrg);
			AddToArray(ItemAttributeEnum.MarketConditionsUnits, null, _labelUnitMCSrc, _labelUnitMCTrg);
			AddToArray(ItemAttributeEnum.UntaxedUnitPrice, _labelUUPHdr, _textBoxUUPValSrc, _textBoxUUPValTrg);
			AddToArray(ItemAttributeEnum.UntaxedUnitPriceUnits, null, _labelUnitUUPSrc, _labelUnitUUPTrg);
			AddToArray(ItemAttributeEnum.Included, _labelIncludedHdr, _textBoxIncludedSrc, _textBoxIncludedTrg);
			AddToArray(ItemAttributeEnum.Excluded, _labelExcludedHdr, _textBoxExcludedSrc, _textBoxExcludedTrg);
			AddToArray(ItemAttributeEnum.Quality, _labelQualityHdr, _textBoxQualitySrc, _textBoxQualityTrg);
			AddToArray(ItemAttributeEnum.Reference, _labelReferenceHdr, _textBoxReferenceSrc, _textBoxReferenceTrg);
            AddToArray(ItemAttributeEnum.Green, _labelGreenHdr, _textBoxGreenSrc, _textBoxGreenTrg);
			AddToArray(ItemAttributeEnum.Notes, _labelNotesHdr, _textBoxNotesSrc, _textBoxNotesTrg);
			AddToArray(ItemAttributeEnum.Graphic, _labelGraphicHdr, _labelGraphicValSrc,
                _labelGraphicValTrg);
		}
		#endregion //InitControlArrays()
		#region Init()

		public void Initialize(MergeProgressInfo info, string code, string act,
			ItemDoc sourceItem, ItemDoc targetItem, IXm8State xm8State)
		{
            // The base Initialize must come first: the Translator used for the title and by
            // SetOneInfo is read from Xm8State.
            Initialize(xm8State);
			InitControlArrays();
			_labelNameSrc.Text = info._sourcePLName;
			_labelNameTrg.Text = info._targetPLName;
            _sourcePL = info.Source;
			_sourceItem = sourceItem;
			_targetPL = info.Target;
			_targetItem = targetItem;
			_info = info;

			Text = (null == act)
				? RS.PL_COMP_MERGE_EDIT_INFO(Translator.ItemCodeToDisplay(code))
				: RS.PL_COMP_MERGE_EDIT_ACT_INFO(Translator.ItemCodeToDisplay(code));
			// _sourceItem is dereferenced here, so a source item is required even though
			// SetOneInfo accepts a null item.
			if (!String.IsNullOrEmpty(_sourceItem.CustomDefinitionGraphic))
			{
				_labelGraphicHdr.Text = RS.CUSTOM_GRAPHIC + ":";
			}
			
			// Must be set before SetFormInfo, which reads _actCode to decide whether activity rows
			// are filled.
			_actCode = act;

			SetFormInfo();
		}
		#endregion //Init()

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemEditForm));
            this._panelButtons = new System.Windows.Forms.Panel();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonOK = new System.Windows.Forms.Button();
            this._labelDescHdr = new System.Windows.Forms.Label();
            this._labelDAHdr = new System.Windows.Forms.Label();
            this._labelXVACVHdr = new System.Windows.Forms.Label();
            this._labelCalcHdr = new System.Windows.Forms.Label();
            this._labelUnitHdr = new System.Windows.Forms.Label();
            this._labelPAHdr = new System.Windows.Forms.Label();
            this._labelIQHdr = new System.Windows.Forms.Label();
            this._labelMaxDeprecHdr = new System.Windows.Forms.Label();
            this._labelLifeExpectancyHdr = new System.Windows.Forms.Label();
            this._labelNotesHdr = new System.Windows.Forms.Label();
            this._labelReferenceHdr = new System.Windows.Forms.Label();
            this._labelQualityHdr = new System.Windows.Forms.Label();
            this._labelExcludedHdr = new System.Windows.Forms.Label();
            this._labelDefinitionHdr = new System.Windows.Forms.Label();
            this._labelUUPHdr = new System.Windows.Forms.Label();
            this._labelMCHdr = new System.Windows.Forms.Label();
            this._labelEquHdr = new System.Windows.Forms.Label();
            this._labelMatHdr = new System.Windows.Forms.Label();
            this._labelRLHdr = new System.Windows.Forms.Label();
            this._btnActInfoSrc = new System.Windows.Forms.Button();
            this._labelUnitMCSrc = new System.Windows.Forms.Label();
            this._labelUnitEquSrc = new System.Windows.Forms.Label();
            this._labelUnitMatSrc = new System.Windows.Forms.Label();
            this._labelUnitRLSrc = new System.Windows.Forms.Label();
            this._labelUnitUUPSrc = new System.Windows.Forms.Label();
            this._labelMCValSrc = new System.Windows.Forms.Label();
            this._labelEquValSrc = new System.Windows.Forms.Label();
            this._labelMatValSrc = new System.Windows.Forms.Label();
            this._labelRLValSrc = new System.Windows.Forms.Label();
            this._labelXVACVValSrc = new System.Windows.Forms.Label();
            this._labelMaxDeprecValSrc = new System.Windows.Forms.Label();
            this._labelLifeExpectancyValSrc = new System.Windows.Forms.Label();
            this._labelIQValSrc = new System.Windows.Forms.Label();
            this._labelPAValSrc = new System.Windows.Forms.Label();
            this._labelUnitValSrc = new System.Windows.Forms.Label();
            this._labelCalcValSrc = new System.Windows.Forms.Label();
            this._labelDAValSrc = new System.Windows.Forms.Label();
            this._textBoxDescSrc = new System.Windows.Forms.TextBox();
            this._labelNameSrc = new System.Windows.Forms.Label();
            this._panelSrc = new System.Windows.Forms.Panel();
            this._labelIgnorePrefixValSrc = new System.Windows.Forms.Label();
            this._labelGraphicValSrc = new System.Windows.Forms.Label();
            this._textBoxNotesSrc = new System.Windows.Forms.TextBox();
            this._textBoxReferenceSrc = new System.Windows.Forms.TextBox();
            this._textBoxQualitySrc = new System.Windows.Forms.TextBox();
            this._textBoxExcludedSrc = new System.Windows.Forms.TextBox();
            this._textBoxIncludedSrc = new System.Windows.Forms.TextBox();
            this._btnActInfoTrg = new System.Windows.Forms.Button();
            this._labelUnitMCTrg = new System.Windows.Forms.Label();
            this._labelUnitEquTrg = new System.Windows.Forms.Label();
            this._labelUnitMatTrg = new System.Windows.Forms.Label();
            this._labelUnitRLTrg = new System.Windows.Forms.Label();
            this._labelUnitUUPTrg = new System.Windows.Forms.Label();
            this._labelMCValTrg = new System.Windows.Forms.Label();
            this._labelEquValTrg = new System.Windows.Forms.Label();
            this._labelMatValTrg = new System.Windows.Forms.Label();
            this._labelRLValTrg = new System.Windows.Forms.Label();
            this._labelXVACVValTrg = new System.Windows.Forms.Label();
            this._labelMaxDeprecValTrg = new System.Windows.Forms.Label();
            this._labelLifeExpectancyValTrg = new System.Windows.Forms.Label();
            this._labelIQValTrg = new System.Windows.Forms.Label();
            this._labelPAValTrg = new System.Windows.Forms.Label();
            this._labelUnitValTrg = new System.Windows.Forms.Label();
            this._labelCalcValTrg = new System.Windows.Forms.Label();
            this._labelDAValTrg = new System.Windows.Forms.Label();
            this._textBoxDescTrg = new System.Windows.Forms.TextBox();
            this._labelNameTrg = new System.Windows.Forms.Label();
            this._panelTrg = new System.Windows.Forms.Panel();
            this._labelIgnorePrefixValTrg = new System.Windows.Forms.Label();
            this._labelGraphicValTrg = new System.Windows.Forms.Label();
            this._textBoxNotesTrg = new System.Windows.Forms.TextBox();
            this._textBoxReferenceTrg = new System.Windows.Forms.TextBox();
            this._textBoxQualityTrg = new System.Windows.Forms.TextBox();
            this._textBoxExcludedTrg = new System.Windows.Forms.TextBox();
            this._textBoxIncludedTrg = new System.Windows.Forms.TextBox();
            this._panelActSrc = new System.Windows.Forms.Panel();
            this._textBoxGreenSrc = new System.Windows.Forms.TextBox();
            this._textBoxUUPValSrc = new Core.UI.NumberBox();
            this._panelActTrg = new System.Windows.Forms.Panel();
            this._textBoxGreenTrg = new System.Windows.Forms.TextBox();
            this._textBoxUUPValTrg = new Core.UI.NumberBox();
            this._groupBoxAct = new System.Windows.Forms.GroupBox();
            this._labelGreenHdr = new System.Windows.Forms.Label();
            this._labelIncludedHdr = new System.Windows.Forms.Label();
            this._labelGraphicHdr = new System.Windows.Forms.Label();
            this._groupBoxItm = new System.Windows.Forms.GroupBox();
            this._labelIgnorePrefixHdr = new System.Windows.Forms.Label();
            this._panel = new System.Windows.Forms.Panel();
            this._panelButtons.SuspendLayout();
            this._panelSrc.SuspendLayout();
            this._panelTrg.SuspendLayout();
            this._panelActSrc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._textBoxUUPValSrc)).BeginInit();
            this._panelActTrg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._textBoxUUPValTrg)).BeginInit();
            this._groupBoxAct.SuspendLayout();
            this._groupBoxItm.SuspendLayout();
            this._panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _panelButtons
            // 
            this._panelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._panelButtons.Controls.Add(this._buttonCancel);
            this._panelButtons.Controls.Add(this._buttonOK);
            this._panelButtons.Location = new System.Drawing.Point(12, 655);
            this._panelButtons.Name = "_panelButtons";
            this._panelButtons.Size = new System.Drawing.Size(671, 23);
            this._panelButtons.TabIndex = 4;
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonCancel.Location = new System.Drawing.Point(592, 0);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 1;
            this._buttonCancel.Text = "Cancel";
            // 
            // _buttonOK
            // 
            this._buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonOK.Location = new System.Drawing.Point(512, 0);
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.Size = new System.Drawing.Size(75, 23);
            this._buttonOK.TabIndex = 0;
            this._buttonOK.Text = "OK";
            this._buttonOK.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _labelDescHdr
            // 
            this._labelDescHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelDescHdr.Location = new System.Drawing.Point(6, 23);
            this._labelDescHdr.Name = "_labelDescHdr";
            this._labelDescHdr.Size = new System.Drawing.Size(189, 16);
            this._labelDescHdr.TabIndex = 0;
            this._labelDescHdr.Text = "Description:";
            this._labelDescHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelDAHdr
            // 
            this._labelDAHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelDAHdr.Location = new System.Drawing.Point(6, 57);
            this._labelDAHdr.Name = "_labelDAHdr";
            this._labelDAHdr.Size = new System.Drawing.Size(189, 16);
            this._labelDAHdr.TabIndex = 1;
            this._labelDAHdr.Text = "Default Activity:";
            this._labelDAHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelXVACVHdr
            // 
            this._labelXVACVHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelXVACVHdr.Location = new System.Drawing.Point(6, 185);
            this._labelXVACVHdr.Name = "_labelXVACVHdr";
            this._labelXVACVHdr.Size = new System.Drawing.Size(189, 16);
            this._labelXVACVHdr.TabIndex = 8;
            this._labelXVACVHdr.Text = "Include in Straight Line Deprec.:";
            this._labelXVACVHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelCalcHdr
            // 
            this._labelCalcHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelCalcHdr.Location = new System.Drawing.Point(6, 73);
            this._labelCalcHdr.Name = "_labelCalcHdr";
            this._labelCalcHdr.Size = new System.Drawing.Size(189, 16);
            this._labelCalcHdr.TabIndex = 2;
            this._labelCalcHdr.Text = "Calculation:";
            this._labelCalcHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelUnitHdr
            // 
            this._labelUnitHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitHdr.Location = new System.Drawing.Point(6, 89);
            this._labelUnitHdr.Name = "_labelUnitHdr";
            this._labelUnitHdr.Size = new System.Drawing.Size(189, 16);
            this._labelUnitHdr.TabIndex = 3;
            this._labelUnitHdr.Text = "Unit:";
            this._labelUnitHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelPAHdr
            // 
            this._labelPAHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelPAHdr.Location = new System.Drawing.Point(6, 105);
            this._labelPAHdr.Name = "_labelPAHdr";
            this._labelPAHdr.Size = new System.Drawing.Size(189, 16);
            this._labelPAHdr.TabIndex = 4;
            this._labelPAHdr.Text = "Price Attributes:";
            this._labelPAHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelIQHdr
            // 
            this._labelIQHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelIQHdr.Location = new System.Drawing.Point(6, 121);
            this._labelIQHdr.Name = "_labelIQHdr";
            this._labelIQHdr.Size = new System.Drawing.Size(189, 16);
            this._labelIQHdr.TabIndex = 5;
            this._labelIQHdr.Text = "Code:";
            this._labelIQHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelMaxDeprecHdr
            // 
            this._labelMaxDeprecHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelMaxDeprecHdr.Location = new System.Drawing.Point(6, 169);
            this._labelMaxDeprecHdr.Name = "_labelMaxDeprecHdr";
            this._labelMaxDeprecHdr.Size = new System.Drawing.Size(189, 16);
            this._labelMaxDeprecHdr.TabIndex = 7;
            this._labelMaxDeprecHdr.Text = "Max Deprec %:";
            this._labelMaxDeprecHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelLifeExpectancyHdr
            // 
            this._labelLifeExpectancyHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelLifeExpectancyHdr.Location = new System.Drawing.Point(6, 153);
            this._labelLifeExpectancyHdr.Name = "_labelLifeExpectancyHdr";
            this._labelLifeExpectancyHdr.Size = new System.Drawing.Size(189, 16);
            this._labelLifeExpectancyHdr.TabIndex = 6;
            this._labelLifeExpectancyHdr.Text = "Life Expectancy:";
            this._labelLifeExpectancyHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelNotesHdr
            // 
            this._labelNotesHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelNotesHdr.Location = new System.Drawing.Point(119, 305);
            this._labelNotesHdr.Name = "_labelNotesHdr";
            this._labelNotesHdr.Size = new System.Drawing.Size(73, 16);
            this._labelNotesHdr.TabIndex = 10;
            this._labelNotesHdr.Text = "Notes:";
            this._labelNotesHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelReferenceHdr
            // 
            this._labelReferenceHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelReferenceHdr.Location = new System.Drawing.Point(119, 230);
            this._labelReferenceHdr.Name = "_labelReferenceHdr";
            this._labelReferenceHdr.Size = new System.Drawing.Size(73, 16);
            this._labelReferenceHdr.TabIndex = 9;
            this._labelReferenceHdr.Text = "Reference:";
            this._labelReferenceHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelQualityHdr
            // 
            this._labelQualityHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelQualityHdr.Location = new System.Drawing.Point(119, 192);
            this._labelQualityHdr.Name = "_labelQualityHdr";
            this._labelQualityHdr.Size = new System.Drawing.Size(73, 16);
            this._labelQualityHdr.TabIndex = 8;
            this._labelQualityHdr.Text = "Quality:";
            this._labelQualityHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelExcludedHdr
            // 
            this._labelExcludedHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelExcludedHdr.Location = new System.Drawing.Point(119, 154);
            this._labelExcludedHdr.Name = "_labelExcludedHdr";
            this._labelExcludedHdr.Size = new System.Drawing.Size(73, 16);
            this._labelExcludedHdr.TabIndex = 7;
            this._labelExcludedHdr.Text = "Excludes:";
            this._labelExcludedHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelDefinitionHdr
            // 
            this._labelDefinitionHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelDefinitionHdr.Location = new System.Drawing.Point(6, 116);
            this._labelDefinitionHdr.Name = "_labelDefinitionHdr";
            this._labelDefinitionHdr.Size = new System.Drawing.Size(107, 16);
            this._labelDefinitionHdr.TabIndex = 5;
            this._labelDefinitionHdr.Text = "Definition:";
            this._labelDefinitionHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelUUPHdr
            // 
            this._labelUUPHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUUPHdr.Location = new System.Drawing.Point(6, 90);
            this._labelUUPHdr.Name = "_labelUUPHdr";
            this._labelUUPHdr.Size = new System.Drawing.Size(189, 16);
            this._labelUUPHdr.TabIndex = 4;
            this._labelUUPHdr.Text = "Untaxed Unit Price:";
            this._labelUUPHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelMCHdr
            // 
            this._labelMCHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelMCHdr.Location = new System.Drawing.Point(6, 67);
            this._labelMCHdr.Name = "_labelMCHdr";
            this._labelMCHdr.Size = new System.Drawing.Size(189, 16);
            this._labelMCHdr.TabIndex = 3;
            this._labelMCHdr.Text = "Market Conditions:";
            this._labelMCHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelEquHdr
            // 
            this._labelEquHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelEquHdr.Location = new System.Drawing.Point(6, 51);
            this._labelEquHdr.Name = "_labelEquHdr";
            this._labelEquHdr.Size = new System.Drawing.Size(189, 16);
            this._labelEquHdr.TabIndex = 2;
            this._labelEquHdr.Text = "Equipment:";
            this._labelEquHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelMatHdr
            // 
            this._labelMatHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelMatHdr.Location = new System.Drawing.Point(6, 35);
            this._labelMatHdr.Name = "_labelMatHdr";
            this._labelMatHdr.Size = new System.Drawing.Size(189, 16);
            this._labelMatHdr.TabIndex = 1;
            this._labelMatHdr.Text = "Material:";
            this._labelMatHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelRLHdr
            // 
            this._labelRLHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelRLHdr.Location = new System.Drawing.Point(6, 19);
            this._labelRLHdr.Name = "_labelRLHdr";
            this._labelRLHdr.Size = new System.Drawing.Size(189, 16);
            this._labelRLHdr.TabIndex = 0;
            this._labelRLHdr.Text = "Retail Labor:";
            this._labelRLHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _btnActInfoSrc
            // 
            this._btnActInfoSrc.Location = new System.Drawing.Point(80, 336);
            this._btnActInfoSrc.Name = "_btnActInfoSrc";
            this._btnActInfoSrc.Size = new System.Drawing.Size(79, 23);
            this._btnActInfoSrc.TabIndex = 16;
            this._btnActInfoSrc.Text = "Activity Info...";
            this._btnActInfoSrc.UseVisualStyleBackColor = true;
            this._btnActInfoSrc.Click += new System.EventHandler(this.ShowActivityInfoSource);
            // 
            // _labelUnitMCSrc
            // 
            this._labelUnitMCSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitMCSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitMCSrc.Location = new System.Drawing.Point(196, 48);
            this._labelUnitMCSrc.Name = "_labelUnitMCSrc";
            this._labelUnitMCSrc.Size = new System.Drawing.Size(24, 16);
            this._labelUnitMCSrc.TabIndex = 7;
            this._labelUnitMCSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelUnitEquSrc
            // 
            this._labelUnitEquSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitEquSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitEquSrc.Location = new System.Drawing.Point(196, 32);
            this._labelUnitEquSrc.Name = "_labelUnitEquSrc";
            this._labelUnitEquSrc.Size = new System.Drawing.Size(24, 16);
            this._labelUnitEquSrc.TabIndex = 5;
            this._labelUnitEquSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelUnitMatSrc
            // 
            this._labelUnitMatSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitMatSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitMatSrc.Location = new System.Drawing.Point(196, 16);
            this._labelUnitMatSrc.Name = "_labelUnitMatSrc";
            this._labelUnitMatSrc.Size = new System.Drawing.Size(24, 16);
            this._labelUnitMatSrc.TabIndex = 3;
            this._labelUnitMatSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelUnitRLSrc
            // 
            this._labelUnitRLSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitRLSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitRLSrc.Location = new System.Drawing.Point(196, 0);
            this._labelUnitRLSrc.Name = "_labelUnitRLSrc";
            this._labelUnitRLSrc.Size = new System.Drawing.Size(24, 16);
            this._labelUnitRLSrc.TabIndex = 1;
            this._labelUnitRLSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelUnitUUPSrc
            // 
            this._labelUnitUUPSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitUUPSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitUUPSrc.Location = new System.Drawing.Point(196, 71);
            this._labelUnitUUPSrc.Name = "_labelUnitUUPSrc";
            this._labelUnitUUPSrc.Size = new System.Drawing.Size(24, 16);
            this._labelUnitUUPSrc.TabIndex = 9;
            this._labelUnitUUPSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelMCValSrc
            // 
            this._labelMCValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelMCValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelMCValSrc.Location = new System.Drawing.Point(80, 48);
            this._labelMCValSrc.Name = "_labelMCValSrc";
            this._labelMCValSrc.Size = new System.Drawing.Size(116, 16);
            this._labelMCValSrc.TabIndex = 6;
            this._labelMCValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelEquValSrc
            // 
            this._labelEquValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelEquValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelEquValSrc.Location = new System.Drawing.Point(80, 32);
            this._labelEquValSrc.Name = "_labelEquValSrc";
            this._labelEquValSrc.Size = new System.Drawing.Size(116, 16);
            this._labelEquValSrc.TabIndex = 4;
            this._labelEquValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelMatValSrc
            // 
            this._labelMatValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelMatValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelMatValSrc.Location = new System.Drawing.Point(80, 16);
            this._labelMatValSrc.Name = "_labelMatValSrc";
            this._labelMatValSrc.Size = new System.Drawing.Size(116, 16);
            this._labelMatValSrc.TabIndex = 2;
            this._labelMatValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelRLValSrc
            // 
            this._labelRLValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelRLValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelRLValSrc.Location = new System.Drawing.Point(80, 0);
            this._labelRLValSrc.Name = "_labelRLValSrc";
            this._labelRLValSrc.Size = new System.Drawing.Size(116, 16);
            this._labelRLValSrc.TabIndex = 0;
            this._labelRLValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelXVACVValSrc
            // 
            this._labelXVACVValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelXVACVValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelXVACVValSrc.Location = new System.Drawing.Point(80, 166);
            this._labelXVACVValSrc.Name = "_labelXVACVValSrc";
            this._labelXVACVValSrc.Size = new System.Drawing.Size(140, 16);
            this._labelXVACVValSrc.TabIndex = 8;
            this._labelXVACVValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelMaxDeprecValSrc
            // 
            this._labelMaxDeprecValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelMaxDeprecValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelMaxDeprecValSrc.Location = new System.Drawing.Point(80, 150);
            this._labelMaxDeprecValSrc.Name = "_labelMaxDeprecValSrc";
            this._labelMaxDeprecValSrc.Size = new System.Drawing.Size(140, 16);
            this._labelMaxDeprecValSrc.TabIndex = 7;
            this._labelMaxDeprecValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelLifeExpectancyValSrc
            // 
            this._labelLifeExpectancyValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelLifeExpectancyValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelLifeExpectancyValSrc.Location = new System.Drawing.Point(80, 134);
            this._labelLifeExpectancyValSrc.Name = "_labelLifeExpectancyValSrc";
            this._labelLifeExpectancyValSrc.Size = new System.Drawing.Size(140, 16);
            this._labelLifeExpectancyValSrc.TabIndex = 6;
            this._labelLifeExpectancyValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelIQValSrc
            // 
            this._labelIQValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelIQValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelIQValSrc.Location = new System.Drawing.Point(80, 102);
            this._labelIQValSrc.Name = "_labelIQValSrc";
            this._labelIQValSrc.Size = new System.Drawing.Size(140, 16);
            this._labelIQValSrc.TabIndex = 5;
            this._labelIQValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelPAValSrc
            // 
            this._labelPAValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelPAValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelPAValSrc.Location = new System.Drawing.Point(3, 86);
            this._labelPAValSrc.Name = "_labelPAValSrc";
            this._labelPAValSrc.Size = new System.Drawing.Size(217, 16);
            this._labelPAValSrc.TabIndex = 4;
            this._labelPAValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._labelPAValSrc.UseMnemonic = false;
            // 
            // _labelUnitValSrc
            // 
            this._labelUnitValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitValSrc.Location = new System.Drawing.Point(80, 70);
            this._labelUnitValSrc.Name = "_labelUnitValSrc";
            this._labelUnitValSrc.Size = new System.Drawing.Size(140, 16);
            this._labelUnitValSrc.TabIndex = 3;
            this._labelUnitValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelCalcValSrc
            // 
            this._labelCalcValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelCalcValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelCalcValSrc.Location = new System.Drawing.Point(80, 54);
            this._labelCalcValSrc.Name = "_labelCalcValSrc";
            this._labelCalcValSrc.Size = new System.Drawing.Size(140, 16);
            this._labelCalcValSrc.TabIndex = 2;
            this._labelCalcValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelDAValSrc
            // 
            this._labelDAValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelDAValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelDAValSrc.Location = new System.Drawing.Point(80, 38);
            this._labelDAValSrc.Name = "_labelDAValSrc";
            this._labelDAValSrc.Size = new System.Drawing.Size(140, 16);
            this._labelDAValSrc.TabIndex = 1;
            this._labelDAValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._labelDAValSrc.UseMnemonic = false;
            // 
            // _textBoxDescSrc
            // 
            this._textBoxDescSrc.Location = new System.Drawing.Point(3, 3);
            this._textBoxDescSrc.Multiline = true;
            this._textBoxDescSrc.Name = "_textBoxDescSrc";
            this._textBoxDescSrc.Size = new System.Drawing.Size(217, 32);
            this._textBoxDescSrc.TabIndex = 0;
            this._textBoxDescSrc.TabStop = false;
            // 
            // _labelNameSrc
            // 
            this._labelNameSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelNameSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelNameSrc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelNameSrc.Location = new System.Drawing.Point(216, 9);
            this._labelNameSrc.Name = "_labelNameSrc";
            this._labelNameSrc.Size = new System.Drawing.Size(217, 16);
            this._labelNameSrc.TabIndex = 0;
            this._labelNameSrc.Text = "SOURCE";
            this._labelNameSrc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _panelSrc
            // 
            this._panelSrc.Controls.Add(this._labelIgnorePrefixValSrc);
            this._panelSrc.Controls.Add(this._labelGraphicValSrc);
            this._panelSrc.Controls.Add(this._labelXVACVValSrc);
            this._panelSrc.Controls.Add(this._labelMaxDeprecValSrc);
            this._panelSrc.Controls.Add(this._labelLifeExpectancyValSrc);
            this._panelSrc.Controls.Add(this._labelIQValSrc);
            this._panelSrc.Controls.Add(this._labelPAValSrc);
            this._panelSrc.Controls.Add(this._labelUnitValSrc);
            this._panelSrc.Controls.Add(this._labelCalcValSrc);
            this._panelSrc.Controls.Add(this._labelDAValSrc);
            this._panelSrc.Controls.Add(this._textBoxDescSrc);
            this._panelSrc.Location = new System.Drawing.Point(198, 19);
            this._panelSrc.Name = "_panelSrc";
            this._panelSrc.Size = new System.Drawing.Size(220, 198);
            this._panelSrc.TabIndex = 9;
            // 
            // _labelIgnorePrefixValSrc
            // 
            this._labelIgnorePrefixValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelIgnorePrefixValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelIgnorePrefixValSrc.Location = new System.Drawing.Point(80, 182);
            this._labelIgnorePrefixValSrc.Name = "_labelIgnorePrefixValSrc";
            this._labelIgnorePrefixValSrc.Size = new System.Drawing.Size(140, 16);
            this._labelIgnorePrefixValSrc.TabIndex = 9;
            this._labelIgnorePrefixValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelGraphicValSrc
            // 
            this._labelGraphicValSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelGraphicValSrc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelGraphicValSrc.Location = new System.Drawing.Point(80, 118);
            this._labelGraphicValSrc.Name = "_labelGraphicValSrc";
            this._labelGraphicValSrc.Size = new System.Drawing.Size(140, 16);
            this._labelGraphicValSrc.TabIndex = 15;
            this._labelGraphicValSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _textBoxNotesSrc
            // 
            this._textBoxNotesSrc.Location = new System.Drawing.Point(3, 284);
            this._textBoxNotesSrc.Multiline = true;
            this._textBoxNotesSrc.Name = "_textBoxNotesSrc";
            this._textBoxNotesSrc.Size = new System.Drawing.Size(217, 32);
            this._textBoxNotesSrc.TabIndex = 15;
            this._textBoxNotesSrc.TabStop = false;
            // 
            // _textBoxReferenceSrc
            // 
            this._textBoxReferenceSrc.Location = new System.Drawing.Point(3, 210);
            this._textBoxReferenceSrc.Multiline = true;
            this._textBoxReferenceSrc.Name = "_textBoxReferenceSrc";
            this._textBoxReferenceSrc.Size = new System.Drawing.Size(217, 32);
            this._textBoxReferenceSrc.TabIndex = 13;
            this._textBoxReferenceSrc.TabStop = false;
            // 
            // _textBoxQualitySrc
            // 
            this._textBoxQualitySrc.Location = new System.Drawing.Point(3, 172);
            this._textBoxQualitySrc.Multiline = true;
            this._textBoxQualitySrc.Name = "_textBoxQualitySrc";
            this._textBoxQualitySrc.Size = new System.Drawing.Size(217, 32);
            this._textBoxQualitySrc.TabIndex = 12;
            this._textBoxQualitySrc.TabStop = false;
            // 
            // _textBoxExcludedSrc
            // 
            this._textBoxExcludedSrc.Location = new System.Drawing.Point(3, 134);
            this._textBoxExcludedSrc.Multiline = true;
            this._textBoxExcludedSrc.Name = "_textBoxExcludedSrc";
            this._textBoxExcludedSrc.Size = new System.Drawing.Size(217, 32);
            this._textBoxExcludedSrc.TabIndex = 11;
            this._textBoxExcludedSrc.TabStop = false;
            // 
            // _textBoxIncludedSrc
            // 
            this._textBoxIncludedSrc.Location = new System.Drawing.Point(3, 96);
            this._textBoxIncludedSrc.Multiline = true;
            this._textBoxIncludedSrc.Name = "_textBoxIncludedSrc";
            this._textBoxIncludedSrc.Size = new System.Drawing.Size(217, 32);
            this._textBoxIncludedSrc.TabIndex = 10;
            this._textBoxIncludedSrc.TabStop = false;
            // 
            // _btnActInfoTrg
            // 
            this._btnActInfoTrg.Location = new System.Drawing.Point(80, 336);
            this._btnActInfoTrg.Name = "_btnActInfoTrg";
            this._btnActInfoTrg.Size = new System.Drawing.Size(79, 23);
            this._btnActInfoTrg.TabIndex = 16;
            this._btnActInfoTrg.Text = "Activity Info...";
            this._btnActInfoTrg.UseVisualStyleBackColor = true;
            this._btnActInfoTrg.Click += new System.EventHandler(this.ShowActivityInfoTarget);
            // 
            // _labelUnitMCTrg
            // 
            this._labelUnitMCTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitMCTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitMCTrg.Location = new System.Drawing.Point(196, 48);
            this._labelUnitMCTrg.Name = "_labelUnitMCTrg";
            this._labelUnitMCTrg.Size = new System.Drawing.Size(24, 16);
            this._labelUnitMCTrg.TabIndex = 7;
            this._labelUnitMCTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelUnitEquTrg
            // 
            this._labelUnitEquTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitEquTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitEquTrg.Location = new System.Drawing.Point(196, 32);
            this._labelUnitEquTrg.Name = "_labelUnitEquTrg";
            this._labelUnitEquTrg.Size = new System.Drawing.Size(24, 16);
            this._labelUnitEquTrg.TabIndex = 5;
            this._labelUnitEquTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelUnitMatTrg
            // 
            this._labelUnitMatTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitMatTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitMatTrg.Location = new System.Drawing.Point(196, 16);
            this._labelUnitMatTrg.Name = "_labelUnitMatTrg";
            this._labelUnitMatTrg.Size = new System.Drawing.Size(24, 16);
            this._labelUnitMatTrg.TabIndex = 3;
            this._labelUnitMatTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelUnitRLTrg
            // 
            this._labelUnitRLTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitRLTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitRLTrg.Location = new System.Drawing.Point(196, 0);
            this._labelUnitRLTrg.Name = "_labelUnitRLTrg";
            this._labelUnitRLTrg.Size = new System.Drawing.Size(24, 16);
            this._labelUnitRLTrg.TabIndex = 1;
            this._labelUnitRLTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelUnitUUPTrg
            // 
            this._labelUnitUUPTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitUUPTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitUUPTrg.Location = new System.Drawing.Point(196, 71);
            this._labelUnitUUPTrg.Name = "_labelUnitUUPTrg";
            this._labelUnitUUPTrg.Size = new System.Drawing.Size(24, 16);
            this._labelUnitUUPTrg.TabIndex = 9;
            this._labelUnitUUPTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelMCValTrg
            // 
            this._labelMCValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelMCValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelMCValTrg.Location = new System.Drawing.Point(80, 48);
            this._labelMCValTrg.Name = "_labelMCValTrg";
            this._labelMCValTrg.Size = new System.Drawing.Size(116, 16);
            this._labelMCValTrg.TabIndex = 6;
            this._labelMCValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelEquValTrg
            // 
            this._labelEquValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelEquValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelEquValTrg.Location = new System.Drawing.Point(80, 32);
            this._labelEquValTrg.Name = "_labelEquValTrg";
            this._labelEquValTrg.Size = new System.Drawing.Size(116, 16);
            this._labelEquValTrg.TabIndex = 4;
            this._labelEquValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelMatValTrg
            // 
            this._labelMatValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelMatValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelMatValTrg.Location = new System.Drawing.Point(80, 16);
            this._labelMatValTrg.Name = "_labelMatValTrg";
            this._labelMatValTrg.Size = new System.Drawing.Size(116, 16);
            this._labelMatValTrg.TabIndex = 2;
            this._labelMatValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelRLValTrg
            // 
            this._labelRLValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelRLValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelRLValTrg.Location = new System.Drawing.Point(80, 0);
            this._labelRLValTrg.Name = "_labelRLValTrg";
            this._labelRLValTrg.Size = new System.Drawing.Size(116, 16);
            this._labelRLValTrg.TabIndex = 0;
            this._labelRLValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelXVACVValTrg
            // 
            this._labelXVACVValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelXVACVValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelXVACVValTrg.Location = new System.Drawing.Point(80, 166);
            this._labelXVACVValTrg.Name = "_labelXVACVValTrg";
            this._labelXVACVValTrg.Size = new System.Drawing.Size(140, 16);
            this._labelXVACVValTrg.TabIndex = 8;
            this._labelXVACVValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelMaxDeprecValTrg
            // 
            this._labelMaxDeprecValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelMaxDeprecValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelMaxDeprecValTrg.Location = new System.Drawing.Point(80, 150);
            this._labelMaxDeprecValTrg.Name = "_labelMaxDeprecValTrg";
            this._labelMaxDeprecValTrg.Size = new System.Drawing.Size(140, 16);
            this._labelMaxDeprecValTrg.TabIndex = 7;
            this._labelMaxDeprecValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelLifeExpectancyValTrg
            // 
            this._labelLifeExpectancyValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelLifeExpectancyValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelLifeExpectancyValTrg.Location = new System.Drawing.Point(80, 134);
            this._labelLifeExpectancyValTrg.Name = "_labelLifeExpectancyValTrg";
            this._labelLifeExpectancyValTrg.Size = new System.Drawing.Size(140, 16);
            this._labelLifeExpectancyValTrg.TabIndex = 6;
            this._labelLifeExpectancyValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelIQValTrg
            // 
            this._labelIQValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelIQValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelIQValTrg.Location = new System.Drawing.Point(80, 102);
            this._labelIQValTrg.Name = "_labelIQValTrg";
            this._labelIQValTrg.Size = new System.Drawing.Size(140, 16);
            this._labelIQValTrg.TabIndex = 5;
            this._labelIQValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelPAValTrg
            // 
            this._labelPAValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelPAValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelPAValTrg.Location = new System.Drawing.Point(3, 86);
            this._labelPAValTrg.Name = "_labelPAValTrg";
            this._labelPAValTrg.Size = new System.Drawing.Size(217, 16);
            this._labelPAValTrg.TabIndex = 4;
            this._labelPAValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._labelPAValTrg.UseMnemonic = false;
            // 
            // _labelUnitValTrg
            // 
            this._labelUnitValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelUnitValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelUnitValTrg.Location = new System.Drawing.Point(80, 70);
            this._labelUnitValTrg.Name = "_labelUnitValTrg";
            this._labelUnitValTrg.Size = new System.Drawing.Size(140, 16);
            this._labelUnitValTrg.TabIndex = 3;
            this._labelUnitValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelCalcValTrg
            // 
            this._labelCalcValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelCalcValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelCalcValTrg.Location = new System.Drawing.Point(80, 54);
            this._labelCalcValTrg.Name = "_labelCalcValTrg";
            this._labelCalcValTrg.Size = new System.Drawing.Size(140, 16);
            this._labelCalcValTrg.TabIndex = 2;
            this._labelCalcValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelDAValTrg
            // 
            this._labelDAValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelDAValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelDAValTrg.Location = new System.Drawing.Point(80, 38);
            this._labelDAValTrg.Name = "_labelDAValTrg";
            this._labelDAValTrg.Size = new System.Drawing.Size(140, 16);
            this._labelDAValTrg.TabIndex = 1;
            this._labelDAValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._labelDAValTrg.UseMnemonic = false;
            // 
            // _textBoxDescTrg
            // 
            this._textBoxDescTrg.Location = new System.Drawing.Point(3, 3);
            this._textBoxDescTrg.Multiline = true;
            this._textBoxDescTrg.Name = "_textBoxDescTrg";
            this._textBoxDescTrg.ReadOnly = true;
            this._textBoxDescTrg.Size = new System.Drawing.Size(217, 32);
            this._textBoxDescTrg.TabIndex = 0;
            // 
            // _labelNameTrg
            // 
            this._labelNameTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelNameTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelNameTrg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelNameTrg.Location = new System.Drawing.Point(442, 9);
            this._labelNameTrg.Name = "_labelNameTrg";
            this._labelNameTrg.Size = new System.Drawing.Size(217, 16);
            this._labelNameTrg.TabIndex = 1;
            this._labelNameTrg.Text = "TARGET";
            this._labelNameTrg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _panelTrg
            // 
            this._panelTrg.Controls.Add(this._labelIgnorePrefixValTrg);
            this._panelTrg.Controls.Add(this._labelGraphicValTrg);
            this._panelTrg.Controls.Add(this._textBoxDescTrg);
            this._panelTrg.Controls.Add(this._labelXVACVValTrg);
            this._panelTrg.Controls.Add(this._labelDAValTrg);
            this._panelTrg.Controls.Add(this._labelCalcValTrg);
            this._panelTrg.Controls.Add(this._labelMaxDeprecValTrg);
            this._panelTrg.Controls.Add(this._labelUnitValTrg);
            this._panelTrg.Controls.Add(this._labelPAValTrg);
            this._panelTrg.Controls.Add(this._labelIQValTrg);
            this._panelTrg.Controls.Add(this._labelLifeExpectancyValTrg);
            this._panelTrg.Location = new System.Drawing.Point(424, 19);
            this._panelTrg.Name = "_panelTrg";
            this._panelTrg.Size = new System.Drawing.Size(220, 198);
            this._panelTrg.TabIndex = 10;
            // 
            // _labelIgnorePrefixValTrg
            // 
            this._labelIgnorePrefixValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelIgnorePrefixValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelIgnorePrefixValTrg.Location = new System.Drawing.Point(80, 182);
            this._labelIgnorePrefixValTrg.Name = "_labelIgnorePrefixValTrg";
            this._labelIgnorePrefixValTrg.Size = new System.Drawing.Size(140, 16);
            this._labelIgnorePrefixValTrg.TabIndex = 9;
            this._labelIgnorePrefixValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _labelGraphicValTrg
            // 
            this._labelGraphicValTrg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelGraphicValTrg.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelGraphicValTrg.Location = new System.Drawing.Point(80, 118);
            this._labelGraphicValTrg.Name = "_labelGraphicValTrg";
            this._labelGraphicValTrg.Size = new System.Drawing.Size(140, 16);
            this._labelGraphicValTrg.TabIndex = 15;
            this._labelGraphicValTrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _textBoxNotesTrg
            // 
            this._textBoxNotesTrg.Location = new System.Drawing.Point(3, 284);
            this._textBoxNotesTrg.Multiline = true;
            this._textBoxNotesTrg.Name = "_textBoxNotesTrg";
            this._textBoxNotesTrg.ReadOnly = true;
            this._textBoxNotesTrg.Size = new System.Drawing.Size(217, 32);
            this._textBoxNotesTrg.TabIndex = 15;
            // 
            // _textBoxReferenceTrg
            // 
            this._textBoxReferenceTrg.Location = new System.Drawing.Point(3, 210);
            this._textBoxReferenceTrg.Multiline = true;
            this._textBoxReferenceTrg.Name = "_textBoxReferenceTrg";
            this._textBoxReferenceTrg.ReadOnly = true;
            this._textBoxReferenceTrg.Size = new System.Drawing.Size(217, 32);
            this._textBoxReferenceTrg.TabIndex = 13;
            // 
            // _textBoxQualityTrg
            // 
            this._textBoxQualityTrg.Location = new System.Drawing.Point(3, 172);
            this._textBoxQualityTrg.Multiline = true;
            this._textBoxQualityTrg.Name = "_textBoxQualityTrg";
            this._textBoxQualityTrg.ReadOnly = true;
            this._textBoxQualityTrg.Size = new System.Drawing.Size(217, 32);
            this._textBoxQualityTrg.TabIndex = 12;
            // 
            // _textBoxExcludedTrg
            // 
            this._textBoxExcludedTrg.Location = new System.Drawing.Point(3, 134);
            this._textBoxExcludedTrg.Multiline = true;
            this._textBoxExcludedTrg.Name = "_textBoxExcludedTrg";
            this._textBoxExcludedTrg.ReadOnly = true;
            this._textBoxExcludedTrg.Size = new System.Drawing.Size(217, 32);
            this._textBoxExcludedTrg.TabIndex = 11;
            // 
            // _textBoxIncludedTrg
            // 
            this._textBoxIncludedTrg.Location = new System.Drawing.Point(3, 96);
            this._textBoxIncludedTrg.Multiline = true;
            this._textBoxIncludedTrg.Name = "_textBoxIncludedTrg";
            this._textBoxIncludedTrg.ReadOnly = true;
            this._textBoxIncludedTrg.Size = new System.Drawing.Size(217, 32);
            this._textBoxIncludedTrg.TabIndex = 10;
            // 
            // _panelActSrc
            // 
            this._panelActSrc.Controls.Add(this._textBoxGreenSrc);
            this._panelActSrc.Controls.Add(this._textBoxUUPValSrc);
            this._panelActSrc.Controls.Add(this._textBoxNotesSrc);
            this._panelActSrc.Controls.Add(this._labelRLValSrc);
            this._panelActSrc.Controls.Add(this._textBoxReferenceSrc);
            this._panelActSrc.Controls.Add(this._labelMatValSrc);
            this._panelActSrc.Controls.Add(this._textBoxQualitySrc);
            this._panelActSrc.Controls.Add(this._labelEquValSrc);
            this._panelActSrc.Controls.Add(this._textBoxExcludedSrc);
            this._panelActSrc.Controls.Add(this._labelMCValSrc);
            this._panelActSrc.Controls.Add(this._textBoxIncludedSrc);
            this._panelActSrc.Controls.Add(this._btnActInfoSrc);
            this._panelActSrc.Controls.Add(this._labelUnitUUPSrc);
            this._panelActSrc.Controls.Add(this._labelUnitMCSrc);
            this._panelActSrc.Controls.Add(this._labelUnitRLSrc);
            this._panelActSrc.Controls.Add(this._labelUnitMatSrc);
            this._panelActSrc.Controls.Add(this._labelUnitEquSrc);
            this._panelActSrc.Location = new System.Drawing.Point(198, 19);
            this._panelActSrc.Name = "_panelActSrc";
            this._panelActSrc.Size = new System.Drawing.Size(223, 362);
            this._panelActSrc.TabIndex = 12;
            // 
            // _textBoxGreenSrc
            // 
            this._textBoxGreenSrc.Location = new System.Drawing.Point(3, 247);
            this._textBoxGreenSrc.Multiline = true;
            this._textBoxGreenSrc.Name = "_textBoxGreenSrc";
            this._textBoxGreenSrc.Size = new System.Drawing.Size(217, 32);
            this._textBoxGreenSrc.TabIndex = 14;
            this._textBoxGreenSrc.TabStop = false;
            // 
            // _textBoxUUPValSrc
            // 
            this._textBoxUUPValSrc.DecVal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._textBoxUUPValSrc.Format = Core.UI.OldNBFormat.Number;
            this._textBoxUUPValSrc.Location = new System.Drawing.Point(100, 70);
            this._textBoxUUPValSrc.MaxValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this._textBoxUUPValSrc.MinValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this._textBoxUUPValSrc.Name = "_textBoxUUPValSrc";
            this._textBoxUUPValSrc.NumDecPlaces = 2;
            this._textBoxUUPValSrc.NumDigits = 12;
            this._textBoxUUPValSrc.ShowStartingZero = true;
            this._textBoxUUPValSrc.Size = new System.Drawing.Size(96, 20);
            this._textBoxUUPValSrc.TabIndex = 17;
            this._textBoxUUPValSrc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._textBoxUUPValSrc.TextChanged += new System.EventHandler(this.OnUUPTextChanged);
            // 
            // _panelActTrg
            // 
            this._panelActTrg.Controls.Add(this._textBoxGreenTrg);
            this._panelActTrg.Controls.Add(this._textBoxUUPValTrg);
            this._panelActTrg.Controls.Add(this._textBoxNotesTrg);
            this._panelActTrg.Controls.Add(this._labelRLValTrg);
            this._panelActTrg.Controls.Add(this._textBoxReferenceTrg);
            this._panelActTrg.Controls.Add(this._labelUnitEquTrg);
            this._panelActTrg.Controls.Add(this._textBoxQualityTrg);
            this._panelActTrg.Controls.Add(this._labelUnitMatTrg);
            this._panelActTrg.Controls.Add(this._textBoxExcludedTrg);
            this._panelActTrg.Controls.Add(this._labelUnitMCTrg);
            this._panelActTrg.Controls.Add(this._textBoxIncludedTrg);
            this._panelActTrg.Controls.Add(this._labelUnitRLTrg);
            this._panelActTrg.Controls.Add(this._labelUnitUUPTrg);
            this._panelActTrg.Controls.Add(this._labelMCValTrg);
            this._panelActTrg.Controls.Add(this._labelEquValTrg);
            this._panelActTrg.Controls.Add(this._btnActInfoTrg);
            this._panelActTrg.Controls.Add(this._labelMatValTrg);
            this._panelActTrg.Location = new System.Drawing.Point(424, 19);
            this._panelActTrg.Name = "_panelActTrg";
            this._panelActTrg.Size = new System.Drawing.Size(220, 362);
            this._panelActTrg.TabIndex = 13;
            // 
            // _textBoxGreenTrg
            // 
            this._textBoxGreenTrg.Location = new System.Drawing.Point(3, 247);
            this._textBoxGreenTrg.Multiline = true;
            this._textBoxGreenTrg.Name = "_textBoxGreenTrg";
            this._textBoxGreenTrg.ReadOnly = true;
            this._textBoxGreenTrg.Size = new System.Drawing.Size(217, 32);
            this._textBoxGreenTrg.TabIndex = 14;
            // 
            // _textBoxUUPValTrg
            // 
            this._textBoxUUPValTrg.DecVal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._textBoxUUPValTrg.Format = Core.UI.OldNBFormat.Number;
            this._textBoxUUPValTrg.Location = new System.Drawing.Point(100, 70);
            this._textBoxUUPValTrg.MaxValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this._textBoxUUPValTrg.MinValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this._textBoxUUPValTrg.Name = "_textBoxUUPValTrg";
            this._textBoxUUPValTrg.NumDecPlaces = 2;
            this._textBoxUUPValTrg.NumDigits = 12;
            this._textBoxUUPValTrg.ReadOnly = true;
            this._textBoxUUPValTrg.ShowStartingZero = true;
            this._textBoxUUPValTrg.Size = new System.Drawing.Size(96, 20);
            this._textBoxUUPValTrg.TabIndex = 17;
            this._textBoxUUPValTrg.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _groupBoxAct
            // 
            this._groupBoxAct.Controls.Add(this._labelGreenHdr);
            this._groupBoxAct.Controls.Add(this._labelIncludedHdr);
            this._groupBoxAct.Controls.Add(this._labelNotesHdr);
            this._groupBoxAct.Controls.Add(this._labelRLHdr);
            this._groupBoxAct.Controls.Add(this._labelUUPHdr);
            this._groupBoxAct.Controls.Add(this._panelActTrg);
            this._groupBoxAct.Controls.Add(this._panelActSrc);
            this._groupBoxAct.Controls.Add(this._labelReferenceHdr);
            this._groupBoxAct.Controls.Add(this._labelDefinitionHdr);
            this._groupBoxAct.Controls.Add(this._labelMatHdr);
            this._groupBoxAct.Controls.Add(this._labelMCHdr);
            this._groupBoxAct.Controls.Add(this._labelQualityHdr);
            this._groupBoxAct.Controls.Add(this._labelExcludedHdr);
            this._groupBoxAct.Controls.Add(this._labelEquHdr);
            this._groupBoxAct.Location = new System.Drawing.Point(3, 231);
            this._groupBoxAct.Name = "_groupBoxAct";
            this._groupBoxAct.Size = new System.Drawing.Size(651, 387);
            this._groupBoxAct.TabIndex = 3;
            this._groupBoxAct.TabStop = false;
            this._groupBoxAct.Text = "Activity";
            // 
            // _labelGreenHdr
            // 
            this._labelGreenHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelGreenHdr.Location = new System.Drawing.Point(119, 268);
            this._labelGreenHdr.Name = "_labelGreenHdr";
            this._labelGreenHdr.Size = new System.Drawing.Size(73, 16);
            this._labelGreenHdr.TabIndex = 14;
            this._labelGreenHdr.Text = "Green:";
            this._labelGreenHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelIncludedHdr
            // 
            this._labelIncludedHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelIncludedHdr.Location = new System.Drawing.Point(119, 116);
            this._labelIncludedHdr.Name = "_labelIncludedHdr";
            this._labelIncludedHdr.Size = new System.Drawing.Size(73, 16);
            this._labelIncludedHdr.TabIndex = 6;
            this._labelIncludedHdr.Text = "Includes:";
            this._labelIncludedHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelGraphicHdr
            // 
            this._labelGraphicHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelGraphicHdr.Location = new System.Drawing.Point(6, 137);
            this._labelGraphicHdr.Name = "_labelGraphicHdr";
            this._labelGraphicHdr.Size = new System.Drawing.Size(189, 16);
            this._labelGraphicHdr.TabIndex = 11;
            this._labelGraphicHdr.Text = "Graphic:";
            this._labelGraphicHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _groupBoxItm
            // 
            this._groupBoxItm.Controls.Add(this._labelIgnorePrefixHdr);
            this._groupBoxItm.Controls.Add(this._labelGraphicHdr);
            this._groupBoxItm.Controls.Add(this._labelDescHdr);
            this._groupBoxItm.Controls.Add(this._labelDAHdr);
            this._groupBoxItm.Controls.Add(this._labelLifeExpectancyHdr);
            this._groupBoxItm.Controls.Add(this._panelTrg);
            this._groupBoxItm.Controls.Add(this._labelXVACVHdr);
            this._groupBoxItm.Controls.Add(this._panelSrc);
            this._groupBoxItm.Controls.Add(this._labelMaxDeprecHdr);
            this._groupBoxItm.Controls.Add(this._labelCalcHdr);
            this._groupBoxItm.Controls.Add(this._labelIQHdr);
            this._groupBoxItm.Controls.Add(this._labelUnitHdr);
            this._groupBoxItm.Controls.Add(this._labelPAHdr);
            this._groupBoxItm.Location = new System.Drawing.Point(3, 3);
            this._groupBoxItm.Name = "_groupBoxItm";
            this._groupBoxItm.Size = new System.Drawing.Size(651, 222);
            this._groupBoxItm.TabIndex = 2;
            this._groupBoxItm.TabStop = false;
            this._groupBoxItm.Text = "Item";
            // 
            // _labelIgnorePrefixHdr
            // 
            this._labelIgnorePrefixHdr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelIgnorePrefixHdr.Location = new System.Drawing.Point(6, 201);
            this._labelIgnorePrefixHdr.Name = "_labelIgnorePrefixHdr";
            this._labelIgnorePrefixHdr.Size = new System.Drawing.Size(189, 16);
            this._labelIgnorePrefixHdr.TabIndex = 12;
            this._labelIgnorePrefixHdr.Text = "Ignore Print Act Prefix:";
            this._labelIgnorePrefixHdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _panel
            // 
            this._panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._panel.AutoScroll = true;
            this._panel.Controls.Add(this._groupBoxAct);
            this._panel.Controls.Add(this._groupBoxItm);
            this._panel.Location = new System.Drawing.Point(12, 28);
            this._panel.Name = "_panel";
            this._panel.Size = new System.Drawing.Size(671, 621);
            this._panel.TabIndex = 12;
            // 
            // ItemEditForm
            // 
            this.AcceptButton = this._buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new System.Drawing.Size(695, 690);
            this.Controls.Add(this._labelNameTrg);
            this.Controls.Add(this._panelButtons);
            this.Controls.Add(this._labelNameSrc);
            this.Controls.Add(this._panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ItemEditForm";
            this.Text = "Edit Item Information for ";
            this.Load += new System.EventHandler(this.ItemEditForm_Load);
            this._panelButtons.ResumeLayout(false);
            this._panelSrc.ResumeLayout(false);
            this._panelSrc.PerformLayout();
            this._panelTrg.ResumeLayout(false);
            this._panelTrg.PerformLayout();
            this._panelActSrc.ResumeLayout(false);
            this._panelActSrc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._textBoxUUPValSrc)).EndInit();
            this._panelActTrg.ResumeLayout(false);
            this._panelActTrg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._textBoxUUPValTrg)).EndInit();
            this._groupBoxAct.ResumeLayout(false);
            this._groupBoxItm.ResumeLayout(false);
            this._panel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion // Component Designer generated code

        #region Properties

        /// <summary>
        /// Translator for converting codes to displays
        /// </summary>
        public Translator Translator
        {
            // Valid only after Initialize has given the form its Xm8State.
            get { return Xm8State.Translator; }
        }

        #endregion // Properties

		#region SetText()
		/// <summary>
		/// Quietly ignores attributes that have no control in the given row, such as the Title
		/// header.
		/// </summary>
		private void SetText(int index, ItemAttributeEnum attr, string text)
		{
			Control cntlTest = _controlArray[index, (int)attr];
			if (null != cntlTest)
			{
				cntlTest.Text = text;
			}
		}
		#endregion // SetText()
		#region SetOneInfo()
		/// <summary>
		/// Fills column index (1 = source, 2 = target) from doc and reports through hasAct whether
		/// the activity act exists on that item. Item-level rows are filled whenever doc is
		/// present. Activity rows are filled only when act is non-null and doc contains it;
		/// otherwise this side's activity panel is hidden.
		/// </summary>
		private void SetOneInfo(int index, PriceList pl, ItemDoc doc, string act, out bool hasAct)
		{
			ItemActivityDoc item = null;
			string unit;

			if (null != doc)
			{
				unit = doc.Unit;
                SetText(index, ItemAttributeEnum.Description, Translator.ItemDescToDisplay(doc.Category, doc.Selector, doc.Description));
				SetText(index, ItemAttributeEnum.DefaultActivity, Translator.ActCodeToDisplay(doc.DefaultActivity));
                SetText(index, ItemAttributeEnum.Calc, Translator.CalcToDisplay(doc.Calculation));
				SetText(index, ItemAttributeEnum.Unit, Translator.UnitCodeToDisplay(unit));
				SetText(index, ItemAttributeEnum.PriceAttributes, GetPriceAttrString(doc));
                SetText(index, ItemAttributeEnum.IQCode, Translator.ItemCodeToDisplay(doc.Category + doc.Selector));
				SetText(index, ItemAttributeEnum.LifeExpectancy, doc.LifeExpectancy.ToString());
				// The cast to double keeps integer division from truncating: 25 / 100.0 gives
				// 0.25, not 0.
				SetText(index, ItemAttributeEnum.MaxDepr, ((double)doc.MaxDeprecPercent / 100.0).ToString(PERCENT_FORMAT_STRING));
                SetText(index, ItemAttributeEnum.StraightLineDepr, doc.XVACV ? SysString.GetYesNoDisplay(true) : SysString.GetYesNoDisplay(false));
				// Inverted on purpose: the row asks whether the prefix is ignored, so ShowPrefix
				// false shows Yes.
				SetText(index, ItemAttributeEnum.IgnorePrefix, !doc.ShowPrefix ? SysString.GetYesNoDisplay(true) : SysString.GetYesNoDisplay(false));
				// A custom graphic takes precedence over the standard definition graphic.
				SetText(index, ItemAttributeEnum.Graphic, !String.IsNullOrEmpty(doc.CustomDefinitionGraphic) ? doc.CustomDefinitionGraphic : doc.DefinitionGraphic);

				// Get can fail for an activity missing on this item; item is then reset so the
				// activity panel is hidden below.
				if ((null != act) && !doc.Get(act, out item))
				{
					item = null;
				}
			}
			else
			{
				// With no item on this side, its item panel is disabled and its labels keep their
				// designer text, which is empty for value labels.
				_controlArray[index, 0].Enabled = false;
			}

			if (null == item)
			{
				_controlArray[index, 1].Hide();
			}
			else
			{
				// Prices come from the price list's activity instance, not from the item document;
				// every price unit column shows the item's own unit.
				ItemActivityPrices prices = pl.GetActInstance(doc, act).Prices;
				string unitVal = doc.Unit;

				// Labor, material and equipment are written before the total, because
				// OnUUPTextChanged reads those three source labels whenever the source price box's
				// text changes.
				SetText(index, ItemAttributeEnum.Labor, prices.Labor.ToString(DEFAULT_FORMAT_STRING));
				SetText(index, ItemAttributeEnum.Material, prices.Material.ToString(DEFAULT_FORMAT_STRING));
				SetText(index, ItemAttributeEnum.Equipment, prices.Equipment.ToString(DEFAULT_FORMAT_STRING));
				SetText(index, ItemAttributeEnum.MarketConditions, prices.MarketConditions.ToString(DEFAULT_FORMAT_STRING));
				SetText(index, ItemAttributeEnum.UntaxedUnitPrice, prices.Total.ToString(DEFAULT_FORMAT_STRING));
				SetText(index, ItemAttributeEnum.LaborUnits, Translator.UnitCodeToDisplay(unitVal));
				SetText(index, ItemAttributeEnum.MaterialUnits, Translator.UnitCodeToDisplay(unitVal));
				SetText(index, ItemAttributeEnum.EquipmentUnits, Translator.UnitCodeToDisplay(unitVal));
				SetText(index, ItemAttributeEnum.MarketConditionsUnits, Translator.UnitCodeToDisplay(unitVal));
				SetText(index, ItemAttributeEnum.UntaxedUnitPriceUnits, Translator.UnitCodeToDisplay(unitVal));
				SetText(index, ItemAttributeEnum.Included, item.DefinitionIncluded);
				SetText(index, ItemAttributeEnum.Excluded, item.DefinitionExcluded);
				SetText(index, ItemAttributeEnum.Quality, item.DefinitionQuality);
				SetText(index, ItemAttributeEnum.Reference, item.DefinitionReference);
				SetText(index, ItemAttributeEnum.Green, item.DefinitionGreen);
				SetText(index, ItemAttributeEnum.Notes, item.DefinitionNotes);
			}

			// True only when an activity document was found and its prices and definitions were
			// shown.
			hasAct = (null != item);
		}
		#endregion //SetOneInfo()
		#region SetColors()

		/// <summary>
		/// Compares the source and target text of every attribute that has a header and colors the
		/// header red when they differ, black otherwise. The comparison is on displayed strings:
		/// "10.00" against "10.50" turns Material red.
		/// </summary>
		private void SetColors()
		{
			// 31 matches the second dimension of _controlArray.
			for (int i = 0; i < 31; ++i)
			{
				if (_controlArray[0, i] != null)
				{
					if (_controlArray[1, i].Text != _controlArray[2, i].Text)
					{
						_controlArray[0, i].ForeColor = Color.Red;
					}
					else
					{
						_controlArray[0, i].ForeColor = Color.Black;
					}
				}
			}
		}
		#endregion
		#region SetFormInfo()

		private void SetFormInfo()
		{
			bool hasSourceAct;
			bool hasTargetAct;

			SetOneInfo(1, _sourcePL, _sourceItem, _actCode, out hasSourceAct);
			SetOneInfo(2, _targetPL, _targetItem, _actCode, out hasTargetAct);

			bool hasAct = true;

			// The group is hidden only when neither side has the activity; if just one side lacks
			// it, SetOneInfo has already hidden that side's panel alone.
			if ((!hasSourceAct) && (!hasTargetAct))
			{
				hasAct = false;
				_groupBoxAct.Hide();
			}

			// The height changes only when visibility differs from _actShowing. With a 387-pixel
			// group hidden for the first time, the form shrinks by 387 and _actShowing becomes
			// false.
			if (_actShowing != hasAct)
			{
				if (_actShowing)
				{
					Height -= _groupBoxAct.Height;
				}
				else
				{
					Height += _groupBoxAct.Height;
				}

				_actShowing = !_actShowing;
			}

			// Runs last so it compares the texts just written by both SetOneInfo calls.
			SetColors();
		}
		#endregion //SetFormInfo()

		#region GetPriceAttrString()
		/// <summary>
		/// Joins the OP and taxable markers with '/' when present and always ends with the
		/// coverage. Both flags give "OP/TAXABLE/coverage", only Taxable gives "TAXABLE/coverage",
		/// and neither gives the coverage alone.
		/// </summary>
		private static string GetPriceAttrString(ItemDoc doc)
		{
			StringBuilder bldr = new StringBuilder();

			if (doc.OPable)
			{
				bldr.Append(RS.PL_COMP_MERGE_OP);
			}
			if (doc.Taxable)
			{
				if (bldr.Length > 0)
				{
					bldr.Append('/');
				}
				bldr.Append(RS.PL_COMP_MERGE_TAXABLE);
			}
			if (bldr.Length > 0)
			{
				bldr.Append('/');
			}
			bldr.Append(doc.Coverage.ToString());

			return bldr.ToString();
		}
		#endregion // GetPriceAttrString()

		/// <summary>
		/// Copies the source column back into _sourceItem in place; the target item is never
		/// changed. The unit price box itself is not stored, only the market conditions value
		/// derived from it.
		/// </summary>
		private void SaveFormInfo()
		{
			// Nothing is written back without a source item, since the text boxes written from
			// belong to the source.
			if (null == _sourceItem)
			{
				return;
			}
			_sourceItem.Description = _textBoxDescSrc.Text;
			if (_actCode != null)
			{
				ItemActivityDoc item;
				// Without the activity on the source item, only the description is saved.
				if (_sourceItem.Get(_actCode, out item))
				{
					double dbl;

					// If the label text does not parse as a double, MarketConditions keeps its
					// previous value.
					if (double.TryParse(_labelMCValSrc.Text, out dbl))
					{
						item.MarketConditions = dbl;
					}
					
					item.DefinitionIncluded = _textBoxIncludedSrc.Text;
					item.DefinitionExcluded = _textBoxExcludedSrc.Text;
					item.DefinitionQuality = _textBoxQualitySrc.Text;
					item.DefinitionReference = _textBoxReferenceSrc.Text;
					item.DefinitionGreen = _textBoxGreenSrc.Text;
					item.DefinitionNotes = _textBoxNotesSrc.Text;
				}
			}
		}

		#region OnUUPTextChanged()
		/// <summary>
		/// Recomputes market conditions as unit price minus retail labor, material and equipment.
		/// With 100 as the price and labels showing 40, 30 and 10, the label becomes "20.00". With
		/// 50 as the price it becomes "-30.00", because a negative result is not clamped.
		/// </summary>
		private void OnUUPTextChanged(object sender, EventArgs e)
		{
			double uup = _textBoxUUPValSrc.DoubleVal;
			double val;

			// Labels that are empty or unparsable count as 0, so a missing labor value adds its
			// share to market conditions.
			double retail = double.TryParse(_labelRLValSrc.Text, out val) ? val : 0.0;
			double matl = double.TryParse(_labelMatValSrc.Text, out val) ? val : 0.0;
			double equip = double.TryParse(_labelEquValSrc.Text, out val) ? val : 0.0;
			double mktCondition = uup - (retail + matl + equip);

            _labelMCValSrc.Text = mktCondition.ToString(DEFAULT_FORMAT_STRING);
        }
		#endregion //OnUUPTextChanged()

		#region _okButton_Click()
		/// <summary>
		/// The OK button's DialogResult closes the form after this handler saves.
		/// </summary>
		private void _okButton_Click(object sender, EventArgs e)
		{
			SaveFormInfo();
		}
		#endregion // _okButton_Click()

		#region ShowActivityInfoSource()
		/// <summary>
		/// Opens the source price list only if it is not loaded yet; any error text stops the
		/// handler without a message. It then builds a transfer item for the current activity using
		/// the merge's labor efficiencies and shows its first assembly in a modal dialog. Nothing
		/// is shown when the transfer item lacks the activity.
		/// </summary>
		private void ShowActivityInfoSource(object sender, EventArgs e)
		{
			if (null == _info.Source)
			{
				string error;
				 _info.OpenSourcePL(out error);
				 if (0 != error.Length)
				 {
					 return;
				 }
			}
			
			TransferItemDoc transItem = TransferItemDoc.Create();

			transItem.GetFromPriceList(_info.Source, _sourceItem, _actCode,
				ItemFlags.MatchOK, _info.LaborEfficiencies);

			TransferItemActivitiesDoc transActs = transItem.ItemActivities;
			TransferItemActivityDoc transAct;

			transActs.Get(_actCode, out transAct);

			if (null != transAct)
			{
				using (FrmActInfo form = new FrmActInfo())
				{
					form.Init(Xm8State, _info.Source, transAct.ItemAssemblies[0], transAct, transItem);

					form.ShowDialog(this);
				}
			}
		}
		#endregion // ShowActivityInfoSource()
		#region ShowActivityInfoTarget()
		/// <summary>
		/// Same sequence as ShowActivityInfoSource, applied to the target price list and item.
		/// </summary>
		private void ShowActivityInfoTarget(object sender, EventArgs e)
		{
			if (_info.Target == null)
			{
				string error;
				_info.OpenTargetPL(out error);
				if (error.Length != 0)
				{
					return;
				}
			}

			TransferItemDoc transItem = TransferItemDoc.Create();

			transItem.GetFromPriceList(_info.Target, _targetItem, _actCode,
				ItemFlags.MatchOK, _info.LaborEfficiencies);

			TransferItemActivitiesDoc transActs = transItem.ItemActivities;
			TransferItemActivityDoc transAct;

			transActs.Get(_actCode, out transAct);

			if (null != transAct)
			{
				using (FrmActInfo form = new FrmActInfo())
				{
					form.Init(Xm8State, _info.Target, transAct.ItemAssemblies[0], transAct, transItem);

					form.ShowDialog(this);
				}
			}
		}
		#endregion // ShowActivityInfoTarget()

		/// <summary>
		/// If the form is taller than the screen's working area, it is moved 5 pixels below the
		/// area's top and made 20 pixels shorter than the area. A 700-pixel area gives a height of
		/// 680. The inner panel is anchored on all sides and scrolls, so its content stays
		/// reachable.
		/// </summary>
		private void ItemEditForm_Load(object sender, EventArgs e)
		{
			Rectangle wa = Screen.GetWorkingArea(this);

			if (Height > wa.Height)
			{
				Top = wa.Top + 5;
				Height = wa.Height - 20;
			}
		}
    }
}
