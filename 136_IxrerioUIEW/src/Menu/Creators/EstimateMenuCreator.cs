/*
 * Holds the presenter and sketch views that the creator's other methods share, and passes each
 * reference-search closing event on to RefSearchWindowClosing subscribers.
 */
using System;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EWD;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.UI.Low.Menu;

namespace Ixrerio.UI.EW.Menu.Creators
{
	internal partial class EstimateMenuCreator : BaseMenuCreator
	{
		private EstimateWriterPresenter _writerPresenter;
		internal SketchWrapperView SketchView;

		internal EstimateMenuCreator(SideBarControl sideBar, EstimateWriterPresenter estWriterPres)
			: base(sideBar)
		{
			_writerPresenter = estWriterPres;
		}

		private SketchWrapperView _sketch;
		private SketchNavHeader _sketchNavHeader;
		private bool _xactContentsInitialized;

		/// <summary>
		/// Read through _writerPresenter on every access, so these throw once Cleanup clears it.
		/// </summary>
		Ixrerio.Data.ProjDoc.EstimateDoc EstDoc => _writerPresenter.EstData.EstimateDoc;
		IXm8State State => _writerPresenter.EstData.Xm8State;

		public event EventHandler RefSearchWindowClosing;

		public void OnRefSearchWindowClosing(object sender, EventArgs e)
		{
			// Passes the original sender on, and does nothing when there are no subscribers.
			RefSearchWindowClosing?.Invoke(sender, e);
		}
	}
}
