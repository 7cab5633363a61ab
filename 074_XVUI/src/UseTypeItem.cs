/*
 * Builds one use-type row: a bold title, a label and an interior partition walls picklist placed
 * below it. Either Initialize overload sets the title, starts with partitions not applying
 * (picklist hidden) and subscribes to the picklist's change and size events. Picklist changes are
 * re-raised as InteriorWallPicklistChanged with the item as sender. Picklist size changes resize
 * the item through AdjustHeight, so the row grows or shrinks with its picklist.
 * InteriorPartitionsApply switches the label text and the picklist's visibility together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;

namespace XV.UI
{
	public class UseTypeItem : System.Windows.Forms.UserControl
	{
		public UseTypeItem()
		{
			InitializeComponent();
			LanguageReplacer.Replace( this );
		}

        #region Public methods

        /// <summary>
        /// With this overload the item has no secondary document: SecondaryOccupancyDoc stays null
        /// and IsSecondaryDoc stays false.
        /// </summary>
        public void Initialize( string labelText )
        {
            LabelText = labelText;
            InteriorPartitionsApply = false;

            _pklistInteriorPartitionWalls.PicklistChanged += new PicklistChangedEventHandler( _pklistInteriorPartitionWalls_PicklistChanged );
            _pklistInteriorPartitionWalls.SizeChanged += new EventHandler( _pklistInteriorPartitionWalls_SizeChanged );
        }

        public void Initialize( XVWriter xvWrit, XVSecondaryOccupancyDoc secondaryDoc )
        {
            // The item keeps a newly created document filled by CloneReferenceFrom, not the
            // instance the caller passed in.
            _secondaryDoc = new XVSecondaryOccupancyDoc();
            _secondaryDoc.CloneReferenceFrom( secondaryDoc );

            // The title comes from the writer's display text for the purpose description of the
            // item's own document, so the writer must be non-null here.
            LabelText = xvWrit.GetDisplayPurposeDesc( _secondaryDoc.PurposeDesc );
            InteriorPartitionsApply = false;
            // Only this overload sets the flag, so IsSecondaryDoc reports which Initialize
            // overload built the item.
            _isSecondaryDoc = true;

            _pklistInteriorPartitionWalls.PicklistChanged += new PicklistChangedEventHandler( _pklistInteriorPartitionWalls_PicklistChanged );
            _pklistInteriorPartitionWalls.SizeChanged += new EventHandler( _pklistInteriorPartitionWalls_SizeChanged );
        }

        #endregion Public methods

        #region Events

        public event PicklistChangedEventHandler InteriorWallPicklistChanged;

        #endregion Events

        #region Component Designer generated code

        /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._pklistInteriorPartitionWalls = new Core.UI.Picklist();
			this._lblInteriorPartitionWalls = new System.Windows.Forms.Label();
			this._titleLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _pklistInteriorPartitionWalls
			// 
			this._pklistInteriorPartitionWalls.AddRemoveButton = true;
			this._pklistInteriorPartitionWalls.AddRemoveLeft = 448;
			this._pklistInteriorPartitionWalls.AddRemoveSecondColumnLeft = 426;
			this._pklistInteriorPartitionWalls.AllowPast100 = false;
			this._pklistInteriorPartitionWalls.AllowUnder100 = false;
			this._pklistInteriorPartitionWalls.AllowZero = true;
			this._pklistInteriorPartitionWalls.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this._pklistInteriorPartitionWalls.CheckBox = false;
			this._pklistInteriorPartitionWalls.CheckBoxLeft = 10;
			this._pklistInteriorPartitionWalls.CheckBoxSecondColumnWidth = 152;
			this._pklistInteriorPartitionWalls.CheckBoxWidth = 250;
			this._pklistInteriorPartitionWalls.ComboBox = true;
			this._pklistInteriorPartitionWalls.ComboBoxLeft = 10;
			this._pklistInteriorPartitionWalls.ComboBoxSecondColumnLeft = 172;
			this._pklistInteriorPartitionWalls.ComboBoxSecondColumnWidth = 152;
			this._pklistInteriorPartitionWalls.ComboBoxWidth = 200;
			this._pklistInteriorPartitionWalls.DistributePercentsOverGroupsOnly = false;
			this._pklistInteriorPartitionWalls.Location = new System.Drawing.Point(208, 18);
			this._pklistInteriorPartitionWalls.Name = "_pklistInteriorPartitionWalls";
			this._pklistInteriorPartitionWalls.NumberOfPicklistItems = ((short)(0));
			this._pklistInteriorPartitionWalls.OneColumn = true;
			this._pklistInteriorPartitionWalls.Percent = true;
			this._pklistInteriorPartitionWalls.PercentSignSecondColumnLeft = 400;
			this._pklistInteriorPartitionWalls.PicklistItemHeight = 25;
			this._pklistInteriorPartitionWalls.SecondColumnLeft = 0;
			this._pklistInteriorPartitionWalls.ShowErrorIcons = false;
			this._pklistInteriorPartitionWalls.Size = new System.Drawing.Size(496, 72);
			this._pklistInteriorPartitionWalls.SquareFootageSecondColumnLeft = 400;
			this._pklistInteriorPartitionWalls.SuspendColumnProperties = false;
			this._pklistInteriorPartitionWalls.SuspendTotalLabelsVisibilites = false;
			this._pklistInteriorPartitionWalls.TabIndex = 4;
			this._pklistInteriorPartitionWalls.UpDown = true;
			this._pklistInteriorPartitionWalls.UpDownDecrement = ((short)(1));
			this._pklistInteriorPartitionWalls.UpDownIncrement = ((short)(10));
			this._pklistInteriorPartitionWalls.UpDownLeft = 374;
			this._pklistInteriorPartitionWalls.UpDownMax = ((short)(100));
			this._pklistInteriorPartitionWalls.UpDownMaxLength = ((short)(3));
			this._pklistInteriorPartitionWalls.UpDownMin = ((short)(0));
			this._pklistInteriorPartitionWalls.UpDownSecondColumnLeft = 358;
			this._pklistInteriorPartitionWalls.UpDownSecondColumnWidth = 42;
			this._pklistInteriorPartitionWalls.UpDownUseCommas = false;
			this._pklistInteriorPartitionWalls.UpDownWidth = 42;
			this._pklistInteriorPartitionWalls.UseSecondColumnProperties = false;
			this._pklistInteriorPartitionWalls.UseSystemColors = true;
			// 
			// _lblInteriorPartitionWalls
			// 
			this._lblInteriorPartitionWalls.AutoSize = true;
			this._lblInteriorPartitionWalls.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblInteriorPartitionWalls.Location = new System.Drawing.Point(38, 24);
			this._lblInteriorPartitionWalls.Name = "_lblInteriorPartitionWalls";
			this._lblInteriorPartitionWalls.Size = new System.Drawing.Size(118, 13);
			this._lblInteriorPartitionWalls.TabIndex = 5;
			this._lblInteriorPartitionWalls.Text = "Interior Partition Walls:";
			this._lblInteriorPartitionWalls.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _titleLabel
			// 
			this._titleLabel.AutoSize = true;
			this._titleLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this._titleLabel.Location = new System.Drawing.Point(2, 2);
			this._titleLabel.Name = "_titleLabel";
			this._titleLabel.Size = new System.Drawing.Size(68, 13);
			this._titleLabel.TabIndex = 6;
			this._titleLabel.Text = "TITLE TEXT";
			this._titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UseTypeItem
			// 
			this.Controls.Add(this._titleLabel);
			this.Controls.Add(this._lblInteriorPartitionWalls);
			this.Controls.Add(this._pklistInteriorPartitionWalls);
			this.Name = "UseTypeItem";
			this.Size = new System.Drawing.Size(700, 96);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion Component Designer generated code

        #region Event methods

        private void _pklistInteriorPartitionWalls_PicklistChanged( object sender, PicklistChangedEventArgs e )
        {
            // Make the Use Type Item bubble up the picklist changed event
            if( InteriorWallPicklistChanged != null )
            {
                // The item passes itself as sender in place of the inner picklist, so listeners
                // can tell which row changed.
                InteriorWallPicklistChanged( this, e );
            }
        }

        /// <summary>
        /// Any change to the picklist's size, whether from added rows or a resize, recomputes this
        /// control's height.
        /// </summary>
        private void _pklistInteriorPartitionWalls_SizeChanged( object sender, EventArgs e )
        {
            AdjustHeight();
        }

        #endregion Event methods

        #region Private methods

        private void AdjustHeight()
        {
           // The item ends exactly at the picklist's lower edge. With the designer layout,
           // picklist Top 18 plus Height 72 gives 90, so the designer's 96 shrinks to 90 on the
           // first adjustment. Changing Height raises this control's own SizeChanged, which a
           // containing panel can use to restack its rows.
           this.Height	= _pklistInteriorPartitionWalls.Bottom;
        }

        #endregion Private methods

		#region Public properties and methods

        /// <summary>
        /// This property holds the title of the item (such as Portion of the Structure).
        /// </summary>
        public string LabelText
		{
			get { return this._titleLabel.Text; }
			set { _titleLabel.Text = value; }
		}

		/// <summary>
		/// This function returns the secondary occupancy document associated with
		/// the use type item.
		/// </summary>
		/// <returns>
		/// The secondary occupancy document for the use type item.
		/// </returns>
		public XVSecondaryOccupancyDoc SecondaryOccupancyDoc
		{
			// Null when the item was initialized from label text alone.
			get { return _secondaryDoc; }
		}

		/// <summary>
		/// This procedure tells the calling procedure whether the use type item
		/// was built upon a secondary occupancy document or a normally scheduled
		/// occupancy document.  When this object is initialized, if it was loaded
		/// from a XVSecondaryOccupancyDoc document, then the _isSecondaryDoc
		/// member variable will be loaded as true otherwise it will be loaded
		/// as false.
		/// </summary>
		/// <returns>
		/// The value of the member variable (either true of false) based on whether
		/// the use type item was built upon a secondary occupancy document or not.
		/// </returns>
		public bool IsSecondaryDoc
		{
			get { return _isSecondaryDoc; }
		}

        public bool InteriorPartitionsApply
        {
            get { return _interiorPartionsApply; }
            set
            {
                _interiorPartionsApply	= value;

                // Turning partitions on shows the picklist and brings it in front of overlapping
                // controls. Turning them off hides it and shows the not-applicable text instead.
                if( _interiorPartionsApply )
                {
                    _lblInteriorPartitionWalls.Text	        = XVRS.INTERIOR_PARTITION_WALLS;
                    _pklistInteriorPartitionWalls.Visible	= true;
                    _pklistInteriorPartitionWalls.BringToFront();
                }
                else
                {
                    _lblInteriorPartitionWalls.Text	        = XVRS.STRUCTURAL_OPTIONS_DO_NOT_APPLY;
                    _pklistInteriorPartitionWalls.Visible	= false;
                    _pklistInteriorPartitionWalls.SendToBack();
                }
            }
        }


		public Picklist GetInteriorPartitionWalls()
		{
			return this._pklistInteriorPartitionWalls;
		}

		#endregion Public properties and methods

		#region Private members

		#region XVRES properties

		/// <summary>
		/// These return the same XVRS strings that the InteriorPartitionsApply setter reads
		/// directly.
		/// </summary>
		private static string DO_NOT_APPLY
		{
			get { return XVRS.STRUCTURAL_OPTIONS_DO_NOT_APPLY; }
		}
		private static string INTERIOR_PARTITION_WALLS
		{
			get { return XVRS.INTERIOR_PARTITION_WALLS; }
		}

		#endregion XVRES properties


        /// <summary>
        /// These controls are public fields, so callers can change them directly as well as through
        /// GetInteriorPartitionWalls and LabelText.
        /// </summary>
        public Picklist _pklistInteriorPartitionWalls;
        public Label _lblInteriorPartitionWalls;
		public Label _titleLabel;
		private System.ComponentModel.Container components = null;

        private XVSecondaryOccupancyDoc _secondaryDoc;
        private bool _isSecondaryDoc;

        /// <summary>
        /// Backing value for InteriorPartitionsApply. Only the property setter should change it, so
        /// the label and picklist stay in step.
        /// </summary>
        private bool _interiorPartionsApply;


		#endregion Private members
	}
}
