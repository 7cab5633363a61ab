/*
 * Shows the predefined sketch symbols of the presenter's host as a tree that fills as it expands,
 * either as named list entries or as grids of thumbnail buttons. Initialize stores the presenter
 * and builds the top level from the symbol descriptions, which are split on '|' into path
 * segments; expanding a node makes LoadPredefinedSymbols add the next segment below it and the
 * symbols whose description equals the node's full path. Clicking a symbol in either form passes
 * its Id to the presenter. ChangeSymbolView swaps the two forms and keeps the inactive one in
 * dictionaries, and ResizeLayout reflows the thumbnail grids when the tiles per row change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Sketch.Interface;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;
using System.Windows.Data;
using Core.Sys.Drawing;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls.RibbonView;

namespace Ixrerio.UI.EWD
{
    public partial class SketchSymbolsView : ControlBase, IViewControl<SketchSymbolsPresenter, SketchSymbolsModel>
    {
        #region - private member -

        private SketchSymbolsPresenter _presenter;         //!< Presenter for this view
        /// <summary>
        /// Each tile column is this wide, and each tile row is the fixed 40 pixels used in the
        /// height sums below.
        /// </summary>
        private double _singleColumnWidth = 38;            //!< Fixed pixel width value for a single image column
        private RadTreeViewItem _noneNode;                 //!< "NONE" symbol item
        /// <summary>
        /// Set when a thumbnail grid is built or the layout is resized; ResizeLayout reflows the
        /// grids only when its newly computed count differs from this one.
        /// </summary>
        private int _tilesPerRow;                          //!< Amount of tiles per row
        /// <summary>
        /// Starts false, so symbols are shown as list entries until ChangeSymbolView(true) is
        /// called. LoadPredefinedSymbols reads it to choose which form to build.
        /// </summary>
        private bool _thumbView;                           //!< true if thumbnail view is opened instead of list view
        /// <summary>
        /// Keyed by the Tag of a top-level category; stays null until the view is first switched
        /// from thumbnails to list.
        /// </summary>
        private Dictionary<String, Grid> _inactiveGridView;                //!< Backup of grid layout controls that are loaded in list view
        /// <summary>
        /// Keyed by the Tag of a top-level category; stays null until the view is first switched
        /// from list to thumbnails.
        /// </summary>
        private Dictionary<String, List<RadTreeViewItem>> _inactiveListView; //!< Backup of list layout controls that are loaded in thumbnail view
        /// <summary>
        /// Collects every thumbnail button created, including those in grids that are saved but not
        /// shown, so CleanUpControl can detach their Click handlers. It is never emptied.
        /// </summary>
        private List<RadRibbonButton> _symButtons;

        #endregion

        //----------------------------------------------------------------

        #region - construction / inititialization -

        /// <summary>
        /// Constructor
        /// </summary>
        public SketchSymbolsView()
        {
            // LanguageReplacer runs after InitializeComponent, so the elements from the markup
            // already exist when it is called.
            InitializeComponent();
            
            LanguageReplacer.Replace(this);
            
            var binding = new Binding("IsEnabled");
            var setter = new Setter(IsEnabledProperty, binding); 

            _symButtons = new List<RadRibbonButton>();
            
        }

        //----------------------------------------------------------------

        /// <summary>
        /// Initialize this view
        /// </summary>
        /// /// <param name="presenter">
        /// THe presenter tied to this view
        /// </param>
        public void Initialize(SketchSymbolsPresenter presenter)
        {
            // Must be called before any member that uses _presenter, CleanUpControl included,
            // because _presenter stays null until here.
            _presenter = presenter;
            _presenter.YesNoQuestion += AskYesNoQuestion;

            DataContext = _presenter;
            // Comes last, because loading reads the presenter's Host.
            LoadPredefinedSymbolCategories();
        }

        //----------------------------------------------------------------

        public override void CleanUpControl()
        {
            // Detaches the handler attached in Initialize.
            _presenter.YesNoQuestion -= AskYesNoQuestion;

            if (_symButtons != null)
            {
                // Goes through every button ever created, so buttons in grids that are currently
                // detached from the tree are covered too.
                foreach (RadRibbonButton b in _symButtons)
                {
                    b.Click -= Thumbnail_Selected;
                }
            }

            base.CleanUpControl();
        }
        

        #endregion

        //----------------------------------------------------------------

        #region - show symbols within tree -

        /// <summary>
        /// Load symbol categories for first treeview level
        /// </summary>
        private void LoadPredefinedSymbolCategories()
        {

            // get host for caching symbol information
            IHost iHost = _presenter.Host;

            _noneNode = new RadTreeViewItem();
            _noneNode.Header = "NONE";
            _noneNode.Tag = 0;


            // The tree is filled inside the callback passed to the cache, once the cache hands
            // over the array of all symbols.
            SymbolCache.GetInitialSymbolInfoAsync(iHost, delegate(SymObject[] allSymbols)
            {
                List<String> allCategories = new List<string>();

                foreach (SymObject sym in allSymbols)
                {
                    String category = sym.Description;
                    // Collects each distinct non-empty description once.
                    if (!String.IsNullOrEmpty(category) && (!allCategories.Contains(category)))
                    {
                        allCategories.Add(category);
                    }
                }

                // Sorting places descriptions with the same first segment next to each other, so
                // comparing with lastCategory adds one node per segment. For example,
                // "Walls|Doors" and "walls|Windows" both give "walls" and produce a single "Walls"
                // node.
                allCategories.Sort();

                int numCategories = allCategories.Count;
                String lastCategory = "";

                for (int x = 0; x < numCategories; x++)
                {
                    String category = allCategories[x];
                    if (!String.IsNullOrEmpty(category))
                    {
                        // Only the first segment is used at this level. It is lowercased, and the
                        // lowercase form goes into Tag, so the paths built from Tags later are
                        // lowercase too.
                        String[] parts = category.ToLower().Split('|');
                        String name = parts[0];

                        if (!lastCategory.Equals(name))
                        {
                            RadTreeViewItem secondNode = new RadTreeViewItem();

                            // Each word of the name is capitalised for the header. An empty word,
                            // for example from two spaces in a row, is kept as it is.
                            String[] names = name.Split();
                            String firstName = names[0];
                            secondNode.Header = CapitalizeWord(firstName);

                            for (int y = 1; y < names.Length; y++)
                            {
                                firstName = names[y];
                                secondNode.Header += " " + CapitalizeWord(firstName);
                            }
                            
                            // A category is marked by load on demand. Expanding it raises
                            // _listView_LoadOnDemand, and Symbol_Selected uses this flag to tell
                            // categories from symbols.
                            secondNode.IsLoadOnDemandEnabled = true;
                            secondNode.Tag = name;
                            lastCategory = name;

                            _listView.Items.Add(secondNode);
                        }
                    }
                }



            });

            
        }

        /// <summary>
        /// Capitalises the first letter of a word of a category name; an empty word is returned
        /// as it is.
        /// </summary>
        private static string CapitalizeWord(string word)
        {
            // For example, "doors" becomes "Doors"; the rest of the word is left as it is.
            return word.Length > 0 ? word.Substring(0, 1).ToUpper() + word.Substring(1) : word;
        }

        //----------------------------------------------------------------

        /// <summary>
        /// Initiate loading of selected node
        /// </summary>
        private void _listView_LoadOnDemand(object sender, RadRoutedEventArgs e)
        {
            RadTreeViewItem node = e.Source as RadTreeViewItem;

            if (node != null)
            {
                LoadPredefinedSymbols(node, delegate(RadTreeViewItem loadedNode)
                {
                    
                    // The callback runs once per load, whether or not symbols were found, and
                    // clears the loading state of the expanded node.
                    loadedNode.IsLoadingOnDemand = false;
                    
                });
            }
        }

        //----------------------------------------------------------------


        /// <summary>
        /// Load symbols of selected category
        /// </summary>
        private void LoadPredefinedSymbols(RadTreeViewItem node, Action<RadTreeViewItem> complete)
        {

            // get host for caching symbol information
            IHost host = _presenter.Host;

            // Builds the full lowercase path from the Tags of this node and its ancestors. A node
            // "b" under "a" gives cat "a|b" and totalCats 2, the number of path segments.
            String cat = node.Tag as String;
            int totalCats = 1;


            RadTreeViewItem tempNode = node.ParentItem;
            while (tempNode != null)
            {
                cat = tempNode.Tag as String + "|" + cat;

                tempNode = tempNode.ParentItem;
                totalCats++;
            }

            

            SymbolCache.GetInitialSymbolInfoAsync(host, delegate(SymObject[] allSymbols)
            {
                #region create submenu symbols

                List<String> allCategories = new List<string>();

                foreach (SymObject sym in allSymbols)
                {
                    String category = sym.Description;
                    if (!String.IsNullOrEmpty(category) && !allCategories.Contains(category))
                    {
                        allCategories.Add(category);
                    }
                }

                allCategories.Sort();

                // Keeps only the descriptions below this path. With cat "a|b", "A|B|C" and
                // "a|b|c|d" stay, while "a|b" itself and "a|bc" are removed.
                allCategories.RemoveAll(delegate(String category)
                {
                    return !category.ToLower().StartsWith(cat + "|");
                });

                String lastCategory = "";

                int arrayLength = allCategories.Count;
                for (int x = 0; x < arrayLength; x++)
                {
                    String category = allCategories[x];

                    String[] parts = category.ToLower().Split('|');

                    // The segment at index totalCats is the next level down, so "a|b|c|d" under
                    // "a|b" contributes "c".
                    if (parts.Length != totalCats)
                    {
                        String name = parts[totalCats];

                        // As at the top level, the sorted order lets one comparison with the
                        // previous segment drop the duplicates.
                        if (!lastCategory.Equals(name))
                        {
                            RadTreeViewItem secondNode = new RadTreeViewItem();

                            String[] names = name.Split();
                            String firstName = names[0];
                            secondNode.Header = CapitalizeWord(firstName);

                            for (int y = 1; y < names.Length; y++)
                            {
                                firstName = names[y];
                                secondNode.Header += " " + CapitalizeWord(firstName);
                            }

                            secondNode.IsLoadOnDemandEnabled = true;
                            secondNode.Tag = name;
                            lastCategory = name;
                            
                            node.Items.Add(secondNode);
                        }
                    }

                }

                #endregion

                #region create final symbols



                // The symbols of this node are those whose description equals the whole path
                // exactly. A symbol with an empty name is left out.
                List<SymObject> symInCat = new List<SymObject>();

                foreach (SymObject sym in allSymbols)
                {
                    // The path built from Tags is lowercase, so descriptions are compared in
                    // lowercase.
                    if ((sym.Description != null) && (sym.Description.ToLower().Equals(cat)) && (!String.IsNullOrEmpty(sym.Name)))
                    {
                        symInCat.Add(sym);
                    }
                }

                // Sorting by Id also fixes the order of the tiles and of the list entries.
                symInCat.Sort(delegate(SymObject sym1, SymObject sym2)
                {
                    return sym1.Id.CompareTo(sym2.Id);
                });

                int symsInCat = symInCat.Count;
                // With no symbols, the else branch calls complete directly, so the node does not
                // stay in its loading state.
                if (symsInCat > 0)
                { 
                    if (_thumbView)
                    {
                        Grid dataGrid = new Grid();
                        dataGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                        // The available width is the node width minus 95 pixels, and at least one
                        // column. A node 300 wide gives 205 / 38 = 5.39, which is 5 tiles.
                        double curWidth = node.ActualWidth - 95;
                        if (curWidth < _singleColumnWidth)
                        {
                            curWidth = _singleColumnWidth;
                        }
                        // Convert.ToInt32 rounds to the nearest integer and rounds ties to even,
                        // so a width of 95 / 38 = 2.5 becomes 2.
                        _tilesPerRow = Convert.ToInt32(curWidth / _singleColumnWidth);

                        // The number of rows is rounded up and each row is 40 pixels high. For
                        // example, 7 symbols at 3 per row give 2 + 1 = 3 rows and a height of 120.
                        dataGrid.Height = (symsInCat / _tilesPerRow + (symsInCat % _tilesPerRow == 0 ? 0 : 1)) * 40;
                        dataGrid.ShowGridLines = false;

                        int curTile = 0;
                        for (int z = 0; z < symsInCat; z++)
                        {
                            SymObject curSymbol = symInCat[z];

                            // A row is added whenever a tile starts a new row, that is at tiles 0,
                            // n, 2n and so on.
                            if (curTile % _tilesPerRow == 0)
                            {
                                // add new row to grid
                                dataGrid.RowDefinitions.Add(new RowDefinition());
                            }

                            // Columns are only added during the first row. If there are fewer
                            // symbols than tiles per row, the grid has fewer columns: 2 symbols at
                            // 5 per row give 2 columns.
                            if (curTile < _tilesPerRow)
                            {
                                // add a column to grid for each tile
                                dataGrid.ColumnDefinitions.Add(new ColumnDefinition());
                            }

                            RadRibbonButton symButton = new RadRibbonButton();
                            symButton.Click += Thumbnail_Selected;
                            // Tile 7 at 3 per row goes to row 2, column 1.
                            symButton.SetValue(Grid.RowProperty, curTile / _tilesPerRow);
                            symButton.SetValue(Grid.ColumnProperty, curTile % _tilesPerRow);                      

                            curTile++;
                            // The Id is boxed into Tag, and Thumbnail_Selected reads it back from
                            // there.
                            symButton.Tag = curSymbol.Id;

                            dataGrid.Children.Add(symButton);
                            _symButtons.Add(symButton);

                            //always call last for each category, so allow calling complete afterwards
                            int innerZ = z;
                            SymbolCache.GetSymbolByIdAsync(curSymbol.Id, host, delegate(SymObject fullSymbol) 
                            { 
                                BitmapImage bmi = null;
                                byte[] imageBits = fullSymbol.Thumbnail;

                                // Without thumbnail bytes, the button keeps its default size and
                                // shows no image.
                                if ((imageBits != null) && (imageBits.Length > 0))
                                {
                                    bmi = XImage.GetBitmapImageFromByteArray(imageBits);
                                    symButton.LargeImage = bmi;
                                    symButton.Size = ButtonSize.Large;
                                }
                                // Only the callback of the symbol that is last in Id order calls
                                // complete.
                                if (innerZ == symsInCat - 1)
                                {
                                    complete(node);
                                }
                                
                            });
                        }

                        // The grid goes into the node's items after any subcategory nodes added
                        // above.
                        node.Items.Add(dataGrid);
                    }
                    else
                    {
                        for (int z = 0; z < symsInCat; z++)
                        {
                            SymObject curSymbol = symInCat[z];
                            
                            // The entry does not enable load on demand, which is how
                            // Symbol_Selected recognises it as a symbol.
                            RadTreeViewItem child = new RadTreeViewItem();
                            child.Header = curSymbol.Name;
                            child.Tag = curSymbol.Id;
                            node.Items.Add(child);

                            //always call last for each category, so allow calling complete afterwards
                            int innerZ = z;
                            SymbolCache.GetSymbolByIdAsync(curSymbol.Id, host, delegate(SymObject fullSymbol)
                            {
                                BitmapImage bmi = null;
                                byte[] imageBits = fullSymbol.Thumbnail;

                                if ((imageBits != null) && (imageBits.Length > 0))
                                {
                                    bmi = XImage.GetBitmapImageFromByteArray(imageBits);
                                }
                                // The entry gets a null image when the symbol has no thumbnail
                                // bytes.
                                child.DefaultImageSrc = bmi;
                                
                                if (innerZ == symsInCat - 1)
                                {
                                    complete(node);
                                }
                            });
                        }
                    }
                }
                else
                {
                    complete(node);
                }

                #endregion
                
            });


        }

        //----------------------------------------------------------------

        /// <summary>
        /// Resize the layout, e.g. when window is re-sized
        /// </summary>
        private void ResizeLayout()
        {
            // The method does nothing unless the tree's parent is a StackPanel.
            StackPanel sp = _listView.Parent as StackPanel;
            if (sp != null)
            {
                _listView.Height = sp.ActualHeight;

                if (_thumbView)
                {
                    // This uses the StackPanel's width, while building a grid uses the width of
                    // the category node. The subtraction and clamp are the same as in
                    // LoadPredefinedSymbols.
                    double curWidth = sp.ActualWidth - 95;
                    if (curWidth < _singleColumnWidth)
                    {
                        curWidth = _singleColumnWidth;
                    }
                    int curTilesPerRow = Convert.ToInt32(curWidth / _singleColumnWidth);

                    if (curTilesPerRow != _tilesPerRow)
                    {
                        
                        // The items visited are the direct children of top-level categories; a
                        // Grid among them is a thumbnail layout.
                        foreach (RadTreeViewItem categoryCont in _listView.Items)
                        {
                            //go through each loaded category container
                            foreach(Object item in categoryCont.Items)
                            { 
                            //gridContainer != null are grid layout of symbols in thumbview

                                Grid gridContainer = item as Grid;
                                if (gridContainer != null)
                                {
                                    List<Telerik.Windows.Controls.RadRibbonButton> allButtons = new List<Telerik.Windows.Controls.RadRibbonButton>();

                                    
                                    //update container height
                                    gridContainer.Height = (gridContainer.Children.Count / curTilesPerRow + (gridContainer.Children.Count % curTilesPerRow == 0 ? 0 : 1)) * 40;
                                    
                                    //save old buttons
                                    for (int i = 0; i < gridContainer.Children.Count; i++)
                                    {
                                        Telerik.Windows.Controls.RadRibbonButton symButton = gridContainer.Children[i] as Telerik.Windows.Controls.RadRibbonButton;
                                        if (symButton != null)
                                        {
                                            allButtons.Add(symButton);
                                        }
                                    }

                                    // The buttons are removed before being added again, because a
                                    // WPF element can belong to only one panel at a time.
                                    gridContainer.Children.Clear();
                                    gridContainer.RowDefinitions.Clear();
                                    gridContainer.ColumnDefinitions.Clear();

                        
                                    //add number of column defs
                                    for (int i = 0; i < curTilesPerRow; i++)
                                    {
                                        // Unlike the first build, every column is added here, even
                                        // when there are fewer buttons than tiles per row.
                                        gridContainer.ColumnDefinitions.Add(new ColumnDefinition());
                                    }

                                    //add number of row defs
                                    for (int i = 0; i < (allButtons.Count / curTilesPerRow + (allButtons.Count % curTilesPerRow == 0 ? 0 : 1)); i++)
                                    {
                                        gridContainer.RowDefinitions.Add(new RowDefinition());
                                    }

                                    //position the symbols in the grid layout
                                    for (int i = 0; i < allButtons.Count; i++)
                                    {
                                        // The buttons keep their order: button i goes to row i / n
                                        // and column i % n.
                                        allButtons[i].SetValue(Grid.RowProperty, i / curTilesPerRow);
                                        allButtons[i].SetValue(Grid.ColumnProperty, i % curTilesPerRow);

                                        gridContainer.Children.Add(allButtons[i]);
                                    }

                                }
                            }
                        }
                    }
                    // Stored even when nothing changed, so the next resize compares against the
                    // current count.
                    _tilesPerRow = curTilesPerRow;
                }
            }
        }

        //----------------------------------------------------------------

        /// <summary>
        /// Window changed it's size
        /// </summary>
        private void stackPanel1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResizeLayout();
        }

        //----------------------------------------------------------------

        /// <summary>
        /// Switch between list view and thumbnail view
        /// </summary>
        public void ChangeSymbolView(bool isChecked)
        {
            // Asking for the view that is already shown changes nothing.
            if (_thumbView == isChecked)
            {
                //requested view is already the current view
                return;
            }

            // Set before reloading, because LoadPredefinedSymbols reads _thumbView to decide which
            // form to build.
            _thumbView = isChecked;

            if (isChecked)
            {
                /* currently in list view: leave all loaded content intact
                 * switch to thumbnail view and realign layout
                 */
                _inactiveListView = new Dictionary<String, List<RadTreeViewItem>>();
                // Saves the current children of each top-level category; deeper levels are kept as
                // children of these items.
                foreach (RadTreeViewItem catCont in _listView.Items)
                {
                    _inactiveListView[catCont.Tag as String] = new List<RadTreeViewItem>();
                    foreach (RadTreeViewItem sub in catCont.Items)
                    {
                        _inactiveListView[catCont.Tag as String].Add(sub);
                    }
                }
                if (_inactiveGridView == null)
                {
                    /* no previous grid view available:
                     * all loaded content is layouted as list
                     */
                    foreach (RadTreeViewItem catCont in _listView.Items)
                    {
                        if (catCont.Items.Count > 0)
                        {
                            // Only categories that have content are cleared and loaded again in
                            // the new form. Categories that were never expanded are left empty.
                            catCont.Items.Clear();
                            LoadPredefinedSymbols(catCont, delegate(RadTreeViewItem loadedNode)
                            {
                                loadedNode.IsLoadingOnDemand = false;

                            });
                        }
                    }
                }
                else
                {
                    /* layout content as before, but switch back from list to grid
                     */
                    foreach (RadTreeViewItem catCont in _listView.Items)
                    {
                        // Recorded before clearing, because it decides whether a category without
                        // a saved grid gets loaded again.
                        bool hadContent = catCont.Items.Count > 0;
                        catCont.Items.Clear();
                        // Categories that had a grid when the grid view was saved get it back;
                        // the others are loaded again if they had content.
                        if (_inactiveGridView.ContainsKey(catCont.Tag as String))
                        {
                            catCont.Items.Add(_inactiveGridView[catCont.Tag as String]);
                        }
                        else if (hadContent)
                        {
                            LoadPredefinedSymbols(catCont, delegate(RadTreeViewItem loadedNode)
                            {
                                loadedNode.IsLoadingOnDemand = false;
                            });
                        }
                    }
                }
                // Run after the switch, so the grids match the current width.
                ResizeLayout();
            }
            else
            {
                //currently in thumbnail view: leave all loaded content intact
                _inactiveGridView = new Dictionary<String, Grid>();
                foreach (RadTreeViewItem catCont in _listView.Items)
                {
                    foreach (Object item in catCont.Items)
                    {
                        Grid gridContainer = item as Grid;
                        //grid layout container exists for each category
                        if (gridContainer != null)
                        {
                            // If a category holds more than one grid, the last one found is the
                            // one kept.
                            _inactiveGridView[catCont.Tag as String] = gridContainer;
                        }
                    }
                }
                if (_inactiveListView == null)
                {
                    /* no previous list view available:
                     * all loaded content is layouted as grid
                     */
                    foreach (RadTreeViewItem catCont in _listView.Items)
                    {
                        if (catCont.Items.Count > 0)
                        {
                            catCont.Items.Clear();
                            LoadPredefinedSymbols(catCont, delegate(RadTreeViewItem loadedNode)
                            {
                                loadedNode.IsLoadingOnDemand = false;

                            });
                        }
                    }
                }
                else
                {
                    /* layout content as before, but switch back from grid to list
                     */
                    foreach (RadTreeViewItem catCont in _listView.Items)
                    {
                        bool hadContent = catCont.Items.Count > 0;
                        catCont.Items.Clear();
                        // A category whose Tag was not saved, or was saved empty, when the list
                        // view was stored is loaded again if it had content.
                        List<RadTreeViewItem> saved;
                        // Only a non-empty saved list is put back; any other category that had
                        // content is loaded again.
                        if (_inactiveListView.TryGetValue(catCont.Tag as String, out saved) && saved.Count > 0)
                        {
                            foreach (RadTreeViewItem sub in saved)
                            {
                                catCont.Items.Add(sub);
                            }
                        }
                        else if (hadContent)
                        {
                            LoadPredefinedSymbols(catCont, delegate(RadTreeViewItem loadedNode)
                            {
                                loadedNode.IsLoadingOnDemand = false;
                            });
                        }
                    }
                }
            }
        }

        #endregion

        //----------------------------------------------------------------

        #region - events -

        /// <summary>
        /// User clicked on one of the predefined symbols
        /// </summary>
        private void Thumbnail_Selected(object sender, RoutedEventArgs e)
        {
            RadRibbonButton rButton = sender as RadRibbonButton;
            if (rButton != null)
            {
                // The unboxing cast needs Tag to hold a boxed int, which is the symbol Id stored
                // when the button was created.
                int symId = (int)rButton.Tag;
                // The same Id goes to OnImageSelected as a uint and to InsertGraphicClicked as an
                // int.
                _presenter.OnImageSelected((uint)symId);
                _presenter.InsertGraphicClicked(symId);
            }
        }

        //----------------------------------------------------------------

        /// <summary>
        /// User selected a symbol by clicking on its name
        /// </summary>
        private void Symbol_Selected(object sender, RadRoutedEventArgs e)
        {
            // The sender is cast without a check, so this handler must be attached to a
            // RadTreeView.
            RadTreeView agv = (RadTreeView)sender;
            if (agv.SelectedValue is RadTreeViewItem)
            {
                RadTreeViewItem lvItem = (RadTreeViewItem)agv.SelectedValue;
                // Category nodes are skipped, so only symbol entries insert a graphic.
                if (!lvItem.IsLoadOnDemandEnabled)
                {
                    int symId = (int)lvItem.Tag;
                    _presenter.OnImageSelected((uint)symId);
                    _presenter.InsertGraphicClicked(symId);

                    // Clearing the selection leaves no symbol marked as selected after it has been
                    // inserted.
                    lvItem.IsSelected = false;
                }
           }
         }
        
        #endregion

    }
}
