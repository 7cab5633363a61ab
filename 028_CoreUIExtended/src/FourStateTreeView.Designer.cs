using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Core.UI.Extended
{
#pragma warning disable
    public partial class FourStateTreeView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FourStateTreeView));
            this._treeView = new Core.UI.NoFlickerTreeView();
            this._imageListIcons = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // _treeView
            // 
            this._treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeView.ImageIndex = 0;
            this._treeView.ImageList = this._imageListIcons;
            this._treeView.Location = new System.Drawing.Point(0, 0);
            this._treeView.Name = "_treeView";
            this._treeView.SelectedImageIndex = 0;
            this._treeView.Size = new System.Drawing.Size(328, 392);
            this._treeView.TabIndex = 0;
            this._treeView.StyleChanged += new System.EventHandler(this.OnStyleChanged);
            this._treeView.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.OnQueryContinueDrag);
            this._treeView.ContextMenuChanged += new System.EventHandler(this.OnContextMenuChanged);
            this._treeView.CausesValidationChanged += new System.EventHandler(this.OnCausesValidationChanged);
            this._treeView.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
            this._treeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterCollapse);
            this._treeView.FontChanged += new System.EventHandler(this.OnFontChanged);
            this._treeView.CursorChanged += new System.EventHandler(this.OnCursorChanged);
            this._treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this._treeView.BindingContextChanged += new System.EventHandler(this.OnBindingContextChanged);
            this._treeView.EnabledChanged += new System.EventHandler(this.OnEnabledChanged);
            this._treeView.RightToLeftChanged += new System.EventHandler(this.OnRightToLeftChanged);
            this._treeView.SizeChanged += new System.EventHandler(this.OnSizeChanged);
            this._treeView.ParentChanged += new System.EventHandler(this.OnParentChanged);
            this._treeView.Resize += new System.EventHandler(this.OnResize);
            this._treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeExpand);
            this._treeView.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this._treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            this._treeView.Enter += new System.EventHandler(this.OnEnter);
            this._treeView.ImeModeChanged += new System.EventHandler(this.OnImeModeChanged);
            this._treeView.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            this._treeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeCollapse);
            this._treeView.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnLayout);
            this._treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.OnAfterLabelEdit);
            this._treeView.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
            this._treeView.DragLeave += new System.EventHandler(this.OnDragLeave);
            this._treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterSelect);
            this._treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this._treeView.Validated += new System.EventHandler(this.OnValidated);
            this._treeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this._treeView.Move += new System.EventHandler(this.OnMove);
            this._treeView.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this._treeView.TabStopChanged += new System.EventHandler(this.OnTabStopChanged);
            this._treeView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            this._treeView.DockChanged += new System.EventHandler(this.OnDockChanged);
            this._treeView.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.OnGiveFeedback);
            this._treeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this._treeView.SystemColorsChanged += new System.EventHandler(this.OnSystemColorsChanged);
            this._treeView.QueryAccessibilityHelp += new System.Windows.Forms.QueryAccessibilityHelpEventHandler(this.OnQueryAccessibilityHelp);
            this._treeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            this._treeView.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this._treeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.OnBeforeLabelEdit);
            this._treeView.LocationChanged += new System.EventHandler(this.OnLocationChanged);
            this._treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeSelect);
            this._treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this._treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterExpand);
            this._treeView.MouseHover += new System.EventHandler(this.OnMouseHover);
            this._treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
            this._treeView.ChangeUICues += new System.Windows.Forms.UICuesEventHandler(this.OnChangeUICues);
            this._treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this._treeView.Leave += new System.EventHandler(this.OnLeave);
            this._treeView.BackColorChanged += new System.EventHandler(this.OnBackColorChanged);
            this._treeView.TabIndexChanged += new System.EventHandler(this.OnTabIndexChanged);
            this._treeView.Click += new System.EventHandler(this.OnClick);
            this._treeView.ForeColorChanged += new System.EventHandler(this.OnForeColorChanged);
            // 
            // _imageListIcons
            // 
            this._imageListIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageListIcons.ImageStream")));
            this._imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
            this._imageListIcons.Images.SetKeyName(0, "WhiteBoxNoCheck.bmp");
            this._imageListIcons.Images.SetKeyName(1, "WhiteBoxWithCheck.bmp");
            this._imageListIcons.Images.SetKeyName(2, "GrayBoxNoCheck.bmp");
            this._imageListIcons.Images.SetKeyName(3, "GrayBoxWithCheck.bmp");
            // 
            // FourStateTreeView
            // 
            this.Controls.Add(this._treeView);
            this.Name = "FourStateTreeView";
            this.Size = new System.Drawing.Size(328, 392);
            this.ResumeLayout(false);
        }
        #endregion

        [Description("The border style of the control.")]
        [Browsable(true)]
        [Category("Appearance")]
        public BorderStyle BorderStyle
        {
            get { return _treeView.BorderStyle; }
            set	{ _treeView.BorderStyle = value; }
        }
    
        [Description("The back color of the control.")]
        [Browsable(true)]
        [Category("Appearance")]	
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                _treeView.BackColor = value;	
            }
        }		

        [Browsable(true)]
        [Description("The foreground color of the control.")]
        [Category("Appearance")]
        public override Color ForeColor
        {
            get	{ return base.ForeColor; }
            set	
            {
                base.ForeColor = value;
                _treeView.ForeColor = value;
            }
        }
        
        private Color _disabledColor = SystemColors.GrayText;
        [Description("The color for disabled text in the control.")]
        [Browsable(true)]
        [Category("Appearance")]
        public Color DisabledColor 
        {
            get { return _disabledColor; }
            set { _disabledColor = value; }
        }
        
        [Description("The cursor of the control.")]
        [Browsable(true)]
        [Category("Appearance")]
        public override System.Windows.Forms.Cursor Cursor
        {
            get { return base.Cursor; }
            set
            {
                base.Cursor = value;
                _treeView.Cursor = value;
            }
        }

        [Description("The font of the control.")]
        [Browsable(true)] 
        [Category("Appearance")]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value; 
                _treeView.Font = value;
            }
        }
    
        [Description("The font of the control.")]
        [Browsable(true)]
        [Category("Appearance")]
        public int ItemHeight
        {
            get { return _treeView.ItemHeight; }
            set { _treeView.ItemHeight = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Determine if the control will use a right-to-left layout.")]
        public override RightToLeft RightToLeft
        {
            get { return base.RightToLeft; }
            set
            {
                base.RightToLeft = value;
                _treeView.RightToLeft = value;
            }
        }

        private bool _independentTiers = false;
        [Description("Determine if the control will allow drag-drop items to be dropped on it.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool IndependentTiers
        {
            get { return _independentTiers; }
            set { _independentTiers = value; }
        }

        [Description("Determine if the control will allow drag-drop items to be dropped on it.")]
        [Browsable(true)]
        [Category("Behavior")]
        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set 
            { 
                base.AllowDrop = value;
                _treeView.AllowDrop = value;
            }
        }
            
        [Description("The context menu for the control.")]
        [Browsable(true)]
        [Category("Behavior")]
        public override ContextMenu ContextMenu
        {
            get { return base.ContextMenu; }
            set
            {
                base.ContextMenu = value;
                _treeView.ContextMenu = value;
            }
        }
        [Description("Determine if the control selection is done on the full row.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool FullRowSelect
        {
            get { return _treeView.FullRowSelect; }
            set { _treeView.FullRowSelect = value; }
        }

        [Description("Removes highlight from the selected node when the control doesn't have focus.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool HideSelection
        {
            get { return _treeView.HideSelection; }
            set { _treeView.HideSelection = value; }
        }
            
        [Description("Indicates whether nodes give feedback when the mouse is moved over them.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool HotTracking
        {
            get { return _treeView.HotTracking; }
            set { _treeView.HotTracking = value; }
        }
            
        [Description("The indentation width of child nodes in pixels.")]
        [Browsable(true)]
        [Category("Behavior")]
        public int Indent
        {
            get { return _treeView.Indent; }
            set { _treeView.Indent = value; }
        }

        [Description("Indicates whether or not the user can edit the label text of nodes.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool LabelEdit
        {
            get { return _treeView.LabelEdit; }
            set { _treeView.LabelEdit = value; }
        }

        [Description("The root nodes in the control.")]
        [Browsable(true)]
        [Category("Behavior")]
        public TreeNodeCollection Nodes
        {
            get { return _treeView.Nodes; }
        }

        private bool _readOnly = false;
        [Description("Indicates whether or not the control is ReadOnly.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        [Description("The string delimiter used for the path returned by a node's FullPath property.")]
        [Browsable(true)]
        [Category("Behavior")]
        public string PathSeparator
        {
            get { return _treeView.PathSeparator; }
            set { _treeView.PathSeparator = value; }
        }

        [Description("Indicates whether the control will display scroll bars if it contains more nodes than can fit in the visible area.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool Scrollable
        {
            get { return _treeView.Scrollable; }
            set { _treeView.Scrollable = value; }
        }

        [Description("Indicates whether lines are displayed between sibling nodes and between parent and child nodes.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool ShowLines
        {
            get { return _treeView.ShowLines; }
            set { _treeView.ShowLines = value; }
        }

        [Description("Indicates if plus/minus buttons are shown next to parent nodes.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool ShowPlusMinus
        {
            get { return _treeView.ShowPlusMinus; }
            set { _treeView.ShowPlusMinus = value; }
        }
            
        [Description("Indicates whether lines are displayed between root nodes.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool ShowRootLines
        {
            get { return _treeView.ShowRootLines; }
            set { _treeView.ShowRootLines = value; }
        }

        [Description("Indicates whether nodes are sorted.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool Sorted
        {
            get { return _treeView.Sorted; }
            set { _treeView.Sorted = value; }
        }

        private NoFlickerTreeView _treeView;
        private System.Windows.Forms.ImageList _imageListIcons;

        #region Events

        /// <summary>
        /// Fires the CheckClicked event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        public event CheckClickedHandler CheckClicked;

        /// <summary>
        /// Fires the CheckedChanging event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        public event CheckedChangingHandler CheckedChanging;

        /// <summary>
        /// Fires the CheckedChanged event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        public event CheckedChangedHandler CheckedChanged;

        /// <summary>
        /// Fires the Click event.
        /// </summary>
        [Browsable(true)]
        [Category("Action")]
        protected  new event EventHandler Click;

        /// <summary>
        /// Fires the DoubleClick event.
        /// </summary>
        [Browsable(true)]
        [Category("Action")]
        protected new event EventHandler DoubleClick;

        /// <summary>
        /// Fires the ItemDrag event.
        /// </summary>
        [Browsable(true)]
        [Category("Action")]
        protected new event ItemDragEventHandler ItemDrag;

        /// <summary>
        /// Fires the AfterCollapse event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event TreeViewEventHandler AfterCollapse;

        /// <summary>
        /// Fires the AfterExpand event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event TreeViewEventHandler AfterExpand;

        /// <summary>
        /// Fires the AfterLabelEdit event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event NodeLabelEditEventHandler AfterLabelEdit;

        /// <summary>
        /// Fires the AfterSelect event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        public new event TreeViewEventHandler AfterSelect;

        /// <summary>
        /// Fires the BeforeCollapse event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        public new event TreeViewCancelEventHandler BeforeCollapse;        
                
        /// <summary>
        /// Fires the BeforeExpand event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event TreeViewCancelEventHandler BeforeExpand;	

        /// <summary>
        /// Fires the BeforeLabelEdit event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event NodeLabelEditEventHandler BeforeLabelEdit;
               
        /// <summary>
        /// Fires the ChangeUICues event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event UICuesEventHandler ChangeUICues;

        /// <summary>
        /// Fires the BeforeSelect event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event TreeViewCancelEventHandler BeforeSelect;
                
        /// <summary>
        /// Fires the HelpRequested event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event HelpEventHandler HelpRequested;

        /// <summary>
        /// Fires the ImemodeChanged event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event EventHandler ImeModeChanged;

        /// <summary>
        /// Fires the QueryAccessibilityHelp event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp;
        
        /// <summary>
        /// Fires the StyleChanged event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event EventHandler StyleChanged;
             
        /// <summary>
        /// Fires the SystemColorsChanged event.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        protected new event EventHandler SystemColorsChanged;

        #region Drag Drop Events
        /// <summary>
        /// Fires the DragDrop event.
        /// </summary>
        [Browsable(true)]
        [Category("Drag Drop")]
        protected new event DragEventHandler DragDrop;
        
        /// <summary>
        /// Fires the DragEnter event.
        /// </summary>
        [Browsable(true)]
        [Category("Drag Drop")]
        protected new event DragEventHandler DragEnter;

        /// <summary>
        /// Fires the DragLeave event.
        /// </summary>
        [Browsable(true)]
        [Category("Drag Drop")]
        protected new event EventHandler DragLeave;

        /// <summary>
        /// Fires the DragOver event.
        /// </summary>
        [Browsable(true)]
        [Category("Drag Drop")]
        protected new event DragEventHandler DragOver;

        /// <summary>
        /// Fires the GiveFeedback event.
        /// </summary>
        [Browsable(true)]
        [Category("Drag Drop")]
        protected new event GiveFeedbackEventHandler GiveFeedback;

        /// <summary>
        /// Fires the QueryContinueDrag event.
        /// </summary>
        [Browsable(true)]
        [Category("Drag Drop")]
        protected new event QueryContinueDragEventHandler QueryContinueDrag;
        #endregion // Drag Drop Events

        #region Focus Events
        /// <summary>
        /// Fires the Enter event.
        /// </summary>
        protected new event EventHandler Enter;
        /// <summary>
        /// Fires the Leave event.
        /// </summary>
        protected new event EventHandler Leave;
        /// <summary>
        /// Fires the Validated event.
        /// </summary>
        protected new event EventHandler Validated;
        /// <summary>
        /// Fires the Validating event.
        /// </summary>
        protected new event CancelEventHandler Validating;
        #endregion // Focus Events

        #region KeyEvents
        /// <summary>
        /// Fires the KeyDown event.
        /// </summary>
        protected new event KeyEventHandler KeyDown;
        /// <summary>
        /// Fires the KeyPress event.
        /// </summary>
        protected new event KeyPressEventHandler KeyPress;
        /// <summary>
        /// Fires the KeyUp event.
        /// </summary>
        protected new event KeyEventHandler KeyUp;
        #endregion // KeyEvents

        #region Layout Events
        /// <summary>
        /// Fires the Layout event.
        /// </summary>
        protected new event LayoutEventHandler Layout;
        /// <summary>
        /// Fires the Move event.
        /// </summary>
        protected new event EventHandler Move;
        /// <summary>
        /// Fires the Resize event.
        /// </summary>
        protected new event EventHandler Resize;
        #endregion // Layout Events

        #region Mouse Events
        /// <summary>
        /// Fires the MouseDown event.
        /// </summary>
        protected new event MouseEventHandler MouseDown;
        /// <summary>
        /// Fires the MouseEnter event.
        /// </summary>
        protected new event EventHandler MouseEnter;
        /// <summary>
        /// Fires the MouseHover event.
        /// </summary>
        protected new event EventHandler MouseHover;
        /// <summary>
        /// Fires the MouseLeave event.
        /// </summary>
        protected new event EventHandler MouseLeave;
        /// <summary>
        /// Fires the MouseMove event.
        /// </summary>
        protected new event MouseEventHandler MouseMove;
        /// <summary>
        /// Fires the MouseUp event.
        /// </summary>
        protected new event MouseEventHandler MouseUp;
        #endregion // Mouse Events
        #region Property Changed Events
        /// <summary>
        /// Fires the BackColorChanged event.
        /// </summary>
        protected new event EventHandler BackColorChanged;
        /// <summary>
        /// Fires the BindingContextChanged event.
        /// </summary>
        protected new event EventHandler BindingContextChanged;
        /// <summary>
        /// Fires the CausesValidationChanged event.
        /// </summary>
        protected new event EventHandler CausesValidationChanged;
        /// <summary>
        /// Fires the ContextMenuChanged event.
        /// </summary>
        protected new event EventHandler ContextMenuChanged;
        /// <summary>
        /// Fires the CursorChanged event.
        /// </summary>
        protected new event EventHandler CursorChanged;
        /// <summary>
        /// Fires the DockChanged event.
        /// </summary>
        protected new event EventHandler DockChanged;
        /// <summary>
        /// Fires the EnabledChanged event.
        /// </summary>
        protected new event EventHandler EnabledChanged;
        /// <summary>
        /// Fires the FontChanged event.
        /// </summary>
        protected new event EventHandler FontChanged;
        /// <summary>
        /// Fires the ForeColorChanged event.
        /// </summary>
        protected new event EventHandler ForeColorChanged;
        /// <summary>
        /// Fires the LocationChanged event.
        /// </summary>
        protected new event EventHandler LocationChanged;
        /// <summary>
        /// Fires the ParentChanged event.
        /// </summary>
        protected new event EventHandler ParentChanged;
        /// <summary>
        /// Fires the RightToLeftChanged event.
        /// </summary>
        protected new event EventHandler RightToLeftChanged;
        /// <summary>
        /// Fires the SizeChanged event.
        /// </summary>
        protected new event EventHandler SizeChanged;
        /// <summary>
        /// Fires the TabIndexChanged event.
        /// </summary>
        protected new event EventHandler TabIndexChanged;
        /// <summary>
        /// Fires the TabStopChanged event.
        /// </summary>
        protected new event EventHandler TabStopChanged;
        /// <summary>
        /// Fires the VisibleChanged event.
        /// </summary>
        protected new event EventHandler VisibleChanged;
        #endregion // Property Changed Events
        #endregion // Events
    }
}
