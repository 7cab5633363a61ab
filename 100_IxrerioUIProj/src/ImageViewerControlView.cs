/*
 * A WPF window that shows a presenter's images in a list box beside a folder tree, and that keeps
 * the presenter's HasChanged flag current. The constructor wires the list box drag handlers and
 * two timers. OnInitialize, which reads the _presenter field rather than its argument, connects
 * presenter callbacks and subscribes to PropertyChanged and CollectionChanged on each photo and
 * folder; CleanUpEvents, raised by the presenter's WindowClosedEvent, undoes that wiring and drops
 * both timers. Dragging selected photos reorders them through the presenter and auto-scrolls the
 * list while the pointer is near its edges. Dropped files are filtered by extension, and a timed
 * tooltip reports rejected files.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.WPF;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.UI.Converters;
using Ixrerio.UI.Global;
using DataObject = System.Windows.DataObject;
using MessageBox = System.Windows.MessageBox;

namespace Ixrerio.UI.Proj
{
	public partial class ImageViewerControlView : ImageViewerControlViewWrapper
	{
		public string ErrorToolTipText
		{
			get { return _presenter.ErrorToolTipText; }
		}

		/// <summary>
		/// Height in pixels of the zone at the top and bottom of the list box in which a drag
		/// auto-scrolls. ScrollListBox also uses it as a multiplier when it sets the timer
		/// interval.
		/// </summary>
		private const double SCROLL_TOLERANCE = 50;
		/// <summary>
		/// Pixels scrolled on each auto-scroll tick.
		/// </summary>
		private const double SCROLL_OFFSET = 1;
		/// <summary>
		/// Milliseconds the drop error tooltip stays up, counted down by the _dropErrorTimer
		/// interval in ShowDragErrorMessage.
		/// </summary>
		private const double DISPLAY_TIME = 4000;

		/// <summary>
		/// KeyUpPrevNextImage fires only when exactly these modifiers are held, so Alt+Shift+Down
		/// does nothing.
		/// </summary>
		private ModifierKeys _reqdModifierKeys = ModifierKeys.Alt;
		private Key _nextTrigger = Key.Down;
		private Key _previousTrigger = Key.Up;
		/// <summary>
		/// Set by ListBoxDragOver when the pointer is in the lower half of the hovered item, then
		/// read by ListBoxDrop to place the first dragged photo after that item instead of before
		/// it.
		/// </summary>
		private bool _insertAfter;
		private bool _errorMsgVisible;
		/// <summary>
		/// Auto-scroll timer, started by ListBoxDragInitialize and stopped by StopScrolling.
		/// ScrollListBox rewrites its interval on each tick.
		/// </summary>
		private DispatcherTimer _timer;
		private DispatcherTimer _dropErrorTimer;
		/// <summary>
		/// Pointer Y relative to the list box, last recorded by ListBoxDragOver. A value of 0 is
		/// treated as "no position" by ScrollListBox.
		/// </summary>
		private double _verticalPosition;
		/// <summary>
		/// Remaining display time of the error tooltip in milliseconds, reset to DISPLAY_TIME when
		/// it first shows.
		/// </summary>
		private double _currentErrorMsgDuration;

		public bool ErrorMsgVisible
		{
			get { return _errorMsgVisible; }
			// Enabling the folder tree's tooltip service, the tooltip's visibility and its open
			// state are switched together, so one assignment shows or hides the error completely.
			set
			{
				_errorMsgVisible = value;
				RadToolTipService.SetIsEnabled(_folderTree, value);
				_errorToolTip.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
				_errorToolTip.IsOpen = value;
			}
		}

		public ImageViewerControlView()
		{
			InitializeComponent();
			InitializeDragAndDrop();
			SizeToContent = SizeToContent.Manual;
			ErrorMsgVisible = false;
			// 200 ms is only the starting interval; ScrollListBox shortens or lengthens it
			// according to how close the pointer is to an edge.
			_timer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 200) };
			_timer.Tick += ScrollListBox;
			_dropErrorTimer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 300) };
			_dropErrorTimer.Tick += ShowDragErrorMessage;

			//binding to style for not writable container
			var binding = new Binding("IsEnabled");
			// A Binding with no source resolves against each item container's DataContext, which
			// is its photo. Each container's IsEnabled therefore follows the IsEnabled property of
			// its own item.
			var setter = new Setter(IsEnabledProperty, binding);
			_listBox.ItemContainerStyle.Setters.Add(setter);
		}

		protected override void OnInitialize([NotNull] ImageViewerControlPresenter presenter)
		{
			_presenter.GetWindowInfo += GetWindowInfo;
			_presenter.ShowOpenFileDialog += ShowOpenFileDialog;
			_presenter.ShowSaveFileDialog += ShowSaveFileDialog;
			_presenter.RotateImage += PhotoObjectToRotatedImageConverter.RotateImage;
			_presenter.EditAnnotations += EditAnnotations;
			_presenter.WindowClosedEvent += CleanUpEvents;
			_presenter.SelectedItemsDeleted += SelectedItemsDeleted;
			_folderTree.TreeSelectionChanged += FolderClicked;
			_folderTree.StopScrolling += StopScrolling;
			_folderTree.FileDrops.CollectionChanged += ImageFilesDropped;
			// Photos present now are subscribed here; later ones are subscribed through the
			// ImageAdded callback.
			foreach (PhotoObject photo in _presenter.Images)
			{
				photo.PropertyChanged += ImageChanged;
				photo.FilterChanged = _presenter.ImageFilterIdChanged;
			}
			// Only folders already in the dictionary are hooked here. FolderCollectionChanged
			// hooks folders added later, at any depth.
			foreach (KeyValuePair<string, Folder> folder in _presenter.FolderDictionary)
			{
				folder.Value.PropertyChanged += FolderChanged;
				folder.Value.SubFolders.CollectionChanged += FolderCollectionChanged;
			}
			_presenter.ImageFolders.CollectionChanged += FolderCollectionChanged;
			_presenter.Images.CollectionChanged += ImagesCollectionChanged;

			// The presenter passes false while loading, which disables the tree and list so they
			// can't be used until loading finishes.
			_presenter.ImagesLoading = delegate(bool finished)
			{
						_folderTree.IsEnabled = finished;
				_listBox.IsEnabled = finished;
			};
			_presenter.ImageAdded = delegate(PhotoObject photo)
			{
				if (_listBox.Items.Count > 0)
				{
					// The list is scrolled to its last item only when the new photo is visible
					// under the current filter, either because its FilterID matches or because the
					// filter is "*".
					if (photo.FilterID == _presenter.FilterByID || _presenter.FilterByID == "*")
					{
						_listBox.ScrollIntoView(_listBox.Items[_listBox.Items.Count - 1]);
					}

					photo.PropertyChanged += ImageChanged;
				}
			};

			_presenter.ImageRotated += delegate(object o, ImageRotatedEventArgs e) { _listBox.ScrollIntoView(e.Image); };

			_presenter.PropertyChanged += OnPresenterPropertyChanged;
			_rtfEditor.Initialize(_presenter.GetRtfEditorPresenter());

			// The saved window geometry is restored only when a rectangle with positive width was
			// stored.
			WindowInfo windowInfo = _presenter.WindowInfo;
			if (windowInfo != null && windowInfo.Rectangle.Width > 0)
			{
				SetWindowInfo(windowInfo, true);
			}
		}

        /// <summary>
        /// Each new FileDrop in the folder tree's queue is handed to the presenter and then
        /// removed. The removal is posted to the dispatcher so that the collection isn't changed
        /// while it is still raising this CollectionChanged event.
        /// </summary>
        public void ImageFilesDropped(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                foreach (FileDrop fileDrop in e.NewItems)
                {
                    _presenter.ImageFilesDropped(fileDrop);
                    Dispatcher.BeginInvoke(new Func<bool>(() => _folderTree.FileDrops.Remove(fileDrop)));
                }
        }
        
        /// <summary>
        /// A Deleted change updates the affected image paths and then stops listening to that
        /// folder. Expanded or Name changes only mark the project as changed.
        /// </summary>
        private void FolderChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Deleted")
			{
				var folder = sender as Folder;
				_presenter.UpdateImagePath(sender as Folder);
				folder.PropertyChanged -= FolderChanged;
			}
			else if (e.PropertyName == "Expanded" || e.PropertyName == "Name")
			{
				_presenter.HasChanged = true;
			}
		}

		/// <summary>
		/// Only removed photos are handled here, to drop their ImageChanged subscription. New
		/// photos are subscribed through ImageAdded.
		/// </summary>
		private void ImagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (PhotoObject photo in e.OldItems)
				{
					photo.PropertyChanged -= ImageChanged;
				}
			}
		}

		/// <summary>
		/// Each new folder gets this same handler on its SubFolders, so folders added at any depth
		/// of the tree are tracked. Every removal marks the project changed. Only a folder whose
		/// Deleted flag is set has its count zeroed, its subfolder tracking dropped and its image
		/// paths updated; other removed folders keep their SubFolders subscription.
		/// </summary>
		private void FolderCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (Folder f in e.NewItems)
				{
					f.SubFolders.CollectionChanged += FolderCollectionChanged;
					f.PropertyChanged += FolderChanged;
				}
			}
			if (e.OldItems != null)
			{
				foreach (Folder folder in e.OldItems)
				{
					folder.PropertyChanged -= FolderChanged;
					_presenter.HasChanged = true;
					if (folder.Deleted)
					{
						folder.Count = 0;
						folder.SubFolders.CollectionChanged -= FolderCollectionChanged;
						_presenter.UpdateImagePath(folder);
					}
				}
			}
		}
		/// <summary>
		/// Among a photo's property changes, only FilterID, which moves it to another folder,
		/// counts as a project change.
		/// </summary>
		private void ImageChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "FilterID")
			{
				_presenter.HasChanged = true;
			}
		}
		private void OnPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A null PropertyName means that all properties changed, so the layout is recomputed
			// in that case too.
			if (e.PropertyName == null || e.PropertyName == "IsEnlarged")
			{
				if (_presenter.IsEnlarged)
				{
					MinWidth = 820;
					_layoutRoot.ColumnDefinitions[0].Width = GridLength.Auto;
					_layoutRoot.ColumnDefinitions[1].Width = GridLength.Auto;
				}
				else
				{
					MinWidth = 1080;
					_layoutRoot.ColumnDefinitions[0].Width = (GridLength)_layoutRoot.Resources["ListBoxColumnWidth"];
					_layoutRoot.ColumnDefinitions[1].Width = (GridLength)_layoutRoot.Resources["ListBoxColumnWidth"];
				}
			}
		}

		/// <summary>
		/// Uses the same narrow layout as the enlarged mode and also fixes the width at 820.
		/// </summary>
		public void FormatForSingleView()
		{
			MinWidth = 820;
			Width = 820;
			_layoutRoot.ColumnDefinitions[0].Width = GridLength.Auto;
			_layoutRoot.ColumnDefinitions[1].Width = GridLength.Auto;
		}

		/// <summary>
		/// Reverses the subscriptions made in the constructor and in OnInitialize, asks the
		/// presenter to free memory, and sets both timers to null. After this runs, LeftListBox's
		/// null check on _dropErrorTimer holds.
		/// </summary>
		private void CleanUpEvents([CanBeNull] ImageViewerControlModel model)
		{
			_folderTree.CleanUpEvents();

			DragDropManager.RemoveDragInitializeHandler(_listBox, ListBoxDragInitialize);
			DragDropManager.RemoveGiveFeedbackHandler(_listBox, OnGiveFeedback);
			DragDropManager.RemoveDragLeaveHandler(_listBox, ListBoxDragLeave);
			DragDropManager.RemoveDragOverHandler(_listBox, ListBoxDragOver);
			DragDropManager.RemoveDropHandler(_listBox, ListBoxDrop);
			DragDropManager.RemoveDragDropCompletedHandler(_listBox, ListBoxDropCompleted);
			_folderTree.TreeSelectionChanged -= FolderClicked;
			_folderTree.FileDrops.CollectionChanged -= ImageFilesDropped;
			_folderTree.StopScrolling -= StopScrolling;
			if (_presenter != null)
			{
				foreach (PhotoObject photo in _presenter.Images)
				{
					photo.PropertyChanged -= ImageChanged;
					photo.FilterChanged = null;
				}
				foreach (KeyValuePair<string, Folder> folder in _presenter.FolderDictionary)
				{
					folder.Value.SubFolders.CollectionChanged -= FolderCollectionChanged;
				}
				_presenter.ImageFolders.CollectionChanged -= FolderCollectionChanged;
				_presenter.Images.CollectionChanged -= ImagesCollectionChanged;

				_presenter.ShowOpenFileDialog -= ShowOpenFileDialog;
				_presenter.ShowSaveFileDialog -= ShowSaveFileDialog;
				_presenter.SelectedItemsDeleted -= SelectedItemsDeleted;
				_presenter.RotateImage -= PhotoObjectToRotatedImageConverter.RotateImage;
				_presenter.EditAnnotations -= EditAnnotations;
				_presenter.PropertyChanged -= OnPresenterPropertyChanged;
				_presenter.WindowClosedEvent -= CleanUpEvents;
				_presenter.ImagesLoading = null;
				_presenter.ImageAdded = null;
				_presenter.CleanUpMemory();
			}

			_timer.Tick -= ScrollListBox;
			_timer = null;
			_dropErrorTimer.Tick -= ShowDragErrorMessage;
			_dropErrorTimer = null;
			_rtfEditor.CleanUpControl();
		}

		/// <summary>
		/// Photos deleted through the presenter no longer report FilterID changes.
		/// </summary>
		private void SelectedItemsDeleted(IList<PhotoObject> obj)
		{
			foreach (PhotoObject photo in obj)
			{
				photo.PropertyChanged -= ImageChanged;
			}
		}

		/// <summary>
		/// Shows a modal annotation dialog owned by this window. A null dialog result is passed on
		/// as false.
		/// </summary>
		private void EditAnnotations(IPhotoObject photoObject)
		{
			ImageAnnotationView dialog = new ImageAnnotationView { PhotoObject = photoObject, Owner = this };
			dialog.ShowDialog();
			bool? xDialogResult = dialog.XDialogResult;
			_presenter.ImageAnnotated(xDialogResult.GetValueOrDefault(false));
		}

		/// <summary>
		/// Searches depth-first and returns the first descendant of the requested type in
		/// visual-tree order, or null when none exists.
		/// </summary>
		private static childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
		{
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(obj, i);
				if (child != null && child is childItem)
				{
					return (childItem)child;
				}
				else
				{
					childItem childOfChild = FindVisualChild<childItem>(child);
					if (childOfChild != null)
					{
						return childOfChild;
					}
				}
			}
			return null;
		}

		#region DragAndDrop

		/// <summary>
		/// The DragDropCompleted handler is registered for handled events too, so scrolling still
		/// stops when another handler has marked the event handled.
		/// </summary>
		private void InitializeDragAndDrop()
		{
			DragDropManager.AddDragInitializeHandler(_listBox, ListBoxDragInitialize);
			DragDropManager.AddGiveFeedbackHandler(_listBox, OnGiveFeedback);
			DragDropManager.AddDragLeaveHandler(_listBox, ListBoxDragLeave);
			DragDropManager.AddDragOverHandler(_listBox, ListBoxDragOver);
			DragDropManager.AddDropHandler(_listBox, ListBoxDrop);
			DragDropManager.AddDragDropCompletedHandler(_listBox, ListBoxDropCompleted, true);
		}

		/// <summary>
		/// The selection is copied into an array, so later selection changes don't alter what is
		/// being dragged. The array is stored in the payload under "DragData", the key that
		/// ListBoxDrop reads. The drag visual shows the first selected photo. A read-only presenter
		/// cancels the drag; otherwise the auto-scroll timer starts.
		/// </summary>
		private void ListBoxDragInitialize(object sender, DragInitializeEventArgs e)
		{
			var selItems = _listBox.SelectedItems;
			var selItemsArray = new PhotoObject[selItems.Count];
			selItems.CopyTo(selItemsArray, 0);

			e.Data = selItemsArray;
			var payload = DragDropPayloadManager.GeneratePayload(null);
			DragDropPayloadManager.SetData(payload, "DragData", selItemsArray);
			e.Data = payload;

			e.DragVisual = new DragVisual
			{
				ContentTemplate = ((FilteredImagesTemplateSelector)_layoutRoot.Resources["FITemplateSelector"]).PhotoObjectTemplate,
				Content = selItems[0]
			};
			if (_presenter.IsReadOnly)
			{
				e.Cancel = true;
			}
			else
			{
				e.DragVisualOffset = e.RelativeStartPoint;
				e.AllowedEffects = DragDropEffects.All;
				_timer.Start();
			}
		}

		/// <summary>
		/// Removes the insertion line from the item the pointer just left.
		/// </summary>
		private static void ListBoxDragLeave(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
		{
			ListBoxItem item = ((FrameworkElement)e.OriginalSource).ParentOfType<ListBoxItem>();
			if (item == null)
			{
				return;
			}
			Border border = item.GetTemplateChildByName("_border") as Border;
			if (border == null)
			{
				return;
			}
			border.BorderThickness = new Thickness(0);
			e.Effects = DragDropEffects.Move;
		}

		/// <summary>
		/// The hovered item's border shows where the drop will land. For example, on an
		/// 80-pixel-high item a pointer at Y 50 draws a bottom line and sets _insertAfter, while Y
		/// 30 draws a top line. When the pointer is not over an item with a "_border" part, nothing
		/// is recorded, including _verticalPosition.
		/// </summary>
		private void ListBoxDragOver(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
		{
			ListBox lb = sender as ListBox;
            ListBoxItem item = ((FrameworkElement)e.OriginalSource).ParentOfType<ListBoxItem>();
            if (item == null)
            {
                return;
            }
            Border border = item.GetTemplateChildByName("_border") as Border;
			if (border == null)
			{
				return;
			}

			/*** SCROLLING ***/
			
			// set the top and bottom borders of the list box item, so you can see where the dragged item with be inserted
			Int32 topBorderSize = 0, bottomBorderSize = 0;
			Point position = e.GetPosition(border);
			if (position.Y > (border.ActualHeight * 2 / 4))
			{
				bottomBorderSize = 1;
				_insertAfter = true;
			}
			else
			{
				topBorderSize = 1;
				_insertAfter = false;
			}
			border.BorderThickness = new Thickness(0, topBorderSize, 0, bottomBorderSize);
			
			_verticalPosition = e.GetPosition(lb).Y;
			e.Handled = true;
		}

		private void ListBoxDropCompleted(object sender, DragDropCompletedEventArgs e)
		{
			StopScrolling();
		}

		/// <summary>
		/// Stops both the list's auto-scroll and the folder tree's scroll timer. It also runs when
		/// the tree raises StopScrolling.
		/// </summary>
		private void StopScrolling()
		{
			_timer.Stop();
			_folderTree.ScrollTimer.Stop();
		}

		/// <summary>
		/// The first dragged photo is placed before or after the target according to _insertAfter.
		/// Each following photo is placed after the one before it, so the group keeps its order:
		/// dragging [A, B] before X gives A, B, X.
		/// </summary>
		private void ListBoxDrop(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
		{
            StopScrolling();
            ListBoxItem item = ((FrameworkElement)e.OriginalSource).ParentOfType<ListBoxItem>();
			_timer.Stop();
			if (item == null)
			{
				return;
			}
			Border border = item.GetTemplateChildByName("_border") as Border;
			if (border == null)
			{
				return;
			}
			border.BorderThickness = new Thickness(0);
			var dataObject = DragDropPayloadManager.GetDataFromObject(e.Data, "DragData");

            PhotoObject[] draggedItems = dataObject as PhotoObject[];
			if (draggedItems != null && draggedItems != item.DataContext)
			{
				var dragItem = item.DataContext as PhotoObject;
				bool insertAfter = _insertAfter;

				foreach (PhotoObject photo in draggedItems)
				{
					_presenter.HandleDroppedItem(photo, dragItem, insertAfter);
					dragItem = photo;
					insertAfter = true;
				}

				// Marks the project as changed after the reorder.
				ViewHasChanged = true;
			}

		}

		/// <summary>
		/// Files dropped onto the list are added to the current folder, or with an empty filter ID
		/// when the filter is "*" or empty.
		/// </summary>
		private void DoDrop(object sender, System.Windows.DragEventArgs e)
		{
            // The destination Folder can identify where the image(s) are being dragged into
			// Each file that is dragged results in e.Data being sent as an array of strings whch is
			//the file name and extention; Example: Desert.png and later Hydrangeas.png
			string destinationFilterID = _presenter.FilterByID != "*" && _presenter.FilterByID != ""
				? _presenter.FilterByID
				: "";

			List<FileInfo> files = new List<FileInfo>();
			bool hasInvalid = false;
			/*
			 * .NET qualifies Files that are dragged and dropped as CF_HDROP.
			 * This allows windows and let the program aceess the collection of itesm - list them.
			 * It's purpose is to be able to drag and drop a file REFERENCE to another place.
			 * Therefore, when we drag and drop, we are loosing the files.  The following below redefines
			 * the file by having the file data according to Outlook, be expressed to .NET in a way it can understand.
			*/
			DataObject fileDropData = e.Data as DataObject;
			Core.MP.Model.OutlookDataObject dataObject = new Core.MP.Model.OutlookDataObject(e.Data);
			// A normal file drop list is validated by extension and reports rejected files. The
			// FileGroupDescriptor branch handles virtual files that only carry a name and content:
			// each file with an accepted extension is written into Paths.TempPath under its bare
			// file name, replacing any file already there. Other extensions are skipped without
			// setting hasInvalid.
			if (fileDropData != null && fileDropData.ContainsFileDropList())
			{
				List<string> args = fileDropData.GetFileDropList().Cast<string>().ToList();
				files = GetValidFiles(args, out hasInvalid);
			}
			else if (dataObject.GetDataPresent("FileGroupDescriptor"))
			{
				var fileDescriptorObjects = (string[])dataObject.GetData("FileGroupDescriptor");
				var fileContentObjects = (MemoryStream[])dataObject.GetData("FileContents");
				for (int i = 0; i < fileDescriptorObjects.Length; i++)
				{
					var fi = new FileInfo(Path.Combine(Paths.TempPath, Path.GetFileName(fileDescriptorObjects[i])));
					if (ImageViewerControlModel.VALID_EXTENSIONS.Contains(fi.Extension.ToUpper()))
					{
						files.Add(fi);
						using (var sw = new FileStream(fi.FullName, FileMode.Create))
						{
							sw.Write(fileContentObjects[i].ToArray(), 0, fileContentObjects[i].ToArray().Length);
						}
					}
				}
			}
       
			// The presenter is called only when at least one accepted file remains.
			if (files.Count > 0)
			{
				_presenter.ImageFilesDropped(new FileDrop(files, destinationFilterID));
			}

			if (hasInvalid)
			{
				// The error tooltip appears on the timer's first tick, 300 ms later, and
				// ShowDragErrorMessage then counts it down.
				_dropErrorTimer.Start();
			}
            ListBoxItem item = ((FrameworkElement)e.OriginalSource).ParentOfType<ListBoxItem>();
            if (item == null)
            {
                return;
            }
            Border border = item.GetTemplateChildByName("_border") as Border;
            if (border == null)
            {
                return;
            }
            border.BorderThickness = new Thickness(0);
		}

		/// <summary>
		/// Keeps the arrow cursor for the whole drag, whatever the drop effect.
		/// </summary>
		private static void OnGiveFeedback([NotNull] object sender, [NotNull] Telerik.Windows.DragDrop.GiveFeedbackEventArgs args)
		{
			args.SetCursor(Cursors.Arrow);
			args.Handled = true;
		}

		/// <summary>
		/// Splits the paths by upper-cased extension against VALID_EXTENSIONS. hasInvalid is true
		/// if any path was rejected. An empty input gives an empty list and false.
		/// </summary>
		private List<FileInfo> GetValidFiles(List<string> files, out bool hasInvalid)
		{
			hasInvalid = false;
			var list = new List<FileInfo>();
			foreach (string file in files)
			{
				var fi = new FileInfo(file);
				if (ImageViewerControlModel.VALID_EXTENSIONS.Contains(fi.Extension.ToUpper()))
				{
					list.Add(fi);
				}
				else
				{
					hasInvalid = true;
				}
			}
			return list;
		}

		/// <summary>
		/// Does the same as the string overload, but for FileInfo objects.
		/// </summary>
		private List<FileInfo> GetValidFiles(FileInfo[] files, out bool hasInvalid)
		{
			hasInvalid = false;
			var list = new List<FileInfo>();
			foreach (FileInfo fi in files)
			{
				if (ImageViewerControlModel.VALID_EXTENSIONS.Contains(fi.Extension.ToUpper()))
				{
					list.Add(fi);
				}
				else
				{
					hasInvalid = true;
				}
			}
			return list;
		}
		#endregion
        
		private void ListBoxSelectionChanged([NotNull] object sender, [CanBeNull] SelectionChangedEventArgs e)
		{
			var lb = (ListBox)sender;
			// The total is updated on every selection change, before any of the adjustments below.
			_presenter.TotalItemCount = lb.Items.Count;
			// In enlarged mode the selection may not become empty. If the user deselects the only
			// selected photo, it is selected again, which raises this handler once more.
			if (_presenter.IsEnlarged && lb.SelectedItems.Count == 0 && lb.Items.Count > 0
				&& e.RemovedItems.Count > 0 && e.AddedItems.Count == 0)
			{
				lb.SelectedItems.Add(e.RemovedItems[0]);
				return;
			}
			// A ContentControl entry can't stay selected. With nothing removed, the selection
			// moves forward. When the previously selected item lies later in the list, meaning the
			// user moved upward, the selection steps back one, or jumps to item 1 if the entry is
			// at index 0. Otherwise it moves forward.
			if (lb.SelectedItem is ContentControl)
			{
				if (e.RemovedItems.Count == 0)
				{
					lb.SelectedIndex++;
				}
				else
				{
					var removedItem = ((PhotoObject)e.RemovedItems[0]);
					var removedItemIsAboveSelectedItem = lb.Items.IndexOf(lb.SelectedItem) < lb.Items.IndexOf(removedItem);
                    if (removedItemIsAboveSelectedItem)
					{
                        if (lb.Items.IndexOf(lb.SelectedItem) > 0)
                        {
                            lb.SelectedIndex--;
                        }
                        else
                        {
                            lb.SelectedItems.Clear();
                            lb.SelectedItems.Add(lb.Items[1]);
                        }
					}
					else
					{
						lb.SelectedIndex++;
					}
				}
			}
			if (lb.SelectedItems.Count > 1)
			{
				// The handler is detached during the cleanup so that each removal doesn't re-enter
				// it. The loop runs backward so that removals don't shift indexes not yet visited.
				_listBox.SelectionChanged -= ListBoxSelectionChanged;
				for (int i = lb.SelectedItems.Count - 1; i >= 0; i--)
				{
					var item = lb.SelectedItems[i];
					if (item is ContentControl)
					{
						lb.SelectedItems.Remove(item);
					}
				}
				_listBox.SelectionChanged += ListBoxSelectionChanged;
			}
			// Only PhotoObject entries are reported to the presenter.
			var selectedItems = lb.SelectedItems.OfType<PhotoObject>().ToList();
			_presenter.SelectionChanged(selectedItems);
			if (_presenter.FilteredImages.Contains(lb.SelectedItem))
			{
				lb.ScrollIntoView(lb.SelectedItem);
			}
		}

		/// <summary>
		/// On the first tick the tooltip shows with 4000 ms remaining. Each later 300 ms tick
		/// subtracts 300, so after 14 more ticks (4000 down to -200) the timer stops and the
		/// tooltip hides.
		/// </summary>
		private void ShowDragErrorMessage(object sender, EventArgs e)
		{
			if (!ErrorMsgVisible)
			{
				_currentErrorMsgDuration = DISPLAY_TIME;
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

		private void ScrollListBox(object sender, EventArgs eventArgs)
		{
			var scroller = FindVisualChild<ScrollViewer>(_listBox);

			double tolerance = SCROLL_TOLERANCE;
			// Inside the top zone (0 < Y < 50) the list scrolls up one pixel per tick; inside the
			// bottom zone it scrolls down. The tolerance becomes the distance to that edge.
			if (_verticalPosition < SCROLL_TOLERANCE && _verticalPosition != 0)
			{
				tolerance = _verticalPosition;
				scroller.ScrollToVerticalOffset(scroller.VerticalOffset - SCROLL_OFFSET);
			}
			else if (_verticalPosition > _listBox.ActualHeight - SCROLL_TOLERANCE)
			{
				tolerance = _listBox.ActualHeight - _verticalPosition;
				scroller.ScrollToVerticalOffset(scroller.VerticalOffset + SCROLL_OFFSET);
			}
			else
			{
				tolerance = 0;
			}
			//when we drag within the tolerance range, we want the scroll speed to increase as we
			//get closer to the ends of the list box.  Therefore, once within the tolerance zone
			//separated into intervals of 10, we give the timer an interval time relative to the interval

			if (tolerance > 0)
			{
				// The interval grows in 50 ms steps for every 10 pixels from the edge, so
				// scrolling speeds up near the edge. For example, Y 5 gives 0*50+100 = 100 ms, Y
				// 45 gives 4*50+100 = 300 ms, and Y 480 in a 500-pixel list gives 2*50+100 = 200
				// ms. Outside the zones the interval is left unchanged.
				int interval = ((int)tolerance / 10 * (int)SCROLL_TOLERANCE + 100);
				_timer.Interval = new TimeSpan(0, 0, 0, 0, interval);
			}
		}

		/// <summary>
		/// Returns the chosen JPG, JPEG or PNG files, or null on cancel or on an
		/// InvalidOperationException, which the presenter reports to the user.
		/// </summary>
		[CanBeNull]
		private FileInfo[] ShowOpenFileDialog()
		{
			Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog { Multiselect = true };
			openFileDialog.Filter = Core.Data.Res.RS.IMAGE_FILES + " (*.JPG, *.JPEG, *.PNG)|*.JPG;*.JPEG;*.PNG";
			openFileDialog.Title = Ixrerio.Data.Res.RS.GLOBAL_SELECT_IMAGES;
			openFileDialog.CheckPathExists = false;
			IEnumerable<FileInfo> selectedFiles;
            FileInfo[] files;
          
            try
            {
                if (openFileDialog.ShowDialog() == true && openFileDialog.FileNames.Length > 0)
                {
                    selectedFiles = openFileDialog.FileNames.Select(fileName => new FileInfo(fileName));
                    files = selectedFiles.ToArray();
                    return files;
                }
                else return null;
            }
            catch (System.InvalidOperationException)
            {
                _presenter.ShowInvalidLoadError();
            }
			return null;
		}

		/// <summary>
		/// Offers only JPG. The stream from OpenFile is handed to onComplete, and this method does
		/// not close it.
		/// </summary>
		private static void ShowSaveFileDialog([CanBeNull] string fileName, [CanBeNull] Action<Stream> onComplete)
		{
			var sfd = new Microsoft.Win32.SaveFileDialog();
			sfd.Filter = Core.Data.Res.RS.IMAGE_FILES + " (*.JPG)|*.JPG";
			sfd.FilterIndex = 1;
			sfd.FileName = fileName;
			bool? result = sfd.ShowDialog();
			if (result.HasValue && result.Value)
			{
				onComplete.RunAction(sfd.OpenFile());
			}
		}

		/// <summary>
		/// A write-only shortcut for the presenter's HasChanged flag.
		/// </summary>
		private bool ViewHasChanged
		{
			set { _presenter.HasChanged = value; }
		}

		/// <summary>
		/// After the presenter removes the images, focus is returned to the list through the
		/// dispatcher, so it happens after the removal has been processed. Func&lt;bool&gt; matches
		/// Focus's return type.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Delete)
			{
				_presenter.RemoveImages();
				Dispatcher.BeginInvoke(new Func<bool>(_listBox.Focus));
			}
		}

		/// <summary>
		/// While Alt is held, WPF reports the pressed key in SystemKey rather than Key, so both are
		/// checked.
		/// </summary>
		private void KeyUpPrevNextImage(object sender, KeyEventArgs e)
		{
			if (Keyboard.Modifiers == _reqdModifierKeys)
			{
				if (e.Key == _nextTrigger || e.SystemKey == _nextTrigger)
				{
					_listBox.Focus();
					_presenter.MoveSelectedImage(true);
				}
				else if (e.Key == _previousTrigger || e.SystemKey == _previousTrigger)
				{
					_listBox.Focus();
					_presenter.MoveSelectedImage(false);
				}
			}
		}

		/// <summary>
		/// Selects the whole text of a TextBox when it gains focus, so typing replaces it.
		/// </summary>
		private void SelectAllOnFocus(object sender, RoutedEventArgs e)
		{
			var txtBox = sender as TextBox;
			if (txtBox != null)
			{
				txtBox.SelectAll();
			}
		}

		/// <summary>
		/// A folder chosen in the tree becomes the presenter's filter. The list then scrolls to its
		/// top even when no folder was found.
		/// </summary>
		private void FolderClicked(object sender, RoutedEventArgs e)
		{
			var treeView = e.OriginalSource as RadTreeView;
			if (treeView != null)
			{
				var folder = treeView.SelectedItem as Folder;
				if (folder != null)
				{
					_presenter.FilterByID = folder.Filter;
				}
			}
			if (_listBox.Items.Count > 0)
			{
				_listBox.ScrollIntoView(_listBox.Items[0]);
			}
		}

		/// <summary>
		/// Leaving the list hides the drop error and ends its countdown.
		/// </summary>
		private void LeftListBox(object sender, MouseEventArgs e)
		{
			if (_dropErrorTimer != null)
			{
				_dropErrorTimer.Stop();
			}
			ErrorMsgVisible = false;
		}

		/// <summary>
		/// Dismisses the image upload error by clearing the presenter's flag.
		/// </summary>
		private void ImageUploadFailedOkClick(object sender, RoutedEventArgs e)
		{
			_presenter.ShowErrorAddingImages = false;
		}
	}
}
