/*
 * Hosts the snapshot smart list and opens the save dialog from it. When the model raises
 * EventOnAdd, a SaveSnapshotPresenter is built around the supplied model, chained to this
 * presenter's change notification and handed to the view through EventOnAdd. When that dialog
 * closes, the flags on its model decide whether the project list and the snapshot list are
 * refreshed.
 */
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter {
  public class SnapshotSLPresenter: PresenterDialog<SnapshotSLModel> {
    #region Constructor (1)
    public SnapshotSLPresenter (SnapshotSLModel model) : base(model) {
      // The smart list shares this dialog's model, so list actions and the model's CloseEvent work
      // on the same state.
      SmartListPresenter = new SmartListPresenter (_model, false);
      _model.CloseEvent += new VoidDelegate (CloseWindow);
    }
    #endregion

    #region Event (3)
    public DelegateRefreshProjectSL EventRefreshProjectSL { get; set; }
    public DelegateOnAdd EventOnAdd { get; set; }
    public VoidDelegate EventSetChanged { get; set; }
    #endregion

    #region Public Members (8)
    public SmartListPresenter SmartListPresenter { get; set; }

    public override void Initialized () {
      TestEventList (EventRefreshProjectSL, EventOnAdd, EventSetChanged);
      _model.EventOnAdd += SLOnAdd;
      _model.EventSetChanged += SetChanged;
    }
    public string WindowTitle {
      get { return _model.WindowTitle; }
    }

    public void RefreshProjectSL (string quickCopyProjCode) {
      EventRefreshProjectSL (quickCopyProjCode);
    }
    #endregion

    #region Private Members (4)
    private void SLOnAdd (SaveSnapshotModel saveSnapshotModel) {
      var saveSnapshotPresenter = new SaveSnapshotPresenter (saveSnapshotModel);
      // Changes made in the save dialog bubble up through this presenter's EventSetChanged.
      saveSnapshotPresenter.EventSetChanged += SetChanged;
      saveSnapshotPresenter.WindowClosedEvent += saveSnapshotPresenter_WindowClosedEvent;
      EventOnAdd (saveSnapshotPresenter);
    }

    /// <summary>
    /// The two checks are independent. A closed dialog can ask for a project list refresh with its
    /// quick-copy code and, if it was accepted, also reload the snapshot list.
    /// </summary>
    private void saveSnapshotPresenter_WindowClosedEvent(SaveSnapshotModel model) {
      if (model.RefreshProjectSL)
        RefreshProjectSL (model.QuickCopyProjCode);
      if (model.DialogAccepted)
        _model.RefreshSnapshotList ();
    }

    private void SetChanged () {
      var eventHandler = EventSetChanged;
      if (eventHandler != null) eventHandler ();
    }
    #endregion

    #region Nested Classes (2)
    public delegate void DelegateOnAdd (SaveSnapshotPresenter saveSnapshotPresenter);
    public delegate void DelegateRefreshProjectSL (string quickCopyProjCode);
    #endregion
  }
}
