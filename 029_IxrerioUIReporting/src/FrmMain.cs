using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Data;
using Core.MP.Model;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.Print;
using Ixrerio.UI.Low;
using WeifenLuo.WinFormsUI.Docking;
using Ixrerio.MP.Proj;

#region Name Space Reporting Form

namespace Ixrerio.UI.Reporting
{
	public class FrmMain : Xm8Form
	{

		internal const string DEF_BODY = "BODY";
		internal const string DEF_HEADER = "HEADER";
		internal const string DEF_FOOTER = "FOOTER";
		private const string PROFILE_ENTRY_FORMAT = "{0} [{1}]";

		#region Toolbar buttons

		internal const int BTN_OPEN = 0;
		internal const int BTN_SAVE = 1;
		internal const int BTN_ALIGN_LEFT = 3;
		internal const int BTN_ALIGN_RIGHT = 4;
		internal const int BTN_ALIGN_TOP = 5;
		internal const int BTN_ALIGN_BOTTOM = 6;
		internal const int BTN_CENTER_HORIZONTAL = 7;
		internal const int BTN_CENTER_VERTICAL = 8;
		internal const int BTN_SIZE_WIDTH = 9;
		internal const int BTN_SIZE_HEIGHT = 10;
		internal const int BTN_ZOOM_OUT = 12;
		internal const int BTN_ZOOM_IN = 13;
		internal const int BTN_SNAP_TO_GRID = 15;
		internal const int BTN_MAIN_EDITOR = 17;
		internal const int BTN_HEADER = 18;
		internal const int BTN_FOOTER = 19;
		internal const int BTN_LABEL = 21;
		internal const int BTN_LINE = 22;
		internal const int BTN_CHECKBOX = 23;
		internal const int BTN_GRAPHIC = 24;
		internal const int BTN_NUMERIC = 25;
		internal const int BTN_SUBDOCUMENT = 26;
		internal const int BTN_CENTER_TOKENS = 28;
		internal const int BTN_BEGIN_CONTROL = 30;
		internal const int BTN_GRIDSTYLE = 32;
		internal const int BTN_GRIDSPACING = 33;
		internal const int BTN_LOGICAL_SECTION = 35;
		internal const int BTN_PREVIEW = 36;

		#endregion
		#region Grid Menu Control

		internal const int MENU_GS_NONE = 0;
		internal const int MENU_GS_DOTS = 1;
		internal const int MENU_GS_LINE = 2;

		#endregion
		#region Status Bar Panel

		internal const int EDITOR_STATUS_PANEL_WIDTH = 200;

		#endregion

		#region Fields

		private System.ComponentModel.IContainer components = null;
		private FrmReportEditor _editor;
		private FrmProperty _property;
		private FrmObjectPalette _palette;
		private IReportDefinition _reportDefinitionTbl;
		private IEstimate _estimateTbl;
		private IPriceList _plTbl;
		private ILocks _locksTbl;
		private XfrDelegates _xfrDelegates;
		private GUISection _sectionHeaderToEdit = null;
		private Section _templateBody = new Section();
		private Section _templateHeader = new Section();
		private Section _templateFooter = new Section();
		private Section _templateConfig = new Section();
		private Section _currentSectionHeader = new Section();
		private UndoStack _bodyUndo = new UndoStack();
		private UndoStack _headerUndo = new UndoStack();
		private UndoStack _footerUndo = new UndoStack();
		private OpenWindow _openWindow = OpenWindow.Body;
		private string _currentReportName = "";
		private ImageList _toolBarImageList;
		private OpenFileDialog _openFileDlg;
		private SaveFileDialog _saveFileDlg;
		private Point _autoScrollFix = new Point(0, 0);
		private int _editorUndoCount = 0;

		// Turn to FrmResList initialized element
		private FrmResList _resourseStringList;

		List<ToolStripMenuItem> _languageMenuItems = new List<ToolStripMenuItem>();

		private TemplateTypeEnum _lastRptTmpListType = TemplateTypeEnum.Workorder;

		private StatusBar reportStatusBar;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem newToolStripMenuItem;
		private ToolStripMenuItem openCtrlOToolStripMenuItem;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem saveTemplateAsToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem templateInfoToolStripMenuItem;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem windowToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem printToolStripMenuItem;
		private ToolStripMenuItem saveDefinitionCtrlDToolStripMenuItem;
		private ToolStripMenuItem definitionListToolStripMenuItem;
		private ToolStripMenuItem deleteToolStripMenuItem;
		private ToolStripMenuItem undoToolStripMenuItem;
		private ToolStripMenuItem clearReportToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem snapAllObjectsToToolStripMenuItem;
		private ToolStripMenuItem showGroupIDToolStripMenuItem;
		private ToolStripMenuItem showUngroupedTokenToolStripMenuItem;
		private ToolStripMenuItem matchProfileSettingToolStripMenuItem;
		private ToolStripMenuItem showBrokenToolStripMenuItem;
		private ToolStripMenuItem showFirstBrokenSectionPrintOnlyIfsToolStripMenuItem;
		private ToolStripMenuItem formatForTextToolStripMenuItem;
		private ToolStripMenuItem mainEditorToolStripMenuItem;
		private ToolStripMenuItem headerEditorToolStripMenuItem;
		private ToolStripMenuItem footerEditorToolStripMenuItem;
		private ToolStrip toolStrip1;
		private ToolStripButton sameHeightButton;
		private ToolStripButton zoomOutButton;
		private ToolStripButton zoomInButton;
		private ToolStripButton snapToGridButton;
		private ToolStripButton bodyEditButton;
		private ToolStripButton headerEditButton;
		private ToolStripButton footerEditButton;
		private ToolStripButton openButton;
		private ToolStripButton saveStripButton;
		private ToolStripLabel alignLabel;
		private ToolStripButton leftAligntoollStripButton;
		private ToolStripButton rightAlignButton;
		private ToolStripButton topAlignButton;
		private ToolStripButton bottomAlignButton;
		private ToolStripButton centerHorizontalButton;
		private ToolStripButton centerVerticalButton;
		private ToolStripButton sameWidthButton;
		private ToolStripLabel zoomLabel;
		private ToolStripLabel EditorLabel;
		private ToolStripButton centerTokenButton;
		private ToolStripLabel addLabel;
		private ToolStripButton labelButton;
		private ToolStripButton lineButton;
		private ToolStripButton checkBoxButton;
		private ToolStripButton graphicButton;
		private ToolStripButton numericButton;
		private ToolStripButton subDocButton;
		private ToolStripButton printPreviewButton;
		private ToolStripButton logicalSectionButton;
		private ToolStripSeparator toolStripSeparator5;
		internal readonly string GRID_NONE = RS.REP_UI_GRID_NONE;
		internal readonly string GRID_DOTS = RS.REP_UI_GRID_DOTS;
		internal readonly string GRID_LINES = RS.REP_UI_GRID_LINES;
		internal readonly string STATUS_BAR_CONTINUE_TEXT = "..." + "<" + RS.REP_UI_MORE + ">";

		private ToolStripLabel gridLabel;
		private ToolStripSplitButton gridStyleButton;
		private ToolStripSplitButton gridSizeButton;
		private ToolStripMenuItem gridStyleNoneMenuItem;
		private ToolStripMenuItem gridStyleDotMenuItem;
		private ToolStripMenuItem gridStyleLineMenuItem;
		private ToolStripMenuItem gridSizeMenuItem1;
		private ToolStripMenuItem gridSizeMenuItem2;
		private ToolStripMenuItem gridSizeMenuItem3;
		private ToolStripMenuItem gridSizeMenuItem4;
		private ToolStripMenuItem gridSizeMenuItem5;
		private ToolStripMenuItem gridSizeMenuItem6;
		private ToolStripMenuItem gridSizeMenuItem7;
		private ToolStripMenuItem gridSizeMenuItem8;
		private ToolStripMenuItem aBIDBrowserToolStripMenuItem;
		private static bool _reportSaved = true;
		private ToolStripButton _btnViewStrings;
		private Xm8DockPanel _dockPanel;
		private Xm8DockContent _dcProperty;
		private Xm8DockContent _dcPalette;
		private Xm8DockContent _dcEditor;
		private StatusBarPanel _paletteStatusPanel = new StatusBarPanel();
		private StatusBarPanel _editorStatusPanel = new StatusBarPanel();
		private SearchResults _currentSearch;
		private ToolStripMenuItem closeTemplateToolStripMenuItem;

		private static readonly XMLTag ELE_SECTION = XMLTagStrings.GetTag("S");
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("Name");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("Desc");

		#endregion Fields
		#region Constructor

		public FrmMain()
		{
			InitializeComponent();
			ToolStripTextBoxDisposeHelper.CreateToolStripDisposeHelpers(toolStrip1);
			ReplaceLanguage("Ixrerio.Reporting.UI.FrmMain");
		}
		#endregion
		#region Init Code
		/// <summary>
		/// Must be called once before the form is shown. The editor, property and palette forms are
		/// created and wired here, and the definition doc is shared from the palette to the other
		/// two.
		/// </summary>
		public void Initalize(IXm8State xm8State, XfrDelegates xfrDelegates)
		{
			// Methods setup the form to have access to the tables and other state information
			Initialize(xm8State);
			_xfrDelegates = xfrDelegates;

			_editor = new FrmReportEditor();
			_editor.Initialize(Xm8State);
			_editor.CanAcceptEvent += new CanAcceptEventHandler(_editor_CanAcceptEvent);

			_sectionHeaderToEdit = new GUISection(Xm8State);
			Text = RS.REPORTING_UI_TITLE_BAR_TXT("");
			_property = new FrmProperty();
			_property.Initialize(this, Xm8State);
			InitializeImageStream();
			_palette = new FrmObjectPalette();
			_palette.Initialize(Xm8State);
			_palette.SearchStarted += new SearchStartedEventHandler(_palette_SearchStarted);
			// The editor and property forms must use the palette's definition doc, so that all
			// three work on the same definition.
			_editor.SetDefinitionDoc(_palette.DefinitionDocExt);
			_property.SetDefinitionDoc(_palette.DefinitionDocExt);
			StartForms();
			// Starts in the permanent state. While no report is open, ResetEnableDisable then
			// disables editing for users who cannot modify permanent templates.
			FrmReportEditor.Permanent = true;
			ResetEnableDisable();

			//Initialize the Status Bar
			reportStatusBar.Panels.Clear();

			_paletteStatusPanel.AutoSize = StatusBarPanelAutoSize.None;
			// The palette panel takes all the status bar width except the fixed editor panel
			// width. Example: a bar 1186 wide gives 986 to the palette.
			_paletteStatusPanel.Width = this.reportStatusBar.Width - FrmMain.EDITOR_STATUS_PANEL_WIDTH;
			_paletteStatusPanel.Style = StatusBarPanelStyle.OwnerDraw;
			_paletteStatusPanel.BorderStyle = StatusBarPanelBorderStyle.Sunken;
			reportStatusBar.Panels.Add(_paletteStatusPanel);

			_editorStatusPanel.AutoSize = StatusBarPanelAutoSize.None;
			_editorStatusPanel.Width = EDITOR_STATUS_PANEL_WIDTH;
			_editorStatusPanel.Style = StatusBarPanelStyle.OwnerDraw;
			_editorStatusPanel.BorderStyle = StatusBarPanelBorderStyle.Sunken;
			reportStatusBar.Panels.Add(_editorStatusPanel);

			_palette.StatusBarPanel = _paletteStatusPanel;
			_editor.StatusPanel = _editorStatusPanel;
			_editor.ErrorStatusPanel = _paletteStatusPanel;
			_property.StatusPanel = _paletteStatusPanel;
			reportStatusBar.ShowPanels = true;

			_editor.ObjectSelected += new ReportObjectSelectedEventHandler(SelectedObjects);
			_editor.EditSectionHeader += new EditSectionHeaderEventHandler(_editor_EditSectionHeader);
			_property.PropertyChanged += new PropertyChangedEventHandler(PropertyChanged);
			_palette.ObjectSelected += new ReportObjectSelectedEventHandler(SelectedObjects);
			_property.TemplateSelected += new ReportObjectSelectedEventHandler(SetTemplateDoc);
			_palette.DefinitionChanged += new DefinitionChangedEventHandler(_palette_DefinitionChanged);
			_editor.SizeChanged += new EventHandler(_editor_SizeChanged);
			_editor.GridGainingFocus += new System.ComponentModel.CancelEventHandler(_editor_GridGainingFocus);

			//Set up the File Open and Save Dialog

			_openFileDlg.CheckFileExists = true; //The file must exist for open operation
			_openFileDlg.CheckPathExists = true;
			_openFileDlg.Multiselect = false; //Only one file at a time
			_openFileDlg.Filter = RS.IXRERIO_REP_UI_XML_FILTER;
			_saveFileDlg.CheckFileExists = false; //The file may not exist for a save operation
			_saveFileDlg.CheckPathExists = false;
			_saveFileDlg.AddExtension = true;
			_saveFileDlg.Filter = RS.IXRERIO_REP_UI_XML_FILTER;

			ResizeRedraw = false;
			_property.Enter += new EventHandler(ResizeProperty);

			// Controls Visiability
			_btnViewStrings.Visible = CanModifyPermanentTemplates;
			aBIDBrowserToolStripMenuItem.Visible = CanModifyPermanentTemplates;

			//----------------------------------------
			// Language menu items: shown when the language is installed,
			// or always for users who can modify permanent templates.
			// English is always available and has no menu item.
			//---------------------------------------
			// French (Canada)
			if (Xm8State.IsAvailable(AvailableEnum.LangAvailableFrCA) ||
				CanModifyPermanentTemplates)
			{
				var frCA = new ToolStripMenuItem();
				frCA.Name = "fr-CA";
				frCA.Size = new System.Drawing.Size(196, 22);
				frCA.Text = "Use " + Core.Data.Language.GetResourceStringForCulture(frCA.Name);
				frCA.Click += new EventHandler(EditToggleLanguage_Clicked);
				_languageMenuItems.Add(frCA);
				// Insert before last 2 items
				fileToolStripMenuItem.DropDownItems.Insert(fileToolStripMenuItem.DropDownItems.Count - 2, frCA);
			}
			//---------------------------------------
			// Spanish (Mexico)
			if (Xm8State.IsAvailable(AvailableEnum.LangAvailableEsMX) ||
				CanModifyPermanentTemplates)
			{
				var esMX = new ToolStripMenuItem();
				esMX.Name = "es-MX";
				esMX.Size = new System.Drawing.Size(196, 22);
				esMX.Text = "Use " + Core.Data.Language.GetResourceStringForCulture(esMX.Name);
				esMX.Click += new EventHandler(EditToggleLanguage_Clicked);
				_languageMenuItems.Add(esMX);
				// Insert before last 2 items
				fileToolStripMenuItem.DropDownItems.Insert(fileToolStripMenuItem.DropDownItems.Count - 2, esMX);
			}
			//---------------------------------------
			// Dutch
			if (Xm8State.IsAvailable(AvailableEnum.LangAvailableNlNL) ||
				CanModifyPermanentTemplates)
			{
				var nlNL = new ToolStripMenuItem();
				nlNL.Name = "nl-NL";
				nlNL.Size = new System.Drawing.Size(196, 22);
				nlNL.Text = "Use " + Core.Data.Language.GetResourceStringForCulture(nlNL.Name);
				nlNL.Click += new EventHandler(EditToggleLanguage_Clicked);
				_languageMenuItems.Add(nlNL);
				// Insert before last 2 items
				fileToolStripMenuItem.DropDownItems.Insert(fileToolStripMenuItem.DropDownItems.Count - 2, nlNL);
			}
			//---------------------------------------

			matchProfileSettingToolStripMenuItem.Visible = CanModifyPermanentTemplates;
			showBrokenToolStripMenuItem.Visible = CanModifyPermanentTemplates;
			showFirstBrokenSectionPrintOnlyIfsToolStripMenuItem.Visible = CanModifyPermanentTemplates;

			_dockPanel = new Xm8DockPanel();
			_dockPanel.ActiveAutoHideContent = null;
			_dockPanel.Dock = DockStyle.Fill;
			_dockPanel.Name = "_dockPanel";
			this.Controls.Add(_dockPanel);
			_dockPanel.BringToFront();

			_dcProperty = new Xm8DockContent("Property");
			_dcProperty.HideOnClose = true;
			// Name is "_dcPalette" as written, the same as the palette content's name.
			_dcProperty.Name = "_dcPalette";
			_dcProperty.TabText = "Property";
			_dcProperty.Text = "Property";
			_dcProperty.Padding = new Padding(0, 0, 2, 0);
			_dcProperty.CloseButton = false;
			_dcProperty.CloseButtonVisible = false;
			_dcProperty.AllowEndUserDocking = false;
			_dcProperty.Controls.Add(_property);
			_dcProperty.Show(_dockPanel, DockState.DockLeft);

			_dcPalette = new Xm8DockContent("Palette");
			_dcPalette.HideOnClose = true;
			_dcPalette.Name = "_dcPalette";
			_dcPalette.TabText = "Palette";
			_dcPalette.Text = "Palette";
			_dcPalette.Padding = new Padding(0, 0, 2, 0);
			_dcPalette.CloseButton = false;
			_dcPalette.CloseButtonVisible = false;
			_dcPalette.AllowEndUserDocking = false;
			_dcPalette.Controls.Add(_palette);
			_dcPalette.Show(_dockPanel, DockState.DockLeft);

			_dcEditor = new Xm8DockContent("Editor");
			_dcEditor.HideOnClose = true;
			_dcEditor.Name = "_dcEditor";
			_dcEditor.TabText = "Editor";
			_dcEditor.Text = "Editor";
			_dcEditor.Padding = new Padding(0, 0, 2, 0);
			_dcEditor.CloseButton = false;
			_dcEditor.CloseButtonVisible = false;
			_dcEditor.AllowEndUserDocking = false;
			_dcEditor.Controls.Add(_editor);
			_dcEditor.Show(_dockPanel, DockState.Document);

			_dockPanel.Show();
		}

		private void _editor_CanAcceptEvent(object sender, CanAcceptEventArgs e)
		{
			e.CanAccept = CanAccept(e.Destination);
		}

		private void _palette_SearchStarted(SearchResults searchControl, EventArgs e)
		{
			if (_currentSearch != null)
			{
				_currentSearch.Close();
				_currentSearch.Dispose();
			}
			// Only one search result panel is kept. The previous one is closed and disposed before
			// the new one is docked.
			searchControl.Show(_dockPanel, DockState.DockBottom);
			_currentSearch = searchControl;
		}

		private void AddImageToToolBar(string res)
		{
			byte[] resBytes = Core.Data.Res.RC.GetImageResource(res);
			// Magenta pixels are treated as transparent.
			_toolBarImageList.Images.Add(Core.Sys.Drawing.XImage.GetImageFromByteArray(resBytes), Color.Magenta);
		}

