/*
 * Shows a report definition as a tree and lists the tokens of the chosen tree node. It searches
 * the definition for text and, on a double click, accepts a token only if its iterative data path
 * fits a compare object. The accepted token is left in SelectedToken and the dialog closes.
 * Initialize must run first: it stores the reference definition, the affected definition and the
 * compare object, and it loads the tree; the ReferenceDocExt setter can later swap definitions.
 * The mouse and selection handlers keep _currentSection, _currentToken and _nodeSelected up to
 * date, and search, locating and the double-click checks read them. The static helpers walk
 * definition XML elements, comparing Iterative, DataPath and Name attributes to decide whether two
 * data paths are compatible.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.UI;
using Core.UI.WinForms;
using Ixrerio.Data.Res;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// This dialog was created for the token definition dialog. It consists of one panel at the top used to search
    /// for report tokens and at the bottom it has a ListView containing a tree view and the name of the tokens.
    /// It was designed to present only one Profile at a time.
    /// </summary>
    internal class FrmTokList : Xm8Form
    {

        //**********************  Tag variables  ******************************
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag ("Desc");

        /// <summary>
        /// Tag keys used to recognise section elements and read their Iterative, DataPath and Name
        /// attributes while climbing or walking definition XML.
        /// </summary>
        private static readonly XMLTag ELE_SECTION = XMLTagStrings.GetTag ("S");
        private static readonly XMLTag ATTR_ITERATIVE = XMLTagStrings.GetTag ("Iterative");
        private static readonly XMLTag ATTR_DATA_PATH = XMLTagStrings.GetTag ("DataPath");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag ("Name");


        /// <summary>
        /// Filled in Initialize with two icons; if loading fails, it stays partly or wholly empty.
        /// </summary>
        private ImageList _imageList = new ImageList ();
        private System.Windows.Forms.TextBox _txtSearch;
        private System.Windows.Forms.Button _btnSearch;
        /// <summary>
        /// Section of the tree node last clicked, selected or searched from; it is replaced
        /// whenever the tree selection changes or a definition is loaded.
        /// </summary>
        private Section _currentSection;
        /// <summary>
        /// Object the double-clicked token is checked against, handled as a Section or otherwise as
        /// a Token; while it is null, every double click is refused.
        /// </summary>
        private object _compareObject;
        /// <summary>
        /// Tag of the list item last clicked or located. A tree click, a change of node or a new
        /// definition sets it to null. When it is set, search starts from its NodePath.
        /// </summary>
        private object _currentToken;
        
        /// <summary>
        /// Tree node whose tokens fill the list; AfterSelect compares it with the newly selected
        /// node to decide whether the current token is kept.
        /// </summary>
        private System.Windows.Forms.TreeNode _nodeSelected;

        //**********************  Components  **********************************
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter1;
        private ReportTreeView reportTreeView;
        private System.Windows.Forms.ListView _listView;
        private System.Windows.Forms.Button _closeBtn;
        private System.ComponentModel.Container components;

        //***********************  Properties  *********************************
        private ReportDocExt _referenceDocExt;
        /// <summary>
        /// Definition that holds the compare object; its XML is climbed when the compare object or
        /// token sits on the definition.
        /// </summary>
        private ReportDocExt _affectedDocExt;
        /// <summary>
        /// Result of the dialog. Only a double click that passes every check sets it, and
        /// Initialize and each ReferenceDocExt set clear it.
        /// </summary>
        private Token _selectedToken;
        /// <summary>
        /// Path that the ReferenceDocExt setter uses to reselect a node when the same designer
        /// definition is set again.
        /// </summary>
        private string _entryNodePath;

        /// <summary>
        /// Sets the definition reportdoc from which the nodes and section will be extracted.
        /// </summary>
        [NotNull]
        public ReportDocExt ReferenceDocExt
        {
            // Reads the description of the definition already held before replacing it, so
            // Initialize must have stored a definition first.
            set
            {
                // Cleared first, so even a set that keeps the current tree drops any earlier
                // result.
                _selectedToken = null;
                Element headEle = (Element)(((Document)value.Doc).HeadElement);
                string currentDesc = "";
                string searchDesc = "";
                string desc; 
                // A missing Desc attribute leaves the description empty, so two designer heads
                // without descriptions count as equal.
                if (headEle.GetStringAttribute(ATTR_DESC, out desc))
                {
                    currentDesc = desc;
                }
                Element headEle2 = (Element)(((Document)_referenceDocExt.Doc).HeadElement);
                if (headEle2.GetStringAttribute(ATTR_DESC, out desc))
                {
                    searchDesc = desc;
                }
                // Same DESIGNER head, same description and same profile mean the tree already
                // matches; only the entry path is relocated and nothing is reloaded.
                if (headEle.Name == "DESIGNER" && headEle2.Name == "DESIGNER" &&
                    currentDesc == searchDesc && reportTreeView.Profile == value.Profile)
                {
                    LocateObjectSelected(_entryNodePath);
                    return;
                }
                // A different definition rebuilds the tree from its start node and empties the
                // list, forgetting the current token.
                _referenceDocExt = value;                
                reportTreeView.DefinitionDocExt = _referenceDocExt;
                reportTreeView.Profile = _referenceDocExt.Profile;
                reportTreeView.GetInitialTreeNodes();
                Element basicEle = reportTreeView.StartNode;
                _currentSection = new Section ();
                _currentSection = ReportDocExt.FillSectionFromNode (basicEle, false);
                _currentToken = null;
                _listView.Clear();
            }
        }

        /// <summary>
        /// Sets the other definition in which this token will be applied.
        /// </summary>
        public ReportDocExt AffectedDocExt
        {
            set
            {
                _affectedDocExt = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected token name
        /// </summary>
        public Token SelectedToken
        {
            get
            {
                return _selectedToken;
            }
            set
            {
                _selectedToken = value;
            }
        }

        /// <summary>
        /// Gets or sets the path of the node on which the dialog will open and the object should be
        /// loaded
        /// </summary>
        public string EntryNodePath
        {
            set
            {
                _entryNodePath = value;
            }
        }

        public object CompareObject
        {
            set
            {
                _compareObject = value;
            }
        }

        /// <summary>
        /// The tree stays empty until Initialize or ReferenceDocExt loads a definition.
        /// </summary>
        public FrmTokList ()
            : base ()
        {
            InitializeComponent ();
            this.ReplaceLanguage ();
        }

        /// <summary>
        /// This initialize function is called instead of the construct to
        /// give the dialog access to the current ADN reportdoc.
        /// With this design, the token gets the default values initialized
        /// in the constructor and then updated with the active ReportDoc values
        /// in this initialize function (if these exists)
        /// </summary>
        /// <param name="rptDocExt">[in]  Definition ReportDoc</param>
        /// <param name="affectedDocExt">[in]  Definition in which the token will be applied</param>
        /// <param name="compareObj">[in]  Object the selected token is checked against</param>
        /// <param name="xm8State">[in]  Application state</param>
        public void Initialize (ref ReportDocExt rptDocExt, ReportDocExt affectedDocExt, object compareObj, IXm8State xm8State)
        {
            // The state reaches the form and the tree even with no definition; a null rptDocExt
            // returns before any other field is set.
            base.Initialize (xm8State);
            reportTreeView.Initialize (xm8State);
            if (rptDocExt == null)
                return;
            _referenceDocExt = rptDocExt;
            _affectedDocExt = affectedDocExt;
            _selectedToken = null;
            _compareObject = compareObj;
            // The icons are opened by relative file name, which resolves against the current
            // directory; any failure is swallowed and the dialog opens without them.
            try
            {
                _imageList.Images.Add (new Icon ("group.ico"));
                _imageList.Images.Add (new Icon ("synlst.ico"));
            }
            catch
            {
            }

            // Loads the tree and turns its start element into the current section, so search has a
            // starting path before any click.
            reportTreeView.DefinitionDocExt = _referenceDocExt;
            reportTreeView.Profile = _referenceDocExt.Profile;
            reportTreeView.GetInitialTreeNodes ();
            Element basicEle = reportTreeView.StartNode;
            _currentSection = new Section ();
            _currentSection = ReportDocExt.FillSectionFromNode (basicEle, false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose ();
                }
            }
            base.Dispose (disposing);
        }

        // gets each token from the Section in each node according to its Data Path type and and name it
        // accordingly
        private void ReloadListView (TokenBaseList objList)
        {
            // Adds one item per token in list order, so item i matches token i, and the item's Tag
            // keeps the token for later clicks. LabelToken is detected by exact runtime type name,
            // so a subclass with another name takes the Token branch.
            for (int i = 0; i < objList.Count; i++)
            {
                if (objList[i].GetType ().Name.CompareTo ("LabelToken") == 0)
                {
                    LabelToken labTok = (LabelToken)objList[i];
                    _listView.Items.Add (labTok.GetText(((ICoreState)Xm8State).CultureCode), 1);
                }
                else
                {
                    Token tok = (Token)objList[i];
                    _listView.Items.Add (Report.GetDisplayString (tok.Description, ((ICoreState)Xm8State).CultureCode), 1);

                }
                _listView.Items[i].Tag = objList[i];
            }
        }

        //  according to the name parameter, it will locate the token and sets as the selected token in the
        //  listview
        private void SetSelectedItem ([NotNull] TokenBaseList objList, string itemName)
        {
            // The list view is sorted before the search, and the index of the first token whose
            // Name equals itemName is then used as the list index. An index past the item count
            // returns without selecting, and no match leaves the selection and _currentToken as
            // they were.
            bool match = false;
            _listView.Sort ();
            for (int i = 0; i < objList.Count; i++)
            {
                if (objList[i].GetType ().Name.CompareTo ("LabelToken") == 0)
                {
                    LabelToken labTok = (LabelToken)objList[i];
                    if (labTok.Name == itemName)
                    {
                        match = true;
                    }
                }
                else
                {
                    Token tok = (Token)objList[i];
                    if (tok.Name == itemName)
                    {
                        match = true;
                    }
                }
                if (match)
                {
                    if (i < _listView.Items.Count)
                    {
                        ListViewItem item = _listView.Items[i];
                        item.Selected = true;
                        object token = item.Tag;
                        _currentToken = token;
                        return;
                    }
                    return;
                }
            }
        }

        // locates the node according to the tree path data
        private void LocateObjectSelected (string nodePath)
        {
            // Everything from the first "/T[" onward names a token, and the rest is the tree path.
            // For example, A/B/T["Qty"] gives node path A/B and token path /T["Qty"], and the name
            // Qty is the text between its first and last double quote.
            int tIdx = nodePath.IndexOf ("/T[");
            string tokPath = "";
            if (tIdx != -1)
            {
                int tokPathLen = nodePath.Length - tIdx;
                tokPath = nodePath.Substring (tIdx, tokPathLen);
                nodePath = nodePath.Remove (tIdx, tokPathLen);
            }
            else
            {
                // A path with no token part forgets the current token.
                _currentToken = null;
            }

            // Null when the path is not found; then no token is selected.
            _nodeSelected = reportTreeView.FindTreeLocation (reportTreeView.Nodes, nodePath, _currentSection);

            if (tokPath.Length != 0 && _nodeSelected != null)
            {
                int quoteIdx1 = tokPath.IndexOf ('\"') + 1;
                int quoteIdx2 = tokPath.LastIndexOf ('\"');
                string tokenName = tokPath.Substring (quoteIdx1, quoteIdx2 - quoteIdx1);
                TokenBaseList objList = reportTreeView.GetNodeTokens (_nodeSelected);
                SetSelectedItem (objList, tokenName);
            }
        }

        /// <summary>
        /// Depth-first search below secNode for any element whose DataPath equals gridTokDataPath
        /// exactly. A nested S element carrying an Iterative attribute, whatever its value, is
        /// skipped with its whole subtree; other S elements are searched recursively. Returns true
        /// at the first hit, and false for an element with no children.
        /// </summary>
        private static bool MatchDataPath(Element secNode, string gridTokDataPath)
        {
            bool result = false;
            for (Element currentNode = secNode.FirstChild; currentNode != null; currentNode = (Element)currentNode.NextSib)
            {
                if (currentNode.Tag == ELE_SECTION)
                {
                    string attr;
                    if (currentNode.GetStringAttribute(ATTR_ITERATIVE, out attr))
                    {
                        continue;
                    }
                    result = MatchDataPath(currentNode, gridTokDataPath);
                    if (result)
                    {
                        break;
                    }
                }
                else
                {
                    string tokDataPath;
                    if (currentNode.GetStringAttribute(ATTR_DATA_PATH, out tokDataPath))
                    {
                        if (tokDataPath == gridTokDataPath)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Every '?' in tokDataPath must pass, and a path with no '?' returns false. For each one,
        /// take the text from the last '(' before it up to, but not including, the two characters
        /// ending at the '?'; secDataPath must contain that text followed by ")" or ",?)". Example:
        /// for A(b,?) the '?' is at 4, the prefix A(b,? has '(' at 1, and a length of 5-2-1 = 2
        /// gives (b, so secDataPath must contain (b) or (b,?).
        /// </summary>
        private static bool MatchIterativePartOfDataPaths(string secDataPath, string tokDataPath)
        {
            int commaIdx = tokDataPath.IndexOf('?', 0);
            if (commaIdx != -1)
            {
                do
                {
                    string subTokDataPath = tokDataPath.Substring(0, commaIdx + 1);
                    int openningBracketIdx = subTokDataPath.LastIndexOf('(');
                    string subTokDataPath2 = subTokDataPath.Substring(openningBracketIdx, subTokDataPath.Length - 2 - openningBracketIdx);
                    if (!secDataPath.Contains(subTokDataPath2 + ")") && !secDataPath.Contains(subTokDataPath2 + ",?)"))
                    {
                        return false;
                    }
                    commaIdx = tokDataPath.IndexOf('?', commaIdx + 1);
                }
                while (commaIdx != -1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// An empty PercentageOf means no match. A referenced data path is searched below secNode
        /// only when it contains '?', and a path without '?' counts as matching. The second path is
        /// considered only when SelectedOption is 0.
        /// </summary>
        private static bool MatchPercentageOfTokens(Element secNode, NumericToken gridTok)
        {
            if (gridTok.PercentageOf.Length == 0)
            {
                return false;
            }
            bool result1 = true;
            bool result2 = true;
            if (gridTok.TokenName1DataPath.IndexOf('?') >= 0)
            {
                result1 = MatchDataPath(secNode, gridTok.TokenName1DataPath);
            }
            if (gridTok.SelectedOption == 0 &&
                gridTok.TokenName2DataPath.IndexOf('?') >= 0)
            {
                result2 = MatchDataPath(secNode, gridTok.TokenName2DataPath);
            }
            return (result1 && result2);
        }

        /// <summary>
        /// Sets isBody when Name is BODY. For any other element it returns DataPath only if
        /// Iterative is true, so a body, a non-iterative section or a missing DataPath gives an
        /// empty path. The callers climb until isBody or a non-empty path, so reaching the body
        /// ends the climb with an empty path.
        /// </summary>
        private static void GetAttributes(Element sec, out bool isBody, out string dataPath)
        {
            bool secIterative = false;
            isBody = false;
            dataPath = "";

            string attr;
            if (sec.GetStringAttribute(ATTR_NAME, out attr))
            {
                isBody = (attr == "BODY");
            }

            if (!isBody)
            {
                bool v;
                if (sec.GetBoolAttribute(ATTR_ITERATIVE, out v))
                {
                    secIterative = v;
                }
                string stringAttribute;
                if (secIterative && sec.GetStringAttribute(ATTR_DATA_PATH, out stringAttribute))
                {
                    dataPath = stringAttribute;
                }
            }
        }

        /// <summary>
        /// Finds the section enclosing gridTok and accepts only if that section is iterative and
        /// its DataPath equals dataPath. showMsg decides whether a refusal is shown to the user.
        /// </summary>
        private bool CanSelectNonIterativeToken(string dataPath, Token gridTok, Element secNode, bool showMsg)
        {
            Section sec;
            // A token not on the definition climbs its Section parents until it reaches an
            // iterative or top-group section.
            if (!gridTok.IsOnDefinition)
            {
                sec = gridTok.Parent;
                while (!sec.IsIterative && !ReportDocExt.IsTopGroupNode(sec.NodePath))
                {
                    sec = sec.Parent;
                }
            }
            else
            {                
                // A token on the definition climbs the affected definition's XML instead, starting
                // at its parent element, and the stopping node is mapped back to a Section.
                Element ele = _affectedDocExt.GetNodeFromObject(gridTok).Parent;
                bool isBody;
                string attr;
                GetAttributes(ele, out isBody, out attr); 
                // The loop climbs from ele until it reaches an iterative section with a data path
                // or the body.
                while (attr.Length == 0 && !isBody)
                {
                    ele = ele.Parent;
                    GetAttributes(ele, out isBody, out attr); 
                }
                sec = _affectedDocExt.GetSectionFromNodePath(ReportDocExt.GetNodePath(ele), "", false);
            }
            // A climb that stopped at a top group or at the body yields a non-iterative section,
            // which is refused.
            if (!sec.IsIterative)
            {
                if (showMsg) MessageBoxOld.InfoNoParent(RS.REP_UI_TOK_LST_CANT_SELECT);
                return false;
            }
            else if (dataPath != sec.DataPath)
            {
                if (showMsg) MessageBoxOld.InfoNoParent(RS.REP_UI_TOK_LST_CANT_SELECT);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method is called by the constructor to setup the dialog
        /// in the form of the reporttree and a list view
        /// </summary>
        private void InitializeComponent ()
        {
            _txtSearch = new System.Windows.Forms.TextBox();
            _btnSearch = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            _listView = new System.Windows.Forms.ListView();
            splitter1 = new System.Windows.Forms.Splitter();
            reportTreeView = new ReportTreeView();
            _closeBtn = new System.Windows.Forms.Button();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _txtSearch
            // 
            this._txtSearch.HideSelection = false;
            this._txtSearch.Location = new System.Drawing.Point(8, 8);
            this._txtSearch.Name = "_txtSearch";
            this._txtSearch.Size = new System.Drawing.Size(114, 20);
            this._txtSearch.TabIndex = 6;
            this._txtSearch.Text = "";
            // Return in the search box runs the same search as the button.
            this._txtSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(_txtSearchKeyUp);
            // 
            // _btnSearch
            // 
            this._btnSearch.BackColor = System.Drawing.SystemColors.Control;
            this._btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnSearch.Location = new System.Drawing.Point(122, 4);
            this._btnSearch.Name = "_btnSearch";
            this._btnSearch.Size = new System.Drawing.Size(56, 23);
            this._btnSearch.TabIndex = 7;
            this._btnSearch.Text = "&Search";
            this._btnSearch.Click += new System.EventHandler(_searchButtonClick);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
            // The order matters: docking lays out from the last-added control, so the Top-docked
            // tree takes the top, the splitter sits below it, and the Fill list view takes the
            // rest.
            this.panel1.Controls.Add(this._listView);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.reportTreeView);
            this.panel1.Location = new System.Drawing.Point(0, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(336, 496);
            this.panel1.TabIndex = 8;
            // 
            // _listView
            // 
            this._listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listView.HideSelection = false;
            this._listView.Location = new System.Drawing.Point(0, 192);
            this._listView.MultiSelect = false;
            this._listView.Name = "_listView";
            this._listView.Size = new System.Drawing.Size(336, 304);
            this._listView.TabIndex = 2;
            this._listView.View = System.Windows.Forms.View.List;
            this._listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._listView_MouseDown);
            this._listView.DoubleClick += new System.EventHandler(this._listView_DoubleClick);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 184);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(336, 8);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // reportTreeView
            // 
            this.reportTreeView.BackColor = System.Drawing.SystemColors.Window;
            this.reportTreeView.Dock = System.Windows.Forms.DockStyle.Top;
            this.reportTreeView.HideSelection = false;
            this.reportTreeView.ImageIndex = -1;
            this.reportTreeView.Location = new System.Drawing.Point(0, 0);
            this.reportTreeView.Name = "reportTreeView";
            this.reportTreeView.SelectedImageIndex = -1;
            this.reportTreeView.Size = new System.Drawing.Size(336, 184);
            this.reportTreeView.TabIndex = 0;
            this.reportTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(reportTreeView_MouseDown);
            this.reportTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(_reportTree_AfterSelect);
            // 
            // _closeBtn
            // 
            this._closeBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            // The Cancel result together with CancelButton lets Escape close the dialog the same
            // way the Close button does.
            this._closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._closeBtn.Location = new System.Drawing.Point(248, 530);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.TabIndex = 9;
            this._closeBtn.Text = "Close";
            this._closeBtn.Click += new System.EventHandler(button1_Click);
            // 
            // FrmTokList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this._closeBtn;
            this.ClientSize = new System.Drawing.Size(336, 555);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._btnSearch);
            this.Controls.Add(this._txtSearch);
            this.Controls.Add(this._closeBtn);
            this.MinimumSize = new System.Drawing.Size(224, 150);
            this.Name = "FrmTokList";
            this.Text = "Object Palette";
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clicking blank space while items exist makes the first item current; an empty list
        /// leaves the current token as it was.
        /// </summary>
        private void _listView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListView lView = (ListView)sender;
            if (lView.Items.Count == 0)
            {
                return;
            }
            ListViewItem item = lView.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                item = lView.Items[0];
            }
            object token = item.Tag;
            _currentToken = token;
        }

        /// <summary>
        /// Focuses the tree, then uses the node under the cursor or, when there is none, the node
        /// already selected; with neither, nothing changes.
        /// </summary>
        private void reportTreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ReportTreeView treeView = (ReportTreeView)sender;
            if (!treeView.Focused)
            {
                treeView.Focus();
            }
            TreeNode node = treeView.GetNodeAt(e.X, e.Y);
            if (node == null)
            {
                if (treeView.SelectedNode == null)
                {
                    return;
                }
                node = treeView.SelectedNode;
            }

            treeView.SelectedNode = node;
            
            // The section's child list is cleared and it becomes the current section, and the
            // current token is dropped so the next search starts from the section's path.
            Section sec = (Section)node.Tag;

            if (ReportDocExt.IsTopGroupNode(sec.NodePath))
            {
                sec.Children.Clear();
            }
            else
            {
                sec.Children.Clear();
            }
            _currentSection = sec;
            _currentToken = null;
        }

        /// <summary>
        /// Rebuilds the list for the selected node. The current token is kept only when e.Node is
        /// the node already held in _nodeSelected, and it is then reselected by name after the
        /// reload.
        /// </summary>
        private void _reportTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            TreeNode node = reportTreeView.SelectedNode;
            Section sec = (Section)node.Tag;

            sec.Children.Clear();
            _currentSection = sec;
            if (_nodeSelected != e.Node)
            {                
                _currentToken = null;
                _nodeSelected = e.Node;
            }

            _listView.Clear();
            TokenBaseList list = reportTreeView.GetNodeTokens(_nodeSelected); 
            ReloadListView(list);
            if (_currentToken != null)
            {
                SetSelectedItem(list, ((Token)_currentToken).Name);
            }
        }

        //Looks for a text in the definition on the selected Section and creates a stack list for the 
        //selected items. If the user searches, it will look either the Section name exits in the stack
        //starting from the last pushed to the seconds until the first returning the text or "End of search"
        //or it ends with the main loop returning the text or "End of search".
        private void _searchButtonClick(object sender, System.EventArgs e)
        {
            // Requires a loaded definition and a selected tree node, and each missing one gets its
            // own message.
            if (_referenceDocExt == null)
            {
                MessageBoxOld.Info(this, RS.REP_UI_TOK_LST_SELECT_DEF_FIRST);
                return;
            }
            if (reportTreeView.SelectedNode == null)
            {
                MessageBoxOld.Info(this, RS.REP_UI_TOK_LST_SELECT_SEC_FIRST);
                return;
            }
            string path = "";
            _currentSection = (Section)reportTreeView.SelectedNode.Tag;
            // NodePath from the section selected
            string currentPath = "";
            if (_currentSection != null)
            {
                currentPath = _currentSection.NodePath;
            }
            // With a current token, the search starts at the token's path instead of its
            // section's.
            if (_currentToken != null)
            {
                currentPath = ((Token)_currentToken).NodePath;
            }
          // create a list which serves as a stack for the back locator 
            List<string> secList = new List<string>();
            secList.Add(currentPath);
            // search for a path until it ends
            bool goon = true;
            while (goon)
            {
                path = _referenceDocExt.SearchText (currentPath, _txtSearch.Text, _referenceDocExt.Profile, secList);
                // An empty result or the literal "End of Search" ends the loop. Any other result
                // is located in the tree, and the user chooses whether to keep searching.
                if (path.Length != 0 && path != "End of Search")
                {
                    secList.Add(path);
                    LocateObjectSelected(path);
                    if (DialogResult.No == MessageBoxOld.YesNoQuestionNoParent(RS.REP_UI_TOK_LST_KEEP_SEARCHING))
                        goon = false;
                }
                else
                {
                    goon = false;
                }
            }
            // Reached only when the loop ended on an empty or end-marker result, which can follow
            // earlier hits; stopping with No skips this message.
            if (path.Length == 0 || path == "End of Search")
            {
                MessageBoxOld.InfoNoParent(RS.REP_UI_TOK_LST_TEXT_NOT_FOUND);
            }
        }

        private void _txtSearchKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
                _searchButtonClick(sender, e);
        }
        // sets the selected item and closes the dialog
        private void _listView_DoubleClick(object sender, System.EventArgs e)
        {
            // Refused outright when no compare object was given or the token's DataPath is empty.
            Token gridTok = (Token) _listView.SelectedItems [0].Tag;
            if (_compareObject == null || (gridTok.DataPath.Length == 0 && gridTok.DataPath != "@#"))
            {
                MessageBoxOld.InfoNoParent(RS.REP_UI_TOK_LST_CANT_SELECT);
                return;
            }
            
            // Only iterative tokens are checked against the compare object; a non-iterative token
            // with a data path is accepted directly.
            if (gridTok.IsIterative)
            {
                bool isBody;
                string dataPath;
                Element nodeTok = _referenceDocExt.GetNodeFromObject(gridTok);
                // Climbs from the token's element to the first ancestor that is an iterative
                // section with a DataPath, stores that path as ParentDataPath and leaves nodeTok
                // on that ancestor. Reaching BODY stops with dataPath empty and ParentDataPath
                // unchanged.
                do
                {
                    nodeTok = nodeTok.Parent;
                    GetAttributes(nodeTok, out isBody, out dataPath);
                    if (dataPath.Length > 0)
                    {
                        gridTok.ParentDataPath = dataPath;
                        _listView.SelectedItems[0].Tag = gridTok;
                        break;
                    }
                }
                while (!isBody);

                // A Section compare object that is iterative must share the token's path, or, when
                // its own path holds '?', match the DataPath of a direct child of the token's
                // iterative ancestor.
                if (_compareObject is Section)
                {
                    Section sec = (Section) _compareObject;
                    if (sec.IsIterative)
                    {
                        string sectionDataPath = sec.DataPath;
                        // If either path is empty, the token is refused.
                        if (dataPath.Length > 0 && sectionDataPath.Length > 0)
                        {
                            if (sectionDataPath != dataPath)
                            {
                                // Without '?' in the section's path, a differing path cannot
                                // match.
                                if (sectionDataPath.IndexOf('?') < 0)
                                {
                                    MessageBoxOld.InfoNoParent(RS.REP_UI_TOK_LST_CANT_SELECT);
                                    return;
                                }
                                else
                                {
                                    if (dataPath.Length < 1 || isBody)
                                    {
                                        MessageBoxOld.InfoNoParent(RS.REP_UI_TOK_LST_CANT_SELECT);
                                        return;
                                    }
                                    bool match = false;
                                    // Only direct children of nodeTok are checked, and dataPath
                                    // and isBody are overwritten in this loop.
                                    for (Element currentNode = nodeTok.FirstChild; currentNode != null; currentNode = (Element)currentNode.NextSib)
                                    {
                                        GetAttributes(currentNode, out isBody, out dataPath);
                                        if (!isBody && dataPath == sectionDataPath)
                                        {
                                            match = true;
                                            break;
                                        }
                                    }

                                    if (!match)
                                    {
                                        MessageBoxOld.InfoNoParent(RS.REP_UI_TOK_LST_CANT_SELECT);
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBoxOld.InfoNoParent(RS.REP_UI_TOK_LST_CANT_SELECT);
                            return;
                        }
                    }
                    else
                    {
                        // A non-iterative section is judged by its nearest enclosing iterative
                        // section, whose path must equal the token's ancestor path.
                        Section sectionToCheck;
                        if (!sec.IsOnDefinition)
                        {
                            sectionToCheck = sec;
                            // The runtime chain stops at a null parent, at an iterative parent, or
                            // after a top-level section.
                            do
                            {
                                sectionToCheck = sectionToCheck.Parent;
                                if (sectionToCheck == null || sectionToCheck.IsIterative)
                                {
                                    break;
                                }
                            }
                            while (!sectionToCheck.IsTopLevel);
                        }
                        else
                        {
                            string attr;
                            Element secNode = _affectedDocExt.GetNodeFromObject(sec);
                            do
                            {
                                secNode = secNode.Parent;
                                // The loop climbs secNode until it reaches an iterative section
                                // with a data path or the body.
                                GetAttributes(secNode, out isBody, out attr); 
                            }
                            while (attr.Length == 0 && !isBody);

                            // Maps the element where the climb stopped back to a Section of the
                            // affected definition.
                            sectionToCheck = _affectedDocExt.GetSectionFromNodePath(
                                  ReportDocExt.GetNodePath(secNode), "", false);
                        }
                        if (sectionToCheck == null || !sectionToCheck.IsIterative ||
                            sectionToCheck.DataPath != dataPath)
                        {
                            MessageBoxOld.InfoNoParent(RS.REP_UI_TOK_LST_CANT_SELECT);
                            return;
                        }
                    }
                }
                else
                {
                    // Any compare object that is not a Section is treated as a Token.
                    Token tok = (Token)_compareObject;
                    if (tok.IsIterative)
                    {
                        // An iterative compare token needs the grid token to sit inside an
                        // iterative section. With its own path, it matches when that exact path
                        // appears below the ancestor or when its '?' groups appear in the
                        // ancestor's path. Without its own path, a NumericToken uses its
                        // percentage paths and a LabelToken uses the enclosing-section rule.
                        bool result = false;
                        if (dataPath.Length > 0)
                        {
                            if (tok.DataPath.Length > 0)
                            {
                                result = MatchDataPath(nodeTok, tok.DataPath);
                                if (!result)
                                {
                                    result = MatchIterativePartOfDataPaths(dataPath, tok.DataPath);
                                }
                            }
                            else
                            {
                                NumericToken gridPlusTok = tok as NumericToken;
                                if (gridPlusTok != null)
                                {
                                    result = MatchPercentageOfTokens(nodeTok, gridPlusTok);
                                }
                                else if (tok is LabelToken)
                                {
                                    result = CanSelectNonIterativeToken(dataPath, tok, nodeTok, false);
                                }
                            }
                        }
                        if (!result)
                        {
                            MessageBoxOld.InfoNoParent(RS.REP_UI_TOK_LST_CANT_SELECT);
                            return;
                        }
                    }
                    else if (!CanSelectNonIterativeToken(dataPath, tok, nodeTok, true))
                    {
                        return;
                    }
                }
            }
            // Reads the item's Tag again, which holds the same token with ParentDataPath possibly
            // updated.
            _selectedToken = (Token)_listView.SelectedItems[0].Tag;
            Close();
        }

        /// <summary>
        /// Closes without touching SelectedToken.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            Close ();
        }
    }
}
