/*
 * Lets the user edit the railing options of a staircase through a
 * StaircaseRailingConstructionPresenter, which is also the data context for the fields bound in
 * XAML. Baluster and fitting blocks are built in code as groups of grid rows, three rows per
 * baluster block and two per fitting block. After each edit, UpdateBalustersDoc and
 * UpdateFittingsDoc walk those rows to rebuild the presenter's Balusters and Fittings docs.
 * Initialize must run before any member that reads the presenter, and CleanUpControl detaches the
 * reference-window subscriptions and the type comboboxes' handlers. Focus changes and presenter
 * requests all end in the DisplayItemInfo event, which fires only while RefWindowOpen is true.
 */
#region Namespaces

#region System Namespaces

using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Sketch.Interface;
using Core.Sys;
using Telerik.Windows.Controls;
using Core.UI;
using Core.UI.Extended;
using Core.Data;
using BalusterDoc = Core.Data.BalusterDoc;
using BalustersDoc = Core.Data.BalustersDoc;
using FittingDoc = Core.Data.FittingDoc;
using FittingsDoc = Core.Data.FittingsDoc;
using Core.MP;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

#endregion // System Namespaces

#region Ixrerio.MP Namespaces

using Ixrerio.MP.Proj.Presenter.Preferences;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

using Sketch.UI.Settings;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
#endregion // Ixrerio.MP Namespaces

#endregion // Namespaces

namespace Ixrerio.UI.WizardPrefs
{
    /// <summary>
    /// StaircaseWallRailingConstruction.xaml interaction logic
    /// </summary>
    public partial class StaircaseWallRailingConstruction : SketchOptionsCtrl
    {

        #region Constants

        /// <summary>
        /// Number of rows used to display a baluster block (type, num, spacing)
        /// </summary>
        private const Byte ROWS_PER_BALUSTER = 3;

        /// <summary>
        /// Number of rows used to display a fitting (type, num)
        /// </summary>
        private const Byte ROWS_PER_FITTING = 2;

        /// <summary>
        /// Height of a row in the grid
        /// </summary>
        private const Double GRID_ROW_HEIGHT = 30;

        #endregion  // Constants

        #region Fields

        #region Private Data

        /// <summary>
        /// Railing Presenter object for which this control manipulates.
        /// </summary>
        private StaircaseRailingConstructionPresenter _presenter;

        /// <summary>
        /// Set only while AddBalusterRows gives a new type combobox its first selection. The
        /// SelectionChanged that selection raises would otherwise rebuild the presenter's baluster
        /// doc from a row group whose rows exist but whose controls are not yet in the grid.
        /// </summary>
        private bool _skipUpdateBalusterDoc;

        #endregion Private Data

        #endregion // Fields

        #region Events

        /// <summary>
        /// Carries the staircase property whose reference-window info should be shown; subscribers
        /// hear nothing while RefWindowOpen is false.
        /// </summary>
        public event Action<ReferenceWindow.StaircaseProperty> DisplayItemInfo;

        /// <summary>
        /// Every Display*ItemInfo path ends here, so this one RefWindowOpen test gates all
        /// reference-window requests from the control and from the presenter.
        /// </summary>
        private void InvokeDisplayItemInfo(ReferenceWindow.StaircaseProperty prop)
        {
            if (!RefWindowOpen)
            {
                return;
            }

            // Copying the delegate to a local means a subscriber removed between the null test and
            // the call cannot make the call run on null.
            Action<ReferenceWindow.StaircaseProperty> handler = DisplayItemInfo;
            if (handler != null)
            {
                handler(prop);
            }
        }

        #endregion // Events

        #region Constructor

        /// <summary>
        /// Construct the railing control
        /// </summary>
        public StaircaseWallRailingConstruction()
        {
            // Creates the named XAML elements, such as _scrollViewer and the two dynamic grids, so
            // it has to come before anything that touches them.
            InitializeComponent();

            // Set up the scrollviewer
            _scrollViewer.CanContentScroll = false;
        }

        #endregion // Constructor

        #region Overrides

        /// <summary>
        /// Handle the initialization event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // HideHelpDescription later collapses this label when the description is not wanted.
            _descriptionLbl.Text = RS.STAIRCASE_REF_WIN_DESCRIPTION;
        }

        #endregion  // Overrides

        #region Methods

        /// <summary>
        /// Initialize the controls
        /// </summary>
        /// <param name="presenter">Railing presenter for which this control manipulates.</param>
        public void Initialize([NotNull] StaircaseRailingConstructionPresenter presenter)
        {
            // We need to know who we are editing the data for
            _presenter = presenter;

            // Bound XAML fields read and write the presenter directly, but the code-built baluster
            // and fitting rows are not bound; the Update*Doc methods push their values instead.
            // Fittings, then balusters, are rebuilt from the presenter before any presenter event
            // is subscribed.
            DataContext = presenter;

            // Setup additional Fitting Ddcs
            InitializeFittingsDoc();

            // Setup additional Baluster Ddcs
            InitializeBalustersDoc();

            // hook up to a event to update the balusters doc when the presenter changes
            presenter.UpdateBalusterEvent += UpdateBalustersDoc;

            // Set up ref win part display
            _presenter.DisplayHandrailItemInfo += DisplayHandrailItemInfo;
            _presenter.DisplayNewelsItemInfo += DisplayNewelsItemInfo;
            _presenter.DisplayFalseCapTreadsItemInfo += DisplayFalseCapTreadsItemInfo;
            _presenter.DisplayRailingShoeItemInfo += DisplayRailingShoeItemInfo;
            _presenter.DisplayWallCapItemInfo += DisplayWallCapItemInfo;
            _presenter.DisplayVoluteItemInfo += DisplayVoluteItemInfo;

            // Only metric mode changes the two height spinners, to centimetres with a step of 50;
            // otherwise they keep their XAML unit and increment.
            if (presenter.UseMetric)
            {
                _handrailHeightSpn.Unit = SketchDimensionUnit.Centimeters;
                _handrailHeightSpn.Increment = 50;

                _newelHeightSpn.Unit = SketchDimensionUnit.Centimeters;
                _newelHeightSpn.Increment = 50;
            }
            
        }

