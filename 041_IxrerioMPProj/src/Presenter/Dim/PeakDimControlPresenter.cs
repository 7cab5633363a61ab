/*
 * Presenter for the peaked-ceiling dimension control, passing wall lengths, wall heights, peak
 * height and short-wall-to-peak distance straight through to a PeakDimControlModel.
 */
using Sketch.Interface;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.Dim;
using System;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
	public class PeakDimControlPresenter : BaseDimControlPresenter
	{
		/// <summary>
		/// Typed copy of the model passed to the base, kept so the peak-specific members can be
		/// reached without casting _model.
		/// </summary>
		private readonly PeakDimControlModel _clerestoryModel;

		public PeakDimControlPresenter(PeakDimControlModel model)
			: base(model)
		{
			_clerestoryModel = model;
		}

		#region properties

		/// <summary>
		/// View-assigned focus actions; they must be set before Initialized, which attaches their
		/// values at that moment to the model's events.
		/// </summary>
		public Action SetFocusTallWallHeight;
		public Action SetFocusHeightPeak;
		public Action SetFocusShortWallToPeakDistance;
		public Action SetFocusDistApart;
	
		public double PeakedWallLength
		{
			get { return _clerestoryModel.PeakedWallLengthLength; }
			set { _clerestoryModel.PeakedWallLengthLength = value; }
		}

		public double NonPeakedWallLength
		{
			get { return _clerestoryModel.NonPeakedWallLengthLength; }
			set { _clerestoryModel.NonPeakedWallLengthLength = value; }
		}

		public double ShortWallHeight
		{
			get { return _clerestoryModel.ShortWallHeightHeight; }
			set { _clerestoryModel.ShortWallHeightHeight = value; }
		}

		public double HeightOfPeak
		{
			get { return _clerestoryModel.HeightOfPeak; }
			set { _clerestoryModel.HeightOfPeak = value; }
		}

		public double TallWallHeight
		{
			get { return _clerestoryModel.TallWallHeight; }
			set { _clerestoryModel.TallWallHeight = value; }
		}

		public double ShortWallToPeakDistance
		{
			get { return _clerestoryModel.ShortWallToPeakDistance; }
			set { _clerestoryModel.ShortWallToPeakDistance = value; }
		}

		#endregion

		public override void Initialized()
		{
			// This override does not call the base Initialized, so the base SetFocus action is not
			// attached for this control; only these three actions are.
			_clerestoryModel.SetFocusTallWallHeight += SetFocusTallWallHeight;
			_clerestoryModel.SetFocusHeightPeak += SetFocusHeightPeak;
			_clerestoryModel.SetFocusShortWallToPeakDistance += SetFocusShortWallToPeakDistance;
		}

	}
}
