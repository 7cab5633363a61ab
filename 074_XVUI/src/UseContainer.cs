/*
 * Hosts a vertical stack of UseItem rows between a header panel and a footer that shows the
 * building's total square footage, either in an editable spinner or, when dimensions are used, in
 * a read-only label. Row 0 is the primary use and acts as the add button; every later row is a
 * secondary use with a remove button. Square footage flows both ways: a total the user typed is
 * split among rows that were neither edited nor left blank, while row changes are summed back into
 * the total unless the total itself was user-edited. Several flags stop the loops that these
 * mutual updates would otherwise cause. SetupUseItems must create row 0 before AddUseItems or
 * SetUseDatas can fill it, and commercial projects get a detail link whose detail document, when
 * not empty, dictates the total.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;

namespace XV.UI
{
	public class UseContainer : UserControl
	{
		#region declarations

		#region Events

		/// <summary>
		/// Raised from the spinner's change handler after rows have been redistributed.
		/// </summary>
		public event EventHandler SquareFootageChanged;
		public event UseComboBoxSelectedIndexChangedEventHandler UseComboBoxSelectedIndexChanged;
		public event UseContainerChangedEventHandler UseContainerChanged;
		#endregion

		protected Label _lblSFAsterisk;
		/// <summary>
		/// Passed on to the rows only when both dimensions and error icons are on.
		/// </summary>
		private bool _lengthWidthEqualsTotalSF = true;

		private int _minAboveGradeLevelsRequired;
		private bool _showErrorIcons;
		/// <summary>
		/// Set while the spinner handler runs, so value changes caused by its own redistribution
		/// cannot re-enter it.
		/// </summary>
		private bool _udSF_Spinner2ValueChangedSemaphore;
		/// <summary>
		/// Guards UpdateTotalSquareFootage, which writes the spinner and so can lead back into
		/// itself through the spinner handler and DistributeSquareFootageValues.
		/// </summary>
		private bool _updatingTotalSF;
		/// <summary>
		/// Guards DistributeSquareFootageValues, because setting a row's footage can raise that
		/// row's SquareFootageChanged, which calls it again.
		/// </summary>
		private bool _updatingSquareFootages;

		/// <summary>
		/// Use choices for secondary rows, kept so rows added later get the same list.
		/// </summary>
		private List<UseData> _useDatasIBU = new List<UseData>();
		/// <summary>
		/// Index 0 is the primary row; list order sets each row's vertical position and tab order.
		/// </summary>
		private readonly List<UseItem> _useItems = new List<UseItem>();
		private bool _useDimensions;

		#region SF Details

		#region Initialization Vars


		private int _belowGradeLimit;
		private XVSqFtDetailsDoc _sfDetails = new XVSqFtDetailsDoc();
		private bool _isCommercial;
		private bool _isReadOnly;
		/// <summary>
		/// Makes SetDataForSFDetail take effect only on its first call.
		/// </summary>
		private bool _sfDetailsDataLoaded;

		private Dictionary<string, string> _useInfo = new Dictionary<string, string>();
		private Dictionary<string, int> _aboveGradeLimitInfo = new Dictionary<string, int>();

		private List<string> _belowGradeInclusions = new List<string>();
		private List<string> _belowGradeExclusions = new List<string>();
		#endregion

		#endregion
		#endregion

		#region Controls

		private Panel _pnlHeaders;
		private Label _lblHeaderSF;
		private Label _lblHeaderQuality;
		private Label _lblHeaderUse;
		private Panel _pnlFooters;
		private Label _lblFooterSF;
		public AsymSpinner2 _udSF;
		private Label _lblFooterLine;
		private Label label1;
		private bool _squareFootagesApply = true;
		/// <summary>
		/// Replaces the spinner when dimensions are used, and shows "N/A" when square footage does
		/// not apply.
		/// </summary>
		private Label _lblSF;
		private ErrorProvider _epSF;
		private LinkLabel _lnkLblSquareFootageDetail;

		// Required designer variable.
		private System.ComponentModel.IContainer components;

		#endregion

		#region main
		public UseContainer()
		{
			InitializeComponent();

			Core.UI.LanguageReplacer.Replace(this);

			// Needs the controls that InitializeComponent created, because it refers to _udSF.
			SetErrorIconAlignments();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code


		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._pnlHeaders = new System.Windows.Forms.Panel();
			this._lblHeaderSF = new System.Windows.Forms.Label();
			this._lblHeaderQuality = new System.Windows.Forms.Label();
			this._lblHeaderUse = new System.Windows.Forms.Label();
			this._pnlFooters = new System.Windows.Forms.Panel();
			this._lblSFAsterisk = new System.Windows.Forms.Label();
			this._lblFooterLine = new System.Windows.Forms.Label();
			this._lblFooterSF = new System.Windows.Forms.Label();
			this._udSF = new Core.UI.AsymSpinner2();
			this._lblSF = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this._epSF = new System.Windows.Forms.ErrorProvider(this.components);
			this._lnkLblSquareFootageDetail = new System.Windows.Forms.LinkLabel();
			this._pnlHeaders.SuspendLayout();
			this._pnlFooters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._epSF)).BeginInit();
			this.SuspendLayout();
			// 
			// _pnlHeaders
			// 
			this._pnlHeaders.Controls.Add(this._lblHeaderSF);
			this._pnlHeaders.Controls.Add(this._lblHeaderQuality);
			this._pnlHeaders.Controls.Add(this._lblHeaderUse);
			this._pnlHeaders.Location = new System.Drawing.Point(0, 0);
			this._pnlHeaders.Name = "_pnlHeaders";
			this._pnlHeaders.Size = new System.Drawing.Size(777, 32);
			this._pnlHeaders.TabIndex = 0;
			// 
			// _lblHeaderSF
			// 
			this._lblHeaderSF.Location = new System.Drawing.Point(589, 8);
			this._lblHeaderSF.Name = "_lblHeaderSF";
			this._lblHeaderSF.Size = new System.Drawing.Size(100, 16);
			this._lblHeaderSF.TabIndex = 2;
			this._lblHeaderSF.Text = "Square Footage";
			this._lblHeaderSF.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _lblHeaderQuality
			// 
			this._lblHeaderQuality.Location = new System.Drawing.Point(373, 8);
			this._lblHeaderQuality.Name = "_lblHeaderQuality";
			this._lblHeaderQuality.Size = new System.Drawing.Size(188, 16);
			this._lblHeaderQuality.TabIndex = 1;
			this._lblHeaderQuality.Text = "Quality";
			this._lblHeaderQuality.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _lblHeaderUse
			// 
			this._lblHeaderUse.Location = new System.Drawing.Point(24, 8);
			this._lblHeaderUse.Name = "_lblHeaderUse";
			this._lblHeaderUse.Size = new System.Drawing.Size(248, 16);
			this._lblHeaderUse.TabIndex = 0;
			this._lblHeaderUse.Text = "Use";
			this._lblHeaderUse.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _pnlFooters
			// 
			this._pnlFooters.Controls.Add(this._lblSFAsterisk);
			this._pnlFooters.Controls.Add(this._lblFooterLine);
			this._pnlFooters.Controls.Add(this._lblFooterSF);
			this._pnlFooters.Controls.Add(this._udSF);
			this._pnlFooters.Controls.Add(this._lblSF);
			this._pnlFooters.Location = new System.Drawing.Point(0, 72);
			this._pnlFooters.Name = "_pnlFooters";
			this._pnlFooters.Size = new System.Drawing.Size(777, 48);
			this._pnlFooters.TabIndex = 1;
			// 
			// _lblSFAsterisk
			// 
			this._lblSFAsterisk.AutoSize = true;
			this._lblSFAsterisk.Location = new System.Drawing.Point(695, 28);
			this._lblSFAsterisk.Name = "_lblSFAsterisk";
			this._lblSFAsterisk.Size = new System.Drawing.Size(13, 13);
			this._lblSFAsterisk.TabIndex = 11;
			this._lblSFAsterisk.Text = "*";
			this._lblSFAsterisk.Visible = false;
			// 
			// _lblFooterLine
			// 
			this._lblFooterLine.Location = new System.Drawing.Point(581, 8);
			this._lblFooterLine.Name = "_lblFooterLine";
			this._lblFooterLine.Size = new System.Drawing.Size(128, 16);
			this._lblFooterLine.TabIndex = 0;
			this._lblFooterLine.Text = "___________________";
			// 
			// _lblFooterSF
			// 
			this._lblFooterSF.Location = new System.Drawing.Point(279, 28);
			this._lblFooterSF.Name = "_lblFooterSF";
			this._lblFooterSF.Size = new System.Drawing.Size(286, 16);
			this._lblFooterSF.TabIndex = 1;
			this._lblFooterSF.Text = "Total Building Square Footage:";
			this._lblFooterSF.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _udSF
			// 
			this._udSF.Decrement = 100;
			this._udSF.Increment = 100;
			this._udSF.Location = new System.Drawing.Point(592, 24);
			this._udSF.MaxLength = 9;
			this._udSF.MaxValue = 6000000;
			this._udSF.Name = "_udSF";
			this._udSF.Size = new System.Drawing.Size(100, 23);
			this._udSF.TabIndex = 2;
			this._udSF.UseCommas = true;
			this._udSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._udSF_Spinner2ValueChanged);
			// 
			// _lblSF
			// 
			this._lblSF.Location = new System.Drawing.Point(589, 24);
			this._lblSF.Name = "_lblSF";
			this._lblSF.Size = new System.Drawing.Size(100, 23);
			this._lblSF.TabIndex = 3;
			this._lblSF.Text = "N/A";
			this._lblSF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._lblSF.Visible = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(264, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Add Use Items Here";
			// 
			// _epSF
			// 
			this._epSF.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epSF.ContainerControl = this;
			// 
			// _lnkLblSquareFootageDetail
			// 
			this._lnkLblSquareFootageDetail.AutoSize = true;
			this._lnkLblSquareFootageDetail.Location = new System.Drawing.Point(477, 128);
			this._lnkLblSquareFootageDetail.Name = "_lnkLblSquareFootageDetail";
			this._lnkLblSquareFootageDetail.Size = new System.Drawing.Size(114, 13);
			this._lnkLblSquareFootageDetail.TabIndex = 2;
			this._lnkLblSquareFootageDetail.TabStop = true;
			this._lnkLblSquareFootageDetail.Text = "Square Footage Detail";
			this._lnkLblSquareFootageDetail.Visible = false;
			this._lnkLblSquareFootageDetail.LinkClicked += new LinkLabelLinkClickedEventHandler(this._lnkLblSquareFootageDetail_LinkClicked);
			// 
			// UseContainer
			// 
			this.Controls.Add(this._lnkLblSquareFootageDetail);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._pnlFooters);
			this.Controls.Add(this._pnlHeaders);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "UseContainer";
			this.Size = new System.Drawing.Size(780, 144);
			this._pnlHeaders.ResumeLayout(false);
			this._pnlFooters.ResumeLayout(false);
			this._pnlFooters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._epSF)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Properties

		public bool AnySquareFootagesApply
		{
			get { return _squareFootagesApply; }
			set { _squareFootagesApply = value; }
		}

		public bool IsPrimaryUseContainer
		{
			get; set;
		}

		private int LengthDimension
		{
			get; set;
		}

		public bool LengthWidthEqualsTotalSF
		{
			get { return _lengthWidthEqualsTotalSF; }
			set
			{
				_lengthWidthEqualsTotalSF = value;

				// In dimension mode the rows also receive the new value, which happens only if
				// error icons are shown.
				if (UseDimensions)
				{
					UpdateForLengthWidthEqualsTotalSF();
				}
			}
		}

		public bool ShowErrorIcons
		{
			get { return _showErrorIcons; }
			set
			{
				_showErrorIcons = value;

				UpdateSFErrorIcon();

				foreach (UseItem useItem in _useItems)
				{
					useItem.ShowErrorIcons = _showErrorIcons;
				}
			}
		}

		/// <summary>
		/// True while code, not the user, writes the spinner, so the spinner handler leaves
		/// SquareFootageEditedByUser unchanged.
		/// </summary>
		private bool SquareFootageChangingByDefault
		{
			get; set;
		}

		/// <summary>
		/// When true, the total stops being the sum of the rows and instead drives how much is
		/// handed to rows that were not edited.
		/// </summary>
		private bool SquareFootageEditedByUser
		{
			get; set;
		}

		public int TotalSquareFootage
		{
			get { return _udSF.Value; }
			// Marked as a default change so that any spinner event it raises does not flag the
			// total as user-edited; the flag is cleared again afterwards.
			set
			{
				SquareFootageChangingByDefault = true;

				_udSF.Value = value;

				if (UseDimensions && AnySquareFootagesApply)
				{
					_lblSF.Text = value.ToString("N0");
				}

				SquareFootageChangingByDefault = false;
			}
		}

		private List<UseData> UseDatasIBU
		{
			get { return _useDatasIBU; }
			set { _useDatasIBU = value; }
		}

		public bool UseDimensions
		{
			get { return _useDimensions; }
			set
			{
				// The spinner and the label swap visibility, so exactly one of them shows the
				// total.
				_useDimensions = value;

				_udSF.Visible = !_useDimensions;
				_lblSF.Visible = _useDimensions;
			}
		}

		private int WidthDimension
		{
			get; set;
		}

		public XVSqFtDetailsDoc SFDetails
		{
			// Recreated if null; callers copy data into this shared instance instead of replacing
			// it.
			get
			{
				if (_sfDetails == null)
				{
					_sfDetails = new XVSqFtDetailsDoc();
				}

				return _sfDetails;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// The first entry fills the existing row 0 and each later entry appends a new secondary
		/// row, so SetupUseItems must already have run or the index into _useItems fails. Every
		/// entry restores the container total and its edited flag, and DoSFDetailCustomizations
		/// runs once at the end, after all rows exist, so its fallback sum covers every row.
		/// </summary>
		public void AddUseItems( List<UseDataToSave> useDatas )
		{
			int primaryUseContainerOffset = 0;

			// Primary occupancy
			foreach (UseDataToSave ud in useDatas)
			{
				if (primaryUseContainerOffset == 0)
				{
					UseItem useItem = _useItems[primaryUseContainerOffset];
					useItem.ShowErrorIcons = ShowErrorIcons;
					useItem.IsPrimaryUseUseItem = IsPrimaryUseContainer;

					useItem.SetDesciptionsFromTags( ud.UseTag, ud.QualityTag );

					// The edited flag is restored before the total, and the total is written as a
					// default change, so the saved flag survives the write.
					SquareFootageEditedByUser = ud.ContainerSFEdited;
					TotalSquareFootage = ud.ContainerSF;

					useItem.SquareFootageEditedByUser = ud.SFEdited;

					// Row events are suppressed while the saved footage is set, so redistribution
					// cannot overwrite the stored per-row values.
					useItem.CanFireSquareFootageChanged = false;
					useItem.SquareFootage = (int) ud.SF;
					useItem.CanFireSquareFootageChanged = true;
					useItem.SecondaryOccupancyDoc = ud.SecondaryOccupancyDoc;

					// **SF-det**: Copy the detail data into our detail doc instead of replacing the instance.
					//             DoSFDetailCustomizations() is called once all uses are added.
					XVData.CopySquareFootageDetail(this.SFDetails, ud.SFDetails);

					SetupTabOrders();

					UpdateTotalSquareFootage();
				}
					// Secondary occupancies.
				else
				{
					UseItem useItem = new UseItem();
					this.Controls.Add(useItem);

					// _useItems already holds row 0 here, so a restored secondary row is never an
					// add item.
					useItem.IsAddItem = _useItems.Count == 0;
					_useItems.Add(useItem);
					useItem.ShowErrorIcons = ShowErrorIcons;

					useItem.IsPrimaryUseUseItem = false;
					useItem.SetUseDatas(UseDatasIBU, true);
					useItem.AddRemoveText = XVRS.REMOVE;
					useItem.SetDesciptionsFromTags( ud.UseTag, ud.QualityTag );

					SquareFootageEditedByUser = ud.ContainerSFEdited;
					TotalSquareFootage = ud.ContainerSF;

					useItem.SquareFootageEditedByUser = ud.SFEdited;

					useItem.CanFireSquareFootageChanged = false;
					useItem.SquareFootage = (int) ud.SF;
					useItem.CanFireSquareFootageChanged = true;
					useItem.SecondaryOccupancyDoc = ud.SecondaryOccupancyDoc;

					useItem.AddRemoveClicked += useItem_AddRemoveClicked;
					useItem.SquareFootageChanged += useItem_SquareFootageChanged;
					useItem.UseComboBoxSelectedIndexChanged += useItem_UseComboBoxSelectedIndexChanged;
					useItem.UseItemChanged += useItem_UseItemChanged;

					// Uses the count after the Add: the third row (count 3) sits two row heights
					// below the headers.
					useItem.Top = _pnlHeaders.Bottom + (_useItems.Count - 1) * useItem.Height;

					AdjustHeight();
					SetupTabOrders();

					UpdateTotalSquareFootage();
				}

				primaryUseContainerOffset++;
			}
			
			DoSFDetailCustomizations();
		}

		/// <summary>
		/// Moves row 0, the rows from removedIndex onward, and every row when the removed row was
		/// the last one. Rows above the removed index stay put. Example: with rows 0 to 3, removing
		/// index 2 leaves three rows, and rows 0 and 2 are moved while row 1 is already in place.
		/// </summary>
		private void AdjustUseItemLocations( int removedIndex )
		{
			int locationIndex = 0;
			int maxBottom = 0;

			foreach (UseItem useItem in _useItems)
			{
				if (locationIndex >= removedIndex || locationIndex == 0 || removedIndex == _useItems.Count)
				{
					useItem.Top = _pnlHeaders.Bottom + locationIndex * useItem.Height;

					if (useItem.Bottom > maxBottom)
					{
						maxBottom = useItem.Bottom;
					}
				}

				locationIndex++;
			}

			AdjustHeight();
		}

		/// <summary>
		/// The footer goes directly under the summed row heights, and the control ends at the
		/// footer, or at the detail link 8 pixels below it for commercial projects.
		/// </summary>
		private void AdjustHeight()
		{
			int newBottom = _pnlHeaders.Bottom;
			foreach (UseItem useItem in _useItems)
			{
				newBottom += useItem.Height;
			}

			_pnlFooters.Top = newBottom;

			// **SF-det**: Handle setting the extra space needed for the detail link.
			// The vertical "slop" is to mimic the space between the TSF and the link.
			if (_isCommercial)
			{
				_lnkLblSquareFootageDetail.Top = _pnlFooters.Bottom + 8;
				this.Height = _lnkLblSquareFootageDetail.Bottom;
			}
			else
			{
				this.Height = _pnlFooters.Bottom;
			}
		}

		/// <summary>
		/// Walks backwards so removals do not shift indexes not yet visited. Row 0 is handled last
		/// and is blanked instead of removed, so the total is recomputed after the secondary rows
		/// are gone.
		/// </summary>
		public void ClearUses()
		{
			for(int i = _useItems.Count - 1; i >= 0; i--)
			{
				UseItem useItem = _useItems[i];

				if (i == 0)
				{
					UseItem useItem2 = _useItems[i];
					useItem2.UseDesc = "";
					useItem2.QualityDesc = "";

					useItem2.SquareFootageEditedByUser = false;
					useItem2.SquareFootage = 0;
					UpdateTotalSquareFootage();
				}
				else
				{
					this.Controls.Remove(useItem);
					_useItems.Remove(useItem);
					useItem.Dispose();
				}
			}
		}

		/// <summary>
		/// Eligible rows are those with a use description that the user has not edited. Their share
		/// is the total (length times width, or the spinner) minus the edited rows' footage, split
		/// evenly with any remainder given one unit at a time to the first eligible rows. Example:
		/// total 1001, one edited row at 250, three eligible rows gives 751, so 251, 250, 250. The
		/// total is refreshed even when no row is eligible.
		/// </summary>
		private void DistributeSquareFootageValues()
		{
			if (_updatingSquareFootages)
			{
				return;
			}
			_updatingSquareFootages = true;

			int countOfNonEditedAndUsedSetFields = 0;
			foreach (UseItem useItem in _useItems)
			{
				if (!useItem.SquareFootageEditedByUser && useItem.UseDesc.Length > 0)
				{
					countOfNonEditedAndUsedSetFields++;
				}
			}

			if (countOfNonEditedAndUsedSetFields > 0)
			{
				int totalSquareFootage;
				if (UseDimensions)
				{
					totalSquareFootage = LengthDimension * WidthDimension;
				}
				else
				{
					totalSquareFootage = _udSF.Value;
				}

				int squareFootageToDistribute = GetSquareFootageToDistribute(totalSquareFootage);
				int remainder;
				int squareFootagesPerUse = Math.DivRem(squareFootageToDistribute, countOfNonEditedAndUsedSetFields, out remainder);
				List<int> idealSquareFootagePerUse = new List<int>();

				for (int i = 0; i < countOfNonEditedAndUsedSetFields; i++)
				{
					idealSquareFootagePerUse.Add(squareFootagesPerUse);
				}

				for (int i = 0; i < remainder; i++)
				{
					int value = idealSquareFootagePerUse[i];
					value++;
					idealSquareFootagePerUse[i] = value;
				}

				int nonEditedCount = 0;
				foreach (UseItem useItem in _useItems)
				{
					if (!useItem.SquareFootageEditedByUser && useItem.UseDesc.Length > 0)
					{
						useItem.SquareFootage = idealSquareFootagePerUse[nonEditedCount];
						nonEditedCount++;
					}
				}
			}

			UpdateTotalSquareFootage();

			_updatingSquareFootages = false;
		}

		/// <summary>
		/// Edited rows count here even when their description is empty. A negative result is
		/// clamped: total 500 with edited rows holding 800 gives 0.
		/// </summary>
		private int GetSquareFootageToDistribute( int totalSF )
		{
			int editedUseItemSF = 0;

			foreach (UseItem useItem in _useItems)
			{
				if (useItem.SquareFootageEditedByUser)
				{
					editedUseItemSF += useItem.SquareFootage;
				}
			}

			int remainingSF = totalSF - editedUseItemSF;
			if (remainingSF < 0)
			{
				remainingSF = 0;
			}

			return remainingSF;
		}

		/// <summary>
		/// Always reads the spinner, even in dimension mode where the label is what is shown.
		/// </summary>
		public double GetTotalSquareFootage()
		{
			double sf;

			sf = _udSF.Value;

			return sf;
		}

		/// <summary>
		/// The detail document travels with row 0's record, and any row without a use tag is
		/// dropped, including row 0 and its details. Each kept record carries the container total
		/// and edited flag that AddUseItems restores later.
		/// </summary>
		public List<UseDataToSave> GetUseDataToSave()
		{
			List<UseDataToSave> useDataToSaves = new List<UseDataToSave>();

			int limit = _useItems.Count;
			for(int i = 0; i < limit; i++)
			{
				UseItem useItem = _useItems[i];
				UseDataToSave uds = useItem.GetUseDataToSave();

				// The SF detail doc is stored with the primary use item.
				if (i == 0)
				{
					XVData.CopySquareFootageDetail(uds.SFDetails, this.SFDetails);
				}	

				if (uds.UseTag.Length > 0)
				{
					uds.ContainerSF = TotalSquareFootage;
					uds.ContainerSFEdited = SquareFootageEditedByUser;
					useDataToSaves.Add(uds);
				}

			}
			return useDataToSaves;
		}

		/// <summary>
		/// Stores the dimensions for later redistribution but hands the whole remaining area to the
		/// first eligible row only. Example: 40 by 50 gives 2000; with 500 on edited rows, the
		/// first eligible row gets 1500.
		/// </summary>
		public void HandleLengthWidthChanged( int length, int width )
		{
			LengthDimension = length;
			WidthDimension = width;

			int sf = LengthDimension * WidthDimension;
			int squareFootageToDistribute = GetSquareFootageToDistribute(sf);

			foreach (UseItem useItem in _useItems)
			{
				if (!useItem.SquareFootageEditedByUser && useItem.UseDesc.Length > 0)
				{
					useItem.SquareFootage = squareFootageToDistribute;
					break;
				}
			}
		}

		private void OnUseContainerChanged( bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc )
		{
			if (UseContainerChanged != null)
			{
				UseContainerChanged(purposeChanged, qualityChanged, secondaryOccupancyDoc);
			}
		}

		/// <summary>
		/// Sums every row, including rows without a use description, and compares that sum with the
		/// spinner value.
		/// </summary>
		private bool TotalSFMatchesUsesSF()
		{
			double tsf = GetTotalSquareFootage();

			double usessf = 0;
			foreach (UseItem useItem in _useItems)
			{
				usessf += useItem.SquareFootage;
			}

			if (tsf != usessf)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		private void SetErrorIconAlignments()
		{
			_epSF.SetIconAlignment(_udSF, ErrorIconAlignment.MiddleLeft);
		}

		/// <summary>
		/// useID -1 focuses the total spinner; indexes past the last row return false.
		/// </summary>
		public bool SetFocus( int useID, int controlID )
		{
			if (useID >= _useItems.Count)
			{
				return false;
			}

			if (useID == -1)
			{
				_udSF.Focus();
				return true;
			}

			UseItem useItem = _useItems[useID];

			return useItem.SetFocus(controlID);
		}

		public void SetPrimaryUseSelectedIndex( int index )
		{
			if (_useItems.Count > 0)
			{
				UseItem useItem = _useItems[0];
				useItem.SetPrimaryUseSelectedIndex(index);
			}
		}

		/// <summary>
		/// When footage does not apply, the label reads "N/A" and all rows except the primary are
		/// removed back to front, with a relayout after each removal. Every remaining row is then
		/// told the new setting.
		/// </summary>
		public void SetupForSquareFootageApplies( bool squareFootageApplies )
		{
			AnySquareFootagesApply = squareFootageApplies;

			if (!squareFootageApplies)
			{
				_lblSF.Text = "N/A";
			}

			// remove all but the primary use item
			if (!squareFootageApplies)
			{
				for (int i = _useItems.Count - 1; i >= 0; i--)
				{
					UseItem useItem = _useItems[i];

					if (i > 0)
					{
						this.Controls.Remove(useItem);
						_useItems.Remove(useItem);
						useItem.Dispose();
						AdjustUseItemLocations(i);
					}
				}
			}

			foreach (UseItem useItem in _useItems)
			{
				useItem.SetupForSquareFootageApplies(squareFootageApplies);
			}
		}

		/// <summary>
		/// Rows take tab indexes 0 to n-1 and the footer panel takes n.
		/// </summary>
		private void SetupTabOrders()
		{
			int tabIndex = 0;

			foreach (UseItem useItem in _useItems)
			{
				useItem.TabIndex = tabIndex;
				tabIndex++;
			}

			_pnlFooters.TabIndex = tabIndex;
			tabIndex++;

			_udSF.TabIndex = tabIndex;
		}

		/// <summary>
		/// Creates row 0, which becomes the add button because the list is empty, and removes the
		/// design-time placeholder label.
		/// </summary>
		public void SetupUseItems()
		{
			this.Controls.Remove(label1);

			UseItem useItem = new UseItem();
			this.Controls.Add(useItem);

			useItem.ShowErrorIcons						= ShowErrorIcons;
			useItem.IsPrimaryUseUseItem				= IsPrimaryUseContainer;
			useItem.IsAddItem								= _useItems.Count == 0;
			useItem.Top										= _pnlHeaders.Bottom;

			useItem.AddRemoveClicked				+= useItem_AddRemoveClicked;
			useItem.SquareFootageChanged			+= useItem_SquareFootageChanged;
			useItem.UseComboBoxSelectedIndexChanged += useItem_UseComboBoxSelectedIndexChanged;
			useItem.UseItemChanged					+= useItem_UseItemChanged;

			_pnlFooters.Top = useItem.Bottom;

			_useItems.Add(useItem);
			AdjustHeight();

			SetupTabOrders();
		}

		#region Public methods

		/// <summary>
		/// Sets appropriate USE Data attrbutes.
		/// </summary>
		/// <param name="useDatasIPUorIAU"></param>
		/// <param name="useDatasIBU"></param>
		/// <param name="insertBlank"></param>
		public void SetUseDatas( List<UseData> useDatasIPUorIAU, List<UseData> useDatasIBU,
														  bool insertBlank )
		{
			// Row 0 gets the primary list with the caller's insertBlank choice; the other rows
			// always get the secondary list with a blank entry inserted.
			int useItemsCount = _useItems.Count;

			for(int i = 0; i < useItemsCount; i++)
			{
				UseItem useItem = _useItems[i];
				if (i == 0)
				{
					useItem.SetUseDatas(useDatasIPUorIAU, insertBlank);
				}
				else
				{
					useItem.SetUseDatas(useDatasIBU, true);
				}
			}

			UseDatasIBU = useDatasIBU;
		}

		/// <summary>
		/// Sets up the data sources for SF Detail. Only the first call takes effect; it also
		/// shows the detail link for commercial projects.
		/// </summary>
		public void SetDataForSFDetail( bool isCommercial, 
																		bool isReadOnly,
																		Dictionary<string, string> useInfo,  
																		Dictionary<string, int> aboveGradeLimits,
																		int  belowGradeLimit,
																		List<string> belowGradeInclusions,
																		List<string> belowGradeExclusions,
																		int minAboveGradeLevelsRequired )
		{
			// Later calls return here, so the first values stay in effect.
			if (_sfDetailsDataLoaded)
			{
				return;
			}

			_isCommercial								= isCommercial;
			_isReadOnly									= isReadOnly;
			_useInfo										= useInfo;
			_aboveGradeLimitInfo				= aboveGradeLimits;
			_belowGradeLimit            = belowGradeLimit;
			_belowGradeInclusions				= belowGradeInclusions;
			_belowGradeExclusions				= belowGradeExclusions;
			_minAboveGradeLevelsRequired = minAboveGradeLevelsRequired;
			_sfDetailsDataLoaded				= true;

			_lnkLblSquareFootageDetail.Visible = _isCommercial;
			AdjustHeight();
		}
		#endregion

		#region Update Methods

		private void UpdateForLengthWidthEqualsTotalSF()
		{
			if (UseDimensions && ShowErrorIcons)
			{
				foreach (UseItem useItem in _useItems)
				{
					useItem.LengthWidthEqualsTotalSF = LengthWidthEqualsTotalSF;
				}
			}
		}

		private void UpdateTotalSquareFootage()
		{
			if (_updatingTotalSF)
			{
				return;
			}
			_updatingTotalSF = true;

			// A user-edited total is left alone; otherwise the spinner, and the label in dimension
			// mode, show the sum of the rows. The error icon is refreshed in both cases.
			if (!SquareFootageEditedByUser)
			{
				int totalSquareFootage = 0;
				foreach (UseItem useItem in _useItems)
				{
					int sf = useItem.SquareFootage;
					totalSquareFootage += sf;
				}

				SquareFootageChangingByDefault = true;

				_udSF.Value = totalSquareFootage;
				if (UseDimensions && AnySquareFootagesApply)
				{
					_lblSF.Text = totalSquareFootage.ToString("N0");
				}

				SquareFootageChangingByDefault = false;
			}

			UpdateSFErrorIcon();

			_updatingTotalSF = false;
		}

		/// <summary>
		/// An empty message clears the icon, which is what happens whenever icons are hidden. A
		/// zero total is reported before a total that does not match the rows.
		/// </summary>
		private void UpdateSFErrorIcon()
		{
			string sfErrorMsg = "";

			if (ShowErrorIcons)
			{
				if (_udSF.Value == 0)
				{
					sfErrorMsg = "Square Footage is invalid";
				}
				else if (!TotalSFMatchesUsesSF())
				{
					sfErrorMsg = "Square Footage does not equal sum of Use's Square Footages";
				}
			}

			_epSF.SetError(_udSF, sfErrorMsg);
		}

		#endregion

		#endregion

		#region Event Handlers

		#region Container Specific Events

		private void _udSF_Spinner2ValueChanged( object sender, EventArgs e )
		{
			if (_udSF_Spinner2ValueChangedSemaphore)
			{
				return;
			}
			_udSF_Spinner2ValueChangedSemaphore = true;


			// Only changes not flagged as default mark the total as user-edited. In dimension mode
			// there is no redistribution here, because the total then comes from length times
			// width.
			if (!SquareFootageChangingByDefault)
			{
				SquareFootageEditedByUser = true;
			}

			if (!UseDimensions)
			{
				DistributeSquareFootageValues();
			}

			if (SquareFootageChanged != null)
			{
				SquareFootageChanged(sender, e);
			}

			UpdateSFErrorIcon();

			OnUseContainerChanged(false, false, null);

			_udSF_Spinner2ValueChangedSemaphore = false;
		}
		#endregion

		#region UseItem events

		/// <summary>
		/// Clicking the add row appends a secondary row. Clicking any other row removes that row,
		/// found by reference, and closes the gap. Either way tab order is rebuilt and footage is
		/// redistributed, so the remaining rows absorb a removed row's share.
		/// </summary>
		private void useItem_AddRemoveClicked( Object sender, EventArgs e )
		{
			UseItem useItem = (UseItem) sender;
			if (useItem.IsAddItem)
			{
				UseItem newItem = new UseItem();
				this.Controls.Add(newItem);

				newItem.IsAddItem						 = _useItems.Count == 0;
				_useItems.Add(newItem);
				newItem.AddRemoveText					= XVRS.REMOVE;
				newItem.ShowErrorIcons				= ShowErrorIcons;

				newItem.IsPrimaryUseUseItem		= false;
				newItem.Top									= _pnlHeaders.Bottom + (_useItems.Count - 1) * newItem.Height;

				AdjustHeight();

				newItem.SetUseDatas(UseDatasIBU, true);

				newItem.AddRemoveClicked				+= useItem_AddRemoveClicked;
				newItem.SquareFootageChanged			+= useItem_SquareFootageChanged;
				newItem.UseComboBoxSelectedIndexChanged	+= useItem_UseComboBoxSelectedIndexChanged;
				newItem.UseItemChanged					+= useItem_UseItemChanged;
			}
			else
			{
				int indexOfRemovedItem = 0;
				int limit = _useItems.Count;
				for(int i = 0; i < limit; i++)
				{
					UseItem useItemNew = _useItems[i];
					if (useItemNew == sender)
					{
						_useItems.Remove(useItemNew);
						this.Controls.Remove(useItemNew);
						useItemNew.Dispose();

						indexOfRemovedItem = i;
						break;
					}
				}

				AdjustUseItemLocations(indexOfRemovedItem);
			}

			SetupTabOrders();

			DistributeSquareFootageValues();
		}

		private void useItem_SquareFootageChanged( Object sender, EventArgs e )
		{
			DistributeSquareFootageValues();
		}

		private void useItem_UseComboBoxSelectedIndexChanged( bool isPrimaryUseUseItem, string imageName, UseDimensionedBy useDimensionedBy )
		{
			if (UseComboBoxSelectedIndexChanged != null)
			{
				UseComboBoxSelectedIndexChanged( isPrimaryUseUseItem, imageName, useDimensionedBy );
			}

			// Changing a use can change which rows are eligible, so footage is redistributed after
			// the event is forwarded.
			DistributeSquareFootageValues();
		}

		private void useItem_UseItemChanged( bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc )
		{
			OnUseContainerChanged( purposeChanged, qualityChanged, secondaryOccupancyDoc );
		}
		#endregion

		#region SF-Details Events

		private void _lnkLblSquareFootageDetail_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			HandleSquareFootageDetailClicked();
		}

		/// <summary>
		/// The dialog gets the shared detail document and the limits for the primary row's use;
		/// only an OK result recomputes the total from the details. With no rows the tag is empty,
		/// so the title uses an empty description and the above-grade limit is 0.
		/// </summary>
		private void HandleSquareFootageDetailClicked()
		{
			using (SFDetail sfDetail = new SFDetail())
			{
				// Get data for result to use
				string useTag	= GetTagForMainUse();
				string useDesc	= GetUseDesc(useTag);


				// Get result from user
				string sfDetailTitle	= XVRS.SQUARE_FOOTAGE_DETAIL_0(useDesc); 
				int    above			= GetAboveGradeLimitForUse(useTag);
				sfDetail.Initialize(_isReadOnly, useTag, sfDetailTitle, _sfDetails, above, _belowGradeLimit,
														  _belowGradeInclusions, _belowGradeExclusions, _minAboveGradeLevelsRequired);

				if (sfDetail.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}

				DoSFDetailCustomizations();
			}
		}

		private void DoSFDetailCustomizations()
		{
			// A non-empty detail document disables the spinner, shows the asterisk and sets the
			// total to the sum of the detail totals; for example 1200 and 800 give 2000. Flagging
			// the total as user-edited keeps later row changes from overwriting it. With no
			// details, the total reverts to the row sum and the flag is cleared.
			bool useDetail		= _sfDetails.Count > 0;
			_udSF.Enabled		= !useDetail;
			_lblSFAsterisk.Visible	= useDetail;

			// we have to update the TSF value
			if (useDetail)
			{
				int tsf = 0;

				foreach (XVSqFtDetailDoc detailDoc in _sfDetails)
				{
					tsf += detailDoc.TotalSF;
				}

				// Update display and flag as modified (details doc is canonical and TSF is its summary)

				_udSF.Value		= tsf;
				SquareFootageEditedByUser	= true;
			}
			else
			{
				int tsf = 0;
				foreach (UseItem ui in _useItems)
				{
					tsf += ui.SquareFootage;
				}

				TotalSquareFootage			= tsf;
				SquareFootageEditedByUser	= false;
			}
		}

		private int GetAboveGradeLimitForUse( string useTag )
		{
			// A use with no configured limit gets 0.
			if (_aboveGradeLimitInfo.ContainsKey(useTag))
			{
				return _aboveGradeLimitInfo[useTag];
			}

			return 0;
		}

		private string GetTagForMainUse()
		{
			if (_useItems.Count == 0)
			{
				return "";
			}

			UseItem ui = _useItems[0];

			return ui.GetSelectedUseTag();
		}

		private string GetUseDesc( string useTag )
		{
			// An unknown tag, including the empty tag returned when there are no rows, gives an
			// empty description.
			if (!_useInfo.ContainsKey(useTag))
			{
				return "";
			}
	
			return _useInfo[useTag];
		}
		#endregion
		#endregion

		#region Delegates

		public delegate void UseComboBoxSelectedIndexChangedEventHandler( bool isPrimaryUseUseItem, string imageName, UseDimensionedBy useDimensionedBy );
		public delegate void UseContainerChangedEventHandler( bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc );
		#endregion
	}
}