        /// <summary>
        /// Cleanup the control
        /// </summary>
        public override void CleanUpControl()
        {
            // _presenter is still null if Initialize never ran, and in that case the presenter
            // unsubscriptions are skipped.
            if (_presenter != null)
            {
                _presenter.DisplayHandrailItemInfo -= DisplayHandrailItemInfo;
                _presenter.DisplayNewelsItemInfo -= DisplayNewelsItemInfo;
                _presenter.DisplayFalseCapTreadsItemInfo -= DisplayFalseCapTreadsItemInfo;
                _presenter.DisplayRailingShoeItemInfo -= DisplayRailingShoeItemInfo;
                _presenter.DisplayWallCapItemInfo -= DisplayWallCapItemInfo;
                _presenter.DisplayVoluteItemInfo -= DisplayVoluteItemInfo;
            }

            // The XAML comboboxes' focus handlers are removed whether or not Initialize ran.
            _handrailCbx.GotFocus -= _handrail_GotFocus;
            _newelsCbx.GotFocus -= _newels_GotFocus;
            _falseCapTreadsCbx.GotFocus -= _falseCapTreads_GotFocus;
            _shoeCbx.GotFocus -= _shoe_GotFocus;
            _wallCapCbx.GotFocus -= _wallCap_GotFocus;
            _voluteCbx.GotFocus -= _volute_GotFocus;

            // Loop through the list of comboboxes and remove the events
            foreach (RadComboBox item in _fittingGrid.ChildrenOfType<RadComboBox>())
            {
                // The fitting rows built here hold only type comboboxes, so each one found gets
                // both of its handlers removed.
                if (item != null)
                {
                    item.GotFocus -= _fittings_GotFocus;
                    item.SelectionChanged -= FittingType_Changed;
                }
            }

            // Loop through the list of comboboxes and remove the events
            foreach (RadComboBox item in _balusterGrid.ChildrenOfType<RadComboBox>())
            {
                // In the baluster grid the type combobox is left-aligned and the option combobox
                // right-aligned, so this alignment test picks out only the type comboboxes, which
                // carry these two handlers.
                if (item != null && item.HorizontalAlignment == HorizontalAlignment.Left)
                {
                    item.GotFocus -= _balusters_GotFocus;
                    item.SelectionChanged -= BalusterType_Changed;
                }
            }

            // Base cleanup runs last, after this control's own handlers are gone.
            base.CleanUpControl();
            
        }

        /// <summary>
        /// Reads the presenter directly, so a call before Initialize throws a
        /// NullReferenceException; SetFocus depends on it.
        /// </summary>
        public bool IsFramed
        {
            get
            {
                return _presenter.IsFramed;
            }
        }

        /// <summary>
        /// Set by the owner. While it is false, InvokeDisplayItemInfo drops every display request.
        /// </summary>
        public bool RefWindowOpen { get; set; }

        #region Balusters

        /// <summary>
        /// Initialize the balusters Ddc
        /// </summary>
        public void InitializeBalustersDoc()
        {
            // When the presenter has no baluster blocks no rows are built; AddBalusters_Clicked or
            // SetFocus can add a first block later.
            if (_presenter.Balusters.Count < 1)
            {
                return;
            }

            AddMainBalusters();

        }

        /// <summary>
        /// Add default options to the balusters row
        /// </summary>
        private void AddMainBalusters()
        {
            // The collection expression is read once, before the UpdateBalustersDoc call at the
            // end of each AddBalusterRows assigns a rebuilt doc to the presenter.
            foreach (BalusterDoc balusterDoc in _presenter.Balusters)
            {
                string type = balusterDoc.BalusterType;
                Int32 numBalusters = balusterDoc.NumBalusters;
                Int64 balusterSpacing = balusterDoc.BalusterSpacing;
                BalusterOptions options = balusterDoc.NumBalustersOptions;
                // false marks this as loading stored data, so the stored type, count, spacing and
                // option are shown in place of defaults.
                AddBalusterRows(false, type, numBalusters, balusterSpacing, options);
            }
        }

