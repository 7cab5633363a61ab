/*
 * Wraps one custom-form question and its first answer for WPF binding, exposing that answer as
 * text, numbers, a date, a signature, option selections or an image-folder link, depending on the
 * question type. Choice-type questions get one OptionViewModel per answer, and each option's
 * change and save callbacks feed this object's ExpressionResultChanged and SaveXml actions, which
 * the owner assigns. Value setters go through SetAnswer, which stores a string on the shared
 * answer, raises ExpressionResultChanged only when that answer has AnswerChanged listeners, and
 * always requests a save. CleanUp detaches the option callbacks wired in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms;
using RS = Jalterel.Core.ResourceStrings.Data.RS;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using RelayCommandBase = Core.Sys.Windows.RelayCommandBase;
using SketchDimensionUnit = Core.Sys.SketchDimensionUnit;
using RtfParser = Core.Sys.RtfParser;
using QuestionType = Jalterel.Core.Project.CustomForms.QuestionType;
using Editable = Jalterel.Core.Project.Editable;
using RC = Core.Data.Res.RC;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
  public class QuestionViewModel : ViewModelBase<ViewModelBaseEventArgs>
  {
    #region - Private member variables -

    private bool _isReadOnlyStatus;
    /// <summary>
    /// First entry of Question.Answers. Every non-option property reads and writes this one answer.
    /// </summary>
    private readonly IFormAnswer _answer;
    /// <summary>
    /// Taken from IsGlobalVersion at construction; only the spinner unit and increment depend on
    /// it.
    /// </summary>
    private readonly bool _isMetric;
    private EstData _estData;
    private Brush _backgroundColor;

    /// <summary>
    /// Assigned by the owning section; invoked through SysAction.RunAction, both directly and when
    /// an option reports a change.
    /// </summary>
    public Action ExpressionResultChanged;
    /// <summary>
    /// Assigned by the owner and run after every stored change to the answer, date, signature or
    /// options.
    /// </summary>
    public Action SaveXml;

    private Global.DateTimeItem _dateTimeItem;

    #endregion

    public IFormQuestion Question { get; private set; }

    #region - Constructors -

    public QuestionViewModel([NotNull] IFormQuestion formQuestion, EstData estData) : base()
    {
      Question = formQuestion;
      _isMetric = estData.Xm8State.IsGlobalVersion;
      _estData = estData;

      //create the list of option choices if this question type uses them
      if ((Question.Type == QuestionType.Bool) ||
        (Question.Type == QuestionType.Select) ||
        (Question.Type == QuestionType.MultipleSelect) ||
        (Question.Type == QuestionType.RadioButtonSingleSelect))
      {
        // Options stays null for all other question types, so members that touch Options must
        // handle null.
        Options = new List<OptionViewModel>();
        foreach (IFormAnswer answer in Question.Answers.Values)
        {
          var newOption = new OptionViewModel((FormAnswer)answer);
          // Assigned rather than added, so each option reports only to this view model; CleanUp
          // removes these same handlers.
          newOption.ExpressionResultChanged = OnExpressionResultChanged;
          newOption.SaveXml = OnSaveXml;
          newOption.QuestionId = Question.Id.ToString();
          Options.Add(newOption);
        }
      }

      //we need a command for the Clear Signature button if it's a Signature type
      if (Question.Type == QuestionType.Signature)
      {
        // For every other type ClearSignatureCommand stays null.
        ClearSignatureCommand = new RelayCommand(ClearSignature);
      }

      // Get the readonly status from the first question answer.
      _answer = Question.Answers.Values.First();
      // A question filled from an estimate path, or an answer marked NOT_DIRECTLY_EDITABLE, starts
      // read-only.
      if (Question.LoadEstPathIntoForm || _answer.LoadEstPathIntoForm || _answer.Editable == Editable.NOT_DIRECTLY_EDITABLE)
      {
        _isReadOnlyStatus = true;
      }

      OnChange(() => DateTimeItem);
      OnChange(() => IsEditingAllowed);
    }

    #endregion

    #region - Public properties -

    public bool IsEditingAllowed
    {
      get
      {
        return !_isReadOnlyStatus;
      }

      set
      {
        if (_isReadOnlyStatus != value)
        {
          _isReadOnlyStatus = value;
          OnChange(() => IsEditingAllowed);
        }
      }
    }

    public void RefreshReadOnlyStatus(bool isReadOnlyStatus)
    {
      // Questions or answers loaded from an estimate path override the requested status.
      if (Question.LoadEstPathIntoForm || _answer.LoadEstPathIntoForm)
      {
        isReadOnlyStatus = true;
      }

      IsEditingAllowed = isReadOnlyStatus;

      // Null-conditional because Options exists only for choice-type questions.
      Options?.ForEach(opt =>
      {
        opt.IsEditingAllowed = isReadOnlyStatus;
      });
    }

    public List<OptionViewModel> Options { get; private set; }

    private void OnExpressionResultChanged()
    {
      SysAction.RunAction(ExpressionResultChanged);
    }

    private void OnSaveXml()
    {
      SysAction.RunAction(SaveXml);
    }

    public Brush BackgroundColor
    {
      get { return _backgroundColor; }
      set
      {
        if (_backgroundColor != value)
        {
          _backgroundColor = value;
          OnChange(() => BackgroundColor);
        }
      }
    }

    public Visibility IsVisible
    {
      get
      {
        if (!Question.Show)
        {
          return Visibility.Collapsed;
        }
        return Visibility.Visible;
      }
    }

    public string QuestionText => Question.QuestionText;

    public bool IsQuestionTextFilled => !String.IsNullOrEmpty(QuestionText);

    private void SetAnswer(string answer)
    {
      // Null becomes empty, so the stored answer is never null after a write through here.
      _answer.Answer = answer ?? string.Empty;
      // The cast requires the concrete FormAnswer. Expression listeners are notified only when
      // something subscribes to AnswerChanged, but the save below always runs.
      if (((FormAnswer)_answer).AnswerChanged != null)
      {
        SysAction.RunAction(ExpressionResultChanged);
      }
      OnSaveXml();
    }

    public int SelectedIndex
    {
      get
      {
        int first = 0;
        // Returns the first selected option, or -1 when none is selected.
        int last = Options.Count;
        for (int i = first; i < last; i++)
        {
          if (Options[i].Selected)
          {
            return i;
          }
        }
        return -1;
      }
      set
      {
        // The value must be a valid index into Options; -1 makes the indexer throw.
        OptionViewModel selectedOption = Options[value];
        // This runs before the loop, because setting IsOtherOptionSelected changes the Selected
        // flag of every "other" option. The loop then leaves only the chosen index selected, e.g.
        // choosing index 2 of three options selects 2 and clears 0 and 1.
        IsOtherOptionSelected = AllowOther && selectedOption.IsOther;
        for (int i = 0; i < Options.Count; i++)
        {
          Options[i].Selected = (i == value);
        }
      }
    }

    public string ExpressionResult => _answer.Answer;

    public string Answer
    {
      get
      {
        // While an "other" option is selected, the free text is held in OtherText, so the plain
        // answer reads as empty.
        if (IsOtherOptionSelected)
        {
          return string.Empty;
        }

        // RTF answers are shown as plain text; the stored answer itself is not rewritten.
        if (RtfParser.IsRtf(_answer.Answer))
        {
          return RtfParser.PlainTextFromRtf(_answer.Answer);
        }

        return _answer.Answer;
      }
      set
      {
        SetAnswer(value ?? string.Empty);
      }
    }
    public int IntQuestionValue
    {
      get
      {
        int result;
        // Text that does not parse reads as 0, so an empty answer shows 0.
        if (SysConvert.StringToInt(_answer.Answer, out result))
        {
          return result; }
        else
        {
          return 0; }
      }
      set
      {
        // Written in invariant culture, e.g. 12 is stored as "12".
        SetAnswer(value.ToString(CultureInfo.InvariantCulture));
      }
    }
    public double DoubleQuestionValue
    {
      get
      {
        double result;
        if (SysConvert.StringToDouble(_answer.Answer, out result))
        {
          return result; }
        else
        {
          return 0; }
      }
      set
      {
        // Invariant culture keeps the decimal point, e.g. 2.5 is stored as "2.5" whatever the
        // user's locale.
        SetAnswer(value.ToString(CultureInfo.InvariantCulture));
      }
    }
    public double CurrencyQuestionValue
    {
      get
      {
        double result;
        if (SysConvert.StringToDouble(_answer.Answer, out result))
        {
          return result; }
        else
        {
          return 0; }
      }
      set
      {
        SetAnswer(value.ToString(CultureInfo.InvariantCulture));
      }
    }
    public double PercentQuestionValue
    {
      get
      {
        double result;
        if (SysConvert.StringToDouble(_answer.Answer, out result))
        {
          return result; }
        else
        {
          return 0; }
      }
      set
      {
        SetAnswer(value.ToString(CultureInfo.InvariantCulture));
      }
    }

    /// <summary>
    /// A missing date maps to XWDateTime.MinValue. Milliseconds are not carried over, e.g.
    /// 10:15:30.750 becomes 10:15:30.
    /// </summary>
    private static XWDateTime NullableDateTimeToXwDate([CanBeNull] DateTime? dateTime)
    {
      if (!dateTime.HasValue)
      {
        return XWDateTime.MinValue;
      }

      DateTime date = dateTime.Value;
      return new XWDateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
    }

    #region DateTime properties

    public Global.DateTimeItem DateTimeItem
    {
      get
      {
        // A new item is built on every read from the stored DateAnswer, so the item always
        // reflects the answer.
        XWDateTime theDateTime = NullableDateTimeToXwDate(_answer.DateAnswer);

        // Time entry is offered only when the CustomFormsTime feature is available, and both
        // pickers follow the current editing permission.
        return new Global.DateTimeItem(_estData.Xm8State.IsAvailable(AvailableEnum.CustomFormsTime), _estData.Xm8State)
        {
          SelectedDate = theDateTime,
          TimeSelection = theDateTime,
          SaveDate = OnDateSaved,
          DateEnabled = IsEditingAllowed,
          TimeEnabled = IsEditingAllowed,
          IsAlwaysReadOnly = !IsEditingAllowed
        };
      }

      set
      {
        _dateTimeItem = value;
        OnChange(() => DateTimeItem);
      }
    }

    private void OnDateSaved(Global.DateTimeItem dateTimeObject)
    {
      // The stored date is cleared only when both the date and the time selection are null;
      // otherwise the combined value is saved.
      _answer.DateAnswer = ((dateTimeObject.SelectedDate == null) && (dateTimeObject.TimeSelection == null)) ? null : (DateTime?) dateTimeObject.ToXWDateTime().DateTime;
      OnSaveXml();
    }
    #endregion
    
    public string MultiLineStringQuestionValue
    {
      get
      {
        // Unlike Answer, this text is returned as stored, without RTF conversion.
        if (IsOtherOptionSelected)
        {
          return string.Empty;
        }
        return _answer.Answer;
      }

      set
      {
        SetAnswer(value);
      }
    }
    public double MeasurementValue
    {
      get
      {
        double result;
        if (SysConvert.StringToDouble(_answer.Answer, out result))
        {
          return result; }
        else
        {
          return 0; }
      }
      set
      {
        SetAnswer(value.ToString(CultureInfo.InvariantCulture));
      }
    }

    #region - Spinner properties -

    public SketchDimensionUnit SpinnerUnit
    {
      get
      {
        // The unit follows the metric flag set at construction.
        return _isMetric ? SketchDimensionUnit.Centimeter : SketchDimensionUnit.Inch;
      }
    }
    public double SpinnerIncrement
    {
      get
      {
        // The step is 50 in metric mode and 127 otherwise.
        return _isMetric ? 50 : 127;
      }
    }

    #endregion

    #region - Signature properties -

    public List<byte> SignatureByteArray
    {
      // ToList builds a new list on each read, so changes made to the returned list do not reach
      // the answer until it is assigned back.
      get { return _answer.Signature?.ToList(); }

      set
      {
        // Null clears the stored signature; the change is announced and saved at once.
        _answer.Signature = value == null ? null : value.ToArray();
        OnChange(() => SignatureByteArray);
        OnSaveXml();
      }
    }
    public RelayCommandBase ClearSignatureCommand { get; private set; }
    private void ClearSignature()
    {
      SignatureByteArray = null;
    }

    #endregion

    #region - Special options handling properties -

    public bool IsOtherOptionSelected
    {
      get
      {
        // Returns false whenever editing is not allowed, whatever the options hold.
        if (!IsEditingAllowed)
        {
          return IsEditingAllowed;
        }
        if (Options != null)
        {
          return Options.Any(option => option.IsOther && option.Selected);
        }
        return false;
      }
      set
      {
        // Every option flagged IsOther gets the value, and the change is raised once per such
        // option, so nothing is raised when there are none.
        var otherOptions = Options.Where(option => option.IsOther);
        foreach (var other in otherOptions)
        {
          other.Selected = value;
          OnChange(() => IsOtherOptionSelected);
        }
      }
    }

    public string OtherText
    {
      get
      {
        if (Options == null)
        {
          return string.Empty;
        }
        // Returns the text of the first "other" option, or empty when there is none.
        var otherOptions = Options.Where(option => option.IsOther);
        foreach (var other in otherOptions)
        {
          return other.OtherText;
        }
        return string.Empty;
      }

      set
      {
        if (Options == null)
        {
          return;
        }
        var otherOptions = Options.Where(option => option.IsOther);
        // The text is copied to every "other" option.
        foreach (var other in otherOptions)
        {
          other.OtherText = value;
          OnChange(() => OtherText);
        }
      }
    }

    public bool AllowOther => Question.AllowOther;

    public string BoolNoSelectionText => RS.NO_SELECTION;

    public bool BoolNoSelectionAnswerIsSelected
    {
      get
      {
        // False when no option is flagged IsNoSelection.
        return BoolNoSelectionIndex != -1 && Options[BoolNoSelectionIndex].Selected;
      }
      set
      {
        // Without a no-selection option, the write is ignored.
        if (BoolNoSelectionIndex != -1)
        {
          Options[BoolNoSelectionIndex].Selected = value;
          OnChange(() => BoolNoSelectionAnswerIsSelected);
        }
      }
    }

    private int BoolNoSelectionIndex
    {
      get
      {
        int first = 0;
        int last = Options.Count;
        for (int i = first; i < last; i++)
        {
          if (Options[i].IsNoSelection)
          {
            return i;
          }
        }
        return -1;
      }
    }

    public bool IsChecked
    {
      get { return _answer.Selected; }
      set
      {
        // Both the raw and the effective flag are compared, so a write goes through when either
        // one differs. It notifies expression listeners but does not request a save.
        if ((_answer.RawSelected != value) || (_answer.Selected != value))
        {
          _answer.Selected = value;
          OnExpressionResultChanged();
        }
      }
    }

    #endregion

    #region - Attach Images properties -

    internal bool IsAttachImageType => Question.Type == QuestionType.Image;

    public int ImageCount => Question.GetImageCount();

    public ImageSource ImagesIcon
    {
      get
      {
        // A new image is decoded from the resource on each read.
        return XImage.GetBitmapImageFromByteArray(RC.GetImageResource("_16.Images.png"));
      }
    }

    public RelayCommand OpenImagesWindowCommand
    {
      get
      {
        // A new command is created on each read. It asks the messenger for this estimate to open
        // the images window at the question's image folder.
        return new RelayCommand(() =>
        {
          var msg = new DisplayImagesWindowMessage();
          msg.DefaultFolderId = Question.ImageFolderId;
          EstimateMessenger.GetMessenger(_estData).Send(msg);
        });
      }
    }

    #endregion

    #endregion

    public void CleanUp()
    {
      // Non-choice questions have no option handlers to detach.
      if (Options == null)
      {
        return;
      }

      foreach (OptionViewModel option in Options)
      {
        option.ExpressionResultChanged -= OnExpressionResultChanged;
        option.SaveXml -= OnSaveXml;
      }
    }
  }
}
