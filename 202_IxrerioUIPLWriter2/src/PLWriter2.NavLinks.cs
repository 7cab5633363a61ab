/*
 * Runs the price list editor's side of navigation and menu state. It exposes the list's name and
 * modified flag, raises name-change and save events through private handler fields, and closes the
 * form after an optional save. Menu items are switched on or off from `_readOnly`, the selected
 * tree node and the clipboard. A queued command drives `MainNav`, and a panel of wrapping link
 * labels shows the path to the current screen. Back and forward share two `PathList` stacks:
 * `StackNav` pops one entry, resolves item and header paths against the current tree, and pushes
 * `_currPath` onto the opposite stack before navigating.
 */
namespace Ixrerio.UI.PLWriter2
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;

  using Core.UI;
  using Core.Interface.ITables;
  using Core.Sys;

  using Ixrerio.Busi;
  using Ixrerio.Busi.PLData;
  using Ixrerio.Busi.Transfer;
  using Ixrerio.Data;
  using Ixrerio.Data.PLDoc;
  using Ixrerio.Data.Res;
  using Ixrerio.UI.PLControls;
  using Ixrerio.UI.Low;
  using Ixrerio.UI.Print;

  public partial class PLWriter2 : Xm8Form
  {
    #region Header Stuff

      private void _mhHelp_Opened( object sender, System.EventArgs e )
      {
      }

    #endregion Header Stuff



    #region Event Stuff

      /// <summary>
      /// Falls back to an empty string when no data model is loaded or it has no current price list
      /// context.
      /// </summary>
      public string PLName
      {
        get
        {
          if (_plDataMod != null)
          {
            PL_Context plContext = _plDataMod.GetPL();
            if (plContext != null)
              return plContext.Name;
          }
          return String.Empty;
        }
      }

      public event EventHandler PLNameChanged
      {
        add    { _firstHandler += value; }
        remove { _firstHandler -= value; }
      }

      /// <summary>
      /// Copying the delegate to a local first means a handler removed between the null check and
      /// the call cannot cause a null invocation.
      /// </summary>
      protected virtual void OnPLNameChanged()
      {
        EventHandler eh = _firstHandler;
        if (eh != null)
          eh(this, EventArgs.Empty);
      }

      public event EventHandler PLSaved
      {
        add    { _secondHandler += value; }
        remove { _secondHandler -= value; }
      }

      protected virtual void OnPLSaved()
      {
        EventHandler eh = _secondHandler;
        if (eh != null)
          eh(this, EventArgs.Empty);
      }

      // Saves the changes.
      public bool SavePL()
      {
        // Passes through SaveData's result, so false means the save failed and the changes remain
        // pending.
        return this.SaveData();
      }

      // Closes the screen, saving first if the parameter says so.
      public bool Close(bool save)
      {
        // IsClosing is raised before saving so code running during the save can see a close is
        // under way; it is lowered again on failure so the form stays open in its normal state.
        IsClosing = true;

        if (save)
          if (!SaveData())
          {
            IsClosing = false;
            return false;               // Something went wrong.
          }
        // Reached only after a successful save or when no save was requested.
        _noSave = true;
        base.Close();
        return true;                    // All ok.
      }

    #endregion Event Stuff



    #region Functions

      public bool HasActiveTask { get { return HasModalChild(); } }

      public bool IsClosing { get; private set; }

      /// <summary>
      /// False when no data model is loaded, otherwise the model's own change flag.
      /// </summary>
      public bool IsModified { get { return _plDataMod != null && _plDataMod.Changed; } }

      public FormWindowState SavedWindowState { set { _savedWindowState = value; } get { return _savedWindowState; } }


      private void SetReadOnlyScr()
      {
        // The result of SaveData is ignored, so the screen becomes read-only even if this save
        // fails.
        SaveData();

        SetReadOnly();
      }

      private void RemoveHelpMenuItemsIfNecessary()
      {
        // With the availability flag set, all three help items are hidden; otherwise only _mi247
        // is hidden, and only for the nl-NL culture.
        if ( ((ICoreState)Xm8State).IsAvailable( AvailableEnum.NonForPatties) )
        {
          _mi247.Visible      = false;
          _miFendanex.Visible = false;
          _miVelmeRo.Visible  = false;
        }
        else if ( ((ICoreState)Xm8State).CultureCode == "nl-NL" )
          _mi247.Visible      = false;
      }

      private void SetReadOnly()
      {
        // Editing is blocked when either the model is read-only or editing is not permitted; Save
        // As follows _canSaveAs and ignores _readOnly.
        _readOnly = _plDataMod.IsReadOnly || !_canEdit;

        _miSave.Enabled         = !_readOnly;
        _miSaveExit.Enabled     = !_readOnly;
        _miSaveAs.Enabled       = _canSaveAs;
        _miUndo.Enabled         = !_readOnly;
        _miRedo.Enabled         = !_readOnly;

        _mitCut.Enabled         = !_readOnly;
        _mitPasteAtt.Enabled    = !_readOnly;
        _mitPasteIns.Enabled    = !_readOnly;
        _mitDelete.Enabled      = !_readOnly;
        _mitInsHdr.Enabled      = !_readOnly;
        _mitAttHdr.Enabled      = !_readOnly;
        _mitInsItm.Enabled      = !_readOnly;
        _mitAttItm.Enabled      = !_readOnly;
      }

      private string BackupFile
      {
        // For example, a price list file named Spring.plx gives Spring.pbk inside _backupPath; the
        // price list file's own folder and extension are dropped.
        get { return System.IO.Path.Combine(_backupPath, System.IO.Path.GetFileNameWithoutExtension(_priceListFile) + ".pbk"); }
      }

      private List<string> PriceListProfileFilter
      {
        get { return ((ICoreState)Xm8State).GetPriceListProfiles(false); }
      }

      // Reads the data.
      private void Init()
      {
        // Both history stacks and the pending paths are reset, so back and forward cannot lead to
        // nodes of a previously loaded tree.
        _currPath = null;
        _navPath  = null;
        _plForwardList.Clear();     // Not necessary but safe.
        _plBackList.Clear();

        SetTitle();

        // Switch off events and fill tree.
        _updating = true;           // Switch off events.
        FillTree();
        _updating = false;          // Switch on events.

        _miSaveAs.Enabled = true;   // is editable
        SetReadOnly();               // see if readOnly

        // Show main node.
        string name = _plDataMod.GetPL().Name;
        // The root node is registered and selected only when the price list has a name and the
        // tree is not empty.
        if (name.Length > 0 && _plTree.Nodes.Count > 0)
        {
          PLPath.AddRootNode(name, (PLTreeNode)_plTree.Nodes[0]);
          _plTree.SelectedNode = _plTree.Nodes[0];
        }
      }

      // Searches for nodes that are expanded or collapsed.
      // Sets the flags if there are.
      private static void HasExpandedCollapsed( TreeNode node, ref bool exp, ref bool col )
      {
        // Each pass checks the state of node itself rather than n, so every node with children
        // reached by the recursion reports its own expanded state and leaves report nothing. For
        // example, an expanded node whose child is collapsed and has children sets exp, then col
        // from the child. The return ends only the current call, but outer calls return at their
        // next check because both flags stay set.
        foreach ( TreeNode n in node.Nodes )
          if ( node.FirstNode != null )
          {
            if ( node.IsExpanded )
              exp = true; 
            else
              col = true;

            if ( exp && col )
              return;

            HasExpandedCollapsed( n, ref exp, ref col );
          }
      }

      private static bool ItemOnClipboard()
      {
        // True only when a document loads from the clipboard and holds at least one entry; a fresh
        // container is loaded on every call.
        TransferContainerDoc exp = new TransferContainerDoc();
        return ( XactClipboard.LoadXactDocFromClipboard( exp, true ) && exp.Items.EntryCount > 0 );
      }

      private void ShowTreeMenuItems()
      {
        // While a new header or item is being added, structural changes such as insert, attach,
        // paste, cut and duplicate stay disabled.
        bool yCollidingWithNew = ( _addingHdr || _addingItm );
        bool notOnClipboard = ! ItemOnClipboard();

        ScreenType type = ScreenType.None;
        TreeNode selnode = _plTree.SelectedNode;
        // Every tree node's Tag must hold a ScreenType; unboxing anything else throws
        // InvalidCastException.
        if ( selnode != null )
          type = (ScreenType)(selnode.Tag);

        bool hasExp = false;
        bool hasCol = false;
        // Expand and Collapse mirror the selected node's own state. With no selection or a leaf,
        // both are off and hasExp and hasCol stay false, so Expand All and Collapse All are off
        // too.
        if ( ( selnode != null ) && selnode.FirstNode != null )
        {
          if ( selnode.IsExpanded )
        {
          _mitExpand.Enabled = false;
          _mitCollapse.Enabled = true;
        }
        else
        {
          _mitExpand.Enabled = true;
          _mitCollapse.Enabled = false;
        }
          HasExpandedCollapsed( selnode, ref hasExp, ref hasCol );
        }
        else
        {
          _mitExpand.Enabled = false;
          _mitCollapse.Enabled = false;
        }
        _mitExpandAll.Enabled   = hasCol;
        _mitCollapseAll.Enabled = hasExp; 

        // An Item takes siblings but no children, a Header allows attach and insert but not
        // Duplicate, a TopItem only accepts attached children and cannot be deleted, cut or
        // copied, and anything else disables all. Copy ignores _readOnly and Delete ignores an add
        // in progress.
        switch ( type )
        {
          case ScreenType.Item:
          {
            _mitAttHdr.Enabled = false;
            _mitAttItm.Enabled = false;
            _mitInsHdr.Enabled = !_readOnly && !yCollidingWithNew;
            _mitInsItm.Enabled = !_readOnly && !yCollidingWithNew;
            _mitPasteAtt.Enabled = false;
            _mitPasteIns.Enabled = !_readOnly && !yCollidingWithNew && !notOnClipboard;
            _mitDelete.Enabled = !_readOnly;
            _mitDuplicate.Enabled = !_readOnly && !yCollidingWithNew;
            _mitCut.Enabled = !_readOnly && !yCollidingWithNew;
            _mitCopy.Enabled = !yCollidingWithNew;
            break;
          }
          case ScreenType.Header:
          {
            _mitAttHdr.Enabled = !_readOnly && !yCollidingWithNew;
            _mitAttItm.Enabled = !_readOnly && !yCollidingWithNew;
            _mitInsHdr.Enabled = !_readOnly && !yCollidingWithNew;
            _mitInsItm.Enabled = !_readOnly && !yCollidingWithNew;
            _mitPasteAtt.Enabled = !_readOnly && !yCollidingWithNew && !notOnClipboard;
            _mitPasteIns.Enabled = !_readOnly && !yCollidingWithNew && !notOnClipboard;
            _mitDelete.Enabled = !_readOnly;
            _mitDuplicate.Enabled = false;
            _mitCut.Enabled = !_readOnly && !yCollidingWithNew;
            _mitCopy.Enabled = !yCollidingWithNew;
            break;
          }
          case ScreenType.TopItem:
          {
            _mitAttHdr.Enabled = !_readOnly && !yCollidingWithNew;
            _mitAttItm.Enabled = !_readOnly && !yCollidingWithNew;
            _mitInsHdr.Enabled = false;
            _mitInsItm.Enabled = false;
            _mitPasteAtt.Enabled = !_readOnly && !yCollidingWithNew && !notOnClipboard;
            _mitPasteIns.Enabled = false;
            _mitDelete.Enabled = false;
            _mitDuplicate.Enabled = false;
            _mitCut.Enabled = false;
            _mitCopy.Enabled = false;
            break;
          }
          default:
          {
            _mitAttHdr.Enabled = false;
            _mitAttItm.Enabled = false;
            _mitInsHdr.Enabled = false;
            _mitInsItm.Enabled = false;
            _mitPasteAtt.Enabled = false;
            _mitPasteIns.Enabled = false;
            _mitDelete.Enabled = false;
            _mitDuplicate.Enabled = false;
            _mitCut.Enabled = false;
            _mitCopy.Enabled = false;
            break;
          }
        }
      }

      // Sets the flag to repeat a wait, because the screen is changed
      // due to an action during a wait (ex. unprintable screen chars.)
      private void RestartWait()
      {
        _restartedWait = true;
      }

      // Executes a queued command.
      private void DoCmds()
      {
        // Only the first queued command runs and the rest are discarded; for example, queuing
        // TreeNav, TreeNav and LinkNav executes just the first TreeNav.
        if ( _cmdQueue.Count > 0 )
        {
          QCmds cmd = (QCmds)_cmdQueue.Dequeue();
          _cmdQueue.Clear();

          switch ( cmd )
          {
            case QCmds.LinkNav: 
            {
              if (_navPath != null)
                MainNav( _navPath, NavType.Link );
              break;
            }
            case QCmds.TreeNav: 
            {
              // The target is taken from the tree's selection when the command runs, not when it
              // was queued.
              PLTreeNode nxtnode = (PLTreeNode)( _plTree.SelectedNode );
              if (nxtnode != null)
              {
                ScreenType plType = (ScreenType)nxtnode.Tag;
                MainNav( new PLPath( _plDataMod, nxtnode.FullRealPath, plType ), NavType.Tree );
                if ( _addingHdr || _addingItm )
                  FocusPLScreen();
              }
              break;
            }
          }
        }
      }

      private void EverybodyFreeze()
      {
        // Only PLScreen controls that agree to close through WillClose are told to Die; any other
        // control in _plWS is left untouched.
        for ( int i = 0, n = _plWS.Controls.Count ; i < n ; i++ )
          if ( _plWS.Controls[i] is PLScreen && ((PLScreen)(_plWS.Controls[i])).WillClose() )
            ((PLScreen)(_plWS.Controls[i])).Die();
      }

      // Sets the form title to the price list name and modification time.
      private void SetTitle()
      {
          // Without a data model the caption is the bare editor title; with one it reads name,
          // title, then the modification date and time in the current culture's short formats.
          string captn = RS.PLWRITER_PL_EDITOR;

        if ( _plDataMod != null)
        {
          PL_Context plContext = _plDataMod.GetPL();
          captn = plContext.Name + " - " + RS.PLWRITER_PL_EDITOR  + " - "
                        + plContext.Modified.ToShortDateString() + " "
                        + plContext.Modified.ToShortTimeString();
        }
        Text = captn;
      }

      private LinkLabel AddNavLink( PLPath path )
      {
        // A null path produces a non-clickable ">" separator with an empty LinkArea. Otherwise the
        // whole text becomes one link carrying the PLPath, which LnkClicked receives as link data.
        // Only the first label gets a fixed position; RearrangeNavLinks places the rest.
        LinkLabel lnk = new LinkLabel();
        lnk.Font = _linkFont;
        lnk.AutoSize = true;

        if ( path == null )
        {
          lnk.Text = ">";
          lnk.LinkArea = new LinkArea( 0, 0 );
        }
        else
        {
          lnk.Text = path.Text;
          lnk.Links.Add( 0, lnk.Text.Length, path );
          lnk.LinkClicked += new LinkLabelLinkClickedEventHandler( LnkClicked );
        }
        if ( _navLinks.Controls.Count == 0 )
        {
          lnk.Top = 0;
          lnk.Left = 0;
        }
        _navLinks.Controls.Add( lnk );
        return lnk;
      }

      // Set up the navigation path
      private void SetNavLinks( PLPath path )
      {
        // Labels are removed from the end so the remaining indexes stay valid. Each label loses
        // its links and click handler first and is disposed when the using block ends.
        for ( int i = _navLinks.Controls.Count - 1 ; i >= 0 ; i-- )
          using ( Control ctrl = _navLinks.Controls[i] )
          {
            if ( ctrl is LinkLabel )
            {
              ((LinkLabel)ctrl).Links.Clear();
              ((LinkLabel)ctrl).LinkClicked -= LnkClicked;
            }
            _navLinks.Controls.Remove( ctrl );
          }
        _navLinks.Controls.Clear();

        // When the path has no node list, the panel is left empty and no layout pass runs.
        List<PLTreeNode> nodes = path.Nodes;
        if ( nodes != null )
        {
          LinkLabel lnk = null;
          for ( int i = 0, n = nodes.Count ; i < n ; i++ )
          {
            PLTreeNode Node = nodes[i];
            ScreenType plType = (ScreenType)Node.Tag;
            // Nodes no longer attached to a tree or typed None are skipped; a separator goes
            // before each link after the first index, so A, B and C give "A > B > C".
            if ( Node.TreeView != null && plType != ScreenType.None )
            {
              if ( i != 0 )
                AddNavLink( null );
              PLPath nkpath = new PLPath( _plDataMod, Node.FullRealPath, plType );
              lnk = AddNavLink( nkpath );
            }
          }
          // The last label, the current location, is made plain text, which is also what lets
          // SetLastLinkText recognise it.
          if ( lnk != null )
          {
            lnk.Links.Clear();
            lnk.LinkClicked -= LnkClicked;
          }
          RearrangeNavLinks();
        }
      }

      // Sets text for last node displayed
      private void SetLastLinkText( String text )
      {
        // Changes the text only when the last control is a LinkLabel with no links, which is the
        // current-location label built by SetNavLinks.
        int last = _navLinks.Controls.Count - 1;
        if ( last >= 0 )
        {
          LinkLabel link = _navLinks.Controls[last] as LinkLabel;
          if ( link != null && link.Links.Count == 0 )
            link.Text = text;
        }
      }

      // Places the navigation labels, wrapping them onto new lines when needed
      private void RearrangeNavLinks()
      {
        // A label stays on the previous label's row, 3 pixels to its right, only if its width is
        // below the panel width minus prev.Right, LNK_RMARGIN and 3. For example, with a 300-pixel
        // panel, prev.Right at 250 and LNK_RMARGIN at 20, only 27 pixels remain, so a 40-pixel
        // label wraps to the left edge 2 pixels lower and the panel grows by LNK_HEIGHT. Every
        // control is cast to LinkLabel.
        int pnlHeight = LNK_DEF_HEIGHT;
        for ( int i = 1 ; i < _navLinks.Controls.Count ; i++ )
        {
          LinkLabel prev = (LinkLabel)_navLinks.Controls[i - 1];
          if ( _navLinks.Controls[i].Width < _navLinks.Width - prev.Right - LNK_RMARGIN - 3 )
          {
            _navLinks.Controls[i].Top  = prev.Top;
            _navLinks.Controls[i].Left = prev.Right + 3;
          }
          else
          {
            pnlHeight += LNK_HEIGHT;
            _navLinks.Controls[i].Top  = prev.Bottom + 2;
            _navLinks.Controls[i].Left = 0;
          }
        }
        if ( _navPnl.Height != pnlHeight )
        {
          // The height is set only when it differs, and _resizingLinks is true only during that
          // change, so resize handling can tell this layout-driven resize apart.
          _resizingLinks = true;
          _navPnl.Height = pnlHeight;
          _resizingLinks = false;
        }
      }
      // Checks for the existence of the path. Returns true if it exists.
      // The new path points to the new node.
      private bool ItemPathExists( string treePath, out string newPath )
      {
        // The new path points to the new node.
        PLTreeNode newNode = null;
        // Anything from the first '|' onward is kept aside and appended to the result. A '|' at
        // index 0 is not split off.
        newPath = "";
        string doubleParams = "";

        // Are there different params?
        int doubleDefPos = treePath.IndexOf( '|' );
        if ( doubleDefPos > 0 )
        {
          doubleParams = treePath.Substring(doubleDefPos );
          treePath = treePath.Substring( 0, doubleDefPos );
        }

        // Is it in the items group...
        string[] dirs = treePath.Split( '\\' );
        int len = dirs.Length;
        // Only paths whose second segment is the top item label and that have at least one level
        // below it are searched. For example, root\<label>\Bolts\M6|p walks Bolts, then M6, and
        // returns M6's FullRealPath plus "|p".
        if ( len < 3 || dirs[1] != PLCommon.TopItemLabel )
          return false;

        // It is so get the item at this path...
        TreeNodeCollection tryNodes = GetItmNode().Nodes;
        for ( int aStep = 2 ; aStep < len ; aStep++ )
        {
          string subDir = dirs[aStep];
          bool found = false;

          int count = tryNodes.Count;
          // Names are compared case-sensitively and the first matching child at each level wins;
          // any level without a match fails the whole lookup.
          for ( int anIndex = 0 ; anIndex < count ; anIndex++ )
            if ( ( (PLTreeNode)tryNodes[anIndex] ).Name == subDir )
            {
              found = true;
              newNode = (PLTreeNode)tryNodes[anIndex];
              tryNodes = newNode.Nodes;
              break;
            }
          if ( !found )
            return false;
        }
        newPath = newNode.FullRealPath + doubleParams;
        return true;
      }

      // Properly stacks a navigation list before calling MainNav.
      private void StackNav( PathList navList, PathList otherList, NavType navType )
      {
        // First we see if something has to be done.
        if ( navList.Count == 0 )
          return;

        // Get the next path.
        PLPath path = navList.PopPath();

        // Then we see if the destination exists now. If not, there is no point in going on.
        bool nogo = false;
        String closeByPath = "";

        // Item and header entries are resolved in turn through the tree path, then the remembered
        // RealItmNode if it is still in a tree, and for items by reopening them through category
        // and selection. Each unresolvable entry is added to the warning and the next one is
        // popped until the stack is empty.
        if ( path.IsItmType || path.IsHdrType )
        {
          bool popOut = false;
          while ( !popOut && ( path.IsItmType || path.IsHdrType ) )
          {
            // First try the real path of the pricing in the item writer.
            {
              string dest;
              if ( ItemPathExists( path.TreePath, out dest ) )
              {
                // ScreenState is copied onto each rebuilt path so the target screen can restore
                // its previous state.
                object okl = path.ScreenState;

                // Item var path comes from pls have real path.
                path = new PLPath( _plDataMod, dest, path.ScrType );
                path.ScreenState = okl;

                // Once an earlier entry has failed, a later entry that resolves is pushed back
                // instead of navigated to. The warning is shown and the next back or forward press
                // lands on it.
                if ( nogo ) // then pushed a path to go back...
                  navList.PushPath( path );
                break;
              }
            }

            // If there is try the recent edit space or the destination does not exist...
            // The PL screen is actual and so that must be up to date.
            if ( path.RealItmNode != null  &&  path.RealItmNode.TreeView != null )
            {
              String doubleParams = "";

              // Are there different params?
              String integrate = path.TreePath;
              int doubleDefaltPos = integrate.IndexOf( '|' );
              if ( doubleDefaltPos > 0 )
                doubleParams = integrate.Substring( doubleDefaltPos );

              object okl = path.ScreenState;

              // Item var path comes from pls have real path.
              path = new PLPath( _plDataMod, path.RealItmNode.FullRealPath + doubleParams, path.ScrType );
              path.ScreenState = okl;

              popOut = true;
            }
              // Or try the original value (possible problem too).
            else
              if ( path.IsItmType )
              {
                string category = null, selection = null;
                path.GetCatSel( out category, out selection );
                int itmi;
                // Success needs both a null result and a valid index. The opened item is closed
                // whenever an index came back, including after success, once its data path has
                // been read.
                ContextResult cRes = _plDataMod.OpenItm( out itmi, category, selection );
                if ( cRes == null && itmi != -1 )
                {
                  object state = path.ScreenState;    // Keep the state from the old path.
                  path = new PLPath( _plDataMod, _plDataMod.GetItm( itmi ).GetDataPath(), ScreenType.Item );
                  path.ScreenState = state;   // Restore it to the new one.
                  popOut = true;
                }
                if ( itmi != -1 )
                  _plDataMod.Close( ref itmi );
              }

            if ( !popOut )
            {
              nogo = true;
              closeByPath += "\n" + path.ScreenName;
              if ( navList.Count > 0 )
                path = navList.PopPath();         // try further
              else
                break;
            }
            else if ( nogo )
              navList.PushPath( path );   // In case navigate back is activated...
          }
        }
        if ( nogo )
        {
          // A non-item entry popped while retrying ends the loop and is pushed back here so it is
          // not lost.
          if ( !path.IsItmType && !path.IsHdrType )
            navList.PushPath( path );     // Did pop it too and so it would have vanisched.

          closeByPath = closeByPath.Insert( 0, RS.PLWRITER2_CANT_NAVIGATE );

          Core.UI.MessageBoxOld.Warning( this, closeByPath );

          SetButtons();
          return;
        }
        // The screen being left is recorded on the opposite stack so reversing direction returns
        // to it; None and Prn screens are not recorded.
        if ( _currPath.ScrType != ScreenType.None && 
             _currPath.ScrType != ScreenType.Prn )
          otherList.PushPath( _currPath );

        MainNav( path, navType );
      }

      // Goes to the back screen.
      private void Back()
      {
        // Pops from the back stack and records the current screen on the forward stack.
        StackNav( _plBackList, _plForwardList, NavType.Back );
      }

      // Goes to the forward screen.
      private void Forward()
      {
        StackNav( _plForwardList, _plBackList, NavType.Forward );
      }

    #endregion Functions
  }
}