        /// <summary>
        /// Add Balusters Rows to the control
        /// </summary>
        /// <param name="newBaluster">If true, this is a new row rather than initializing the control with data</param>
        private void AddBalusterRows(bool newBaluster, [NotNull] string balusterType, Int32 numBaluster, Int64 balusterSpace, [NotNull] BalusterOptions balOptions)
        {
            // New blocks start below existing ones. For example, with two blocks already present
            // (six row definitions) this block takes rows 6, 7 and 8.
            Int32 row = _balusterGrid.RowDefinitions.Count;

            // The three labels name, in order, the type row, the count row and the spacing row of
            // the block. UpdateBalustersDoc depends on that order through its row offsets.
            string[] balusterRows = {SktRC.GetString("SKTPROPDEF_BALUSTERS"),
                                     SktRC.GetString("SKTPROPDEF_RAILING_NUM_BALUSTERS"),
                                     SktRC.GetString("SKPROPDEF_BALUSTER_SPACING")
                                   };

            // Add the labels
            for (int rowCount = 0; rowCount < balusterRows.Length; rowCount++)
            {
                // Add a row
                RowDefinition rowdef = new RowDefinition();
                rowdef.Height = new GridLength(GRID_ROW_HEIGHT); 
                _balusterGrid.RowDefinitions.Add(rowdef);

                // add the Masthead label
                Telerik.Windows.Controls.Label balusterLabel = new Telerik.Windows.Controls.Label();
                balusterLabel.Content = balusterRows[rowCount];
                // Labels take column 0 by default; the edit controls go in columns 1 and 2.
                Grid.SetRow(balusterLabel, row + rowCount);
                _balusterGrid.Children.Add(balusterLabel);
            }

            //Columns:

            // Load Type Combobox
            RadComboBox typeComboBox = new RadComboBox { 
                                                         Width = 130, 
                                                         HorizontalAlignment = HorizontalAlignment.Left, 
                                                         DisplayMemberPath = "DisplayName"
                                                      };
            // Focusing the type combobox asks for baluster reference info, and changing it
            // rebuilds the doc.
            typeComboBox.GotFocus += _balusters_GotFocus;
            typeComboBox.SelectionChanged += BalusterType_Changed;

            // Add the list to the combobox
            foreach (SKDDItem item in _presenter.BalustersList)
            {
                typeComboBox.Items.Add(item);
            }

            // Select the property
            int index = 0;
            
            // A stored type is matched to the list by PersistName. When nothing matches, index
            // stays 0 and the first list item is selected.
            if (!newBaluster)
            {
                for (int i = 0; i < _presenter.BalustersList.Count; i++)
                {
                    if (balusterType.Equals(_presenter.BalustersList[i].PersistName))
                    {
                        index = i;
                        break;
                    }
                }
            }

            // Setting SelectedIndex raises BalusterType_Changed before this block's controls are
            // added to the grid. The flag stops its UpdateBalustersDoc from rebuilding the doc at
            // that point, but the reference-info request still goes out.
            _skipUpdateBalusterDoc = true;
            typeComboBox.SelectedIndex = newBaluster ? 0 : index;
            _skipUpdateBalusterDoc = false;

            // Load NumBalusters RadNumericUpDown
            bool anyPercent;
            bool anyPerTread;
            // Scans the option comboboxes of blocks already in the grid. This block's option
            // combobox is added further down, so it is not counted.
            AnyPercentOrPerTread(out anyPercent, out anyPerTread);     

            // The count spinner takes whole numbers from 0 to 100000.
            RadNumericUpDown numBalustersSpn = new RadNumericUpDown 
                                                                    { 
                                                                        HorizontalAlignment = HorizontalAlignment.Left,
                                                                        Height = 23, 
                                                                        Width = 100,  
                                                                        Margin = new Thickness(3,0,0,0),
                                                                        NumberDecimalDigits = 0,
                                                                        Minimum = 0,
                                                                        Maximum = 100000,
                                                                    };

            numBalustersSpn.LostFocus += NewBalusterUpDownOnLostFocus;
            numBalustersSpn.HorizontalContentAlignment = HorizontalAlignment.Left;
            // A new block defaults to 2 when any existing block counts per tread, otherwise to
            // 100; stored blocks keep their own count.
            int value = anyPerTread ? 2 : 100;
            numBalustersSpn.Value = (newBaluster ? value : numBaluster);
            Grid.SetRow(typeComboBox, row);
            Grid.SetRow(numBalustersSpn, row + 1);
            Grid.SetColumn(typeComboBox, 1);
            Grid.SetColumn(numBalustersSpn, 1);
            // The type combobox sits in column 1 of the block's first row and the count spinner in
            // column 1 of its second row; UpdateBalustersDoc finds them by these rows.
            _balusterGrid.Children.Add(typeComboBox);
            _balusterGrid.Children.Add(numBalustersSpn);

            // Add the remove link
            LinkLabelView removeLink = new LinkLabelView();
            removeLink.Text = SktRC.GetString("SKTPROPDEF_REMOVE");
            removeLink.FontSize = 14;
            removeLink.HorizontalAlignment = HorizontalAlignment.Right;
            removeLink.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetColumn(removeLink, 2);
            Grid.SetRow(removeLink, row);
            removeLink.Background = new SolidColorBrush(Colors.Transparent);
            removeLink.BorderThickness = new Thickness(0);
            // The link sits on the block's first row, and RemoveBalusters_Clicked uses that row to
            // find the three rows to delete.
            removeLink.LinkClicked += RemoveBalusters_Clicked;
            _balusterGrid.Children.Add(removeLink);

            // Add the baluster spacing upDown
            XactUnitUpDown baluterSpc = new XactUnitUpDown 
                                                             {   HorizontalAlignment = HorizontalAlignment.Left, 
                                                                 Minimum = 254, 
                                                                 Maximum = 152400 
                                                             };
            // The spacing box copies the count spinner's size so the two columns line up.
            baluterSpc.Height = numBalustersSpn.Height;
            baluterSpc.Width = numBalustersSpn.Width;
            baluterSpc.Margin = new Thickness(3,0,0,0);
            // Spacing edits, like count edits, reach the presenter when focus leaves the box.
            baluterSpc.LostFocus += NewBalusterUpDownOnLostFocus;

            // New blocks default to 508 with a step of 127 in imperial mode, and to 500 with a
            // step of 50 in metric mode; stored blocks keep their spacing. Both stay within the
            // 254 to 152400 range set above.
            if (!_presenter.UseMetric)
            {
                baluterSpc.Value = newBaluster ? 508 : balusterSpace;
                baluterSpc.Increment = 127;
            }
            else
            {
                baluterSpc.Value = newBaluster ? 500 : balusterSpace;
                baluterSpc.Increment = 50;
                baluterSpc.Unit = SketchDimensionUnit.Millimeters;
            }

            Grid.SetRow(baluterSpc, row + 2);
            Grid.SetColumn(baluterSpc, 1);
            _balusterGrid.Children.Add(baluterSpc);

            // Balusters row three is a combobox
            RadComboBox balustersComboBox = new RadComboBox { 
                                                              Width = 80, 
                                                              HorizontalAlignment = HorizontalAlignment.Right, 
                                                              Margin = new Thickness(0) 
                                                           };

            // The option combobox shares the count row, in column 2. Rows with remainder 1 modulo
            // ROWS_PER_BALUSTER are where AnyPercentOrPerTread, EnableDisableBalusterSpacing and
            // ValidateBalusterOptions look for it.
            Grid.SetRow(balustersComboBox, row + 1);
            Grid.SetColumn(balustersComboBox, 2);

            // Fill the combobox
            if (!anyPerTread)
            {
                // When any existing block counts per tread, the new block is not offered percent.
                balustersComboBox.Items.Add(RS.PERCENT);
            }
            
            balustersComboBox.Items.Add(RS.IXRERIO_COUNT);
            balustersComboBox.Items.Add(RS.PER_TREAD);
            
            // A new block's default option follows the same rule: per tread if any block already
            // uses it, else percent. For example, with one block on per tread the new block offers
            // count and per tread, shows per tread, and starts at a count of 2.
            BalusterOptions block1 = anyPerTread ? BalusterOptions.PER_TREAD : BalusterOptions.PERCENT;
            balustersComboBox.SelectedItem = newBaluster ? ConvertBalusterOptionToRSString(block1) : ConvertBalusterOptionToRSString(balOptions);

            // Add other events
            balustersComboBox.SelectionChanged += BalusterOptions_Changed;
            // The option handler is attached after the first selection is made, so that selection
            // does not run ValidateBalusterOptions.
            _balusterGrid.Children.Add(balustersComboBox);

            // Once every control of the block is in the grid, the presenter's baluster doc is
            // rebuilt to include it.
            UpdateBalustersDoc(false);
        }