		private void InitializeImageStream()
		{		
			// The image list is rebuilt from resources. The designer stream is replaced, and the
			// order of the calls below sets each image's index.
			_toolBarImageList.Images.Clear();

			AddImageToToolBar("_16.Justify Bottom.png");
			AddImageToToolBar("_16.Justify Center.png");
			AddImageToToolBar("_16.Justify Middle.png");
			AddImageToToolBar("_16.Justify Left.png");
			AddImageToToolBar("_16.Justify Right.png");
			AddImageToToolBar("_16.Justify Top.png");
			AddImageToToolBar("_16.Match Width.png");
			AddImageToToolBar("_16.Match Height.png");
			AddImageToToolBar("_16.Open.png");
			AddImageToToolBar("_16.Save.png");
			AddImageToToolBar("_16.Zoom Out.png");
			AddImageToToolBar("_16.Zoom In.png");
			AddImageToToolBar("_16.Snap To Line.png");
			AddImageToToolBar("_16.Document Header.png");
			AddImageToToolBar("_16.Document Footer.png");
			AddImageToToolBar("_16.Control Label.png");
			AddImageToToolBar("_16.Control Checkbox.png");
			AddImageToToolBar("_16.Control Graphic.png");
			AddImageToToolBar("_16.Center In Margins.png");
			AddImageToToolBar("_16.Sticky Block Begin.png");
			AddImageToToolBar("_16.Sticky Block End.png");
			AddImageToToolBar("_16.Document Body.png");
			AddImageToToolBar("_16.Grid Style.png");
			AddImageToToolBar("_16.One Eighth.png");
			AddImageToToolBar("_16.One Fourth.png");
			AddImageToToolBar("_16.Three Eighths.png");
			AddImageToToolBar("_16.One Half.png");
			AddImageToToolBar("_16.Five Eighths.png");
			AddImageToToolBar("_16.Three Fourths.png");
			AddImageToToolBar("_16.Seven Eighths.png");
			AddImageToToolBar("_16.One.png");
			AddImageToToolBar("_16.Logical Section.png");
			AddImageToToolBar("_16.Control Line.png");
			AddImageToToolBar("_16.Control Number.png");
			AddImageToToolBar("_16.InsertSection.png");
			AddImageToToolBar("_16.Print.png");
			AddImageToToolBar("_16.PrintPreview.png");
		}
		#endregion
		#region Private Methods

		private void CreateCtrlObject(TokenBase obj)
		{
			_editor.CreateCtrlObject(obj);
		}

		private void SelectedObjects(Object sender, ReportObjectSelectedEventArgs e)
		{
			// The grid-only steps are chosen by the runtime type name, so a subclass of XWGrid
			// does not match.
			if (sender.GetType().Name == "XWGrid")
			{
				XWGrid grid = (XWGrid)sender;
				// With F2, the palette is pointed at the first selected section or token, and only
				// if it has both a name and a data path.
				if (grid.LastKeyPressed == Keys.F2 && e.NumObjects > 0)
				{
					string name = String.Empty;
					string path = String.Empty;
					Token token = e.SelectedObjects[0] as Token;
					Section section = e.SelectedObjects[0] as Section;
					if (section != null)
					{
						name = section.Name;
						path = section.DataPath;
					}
					else if (token != null)
					{
						name = token.Name;
						path = token.DataPath;
					}
					if (name.Length > 0 && path.Length > 0)
					{
						_palette.LocateObjectSelected(name, path);
					}
				}
				if (e.NumObjects > 0)
				{
					_palette.UpdatePathLink(e.SelectedObjects[0]);
				}
				_dcProperty.Activate();

				ResetToolBarButtons(e.SelectedObjects);

				SetFocusToEditor();
			}
			_property.SetSelectedObjects(e.SelectedObjects);
		}

		private void ResetToolBarButtons(List<TokenBase> selectedObjects)
		{
			bool b = true;
			// Alignment and sizing need two or more objects. A single selected token can still be
			// centred.
			if (selectedObjects.Count == 1 ||
				selectedObjects.Count == 0)
			{
				b = false;
			}
			bottomAlignButton.Enabled = b;
			leftAligntoollStripButton.Enabled = b;
			rightAlignButton.Enabled = b;
			topAlignButton.Enabled = b;
			centerHorizontalButton.Enabled = b;
			centerVerticalButton.Enabled = b;
			sameHeightButton.Enabled = b;
			sameWidthButton.Enabled = b;
			centerTokenButton.Enabled = b;
			// if single token selected
			if (selectedObjects.Count == 1 &&
				selectedObjects[0] is Token)
			{
				centerTokenButton.Enabled = true;
			}
		}

		private static void ResizeProperty(Object sender, EventArgs e)
		{
		}

		private void PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			if (_editor.Visible)
			{
				// Only the first changed object decides whether the definition is flagged as
				// changed. Any object that is not a Section is cast to Token.
				if (e.ChangedObjects[0] is Section)
				{
					if (((Section)e.ChangedObjects[0]).IsOnDefinition)
					{
						_palette.DefinitionContentChanged = true;
					}
				}
				else if (((Token)e.ChangedObjects[0]).IsOnDefinition)
				{
					_palette.DefinitionContentChanged = true;
				}
				_editor.PropertyChanged(e.ChangedObjects);
			}
			if (CanModifyPermanentTemplates)
			{
				_palette.UpdateProperty();
			}
		}

		private void SetTemplateDoc(Object sender, ReportObjectSelectedEventArgs e)
		{
			// Get current sections from Editor
			SetSectionsFromEditor();
			//Update the working set with our new sections. These should also be
			//reflected in the palette
			_property.SetTemplateDoc(_templateBody, _templateHeader, _templateFooter);
		}

		private void Editor_UndoUpdated(Object sender, UndoUpdatedEventArgs e)
		{
			_editorUndoCount = e.Count;
			if (_editor.Visible)
			{
				undoToolStripMenuItem.Enabled = (_editorUndoCount > 0);
			}
			// Keeps the undo stack of whichever window is open. EditUndo_Clicked puts it back
			// before undoing. A section header window keeps no stack.
			switch (_openWindow)
			{
				case OpenWindow.Body:
					_bodyUndo = _editor.MyUndoStack;
					break;
				case OpenWindow.Footer:
					_footerUndo = _editor.MyUndoStack;
					break;
				case OpenWindow.Header:
					_headerUndo = _editor.MyUndoStack;
					break;
			}
		}
		// Private Properties
		private IReportTemplate ReportTemplateTable
		{
			// This is read on every call. The other tables below are cached on first use.
			get { return CoreState.CoreTables.ReportTemplate; }
		}

		private IReportDefinition ReportDefinitionTbl
		{
			get
			{
				if (_reportDefinitionTbl == null)
				{
					_reportDefinitionTbl = CoreState.CoreTables.ReportDefinition;
				}
				return _reportDefinitionTbl;
			}
		}

		private IEstimate EstimateTbl
		{
			get
			{
				if (_estimateTbl == null)
				{
					_estimateTbl = Xm8State.Xm8Tables.Estimate;
				}
				return _estimateTbl;
			}
		}

		private IPriceList PLTbl
		{
			get
			{
				if (_plTbl == null)
				{
					_plTbl = Xm8State.Xm8Tables.PriceList;
				}
				return _plTbl;
			}
		}

		private ILocks LocksTbl
		{
			get
			{
				if (_locksTbl == null)
				{
					_locksTbl = CoreState.CoreTables.Locks;
				}
				return _locksTbl;
			}
		}

		private void StartForms()
		{
			// Setup UndoStacks
			_editor.UndoUpdated += new UndoUpdatedEventHandler(Editor_UndoUpdated);
			_editor.Dock = DockStyle.Fill;
			undoToolStripMenuItem.Enabled = false;
			_editor.Leave += new EventHandler(Editor_Leave);
			ResetTemplate(true, true);
			_editor.Show();
			SetupGridSpacingMenu();
		}

		private void OpenFooterEditor()
		{
			// The current editor content is captured before the early return. Clicking the already
			// open editor still saves its state into the template field.
			SetSectionsFromEditor();
			//Only open if we are not there already.
			if (_openWindow == OpenWindow.Footer)
			{
				return;
			}
			bodyEditButton.Checked = false;
			headerEditButton.Checked = false;
			footerEditButton.Checked = true;
			toolStrip1.Refresh();
			// Pumps pending messages so the toggled buttons repaint before the editor clears and
			// reloads, which can take a while.
			System.Windows.Forms.Application.DoEvents();
			_openWindow = OpenWindow.Footer;
			_editor.ClearReport();
			// A footer counts as present only if it has both a node path and a name. Otherwise a
			// fresh top section is added for the palette's selected type.
			if (_templateFooter.NodePath.Length > 0 && _templateFooter.Name.Length > 0)
			{
				_editor.ReadReport(_templateFooter);
			}
			else
			{
				_editor.AddTopSection(OpenWindow.Footer, _palette.SelectedType);
			}
			_editor.Refresh();
			_editor.Text = RS.REP_UI_FOOTER_EDITOR;
			_palette.SwitchDefinitionGroup(FrmMain.DEF_FOOTER);
		}

		private void OpenHeaderEditor()
		{
			SetSectionsFromEditor();
			if (_openWindow == OpenWindow.Header)
			{
				return;
			}
			bodyEditButton.Checked = false;
			headerEditButton.Checked = true;
			footerEditButton.Checked = false;
			toolStrip1.Refresh();
			System.Windows.Forms.Application.DoEvents();
			_openWindow = OpenWindow.Header;
			_editor.ClearReport();

			if (_templateHeader.NodePath.Length > 0 && _templateHeader.Name.Length > 0)
			{
				_editor.ReadReport(_templateHeader);
			}
			else
			{
				_editor.AddTopSection(OpenWindow.Header, _palette.SelectedType);
			}
			_editor.Text = RS.REP_UI_HEADER_EDITOR;
			_editor.Refresh();
			_palette.SwitchDefinitionGroup(FrmMain.DEF_HEADER);
		}

		private void OpenBodyEditor()
		{
			SetSectionsFromEditor();
			if (_openWindow == OpenWindow.Body)
			{
				return;
			}
			bodyEditButton.Checked = true;
			headerEditButton.Checked = false;
			footerEditButton.Checked = false;
			toolStrip1.Refresh();
			System.Windows.Forms.Application.DoEvents();
			_openWindow = OpenWindow.Body;
			_editor.ClearReport();
			// Unlike header and footer, an empty body gets no top section here.
			if (_templateBody.NodePath.Length > 0 && _templateBody.Name.Length > 0)
			{
				_editor.ReadReport(_templateBody);
			}
			_editor.Text = RS.REP_UI_REPORT_EDITOR;
			// After section header editing, the section that owned the header is reselected. The
			// pending header is then cleared so a later body switch does not reselect it.
			if (_sectionHeaderToEdit != null && _sectionHeaderToEdit.MySection != null)
			{
				_editor.SetSelectedSection(_sectionHeaderToEdit.MySection.NodePath);
			}
			_sectionHeaderToEdit = null;
			_palette.SwitchDefinitionGroup(FrmMain.DEF_BODY);
		}

		private void OpenSectionHeaderEditor(GUISection sectionToEdit)
		{
			SetSectionsFromEditor();
			if (_openWindow == OpenWindow.SectionHeader)
			{
				return;
			}
			_sectionHeaderToEdit = sectionToEdit;
			if (_sectionHeaderToEdit.MySection != null &&
				_sectionHeaderToEdit.MySection.SectionHeader == null)
			{
				// Creating a missing section header marks the template unsaved even if the user
				// makes no edits.
				_sectionHeaderToEdit.MySection.CreateSectionHeader();
				ReportSaved = false;
			}
			_currentSectionHeader = _sectionHeaderToEdit.SectionHeader;

			// The section header is edited inside a copy of the body that has had all its other
			// children removed. Editor features that search the whole report, such as object ID
			// lookup, then work without special cases.
			_editor.ClearReport();
			//Create a dummy body of the tokens so that all of the rest of the 
			//editor logic functions (search for ObjectID, etc.)
			Section dummyBody = (Section)_templateBody.Copy();
			dummyBody.Children.Clear();
			dummyBody.Children.Add(_currentSectionHeader);
			_editor.ReadReport(dummyBody);
			// Parent is set after ReadReport so that the header points back at the real body
			// section, not at the temporary copy.
			_currentSectionHeader.Parent = _sectionHeaderToEdit.MySection;
			_openWindow = OpenWindow.SectionHeader;
			_editor.Text = RS.REP_UI_SEC_HEADER_EDITOR;
		}

		private void UpdateSectionHeader()
		{
			// The edited header is written back by matching both name and node path in the body.
			// If no match is found, the edits are dropped silently.
			Section s = _templateBody.FindSection(
				_sectionHeaderToEdit.MySection.Name,
				_sectionHeaderToEdit.MySection.NodePath);
			if (s != null)
			{
				// Relies on the editor report containing a section named "SECTION_HEADER".
				s.SectionHeader = _editor.GetReport().GetSection("SECTION_HEADER");
			}
		}

		private void TlbrZoomOut()
		{
			// Zoom stays between about 0.1 and 4.0 in steps of 0.1. Zoom out does not round, so
			// float drift can build up: 1.0 - 0.1 repeated can give 0.29999998.
			if (FrmReportEditor.ZoomRatio > .1F)
			{
				FrmReportEditor.ZoomRatio -= .1F;
				if (_editor.Visible)
				{
					_editor.Zoom();
				}
			}
		}

		private void TlbrZoomIn()
		{
			if (FrmReportEditor.ZoomRatio < 4)
			{
				// Rounding to one decimal keeps zoom-in steps exact. Example: 1.2 + 0.1 is stored
				// as 1.3.
				FrmReportEditor.ZoomRatio = (float)Math.Round(FrmReportEditor.ZoomRatio + .1, 1);
				if (_editor.Visible)
				{
					_editor.Zoom();
				}
			}
		}

		private void DeleteObjects()
		{
			if (_editor.Visible)
			{
				_editor.DeleteObjects();
			}
		}

		private void SetupGridSpacingMenu()
		{
			// The grid size items are rebuilt to match the measurement preference, replacing the
			// inch items from the designer. None are checked after this.
			gridSizeButton.DropDownItems.Clear();
			List<ToolStripMenuItem> menus = new List<ToolStripMenuItem>();
			if (CoreState.IsAvailable(AvailableEnum.MetricMeasurements))
			{
				menus.Add(new ToolStripMenuItem("0.25 cm"));
				menus.Add(new ToolStripMenuItem("0.50 cm"));
				menus.Add(new ToolStripMenuItem("0.75 cm"));
				menus.Add(new ToolStripMenuItem("1.00 cm"));
				menus.Add(new ToolStripMenuItem("1.25 cm"));
				menus.Add(new ToolStripMenuItem("1.50 cm"));
				menus.Add(new ToolStripMenuItem("1.75 cm"));
				menus.Add(new ToolStripMenuItem("2.00 cm"));
			}
			else
			{
				menus.Add(new ToolStripMenuItem("0.125\""));
				menus.Add(new ToolStripMenuItem("0.25\""));
				menus.Add(new ToolStripMenuItem("0.375\""));
				menus.Add(new ToolStripMenuItem("0.5\""));
				menus.Add(new ToolStripMenuItem("0.625\""));
				menus.Add(new ToolStripMenuItem("0.75\""));
				menus.Add(new ToolStripMenuItem("0.875\""));
				menus.Add(new ToolStripMenuItem("1\""));
			}
			foreach (var m in menus)
			{
				m.Click += new EventHandler(GridSpacingChanged);
				gridSizeButton.DropDownItems.Add(m);
			}
		}

		private void AddWatermark(WatermarkToken wmTok)
		{
			if (wmTok != null)
			{
				// There is only one WATERMARK token in the config. A new one replaces the old one,
				// and null removes it.
				Token t = _templateConfig.GetToken("WATERMARK");
				if (t != null)
				{
					_templateConfig.Remove(t);
				}
				_templateConfig.Add(wmTok);
			}
			else
			{
				_templateConfig.RemoveToken("WATERMARK");
			}
		}

		private void SetFocusToEditor()
		{
			if (_editor.Visible)
			{
				ActiveControl = _editor;
			}
		}

		private void reportStatusBar_DoubleClick(object sender, EventArgs e)
		{
			// Every action first gives the property grid a chance to refuse losing focus, for
			// example while it holds an invalid value.
			if ((_property.Visible) && !_property.CanLoseFocus())
			{
				return;
			}

			string detailedText = "";
			try
			{
				// The palette panel holds the detailed text. The catch covers the case where the
				// panel is not there yet.
				detailedText = reportStatusBar.Panels[0].Text;
			}
			catch
			{
			}

			if (detailedText.Length > 0)
			{
				using (var info = new FrmDetailedHelp())
				{
					info.Initialize(detailedText);
					info.ShowDialog(this);
				}
			}
		}
		private void reportStatusBar_DrawItem(object sender, StatusBarDrawItemEventArgs sbdevent)
		{
			float strwidth = GraphicsHelp.MeasureDisplayStringWidth(sbdevent.Graphics, sbdevent.Panel.Text, reportStatusBar.Font);
			string strBuffer = sbdevent.Panel.Text;
			// Drops one character at a time until the text plus the "more" marker fits. The check
			// starts on the plain text, so a string that already fits is drawn unchanged.
			if (strwidth > sbdevent.Panel.Width)
			{
				while (strwidth > sbdevent.Panel.Width)
				{
					// If the panel is narrower than the marker alone, this runs until the string
					// is empty, and then Remove throws.
					strBuffer = strBuffer.Remove(strBuffer.Length - 1, 1);
					strwidth = GraphicsHelp.MeasureDisplayStringWidth(sbdevent.Graphics, strBuffer + STATUS_BAR_CONTINUE_TEXT, reportStatusBar.Font);
				}
				strBuffer = strBuffer + STATUS_BAR_CONTINUE_TEXT;
			}
			// The brush is created for every draw and is never disposed.
			SolidBrush sb = new SolidBrush(sbdevent.ForeColor);
			sbdevent.Graphics.DrawString(strBuffer, reportStatusBar.Font, sb, new PointF(sbdevent.Bounds.Left, sbdevent.Bounds.Top), StringFormat.GenericTypographic);
		}

		private void _editor_EditSectionHeader(object sender, EditSectionHeaderEventArgs e)
		{
			this.OpenSectionHeaderEditor(e.SectionToEdit);
			this._palette.ExcludeDefinitionGroup(FrmMain.DEF_FOOTER);
		}

		private PriceList GetPL(string name)
		{
			string whyNot;
			PLDoc doc;

			if (!PLTbl.SelectDoc(name, out doc, out whyNot))
			{
				string errMsg = RS.PL_UI_EXT_CANT_LOAD_PL_REASON(whyNot);
				MessageBoxOld.SeriousError(this, errMsg);
				return null;
			}

			return new PriceList(doc);
		}

