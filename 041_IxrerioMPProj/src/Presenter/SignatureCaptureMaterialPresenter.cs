/*
 * Presents a signature-capture model to a WPF view. Its properties pass through to the model and
 * raise change notices, while AcceptEnabled tracks whether there are unsaved edits: BoxChanged
 * turns it on, and Save or a completed Refresh turns it off. The import commands create an
 * image-import presenter for the model's state and hand it to whoever handles ShowImageImportView.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Core.Sys.Windows;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.Model;
using ImageImportModel = Ixrerio.MP.Low.Model.ImageImportModel;

namespace Ixrerio.MP.Proj.Presenter
{
	public class SignatureCaptureMaterialPresenter : Core.Sys.Windows.Presenter<SignatureCaptureMaterialModel>
	{
		private bool _acceptEnabled;

		public SignatureCaptureMaterialPresenter(SignatureCaptureMaterialModel model) : base(model)
		{
			this.ImportClickedCommand = new RelayCommand(this.ImportClicked);
			this.ImportDraggedCommand = new RelayCommand<string>(this.ImportDragged);
			this.SaveCommand = new RelayCommand(this.Save);
		}

		public event Action<ImageImportPresenter, string> ShowImageImportView;

		public bool AcceptEnabled
		{
			get { return this._acceptEnabled; }
			set
			{
				if (this._acceptEnabled == value) return;
				this._acceptEnabled = value;
				this.OnChange("AcceptEnabled");
			}
		}
        
		public ICommand ImportClickedCommand { get; private set; }
		public ICommand ImportDraggedCommand { get; private set; }

		public bool IsImport
		{
			get { return this._model.IsImport; }
			set
			{
				if (this._model.IsImport == value) return;
				this._model.IsImport = value;
				this.OnChange("IsImport");
			}
		}

		public ICommand SaveCommand { get; private set; }

		public List<byte> SignatureBytes
		{
			get { return this._model.SignatureBytes; }
			set
			{
				// List<byte> is compared by reference, so assigning a new list with the same bytes
				// still writes the model and raises a notice.
				if (this._model.SignatureBytes == value) return;
				this._model.SignatureBytes = value;
				this.OnChange("SignatureBytes");
			}
		}

		public bool UseSignature
		{
			get { return this._model.UseSignature; }
			set
			{
				if (this._model.UseSignature == value) return;
				this._model.UseSignature = value;
				this.OnChange("UseSignature");
			}
		}

		public override void Initialized()
		{
		}

		public void BoxChanged()
		{
			this.AcceptEnabled = true;
		}

		public override void Refresh()
		{
			this._model.Refresh(() =>
			{
				// An empty property name tells WPF bindings that any property may have changed, so
				// the view rereads all of them after the model reloads.
				this.OnChange(string.Empty);
				this.AcceptEnabled = false;
			});
			base.Refresh();
		}

		#region Private Methods
		private void ImportClicked()
		{
			this.ImportDragged(""); //Open dialog without intial file
		}

		private void ImportDragged(string file)
		{
			var presenter = new ImageImportPresenter(new ImageImportModel(this._model.Xm8State));
			// With no subscriber nothing is shown, although the presenter is still created.
			this.ShowImageImportView?.Invoke(presenter, file);
		}

		private void Save()
		{
			this._model.Save();
			this.AcceptEnabled = false;
		}
		#endregion
	}
}
