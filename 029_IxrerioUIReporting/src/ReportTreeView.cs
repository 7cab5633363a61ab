/*
 * Shows a report definition document as a lazily filled WinForms tree of sections, and supplies
 * the sorted tokens of any section node. A caller sets DefinitionDocExt, calls Initialize, and
 * optionally sets View or SkipView and Profile before calling GetInitialTreeNodes; AddNodeSubTree,
 * GetNodeTokens and the root loop all read the culture code from the state passed to Initialize.
 * Each tree node's Tag holds a Section built from its element, and children are created only one
 * level ahead of what is expanded, through OnBeforeExpand. The two FindTreeLocation overloads walk
 * and expand the tree to select a node. ResizeToFontEventArgs carries a text token and a new font
 * size, and disposes the token when it is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Core.MP;
using Core.Sys;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Data.Res;
using Core.UI;
using Core.UI.WinForms;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.UI.WinForms;
using Core.Sys.ScaledXML;

namespace Ixrerio.UI.Reporting
{
    internal class ReportTreeView : NoFlickerTreeView
    {
        /// <summary>
        /// Tag handles are looked up once and compared by reference against element tags, as in the
        /// n.Tag == ELE_SECTION tests below.
        /// </summary>
        private static readonly Core.Sys.XMLTag ATTR_NAME = Core.Sys.XMLTagStrings.GetTag("Name");
        private static readonly XMLTag ELE_SECTION = Core.Sys.XMLTagStrings.GetTag("S");
        private static readonly XMLTag ATTR_NOT_VISIBLE_ON_DEF = Core.Sys.XMLTagStrings.GetTag("notVisibleOnDef");
        private static readonly XMLTag ELE_TOKEN = Core.Sys.XMLTagStrings.GetTag("T");

        private IXm8State _xm8State;
        /// <summary>
        /// At most one of _view and _skipView is non-empty, because each setter clears the other;
        /// GetInitialTreeNodes picks its mode from which one is set.
        /// </summary>
        private string _view = "";
        private string _skipView = "";
        private string _profile = "";
        /// <summary>
        /// Holds an empty document until DefinitionDocExt is assigned, so tree building must wait
        /// until then.
        /// </summary>
        private ReportDocExt _definitionDocExt = new ReportDocExt();

        internal ReportTreeView() 
        {
            // Doubles the default width the base control was given at construction.
            Width *= 2;
        }

        /// <summary>
        /// Must run before GetInitialTreeNodes, AddNodeSubTree or GetNodeTokens, which all
        /// dereference this state for its CultureCode.
        /// </summary>
        internal void Initialize(IXm8State xm8State)
        {
            this._xm8State = xm8State;
        }

        internal ReportDocExt DefinitionDocExt
        {
            set { this._definitionDocExt = value; }
        }

        internal string View
        {
            set { 
                _view = value;
                _skipView = "";
            }
        }

        internal string SkipView
        {
            set
            {
                _skipView = value;
                _view = "";
            }
        }

        internal string Profile
        {
            get {return this._profile;}
            set {this._profile = value;}
        }

        /// <summary>
        /// Our starting node for reports is the view that as requested. When Skipping,
        /// we do not want the view nodes drawn.
        /// </summary>
        internal Element StartNode{ get; private set; }


        /// <summary>
        /// Rebuilds the root level from the head element. With no view set, the roots are the
        /// head's children. In skip mode they are those same children, starting after the first one
        /// if its name equals the skipped view. In view mode, the only root is the sibling among
        /// those children whose Name equals the requested view. StartNode records where that walk
        /// began.
        /// </summary>
        internal void GetInitialTreeNodes()
        {
            Nodes.Clear();
            // Every exit from here reaches EndUpdate, including the early return when the head has
            // no children.
            BeginUpdate();
                       
            Element n;
            StartNode = n = this._definitionDocExt.Doc.HeadElement;
            if (this._skipView.Length > 0)
            {
                if (n != null && n.FirstChild != null)
                {
                    n = n.FirstChild;

                    string s = n.GetStringAttribute(ATTR_NAME);
                    // Names of zero or one character are never compared with the skipped view.
                    if (s.Length > 1)
                    {
                        if (s == _skipView)
                        {
                            // If the skipped view was the only child, n becomes null and the tree
                            // stays empty.
                            n = n.NextSib;  // move on to next View
                        }
                    }

                    StartNode = n;
                }

            }
            else if (this._view.Length > 0)
            {
                if (n != null && n.FirstChild != null)
                {
                    n = n.FirstChild;

                    String viewPath = ReportDocExt.GetNodePath(n);
                    // The lookup searches the path of the head's first child, so only views at
                    // that level are matched; a null result leaves the tree empty.
                    StartNode = n = this._definitionDocExt.Doc.GetSingleNodeByAttribute(viewPath, "Name", this._view);
                }
            }

            if(n != null)
            {
                Element n2;
                if (_skipView.Length == 0 && _view.Length == 0)
                {
                    n2 = n.FirstChild;
                    if (n2 == null)
                    {
                        EndUpdate();
                        return;
                    }
                }
                else
                {
                    // this happens when viewng a report
                    n2 = n;
                }

                // Each root is added together with its immediate child sections, so it shows an
                // expand glyph before the user ever opens it.
                do {
                    Section s = ReportDocExt.FillSectionFromNode(n2, false);
                    TreeNode tn = new TreeNode(s.GetDescription(this._xm8State.CultureCode), 0, 0);
                    tn.Tag = s;
                    Nodes.Add(tn);
                    AddNodeSubTree(tn);

                    //unless we were looking for just one view, move on to the next
                    if (_view.Length > 0) { 
                        break; 
                    }

                    n2 = n2.NextSib;
                    if (n2 == null)
                    { 
                        break; 
                    }

                    // Only the sibling directly after the current one is tested, so a matching
                    // view is passed over once; if it was last, n2 becomes null and the loop ends.
                    String nm = n2.GetStringAttribute(ATTR_NAME);
                    if (nm.Length > 1)
                    {
                        if(nm == _skipView) {
                            n2 = n2.NextSib;  // move on to next view
                        }
                    }

                } while (n2 != null);
            } 
            EndUpdate();
        }

        /// <summary>
        /// Returns null and selects nothing when the tree has no roots.
        /// </summary>
        internal TreeNode SetTopNodeSelected()
        {
            TreeNodeCollection colection = this.Nodes;
            if (colection.Count == 0)
            {
                return null;
            }
            base.SelectedNode = colection[0];
            return base.SelectedNode;
        }  

        /// <summary>
        /// Depth-first search for the node whose section, or one of whose top-level tokens, has
        /// this name and data path; a token match selects the section that owns it. Each node is
        /// expanded before its children are searched and collapsed again if nothing matched under
        /// it, so only the path to the result stays open.
        /// </summary>
        internal TreeNode FindTreeLocation(TreeNodeCollection collection, string name, string dataPath, Section currentSection)
        {
            TreeNode result = null;
            bool foundToken = false;
            for (int i = 0; i < collection.Count; i++)
            {
                TreeNode tn = collection[i];
                Section s = (Section)tn.Tag;

                if (s.Name == name && s.DataPath == dataPath)
                {
                    result = tn;
                    base.SelectedNode = tn;
                    break;
                } 

                //  recursively check nested tokens
                TokenBaseList bl = GetNodeTokens(tn);
                for (int j = 0; j < bl.Count; j++)
                {
                    Token t = (Token)bl[j];
                    if (t.Name == name && dataPath == t.DataPath)
                    {
                        result = tn;
                        foundToken = true;
                        base.SelectedNode = tn;
                        break;
                    }
                }
                if (foundToken)
                { 
                    break; 
                }

                // Expanding raises OnBeforeExpand, which fills the grandchildren, so the recursive
                // call can keep descending.
                if (!tn.IsExpanded)
                {
                    tn.Expand();
                }
                tn.EnsureVisible();
                result = FindTreeLocation(tn.Nodes, name, dataPath, currentSection);
                if (result != null)
                { 
                    break; 
                }
                tn.Collapse();
            }
            return result;
        }

        /// <summary>
        /// Descends only into nodes whose NodePath is a string prefix of the target and selects the
        /// node whose path is equal to it. Unlike the name search, it leaves every node it opened
        /// expanded. Each recursive level pairs its own BeginUpdate and EndUpdate.
        /// </summary>
        internal TreeNode FindTreeLocation(TreeNodeCollection collection, string nodePath, Section currentSection)
        {
            this.BeginUpdate();
            TreeNode result = null;
            for (int i = 0; i < collection.Count; i++)
            {
                TreeNode tn = collection[i];
                Section s = (Section)tn.Tag;

                if (nodePath.StartsWith(s.NodePath))
                {
                    if (nodePath == s.NodePath)
                    {
                        result = base.SelectedNode = tn;
                        // end early
                        s.Children.Clear();
                        // don't use anymore nodes than we need to
                        break;
                    }
                    else
                    {
                        if (!tn.IsExpanded)
                        {
                            tn.Expand();
                        }
                        tn.EnsureVisible();
                        result = FindTreeLocation(tn.Nodes, nodePath, currentSection);
                        if (result != null)
                        {
                            break;
                        }
                    }
                }
            }
            this.EndUpdate();

            return result;
        }

        /// <summary>
        /// Fills a node's child sections only while it has none, so repeated calls from
        /// OnBeforeExpand never duplicate children. Only tags whose runtime type is exactly named
        /// Section are handled. Token elements never become tree nodes; they are reached through
        /// GetNodeTokens.
        /// </summary>
        private void AddNodeSubTree(TreeNode tn)
        {
            if (tn.Nodes.Count == 0)
            {
                tn.Nodes.Clear();
                string className = tn.Tag.GetType().Name;
                switch (className)
                {
                    case "Section": {
                            Section s = (Section)tn.Tag;
                            Element n = _definitionDocExt.Doc.GetSingleNodeByAttribute(s.NodePath, "Name", s.Name);
                            if (n != null && n.FirstChild != null)
                            {
                                n = n.FirstChild;
                                while (n != null)
                                {
                                    if (n.Tag == ELE_SECTION)
                                    {
                                        // Sections that SkipNode excludes for the current profile
                                        // are left out.
                                        if (_definitionDocExt.SkipNode(n, _profile, false))
                                        {
                                            n = n.NextSib;
                                            continue;
                                        }
                                        if (!FrmMain.CanModifyPermanentTemplates)
                                        {
                                            bool notVisibleOnDef;
                                            // A missing attribute leaves the section visible; the
                                            // attribute only hides a section while permanent
                                            // templates cannot be modified.
                                            if (n.GetBoolAttribute(ATTR_NOT_VISIBLE_ON_DEF, out notVisibleOnDef))
                                            {
                                                if (notVisibleOnDef)
                                                {
                                                    n = n.NextSib;
                                                    continue;
                                                }
                                            }
                                        }
                                        Section newSection = ReportDocExt.FillSectionFromNode(n, false);
                                        string desc = newSection.GetDescription(_xm8State.CultureCode);
                                        // Child sections use image 1, and image 2 when selected;
                                        // roots use image 0 for both.
                                        var tmpNode = new TreeNode(desc,1,2);
                                        if (newSection.IsIterative)
                                        {
                                            tmpNode.ForeColor = Color.DarkOrange;
                                        }
                                        tmpNode.Tag = newSection;
                                        tn.Nodes.Add(tmpNode);
                                    }
                                    n = n.NextSib;
                                }
                            }
                        } break;
                }
            }
        }

        /// <summary>
        /// Before a node opens, each of its children gets its own children, which keeps the lazy
        /// filling one level ahead of what the user sees.
        /// </summary>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs tvcea)
        {
            base.OnBeforeExpand(tvcea);
            BeginUpdate();
            foreach (TreeNode tn in tvcea.Node.Nodes)
            {
                AddNodeSubTree(tn);
            }
            EndUpdate();
        }


        /// <summary>
        /// Never returns null: a null node or a non-Section tag yields an empty list. Otherwise it
        /// collects the section's T elements that SkipNode keeps for the profile. When permanent
        /// templates cannot be modified, label tokens, line tokens and tokens marked not visible on
        /// definition are also left out.
        /// </summary>
        [NotNull]
        internal TokenBaseList GetNodeTokens(TreeNode node)
        {
            TokenBaseList parent = new TokenBaseList(1);
            if (node != null)
            {
                string className = node.Tag.GetType().Name;
                if (className.CompareTo("Section") == 0)
                {
                    Section section = (Section)node.Tag;
                    Element n = this._definitionDocExt.Doc.GetSingleNodeByAttribute(section.NodePath, XMLTagStrings.GetTagName(ATTR_NAME), section.Name);
                    if (n != null && n.FirstChild != null)
                    {
                        n = n.FirstChild;
                        while (n != null)
                        {
                            if (n.Tag == ELE_TOKEN && !this._definitionDocExt.SkipNode(n, this._profile, false))
                            {
                                TokenBase tb = this._definitionDocExt.FillTokenFromNode(n, false);
                                Token tokenObject = (Token)tb;
                                if (!FrmMain.CanModifyPermanentTemplates)
                                {
                                    if (tb.GetType().Name.CompareTo("LabelToken") == 0 || tb.GetType().Name.CompareTo("LineToken") == 0)
                                    {
                                        n = n.NextSib;
                                        continue;
                                    }
                                    if (tokenObject.NotVisibleOnDef)
                                    {
                                        n = n.NextSib;
                                        continue;
                                    }
                                }

                                // Each child element that builds into a Token is attached to the
                                // token's Children; other results are dropped.
                                Element subE = n.FirstChild;
                                while (subE != null)
                                {
                                    Token t = this._definitionDocExt.FillTokenFromNode(subE, false) as Token;
                                    if (t != null)
                                    {
                                        tokenObject.Children.Add(t);
                                    }
                                    subE = subE.NextSib;
                                }

                                bool inserted = false;
                                string desc = Report.GetDisplayString(tokenObject.Description, _xm8State.CultureCode);
                                // Insertion sort by localized description: a new token goes before
                                // the first entry that compares greater, so equal descriptions
                                // keep document order. For example, with "Amount" and "Date"
                                // already listed, "Customer" is inserted at index 1.
                                for (int i = 0; i < parent.Count; i++)
                                {
                                    Token tok = parent[i] as Token;
                                    string s = Report.GetDisplayString(tok.Description, _xm8State.CultureCode);
                                    if (s.CompareTo(desc) > 0)
                                    {
                                        parent.Insert(i, tb);
                                        inserted = true;
                                        break;
                                    }
                                }
                                if (!inserted)
                                {
                                    parent.Add(tb);
                                }
                            }
                            n = n.NextSib;
                        }
                    }
                }
            }
            return parent;
        }
    }

    /// <summary>
    /// Owns the token it carries: disposing the args disposes the token and clears the field, so
    /// EventToken returns null afterwards and a second Dispose does nothing.
    /// </summary>
    internal class ResizeToFontEventArgs : IDisposable
    {
        GUITextToken _token;
        float _newSize;

        internal ResizeToFontEventArgs(GUITextToken g, float newSize)
        {
            _newSize = newSize;
            _token = g;
        }

        internal GUITextToken EventToken
        {
            get
            {
                return _token;
            }
        }

        internal float NewSize
        {
            get {return _newSize;}
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The class has no finalizer, so only the call from Dispose reaches this with disposing
        /// true; with false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_token != null)
                {
                    _token.Dispose();
                    _token = null;
                }
            }
        }

        #endregion
    }
}