		private void PrintPreview(string currentUICulture)
		{
			if (!ReportSaved)
			{
				FileSave_Clicked();
			}

			EstData doc = null;
			EstData doc2 = null;
			PriceList masterPL = null;

			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			if (_palette.Profile.Length == 0)
			{
				MessageBoxOld.Info(this, RS.REP_UI_SELECT_A_PROFILE);
				return;
			}
			if (_palette.SelectedType == DefinitionTypeEnum.None)
			{
				MessageBoxOld.Info(this, RS.REP_UI_SELECT_REP_TYPE);
				return;
			}
			// These HTML preview types can be previewed only by users who can modify permanent
			// templates.
			if (FrmReportEditor.ReportType == TemplateTypeEnum.HTML_Preview_EST || FrmReportEditor.ReportType == TemplateTypeEnum.HTML_Preview_External)
				if (CanModifyPermanentTemplates == false)
				{
					MessageBoxOld.Info(this, RS.REP_UI_OPR_NOT_APPLY_SELECTED_TEMPLATE);
					return;
				}

			// Project preview definitions go to PrintForm, except for the types that need data
			// built here. Those fall through to ParseTemplate below.
			if (_palette.SelectedType == DefinitionTypeEnum.ProjectPreview || _palette.SelectedType == DefinitionTypeEnum.ProjEstCompare)
			{
				if (FrmReportEditor.ReportType != TemplateTypeEnum.BuildCostAvg
					&& FrmReportEditor.ReportType != TemplateTypeEnum.BidComparison
					&& FrmReportEditor.ReportType != TemplateTypeEnum.CheckbookProject
					&& FrmReportEditor.ReportType != TemplateTypeEnum.LaborAvgRpt
					&& FrmReportEditor.ReportType != TemplateTypeEnum.LumpSumAvgRpt
					&& FrmReportEditor.ReportType != TemplateTypeEnum.MarketCostAvg
					&& FrmReportEditor.ReportType != TemplateTypeEnum.ProjectComparison
					&& FrmReportEditor.ReportType != TemplateTypeEnum.ProjPayTrackerLM
					&& FrmReportEditor.ReportType != TemplateTypeEnum.ProjTimeTrackerLM
					&& FrmReportEditor.ReportType != TemplateTypeEnum.PymtTracker
					&& FrmReportEditor.ReportType != TemplateTypeEnum.TimeTracker
					&& FrmReportEditor.ReportType != TemplateTypeEnum.TradeCostAvg)
				{
					PreviewProject(FrmReportEditor.ReportName, FrmReportEditor.ReportType, out doc);
					return;
				}
			}

			if (FrmReportEditor.ReportName.Length == 0)
			{
				MessageBoxOld.Info(this, RS.REP_UI_OPEN_TEMPLATE_TO_PREVIEW);
				return;
			}

			bool pl = FrmReportEditor.ReportType == TemplateTypeEnum.PriceList;
			if (_palette.SelectedType == DefinitionTypeEnum.PriceList)
			{
				var arg = new Ixrerio.MP.Proj.ViewModel.SelectPLViewModel(
					Xm8State,
					Ixrerio.MP.Proj.ViewModel.SelectPLFlags.NONE,
					null,
					// In the selection form, allow the profile to be overwritten
					CoreState.GetPriceListProfiles(false),
					PLSelectionRestriction.None, //Custom, Standard or Public
					null,	// Release code (AllPublic, 2012, null if None)
					false); //  _embedded
				var f = new Ixrerio.UI.Global.SelectPLView();
				f.SetOwner(this);
				f.Initialize(arg);
				f.ShowDialog();

				//See if we should query the user for the PriceList
				if (!arg.DialogResult)
				{
					return;
				}

				var o = arg.SelectedRows;
				var defaultPLName = string.Empty;
				if (o != null && o.Count > 0)
				{
					defaultPLName = (o[0] as PriceListRow).Name;
				}

				if (defaultPLName.Length > 0)
				{
					masterPL = GetPL(defaultPLName);
					if (masterPL == null)
					{
						return;
					}
					// If it's a PriceList Template Preview, then we want to run it here. Otherwise let the below code lineup the estimates.
					if (pl)
					{
						SetCurrentCulture(false);
						//Update the profile setting.
						ReportTemplateTable.Profile = _palette.Profile;
						//Make the form	
						using (PLPrintForm rf = new PLPrintForm())
						{
							rf.Initialize(masterPL, true, FrmReportEditor.ReportName, Xm8State);
							rf.ShowDialog(this);
						}

						return;
					}
				}
			}
			if (doc == null)
			{
				using (RptEstList form = new RptEstList())
				{
					// Build the list of smart list estimates
					form.Initialize(EstimateTbl, _palette.Profile, _palette.SelectedType, Xm8State, pl);

					DialogResult ans = form.ShowDialog();
					doc = form.SelectedDoc;
					doc2 = form.SelectedDoc2;
					if (ans != DialogResult.OK)
					{
						return;
					}
					// Price list previews need two documents, SelectedDoc and SelectedDoc2. If
					// either is missing, the preview stops.
					if (doc == null || (pl && doc2 == null))
					{
						return;
					}
				}
			}

			// The same as "user can modify permanent templates, or template is not permanent".
			// Permanent templates are never auto-saved for other users.
			if ((CanModifyPermanentTemplates && FrmReportEditor.Permanent) || !FrmReportEditor.Permanent)
			{
				//Autosave if we are operating on a template that isn't a master
				FileSave_Clicked();
			}

			ReportDoc reportDoc = ReportTemplateTable.GetReportDoc(FrmReportEditor.ReportName);
			if (reportDoc == null)
			{
				return;
			}
			ReportDocExt tempDocExt = new ReportDocExt(reportDoc);
			tempDocExt.Profile = _palette.Profile;
			// Maps the template type to the kind of definition its data is parsed with. Watermark
			// and body types warn nested users and stop everyone else. Unlisted types cannot be
			// previewed.
			switch (FrmReportEditor.ReportType)
			{
				case TemplateTypeEnum.NextGenLayout:
				case TemplateTypeEnum.NextGenBuildUp:
				case TemplateTypeEnum.NextGenWorksheet:
				case TemplateTypeEnum.ProjectReport:
				case TemplateTypeEnum.TextEST:
					tempDocExt.DefinitionDocType = DefinitionTypeEnum.Template;
					break;
				case TemplateTypeEnum.Image:
				case TemplateTypeEnum.Sketch:
					tempDocExt.DefinitionDocType = DefinitionTypeEnum.Image;
					break;
				case TemplateTypeEnum.Pricelist:
				case TemplateTypeEnum.Pricing:
					tempDocExt.DefinitionDocType = DefinitionTypeEnum.Pricing;
					break;
				case TemplateTypeEnum.DataLabel:
				case TemplateTypeEnum.PriceList:
				case TemplateTypeEnum.ProjectData:
				case TemplateTypeEnum.SCM_Collection:
					tempDocExt.DefinitionDocType = DefinitionTypeEnum.Data;
					break;
				case TemplateTypeEnum.Control:
					tempDocExt.DefinitionDocType = DefinitionTypeEnum.Control;
					break;
				case TemplateTypeEnum.Exterior:
				case TemplateTypeEnum.HTML_Preview_EST:
				case TemplateTypeEnum.HTML_Preview_External:
				case TemplateTypeEnum.ProjectXML:
					tempDocExt.DefinitionDocType = DefinitionTypeEnum.Definition;
					break;
				case TemplateTypeEnum.QuickPriceCollection:
				case TemplateTypeEnum.QuickPriceSummary:
				case TemplateTypeEnum.QuickPriceUpload:
					tempDocExt.DefinitionDocType = DefinitionTypeEnum.DefItem;
					break;
				case TemplateTypeEnum.BuildCostAvg:
				case TemplateTypeEnum.BidComparison:
				case TemplateTypeEnum.CheckbookProject:
				case TemplateTypeEnum.LaborAvgRpt:
				case TemplateTypeEnum.LumpSumAvgRpt:
				case TemplateTypeEnum.MarketCostAvg:
				case TemplateTypeEnum.ProjectComparison:
				case TemplateTypeEnum.ProjPayTrackerLM:
				case TemplateTypeEnum.PymtTracker:
				case TemplateTypeEnum.ProjTimeTrackerLM:
				case TemplateTypeEnum.TimeTracker:
				case TemplateTypeEnum.TradeCostAvg:
					tempDocExt.DefinitionDocType = DefinitionTypeEnum.ProjectPreview;
					break;
				case TemplateTypeEnum.ModularPartsEstimate:
				case TemplateTypeEnum.ModularPartsWorkOrder:
				case TemplateTypeEnum.PS_WRKSHEET_EST:
					tempDocExt.DefinitionDocType = DefinitionTypeEnum.ProjEstCompare;
					break;
				case TemplateTypeEnum.TemplateHeader:
				case TemplateTypeEnum.TemplateFooter:
					tempDocExt.DefinitionDocType = DefinitionTypeEnum.DefItem;
					break;
				case TemplateTypeEnum.Watermark:
				case TemplateTypeEnum.TemplateBody:
					if (CanModifyPermanentTemplates == false)
					{
						MessageBoxOld.Info(this, RS.REP_UI_OPR_NOT_APPLY_SELECTED_TEMPLATE);
						return;	//  Exit Sub
					}
					else
					{
						MessageBoxOld.Info(this, RS.REP_UI_NESTED_TYPE_PREVIEW);
					}
					break;
				default:
					MessageBoxOld.Info(this, RS.REP_UI_OPR_NOT_APPLY_SELECTED_TEMPLATE);
					return;
			}

			var type = FrmReportEditor.ReportType;
			// these run without original doc for data driven reporting
			ParseTemplate g;
			if (type == TemplateTypeEnum.PriceList)
			{
				SetCurrentCulture(false);
				g = new ParseTemplate(new Ixrerio.Rpt.PLAB.PLAB(masterPL, Xm8State), tempDocExt, CoreState.CultureCode, currentUICulture);
			}

#if false // The work-order tracker answer bases (Ixrerio.Rpt.ProjAB's ProjLMTrackerAB, ProjTimeTrackerAB) are in no part of the tree.
			else if (type == TemplateTypeEnum.ProjPayTrackerLM || type == TemplateTypeEnum.ProjTimeTrackerLM || type == TemplateTypeEnum.PymtTracker)
			{
				//This the Project Payment Tracker. We will build the accumulator here and pass that in to the ParseTemplate object.
				var temp_EDPL = new Ixrerio.Busi.EDPL.EDPL(doc, null);
				//Get the first project to pass to the WorkOrderData
				ProjWorkOrderDoc firstWorkOrder;
				// Tracker reports use only the first work order of the project. If there is none,
				// or it fails to load, no preview is made.
				temp_EDPL.ED.ProjWorkOrders.GetFirst(out firstWorkOrder);
				if (firstWorkOrder == null)
				{
					MessageBoxOld.WarningNoParent(RS.REP_UI_NO_WORK_ORDER);
					return;
				}

				var woDoc = new Ixrerio.Data.WorkOrderDoc.WorkOrderProjDoc();
				if (!woDoc.Load(firstWorkOrder.WorkOrder, true))
				{
					MessageBoxOld.WarningNoParent(RS.REP_UI_UNABLE_TO_PRINT_WO);
					return;
				}
				WorkOrderData wod = new WorkOrderData(temp_EDPL, woDoc);
				SetCurrentCulture(false);
				g = new ParseTemplate(new Ixrerio.Rpt.ProjAB.ProjLMTrackerAB(wod), tempDocExt, CoreState.CultureCode, currentUICulture);
			}

			else if (type == TemplateTypeEnum.TimeTracker)
			{
				//This the Project Time Tracker. We will build the accumulator here and pass that in to the ParseTemplate object.
				var temp_EDPL = new Ixrerio.Busi.EDPL.EDPL(doc, null);
				//Get the first project to pass to the WorkOrderData
				ProjWorkOrderDoc firstWorkOrder;
				temp_EDPL.ED.ProjWorkOrders.GetFirst(out firstWorkOrder);
				if (firstWorkOrder == null)
				{
					MessageBoxOld.WarningNoParent(RS.REP_UI_NO_WORK_ORDER);
					return;
				}
				var woDoc = new Ixrerio.Data.WorkOrderDoc.WorkOrderProjDoc();
				if (!woDoc.Load(firstWorkOrder.WorkOrder, true))
				{
					MessageBoxOld.WarningNoParent(RS.REP_UI_UNABLE_TO_PRINT_WO);
					return;
				}

				WorkOrderData wod = new WorkOrderData(temp_EDPL, woDoc);
				SetCurrentCulture(false);
				g = new ParseTemplate(new Ixrerio.Rpt.ProjAB.ProjTimeTrackerAB(wod), tempDocExt, CoreState.CultureCode, currentUICulture);
			}

#endif
			else if (type == TemplateTypeEnum.BidComparison)
			{
				var temp_Project_CA = new Ixrerio.Busi.EDPL.EDPL(doc, null);

				//Get all WorkOrders to pass in to the BC accumulator.
				var woDataCollection = new WorkOrderData[temp_Project_CA.ED.ProjWorkOrders.Count];
				var woDataIndex = 0;

				ProjWorkOrderDoc temp_PWO;
				if (temp_Project_CA.ED.ProjWorkOrders.GetFirst(out temp_PWO))
				{
					do
					{
						var woDoc = new Ixrerio.Data.WorkOrderDoc.WorkOrderProjDoc();
						if (woDoc.Load(temp_PWO.WorkOrder, false))
						{
							woDataCollection[woDataIndex++] = new WorkOrderData(temp_Project_CA, woDoc);
						}
					}
					while (temp_Project_CA.ED.ProjWorkOrders.GetNext(ref temp_PWO));
				}

				if (woDataIndex == 0)
				{
					MessageBoxOld.WarningNoParent(RS.REP_UI_UNABLE_TO_PRINT_BC);
					return;
				}
				SetCurrentCulture(false);
				g = new ParseTemplate(new Ixrerio.Rpt.ProjAB.BidComparisonAB(doc, woDataCollection), tempDocExt, CoreState.CultureCode, currentUICulture);

				// The orientation question is asked only if the template allows landscape. Only an
				// explicit Yes switches the orientation.
				if (reportDoc.IncludeLandscape() && (MessageBoxOld.YesNoCancelQuestion(this, RS.REP_UI_LANDSCAPE_VIEW)) == DialogResult.Yes)
				{
					g.Orientation = PaperOrientation.Landscape;
				}
			}

			else if (type == TemplateTypeEnum.BuildCostAvg || type == TemplateTypeEnum.CheckbookProject || type == TemplateTypeEnum.LaborAvgRpt ||
					 type == TemplateTypeEnum.LumpSumAvgRpt || type == TemplateTypeEnum.MarketCostAvg || type == TemplateTypeEnum.TradeCostAvg)
			{
				SetCurrentCulture(false);
				g = new ParseTemplate(doc, tempDocExt, true, currentUICulture);
			}

			else if (type == TemplateTypeEnum.ProjectComparison)
			{
				SetCurrentCulture(false);
				// The estimate data must share the editor's culture code, or numbers and text
				// would be formatted for a different culture.
				doc.Xm8State.CultureCode = CoreState.CultureCode;
				doc2.Xm8State.CultureCode = CoreState.CultureCode;
				g = new ParseTemplate(
					new Ixrerio.Rpt.ProjAB.ProjComparisonAB(doc, doc2),
					tempDocExt,
					CoreState.CultureCode,
					currentUICulture);
			}
			else
			{
				SetCurrentCulture(false);
				doc.Xm8State.CultureCode = CoreState.CultureCode;
				g = new ParseTemplate(doc, tempDocExt, true, currentUICulture);
			}

			g.Run(true, false);

			if (CanModifyPermanentTemplates && g.ErrMessage.Length != 0)
			{
				MessageBoxOld.Info(this, g.ErrMessage);
			}

			DataCleaner d;
			if (tempDocExt.DefinitionDocType == DefinitionTypeEnum.Image)
			{
				d = new DataCleaner(g.ResultImageDocExt, CoreState.CultureCode);
			}
			else if (tempDocExt.DefinitionDocType == DefinitionTypeEnum.Sketch)
			{
				d = new DataCleaner(g.ResultSketchDocExt, CoreState.CultureCode);
			}
			else
			{
				d = new DataCleaner(g.ResultDocExt, CoreState.CultureCode);
			}

			d.Clean();

			Report reportToPrint = d.GetReport();
			if (tempDocExt.DefinitionDocType == DefinitionTypeEnum.Sketch)
			{
				reportToPrint.IsSketch = true;
			}
			// Pricing reports skip the print dialog and the save-as option in the preview.
			bool suppressPrintDialog = tempDocExt.DefinitionDocType == DefinitionTypeEnum.Pricing;
			try
			{
				// Make in-process images to pass to printer and storage
				SketchImageHandler sih1 = null;
				// sih1 is filled through ref and sih2 is returned. They are passed swapped to the
				// preview options below, matching the order RenderReports takes them in.
				SketchImageHandler sih2 = g.GetSketchImageHandler(out sih1);
				string savedDocEquivalent = string.Empty;
				// Collect data that can be printed to file
				var printStatus = Core.Rpt.Print.Print.RenderReports(
					doc.Xm8State,
					reportToPrint,
					PrintFormat.PDF,
					Xm8State.Translator.Culture,
					suppressPrintDialog,
					null,
					null,
					null,
					sih2,
					sih1,
					null,
					null,
					null,
					out savedDocEquivalent);

				// The preview opens only if rendering succeeded and produced a file.
				if (savedDocEquivalent.Length > 0 && printStatus == PrintStatus.Ok)
				{
					var options = new PrintLibOptions(currentUICulture);
					options.WindowOwner = this;
					options.Xm8State = Xm8State;
					options.SaveAsOption = !suppressPrintDialog;
					options.PreviewHandler = new PrintViewerHandler(Ixrerio.UI.PrintLib.PrintLibUI.PrintPreview);
					options.PrinterHandler = new PrintToPrinterHandler(Ixrerio.UI.PrintLib.PrintLibUI.PrintToPrinter);
					options.ReportDesc = Report.GetDisplayString(reportToPrint.ReportDesc, currentUICulture);
					options.PrintFile = savedDocEquivalent;
					options.SketchImageHandler1 = sih2;
					options.SketchImageHandler2 = sih1;
					Ixrerio.UI.PrintLib.PrintLibUI.PrintPreview(options);
				}
				Core.Data.ApplicationData.Collect = true;
			}
			finally
			{
				// Runs even if rendering throws, so the editor always returns to U.S. English
				// after a preview. The other SetCurrentCulture(false) calls in this method happen
				// before the try block, so an early return after them leaves the culture switched.
				SetCurrentCulture(true);
			}
		}

		private void SetCurrentCulture(bool toEnglish)
		{
			var uiCultureName = Xm8State.Translator.Culture;

			// Any culture other than the requested UI one falls back to "en-US". This covers an
			// empty or null translator culture, and every call with toEnglish set. Example: if the
			// translator culture is "fr-CA", then SetCurrentCulture(false) gives "fr-CA" and
			// SetCurrentCulture(true) gives "en-US".
			var desired = !toEnglish && !string.IsNullOrEmpty(uiCultureName) ? uiCultureName : "en-US";
			Cultures.Current = desired;
		}

		private void ClearCtrlObject()
		{
			_editor.CreatingLogicalSection = false;
			_editor.CreateCtrlObject(null);
		}

		private void FormatForText(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			_editor.FormatForText();
		}

		private DialogResult SaveOpenedTemplateIfNeeded()
		{
			// No is returned when nothing needed saving, and also when the user chose not to save.
			// Only Cancel should stop the caller.
			DialogResult result = DialogResult.No;
			if (FrmReportEditor.ReportName.Length != 0 && !ReportSaved)
			{
				DialogResult answer = MessageBoxOld.YesNoCancelQuestion(this, RS.REP_UI_CHANGES_NOT_SAVED, MessageBoxDefaultButton.Button1);
				if (answer == DialogResult.Yes)
				{
					result = DialogResult.Yes;
					FileSave_Clicked();
					// If FileSave_Clicked returned early without saving, the caller is stopped.
					if (!ReportSaved)
					{
						result = DialogResult.Cancel;
					}
				}
				else if (answer == DialogResult.Cancel)
				{
					result = DialogResult.Cancel;
				}
				else
				{
					ReportSaved = true;
				}
			}
			return result;
		}

