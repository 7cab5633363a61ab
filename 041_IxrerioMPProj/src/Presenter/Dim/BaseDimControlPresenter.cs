/*
 * Presenter base for the room dimension controls: it forwards shape data, validation checks and
 * image changes to a BaseDimControlModel, and it passes the model's message and focus requests out
 * to the view through delegates the view assigns. The constructor hooks the model's
 * property-change and message events. Initialized later attaches the view's SetFocus action, so
 * the view has to assign SetFocus before Initialized runs.
 */
using System;
using System.Windows.Media.Imaging;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
	public class BaseDimControlPresenter : Presenter<BaseDimControlModel>, IBaseDim
	{
		#region delegates

		public delegate void ShowMessageDelegate(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent);

		#endregion

		#region events

		/// <summary>
		/// Subscriptions go straight onto the model's event, so the presenter keeps no handler list
		/// of its own.
		/// </summary>
		public event Action<BitmapSource> ChangeImage
		{
			add { _model.ChangeImage += value; }
			remove { _model.ChangeImage -= value; }
		}

		#endregion

		#region properties

		public Action SetFocus;

		public ShowMessageDelegate ShowMessage { get; set; }

		#endregion

		#region constructor

		protected BaseDimControlPresenter(BaseDimControlModel model)
			: base(model)
		{
			_model.OnPropertyChange += OnChange;
			_model.ShowMessage += ShowMessageHandler;
		}

		#endregion

		#region methods

		/// <summary>
		/// The result comes back through the callback rather than a return value; all three check
		/// methods hand their callback to the model unchanged.
		/// </summary>
		public void CheckForZero(Action<bool> HandleZero)
		{
			_model.CheckForZero(HandleZero);
		}

		public void ValidateValues(Action<bool> HandleValidate)
		{
			_model.ValidateValues(HandleValidate);
		}

		public void CheckForCode(Action<bool> HandleCode)
		{
			_model.CheckForCode(HandleCode);
		}

		public void SaveOffVars()
		{
			_model.SaveOffVars();
		}

		public SubroomTypeEnum Shape
		{
			get { return _model.Shape; }
		}

		public SketchDimensionUnit DefaultSpinnerUnit
		{
			get { return _model.DefaultSpinnerUnit; }
		}

		public double DefaultSpinnerIncrement
		{
			get { return _model.DefaultSpinnerIncrement; }
		}

		public BitmapSource NewImage
		{
			set 
			{
				_model.NewImage = value;
			}
		}

		public string GetShapeTitle()
		{
			return _model.GetShapeTitle();
		}

		public string GetShapeInfoText()
		{
			return _model.GetShapeInfoText();
		}

		public void SetNewImage(string imageLocation)
		{
			var image = new BitmapImage();
			// UriSource is set between BeginInit and EndInit so the image loads from that relative
			// path once initialization ends.
			image.BeginInit();
			image.UriSource = new Uri(imageLocation, UriKind.Relative);
			image.EndInit();
			NewImage = image;
		}
		
		/// <summary>
		/// With no ShowMessage assigned, the message is dropped and closedEvent is never invoked.
		/// </summary>
		private void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
		{
			if (ShowMessage != null)
			{
				ShowMessage(YesNoOption, message, closedEvent);
			}
		}

		public override void Initialized()
		{
			_model.SetFocus += SetFocus;
		}

		#endregion
	}
}