        /// <summary>
        /// Count and spacing edits reach the presenter only when focus leaves the spinner.
        /// </summary>
        private void NewBalusterUpDownOnLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            UpdateBalustersDoc(false);
        }

        
        #endregion // Balusters


        #region Fittings

        /// <summary>
        /// Initialize the fittings Ddc
        /// </summary>
        public void InitializeFittingsDoc()
        {
            // When the presenter has no fittings no rows are built; AddFittings_Clicked or
            // SetFocus can add a first block later.
            if (_presenter.Fittings.Count < 1)
            {
                return;
            }

            foreach (FittingDoc fittingDoc in _presenter.Fittings)
            {
                string type = fittingDoc.FittingType;
                Int32 numFittings = fittingDoc.NumFittings;
                // false loads the stored type and count; the read-once note on AddMainBalusters
                // applies here too, with UpdateFittingsDoc.
                AddFittingRows(false, type, numFittings);
            }

        }

        /// <summary>
        /// Add Fitting Rows to the control
        /// </summary>
        /// <param name="newFitting">If true, this is a new row rather than initializing the control with data</param>
        /// <param name="fittingType">type of Fitting</param>
        /// <param name="numFittings">Num of fitting options</param>
        private void AddFittingRows(bool newFitting, [NotNull] string fittingType, Int32 numFittings)
        {
            // For example, with one fitting block present (two row definitions) the new block
            // takes rows 2 and 3.
            Int32 row = _fittingGrid.RowDefinitions.Count;

            string[] fittingRows = {SktRC.GetString("SKTPROPDEF_FITTINGS"),
                                     SktRC.GetString("SKPROPDEF_RAILING_NUM_FITTINGS")
                                   };

            // Add the labels
            for (int rowCount = 0; rowCount < fittingRows.Length; rowCount++)
            {
                // Add a row
                RowDefinition rowdef = new RowDefinition();
                rowdef.Height = new GridLength(GRID_ROW_HEIGHT); 
                _fittingGrid.RowDefinitions.Add(rowdef);

                // add the label
                Telerik.Windows.Controls.Label fittingLabel = new Telerik.Windows.Controls.Label();
                fittingLabel.Content = fittingRows[rowCount];
                Grid.SetRow(fittingLabel, row + rowCount);
                _fittingGrid.Children.Add(fittingLabel);
            }

            //Columns:

            // Load Type Combobox
            RadComboBox typeComboBox = new RadComboBox { 
                                                         Width = 130, 
                                                         HorizontalAlignment = HorizontalAlignment.Left,
                                                         DisplayMemberPath = "DisplayName"                         
                                                       };
            // Focusing the type combobox asks for fittings reference info, and changing it
            // rebuilds the fitting doc.
            typeComboBox.GotFocus += _fittings_GotFocus;
            typeComboBox.SelectionChanged += FittingType_Changed;

            // Add the list to the combobox
            foreach (SKDDItem item in _presenter.FittingsList)
            {
                typeComboBox.Items.Add(item);
            }

            // Select the property
            int index = 0;
            // A stored type is matched by PersistName. When nothing matches, the first list item
            // is selected.
            if (!newFitting)
            {
                for (int i = 0; i < _presenter.FittingsList.Count; i++)
                {
                    if (fittingType.Equals(_presenter.FittingsList[i].PersistName))
                    {
                        index = i;
                        break;
                    }
                }
            }

            // Setting SelectedIndex raises FittingType_Changed, which rebuilds the doc before this
            // block's controls are in the grid; the UpdateFittingsDoc call at the end rebuilds it
            // again with them.
            typeComboBox.SelectedIndex = newFitting ? 0 : index;

            // Load NumFittings RadNumericUpDown

            RadNumericUpDown numFittingsSpn = new RadNumericUpDown
            {                         
                              
                HorizontalAlignment = HorizontalAlignment.Left,
                Width = 100,  
                Margin = new Thickness(3, 0, 0, 0), 
                Height = 23,
                NumberDecimalDigits = 0,
                Minimum = 0,
                Maximum = 100000,
            };

            // Count edits reach the presenter when focus leaves the spinner.
            numFittingsSpn.LostFocus += NewUpDownOnLostFocus;

            numFittingsSpn.HorizontalContentAlignment = HorizontalAlignment.Left;
            // A new fitting block starts with a count of 0.
            numFittingsSpn.Value = newFitting ? 0 : numFittings;

            Grid.SetRow(typeComboBox, row);
            Grid.SetRow(numFittingsSpn, row + 1);
            Grid.SetColumn(typeComboBox, 1);
            Grid.SetColumn(numFittingsSpn, 1);
            // Type goes in column 1 of the first row and count in column 1 of the second, which
            // are the rows UpdateFittingsDoc reads.
            _fittingGrid.Children.Add(typeComboBox);
            _fittingGrid.Children.Add(numFittingsSpn);
            
            // Add the remove link
            LinkLabelView removeLink = new LinkLabelView();
            removeLink.Text = SktRC.GetString("SKTPROPDEF_REMOVE");
            removeLink.FontSize = 14;
            removeLink.HorizontalAlignment = HorizontalAlignment.Right;
            removeLink.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetColumn(removeLink, 2);
            Grid.SetRow(removeLink, row);
            removeLink.Background = new SolidColorBrush(Colors.Transparent);
            removeLink.BorderThickness = new Thickness(0);
            // The link sits on the block's first row, and RemoveFittings_Clicked uses it to find
            // the two rows to delete.
            removeLink.LinkClicked += RemoveFittings_Clicked;
            _fittingGrid.Children.Add(removeLink);

            // Runs after the block is complete so the presenter's doc includes it.
            UpdateFittingsDoc();

        }

        private void NewUpDownOnLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            UpdateFittingsDoc();
        }

        /// <summary>
        /// Update the Fittings Ddc
        /// </summary>
        private void UpdateFittingsDoc()
        {
            // Rebuilds the whole fittings doc from the grid, one FittingDoc per two-row group, in
            // grid order, so the doc always mirrors what is on screen.
            FittingsDoc fittingsDoc = new FittingsDoc();

            int totalRows = _fittingGrid.RowDefinitions.Count;
            // Steps through row groups. For example, rows 0 to 3 hold two fittings, whose groups
            // start at rows 0 and 2.
            for (int row = 0; row < totalRows; row += ROWS_PER_FITTING)
            {
                FittingDoc fitting = new FittingDoc();
                foreach (RadComboBox item in _fittingGrid.ChildrenOfType<RadComboBox>())
                {
                    if (Grid.GetRow(item) == row)
                    {
                        // SelectedItem is the SKDDItem chosen from FittingsList, and its
                        // PersistName is the value stored.
                        fitting.FittingType = ((SKDDItem)item.SelectedItem).PersistName;
                        break;
                    }

                }

                foreach (RadNumericUpDown item in _fittingGrid.ChildrenOfType<RadNumericUpDown>())
                {
                    // The count spinner is on the group's second row; a null spinner value is
                    // stored as 0.
                    if (Grid.GetRow(item) == row + ROWS_PER_FITTING - 1)
                    {
                        fitting.NumFittings = (Int32) item.Value.GetValueOrDefault();                        
                    }

                }

                fittingsDoc.Add(fitting);
            }

            // The presenter receives a new doc each time rather than edits to the old one.
            _presenter.Fittings = fittingsDoc;
        }

        #endregion  // Fittings

        /// <summary>
        /// Update the balusters doc
        /// </summary>
        /// <param name="updateBalusterList">True to update the baluster list</param>
        private void UpdateBalustersDoc(bool updateBalusterList)
        {
            // Set only while AddBalusterRows makes a type combobox's first selection.
            if (_skipUpdateBalusterDoc)
            {
                return;
            }

            // Rebuilds the whole baluster doc from the grid, one BalusterDoc per three-row group,
            // in grid order.
            BalustersDoc balusterDoc = new BalustersDoc();

            int totalRows = _balusterGrid.RowDefinitions.Count;
            // For example, two blocks mean six row definitions and groups starting at rows 0 and
            // 3.
            for (int row = 0; row < totalRows; row += ROWS_PER_BALUSTER)
            {
                BalusterDoc baluster = new BalusterDoc();
                foreach (RadComboBox item in _balusterGrid.ChildrenOfType<RadComboBox>())
                {
                    int itemRow = Grid.GetRow(item);
                    if (itemRow == row)
                    {
                        // Every call in this control passes false, so a true value can only come
                        // through UpdateBalusterEvent.
                        if (updateBalusterList)
                        {
                            // Update the balusters combobox
                            string selected = ((SKDDItem)item.SelectedItem).PersistName;
                            // The type combobox is refilled from the presenter's current
                            // BalustersList while keeping the earlier choice by PersistName. When
                            // that choice is no longer listed, the first entry is selected.
                            item.Items.Clear();
                            for (int i = 0; i < _presenter.BalustersList.Count; i++)
                            {
                                SKDDItem property = _presenter.BalustersList[i];
                                item.Items.Add(property);
                                if (property.PersistName.Equals(selected))
                                {
                                    item.SelectedIndex = i;
                                }
                            }

                            if (item.SelectedIndex == -1)
                            {
                                item.SelectedIndex = 0;
                            }
                        }

                        // An empty type string is stored when nothing is selected.
                        baluster.BalusterType = item.SelectedItem != null ? ((SKDDItem)item.SelectedItem).PersistName : "";
                    }

                    // row + ROWS_PER_BALUSTER - 2 is the count row, where the option combobox
                    // sits; for the block at row 3 this is row 4.
                    if (itemRow == row + ROWS_PER_BALUSTER - 2)
                    {

                        if (item.SelectedItem != null)
                        {
                            baluster.NumBalustersOptions = ConvertRSStringToBalusterOption((String) item.SelectedItem);    
                        }
                        else
                        {
                            // With nothing selected the block falls back to percent.
                            baluster.NumBalustersOptions = BalusterOptions.PERCENT;
                        }

                    }

                }

                foreach (RadNumericUpDown item in _balusterGrid.ChildrenOfType<RadNumericUpDown>())
                {
                    // The count spinner shares the count row with the option combobox; a null
                    // value is stored as 0.
                    if (Grid.GetRow(item) == row + ROWS_PER_BALUSTER - 2)
                    {
                        baluster.NumBalusters = (Int32) item.Value.GetValueOrDefault();
                        break;
                    }
                }

                foreach (XactUnitUpDown item in _balusterGrid.ChildrenOfType<XactUnitUpDown>())
                {
                    // row + ROWS_PER_BALUSTER - 1 is the spacing row; for the block at row 3 this
                    // is row 5.
                    if (Grid.GetRow(item) == row + ROWS_PER_BALUSTER - 1)
                    {
                        baluster.BalusterSpacing = (Int64) item.Value;
                        break;
                    }
                }

                balusterDoc.Add(baluster);
            }

            // As with fittings, the presenter gets a new doc rather than edits to its old one.
            _presenter.Balusters = balusterDoc;
        }

        /// <summary>
        /// Looks only at option comboboxes, those whose row has remainder 1 modulo
        /// ROWS_PER_BALUSTER. It reports whether any shows percent and whether any shows per tread,
        /// and both can be true. The string == compares text, not references.
        /// </summary>
        private void AnyPercentOrPerTread(out bool anyPercent, out bool anyPerTread)
        {
            anyPercent = anyPerTread = false;
            foreach (RadComboBox item in _balusterGrid.ChildrenOfType<RadComboBox>())
            {
                var itemRow = Grid.GetRow(item);
                if (itemRow%ROWS_PER_BALUSTER == 1)
                {
                    if ((string) item.SelectedItem == RS.PERCENT)
                    {
                        anyPercent = true;
                    }

                    if ((string)item.SelectedItem == RS.PER_TREAD)
                    {
                        anyPerTread = true;
                    }
                }
            }
        }

        /// <summary>
        /// Enable or disable the baluster spacing.
        /// </summary>
        private void EnableDisableBalusterSpacing()
        {
            // Spacing is editable only for blocks whose option is percent. Blocks on count or per
            // tread, and blocks with nothing selected, get a disabled spacing box.
            var listRadComboBox = _balusterGrid.ChildrenOfType<RadComboBox>().Cast<RadComboBox>().ToList();
            if (listRadComboBox.Count == 0)
            {
                return;
            }

            for (int i = 0; i < listRadComboBox.Count; i++)
            {
                var itemRow = Grid.GetRow(listRadComboBox[i]);
                // Skips type comboboxes and keeps only each block's option combobox.
                if (itemRow % ROWS_PER_BALUSTER != 1)
                {
                    continue;
                }

                for (int j = 0; j < _balusterGrid.Children.Count; j++)
                {
                    FrameworkElement ctrl = (FrameworkElement)_balusterGrid.Children[j];
                    int ctrlRow = Grid.GetRow(ctrl);

                    // itemRow + 1 is the same block's spacing row; an option combobox at row 4
                    // controls the spacing box at row 5.
                    if (ctrlRow == itemRow + 1 && ctrl is XactUnitUpDown)
                    {
                        ((XactUnitUpDown)ctrl).IsEnabled = listRadComboBox[i].SelectedItem != null ? listRadComboBox[i].SelectedItem.Equals(RS.PERCENT) : false;
                    }
                }
            }

        }

        /// <summary>
        /// Filter not count options for perdefinition prop options
        /// </summary>
        private void ValidateBalusterOptions()
        {
            // Three row definitions means exactly one block. A single block keeps every option, so
            // only the spacing boxes are updated.
            if (_balusterGrid.RowDefinitions.Count == 3)
            {
                EnableDisableBalusterSpacing();
                return;
            }
            bool anyPercent, anyPerTread;
            AnyPercentOrPerTread(out anyPercent, out anyPerTread);
            // When several blocks are present, percent and per tread are not offered side by side.
            if (anyPercent || anyPerTread)
            {   
                var listRadComboBox = _balusterGrid.ChildrenOfType<RadComboBox>().Cast<RadComboBox>().ToList();
                if (listRadComboBox.Count == 0)
                {
                    return;
                }

                for (int i = 0; i < listRadComboBox.Count; i++)
                {
                var itemRow = Grid.GetRow(listRadComboBox[i]);
                    if (itemRow % ROWS_PER_BALUSTER != 1)
                    {
                        continue;
                    }  
                   
                    // Percent takes precedence: if any block uses it, per tread is removed from
                    // every block's list; otherwise, with only per tread in use, percent is
                    // removed. Blocks on percent and count lose per tread, and blocks on per tread
                    // and count lose percent. In this control, removed options come back only when
                    // RemoveBalusters_Clicked leaves a single block.
                    if (anyPercent)
                    {
                        listRadComboBox[i].Items.Remove(RS.PER_TREAD);
                    }
                    else
                    {
                        listRadComboBox[i].Items.Remove(RS.PERCENT);
                    }
                }

            }

            // Runs on both paths, so spacing boxes follow the options as they stand after any
            // trimming.
            EnableDisableBalusterSpacing();
        }

        #region Ref Window UI

        public void HideHelpDescription()
        {
            _descriptionLbl.Visibility = Visibility.Collapsed;
            // Height is reduced by a fixed 60. If Height is unset (NaN), the result stays NaN.
            Height -= 60;
        }

        /// <summary>
        /// Set focus to the correct control
        /// </summary>
        /// <param name="prop"></param>
        /// <returns></returns>
        public bool SetFocus(ReferenceWindow.StaircaseProperty prop)
        {
            // Returns false without moving focus when the staircase is not framed or the property
            // is not one handled here.
            if (IsFramed)
            {
                switch (prop)
                {
                    case ReferenceWindow.StaircaseProperty.HANDRAIL:
                        _handrailCbx.Focus();
                        return true;

                    case ReferenceWindow.StaircaseProperty.NEWELS:
                        _newelsCbx.Focus();
                        return true;

                    case ReferenceWindow.StaircaseProperty.FITTINGS:
                        // When there are no fittings, a fresh default block is added first so
                        // there is something to focus.
                        if (_presenter.Fittings.Count == 0)
                        {
                            AddFittingRows(true, "", 0);
                        }
                        SetFocusToFirstFittingOrBaluster(true);

                        return true;

                    case ReferenceWindow.StaircaseProperty.BALUSTERS:
                        // Likewise, a default baluster block is added when there is none. It uses
                        // the same arguments as AddBalusters_Clicked, but the option rule across
                        // blocks is not reapplied here.
                        if (_presenter.Balusters.Count == 0)
                        {
                            AddBalusterRows(true, "", 0, 0, BalusterOptions.PERCENT);
                        }
                        SetFocusToFirstFittingOrBaluster(false);

                        return true;

                    case ReferenceWindow.StaircaseProperty.FALSE_CAP_TREADS:
                        _falseCapTreadsCbx.Focus();
                        return true;

                    case ReferenceWindow.StaircaseProperty.RAILING_SHOE:
                        _shoeCbx.Focus();
                        return true;

                    case ReferenceWindow.StaircaseProperty.RAILING_WALL_CAP:
                        _wallCapCbx.Focus();
                        return true;

                    case ReferenceWindow.StaircaseProperty.VOLUTE:
                        _voluteCbx.Focus();
                        return true;

                    default:
                        return false;
                }
            }
            return false;
        }

        private void SetFocusToFirstFittingOrBaluster(bool isFitting)
        {
            // Get the correct grid
            Grid grid = isFitting ? _fittingGrid : _balusterGrid;

            // Only comboboxes are candidates, so in either grid focus lands on a type or option
            // selector.
            var listRadComboBox = grid.ChildrenOfType<RadComboBox>().Cast<RadComboBox>().ToList();
            if (listRadComboBox.Count == 0)
            {
                return;
            }

            for (int i = 0; i < listRadComboBox.Count; i++)
            {
                // Once any combobox is found at row 0, the first combobox in the list is focused,
                // which is the first one the search returned.
                if (Grid.GetRow(listRadComboBox[i]) == 0)
                {
                    listRadComboBox[0].Focus();
                    return;
                }
            }
        }

        /// <summary>
        /// Get the item code for the RefWinItemPopup
        /// </summary>
        /// <param name="prop">Property that has been clicked</param>
        /// <returns>ItemCode</returns>
        public string GetItemCodeFromStaircaseProperty(ReferenceWindow.StaircaseProperty prop)
        {
            // Maps a property to the item code shown in the reference window. Fittings and
            // balusters report the type of their first block only.
            switch (prop)
            {
                case ReferenceWindow.StaircaseProperty.HANDRAIL:
                    return _presenter.Handrail;

                case ReferenceWindow.StaircaseProperty.NEWELS:
                    return _presenter.Newels;

                case ReferenceWindow.StaircaseProperty.FITTINGS:
                    if (_presenter.Fittings.Count <= 0)
                    {
                        return string.Empty;
                    }

                    return _presenter.Fittings[0].FittingType;

                case ReferenceWindow.StaircaseProperty.BALUSTERS:
                    if (_presenter.Balusters.Count <= 0)
                    {
                        return string.Empty;
                    }

                    return _presenter.Balusters[0].BalusterType;

                case ReferenceWindow.StaircaseProperty.FALSE_CAP_TREADS:
                    return _presenter.FalseCapTreads;

                case ReferenceWindow.StaircaseProperty.RAILING_SHOE:
                    return _presenter.RailingShoe;

                case ReferenceWindow.StaircaseProperty.RAILING_WALL_CAP:
                    return _presenter.RailingWallCap;

                case ReferenceWindow.StaircaseProperty.VOLUTE:
                    return _presenter.RailingVolute;

            }

            // Properties not listed in the switch give an empty string, as do empty fitting or
            // baluster lists.
            return string.Empty;
        }

        /// <summary>
        /// Filter the newels
        /// </summary>
        /// <param name="tag"></param>
        public void FilterNewel(string tag)
        {
            // This filter method and the ones that follow only forward to the presenter, which
            // owns the lists the comboboxes show.
            _presenter.FilterNewel(tag);
        }

        /// <summary>
        /// Filter the balusters
        /// </summary>
        /// <param name="tag"></param>
        public void FilterBaluster(string tag)
        {
            _presenter.FilterBaluster(tag);
        }

        /// <summary>
        /// Filter the false cap treads
        /// </summary>
        /// <param name="tag"></param>
        public void FilterFalseCapTreads(string tag)
        {
            _presenter.FilterFalseCapTreads(tag);
        }

        /// <summary>
        /// Filter the volutes
        /// </summary>
        /// <param name="tag"></param>
        public void FilterVolutes(string tag)
        {
            _presenter.FilterVolutes(tag);
        }

        /// <summary>
        /// Reset baluster options
        /// </summary>
        public void ResetToAllBalusterOptions()
        {
            // The reset methods likewise forward to the presenter and change nothing in the grids
            // directly.
            _presenter.ResetToAllBalusterOptions();
        }

        /// <summary>
        /// Reset newels options
        /// </summary>
        public void ResetToAllNewelOptions()
        {
            _presenter.ResetToAllNewelOptions();
        }

        /// <summary>
        /// Reset volutes options
        /// </summary>
        public void ResetToAllVolutesTurnouts()
        {
            _presenter.ResetToAllVolutesTurnouts();
        }

        /// <summary>
        /// Reset false cap treads options
        /// </summary>
        public void ResetToAllFalseCapTreads()
        {
            _presenter.ResetToAllFalseCapTreads();
        }

        #endregion  // Ref Win UI
        #endregion // Methods

        #region Methods: Static

        /// <summary>
        /// Convert the baluster block to an RS string
        /// </summary>
        /// <param name="option">baluster block option</param>
        /// <returns>RS string</returns>
        private static String ConvertBalusterOptionToRSString([NotNull] BalusterOptions option)
        {
            // Maps an option to the exact resource string placed in the option combobox. Matching
            // is by value, so these must be the same strings AddBalusterRows adds. Any other enum
            // value yields an empty string, which matches no item.
            switch (option)
            {
                case BalusterOptions.COUNT:
                    return RS.IXRERIO_COUNT;

                case BalusterOptions.PER_TREAD:
                    return RS.PER_TREAD;

                case BalusterOptions.PERCENT:
                    return RS.PERCENT;
            }
            return String.Empty;
        }

        /// <summary>
        /// Convert the RS string to a BaluserOption object
        /// </summary>
        /// <param name="str">RS string</param>
        /// <returns>A BaluserOption</returns>
        private static BalusterOptions ConvertRSStringToBalusterOption([NotNull] String str)
        {
            // Reverse of ConvertBalusterOptionToRSString. Text that is none of the three falls
            // back to percent, the same default UpdateBalustersDoc uses for no selection.
            if (str.Equals(RS.IXRERIO_COUNT))
            {
                return BalusterOptions.COUNT;
            }

            if (str.Equals(RS.PER_TREAD))
            {
                return BalusterOptions.PER_TREAD;
            }

            if (str.Equals(RS.PERCENT))
            {
                return BalusterOptions.PERCENT;
            }

            return BalusterOptions.PERCENT;
        }

        #endregion // Methods: Static

        #region Events: UI

        /// <summary>
        /// Add clicked event for the balusters
        /// </summary>
        /// <param name="sender">LinkLabel</param>
        /// <param name="e">routed Event Arg</param>
        private void AddBalusters_Clicked(object sender, RoutedEventArgs e)
        {
            // Adds a block with defaults, then reapplies the option rule across all blocks, which
            // AddBalusterRows does not do itself.
            AddBalusterRows(true, "", 0, 0, BalusterOptions.PERCENT);
            ValidateBalusterOptions();
        }

        /// <summary>
        /// Add clicked event for the fittings
        /// </summary>
        /// <param name="sender">LinkLabel</param>
        /// <param name="e">routed Event Arg</param>
        private void AddFittings_Clicked(object sender, RoutedEventArgs e)
        {
            // A new fitting block starts with the first list type and a count of 0.
            AddFittingRows(true, "", 0);
        }

        /// <summary>
        /// Remove the baluster rows
        /// </summary>
        private void RemoveBalusters_Clicked(object sender, RoutedEventArgs e)
        {
            // Remove the rows from the grid
            LinkLabelView linkLable = (LinkLabelView) sender;
            // sender is the block's remove link, placed on the block's first row.
            if (linkLable != null)
            {
                int row = Grid.GetRow(linkLable);
                for (int childIndex = 0; childIndex < _balusterGrid.Children.Count; childIndex++)
                {
                    FrameworkElement ctrl = (FrameworkElement)_balusterGrid.Children[childIndex];
                    int ctrlRow = Grid.GetRow(ctrl);

                    // Remove the row from the Balaster Grid
                    if (ctrlRow == row || ctrlRow == row + 1 || ctrlRow == row + 2)
                    {
                        _balusterGrid.Children.Remove(ctrl);
                        // Removing a child shifts later children down one index, so the index
                        // steps back to avoid skipping the next one.
                        childIndex--;
                    }
                }

                // Remove the corresponding row definition from the grid
                for (int rowIndex = 0; rowIndex < ROWS_PER_BALUSTER; rowIndex++)
                {
                    // Each RemoveAt shifts the later definitions up, so removing at the same index
                    // three times drops the block's three rows.
                    _balusterGrid.RowDefinitions.RemoveAt(row);
                }
               
                // Rebuild the grid to fix the rows
                for (int childIndex = 0; childIndex < _balusterGrid.Children.Count; childIndex++)
                {
                    FrameworkElement ctrl = (FrameworkElement)_balusterGrid.Children[childIndex];
                    int ctrlRow = Grid.GetRow(ctrl);
                    // Controls of later blocks move up by three to close the gap. For example,
                    // with blocks at rows 0, 3 and 6, removing the one at 3 drops rows 3 to 5 and
                    // moves the controls on rows 6 to 8 to rows 3 to 5.
                    if (ctrlRow > row+2)
                    {
                        Grid.SetRow(ctrl, ctrlRow - 3);
                    }
                }
            }

            // When one block is left, its option combobox gets all three options back in their
            // original order and its earlier choice is reselected. This branch returns without
            // calling UpdateBalustersDoc itself.
            if (_balusterGrid.RowDefinitions.Count == 3)
            {
                var listRadComboBox = _balusterGrid.ChildrenOfType<RadComboBox>().Cast<RadComboBox>().ToList();
                if (listRadComboBox.Count == 0)
                {
                    return;
                }

                for (int i = 0; i < listRadComboBox.Count; i++)
                {
                    var itemRow = Grid.GetRow(listRadComboBox[i]);
                    if (itemRow == 1)
                    {
                        string selectedItem = (String)listRadComboBox[i].SelectedItem;
                        listRadComboBox[i].Items.Clear();
                        listRadComboBox[i].Items.Add(RS.PERCENT);
                        listRadComboBox[i].Items.Add(RS.IXRERIO_COUNT);
                        listRadComboBox[i].Items.Add(RS.PER_TREAD);
                        listRadComboBox[i].SelectedItem = selectedItem;
                        return;
                    }
                }
            }
            else
            {
                // Any other count, including no blocks left, rebuilds the doc; with no rows the
                // presenter gets an empty baluster doc.
                UpdateBalustersDoc(false);
            }
        }

        /// <summary>
        /// Remove Fittings Rows
        /// </summary>
        private void RemoveFittings_Clicked(object sender, RoutedEventArgs e)
        {

            // Remove the rows from the grid
            LinkLabelView linkLable = (LinkLabelView)sender;
            // sender is the block's remove link, on the block's first row.
            if (linkLable != null)
            {
                int row = Grid.GetRow(linkLable);

                for (int childIndex = 0; childIndex < _fittingGrid.Children.Count; childIndex++)
                {
                    FrameworkElement ctrl = (FrameworkElement)_fittingGrid.Children[childIndex];
                    int ctrlRow = Grid.GetRow(ctrl);

                    // Remove the row from the Fitting Grid
                    if (ctrlRow == row || ctrlRow == row + 1)
                    {
                        _fittingGrid.Children.Remove(ctrl);
                        // Steps back after each removal because later children shift down one
                        // index.
                        childIndex--;
                    }
                }

                // Remove the corresponding row definition from the grid
                for (int rowIndex = 0; rowIndex < ROWS_PER_FITTING; rowIndex++)
                {
                    // Removing at the same index twice drops both rows of the block, as later
                    // definitions shift up.
                    _fittingGrid.RowDefinitions.RemoveAt(row);
                }

                // Rebuild the grid to fix the rows
                for (int childIndex = 0; childIndex < _fittingGrid.Children.Count; childIndex++)
                {
                    FrameworkElement ctrl = (FrameworkElement)_fittingGrid.Children[childIndex];
                    int ctrlRow = Grid.GetRow(ctrl);
                    if (ctrlRow > row + 1)
                    {
                        // Later blocks move up by two. With blocks at rows 0, 2 and 4, removing
                        // the one at 2 moves rows 4 and 5 to 2 and 3.
                        Grid.SetRow(ctrl, ctrlRow - 2);
                    }
                }

            }

            // Runs after every removal, so the presenter's fittings match the grid, and it gets an
            // empty doc once the last block is gone.
            UpdateFittingsDoc();
        }

        /// <summary>
        /// Fitting type changed
        /// </summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="changedEventArgs">SelectionChangedEventArgs</param>
        private void FittingType_Changed(object sender, System.Windows.Controls.SelectionChangedEventArgs changedEventArgs)
        {
            // Rebuilds the doc first so the reference window is asked to show the newly chosen
            // fitting.
            UpdateFittingsDoc();
            DisplayFittingsItemInfo();
        }

        /// <summary>
        /// Number of balusters changed
        /// </summary>
        /// <param name="sender">RadNumericUpDown</param>
        /// <param name="e">ValueChangedEventArgs</param>
        private void NumBalusters_Changed(object sender, RadRangeBaseValueChangedEventArgs e)
        {
            // Rebuilds the baluster doc from the grid whenever a count changes.
            UpdateBalustersDoc(false);
        }

        /// <summary>
        /// Baluster type changed
        /// </summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="changedEventArgs">SelectionChangedEventArgs</param>
        private void BalusterType_Changed(object sender, System.Windows.Controls.SelectionChangedEventArgs changedEventArgs)
        {
            // The rebuild is skipped while _skipUpdateBalusterDoc is set, but the reference-info
            // request is still made.
            UpdateBalustersDoc(false);
            DisplayBalustersItemInfo();
        }

        /// <summary>
        /// Baluster options changed
        /// </summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void BalusterOptions_Changed(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Option lists are trimmed and spacing boxes set first; the doc is then read from the
            // controls as they stand afterwards.
            ValidateBalusterOptions();
            UpdateBalustersDoc(false);
        }

        /// <summary>
        /// Show the ref win for the clicked control
        /// </summary>
        /// <param name="sender">Got Focus Sender</param>
        /// <param name="e">Event Args</param>
        private void _handrail_GotFocus(object sender, EventArgs e)
        {
            // Each GotFocus handler maps its control to one staircase property, and the request is
            // dropped unless RefWindowOpen is set.
            DisplayHandrailItemInfo();
        }

        /// <summary>
        /// Show the ref win for the clicked control
        /// </summary>
        /// <param name="sender">Got Focus Sender</param>
        /// <param name="e">Event Args</param>
        private void _fittings_GotFocus(object sender, EventArgs e)
        {
            DisplayFittingsItemInfo();
        }

        /// <summary>
        /// Show the ref win for the clicked control
        /// </summary>
        /// <param name="sender">Got Focus Sender</param>
        /// <param name="e">Event Args</param>
        private void _balusters_GotFocus(object sender, EventArgs e)
        {
            DisplayBalustersItemInfo();
        }

        /// <summary>
        /// Show the ref win for the clicked control
        /// </summary>
        /// <param name="sender">Got Focus Sender</param>
        /// <param name="e">Event Args</param>
        private void _newels_GotFocus(object sender, EventArgs e)
        {
            DisplayNewelsItemInfo();
        }

        /// <summary>
        /// Show the ref win for the clicked control
        /// </summary>
        /// <param name="sender">Got Focus Sender</param>
        /// <param name="e">Event Args</param>
        private void _falseCapTreads_GotFocus(object sender, EventArgs e)
        {
            DisplayFalseCapTreadsItemInfo();
        }

        /// <summary>
        /// Show the ref win for the clicked control
        /// </summary>
        /// <param name="sender">Got Focus Sender</param>
        /// <param name="e">Event Args</param>
        private void _shoe_GotFocus(object sender, EventArgs e)
        {
            DisplayRailingShoeItemInfo();
        }

        /// <summary>
        /// Show the ref win for the clicked control
        /// </summary>
        /// <param name="sender">Got Focus Sender</param>
        /// <param name="e">Event Args</param>
        private void _wallCap_GotFocus(object sender, EventArgs e)
        {
            DisplayWallCapItemInfo();
        }

        /// <summary>
        /// Show the ref win for the clicked control
        /// </summary>
        /// <param name="sender">Got Focus Sender</param>
        /// <param name="e">Event Args</param>
        private void _volute_GotFocus(object sender, EventArgs e)
        {
            DisplayVoluteItemInfo();
        }

        /// <summary>
        /// Displays the Fittings Items Info
        /// </summary>
        private void DisplayFittingsItemInfo()
        {
            // Fittings and balusters requests come only from this control's own comboboxes, not
            // from presenter events.
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.FITTINGS);
        }

        /// <summary>
        /// Displays the Balusters Items Info
        /// </summary>
        private void DisplayBalustersItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.BALUSTERS);
        }

        /// <summary>
        /// Displays the Volutes Items Info
        /// </summary>
        private void DisplayVoluteItemInfo()
        {
            // The volute, wall cap, shoe, false cap tread, newel and handrail helpers are also
            // subscribed in Initialize to the presenter's matching events, so presenter requests
            // take the same path.
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.VOLUTE);
        }

        /// <summary>
        /// Displays the Wall Cap Items Info
        /// </summary>
        private void DisplayWallCapItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.RAILING_WALL_CAP);
        }

        /// <summary>
        /// Displays the Railing Shoe Items Info
        /// </summary>
        private void DisplayRailingShoeItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.RAILING_SHOE);
        }

        /// <summary>
        /// Displays the False Cap Treads Items Info
        /// </summary>
        private void DisplayFalseCapTreadsItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.FALSE_CAP_TREADS);
        }

        /// <summary>
        /// Displays the Newels Items Info
        /// </summary>
        private void DisplayNewelsItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.NEWELS);
        }

        /// <summary>
        /// Displays the Handrail Items Info
        /// </summary>
        private void DisplayHandrailItemInfo()
        {
            DisplayLineItemInfo(ReferenceWindow.StaircaseProperty.HANDRAIL);
        }

        /// <summary>
        /// Display the ref win info
        /// </summary>
        /// <param name="prop">property that was clicked</param>
        private void DisplayLineItemInfo(ReferenceWindow.StaircaseProperty prop)
        {
            // Gathers every reference-window request in one place before the RefWindowOpen check.
            InvokeDisplayItemInfo(prop);
        }

        #endregion // Events: UI
    }
}