		private void ResetTemplate(bool addTopSection, bool saveIfNeeded)
		{
			if (saveIfNeeded)
			{
				SaveOpenedTemplateIfNeeded();
			}
			// The template is unlocked before the fields are cleared, because the name is still
			// needed for that.
			ReportTemplateTable.Unlock(FrmReportEditor.ReportName);
			_templateBody = new Section();
			_templateFooter = new Section();
			_templateHeader = new Section();
			_templateConfig = new Section();
			_templateConfig.Name = "CONFIG";
			_editor.ClearReport();
			_editor.ResetSetting();
			_editor.SetReadOnly(false);
			_property.ReadOnly = false;
			// A top section is added only when a definition type is selected. It goes into
			// whichever window is currently open.
			if (addTopSection && _palette.DefinitionDocExt.DefinitionDocType != DefinitionTypeEnum.None)
			{
				_editor.AddTopSection(_openWindow, _palette.DefinitionDocExt.DefinitionDocType);
			}
			_editor.Refresh();
			Text = RS.REPORTING_UI_TITLE_BAR_TXT("");
		}

		private void FileNew_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			DialogResult result = SaveOpenedTemplateIfNeeded();
			if (result == DialogResult.Cancel)
			{
				return;
			}
			// Clears the selection and the property grid before resetting. The sender is not
			// XWGrid, so no grid-only steps run.
			SelectedObjects(this, new ReportObjectSelectedEventArgs(new List<TokenBase>(0)));
			ReportSaved = true;
			if (_palette.DefinitionDocExt.DefinitionDocType == DefinitionTypeEnum.None)
			{
				MessageBoxOld.Info(this, RS.REP_UI_DEF_NOT_NONE);
				return;
			}
			if (FrmReportEditor.ReportName.Length != 0)
			{
				ReportTemplateTable.Unlock(FrmReportEditor.ReportName);
			}
			_openWindow = OpenWindow.Body;
			ResetTemplate(true, true);

