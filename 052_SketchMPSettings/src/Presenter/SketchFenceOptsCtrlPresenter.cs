/*
 * Binds the fence construction options to a SketchFenceOptsCtrlModel, reading and writing each
 * value through the model. Setting either IsFramed or FenceConstruction announces both names, so a
 * view bound to the other one re-reads it. Choosing a fence type by index copies that list item's
 * PersistName into FenceType. GetOpts and SetFields exchange a whole IFenceConstrOpts with the
 * model.
 */
using Core.Data;
using Sketch.Interface;
using Sketch.MP.Settings.Model;
using System.Collections.ObjectModel;

namespace Sketch.MP.Settings.Presenter
{
  public class SketchFenceOptsCtrlPresenter : PreferencePagePresenter<SketchFenceOptsCtrlModel>
  {
    public SketchFenceOptsCtrlPresenter(SketchFenceOptsCtrlModel model)
      : base(model)
    {
    }

    public SketchOpts Opts
    {
      get
      {
        return _model.Opts;
      }
    }

    public bool IsFramed
    {
      get { return _model.IsFramed; }
      set
      {
        _model.IsFramed = value;
        OnChange("IsFramed");
        // Both names are raised, so a view bound to FenceConstruction re-reads it from the model
        // after IsFramed changes.
        OnChange("FenceConstruction");
      }
    }

    public FenceConstructionID FenceConstruction
    {
      get { return _model.FenceConstruction; }
      set
      {
        _model.FenceConstruction = value;
        // Mirrors IsFramed's setter, announcing both names after a FenceConstruction change.
        OnChange("IsFramed");
        OnChange("FenceConstruction");
      }
    }

    public string FenceType
    {
      get { return _model.FenceType; }
      set
      {
        _model.FenceType = value;
        OnChange("FenceType");
      }
    }

    public ObservableCollection<SKDDItem> FenceTypeList
    {
      get
      {
        return _model.FenceTypeList;
      }
    }

    public int SelectedFenceType
    {
      get { return _model.SelectedFenceType; }
      set
      {
        _model.SelectedFenceType = value;
        // Uses the index read back from the model; for example, 1 sets FenceType to
        // FenceTypeList[1].PersistName. FenceType's setter raises its own OnChange, and an
        // out-of-range index throws before either notification.
        FenceType = FenceTypeList[_model.SelectedFenceType].PersistName;
        OnChange("SelectedFenceType");
      }
    }

    // methods
    public IFenceConstrOpts GetOpts()
    {
      return _model.GetOpts();
    }

    public void SetFields(IFenceConstrOpts opts)
    {
      // Loads the model from opts without raising OnChange for any property.
      _model.SetFields(opts);
    }
  }
}
