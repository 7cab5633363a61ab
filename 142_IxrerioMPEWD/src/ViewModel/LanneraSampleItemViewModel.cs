/*
 * Wraps a sample item model for editing. Each property reads and writes the model directly and
 * raises change notices for itself and for any property derived from it. SampleType decides which
 * extra inputs apply. The model's unit string drives three flags that exclude each other, plus the
 * labor rate prompt. ValidateFields appends a message when a sample submission has no color, and
 * ShowComments opens a notes editor supplied from outside and writes its result back.
 */
using System;
using System.Text;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.ViewModel
{
  public class LanneraSampleItemViewModel : ViewModelBase<ViewModelBaseEventArgs>
  {
    /// <summary>
    /// These are the unit codes stored in the model's UnitOfMeasure; the Using flags compare
    /// against them exactly.
    /// </summary>
    private const string UNIT_SQUARE_FEET = "SF";
    private const string UNIT_SQUARE_YARDS = "SY";
    private const string UNIT_SQUARES = "SQ";

    private LanneraSampleItemModel _model;

    public LanneraSampleItemViewModel([NotNull] LanneraSampleItemModel model)
    {
      _model = model;
      ShowCommentsCommand = new RelayCommand(ShowComments);
    }


    public bool IsSampleSubmission
    {
      get { return _model.IsSampleSubmission; }
      set { _model.IsSampleSubmission = value; OnChange("IsSampleSubmission"); }
    }

    public LANNERAItemSampleType SampleType
    {
      get { return _model.SampleType; }
      // Changing the type also notifies ShowLaborRate and ShowTestForAsbestos, because both are
      // computed from it.
      set { _model.SampleType = value; OnChange("SampleType"); OnChange("ShowLaborRate"); OnChange("ShowTestForAsbestos"); }
    }

    [CanBeNull]
    public string Category
    {
      get { return _model.Category; }
      set { _model.Category = value; OnChange("Category"); }
    }

    [CanBeNull]
    public string Selection
    {
      get { return _model.Selection; }
      set { _model.Selection = value; OnChange("Selection"); }
    }

    [NotNull]
    public string SampleDescription
    {
      get { return _model.SampleDescription; }
      set { _model.SampleDescription = value; OnChange("SampleDescription"); }
    }

    [NotNull]
    public string RoomName
    {
      get { return _model.RoomName; }
      set { _model.RoomName = value; OnChange("RoomName"); }
    }

    public bool ShowLaborRate
    {
      get { return SampleType == LANNERAItemSampleType.LaborRate || SampleType == LANNERAItemSampleType.SampleMitigation || SampleType == LANNERAItemSampleType.SampleDemolition; }
    }

    public double LaborRate
    {
      get { return _model.LaborRate; }
      set { _model.LaborRate = value; OnChange("LaborRate"); }
    }

    [NotNull]
    public string LaborRateQuestion
    {
      get
      {
        // Yards wins over squares, and anything else, including null or an unknown code, reads as
        // square feet. For example, SQ gives "Requested Retail Labor rate per Square:".
        var text = UsingYards ? "Sq. Yd:" :
                    UsingSquares ? "Square:" : "Sq. Ft:";

        return "Requested Retail Labor rate per " + text;
      }
    }

    [CanBeNull]
    public string SampleColor
    {
      get { return _model.SampleColor; }
      set { _model.SampleColor = value; OnChange("SampleColor"); }
    }

    public bool ShowTestForAsbestos
    {
      get { return SampleType == LANNERAItemSampleType.Asbestos; }
    }

    public bool IsTestingForAsbestos
    {
      get { return _model.IsTestingForAsbestos; }
      set { _model.IsTestingForAsbestos = value; OnChange("IsTestingForAsbestos"); }
    }

    public double LossArea
    {
      get { return _model.LossArea; }
      set { _model.LossArea = value; OnChange("LossArea"); }
    }

    public bool UsingYards
    {
      get { return _model.UnitOfMeasure == UNIT_SQUARE_YARDS; }
      set
      {
        // Only a true value writes the unit; false is ignored, so unchecking a flag never leaves
        // the unit empty.
        if (!value) return;
        _model.UnitOfMeasure = UNIT_SQUARE_YARDS;
        OnChange("UsingYards");
        OnChange("LaborRateQuestion");
      }
    }

    public bool UsingFeet
    {
      get { return _model.UnitOfMeasure == UNIT_SQUARE_FEET; }
      set
      {
        if (!value) return;
        _model.UnitOfMeasure = UNIT_SQUARE_FEET;
        OnChange("UsingFeet");
        OnChange("LaborRateQuestion");
      }
    }

    public bool UsingSquares
    {
      get { return _model.UnitOfMeasure == UNIT_SQUARES; }
      set
      {
        if (!value) return;
        _model.UnitOfMeasure = UNIT_SQUARES;
        OnChange("UsingSquares");
        OnChange("LaborRateQuestion");
      }
    }

    [NotNull]
    public string UnitOfMeasurement
    {
      // A null unit is reported as square feet here, matching how LaborRateQuestion treats null.
      get { return _model.UnitOfMeasure ?? UNIT_SQUARE_FEET; }
    }

    public bool AllowSquares
    {
      get { return _model.AllowSquares; }
    }

    [NotNull]
    public string Notes
    {
      get { return _model.Notes; }
      set { _model.Notes = value; OnChange("Notes"); }
    }

    public int SumID
    {
      get { return _model.SumID; }
    }

    /// <summary>
    /// Assigned by the view, it receives the current notes and a callback that takes the edited
    /// text.
    /// </summary>
    public Action<string, Action<string>> ShowCommentsView;

    [NotNull]
    public RelayCommandBase ShowCommentsCommand { get; private set; }

    /// <summary>
    /// Errors after the first are joined by a newline and a tab, for example "Color for A in room
    /// B", newline, tab, "Color for C in room D".
    /// </summary>
    public void ValidateFields([NotNull] ref StringBuilder validationErrorMessage)
    {
      if (IsSampleSubmission && String.IsNullOrWhiteSpace(SampleColor))
      {
        if (validationErrorMessage.Length > 0) validationErrorMessage.Append("\n\t");
        validationErrorMessage.Append("Color for " + SampleDescription + " in room " + RoomName);
      }
    }

    private void ShowComments()
    {
      // The callback sets Notes through the property, so the edited text also raises its change
      // notice.
      SysAction.RunAction(ShowCommentsView, Notes, value =>
      {
        Notes = value;
      });
    }
  }
}