			FrmSettings settings = new FrmSettings();
			settings.Initialize(_palette.DefinitionDocExt.DefinitionDocType, true, Xm8State);
			settings.Owner = this;
			result = settings.ShowDialog(this);
			if (result == DialogResult.Cancel)
			{
				return;
			}
			ReportSaved = false;
			if (FrmReportEditor.ReportName.Length != 0)
			{
				Text = RS.REPORTING_UI_TITLE_BAR_TXT(" - " + FrmReportEditor.ReportName + "*");
				// A read-only suffix is shown if settings produced a permanent template that the
				// user cannot modify.
				if (FrmReportEditor.Permanent && !CanModifyPermanentTemplates)
				{
					Text = Text + " - " + RS.REP_UI_READ_ONLY;
				}
			}
			if (settings.WaterMark != null)
			{
				AddWatermark(settings.WaterMark);
			}
			ResetEnableDisable();
			_editor.Show();
			_editor.Zoom();
			SetFocusToEditor();
		}

		private void FileOpen_Clicked()
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			Section insertSec = new Section();
			SelectTemplate(true, ref insertSec, false);
			_currentReportName = FrmReportEditor.ReportName;
			ResetEnableDisable();
			SetFocusToEditor();
		}

		private bool SelectTemplate(bool isOpen, ref Section insertSec, bool allowEstWithVal)
		{
			if (_palette.Profile.Length == 0)
			{
				MessageBoxOld.InfoNoParent(RS.REP_UI_SELECT_A_PROFILE);
				return false;
			}
			if (ReportTemplateTable == null)
			{
				MessageBoxOld.InfoNoParent(RS.REP_UI_TEMPLATE_TABLE_FAIL);
				return false;
			}
			string title = RS.REP_UI_TEMPLATE_REP_LIST;
			if (!isOpen)
			{
				title = RS.REP_UI_SUB_DOC_REP_LIST;
			}
			else if (SaveOpenedTemplateIfNeeded() == DialogResult.Cancel)
			{
				return false;
			}
			if (_palette.DefinitionDocExt.DefinitionDocType == DefinitionTypeEnum.None)
			{
				MessageBoxOld.Info(this, RS.REP_UI_SELECT_TYPE_FIRST);
				return false;
			}
			using (RptTmpList list = new RptTmpList())
			{
				list.Initialize(
					_palette.DefinitionDocExt.DefinitionDocType,
					_palette.Profile,
					title,
					isOpen,
					_palette.DefinitionDocExt,
					SmartListModel.SLFlags.SingleSelect | SmartListModel.SLFlags.HideToolbar,
					allowEstWithVal,
					Xm8State,
					_xfrDelegates,
					_lastRptTmpListType);
				// The previous name is recorded before the dialog, so the template that was open
				// is the one unlocked.
				string previousName = FrmReportEditor.ReportName;
				if (list.ShowDialog(this) == DialogResult.OK)
				{
					if (isOpen)
					{
						if (previousName.Length != 0)
						{
							ReportTemplateTable.Unlock(previousName);
						}
						_openWindow = OpenWindow.Body;
						ResetTemplate(false, true);
					}
					ReportDocExt docExt = list.SelectedDocExt;
					string docName;
					docExt.Doc.GetName(out docName);
					// The list's name for the template overrides the name stored in its document.
					if (docName != list.SelectedName)
					{
						docExt.Doc.SetName(list.SelectedName);
					}
					LoadTemplate(docExt, isOpen, list.SelectedPermanent, list.SelectedDetail, list.SelectedType, ref insertSec);
					SelectedObjects(this, new ReportObjectSelectedEventArgs());
					_lastRptTmpListType = list.SelectedType;
					return true;
				}
			}
			return false;
		}

		private void LoadTemplate(ReportDocExt rptDocExt, bool isOpen, bool isPerm, MultiLangString detail, TemplateTypeEnum type, ref Section insertSec)
		{
			ReportDoc doc = rptDocExt.Doc;
			Core.Sys.ScaledXML.Element head = doc.HeadElement;
			ReportSaved = true;

			// Inserting a sub document only rewrites the selected document's head. No editor
			// state, margins or template sections are touched.
			if (!isOpen)
			{
				// Inserting a sub document: find the section of the open editor
				string groupName = DEF_BODY;
				// SectionHeader has no case here, so the body group is used while editing a
				// section header.
				switch (_openWindow)
				{
					case OpenWindow.Body:
						groupName = DEF_BODY;
						break;
					case OpenWindow.Header:
						groupName = DEF_HEADER;
						break;
					case OpenWindow.Footer:
						groupName = DEF_FOOTER;
						break;
				}
				_currentReportName = head.GetStringAttribute(ATTR_NAME);
				string desc = head.GetStringAttribute(ATTR_DESC);
				if (desc.Length == 0)
				{
					head.WriteAttribute(ATTR_DESC, _currentReportName);
				}
				for (Core.Sys.ScaledXML.Element child = head.FirstChild; child != null; child = child.NextSib)
				{
					string childName;
					if (child.Tag == ELE_SECTION && child.GetStringAttribute(ATTR_NAME, out childName) && childName == groupName)
					{
						// The inserted section is renamed to the sub document's name and given its
						// description. These writes go to the document being inserted, not to the
						// open template.
						child.WriteAttribute(ATTR_NAME, _currentReportName);
						child.WriteAttribute(ATTR_DESC, desc);
						insertSec.NodePath = ReportDocExt.GetNodePath(child);
						// insertSec is replaced with a fresh section built from the node path.
						// Callers receive a different object than the one they passed in by ref.
						insertSec = rptDocExt.GetSectionFromNodePath(insertSec.NodePath, "", false);
						return;
					}
				}
				// No matching group section means insertSec stays unchanged. SelectTemplate still
				// returns true, so subDocButton_Click then places that empty section.
				return;
			}

			Report defaults = new Report();
			float right, left, top, bottom;
			// If the document stores no margins, all four margins fall back to the defaults of a
			// new Report.
			if (!doc.GetMargins(out right, out left, out top, out bottom))
			{
				right = defaults.RightMargin;
				left = defaults.LeftMargin;
				top = defaults.TopMargin;
				bottom = defaults.BottomMargin;
			}
			FrmReportEditor.LeftMargin = left;
			FrmReportEditor.RightMargin = right;
			FrmReportEditor.TopMargin = top;
			FrmReportEditor.BottomMargin = bottom;
			FrmReportEditor.Orientation = rptDocExt.GetOrientation();
			// The orientation is mirrored into OrientationData. PreviewProject saves and restores
			// this shared value around printing.
			OrientationData.orientationType = FrmReportEditor.Orientation;
			_editor.Refresh();
			FrmReportEditor.IncludeSkt = doc.IncludbrimeRel();
			FrmReportEditor.IncludeImgs = doc.IncludeImages();
			FrmReportEditor.IncludeLandscape = doc.IncludeLandscape();
			FrmReportEditor.IncludePriceListFiltering = doc.IncludePriceListFilter;
			FrmReportEditor.IncludeSplitRR = doc.IncludeSplitRR;
			FrmReportEditor.UIShowActivityFilter = doc.UIShowActivityFilter;
			FrmReportEditor.UICategoryNoShow = doc.UICategoryNoShow;
			FrmReportEditor.UICoverageNoShow = doc.UICoverageNoShow;
			FrmReportEditor.UIAdditionOptNoShow = doc.UIAdditionOptNoShow;
			FrmReportEditor.ExcludeFromParentSelectionList = doc.ExcludeFromParentSelectionList;
			FrmReportEditor.Version = doc.GetVersion();

			Section template = new Section();
			template.NodePath = ReportDocExt.GetNodePath(head);
			string name;
			doc.GetName(out name);
			template.Name = name;
			rptDocExt.GetSectionDeepCopy(template, "", false, false);
			FixEvalTokens(template);
			// This must run after FixEvalTokens and before the children are split into body,
			// header, footer and config. The split keeps references to these same child sections,
			// so any copied descriptions and print-only-ifs show up in the editor.
			bool languageDefaultsAdded = SupplyLanguageDefaults(ref template);

			for (int i = 0; i < template.Children.Count; i++)
			{
				Section child = template.Children[i] as Section;
				if (child == null)
				{
					continue;
				}
				// A child with any other name is ignored. If there are two children with the same
				// name, the later one wins for header, footer and config. For the body, each match
				// is read into the editor.
				switch (child.Name)
				{
					case DEF_BODY:
						_templateBody = child;
						_templateBody.SetDescription(CoreState.CultureCode, "ReportBody");
						_editor.ReadReport(_templateBody);
						_openWindow = OpenWindow.Body;
						break;
					case DEF_HEADER:
						_templateHeader = child;
						break;
					case DEF_FOOTER:
						_templateFooter = child;
						break;
					case "CONFIG":
						_templateConfig = child;
						break;
				}
			}

			MultiLangString desc2;
			doc.GetNameAndDesc(out name, out desc2);
			FrmReportEditor.ReportName = name;
			FrmReportEditor.ReportDesc = desc2;
			FrmReportEditor.ReportType = type;
			FrmReportEditor.DetailInfo = detail;
			FrmReportEditor.Permanent = isPerm;
			// Read-only is applied only for users who cannot modify permanent templates. Other
			// users can edit permanent templates freely.
			if (!CanModifyPermanentTemplates)
			{
				_editor.SetReadOnly(isPerm);
				_property.ReadOnly = isPerm;
			}
			ResetEnableDisable();
			Text = RS.REPORTING_UI_TITLE_BAR_TXT(" - " + FrmReportEditor.ReportName);
			if (FrmReportEditor.Permanent && !CanModifyPermanentTemplates)
			{
				Text = Text + " - * " + RS.REP_UI_READ_ONLY;
				MessageBoxOld.Warning(this, RS.REP_UI_TEMPLATE_PERMANENT(FrmReportEditor.ReportName));
			}
			// If language defaults were copied in during the load, the template counts as changed
			// and will prompt to save. Every other exit from a full load leaves it marked saved.
			ReportSaved = !languageDefaultsAdded;
		}

		private void ResetEnableDisable()
		{
			bool hasReport = FrmReportEditor.ReportName.Length != 0;
			zoomOutButton.Enabled = hasReport;
			zoomInButton.Enabled = hasReport;
			saveToolStripMenuItem.Enabled = hasReport;
			saveTemplateAsToolStripMenuItem.Enabled = hasReport;
			closeTemplateToolStripMenuItem.Enabled = hasReport;

			// Editing is allowed when the template is not permanent, or when a user who can modify
			// permanent templates has a report open.
			bool canEdit = (CanModifyPermanentTemplates && hasReport) || !FrmReportEditor.Permanent;
			saveStripButton.Enabled = canEdit;
			leftAligntoollStripButton.Enabled = canEdit;
			rightAlignButton.Enabled = canEdit;
			topAlignButton.Enabled = canEdit;
			centerHorizontalButton.Enabled = canEdit;
			centerVerticalButton.Enabled = canEdit;
			sameWidthButton.Enabled = canEdit;
			sameHeightButton.Enabled = canEdit;
			snapToGridButton.Enabled = canEdit;
			gridStyleButton.Enabled = canEdit;
			gridSizeButton.Enabled = canEdit;
			numericButton.Enabled = canEdit;
			logicalSectionButton.Enabled = canEdit;
			subDocButton.Enabled = canEdit;
			labelButton.Enabled = canEdit;
			lineButton.Enabled = canEdit;
			checkBoxButton.Enabled = canEdit;
			graphicButton.Enabled = canEdit;
			centerTokenButton.Enabled = canEdit;
			// This overrides the hasReport setting above. A user with no report open and a
			// non-permanent state can still choose Save.
			saveToolStripMenuItem.Enabled = canEdit;
			deleteToolStripMenuItem.Enabled = canEdit;
			undoToolStripMenuItem.Enabled = canEdit;
			clearReportToolStripMenuItem.Enabled = canEdit;
			snapAllObjectsToToolStripMenuItem.Enabled = canEdit;
			footerEditorToolStripMenuItem.Enabled = canEdit;
			headerEditorToolStripMenuItem.Enabled = canEdit;
			mainEditorToolStripMenuItem.Enabled = canEdit;
			footerEditButton.Enabled = canEdit;
			bodyEditButton.Enabled = canEdit;
			headerEditButton.Enabled = canEdit;
			// All multi-select buttons are turned off again after canEdit, because nothing is
			// selected now.
			ResetToolBarButtons(new List<TokenBase>());
		}

		private static void ResetEvalToken(Token token)
		{
			// A token counts as an eval token if its name starts with "Tok" or if it is already
			// flagged. Its geometry is zeroed, so it takes no space on the layout.
			if (token.Name.StartsWith("Tok") || token.IsEvalToken)
			{
				token.IsEvalToken = true;
				token.Top = 0f;
				token.Left = 0f;
				token.Width = 0f;
				token.Height = 0f;
			}
		}

		/// <summary>
		/// Walks the whole section tree, but only one level of token children. Any child that is
		/// not a Token is cast to Section, so that cast throws for any other TokenBase.
		/// </summary>
		private static void FixEvalTokens(Section s)
		{
			foreach (TokenBase child in s.Children)
			{
				Token token = child as Token;
				if (token == null)
				{
					FixEvalTokens((Section)child);
					continue;
				}
				ResetEvalToken(token);
				foreach (Token subToken in token.Children)
				{
					ResetEvalToken(subToken);
				}
			}
		}

		private bool SupplyLanguageDefaults(ref Section s)
		{
			// Only users who can modify permanent templates get defaults, and only when the
			// current culture is not U.S. English. Otherwise nothing is changed and the method
			// returns false.
			if (!CanModifyPermanentTemplates || SysLang.IsEnglishUS(CoreState.CultureCode))
			{
				return false;
			}
			bool changed = false;
			string culture = CoreState.CultureCode;
			foreach (TokenBase child in s.Children)
			{
				Token token = child as Token;
				if (token != null)
				{
					// The value stored under "" is copied into the current culture only when a
					// non-empty value exists and that culture has none. Existing translations are
					// never overwritten.
					if (token.PrintOnlyIf.Length > 0 && token.GetPrintOnlyIf(culture).Length == 0)
					{
						token.SetPrintOnlyIf(token.GetPrintOnlyIf(""), culture);
						changed = true;
					}
					continue;
				}
				Section section = child as Section;
				if (section != null)
				{
					if (section.Description.ToString().Length > 0 && section.GetDescription(culture).Length == 0)
					{
						section.SetDescription(culture, section.GetDescription(""));
						changed = true;
					}
					if (section.PrintOnlyIf.ToString().Length > 0 && section.PrintOnlyIf.GetString(culture).Length == 0)
					{
						section.PrintOnlyIf.SetString(culture, section.PrintOnlyIf.GetString(""));
						changed = true;
					}
					// Recurses into nested sections. Tokens are not descended into, so
					// print-only-ifs on sub-tokens get no defaults.
					if (SupplyLanguageDefaults(ref section))
					{
						changed = true;
					}
				}
			}
			return changed;
		}

		private void FileSave_Clicked()
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			if (_palette.Profile.Length == 0)
			{
				MessageBoxOld.Warning(this, RS.REP_UI_SELECT_A_PROFILE);
				return;
			}
			if (ReportTemplateTable == null)
			{
				MessageBoxOld.Warning(this, RS.REP_UI_TEMPLATE_SAVE_FAILED);
				return;
			}
			// A save that would change a permanent template needs confirmation from users allowed
			// to modify it and is refused for everyone else. If nothing changed, it is not asked.
			if (CoreState.CoreTables.ReportTemplateDoc.IsPermanent(FrmReportEditor.ReportName) && !ReportSaved)
			{
				if (CanModifyPermanentTemplates)
				{
					if (MessageBoxOld.YesNoQuestion(this, RS.REP_UI_SAVE_CHANGES_TO_PERM) == DialogResult.No)
					{
						return;
					}
				}
				else
				{
					MessageBoxOld.Warning(this, RS.REP_UI_CANNOT_SAVE_CHANGES_TO_PERM, RS.REP_UI_PERM_REP_TITLE);
					return;
				}
			}

			Section body, header, footer;
			GetReportSections(out body, out header, out footer);

			// Headers and footers may not be taller than this (inches)
			const int maxSectionHeight = 5;
			if (header != null)
			{
				Section firstHeader = header.GetSection("FIRST_PAGE_HEADER");
				if (firstHeader != null && firstHeader.Height > maxSectionHeight)
				{
					MessageBoxOld.SeriousErrorNoParent(RS.REP_UI_CANNOT_SAVE_FIRST_HEADER_TOO_BIG(maxSectionHeight.ToString()));
					return;
				}
				Section reportHeader = header.GetSection("REPORT_HEADER");
				if (reportHeader != null && reportHeader.Height > maxSectionHeight)
				{
					MessageBoxOld.SeriousErrorNoParent(RS.REP_UI_CANNOT_SAVE_REPORT_HEADER_TOO_BIG(maxSectionHeight.ToString()));
					return;
				}
			}
			if (footer != null)
			{
				Section firstFooter = footer.GetSection("FIRST_PAGE_FOOTER");
				if (firstFooter != null && firstFooter.Height > maxSectionHeight)
				{
					MessageBoxOld.SeriousErrorNoParent(RS.REP_UI_CANNOT_SAVE_FIRST_FOOTER_TOO_BIG(maxSectionHeight.ToString()));
					return;
				}
				Section reportFooter = footer.GetSection("REPORT_FOOTER");
				if (reportFooter != null && reportFooter.Height > maxSectionHeight)
				{
					MessageBoxOld.SeriousErrorNoParent(RS.REP_UI_CANNOT_SAVE_REPORT_FOOTER_TOO_BIG(maxSectionHeight.ToString()));
					return;
				}
			}

			// The body section is always saved as "BODY", whatever the editor named it, because
			// LoadTemplate finds it by that name.
			body.Name = DEF_BODY;
			body.SetDescription(CoreState.CultureCode, "ReportBody");
			Report report = new Report();
			BuildReport(report, body, header, footer);
			// CONFIG is always added, so this count is never zero.
			if (report.Children.Count == 0)
			{
				MessageBoxOld.Warning(this, RS.REP_UI_EMPTY);
				return;
			}
			// For users who can modify permanent templates, this reports errors before saving. The
			// save still goes ahead whatever errors are found.
			CheckReport(report);

			FrmSettings settings = null;
			// A template with no name has never been saved. The settings dialog collects its name,
			// and cancelling it aborts the save.
			if (FrmReportEditor.ReportName.Length == 0)
			{
				settings = new FrmSettings();
				settings.Initialize(_palette.DefinitionDocExt.DefinitionDocType, true, Xm8State);
				settings.Owner = this;
			}
			if (settings != null && settings.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			ResetEnableDisable();
			if (settings != null && settings.WaterMark != null)
			{
				AddWatermark(settings.WaterMark);
			}

			ReportTemplateRec rec = new ReportTemplateRec();
			// New records start with CompanyTypeExcludes set. An existing record with the same
			// name replaces this default, which keeps its stored profile and company type links.
			rec.CompanyTypeExcludes = true;
			ReportTemplateRec existing;
			if (ReportTemplateTable.Get(FrmReportEditor.ReportName, out existing))
			{
				rec = existing;
			}
			rec.IncludeProfile(_palette.Profile);
			rec.Name = FrmReportEditor.ReportName;
			rec.DocRec.Desc = FrmReportEditor.ReportDesc.ToString();
			rec.DocRec.Type = FrmReportEditor.ReportType;
			rec.DocRec.Permanent = FrmReportEditor.Permanent;

			SetReportOptions(report);
			// Children are sorted by vertical position before serialising, so stored order follows
			// layout order.
			Section.SortObjectsByY(report.Children, true);
			ReportDocExt docExt = new ReportDocExt();
			docExt.CreateTemplateDoc(FrmReportEditor.ReportName, FrmReportEditor.ReportDesc.ToString(), FrmReportEditor.IncludeSkt, FrmReportEditor.IncludeImgs, FrmReportEditor.IncludeLandscape, report.RightMargin, report.LeftMargin, report.TopMargin, report.BottomMargin, report.Orientation, LetterHeadEnum.Plain, report.Version, report.LastModified);
			// A copy is serialised, so the document does not share objects with the sections the
			// editor still holds.
			docExt.LoadTemplateDoc((Section)report.CopyReport());
			docExt.Doc.IncludePriceListFilter = FrmReportEditor.IncludePriceListFiltering;
			docExt.Doc.IncludeSplitRR = FrmReportEditor.IncludeSplitRR;
			docExt.Doc.UIShowActivityFilter = FrmReportEditor.UIShowActivityFilter;
			docExt.Doc.UICategoryNoShow = FrmReportEditor.UICategoryNoShow;
			docExt.Doc.UICoverageNoShow = FrmReportEditor.UICoverageNoShow;
			docExt.Doc.UIAdditionOptNoShow = FrmReportEditor.UIAdditionOptNoShow;
			docExt.Doc.ExcludeFromParentSelectionList = FrmReportEditor.ExcludeFromParentSelectionList;
			docExt.Doc.SetNotes(FrmReportEditor.DetailInfo);
			rec.DocRec.Doc = docExt.Doc;

			string whyNot = "";
			if (!ReportTemplateTable.UpdateOrAdd(rec, ref whyNot))
			{
				MessageBoxOld.Warning(this, whyNot);
				return;
			}
			ReportTemplateTable.NeedsRefresh = true;
			ReportSaved = true;
			Text = RS.REPORTING_UI_TITLE_BAR_TXT(" - " + FrmReportEditor.ReportName);
			_currentReportName = FrmReportEditor.ReportName;
			// The template is unlocked and then locked again for editing under its current name,
			// so a template saved for the first time also gets an edit lock.
			ReportTemplateTable.Unlock(_currentReportName);
			string[] lockInfo;
			ReportTemplateTable.Lock(FrmReportEditor.ReportName, LockTypeEnum.Modify, null, out lockInfo);
		}

		private void SetSectionsFromEditor()
		{
			switch (_openWindow)
			{
				case OpenWindow.Body:
					// Each editor window owns exactly one template field. Switching windows
					// without calling this first would lose unsaved edits in the window being
					// left.
					_templateBody = _editor.GetReport();
					break;
				case OpenWindow.Footer:
					_templateFooter = _editor.GetReport();
					break;
				case OpenWindow.Header:
					_templateHeader = _editor.GetReport();
					break;
				case OpenWindow.SectionHeader:
					UpdateSectionHeader();
					break;
			}
		}

		private void GetReportSections(out Section body, out Section header, out Section footer)
		{
			// Pulls the live editor content first. Without it, the section currently open in the
			// editor would be saved in its state from when it was last switched away from.
			SetSectionsFromEditor();
			body = _templateBody;
			body.RepositionChildren(false);
			header = _templateHeader;
			header.RepositionChildren(false);
			footer = _templateFooter;
			footer.RepositionChildren(false);
		}

		private void BuildReport(Section r, Section body, Section header, Section footer)
		{
			// CONFIG is always added first, even when empty, so a report always has at least one
			// child. A body, header or footer with an empty name is left out.
			_templateConfig.Name = "CONFIG";
			_templateConfig.SetDescription(CoreState.CultureCode, "CONFIG");
			r.Add(_templateConfig);
			if (body != null && body.Name.Length != 0)
			{
				r.Add(body);
			}
			if (header != null && header.Name.Length != 0)
			{
				r.Add(header);
			}
			if (footer != null && footer.Name.Length != 0)
			{
				r.Add(footer);
			}
			// Runs after all sections are added, so name clashes between config, body, header and
			// footer are resolved in one place.
			r.RenameDuplicateSections();
		}

		/// <summary>
		/// Builds a document from the editor state without saving it to the table and without the
		/// size and error checks. It is used to reload the open template after a language switch.
		/// </summary>
		private ReportDocExt FlushEditorInfoToDocExt()
		{
			Section body, header, footer;
			GetReportSections(out body, out header, out footer);
			body.Name = DEF_BODY;
			body.SetDescription(CoreState.CultureCode, "ReportBody");
			Report report = new Report();
			BuildReport(report, body, header, footer);

			FrmSettings settings = null;
			if (FrmReportEditor.ReportName.Length == 0)
			{
				settings = new FrmSettings();
				// This settings form is created but never shown. Only a watermark it already holds
				// is applied.
				settings.Initialize(_palette.DefinitionDocExt.DefinitionDocType, true, Xm8State);
				settings.Owner = this;
			}
			ResetEnableDisable();
			if (settings != null && settings.WaterMark != null)
			{
				AddWatermark(settings.WaterMark);
			}

			SetReportOptions(report);
			Section.SortObjectsByY(report.Children, true);
			ReportDocExt docExt = new ReportDocExt();
			docExt.CreateTemplateDoc(FrmReportEditor.ReportName, FrmReportEditor.ReportDesc.ToString(), FrmReportEditor.IncludeSkt, FrmReportEditor.IncludeImgs, FrmReportEditor.IncludeLandscape, report.RightMargin, report.LeftMargin, report.TopMargin, report.BottomMargin, report.Orientation, LetterHeadEnum.Plain, report.Version, report.LastModified);
			docExt.Doc.IncludePriceListFilter = FrmReportEditor.IncludePriceListFiltering;
			docExt.Doc.IncludeSplitRR = FrmReportEditor.IncludeSplitRR;
			docExt.Doc.UIAdditionOptNoShow = FrmReportEditor.UIAdditionOptNoShow;
			docExt.Doc.UIShowActivityFilter = FrmReportEditor.UIShowActivityFilter;
			docExt.Doc.UICategoryNoShow = FrmReportEditor.UICategoryNoShow;
			docExt.Doc.UICoverageNoShow = FrmReportEditor.UICoverageNoShow;
			docExt.Doc.ExcludeFromParentSelectionList = FrmReportEditor.ExcludeFromParentSelectionList;
			docExt.LoadTemplateDoc((Section)report.CopyReport());
			return docExt;
		}

		private static void SetReportOptions(Report r)
		{
			r.LeftMargin = FrmReportEditor.LeftMargin;
			r.RightMargin = FrmReportEditor.RightMargin;
			r.TopMargin = FrmReportEditor.TopMargin;
			r.BottomMargin = FrmReportEditor.BottomMargin;
			r.Orientation = FrmReportEditor.Orientation;
			r.IncludeSkt = FrmReportEditor.IncludeSkt;
			r.IncludeImgs = FrmReportEditor.IncludeImgs;
			r.IncludeLandscape = FrmReportEditor.IncludeLandscape;
			r.IncludePriceListFilter = FrmReportEditor.IncludePriceListFiltering;
			r.IncludeSplitRR = FrmReportEditor.IncludeSplitRR;
			r.UIAdditionOptNoShow = FrmReportEditor.UIAdditionOptNoShow;
			r.UIShowActivityFilter = FrmReportEditor.UIShowActivityFilter;
			r.UICategoryNoShow = FrmReportEditor.UICategoryNoShow;
			r.UICoverageNoShow = FrmReportEditor.UICoverageNoShow;
			((Section)r).ExcludeFromParentSelectionList = FrmReportEditor.ExcludeFromParentSelectionList;
			r.Version = FrmReportEditor.Version;
		}

		private void FileSaveAs_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			if (_palette.Profile.Length == 0)
			{
				MessageBoxOld.Warning(this, RS.REP_UI_SELECT_A_PROFILE);
				return;
			}
			SetSectionsFromEditor();
			Section body = _templateBody;
			Section header = _templateHeader;
			Section footer = _templateFooter;
			Report report = new Report();
			if (body != null)
			{
				report.Add(body);
			}
			if (header != null)
			{
				report.Add(header);
			}
			if (footer != null)
			{
				report.Add(footer);
			}
			CheckReport(report);
			if (body == null || report.Children.Count == 0)
			{
				MessageBoxOld.Warning(this, RS.REP_UI_EMPTY);
				return;
			}
			if (ReportTemplateTable == null)
			{
				MessageBoxOld.Warning(this, RS.REP_UI_TEMPLATE_SAVE_FAILED);
				return;
			}

			FrmSettings settings = new FrmSettings();
			settings.Initialize(_palette.DefinitionDocExt.DefinitionDocType, true, true, Xm8State);
			settings.Owner = this;
			if (settings.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			ResetEnableDisable();
			if (settings.WaterMark != null)
			{
				AddWatermark(settings.WaterMark);
			}

			ReportTemplateRec rec = new ReportTemplateRec();
			rec.CompanyTypeExcludes = true;
			ReportTemplateRec existing;
			// Profile and company type links are copied only for users who can modify permanent
			// templates, and only after they confirm. Otherwise the copy gets only the current
			// profile.
			if (CanModifyPermanentTemplates && ReportTemplateTable.Get(_currentReportName, out existing))
			{
				// Optionally carry the profile and company type links over to the copy
				if (existing.Profiles.Count > 0 || existing.CompanyTypes.Count > 0)
				{
					if (MessageBoxOld.YesNoQuestion(this, RS.REP_UI_SAVE_PROFILE_LINKS) == DialogResult.Yes)
					{
						rec.Excludes = existing.Excludes;
						rec.Profiles = existing.Profiles;
						rec.CompanyTypeExcludes = existing.CompanyTypeExcludes;
						rec.CompanyTypes = existing.CompanyTypes;
					}
				}
			}
			rec.IncludeProfile(_palette.Profile);
			// The record takes the name from the dialog, while the document and the lock below use
			// FrmReportEditor.ReportName.
			rec.Name = settings.ReportName;
			rec.DocRec.Type = FrmReportEditor.ReportType;
			rec.DocRec.Desc = FrmReportEditor.ReportDesc.ToString();
			// Users who cannot modify permanent templates always save a copy as non-permanent, so
			// they can edit it afterwards.
			if (!CanModifyPermanentTemplates)
			{
				FrmReportEditor.Permanent = false;
			}
			rec.DocRec.Permanent = FrmReportEditor.Permanent;

			report.LeftMargin = FrmReportEditor.LeftMargin;
			report.RightMargin = FrmReportEditor.RightMargin;
			report.TopMargin = FrmReportEditor.TopMargin;
			report.BottomMargin = FrmReportEditor.BottomMargin;
			report.Orientation = FrmReportEditor.Orientation;
			ReportDocExt docExt = new ReportDocExt();
			docExt.CreateTemplateDoc(FrmReportEditor.ReportName, FrmReportEditor.ReportDesc.ToString(), FrmReportEditor.IncludeSkt, FrmReportEditor.IncludeImgs, FrmReportEditor.IncludeLandscape, report.RightMargin, report.LeftMargin, report.TopMargin, report.BottomMargin, report.Orientation, LetterHeadEnum.Plain, report.Version, report.LastModified);
			docExt.Doc.IncludePriceListFilter = FrmReportEditor.IncludePriceListFiltering;
			docExt.Doc.IncludeSplitRR = FrmReportEditor.IncludeSplitRR;
			docExt.Doc.UIAdditionOptNoShow = FrmReportEditor.UIAdditionOptNoShow;
			docExt.Doc.UIShowActivityFilter = FrmReportEditor.UIShowActivityFilter;
			docExt.Doc.UICategoryNoShow = FrmReportEditor.UICategoryNoShow;
			docExt.Doc.UICoverageNoShow = FrmReportEditor.UICoverageNoShow;
			docExt.Doc.ExcludeFromParentSelectionList = FrmReportEditor.ExcludeFromParentSelectionList;
			docExt.LoadTemplateDoc((Section)report.CopyReport());
			docExt.Doc.SetNotes(FrmReportEditor.DetailInfo);
			rec.DocRec.Doc = docExt.Doc;

			string whyNot = "";
			if (!ReportTemplateTable.UpdateOrAdd(rec, ref whyNot))
			{
				MessageBoxOld.Warning(this, whyNot);
				return;
			}
			ReportTemplateTable.NeedsRefresh = true;
			ReportSaved = true;
			Text = RS.REPORTING_UI_TITLE_BAR_TXT(" - " + rec.Name);
			ReportTemplateTable.Unlock(_currentReportName);
			string[] lockInfo;
			ReportTemplateTable.Lock(FrmReportEditor.ReportName, LockTypeEnum.Modify, null, out lockInfo);
			_currentReportName = FrmReportEditor.ReportName;
			Text = RS.REPORTING_UI_TITLE_BAR_TXT(" - " + FrmReportEditor.ReportName);
			// A copy just saved is always editable, even if it came from a read-only permanent
			// template.
			_editor.SetReadOnly(false);
			_property.ReadOnly = false;
		}

		private void FileSaveDefinition_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			_palette.SaveDefinition(ReportDefinitionTbl);
		}

		private void FileSettings_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			if (_palette.Profile.Length == 0)
			{
				MessageBoxOld.InfoNoParent(RS.REP_UI_SELECT_A_PROFILE);
				return;
			}
			if (_palette.SelectedType == DefinitionTypeEnum.None)
			{
				MessageBoxOld.Info(this, RS.REP_UI_SELECT_REP_TYPE);
				return;
			}
			FrmSettings settings = new FrmSettings();
			settings.Initialize(_palette.DefinitionDocExt.DefinitionDocType, false, Xm8State);
			settings.Owner = this;
			// The current watermark, if any, is passed into the dialog. Its result then replaces
			// it, and a null result removes it.
			for (int i = 0; i < _templateConfig.Children.Count; i++)
			{
				if (_templateConfig.Children[i] is Token && _templateConfig.Children[i].Name == "WATERMARK")
				{
					settings.WaterMark = (WatermarkToken)_templateConfig.Children[i];
				}
			}
			settings.ShowDialog(this);
			_editor.Refresh();
			AddWatermark(settings.WaterMark);
			ResetEnableDisable();
			_editor.Zoom();
			string title = RS.REPORTING_UI_TITLE_BAR_TXT(" - " + settings.ReportName);
			if (!ReportSaved)
			{
				title += "*";
			}
			Text = title;
		}

		private void FileExit_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			if (FrmReportEditor.ReportName.Length != 0)
			{
				ReportTemplateTable.Unlock(FrmReportEditor.ReportName);
			}
			Close();
		}

		private void PreviewProject(string reportName, TemplateTypeEnum templateType, out EstData estData)
		{
			using (RptEstList form = new RptEstList())
			{
				form.Initialize(EstimateTbl, _palette.Profile, _palette.SelectedType, Xm8State, false);
				form.ShowDialog();
				estData = form.SelectedDoc;
			}
			if (estData == null)
			{
				return;
			}
			// The supplement report name needs extra data in the estimate before it can print.
			if (reportName == "PT_SUPP_PAYMENT_DETAILS_6F" && !Ixrerio.Busi.ReportUtils.IsPmtTrackerLMSupplementRptAvailable(estData))
			{
				MessageBoxOld.Info(this, RS.CANT_GENERATE_SUPPLEMENT_REPORT(reportName));
				return;
			}
			if (templateType == TemplateTypeEnum.AerialSketch && !estData.DoesAerialSketchAndAerialImagesExist())
			{
				MessageBoxOld.Info(this, RS.SELECT_AERIAL_SKETCH_ESTIMATE);
				return;
			}
			SetCurrentCulture(false);
			// Keep the editor's orientation, printing may change it
			PaperOrientation savedOrientation = OrientationData.orientationType;
			ReportTemplateTable.Profile = _palette.Profile;
			// The Windows Forms PrintForm stays out of 093; its WPF print window, opened from the report designer on this
			// report, does the job.
			var printPresenter = new Ixrerio.MP.Print.Presenter.PrintFormPresenter(new Ixrerio.MP.Print.Model.PrintFormModel(estData, true), 0, reportName);
			var printForm = new Ixrerio.UI.Print.PrintFormView();
			printForm.SetOwner(this);
			printForm.Initialize(printPresenter);
			printForm.ShowDialog();
			OrientationData.orientationType = savedOrientation;
			_editor.Refresh();
			SetCurrentCulture(true);
		}

		private void Definition_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			using (RptDefList list = new RptDefList())
			{
				list.Initialize(Xm8State, _xfrDelegates);
				list.ShowDialog(this);
			}
		}

		private void EditDel_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			using (new WaitIndicator())
			{
				DeleteObjects();
			}
		}

		private void EditUndo_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			using (new WaitIndicator())
			{
				switch (_openWindow)
				{
					case OpenWindow.Body:
						_editor.MyUndoStack = _bodyUndo;
						break;
					case OpenWindow.Footer:
						_editor.MyUndoStack = _footerUndo;
						break;
					case OpenWindow.Header:
						_editor.MyUndoStack = _headerUndo;
						break;
				}
				if (_editor.Visible)
				{
					_editor.Undo();
				}
			}
		}

		private void EditClear_Clicked(object sender, EventArgs e)
		{
			// The clear is confirmed before the property focus check, so the question can appear
			// even when the property grid then blocks the action.
			if (MessageBoxOld.YesNoQuestionNoParent(RS.REP_UI_CLEAR_REPORT, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return;
			}
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			_editor.ClearReport();
			_editor.AddTopSection(_openWindow, _palette.DefinitionDocExt.DefinitionDocType);
			_editor.Refresh();
			// Every template part is discarded, not only the window in view. The config section,
			// including its watermark, is kept.
			_templateBody = new Section();
			_templateFooter = new Section();
			_templateHeader = new Section();
			if (FrmReportEditor.ReportName.Length != 0)
			{
				ReportSaved = false;
			}
		}

		private void EditSnapToGrid_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			_editor.SnapToGrid();
		}

		private void EditToggleGroup_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			showGroupIDToolStripMenuItem.Checked = FrmReportEditor.ToggleShowGroupIDToGrid();
			_editor.Refresh();
		}

		private void EditToggleLanguage_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			foreach (ToolStripMenuItem item in _languageMenuItems)
			{
				item.Checked = false;
			}
			ToolStripMenuItem selected = sender as ToolStripMenuItem;
			if (selected != null)
			{
				string cultureName = selected.Name;
				// Clicking the active language again clears the culture, back to the default, and
				// leaves every item unchecked.
				if (Xm8State.Translator.Culture == cultureName)
				{
					// Selecting the active language switches back to the default
					Xm8State.Translator.SetCulture("");
				}
				else
				{
					Xm8State.Translator.SetCulture(cultureName);
					selected.Checked = true;
				}
			}
			// Reload the open template so it shows the selected language
			if (FrmReportEditor.ReportName.Length > 0)
			{
				ReportDocExt docExt = FlushEditorInfoToDocExt();
				bool isPerm = FrmReportEditor.Permanent;
				MultiLangString detail = FrmReportEditor.DetailInfo;
				TemplateTypeEnum type = FrmReportEditor.ReportType;
				// saveIfNeeded is false because the edits were just flushed into docExt and would
				// otherwise trigger a save prompt.
				ResetTemplate(false, false);
				Section insertSec = new Section();
				LoadTemplate(docExt, true, isPerm, detail, type, ref insertSec);
			}
		}

		private void WinMain_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			OpenBodyEditor();
		}

		private void WinFooter_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			OpenFooterEditor();
		}

		private void WinHeader_Clicked(object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			OpenHeaderEditor();
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Constructor Code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
			this._toolBarImageList = new System.Windows.Forms.ImageList(this.components);
			this._openFileDlg = new System.Windows.Forms.OpenFileDialog();
			this._saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.reportStatusBar = new System.Windows.Forms.StatusBar();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openCtrlOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveTemplateAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.templateInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveDefinitionCtrlDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.definitionListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.snapAllObjectsToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showGroupIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showUngroupedTokenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.matchProfileSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showBrokenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showFirstBrokenSectionPrintOnlyIfsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.formatForTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mainEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.headerEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.footerEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aBIDBrowserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.openButton = new System.Windows.Forms.ToolStripButton();
			this.saveStripButton = new System.Windows.Forms.ToolStripButton();
			this.printPreviewButton = new System.Windows.Forms.ToolStripButton();
			this.EditorLabel = new System.Windows.Forms.ToolStripLabel();
			this.bodyEditButton = new System.Windows.Forms.ToolStripButton();
			this.headerEditButton = new System.Windows.Forms.ToolStripButton();
			this.footerEditButton = new System.Windows.Forms.ToolStripButton();
			this.addLabel = new System.Windows.Forms.ToolStripLabel();
			this.labelButton = new System.Windows.Forms.ToolStripButton();
			this.lineButton = new System.Windows.Forms.ToolStripButton();
			this.checkBoxButton = new System.Windows.Forms.ToolStripButton();
			this.graphicButton = new System.Windows.Forms.ToolStripButton();
			this.numericButton = new System.Windows.Forms.ToolStripButton();
			this.subDocButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.logicalSectionButton = new System.Windows.Forms.ToolStripButton();
			this.alignLabel = new System.Windows.Forms.ToolStripLabel();
			this.leftAligntoollStripButton = new System.Windows.Forms.ToolStripButton();
			this.rightAlignButton = new System.Windows.Forms.ToolStripButton();
			this.topAlignButton = new System.Windows.Forms.ToolStripButton();
			this.bottomAlignButton = new System.Windows.Forms.ToolStripButton();
			this.centerHorizontalButton = new System.Windows.Forms.ToolStripButton();
			this.centerVerticalButton = new System.Windows.Forms.ToolStripButton();
			this.sameWidthButton = new System.Windows.Forms.ToolStripButton();
			this.sameHeightButton = new System.Windows.Forms.ToolStripButton();
			this.centerTokenButton = new System.Windows.Forms.ToolStripButton();
			this.snapToGridButton = new System.Windows.Forms.ToolStripButton();
			this.zoomLabel = new System.Windows.Forms.ToolStripLabel();
			this.zoomOutButton = new System.Windows.Forms.ToolStripButton();
			this.zoomInButton = new System.Windows.Forms.ToolStripButton();
			this.gridLabel = new System.Windows.Forms.ToolStripLabel();
			this.gridStyleButton = new System.Windows.Forms.ToolStripSplitButton();
			this.gridStyleNoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.gridStyleDotMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.gridStyleLineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.gridSizeButton = new System.Windows.Forms.ToolStripSplitButton();
			this.gridSizeMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.gridSizeMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.gridSizeMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.gridSizeMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.gridSizeMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.gridSizeMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.gridSizeMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.gridSizeMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
			this._btnViewStrings = new System.Windows.Forms.ToolStripButton();
			this.closeTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _toolBarImageList
			// 
			this._toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_toolBarImageList.ImageStream")));
			this._toolBarImageList.TransparentColor = System.Drawing.Color.Magenta;
			this._toolBarImageList.Images.SetKeyName(0, "");
			this._toolBarImageList.Images.SetKeyName(1, "");
			this._toolBarImageList.Images.SetKeyName(2, "");
			this._toolBarImageList.Images.SetKeyName(3, "");
			this._toolBarImageList.Images.SetKeyName(4, "");
			this._toolBarImageList.Images.SetKeyName(5, "");
			this._toolBarImageList.Images.SetKeyName(6, "");
			this._toolBarImageList.Images.SetKeyName(7, "");
			this._toolBarImageList.Images.SetKeyName(8, "");
			this._toolBarImageList.Images.SetKeyName(9, "");
			this._toolBarImageList.Images.SetKeyName(10, "");
			this._toolBarImageList.Images.SetKeyName(11, "");
			this._toolBarImageList.Images.SetKeyName(12, "");
			this._toolBarImageList.Images.SetKeyName(13, "");
			this._toolBarImageList.Images.SetKeyName(14, "");
			this._toolBarImageList.Images.SetKeyName(15, "");
			this._toolBarImageList.Images.SetKeyName(16, "");
			this._toolBarImageList.Images.SetKeyName(17, "");
			this._toolBarImageList.Images.SetKeyName(18, "");
			this._toolBarImageList.Images.SetKeyName(19, "");
			this._toolBarImageList.Images.SetKeyName(20, "");
			this._toolBarImageList.Images.SetKeyName(21, "");
			this._toolBarImageList.Images.SetKeyName(22, "");
			this._toolBarImageList.Images.SetKeyName(23, "");
			this._toolBarImageList.Images.SetKeyName(24, "");
			this._toolBarImageList.Images.SetKeyName(25, "");
			this._toolBarImageList.Images.SetKeyName(26, "");
			this._toolBarImageList.Images.SetKeyName(27, "");
			this._toolBarImageList.Images.SetKeyName(28, "");
			this._toolBarImageList.Images.SetKeyName(29, "");
			this._toolBarImageList.Images.SetKeyName(30, "");
			this._toolBarImageList.Images.SetKeyName(31, "");
			this._toolBarImageList.Images.SetKeyName(32, "");
			this._toolBarImageList.Images.SetKeyName(33, "");
			this._toolBarImageList.Images.SetKeyName(34, "");
			this._toolBarImageList.Images.SetKeyName(35, "");
			this._toolBarImageList.Images.SetKeyName(36, "");
			// 
			// _saveFileDlg
			// 
			this._saveFileDlg.FileName = "doc1";
			// 
			// reportStatusBar
			// 
			this.reportStatusBar.Location = new System.Drawing.Point(0, 448);
			this.reportStatusBar.Name = "reportStatusBar";
			this.reportStatusBar.ShowPanels = true;
			this.reportStatusBar.Size = new System.Drawing.Size(1186, 22);
			this.reportStatusBar.SizingGrip = false;
			this.reportStatusBar.TabIndex = 3;
			this.reportStatusBar.DoubleClick += new System.EventHandler(this.reportStatusBar_DoubleClick);
			this.reportStatusBar.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.reportStatusBar_DrawItem);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.windowToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(1186, 24);
			this.menuStrip1.TabIndex = 5;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openCtrlOToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveTemplateAsToolStripMenuItem,
            this.closeTemplateToolStripMenuItem,
            this.toolStripSeparator1,
            this.templateInfoToolStripMenuItem,
            this.toolStripSeparator2,
            this.printToolStripMenuItem,
            this.saveDefinitionCtrlDToolStripMenuItem,
            this.definitionListToolStripMenuItem,
            this.toolStripSeparator3,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// newToolStripMenuItem
			// 
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control)));
			this.newToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.newToolStripMenuItem.Text = "&New";
			this.newToolStripMenuItem.Click += new System.EventHandler(this.FileNew_Clicked);
			// 
			// openCtrlOToolStripMenuItem
			// 
			this.openCtrlOToolStripMenuItem.Name = "openCtrlOToolStripMenuItem";
			this.openCtrlOToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
			this.openCtrlOToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.openCtrlOToolStripMenuItem.Text = "&Open";
			this.openCtrlOToolStripMenuItem.Click += new System.EventHandler(this.open_Click);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.saveToolStripMenuItem.Text = "&Save Template";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.save_Click);
			// 
			// saveTemplateAsToolStripMenuItem
			// 
			this.saveTemplateAsToolStripMenuItem.Name = "saveTemplateAsToolStripMenuItem";
			this.saveTemplateAsToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.saveTemplateAsToolStripMenuItem.Text = "Save Template &As";
			this.saveTemplateAsToolStripMenuItem.Click += new System.EventHandler(this.FileSaveAs_Clicked);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(192, 6);
			// 
			// templateInfoToolStripMenuItem
			// 
			this.templateInfoToolStripMenuItem.Name = "templateInfoToolStripMenuItem";
			this.templateInfoToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.templateInfoToolStripMenuItem.Text = "Template &Info...";
			this.templateInfoToolStripMenuItem.Click += new System.EventHandler(this.FileSettings_Clicked);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(192, 6);
			// 
			// printToolStripMenuItem
			// 
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F7 | System.Windows.Forms.Keys.Shift)));
			this.printToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.printToolStripMenuItem.Text = "&Print...";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.printPreviewButton_Click);
			// 
			// saveDefinitionCtrlDToolStripMenuItem
			// 
			this.saveDefinitionCtrlDToolStripMenuItem.Name = "saveDefinitionCtrlDToolStripMenuItem";
			this.saveDefinitionCtrlDToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
			this.saveDefinitionCtrlDToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.saveDefinitionCtrlDToolStripMenuItem.Text = "Save &Definition";
			this.saveDefinitionCtrlDToolStripMenuItem.Click += new System.EventHandler(this.FileSaveDefinition_Clicked);
			// 
			// definitionListToolStripMenuItem
			// 
			this.definitionListToolStripMenuItem.Name = "definitionListToolStripMenuItem";
			this.definitionListToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.definitionListToolStripMenuItem.Text = "Definition...";
			this.definitionListToolStripMenuItem.Click += new System.EventHandler(this.Definition_Clicked);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(192, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.FileExit_Clicked);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.undoToolStripMenuItem,
            this.clearReportToolStripMenuItem,
            this.toolStripSeparator4,
            this.snapAllObjectsToToolStripMenuItem,
            this.showGroupIDToolStripMenuItem,
            this.showUngroupedTokenToolStripMenuItem,
            this.matchProfileSettingToolStripMenuItem,
            this.showBrokenToolStripMenuItem,
            this.showFirstBrokenSectionPrintOnlyIfsToolStripMenuItem,
            this.formatForTextToolStripMenuItem});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
			this.editToolStripMenuItem.Text = "&Edit";
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.deleteToolStripMenuItem.Text = "&Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.EditDel_Clicked);
			// 
			// undoToolStripMenuItem
			// 
			this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
			this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
			this.undoToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.undoToolStripMenuItem.Text = "&Undo";
			this.undoToolStripMenuItem.Click += new System.EventHandler(this.EditUndo_Clicked);
			// 
			// clearReportToolStripMenuItem
			// 
			this.clearReportToolStripMenuItem.Name = "clearReportToolStripMenuItem";
			this.clearReportToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control)));
			this.clearReportToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.clearReportToolStripMenuItem.Text = "C&lear Report";
			this.clearReportToolStripMenuItem.Click += new System.EventHandler(this.EditClear_Clicked);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(271, 6);
			// 
			// snapAllObjectsToToolStripMenuItem
			// 
			this.snapAllObjectsToToolStripMenuItem.Name = "snapAllObjectsToToolStripMenuItem";
			this.snapAllObjectsToToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.snapAllObjectsToToolStripMenuItem.Text = "Sna&p All Objects to Grid";
			this.snapAllObjectsToToolStripMenuItem.Click += new System.EventHandler(this.EditSnapToGrid_Clicked);
			// 
			// showGroupIDToolStripMenuItem
			// 
			this.showGroupIDToolStripMenuItem.Checked = true;
			this.showGroupIDToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showGroupIDToolStripMenuItem.Name = "showGroupIDToolStripMenuItem";
			this.showGroupIDToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.showGroupIDToolStripMenuItem.Text = "Show Group ID";
			this.showGroupIDToolStripMenuItem.Click += new System.EventHandler(this.EditToggleGroup_Clicked);
			// 
			// showUngroupedTokenToolStripMenuItem
			// 
			this.showUngroupedTokenToolStripMenuItem.Name = "showUngroupedTokenToolStripMenuItem";
			this.showUngroupedTokenToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.showUngroupedTokenToolStripMenuItem.Text = "Show Ungrouped Token";
			this.showUngroupedTokenToolStripMenuItem.Click += new System.EventHandler(this.ShowUngrouped_Clicked);
			// 
			// matchProfileSettingToolStripMenuItem
			// 
			this.matchProfileSettingToolStripMenuItem.Name = "matchProfileSettingToolStripMenuItem";
			this.matchProfileSettingToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.matchProfileSettingToolStripMenuItem.Text = "Match Profile Setting";
			this.matchProfileSettingToolStripMenuItem.Click += new System.EventHandler(this.MatchProfileSetting_Clicked);
			// 
			// showBrokenToolStripMenuItem
			// 
			this.showBrokenToolStripMenuItem.Name = "showBrokenToolStripMenuItem";
			this.showBrokenToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.showBrokenToolStripMenuItem.Text = "Show Broken Token print only ifs";
			this.showBrokenToolStripMenuItem.Click += new System.EventHandler(this.SearchForBrokenTokenPrintIfs_Clicked);
			// 
			// showFirstBrokenSectionPrintOnlyIfsToolStripMenuItem
			// 
			this.showFirstBrokenSectionPrintOnlyIfsToolStripMenuItem.Name = "showFirstBrokenSectionPrintOnlyIfsToolStripMenuItem";
			this.showFirstBrokenSectionPrintOnlyIfsToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.showFirstBrokenSectionPrintOnlyIfsToolStripMenuItem.Text = "Show First Broken Section print only if";
			this.showFirstBrokenSectionPrintOnlyIfsToolStripMenuItem.Click += new System.EventHandler(this.FindFirstBrokenSectionPrintIf_Clicked);
			// 
			// formatForTextToolStripMenuItem
			// 
			this.formatForTextToolStripMenuItem.Name = "formatForTextToolStripMenuItem";
			this.formatForTextToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.formatForTextToolStripMenuItem.Text = "Format for Text";
			this.formatForTextToolStripMenuItem.Click += new System.EventHandler(this.FormatForText);
			// 
			// windowToolStripMenuItem
			// 
			this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainEditorToolStripMenuItem,
            this.headerEditorToolStripMenuItem,
            this.footerEditorToolStripMenuItem,
            this.aBIDBrowserToolStripMenuItem});
			this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
			this.windowToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
			this.windowToolStripMenuItem.Text = "&Window";
			// 
			// mainEditorToolStripMenuItem
			// 
			this.mainEditorToolStripMenuItem.Name = "mainEditorToolStripMenuItem";
			this.mainEditorToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.mainEditorToolStripMenuItem.Text = "Main Editor";
			this.mainEditorToolStripMenuItem.Click += new System.EventHandler(this.WinMain_Clicked);
			// 
			// headerEditorToolStripMenuItem
			// 
			this.headerEditorToolStripMenuItem.Name = "headerEditorToolStripMenuItem";
			this.headerEditorToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.headerEditorToolStripMenuItem.Text = "Header Editor";
			this.headerEditorToolStripMenuItem.Click += new System.EventHandler(this.WinHeader_Clicked);
			// 
			// footerEditorToolStripMenuItem
			// 
			this.footerEditorToolStripMenuItem.Name = "footerEditorToolStripMenuItem";
			this.footerEditorToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.footerEditorToolStripMenuItem.Text = "Footer Editor";
			this.footerEditorToolStripMenuItem.Click += new System.EventHandler(this.WinFooter_Clicked);
			// 
			// aBIDBrowserToolStripMenuItem
			// 
			this.aBIDBrowserToolStripMenuItem.Name = "aBIDBrowserToolStripMenuItem";
			this.aBIDBrowserToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.aBIDBrowserToolStripMenuItem.Text = "ABID Browser";
			this.aBIDBrowserToolStripMenuItem.Click += new System.EventHandler(this.aBIDBrowserToolStripMenuItem_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolStrip1.BackgroundImage")));
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openButton,
            this.saveStripButton,
            this.printPreviewButton,
            this.EditorLabel,
            this.bodyEditButton,
            this.headerEditButton,
            this.footerEditButton,
            this.addLabel,
            this.labelButton,
            this.lineButton,
            this.checkBoxButton,
            this.graphicButton,
            this.numericButton,
            this.subDocButton,
            this.toolStripSeparator5,
            this.logicalSectionButton,
            this.alignLabel,
            this.leftAligntoollStripButton,
            this.rightAlignButton,
            this.topAlignButton,
            this.bottomAlignButton,
            this.centerHorizontalButton,
            this.centerVerticalButton,
            this.sameWidthButton,
            this.sameHeightButton,
            this.centerTokenButton,
            this.snapToGridButton,
            this.zoomLabel,
            this.zoomOutButton,
            this.zoomInButton,
            this.gridLabel,
            this.gridStyleButton,
            this.gridSizeButton,
            this._btnViewStrings});
			this.toolStrip1.Location = new System.Drawing.Point(0, 24);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(1186, 25);
			this.toolStrip1.TabIndex = 6;
			// 
			// openButton
			// 
			this.openButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.openButton.Image = ((System.Drawing.Image)(resources.GetObject("openButton.Image")));
			this.openButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.openButton.Name = "openButton";
			this.openButton.Size = new System.Drawing.Size(23, 22);
			this.openButton.ToolTipText = "Open Report";
			this.openButton.Click += new System.EventHandler(this.open_Click);
			// 
			// saveStripButton
			// 
			this.saveStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveStripButton.Image")));
			this.saveStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveStripButton.Name = "saveStripButton";
			this.saveStripButton.Size = new System.Drawing.Size(23, 22);
			this.saveStripButton.ToolTipText = "Save Report";
			this.saveStripButton.Click += new System.EventHandler(this.save_Click);
			// 
			// printPreviewButton
			// 
			this.printPreviewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.printPreviewButton.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewButton.Image")));
			this.printPreviewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.printPreviewButton.Name = "printPreviewButton";
			this.printPreviewButton.Size = new System.Drawing.Size(23, 22);
			this.printPreviewButton.ToolTipText = "Print Preview";
			this.printPreviewButton.Click += new System.EventHandler(this.printPreviewButton_Click);
			// 
			// EditorLabel
			// 
			this.EditorLabel.Name = "EditorLabel";
			this.EditorLabel.Size = new System.Drawing.Size(41, 22);
			this.EditorLabel.Text = "Editor:";
			this.EditorLabel.ToolTipText = "Edit Tools";
			// 
			// bodyEditButton
			// 
			this.bodyEditButton.Checked = true;
			this.bodyEditButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.bodyEditButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.bodyEditButton.Image = ((System.Drawing.Image)(resources.GetObject("bodyEditButton.Image")));
			this.bodyEditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bodyEditButton.Name = "bodyEditButton";
			this.bodyEditButton.Size = new System.Drawing.Size(23, 22);
			this.bodyEditButton.ToolTipText = "Edit Report Body";
			this.bodyEditButton.Click += new System.EventHandler(this.bodyEditButton_Click);
			// 
			// headerEditButton
			// 
			this.headerEditButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.headerEditButton.Image = ((System.Drawing.Image)(resources.GetObject("headerEditButton.Image")));
			this.headerEditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.headerEditButton.Name = "headerEditButton";
			this.headerEditButton.Size = new System.Drawing.Size(23, 22);
			this.headerEditButton.ToolTipText = "Edit Report Header";
			this.headerEditButton.Click += new System.EventHandler(this.headerEditButton_Click);
			// 
			// footerEditButton
			// 
			this.footerEditButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.footerEditButton.Image = ((System.Drawing.Image)(resources.GetObject("footerEditButton.Image")));
			this.footerEditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.footerEditButton.Name = "footerEditButton";
			this.footerEditButton.Size = new System.Drawing.Size(23, 22);
			this.footerEditButton.ToolTipText = "Edit Report Footer";
			this.footerEditButton.Click += new System.EventHandler(this.footerEditButton_Click);
			// 
			// addLabel
			// 
			this.addLabel.Name = "addLabel";
			this.addLabel.Size = new System.Drawing.Size(32, 22);
			this.addLabel.Text = "Add:";
			// 
			// labelButton
			// 
			this.labelButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.labelButton.Image = ((System.Drawing.Image)(resources.GetObject("labelButton.Image")));
			this.labelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.labelButton.Name = "labelButton";
			this.labelButton.Size = new System.Drawing.Size(23, 22);
			this.labelButton.ToolTipText = "Add a Label";
			this.labelButton.Click += new System.EventHandler(this.labelButton_Click);
			// 
			// lineButton
			// 
			this.lineButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.lineButton.Image = ((System.Drawing.Image)(resources.GetObject("lineButton.Image")));
			this.lineButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.lineButton.Name = "lineButton";
			this.lineButton.Size = new System.Drawing.Size(23, 22);
			this.lineButton.ToolTipText = "Add a Line";
			this.lineButton.Click += new System.EventHandler(this.lineButton_Click);
			// 
			// checkBoxButton
			// 
			this.checkBoxButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.checkBoxButton.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxButton.Image")));
			this.checkBoxButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.checkBoxButton.Name = "checkBoxButton";
			this.checkBoxButton.Size = new System.Drawing.Size(23, 22);
			this.checkBoxButton.ToolTipText = "Add a CheckBox";
			this.checkBoxButton.Click += new System.EventHandler(this.checkBoxButton_Click);
			// 
			// graphicButton
			// 
			this.graphicButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.graphicButton.Image = ((System.Drawing.Image)(resources.GetObject("graphicButton.Image")));
			this.graphicButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.graphicButton.Name = "graphicButton";
			this.graphicButton.Size = new System.Drawing.Size(23, 22);
			this.graphicButton.ToolTipText = "Add a Graphic";
			this.graphicButton.Click += new System.EventHandler(this.graphicButton_Click);
			// 
			// numericButton
			// 
			this.numericButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.numericButton.Image = ((System.Drawing.Image)(resources.GetObject("numericButton.Image")));
			this.numericButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.numericButton.Name = "numericButton";
			this.numericButton.Size = new System.Drawing.Size(23, 22);
			this.numericButton.ToolTipText = "Add a Numeric";
			this.numericButton.Click += new System.EventHandler(this.numericButton_Click);
			// 
			// subDocButton
			// 
			this.subDocButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.subDocButton.Image = ((System.Drawing.Image)(resources.GetObject("subDocButton.Image")));
			this.subDocButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.subDocButton.Name = "subDocButton";
			this.subDocButton.Size = new System.Drawing.Size(23, 22);
			this.subDocButton.ToolTipText = "Add a Sub Document";
			this.subDocButton.Click += new System.EventHandler(this.subDocButton_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// logicalSectionButton
			// 
			this.logicalSectionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.logicalSectionButton.Image = ((System.Drawing.Image)(resources.GetObject("logicalSectionButton.Image")));
			this.logicalSectionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.logicalSectionButton.Name = "logicalSectionButton";
			this.logicalSectionButton.Size = new System.Drawing.Size(23, 22);
			this.logicalSectionButton.ToolTipText = "Add a Logical Section";
			this.logicalSectionButton.Click += new System.EventHandler(this.logicalSectionButton_Click);
			// 
			// alignLabel
			// 
			this.alignLabel.Name = "alignLabel";
			this.alignLabel.Size = new System.Drawing.Size(38, 22);
			this.alignLabel.Text = "Align:";
			this.alignLabel.ToolTipText = "Alignment Tools";
			// 
			// leftAligntoollStripButton
			// 
			this.leftAligntoollStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.leftAligntoollStripButton.Image = ((System.Drawing.Image)(resources.GetObject("leftAligntoollStripButton.Image")));
			this.leftAligntoollStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.leftAligntoollStripButton.Name = "leftAligntoollStripButton";
			this.leftAligntoollStripButton.Size = new System.Drawing.Size(23, 22);
			this.leftAligntoollStripButton.ToolTipText = "Align Left Edge of Tokens";
			this.leftAligntoollStripButton.Click += new System.EventHandler(this.leftAligntoollStripButton_Click);
			// 
			// rightAlignButton
			// 
			this.rightAlignButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rightAlignButton.Image = ((System.Drawing.Image)(resources.GetObject("rightAlignButton.Image")));
			this.rightAlignButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.rightAlignButton.Name = "rightAlignButton";
			this.rightAlignButton.Size = new System.Drawing.Size(23, 22);
			this.rightAlignButton.ToolTipText = "Right Align Edge of Tokens";
			this.rightAlignButton.Click += new System.EventHandler(this.rightAlignButton_Click);
			// 
			// topAlignButton
			// 
			this.topAlignButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.topAlignButton.Image = ((System.Drawing.Image)(resources.GetObject("topAlignButton.Image")));
			this.topAlignButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.topAlignButton.Name = "topAlignButton";
			this.topAlignButton.Size = new System.Drawing.Size(23, 22);
			this.topAlignButton.ToolTipText = "Align Top Edge of Tokens";
			this.topAlignButton.Click += new System.EventHandler(this.topAlignButton_Click);
			// 
			// bottomAlignButton
			// 
			this.bottomAlignButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.bottomAlignButton.Image = ((System.Drawing.Image)(resources.GetObject("bottomAlignButton.Image")));
			this.bottomAlignButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bottomAlignButton.Name = "bottomAlignButton";
			this.bottomAlignButton.Size = new System.Drawing.Size(23, 22);
			this.bottomAlignButton.ToolTipText = "Align Bottom Edge of Tokens";
			this.bottomAlignButton.Click += new System.EventHandler(this.bottomAlignButton_Click);
			// 
			// centerHorizontalButton
			// 
			this.centerHorizontalButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.centerHorizontalButton.Image = ((System.Drawing.Image)(resources.GetObject("centerHorizontalButton.Image")));
			this.centerHorizontalButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.centerHorizontalButton.Name = "centerHorizontalButton";
			this.centerHorizontalButton.Size = new System.Drawing.Size(23, 22);
			this.centerHorizontalButton.ToolTipText = "Center Horizontal";
			this.centerHorizontalButton.Click += new System.EventHandler(this.centerHorizontalButton_Click);
			// 
			// centerVerticalButton
			// 
			this.centerVerticalButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.centerVerticalButton.Image = ((System.Drawing.Image)(resources.GetObject("centerVerticalButton.Image")));
			this.centerVerticalButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.centerVerticalButton.Name = "centerVerticalButton";
			this.centerVerticalButton.Size = new System.Drawing.Size(23, 22);
			this.centerVerticalButton.ToolTipText = "Center Vertical";
			this.centerVerticalButton.Click += new System.EventHandler(this.centerVerticalButton_Click);
			// 
			// sameWidthButton
			// 
			this.sameWidthButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.sameWidthButton.Image = ((System.Drawing.Image)(resources.GetObject("sameWidthButton.Image")));
			this.sameWidthButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.sameWidthButton.Name = "sameWidthButton";
			this.sameWidthButton.Size = new System.Drawing.Size(23, 22);
			this.sameWidthButton.ToolTipText = "Same Width";
			this.sameWidthButton.Click += new System.EventHandler(this.sameWidthButton_Click);
			// 
			// sameHeightButton
			// 
			this.sameHeightButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.sameHeightButton.Image = ((System.Drawing.Image)(resources.GetObject("sameHeightButton.Image")));
			this.sameHeightButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.sameHeightButton.Name = "sameHeightButton";
			this.sameHeightButton.Size = new System.Drawing.Size(23, 22);
			this.sameHeightButton.ToolTipText = "Same Height";
			this.sameHeightButton.Click += new System.EventHandler(this.sameHeightButton_Click);
			// 
			// centerTokenButton
			// 
			this.centerTokenButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.centerTokenButton.Image = ((System.Drawing.Image)(resources.GetObject("centerTokenButton.Image")));
			this.centerTokenButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.centerTokenButton.Name = "centerTokenButton";
			this.centerTokenButton.Size = new System.Drawing.Size(23, 22);
			this.centerTokenButton.ToolTipText = "Center Token on Page";
			this.centerTokenButton.Click += new System.EventHandler(this.centerTokenButton_Click);
			// 
			// snapToGridButton
			// 
			this.snapToGridButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.snapToGridButton.Image = ((System.Drawing.Image)(resources.GetObject("snapToGridButton.Image")));
			this.snapToGridButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.snapToGridButton.Name = "snapToGridButton";
			this.snapToGridButton.Size = new System.Drawing.Size(23, 22);
			this.snapToGridButton.ToolTipText = "Snap to Grid";
			this.snapToGridButton.Click += new System.EventHandler(this.snapToGridButton_Click);
			// 
			// zoomLabel
			// 
			this.zoomLabel.Name = "zoomLabel";
			this.zoomLabel.Size = new System.Drawing.Size(42, 22);
			this.zoomLabel.Text = "Zoom:";
			this.zoomLabel.ToolTipText = "Zoom Tools";
			// 
			// zoomOutButton
			// 
			this.zoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.zoomOutButton.Image = ((System.Drawing.Image)(resources.GetObject("zoomOutButton.Image")));
			this.zoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.zoomOutButton.Name = "zoomOutButton";
			this.zoomOutButton.Size = new System.Drawing.Size(23, 22);
			this.zoomOutButton.ToolTipText = "Zoom Out";
			this.zoomOutButton.Click += new System.EventHandler(this.zoomOutButton_Click);
			// 
			// zoomInButton
			// 
			this.zoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.zoomInButton.Image = ((System.Drawing.Image)(resources.GetObject("zoomInButton.Image")));
			this.zoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.zoomInButton.Name = "zoomInButton";
			this.zoomInButton.Size = new System.Drawing.Size(23, 22);
			this.zoomInButton.ToolTipText = "Zoom In";
			this.zoomInButton.Click += new System.EventHandler(this.zoomInButton_Click);
			// 
			// gridLabel
			// 
			this.gridLabel.Name = "gridLabel";
			this.gridLabel.Size = new System.Drawing.Size(32, 22);
			this.gridLabel.Text = "Grid:";
			// 
			// gridStyleButton
			// 
			this.gridStyleButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.gridStyleButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gridStyleNoneMenuItem,
            this.gridStyleDotMenuItem,
            this.gridStyleLineMenuItem});
			this.gridStyleButton.Image = ((System.Drawing.Image)(resources.GetObject("gridStyleButton.Image")));
			this.gridStyleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.gridStyleButton.Name = "gridStyleButton";
			this.gridStyleButton.Size = new System.Drawing.Size(32, 22);
			this.gridStyleButton.ToolTipText = "Grid Style";
			// 
			// gridStyleNoneMenuItem
			// 
			this.gridStyleNoneMenuItem.Name = "gridStyleNoneMenuItem";
			this.gridStyleNoneMenuItem.Size = new System.Drawing.Size(103, 22);
			this.gridStyleNoneMenuItem.Text = "None";
			this.gridStyleNoneMenuItem.Click += new System.EventHandler(this.GridStyleChanged);
			// 
			// gridStyleDotMenuItem
			// 
			this.gridStyleDotMenuItem.Checked = true;
			this.gridStyleDotMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.gridStyleDotMenuItem.Name = "gridStyleDotMenuItem";
			this.gridStyleDotMenuItem.Size = new System.Drawing.Size(103, 22);
			this.gridStyleDotMenuItem.Text = "Dots";
			this.gridStyleDotMenuItem.Click += new System.EventHandler(this.GridStyleChanged);
			// 
			// gridStyleLineMenuItem
			// 
			this.gridStyleLineMenuItem.Name = "gridStyleLineMenuItem";
			this.gridStyleLineMenuItem.Size = new System.Drawing.Size(103, 22);
			this.gridStyleLineMenuItem.Text = "Lines";
			this.gridStyleLineMenuItem.Click += new System.EventHandler(this.GridStyleChanged);
			// 
			// gridSizeButton
			// 
			this.gridSizeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.gridSizeButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gridSizeMenuItem1,
            this.gridSizeMenuItem2,
            this.gridSizeMenuItem3,
            this.gridSizeMenuItem4,
            this.gridSizeMenuItem5,
            this.gridSizeMenuItem6,
            this.gridSizeMenuItem7,
            this.gridSizeMenuItem8});
			this.gridSizeButton.Image = ((System.Drawing.Image)(resources.GetObject("gridSizeButton.Image")));
			this.gridSizeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.gridSizeButton.Name = "gridSizeButton";
			this.gridSizeButton.Size = new System.Drawing.Size(32, 22);
			this.gridSizeButton.ToolTipText = "Grid Size";
			// 
			// gridSizeMenuItem1
			// 
			this.gridSizeMenuItem1.Name = "gridSizeMenuItem1";
			this.gridSizeMenuItem1.Size = new System.Drawing.Size(106, 22);
			this.gridSizeMenuItem1.Text = "0.125\"";
			this.gridSizeMenuItem1.Click += new System.EventHandler(this.GridSpacingChanged);
			// 
			// gridSizeMenuItem2
			// 
			this.gridSizeMenuItem2.Checked = true;
			this.gridSizeMenuItem2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.gridSizeMenuItem2.Name = "gridSizeMenuItem2";
			this.gridSizeMenuItem2.Size = new System.Drawing.Size(106, 22);
			this.gridSizeMenuItem2.Text = "0.25\"";
			this.gridSizeMenuItem2.Click += new System.EventHandler(this.GridSpacingChanged);
			// 
			// gridSizeMenuItem3
			// 
			this.gridSizeMenuItem3.Name = "gridSizeMenuItem3";
			this.gridSizeMenuItem3.Size = new System.Drawing.Size(106, 22);
			this.gridSizeMenuItem3.Text = "0.375\"";
			this.gridSizeMenuItem3.Click += new System.EventHandler(this.GridSpacingChanged);
			// 
			// gridSizeMenuItem4
			// 
			this.gridSizeMenuItem4.Name = "gridSizeMenuItem4";
			this.gridSizeMenuItem4.Size = new System.Drawing.Size(106, 22);
			this.gridSizeMenuItem4.Text = "0.5\"";
			this.gridSizeMenuItem4.Click += new System.EventHandler(this.GridSpacingChanged);
			// 
			// gridSizeMenuItem5
			// 
			this.gridSizeMenuItem5.Name = "gridSizeMenuItem5";
			this.gridSizeMenuItem5.Size = new System.Drawing.Size(106, 22);
			this.gridSizeMenuItem5.Text = "0.625\"";
			this.gridSizeMenuItem5.Click += new System.EventHandler(this.GridSpacingChanged);
			// 
			// gridSizeMenuItem6
			// 
			this.gridSizeMenuItem6.Name = "gridSizeMenuItem6";
			this.gridSizeMenuItem6.Size = new System.Drawing.Size(106, 22);
			this.gridSizeMenuItem6.Text = "0.75\"";
			this.gridSizeMenuItem6.Click += new System.EventHandler(this.GridSpacingChanged);
			// 
			// gridSizeMenuItem7
			// 
			this.gridSizeMenuItem7.Name = "gridSizeMenuItem7";
			this.gridSizeMenuItem7.Size = new System.Drawing.Size(106, 22);
			this.gridSizeMenuItem7.Text = "0.875\"";
			this.gridSizeMenuItem7.Click += new System.EventHandler(this.GridSpacingChanged);
			// 
			// gridSizeMenuItem8
			// 
			this.gridSizeMenuItem8.Name = "gridSizeMenuItem8";
			this.gridSizeMenuItem8.Size = new System.Drawing.Size(106, 22);
			this.gridSizeMenuItem8.Text = "1\"";
			this.gridSizeMenuItem8.Click += new System.EventHandler(this.GridSpacingChanged);
			// 
			// _btnViewStrings
			// 
			this._btnViewStrings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._btnViewStrings.Image = ((System.Drawing.Image)(resources.GetObject("_btnViewStrings.Image")));
			this._btnViewStrings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btnViewStrings.Name = "_btnViewStrings";
			this._btnViewStrings.Size = new System.Drawing.Size(23, 22);
			this._btnViewStrings.Text = "View Resource Strings";
			this._btnViewStrings.Click += new System.EventHandler(this._btnViewStrings_Click);
			// 
			// closeTemplateToolStripMenuItem
			// 
			this.closeTemplateToolStripMenuItem.Name = "closeTemplateToolStripMenuItem";
			this.closeTemplateToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.closeTemplateToolStripMenuItem.Text = "&Close Template";
			this.closeTemplateToolStripMenuItem.Click += new System.EventHandler(this.closeTemplateToolStripMenuItem_Click);
			// 
			// FrmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(1186, 470);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.reportStatusBar);
			this.Controls.Add(this.menuStrip1);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "FrmMain";
			this.ShowInTaskbar = true;
			this.Text = "Fendanex Report Editor";
			this.Load += new System.EventHandler(this.FrmMain_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmMain_Closing);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		#endregion

		#region Public Code

		public static bool CanModifyPermanentTemplates
		{
			get
			{
				// Driven only by the debug mode setting.
				return DebugMode.ModifyPermanentReports;
			}
		}

		/// <summary>
		/// Gets profile list.
		/// Used for initial combo box setup.
		/// Internal usage must have UILanguage switched to U.S. English before using this method, otherwise
		/// the value will be translated.
		/// </summary>
		/// <param name="coreState">The core state.</param>
		/// <param name="includeAllEntry">Adds an "All" entry at the top of the list.</param>
		[NotNull]
		public static List<KeyValuePair<string, string>> GetProfiles(
			[NotNull] ICoreState coreState,
			bool includeAllEntry)
		{
			// Users who can modify permanent templates see every profile. Others see only profiles
			// where QuickPriceSys is available.
			var profiles = CanModifyPermanentTemplates ?
				GetAllProfiles(coreState.CoreTables) :
				GetInstalledProfiles(coreState);

			// sort alpha
			profiles.Sort
				(
					delegate(KeyValuePair<string, string> x, KeyValuePair<string, string> y)
					{
						return x.Value.CompareTo(y.Value);
					}
				);
			if (includeAllEntry)
			{
			    // The "<All>" entry has an empty key and is inserted after sorting, so it always
			    // comes first.
			    profiles.Insert(0, new KeyValuePair<string, string>("", "<All>"));
			}
			return profiles;
		}

		/// <summary>
		/// Gets profile list.
		/// Used for initial combo box setup.
		/// Internal usage must have UILanguage switched to U.S. English before using this method, otherwise
		/// the value will be translated.
		/// </summary>
		/// <param name="coreTables"></param>
		[NotNull]
		private static List<KeyValuePair<string, string>> GetAllProfiles(
			[CanBeNull] ICoreTables coreTables)
		{
			var profiles = new System.Collections.Generic.List<KeyValuePair<string, string>>();

			if (coreTables != null)
			{
				foreach (var result in coreTables.ProfileMethods.GetAllProfiles())
				{
					// Codes are upper-cased. A null profile name shows as " [CODE]".
					string code = result.Key.ToUpper();
					string profile = result.Value != null ?	// profile name
						Language.GetTranslatedProfileName(result.Value) :
						string.Empty;
					//
					// add {ProfileCode} to normal name
					//	Profile [Code]
					//
					profiles.Add(new KeyValuePair<string, string>(
						code,
						string.Format(PROFILE_ENTRY_FORMAT, profile, code)));
				}
			}
			return profiles;
		}

		/// <summary>
		/// Gets profile list.
		/// Used for initial combo box setup.
		/// Internal usage must have UILanguage switched to U.S. English before using this method, otherwise
		/// the value will be translated.
		/// </summary>
		/// <param name="coreState">The core state.</param>
		[NotNull]
		private static List<KeyValuePair<string, string>> GetInstalledProfiles(
			[NotNull] ICoreState coreState)
		{
			var profiles = new System.Collections.Generic.List<KeyValuePair<string, string>>();
			var profileCodes = coreState.GetProfilesWithAvailable(AvailableEnum.QuickPriceSys);
			//
			// if used in template, add {profileCode} after profile name
			//
			foreach (var code in profileCodes)
			{
				var profile = Language.GetTranslatedProfileName(
					coreState.CoreTables.ProfileMethods.GetProfileName(code));

				// The code suffix is added only for users who can modify permanent templates.
				// Example: "Name [AB]".
				if (CanModifyPermanentTemplates)
				{
					profile = string.Format(PROFILE_ENTRY_FORMAT, profile, code);
				}
				profiles.Add(new KeyValuePair<string, string>(code, profile));
			}
			return profiles;
		}

		private static void CheckReport(Report r)
		{
			if (CanModifyPermanentTemplates == true)
			{
				var reChecks = new System.Collections.Generic.List<RepErrorEnum>();
				reChecks.Add(RepErrorEnum.NameDescLength);
				reChecks.Add(RepErrorEnum.DbColSpace);
				reChecks.Add(RepErrorEnum.TextParse);
				reChecks.Add(RepErrorEnum.HeaderPosition);
				reChecks.Add(RepErrorEnum.FooterPosition);
				reChecks.Add(RepErrorEnum.ReportLnBreak);
				reChecks.Add(RepErrorEnum.NbrFormat);
				reChecks.Add(RepErrorEnum.EvalString);
				reChecks.Add(RepErrorEnum.Broken);
				reChecks.Add(RepErrorEnum.SelectReportLanguage);
				//
				// set up a quick check and then tell them what errors still exist
				//
				var err = Section.CheckBadItems(r, reChecks);
			    // Nothing is shown when no check fails.
			    if (err.Count <= 0)
			    {
			        return;
			    }
			    var errorBuilder = new System.Text.StringBuilder();
			    errorBuilder.Append("There are some significant errors with the existing template.  The template has been saved, but please review the error messages below and make appropriate corrections.\n\n");
			    foreach (RepError re in err)
			    {
			        errorBuilder.Append(re._errorDesc + "\n\n");
			    }
			    MessageBoxOld.WarningNoParent(errorBuilder.ToString());
			}
		}

		/// <summary>
		/// Gets the measurement display string.
		/// </summary>
		/// <param name="coreState">The core state.</param>
		/// <param name="measurementInches">The measurement inches.</param>
		/// <returns>Inches or CM, depending on State</returns>
		public static float GetMeasurementToDisplay(ICoreState coreState, float measurementInches)
		{
			if (coreState.IsAvailable(AvailableEnum.MetricMeasurements))
			{
			    return Converter.InchesToCM(measurementInches);
			}
			return measurementInches;
		}

		public static float GetMeasuermentFromDisplay(float displayMeasurements)
		{
			// Converts from centimetres only in that build, whatever the measurement preference
			// is.
			if (BuildType.Product == BuildProductEnum.XactTool)
			    return Converter.CMToInches(displayMeasurements);
			return displayMeasurements;
		}

		public CanAcceptEnum CanAccept(Section destination)
		{
			return _palette.CanAccept(destination);
		}

		public bool DefinitionContentChanged()
		{
			return _palette.DefinitionContentChanged;
		}

		public void SetDefinitionContentChanged()
		{
			_palette.DefinitionContentChanged = true;
		}

		public void UpdateUndo()
		{
			if (_editor.Visible)
			{
				_editor.UpdateUndo();
			}
		}

		public bool SearchDataToken(string dataPath)
		{
			bool found = false;
			if (_editor.Visible)
			{
				found = _editor.SearchDataToken(dataPath);
				// Scroll offsets come back negative and are stored as positive values. Example:
				// (-40, -120) becomes (40, 120).
				_autoScrollFix = new Point(_editor.AutoScrollPosition.X, _editor.AutoScrollPosition.Y);
				if (_autoScrollFix.X < 0)
				{
					_autoScrollFix.X *= -1;
				}

				if (_autoScrollFix.Y < 0)
				{
					_autoScrollFix.Y *= -1;
				}
			}
			return found;
		}

		public void LoadDefinition(DefinitionTypeEnum defType, bool initializing)
		{
			_palette.LoadDefinitionDoc(ReportDefinitionTbl, defType, initializing);
		}

		public void ReloadDefinitionIfNeeded(string name)
		{
			_palette.ReloadDefinitionIfNeeded(name);
		}

		public void LoadInstalledProfiles(string profileCode)
		{
			_palette.LoadInstalledProfiles(profileCode);
		}

		public void ReLoadTemplateIfNeeded(ReportDocExt rptDocExt, bool isOpen, bool isPerm, MultiLangString detail, TemplateTypeEnum type)
		{
			string name;
			if (!rptDocExt.Doc.GetName(out name))
			{
				return;
			}
			// Only reload when the changed template is the one being edited
			if (name != _currentReportName)
			{
				return;
			}
			if (isOpen)
			{
				_openWindow = OpenWindow.Body;
				ResetTemplate(false, true);
			}
			Section insertSec = new Section();
			LoadTemplate(rptDocExt, isOpen, isPerm, detail, type, ref insertSec);
			SelectedObjects(this, new ReportObjectSelectedEventArgs());
		}

		public static void View(string fileName)
		{
			// Hands the file name to the shell, so it opens in the associated program.
			System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(fileName);
			info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
			System.Diagnostics.Process.Start(info);
		}

		/// <summary>
		/// The flag is static, so every FrmMain instance shares one saved state.
		/// </summary>
		public static bool ReportSaved
		{
			get
			{
				return _reportSaved;
			}
			set
			{
				_reportSaved = value;
			}
		}

		public void SetReportSaved(bool newValue)
		{
			ReportSaved = newValue;
			string mtext = RS.REPORTING_UI_TITLE_BAR_TXT(" - " + FrmReportEditor.ReportName);
			if (!_reportSaved)
			{
				mtext += "*";
			}

			Text = mtext;
		}

		private void FrmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The definition prompt comes before the template prompt. Cancelling either one keeps
			// the form open.
			e.Cancel = false;
			//See if the user wants to save any definition changes.
			if (_property.Visible && !_property.CanLoseFocus())
			{
				e.Cancel = true;
				return;
			}
			if (_palette.DefinitionContentChanged)
			{
				DialogResult r = MessageBoxOld.YesNoCancelQuestion(this, RS.REP_UI_SAVE_CHANGED_DEF);
				if (r == DialogResult.Yes)
				{
					_palette.SaveDefinition(ReportDefinitionTbl);
				}
				else if (r == DialogResult.No)
				{
					//Will close
					e.Cancel = false;
				}
				else
				{
					e.Cancel = true;
				}
			}
			//
			// Ask to save template
			//
			if (!e.Cancel)
			{
				if (SaveOpenedTemplateIfNeeded() == System.Windows.Forms.DialogResult.Cancel)
				{
					e.Cancel = true;
				}
			}
		}

		private void Editor_Leave(object sender, EventArgs e)
		{
			_autoScrollFix = new Point(_editor.AutoScrollPosition.X, _editor.AutoScrollPosition.Y);
			if (_autoScrollFix.X < 0)
			{
				_autoScrollFix.X *= -1;
			}

			if (_autoScrollFix.Y < 0)
			{
				_autoScrollFix.Y *= -1;
			}
		}

		private void GridStyleChanged(object sender, EventArgs e)
		{
			ToolStripMenuItem tsi = sender as ToolStripMenuItem;
			if (tsi != null)
			{
				SetGridStyle(tsi.Text);
				// Items are matched by their text against the localised grid strings. The designer
				// texts "None", "Dots" and "Lines" match only when the resources hold the same
				// words.
				if (tsi.Text == GRID_NONE)
				{
					gridStyleNoneMenuItem.Checked = true;
					gridStyleDotMenuItem.Checked = false;
					gridStyleLineMenuItem.Checked = false;
				}
				else if (tsi.Text == GRID_DOTS)
				{
					gridStyleNoneMenuItem.Checked = false;
					gridStyleDotMenuItem.Checked = true;
					gridStyleLineMenuItem.Checked = false;
				}
				else if (tsi.Text == GRID_LINES)
				{
					gridStyleNoneMenuItem.Checked = false;
					gridStyleDotMenuItem.Checked = false;
					gridStyleLineMenuItem.Checked = true;
				}
			}
		}

		private void GridSpacingChanged(object sender, EventArgs e)
		{
			// Every spacing item is unchecked first. This requires every drop-down item to be a
			// ToolStripMenuItem, or the loop cast throws.
			var tsi = sender as ToolStripMenuItem;
			// set all items to unchecked
			foreach (ToolStripMenuItem t in gridSizeButton.DropDownItems)
			{
				t.Checked = false;
			}
			if (tsi != null)
			{
				tsi.Checked = true;
				//
				// Grid value is user read (in metric or inches)
				//
				float size;
				if (CoreState.IsAvailable(AvailableEnum.MetricMeasurements))
				{
					// Menu text is parsed back into a number. A failed parse leaves size at 0,
					// which becomes the grid spacing. Example: "0.50 cm" gives 0.5 cm, which
					// converts to about 0.197 inches.
					var strBuffer = tsi.Text.Replace(" cm", "");
					
					float.TryParse(strBuffer, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out size);
					size = Converter.CMToInches(size);
				}
				else
				{
					var strBuffer = tsi.Text.Replace("\"", "");
					float.TryParse(strBuffer, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out size);
				}

				SetGridSpacing(size);
			}
		}

		private void SetGridStyle(string style)
		{
			_editor.SetGridStyle(style);
			_editor.Refresh();
		}

		private void SetGridSpacing(float spacing)
		{
			_editor.SetGridSpacing(spacing);
			_editor.Refresh();
		}

		private void _palette_DefinitionChanged(object sender, DefinitionChangedEventArgs e)
		{
			// Switching definitions offers to save pending definition changes. The template is
			// then reset either way, with a prompt to save it first.
			if (_palette.DefinitionContentChanged &&
				MessageBoxOld.YesNoQuestion(this, RS.REP_UI_SAVE_CHANGED_DEF) == DialogResult.Yes)
			{
				_palette.SaveDefinition(ReportDefinitionTbl);
			}
			_palette.DefinitionDocExt.Profile = _palette.Profile;
			_editor.SetDefinitionDoc(_palette.DefinitionDocExt);
			_property.SetDefinitionDoc(_palette.DefinitionDocExt);
			ResetTemplate(true, true);
		}

		private void _editor_SizeChanged(object sender, EventArgs e)
		{
			_editor.Refresh();
		}

		private void _editor_GridGainingFocus(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_property.Visible)
			{
				e.Cancel = !_property.CanLoseFocus();
			}
		}

		private void FrmMain_Load(object sender, EventArgs e)
		{
			// Runs once on load to clean up locks left behind by an earlier run that ended
			// abruptly.
			LocksTbl.RecoverFromCrash();
		}

		private void ShowUngrouped_Clicked(Object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			if (!_editor.SelectUngroupedTokens())
			{
				MessageBoxOld.Warning(this, RS.REP_UI_NO_UNGROUPED_TOK_FOUND);
			}
		}

		private void MatchProfileSetting_Clicked(Object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}

			if (_palette.DefinitionDocExt.DefinitionDocType == DefinitionTypeEnum.None)
			{
				MessageBoxOld.Info(this, RS.REP_UI_SELECT_DEF_MATCHED_ON);
				return;
			}
			if (_palette.Profile.Length > 0)
			{
				MessageBoxOld.InfoNoParent(RS.REP_UI_SELECT_ALL_PROFILE);
				return;
			}
			using (FrmProfileMatch pf = new FrmProfileMatch())
			{
				pf.Initialize(Xm8State, _palette.DefinitionDocExt);
				if (pf.ShowDialog(this) == DialogResult.OK)
				{
					_palette.SwitchProfileDefinition("");
				}
			}
		}

		private void SearchForBrokenTokenPrintIfs_Clicked(Object sender, EventArgs e)
		{
			if (_property.Visible && !_property.CanLoseFocus())
			{
				return;
			}
			if (!_editor.SelectTokenBrokenPrintOnlyIfs())
			{
				MessageBoxOld.Info(this, RS.REP_UI_ALL_TOK_POI_FIXED);
			}
		}

		private void FindFirstBrokenSectionPrintIf_Clicked(Object sender, EventArgs e)
		{
			if (!_editor.SelectFirstBrokenSecPrintOnlyIf())
			{
				MessageBoxOld.Info(this, RS.REP_UI_ALL_SEC_POI_FIXED);
			}
		}
		#endregion
		#region Toolbar button event handlers

		private void open_Click(object sender, EventArgs e)
		{
			this.ClearCtrlObject();
			this.FileOpen_Clicked();
		}

		private void leftAligntoollStripButton_Click(object sender, EventArgs e)
		{
			if (_editor.Visible)
			{
				_editor.AlignTokens(AlignMethod.AlignLeft);
			}
		}

		private void rightAlignButton_Click(object sender, EventArgs e)
		{
			if (_editor.Visible)
			{
				_editor.AlignTokens(AlignMethod.AlignRight);
			}
		}

		private void topAlignButton_Click(object sender, EventArgs e)
		{
			if (_editor.Visible)
			{
				_editor.AlignTokens(AlignMethod.AlignTop);
			}
		}

		private void bottomAlignButton_Click(object sender, EventArgs e)
		{
			if (_editor.Visible)
			{
				_editor.AlignTokens(AlignMethod.AlignBottom);
			}
		}

		private void centerHorizontalButton_Click(object sender, EventArgs e)
		{
			if (_editor.Visible)
			{
				_editor.AlignTokens(AlignMethod.CenterHorizontal);
			}
		}

		private void centerVerticalButton_Click(object sender, EventArgs e)
		{
			if (_editor.Visible)
			{
				_editor.AlignTokens(AlignMethod.CenterVertical);
			}
		}

		private void sameWidthButton_Click(object sender, EventArgs e)
		{
			if (_editor.Visible)
			{
				_editor.AlignTokens(AlignMethod.SizeWidth);
			}
		}

		private void sameHeightButton_Click(object sender, EventArgs e)
		{
			if (_editor.Visible)
			{
				_editor.AlignTokens(AlignMethod.SizeHeight);
			}
		}

		private void centerTokenButton_Click(object sender, EventArgs e)
		{
			if (_editor.Visible)
			{
				_editor.CenterTokens();
			}
		}

		private void snapToGridButton_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			XWGrid.SnapCurrentObjects = !XWGrid.SnapCurrentObjects;
		}

		private void save_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			FileSave_Clicked();
		}

		private void printPreviewButton_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			PrintPreview(null);
		}

		private void headerEditButton_Click(object sender, EventArgs e)
		{
			OpenHeaderEditor();
		}

		private void footerEditButton_Click(object sender, EventArgs e)
		{
			OpenFooterEditor();
		}

		private void bodyEditButton_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			OpenBodyEditor();
		}

		private void labelButton_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			LabelToken t = new LabelToken(true);
			CreateCtrlObject(t);
		}

		private void lineButton_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			LineToken t = new LineToken();
			CreateCtrlObject(t);
		}

		private void checkBoxButton_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			CheckToken t = new CheckToken(true);
			CreateCtrlObject(t);
		}

		private void graphicButton_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			GraphicToken t = new GraphicToken(true);
			CreateCtrlObject(t);
		}

		private void numericButton_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			NumericToken t = new NumericToken(true);
			CreateCtrlObject(t);
		}

		private void subDocButton_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			Section s = new Section();
			// The chosen template is inserted as a section control only if the user confirmed a
			// selection. It is sized to its contents before it is placed.
			if (SelectTemplate(false, ref s, true))
			{
				s.ResizeToContents();
				CreateCtrlObject(s);
			}
		}

		private void logicalSectionButton_Click(object sender, EventArgs e)
		{
			ClearCtrlObject();
			Token t = new Token();
			CreateCtrlObject(t);
			// Must be set after CreateCtrlObject, because ClearCtrlObject turns it off.
			_editor.CreatingLogicalSection = true;
		}

		private void zoomOutButton_Click(object sender, EventArgs e)
		{
			this.ClearCtrlObject();
			TlbrZoomOut();
		}

		private void zoomInButton_Click(object sender, EventArgs e)
		{
			this.ClearCtrlObject();
			TlbrZoomIn();
		}

		private void _btnViewStrings_Click(object sender, EventArgs e)
		{
			// The resource list is built once and reused for later opens.
			if (_resourseStringList == null)
			{
				using (new WaitIndicator())
				{
					_resourseStringList = new FrmResList();
					_resourseStringList.Init();
				}
			}
			_resourseStringList.ShowDialog();
		}
		#endregion
		#region Form event handlers

		private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Undo history is dropped when closing. The stacks are not disposed.
			_bodyUndo.Clear();
			_headerUndo.Clear();
			_footerUndo.Clear();
		}
		#endregion

		private void aBIDBrowserToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FrmABIDBrowser f = new FrmABIDBrowser();
			f.ShowDialog(this);
			// Not disposed if ShowDialog throws.
			f.Dispose();
		}

		private void closeTemplateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Closing asks to save first. Cancelling that prompt still resets the template.
			ResetTemplate(true, true);
			ResetEnableDisable();
		}
	}
	#endregion
}
