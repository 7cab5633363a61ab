/*
 * Backs an image annotation editor for a single PhotoObject, which the host sets first. Tool
 * selection is one SelectedDrawType value, shown to the view as eight mutually exclusive checked
 * flags. Adds, deletes, undo and redo go through a ListUndoManager that is bound to whatever
 * collection AnnotationCollection currently returns. The view supplies delegates for rendering the
 * annotated image, toggling selection handles, deleting and choosing an export path.
 * SaveChangesToCurrentPhotoObject writes annotation, thumbnail and rotated image bytes back
 * through the photo's SetAttachmentBytes callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Core.Data;
using Core.Sys.NoRes;
using Core.Sys.Drawing;
using Ixrerio.Busi;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.Data.Res;
using Jalterel.Core.Pricelist;
using System.Windows.Media;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using RelayCommandBase = Core.Sys.Windows.RelayCommandBase;

namespace Ixrerio.MP.Proj.Presenter.UI
{
	public class AnnotationPresenter : Core.Sys.Presenter<AnnotationModel>
	{
		/// <summary>
		/// Used when SelectedDrawType is assigned null.
		/// </summary>
		private const AnnotationDrawType DEFAULT_ANNOTATION_SELECTION = AnnotationDrawType.NoSelection;
		/// <summary>
		/// Supplied by the view; renders the photo together with its annotations into bytes when
		/// changes are saved.
		/// </summary>
		public Func<IPhotoObject, byte[]> GetImageArrayWithAnnotations;
		public const string PROPERTY_SELECTED_SHAPE = "SelectedDrawType";
		private System.Windows.Media.ImageBrush _imageBrush;
		private Annotation _selectedAnnotation;
		private Annotation _newAnnotation;
		private ListUndoManager<Annotation> _undoManager;
		private PhotoObject _photoObject;
		/// <summary>
		/// Because this field is not nullable, SelectedDrawType always has a value, so the HasValue
		/// checks in the checked flags always pass.
		/// </summary>
		private AnnotationDrawType _selectedDrawType;
		private System.Windows.Controls.Image _annotationImage;
		private bool _isReadOnly;
		private bool _hasUnsavedChanges;
		private bool _rotating;
		/// <summary>
		/// Keeps Clear All enabled even when the local annotation collection is empty.
		/// </summary>
		private bool _hasMobileAnnotated;
		/// <summary>
		/// Null means not yet known; the IsValidImage getter turns null into true.
		/// </summary>
		private bool? _isValidImage;
		public Action UpdateAddAnnotation;
		/// <summary>
		/// Called with true to remove selection handles before the image is rendered, and with
		/// false to restore them.
		/// </summary>
		public Action<bool> UpdateRenderedHandles;
		public string ImageName { get { return (!this.HasPhotoObject ? "" : this.PhotoObject.Title); } }
		public static ICollection<string> FontCollection { get { return Annotation.FontCollection; } }
		public static ICollection<StrokeThickness> StrokeThicknessCollection { get { return _strokeThicknessCollection; } }
		public double Angle { get; set; }

		/// <summary>
		/// The setter ignores the assigned value, so assigning false still selects Line; the same
		/// holds for every checked flag below.
		/// </summary>
		public bool LineChecked
		{
			get { return this.SelectedDrawType.HasValue && this.SelectedDrawType.Value == AnnotationDrawType.Line; }
			set { this.SelectedDrawType = AnnotationDrawType.Line; }
		}
		public bool ArrowChecked
		{
			get
			{
				return this.SelectedDrawType.HasValue && this.SelectedDrawType.Value == AnnotationDrawType.Arrow;
			}
			set
			{
				this.SelectedDrawType = AnnotationDrawType.Arrow;
			}
		}
		public bool CircleChecked
		{
			get
			{
				return this.SelectedDrawType.HasValue && this.SelectedDrawType.Value == AnnotationDrawType.Ellipse;
			}
			set
			{
				this.SelectedDrawType = AnnotationDrawType.Ellipse;
			}
		}
		public bool RectangleChecked
		{
			get
			{
				return this.SelectedDrawType.HasValue && this.SelectedDrawType.Value == AnnotationDrawType.Rectangle;
			}
			set
			{
				this.SelectedDrawType = AnnotationDrawType.Rectangle;
			}
		}
		public bool TextChecked
		{
			get
			{
				return this.SelectedDrawType.HasValue && this.SelectedDrawType.Value == AnnotationDrawType.Text;
			}
			set
			{
				this.SelectedDrawType = AnnotationDrawType.Text;
			}
		}
		public bool SelectedChecked
		{
			get
			{
				return this.SelectedDrawType.HasValue && this.SelectedDrawType.Value == AnnotationDrawType.NoSelection;
			}
			set
			{
				this.SelectedDrawType = AnnotationDrawType.NoSelection;
			}
		}
		public bool HandChecked
		{
			get
			{
				return this.SelectedDrawType.HasValue && this.SelectedDrawType.Value == AnnotationDrawType.Hand;
			}
			set
			{
				this.SelectedDrawType = AnnotationDrawType.Hand;
			}
		}
		public bool DeleteChecked
		{
			get
			{
				return this.SelectedDrawType.HasValue && this.SelectedDrawType.Value == AnnotationDrawType.Delete;
			}
			set
			{
				this.SelectedDrawType = AnnotationDrawType.Delete;
			}
		}
		public RelayCommandBase UndoCommand { get; private set; }
		public RelayCommandBase RedoCommand { get; private set; }
		public RelayCommandBase ClearAllCommand { get; private set; }
		public System.Windows.Input.ICommand ZoomInCommand { get; set; }
		public System.Windows.Input.ICommand ZoomOutCommand { get; set; }
		public System.Windows.Input.ICommand RotateRightCommand { get; set; }
		public System.Windows.Input.ICommand RotateLeftCommand { get; set; }
		public Action<Action<bool>> DeleteImage { get; set; }
		public event Action<string, Action<string>> ShowSaveFileDialog;
		public System.Windows.Input.ICommand ExportCommand { get; set; }
		/// <summary>
		/// Lives in the user's last-used state, which ImageSettingsPresenter edits through its own
		/// property of the same name.
		/// </summary>
		public bool ExportWithAnnotations
		{
			get { return this._model.EstData.Xm8State.UserLastUsed.ExportWithAnnotations; }

			set { this._model.EstData.Xm8State.UserLastUsed.ExportWithAnnotations = value; }
		}


		/// <summary>
		/// Any assignment, false included, marks the photo as annotated, so a save, which resets
		/// this to false, also sets WasAnnotated.
		/// </summary>
		public bool HasUnsavedChanges
		{
			get { return this._hasUnsavedChanges; }
			set
			{
				this._hasUnsavedChanges = value;
				if (this.HasPhotoObject)
				{
					this.PhotoObject.WasAnnotated = true;
				}
			}
		}

		/// <summary>
		/// Raising ControlsEnabled here disables editing while a rotation is in progress.
		/// </summary>
		public bool Rotating
		{
			get { return this._rotating; }
			set
			{
				this._rotating = value;
				OnChange(() => ControlsEnabled);
			}
		}

		public bool HasPhotoObject
		{
			get { return this.PhotoObject != null; }
		}

		public bool HasAnnotationLayer
		{
			get { return this.HasPhotoObject && this.PhotoObject.AnnotationLayer != null; }
		}

		/// <summary>
		/// The first read stores true in place of null, so an unset value reads as valid. The
		/// setter notifies every property that is derived from this one.
		/// </summary>
		public bool? IsValidImage
		{
			get { return (this._isValidImage = this._isValidImage.HasValue? this._isValidImage: true); }
			set
			{
				this._isValidImage = value;
				OnChange(() => IsValidImage);
				OnChange(() => ControlsEnabled);
				OnChange(() => CanExport);
			}
		}

		public bool CanExport
		{
			get { return this.IsValidImage.HasValue && this.IsValidImage.Value && this.HasPhotoObject && !this.IsNonTransferableProvider; }
		}

		public bool IsNonTransferableProvider
		{
			get { return this.HasPhotoObject && AerialImageDoc.IsNonTransferableProvider(this.PhotoObject.ProviderID); }
		}

		public bool IsReadOnly
		{
			get { return this._isReadOnly; }
			set
			{
				this._isReadOnly = value;
				OnChange(() => IsReadOnly);
				OnChange(() => ControlsEnabled);
			}
		}

		public bool ControlsEnabled
		{
			get { return !this.IsReadOnly && this.IsValidImage.HasValue && this.IsValidImage.Value && !this.Rotating && !this.IsNonTransferableProvider; }
		}

		public System.Windows.Controls.Image AnnotationImage
		{
			get { return _annotationImage; }
			set
			{
				_annotationImage = value;
				OnChange(() => this.AnnotationImage);
			}
		}

		public string AnnotateImageTitle { get { return RS.ANNOTATE_IMAGE; } }

		/// <summary>
		/// Refreshes the commands because Clear All depends on this flag.
		/// </summary>
		public bool HasMobileAnnotated
		{
			get { return this._hasMobileAnnotated; }
			set
			{
				this._hasMobileAnnotated = value;
				this.UpdateCommandsEnabled();
			}
		}

		/// <summary>
		/// Created lazily on first read, and no change is raised for that.
		/// </summary>
		public System.Windows.Media.ImageBrush ImageBrush
		{
			get { return this._imageBrush ?? (this._imageBrush = new System.Windows.Media.ImageBrush()); }
			set
			{
				this._imageBrush = value;
				OnChange(() => this.ImageBrush);
			}
		}

		/// <summary>
		/// Null is ignored, so a photo cannot be cleared once it is set. Refreshing the commands
		/// also rebinds the undo manager to the new photo's collection.
		/// </summary>
		public PhotoObject PhotoObject
		{
			get { return this._photoObject; }
			set
			{
				if (value == null)
				{
					return;
				}

				this._photoObject = value;

				this.UpdateCommandsEnabled();

				OnChange(() => CanExport);
				OnChange(() => AnnotationCollection);

			}
		}

		[NotNull]
		public ObservableCollection<Annotation> AnnotationCollection
		{
			// The empty collection is new on every read, so anything added to it without a photo
			// is lost. With a photo, the annotation layer is assumed to be non-null; a layer that
			// holds a plain collection (not the observable one 130's annotation presenter sets) is
			// handed out as a copy.
			get { return !this.HasPhotoObject ? new ObservableCollection<Annotation>() : (this.PhotoObject.AnnotationLayer.AnnotationCollection as ObservableCollection<Annotation> ?? new ObservableCollection<Annotation>(this.PhotoObject.AnnotationLayer.AnnotationCollection)); }
		}

		/// <summary>
		/// Raises all eight checked flags so the view can move the single checked state.
		/// </summary>
		public AnnotationDrawType? SelectedDrawType
		{
			get { return this._selectedDrawType; }
			set
			{
				this._selectedDrawType = value ?? DEFAULT_ANNOTATION_SELECTION;
				OnChange(() => SelectedDrawType);
				OnChange(() => IsAddCanvasEnabled);


				OnChange(() => LineChecked);
				OnChange(() => ArrowChecked);
				OnChange(() => CircleChecked);
				OnChange(() => RectangleChecked);
				OnChange(() => TextChecked);
				OnChange(() => SelectedChecked);
				OnChange(() => HandChecked);
				OnChange(() => DeleteChecked);
			}
		}

		/// <summary>
		/// True for every drawing tool, Hand included, and false only for NoSelection and Delete.
		/// </summary>
		public bool IsAddCanvasEnabled { get { return this.SelectedDrawType != AnnotationDrawType.NoSelection && this.SelectedDrawType != AnnotationDrawType.Delete; } }

		/// <summary>
		/// Rebuilt whenever AnnotationCollection returns a different instance. Without a photo that
		/// happens on every read, so undo history only lasts while the same collection instance is
		/// returned.
		/// </summary>
		private ListUndoManager<Annotation> UndoManager
		{
			get
			{
				if (this._undoManager == null || this._undoManager.CurrentDataCollection != this.AnnotationCollection)
				{
					this._undoManager = new ListUndoManager<Annotation>(this.AnnotationCollection);
				}
				return this._undoManager;
			}
		}

		/// <summary>
		/// In Delete mode, clicking an annotation removes it through the undo manager, so the
		/// deletion can be undone. The field keeps the deleted item, so selecting that same item
		/// again does nothing.
		/// </summary>
		public Annotation SelectedAnnotation
		{
			get { return this._selectedAnnotation; }
			set
			{
				if (this._selectedAnnotation == value)
				{
					return;
				}

				this._selectedAnnotation = value;

				if (this.SelectedDrawType == AnnotationDrawType.Delete &&
					this._selectedAnnotation != null)
				{
					this.DeleteAnnotation(this._selectedAnnotation);
				}
			}
		}
		/// <summary>
		/// The first read creates the annotation from default settings through the setter, which
		/// raises NewAnnotation.
		/// </summary>
		public Annotation NewAnnotation
		{
			get { return this._newAnnotation ?? (NewAnnotation = new Annotation(AnnotationModel._defaultPropertySettings)); }
			set
			{
				this._newAnnotation = value;
				this.OnChange("NewAnnotation");
			}
		}

		/// <summary>
		/// Returns a new Annotation on every read. A missing stored style is filled with the
		/// defaults and written into the user state as a side effect, and a doc without a font
		/// color yields black.
		/// </summary>
		public Annotation SavedSettings
		{
			get
			{
				if (this._model.EstData == null)
				{
					return new Annotation(AnnotationModel._defaultPropertySettings);
				}

				UserLastUsedDoc settings = this._model.EstData.Xm8State.UserLastUsed;
				if (!settings.HasAnnotationSettings)
				{
					settings.AnnotationSettings = AnnotationModel._defaultPropertySettings.FillAnnotationDoc(new AnnotationDoc());
				}
				var retVal = new Annotation(settings.AnnotationSettings);
				if (!settings.AnnotationSettings.HasFontColor)
				{
					retVal.FontColor = Colors.Black;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Zoom in starts enabled and zoom out starts disabled; the view drives both afterwards.
		/// </summary>
		private bool _zoomInEnabled = true;

		#region Constructors
		/// <summary>
		/// The zoom and rotate commands are not built here; the view assigns them through their
		/// public setters.
		/// </summary>
		public AnnotationPresenter(AnnotationModel model)
			: base(model)
		{
			this.ExportCommand = new RelayCommand(() => ExportImage());
			this.UndoCommand = new RelayCommand(() => OnUndo());
			this.RedoCommand = new RelayCommand(() => OnRedo());
			this.ClearAllCommand = new RelayCommand(() => OnClearAll());


			this.UpdateAddAnnotation = () => { this.NewAnnotation = this.SavedSettings; };

		}

		#endregion

		#region Methods
		/// <summary>
		/// Releases the photo's cached image and annotation bytes and detaches the change
		/// callbacks.
		/// </summary>
		public void Cleanup()
		{
			if (this.PhotoObject != null)
			{
				this.PhotoObject.ImageBytes = null;
				this.PhotoObject.AnnotationBytes = null;
			}
			this.CleanupAnnotations();
		}

		public override void Initialized() { }

		/// <summary>
		/// Going through the undo manager is what lets Undo remove this annotation later.
		/// </summary>
		public void AddAnnotation(Annotation annotation)
		{
			this.UndoManager.Add(annotation);
			this.UpdateCommandsEnabled();
		}

		public void DeleteAnnotation(Annotation annotation)
		{
			this.UndoManager.Remove(annotation);
			this.UpdateCommandsEnabled();
		}

		/// <summary>
		/// Only raises notifications; the manager itself is replaced lazily when the collection
		/// instance changes.
		/// </summary>
		public void ResetUndoManager()
		{
			this.OnChange(() => UndoManager);
			this.UpdateCommandsEnabled();
		}
		/// <summary>
		/// Only annotations present at the time of the call are wired, so call this again after the
		/// collection is replaced.
		/// </summary>
		public void SetupAnnotationActions()
		{
			
			// for when CHANGE occurs to annotation
			foreach (Annotation annot in this.AnnotationCollection)
			{
				annot.AnnotationChanged = () => this.HasUnsavedChanges = true;
			}
		}
		public void CleanupAnnotations()
		{
			foreach (Annotation annot in this.AnnotationCollection)
			{
				annot.AnnotationChanged = null;
			}
		}

		[NotNull]
		public Annotation GetAnnotation(System.Windows.Point start, System.Windows.Point end)
		{
			Annotation newAnnot = this.NewAnnotation;
			return new Annotation()
				   {
					   StartPoint = start,
					   EndPoint = end,
					   DrawType = this._selectedDrawType,
					   Opacity = newAnnot.Opacity,
					   Fill = newAnnot.Fill,
					   Stroke = newAnnot.Stroke,
					   StrokeThickness = newAnnot.StrokeThickness,
					   FontName = newAnnot.FontName,
					   FontSize = newAnnot.FontSize,
					   FontColor = newAnnot.FontColor
				   };
		}

		/// <summary>
		/// A null callback does nothing. Without a DeleteImage handler, the callback gets false.
		/// </summary>
		public void Delete(Action<bool> onComplete)
		{
			if (onComplete == null)
			{
				return;
			}

			if (this.DeleteImage == null)
			{
				onComplete(false);
				return;
			}

			this.DeleteImage(onComplete);
		}

		public void ExportImage()
		{
			if (this.ImageName == null)
			{
				return;
			}

			// The dialog is offered a legal file name derived from the title, and the callback
			// receives the chosen path.
			SysAction.RunAction(this.ShowSaveFileDialog, SysFile.MakeFileNameLegal(this.ImageName), (fileName) =>
			{
				if (String.IsNullOrEmpty(fileName) || !this.HasPhotoObject)
				{
					return;
				}

				// An existing file is deleted first; if it still exists afterwards, the export
				// stops without writing.
				if (System.IO.File.Exists(fileName))
				{
					SysFile.SafeDeleteFile(fileName);
				}


				if (System.IO.File.Exists(fileName))
				{
					// unable to delete
					return;
				}

				// Saves pending edits first so the exported bytes include them.
				SaveChangesToCurrentPhotoObject();

				this.SourceBytes((sourceBytes) => SysFile.WriteAllBytes(fileName, sourceBytes));

			});
		}

		/// <summary>
		/// With annotations enabled, the annotation attachment is fetched, then the image, and the
		/// two are merged. If one of them is null the other is used as is, for example a null
		/// annotation exports the plain image. Without annotations, only the image is fetched.
		/// </summary>
		private void SourceBytes(Action<byte[]> onComplete)
		{

			if (this.ExportWithAnnotations)
			{
				this.PhotoObject.GetAttachmentBytes(this.PhotoObject, AttachmentType.ANNOTATION, (annotationBytes) =>
				{
					this.PhotoObject.GetAttachmentBytes(this.PhotoObject, AttachmentType.IMAGE, (imageBytes) =>
					{ 
						byte[] sourceBytes = annotationBytes == null ? imageBytes : imageBytes == null ? annotationBytes : Jalterel.Core.Report.Imaging.Annotation.GetAnnotatedImageBytes(imageBytes, annotationBytes);
						SysAction.RunAction(onComplete, sourceBytes);
					});
				});
				return;
			}

			this.PhotoObject.GetAttachmentBytes(this.PhotoObject, AttachmentType.IMAGE, (imageBytes) =>
				{
					onComplete(imageBytes);
				});
		}


		public void OnUndo()
		{
			this.UndoManager.Undo();
			this.UpdateCommandsEnabled();
		}
		public void OnRedo()
		{
			this.UndoManager.Redo();
			this.UpdateCommandsEnabled();
		}
		/// <summary>
		/// Dropping the manager makes the next access build a fresh one over the now empty
		/// collection.
		/// </summary>
		public void OnClearAll()
		{

			this.UndoManager.ClearAll();
			this._undoManager = null;
			this.UpdateImageHandles();
			this.UpdateCommandsEnabled();

			if (this.HasPhotoObject)
			{
				// Overwrites the annotation attachment with the plain image rotated by Angle, so
				// no drawn shapes remain in it.
				this.PhotoObject.SetAttachmentBytes(this.PhotoObject, ImageTransform.Transform(this.PhotoObject.ImageBytes, this.Angle), AttachmentType.ANNOTATION);

				this.HasMobileAnnotated = false;
				this.CleanupAnnotations();
				this.PhotoObject.AnnotationLayer = null;
				this.PhotoObject.AnnotationBytes = null;
				this.HasUnsavedChanges = true;
				// Passing false saves without re-rendering annotation bytes, which would bring
				// back the cleared shapes.
				this.SaveChangesToCurrentPhotoObject(false);
			}

			this.OnChange("AnnotationLayer");
		}

		/// <summary>
		/// Clear All is enabled when there are local annotations or the mobile-annotated flag is
		/// set.
		/// </summary>
		private void UpdateCommandsEnabled()
		{
			this.UndoCommand.IsEnabled = this.UndoManager.CanUndo;
			this.RedoCommand.IsEnabled = this.UndoManager.CanRedo;
			this.ClearAllCommand.IsEnabled = this.AnnotationCollection.Count > 0 || this.HasMobileAnnotated;
		}


		private bool _handButtonEnabled;

		public bool HandButtonEnabled
		{
			get { return this._handButtonEnabled; }
			set
			{
				this._handButtonEnabled = value;
				this.OnChange("HandButtonEnabled");
			}
		}

		private bool _zoomOutEnabled;
		public bool ZoomOutEnabled
		{
			get { return this._zoomOutEnabled; }
			set
			{
				this._zoomOutEnabled = value;
				this.OnChange("ZoomOutEnabled");
			}
		}
		public bool ZoomInEnabled
		{
			get { return this._zoomInEnabled; }
			set
			{
				this._zoomInEnabled = value;
				this.OnChange("ZoomInEnabled");
			}
		}

		/// <summary>
		/// Forwards to the view when a handler is attached; the default removes the handles.
		/// </summary>
		public void UpdateImageHandles(bool remove = true)
		{
			if (this.UpdateRenderedHandles != null)
			{
				this.UpdateRenderedHandles(remove);
			}
		}

		/// <summary>
		/// Skips when there is no photo or the image is known to be invalid.
		/// </summary>
		public void SaveChangesToCurrentPhotoObject(bool updateAnnotationBytes = true)
		{
			if (this.PhotoObject == null || (this.IsValidImage.HasValue && !this.IsValidImage.Value))
			{
				return;
			}

			PhotoObject photoObject = this.PhotoObject;

			// Re-renders the annotations when there are edits, or when a rotated photo already has
			// annotation bytes. For example, a rotated photo with empty annotation bytes and no
			// edits skips this and only saves the rotation below.
			if (this.HasUnsavedChanges || ((this.PhotoObject.WasRotated && !this.PhotoObject.AnnotationBytesAreEmpty) && updateAnnotationBytes))
			{
				// Handles are removed before rendering so they are not baked into the bytes, then
				// restored.
				this.UpdateImageHandles();

				if (this.PhotoObject.SetAttachmentBytes != null && updateAnnotationBytes)
				{
					this.PhotoObject.AnnotationBytes = SysFunc.RunFunc(GetImageArrayWithAnnotations, photoObject);

					this.PhotoObject.SetAttachmentBytes(this.PhotoObject, this.PhotoObject.AnnotationBytes, AttachmentType.ANNOTATION);
				}

				this.UpdateImageHandles(false);
			}

			this.HasUnsavedChanges = false;

			// WasRotated is cleared only when the rotated bytes are actually written.
			if (this.PhotoObject.WasRotated && this.PhotoObject.SetAttachmentBytes != null && this.PhotoObject.ImageBytes != null)
			{
				// save the rotated image
				byte[] imgBytes = ImageTransform.Transform(this.PhotoObject.ImageBytes, this.Angle);
				// The thumbnail is built from the rotated bytes, so it matches the saved image.
				this.PhotoObject.ThumbnailBytes = XImage.CreateThumbnailImageBytes(imgBytes);
				this.PhotoObject.SetAttachmentBytes(this.PhotoObject, this.PhotoObject.ThumbnailBytes, AttachmentType.THUMBNAIL);
				this.PhotoObject.SetAttachmentBytes(this.PhotoObject, imgBytes, AttachmentType.IMAGE);
				this.PhotoObject.WasRotated = false;
			}
		}

		#endregion


		/// <summary>
		/// The four thickness presets, 1, 3, 5 and 8, that both the annotation and settings
		/// presenters offer.
		/// </summary>
		private static readonly ICollection<StrokeThickness> _strokeThicknessCollection = new Collection<StrokeThickness>
			{
				new StrokeThickness(1d, RS._1PX),
				new StrokeThickness(3d, RS._3PX),
				new StrokeThickness(5d, RS._5PX),
				new StrokeThickness(8d, RS._8PX)
			};
	}
}
