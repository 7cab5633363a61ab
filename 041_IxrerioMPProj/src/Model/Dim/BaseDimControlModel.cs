#region usings
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Core.Sys;
using Core.MP;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using static Ixrerio.Busi.Security;
using Core.Data.Res;
using System.Windows.Threading;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.Sys.ButtonControllers;
using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.MP.Global;
using Core.MP.Model;
using static Core.Data.UsageCounts;
#endregion


namespace Ixrerio.MP.Proj.Model.Dim
{
	/// <summary>
	/// Base model for one dimension shape control. The value-check methods here do nothing and are
	/// meant to be overridden, so a caller's callback is never run unless a subclass calls it.
	/// </summary>
	public class BaseDimControlModel : IModel, IBaseDim
	{
		/// <summary>
		/// Event that ContextViewModel will Subscribe to, 
		/// So we'll fire the event everytime a document gets changed, and then fire the event, 
		/// which ContextViewModel will subscribe to, 
		/// and update the spinners ONLY.
		/// </summary>
		/// <param name="propName"> Takes Property Name, so ContextViewModel can handle which Spinner to update </param>
		
		public delegate void OnPropertyChangeDelegate(string propName);


		public delegate void ShowMessageDelegate(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent);
		public ShowMessageDelegate ShowMessage { get; set; }



		#region Dependency Properties

		Ixrerio.Data.ProjDoc.SubroomTypeEnum _shape;
		public Ixrerio.Data.ProjDoc.SubroomTypeEnum Shape
		{
			get
			{
				return _shape;
			}
			set
			{
				_shape = value;
				// This fires on every assignment, even when the new shape equals the old one.
				OnChange("Shape");
			}
		}




		public SketchDimensionUnit DefaultSpinnerUnit { get; protected set;}


		public double DefaultSpinnerIncrement { get; protected set; }


		public double SketchUnitsInDefaultUnit { get; protected set;}

		internal System.Action<BitmapSource> ChangeImage;

		BitmapSource _newImage;
		public BitmapSource NewImage
		{
			get
			{
				return _newImage;
			}
			set
			{
				_newImage = value;
				// The callback is copied into no local before the check, so it is assumed to be
				// set and cleared on the UI thread only.
				if(ChangeImage != null)
				{
					ChangeImage(value);
				}
			}
		}
		#endregion


		#region Public Methods
		/// <summary>
		/// Constructor. Sets units values...
		/// </summary>
		public BaseDimControlModel(bool isMetric)
		{
			// Values are in sketch units. Metric gives 5000 per meter with a 500 step, which is a
			// tenth of a meter. Imperial gives 1524 per foot with a 127 step, which is one inch
			// (1524 / 12 = 127).
			if(isMetric)
			{
				DefaultSpinnerUnit = SketchDimensionUnit.Meter;
				DefaultSpinnerIncrement = 500.0;
				SketchUnitsInDefaultUnit = 5000.0;
			}
			else
			{
				DefaultSpinnerUnit = SketchDimensionUnit.ArchitecturalTrueFeetFractionalInches;
				DefaultSpinnerIncrement = 127.0;
				SketchUnitsInDefaultUnit = 1524.0;
			}
		}

		/// <summary>
		/// This function checks the Model for any pending Code lines is present on any 
		/// sketch.  Function returns True if there is pending Code line.
		/// </summary>
		/// <param name="HandleCode">Pass the Action that will be called if code line pending</param>
		public virtual void CheckForCode(System.Action<bool> HandleCode)
		{
		 
		}


		/// <summary>
		/// Function to validate zero value is sufficient to be displayed on Spinners...
		/// </summary>
		/// <param name="HandleValidate"></param>
		public virtual void ValidateValues(System.Action<bool> HandleValidate)
		{
			
		}


		/// <summary>
		/// Function which will Check the Value of All Spinners, and if everything is zero,
		/// then Return true, Else False...
		/// </summary>
		/// <param name="HandleZero"></param>
		public virtual void CheckForZero(System.Action<bool> HandleZero)
		{

		}

		public virtual void SaveOffVars() { }

		public virtual string GetShapeTitle()
		{
			return string.Empty;
		}
		public virtual string GetShapeInfoText()
		{
			return string.Empty;
		}

		#endregion
		#region Private methods
		private void OnChange(string propName)
		{
			if (OnPropertyChange != null)
				OnPropertyChange(propName);
		}

		#region Public Events
		/// <summary>
		/// Event that ContextViewModel will Subscribe to, 
		/// So we'll fire the event everytime a document gets changed, and then fire the event, 
		/// which ContextViewModel will subscribe to, 
		/// and update the spinners ONLY.
		/// </summary>
		internal event OnPropertyChangeDelegate OnPropertyChange;

		public System.Action SetFocus;
		#endregion
		#endregion
	}

}
