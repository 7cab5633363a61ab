/*
 * Handles drag and drop on a folder tree. It checks whether a dragged folder may land on a target,
 * moves dragged photos into a folder's filter, and turns image files dropped from the file system
 * or as virtual files (FileGroupDescriptor plus FileContents) into FileDrop entries.
 * InitializeEvents wires the Telerik drag handlers and two DispatcherTimers, and CleanUpEvents
 * removes them. During a drag, OnDragInitialize records the source, and OnDragOver validates each
 * target through ValidDrop, highlights it, and stores the pointer position that the scroll timer's
 * ScrollTreeView uses to scroll near the edges. OnDrop collects files and starts the error timer,
 * which shows a tooltip for about four seconds when some files were rejected.
 */
namespace Ixrerio.UI.Proj
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;

    using Core.Data;
    using Core.Sys;
    using Core.UI;

    using Telerik.Windows.Controls;
    using Telerik.Windows.DragDrop;
    using Telerik.Windows.DragDrop.Behaviors;

    using Ixrerio.Busi;
    using Ixrerio.Data.Res;
    using Ixrerio.MP.Proj;
    using Ixrerio.MP.Proj.Model.UI;
    using Ixrerio.MP.Proj.Presenter.UI;
    using Ixrerio.UI.Global;

    using IDataObject = System.Windows.IDataObject;
    using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
    using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;

    public partial class FolderTreeView : ControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Distance in pixels above or to the left of the scroll viewer within which the pointer
        /// still triggers edge scrolling, so dragging just outside the tree keeps scrolling it.
        /// </summary>
        private const double SCROLL_TOLERANCE = 75;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Its ticks run ScrollTreeView during a drag; OnDragInitialize and OnDragOver start it and
        /// OnDropCompleted stops it.
        /// </summary>
        public DispatcherTimer ScrollTimer { get { return _scrollTimer; } }
        private DispatcherTimer _scrollTimer;
        /// <summary>
        /// Ticks every 200 ms to count down the rejected-file tooltip; see ShowDragErrorMessage.
        /// </summary>
        private DispatcherTimer _dropErrorTimer;
        private bool _errorMsgVisible;

        /// <summary>
        /// Keeps the tree's tooltip service, the error tooltip's visibility and its open state in
        /// step; setting false closes and hides the tooltip.
        /// </summary>
        public bool ErrorMsgVisible
        {
            get { return _errorMsgVisible; }
            set
            {
                _errorMsgVisible = value;
                RadToolTipService.SetIsEnabled(_folderTree, value);
                _errorToolTip.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                _errorToolTip.IsOpen = value;
                
            }
        }

        /// <summary>
        /// Border brush put on the folder item currently hovered during a drag;
        /// ResetLastHoveredBorder removes it.
        /// </summary>
        private readonly Brush _borderBrush = new SolidColorBrush(new System.Windows.Media.Color { A = 255, R = 100, G = 149, B = 237 });
        /// <summary>
        /// Row height in pixels that GetPosition splits into before, inside and after bands.
        /// </summary>
        private int _itemHeight = 25;
        /// <summary>
        /// Data context of the item where the drag began; IsChildOf compares against it to stop a
        /// folder being dropped onto itself or a descendant.
        /// </summary>
        private object _originalSource;
        /// <summary>
        /// Tree item given the highlight border in OnDragOver, kept so the border can be cleared on
        /// leave or drop.
        /// </summary>
        private object _lastHoveredOver;
        /// <summary>
        /// Collection that held the dragged item: the parent item's ItemsSource, the tree's own
        /// ItemsSource for top-level items, or null when no tree item was hit.
        /// </summary>
        private IList _sourceCollection;
        private ObservableCollection<FileDrop> _fileDrops;
        public IList SourceCollection { get { return _sourceCollection; } set { _sourceCollection = value; } }
        /// <summary>
        /// Created on first read; OnDrop appends one FileDrop for each drop that yields accepted
        /// image files.
        /// </summary>
        public ObservableCollection<FileDrop> FileDrops { get { return _fileDrops ?? (FileDrops = new ObservableCollection<FileDrop>()); } set { _fileDrops = value; } }

        public event Action<object, RoutedEventArgs> TreeSelectionChanged;
        /// <summary>
        /// Last drag position relative to the tree, written by OnDragOver and read by
        /// ScrollTreeView on each tick.
        /// </summary>
        private Point _currPoint;
        /// <summary>
        /// Milliseconds left before the error tooltip hides.
        /// </summary>
        private double _currentErrorMsgDuration;

        /// <summary>
        /// Raised at the start of OnDrop without a null check, so a subscriber must be attached
        /// before any drop.
        /// </summary>
        public event Action StopScrolling;

        /// <summary>
        /// Events are wired after InitializeComponent because they attach to the XAML-created
        /// _folderTree; the error tooltip starts hidden.
        /// </summary>
        public FolderTreeView()
        {
            InitializeComponent();
            InitializeEvents();
            ErrorMsgVisible = false;
        }

        /// <summary>
        /// Forces an arrow cursor for the whole drag and marks the feedback handled so the default
        /// drag cursors are not shown.
        /// </summary>
        private void OnGiveFeedback(
            [NotNull] object sender,
            [NotNull] GiveFeedbackEventArgs args)
        {
            args.SetCursor(Cursors.Arrow);
            args.Handled = true;
        }

        /// <summary>
        /// Starts a drag: the dragged object is the data of the tree item under the pointer, or the
        /// tree's selected item when none was hit.
        /// </summary>
        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            var hitTestResult = e.OriginalSource as RadTreeViewItem ?? (e.OriginalSource as FrameworkElement).ParentOfType<RadTreeViewItem>();
            var draggedElement = hitTestResult != null ? hitTestResult.Item : ((RadTreeView)sender).SelectedItem;

            // The payload carries the dragged object under "DragData", which OnDragOver, ValidDrop
            // and OnDrop read back, plus the drop details shown by the drag visual.
            var dragPayload = DragDropPayloadManager.GeneratePayload(null);

            var dropDetails = new DropIndicationDetails();

            dropDetails.CurrentDraggedItem = draggedElement;

            var item = e.OriginalSource as RadTreeViewItem ?? (e.OriginalSource as FrameworkElement).ParentOfType<RadTreeViewItem>();

            var dragVisual = new DragVisual
            {
                Content = dropDetails,
                ContentTemplate = _folderTree.Resources["_folderDragTemplate"] as DataTemplate
            };

            dragPayload.SetData("DragData", draggedElement);
            dragPayload.SetData("DropDetails", dropDetails);

            e.DragVisual = dragVisual;
            e.DragVisualOffset = e.RelativeStartPoint;
            e.Data = dragPayload;
            e.AllowedEffects = DragDropEffects.All;

            // Records where the drag came from for later checks; _originalSource falls back to the
            // dragged element when no item was hit.
            _originalSource = item != null ? item.DataContext : draggedElement;
            _sourceCollection = item == null ? null : item.ParentItem != null ? (IList)item.ParentItem.ItemsSource : (IList)_folderTree.ItemsSource;

            // Scrolling runs for the whole drag so the tree moves whenever the pointer nears an
            // edge.
            ScrollTimer.Start();
        }

        /// <summary>
        /// Completes a drop onto a folder item: gathers image files into a FileDrop and moves
        /// dragged photos into the folder's filter.
        /// </summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            StopScrolling();

            var validDrop = false;
            var data = DragDropPayloadManager.GetDataFromObject(e.Data, "DragData");
            var dataObject = e.Data as DataObject;
            var medium = new Core.MP.Model.OutlookDataObject(dataObject);
            var files = new List<FileInfo>();
            var targetItem = e.OriginalSource as RadTreeViewItem ?? (e.OriginalSource as FrameworkElement).ParentOfType<RadTreeViewItem>();

            // A drop outside any tree item is swallowed without action.
            if (targetItem == null)
            {
                e.Handled = true;
                return;
            }

            ResetLastHoveredBorder();

            // Only folder items accept drops; any other item is ignored after the highlight is
            // cleared.
            var folder = targetItem.DataContext as Folder;

            if (folder == null)
            {
                return;
            }

            // The filter ID stored with the FileDrop is empty for a folder whose filter is "*" or
            // empty, and the folder's ID otherwise.
            var filterId = folder.Filter != "*" && folder.Filter != "" ? folder.ID : "";

            // handle dropping files from outlook
            if (medium.GetDataPresent("FileGroupDescriptor") && folder.CanDropImages)
            {
                // Each descriptor name is cut to its file name and rewritten in place as a
                // temp-folder path, so GetValidFiles later sees the temp paths; the stream at the
                // same index supplies the content.
                var desc = (string[])medium.GetData("FileGroupDescriptor");
                var contents = (MemoryStream[])medium.GetData("FileContents");

                for (var i = 0; i < desc.Length; i++)
                {
                    desc[i] = Path.Combine(Paths.TempPath, Path.GetFileName(desc[i]));
                    var file = new FileInfo(desc[i]);

                    // Skips any entry whose resolved path does not sit directly in the temp
                    // folder, so nothing is written elsewhere.
                    if (!IsInFolder(file, Paths.TempPath))
                    {
                        continue;
                    }

                    // FileMode.Create overwrites an existing temp file of the same name.
                    using (var output = new FileStream(file.FullName, FileMode.Create))
                    {
                        output.Write(contents[i].ToArray(), 0, contents[i].ToArray().Length);
                    }
                }

                // validDrop receives GetValidFiles' hasInvalid flag, so it is true when at least
                // one file had an unaccepted extension.
                files = GetValidFiles(desc.ToList(), out validDrop);
            }

            // handle dropping files from the file system
            if (dataObject != null && dataObject.ContainsFileDropList())
            {
                // A file-drop list, when present, replaces any files gathered from virtual-file
                // data above.
                files = GetValidFiles(dataObject.GetFileDropList().Cast<string>().ToList(), out validDrop);
            }

            // Starts the tooltip countdown that reports rejected files.
            if (validDrop)
            {
                _dropErrorTimer.Start();
            }

            if (files.Count > 0)
            {
                FileDrops.Add(new FileDrop(files, filterId));
            }

            // When the folder accepts images, dragged photos take this folder's ID as their
            // filter, with folder ID "-1" mapped to an empty filter ID; photos already on this
            // folder are untouched.
            if (data is PhotoObject[] && folder.CanDropImages && folder.CanDropImages)
            {
                var photos = ((PhotoObject[]) data);
                foreach (var photo in photos)
                {
                    if (photo.FilterID != folder.ID)
                    {
                        photo.FilterID = folder.ID == "-1" ? "" : folder.ID;
                    }
                }
            }
        }

        /// <summary>
        /// Removing before adding leaves exactly one DragOver handler on a container that is
        /// prepared more than once.
        /// </summary>
        private void FolderTree_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            DragDropManager.RemoveDragOverHandler(e.PreparedItem, OnDragOver);

            DragDropManager.AddDragOverHandler(e.PreparedItem, OnDragOver);
        }

        /// <summary>
        /// Runs repeatedly while dragging over the tree: records the pointer for scrolling, sets
        /// the allowed effect, and highlights and expands the hovered folder.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            // Copy is the default; None marks an unusable target, and Move is set for photo arrays
            // or file lists.
            e.Effects = DragDropEffects.Copy;
            _currPoint = e.GetPosition(_folderTree);

            if (!ScrollTimer.IsEnabled)
            {
                ScrollTimer.Start();
            }

            var targetItem = e.OriginalSource as RadTreeViewItem ?? (e.OriginalSource as FrameworkElement).ParentOfType<RadTreeViewItem>();
            var data = DragDropPayloadManager.GetDataFromObject(e.Data, "DragData");
            var dataObject = e.Data as DataObject;

            if ((data == null && dataObject == null) || targetItem == null)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            // The pointer's place within the row picks Before, Inside or After, which ValidDrop
            // treats differently for folders.
            var targetPosition = targetItem == null ? DropPosition.Inside : GetPosition(e.GetPosition(targetItem));

            if (targetItem != null && !ValidDrop(targetItem, targetPosition, dataObject))
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            if (targetItem != null && targetItem.Item != _lastHoveredOver)
            {
                if (data is PhotoObject[] || (dataObject != null && dataObject.ContainsFileDropList()))
                {
                    e.Effects = DragDropEffects.Move;
                }

                _lastHoveredOver = targetItem;
                var targetFolder = (Folder)targetItem.Item;

                if (targetFolder != null)
                {
                    // Hovering a collapsed folder that has subfolders expands it so deeper targets
                    // become reachable.
                    if (!targetFolder.Expanded && targetFolder.SubFolders.Count > 0)
                    {
                        targetFolder.Expanded = true;
                    }

                    targetItem.BorderBrush = _borderBrush;
                    targetItem.BorderThickness = new Thickness(1);
                }
            }
        }

        private void OnDragLeave(object sender, DragEventArgs e)
        {
            ResetLastHoveredBorder();
        }

        private void OnDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            ScrollTimer.Stop();
        }

        /// <summary>
        /// Mirrors the tree's selection into each Folder's Selected flag, then forwards the event;
        /// every added or removed item is cast to Folder.
        /// </summary>
        private void ItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var addedItems = e.AddedItems;
            var removedItems = e.RemovedItems;

            if (addedItems != null)
            {
                foreach (Folder folder in addedItems)
                {
                    folder.Selected = true;
                }
            }

            if (removedItems != null)
            {
                foreach (Folder folder in removedItems)
                {
                    folder.Selected = false;
                }
            }

            if (TreeSelectionChanged != null)
            {
                TreeSelectionChanged(sender, e);
            }
        }

        /// <summary>
        /// Marks Delete as handled so the key goes no further along its route from the tree.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// When the first change inserts text at least as long as the default folder name RS.FOLDER
        /// and the box contains that name, all text is selected so typing replaces it.
        /// </summary>
        private void NameTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            var changes = e.Changes;

            if (textBox != null && changes != null
                && changes.Count > 0
                && changes.First().AddedLength >= RS.FOLDER.Length
                && textBox.Text.Contains(RS.FOLDER))
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Tick handler of _dropErrorTimer: the first tick shows the tooltip with 4000 ms left, and
        /// later ticks subtract the 200 ms interval, so after 20 more ticks the timer stops and the
        /// tooltip hides. Restarting the timer while the tooltip is visible continues the old
        /// countdown.
        /// </summary>
        private void ShowDragErrorMessage(object sender, EventArgs e)
        {
            if (!ErrorMsgVisible)
            {
                _currentErrorMsgDuration = 4000;
                ErrorMsgVisible = true;
            }
            else
            {
                var timer = sender as DispatcherTimer;
                _currentErrorMsgDuration -= timer.Interval.Milliseconds;
                
                ErrorMsgVisible = true;
                if (_currentErrorMsgDuration <= 0)
                {
                    timer.Stop();
                    ErrorMsgVisible = false;
                }
            }
        }

        /// <summary>
        /// Converts the pointer into scroll-viewer coordinates; within 40 px of an edge, or up to
        /// 75 px beyond the top or left, the view moves by up to 20 px per tick, scaled by depth.
        /// Example: Y = 20 scrolls up 20 × (20/40) = 10 px; in a 400 px viewer, Y = 390 scrolls
        /// down 20 × (30/40) = 15 px.
        /// </summary>
        private void ScrollTreeView(object sender, EventArgs eventArgs)
        {
            var scrollViewer = _folderTree.ScrollViewer;
            if (scrollViewer != null)
            {
                var gt = scrollViewer.TransformToVisual(_folderTree);
                var screenScrollTopLeftPoint = gt.Transform(new Point(0, 0));
                
                var pointInScrollView = new Point(_currPoint.X - screenScrollTopLeftPoint.X, _currPoint.Y - screenScrollTopLeftPoint.Y);

                double verticalScroll = 0;
                double horizontalScroll = 0;

                if (pointInScrollView.Y > -SCROLL_TOLERANCE && pointInScrollView.Y < 40)
                {
                    verticalScroll = _currPoint.Y;
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - 20 * ((40 - pointInScrollView.Y) / 40));
                }
                else if (pointInScrollView.Y > (scrollViewer.ActualHeight - 40) && pointInScrollView.Y < scrollViewer.ActualHeight)
                {
                    verticalScroll = _folderTree.ActualHeight - _currPoint.Y;
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + 20 * ((40 - (scrollViewer.ActualHeight - pointInScrollView.Y)) / 40));
                }

                if (pointInScrollView.X > -SCROLL_TOLERANCE && pointInScrollView.X < 40)
                {
                    horizontalScroll = _currPoint.X;
                    scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - 20 * ((40 - pointInScrollView.X) / 40));
                }
                else if (pointInScrollView.X > (scrollViewer.ActualWidth - 40) && pointInScrollView.X < scrollViewer.ActualWidth)
                {
                    horizontalScroll = _folderTree.ActualHeight - _currPoint.X;
                    scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + 20 * ((40 - (scrollViewer.ActualWidth - pointInScrollView.X)) / 40));
                }

                // verticalScroll is the pointer's distance from the tree's top or bottom, so the
                // interval grows with that distance: 30 px gives (30/10)*50 + 100 = 250 ms, and
                // horizontal-only scrolling leaves it at 0, giving 100 ms.
                if (verticalScroll > 0 || horizontalScroll > 0)
                {
                    var tickTime = (int) (verticalScroll / 10) * 50 + 100;
                    ScrollTimer.Interval = new TimeSpan(0, 0, 0, 0, tickTime);
                }
            }
        }

        private void SelectAllOnFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Leaving the tree cancels the error tooltip; because it is then hidden, the next timer
        /// start shows it again with a full 4000 ms.
        /// </summary>
        private void LeftTreeView(object sender, MouseEventArgs e)
        {
            if (_dropErrorTimer != null)
            {
                _dropErrorTimer.Stop();
            }
            ErrorMsgVisible = false;
        }

        /// <summary>
        /// Detaches everything InitializeEvents attached; afterwards both timers are null, so
        /// ScrollTimer returns null.
        /// </summary>
        public void CleanUpEvents()
        {
            DragDropManager.RemoveDragInitializeHandler(_folderTree, OnDragInitialize);
            DragDropManager.RemoveDropHandler(_folderTree, OnDrop);
            DragDropManager.RemoveDragLeaveHandler(_folderTree, OnDragLeave);
            DragDropManager.RemoveDragOverHandler(_folderTree, OnDragOver);
            DragDropManager.RemoveGiveFeedbackHandler(_folderTree, OnGiveFeedback);
            DragDropManager.RemoveDragDropCompletedHandler(_folderTree, OnDropCompleted);

            _scrollTimer.Tick -= ScrollTreeView;
            _scrollTimer = null;

            _dropErrorTimer.Tick -= ShowDragErrorMessage;
            _dropErrorTimer = null;

            _folderTree.ItemPrepared -= FolderTree_ItemPrepared;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Handlers are registered with handledEventsToo set to true, so they run even when the
        /// tree's own drag handling marks events handled; both timers start at 200 ms until
        /// ScrollTreeView adjusts the scroll interval.
        /// </summary>
        private void InitializeEvents()
        {
            DragDropManager.AddDragInitializeHandler(_folderTree, OnDragInitialize, true);
            DragDropManager.AddDropHandler(_folderTree, OnDrop, true);
            DragDropManager.AddDragLeaveHandler(_folderTree, OnDragLeave, true);
            DragDropManager.AddDragOverHandler(_folderTree, OnDragOver, true);
            DragDropManager.AddGiveFeedbackHandler(_folderTree, OnGiveFeedback, true);
            DragDropManager.AddDragDropCompletedHandler(_folderTree, OnDropCompleted, true);

            _scrollTimer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 200) };
            _scrollTimer.Tick += ScrollTreeView;

            _dropErrorTimer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 200) };
            _dropErrorTimer.Tick += ShowDragErrorMessage;

            _folderTree.ItemPrepared += FolderTree_ItemPrepared;
        }

        /// <summary>
        /// True only when the file's directory equals the given folder, compared as full paths and
        /// ignoring case and trailing separators; files in subfolders fail. An empty folder means
        /// the current directory.
        /// </summary>
        private static bool IsInFolder(FileInfo file, string folder)
        {
            var baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var fileDir = (file.DirectoryName ?? "")
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(fileDir, baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Keeps files whose upper-cased extension appears in
        /// ImageViewerControlModel.VALID_EXTENSIONS, and hasInvalid reports whether any were
        /// dropped; an empty list returns empty with hasInvalid false.
        /// </summary>
        private List<FileInfo> GetValidFiles(List<string> files, out bool hasInvalid)
        {
            hasInvalid = false;
            var validFiles = new List<FileInfo>();
            FileInfo fileInfo;
            foreach (var file in files)
            {
                fileInfo = new FileInfo(file);
                if (ImageViewerControlModel.VALID_EXTENSIONS.Contains(fileInfo.Extension.ToUpper()))
                {
                    validFiles.Add(fileInfo);
                }
                else
                {
                    hasInvalid = true;
                }
            }
            return validFiles;
        }

        /// <summary>
        /// Decides whether the payload may land at this position on the target item. File-drop
        /// lists are accepted on any folder item, folders and photo arrays get the checks below,
        /// and any other payload is allowed.
        /// </summary>
        private bool ValidDrop(RadTreeViewItem targetItem, DropPosition position, object data)
        {
            var dragData = DragDropPayloadManager.GetDataFromObject(data, "DragData");
            var draggedFolder = dragData as Folder;
            var targetFolder = (targetItem as FrameworkElement).DataContext as Folder;

            var dataObject = data as DataObject;

            if (dataObject != null && dataObject.ContainsFileDropList() && targetFolder != null)
            {
                return true;
            }

            // trying to move a folder
            if (dragData is Folder)
            {
                // trying to put a folder in one of its subfolders
                if (IsChildOf(targetItem, _originalSource) || !targetFolder.CanDropFolders)
                {
                    return false;
                }

                // Only editable folders may be moved.
                if (!draggedFolder.Editable)
                {
                    return false;
                }

                var message = "";

                // trying to drag into a location where the name is already taken
                if (position != DropPosition.Inside 
                    && (targetFolder.ParentFolder == null
                    || !targetFolder.ParentFolder.FolderNameValid(draggedFolder.Name, draggedFolder, out message)
                    || !targetFolder.ParentFolder.CanDropFolders))
                {
                    return false;
                }
                
                // This check runs for every position, so even a Before or After drop needs the
                // name to be valid inside the target folder itself.
                if (!targetFolder.FolderNameValid(draggedFolder.Name, draggedFolder, out message))
                {
                    return false;
                }
            }

            if (dragData is PhotoObject[])
            {
                if (targetFolder == null)
                {
                    return false;
                }

                if (!targetFolder.CanDropImages)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Walks up from the drop target through ParentItem, starting with the target itself; true
        /// means the target is the dragged source or lies inside it.
        /// </summary>
        private bool IsChildOf(RadTreeViewItem dropTarget, object originalSource)
        {
            for (var parent = dropTarget; parent != null; parent = parent.ParentItem)
            {
                if (parent.DataContext == originalSource)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// With the 25 px row height and integer division, Y &lt; 6 is Before, Y &gt; 18 is After,
        /// and 6 to 18 is Inside.
        /// </summary>
        private DropPosition GetPosition(Point point)
        {
            if (point.Y < _itemHeight / 4)
            {
                return DropPosition.Before;
            }

            if (point.Y > _itemHeight * 3 / 4)
            {
                return DropPosition.After;
            }

            return DropPosition.Inside;
        }

        /// <summary>
        /// Clears the highlight border from the last hovered item and forgets that item; does
        /// nothing when no item is stored.
        /// </summary>
        private void ResetLastHoveredBorder()
        {
            var lastHoveredItem = _lastHoveredOver as RadTreeViewItem;

            if (lastHoveredItem != null)
            {
                lastHoveredItem.BorderBrush = null;
                lastHoveredItem.BorderThickness = new Thickness();
                _lastHoveredOver = null;
            }
        }
    }
}
