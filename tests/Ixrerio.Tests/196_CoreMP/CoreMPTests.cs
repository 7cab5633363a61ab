/*
 * Beyond what each presenter hands back, these tests depend on a fixed culture: the constructor
 * pins both thread cultures to en-US so number, percent and time text are predictable, and Dispose
 * restores the cultures saved in the fields. xUnit builds a fresh instance for each test, so every
 * test runs inside that pairing. Scroll and OptionEditor are shared helpers: Scroll captures the
 * single TextBoxData a scroll reports, and OptionEditor builds a two-row editor for a chosen item
 * action.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.MP's presenters driven as their views drive them: the value boxes (unit, count, time
    /// and masked boxes) through the text the view hands over, the option editor, pick list,
    /// calculator and message box through their calls and events.
    /// </summary>
    public class CoreMPTests : IDisposable
    {
        /// <summary>
        /// Captured at construction, before the constructor overrides them, so Dispose can put them
        /// back.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;

        public CoreMPTests()
        {
            // en-US fixes the decimal point, percent pattern and time text that the count, unit
            // and calculator expectations rely on.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Thread.CurrentThread.CurrentUICulture = _uiCulture;
        }

        /// <summary>
        /// DoScroll pulls the current text through the first callback and pushes the result through
        /// the second; the helper returns null if the presenter never calls back.
        /// </summary>
        private static TextBoxData Scroll<T>(XactNumberUpDownBasePresenter<T> presenter, string text, bool up)
            where T : Core.MP.Model.UI.Extended.XactNumberUpDownBaseModel
        {
            TextBoxData result = null;
            presenter.DoScroll(up, () => new TextBoxData { Text = text }, d => result = d);
            return result;
        }

        // ---- option editor ----

        private static OptionEditorPresenter OptionEditor(bool metric, string itemAct = "+")
        {
            var presenter = new OptionEditorPresenter(new OptionEditorModel(metric, new Translator((IGlobalData)null)));
            // itemAct decides which rows appear: with "-" one of the two rows is excluded, as the
            // test below expects.
            presenter.AssignData(new[]
            {
                // unit 2 (feet): default 3048 sketch units, 0 to 15240, steps of 127
                new OptionData("WallHeight", "Wall height", false, "2,3048,0,15240,127,127", false),
                new OptionData("Style", "Style", false, new[] { "Flat", "Gable" }, new[] { 10, 20 }, 10, false, true),
            }, itemAct);
            return presenter;
        }

        [Fact]
        public void OptionEditorShowsMeasurementsInTheirUnitAndSavesSketchUnits()
        {
            var editor = OptionEditor(false);

            // The default shows in the row's unit: 3048 sketch units at 1524 a foot give 2.0 feet.
            Assert.Equal(2.0, ((SketchMeasureData)editor.DataSource[0].Value).Default);

            // Values arrive as stored sketch units and option IDs: 4572 units is 3 feet, and Style
            // 20 selects Gable.
            editor.SetFromDictionary(new Dictionary<string, string> { { "WallHeight", "4572" }, { "Style", "20" } });

            Assert.Equal(3.0, ((SketchMeasureData)editor.DataSource[0].Value).Default);
            Assert.Equal(20, editor.DataSource[1].OptID);
            // Serializing writes name:value pairs joined by ';', keeping sketch units rather than
            // the feet shown.
            Assert.Equal("WallHeight:4572;Style:20", editor.SerializeOptions());
        }

        [Fact]
        public void OptionEditorLeavesOutRowsExcludedFromRemoveActions()
        {
            Assert.Equal(2, OptionEditor(false, "+").DataSource.Count);
            Assert.Single(OptionEditor(false, "-").DataSource);
        }

        [Fact]
        public void MetricOptionEditorShowsLengthsInMetres()
        {
            var editor = OptionEditor(true);

            // 3048 sketch units are 0.6096 m (5000 units a metre).
            Assert.Equal(0.6096, ((SketchMeasureData)editor.DataSource[0].Value).Default, 6);
        }

        // ---- unit box ----

        [Fact]
        public void UnitBoxStepsByItsIncrementInSketchUnits()
        {
            var box = new XactUnitUpDownPresenter { Unit = SketchDimensionUnit.Foot, Increment = 127 };

            // The foot box reads 2' as 2 × 1524 = 3048 sketch units.
            Assert.Equal(3048, box.ParseText("2'", 0));
            // A scroll step moves by Increment in sketch units, not by a whole foot: up gives 3175
            // and down 2921. Both are compared through FormatText, so the test does not depend on
            // the display format.
            Assert.Equal(box.FormatText(3048 + 127), Scroll(box, "2'", true).Text);
            Assert.Equal(box.FormatText(3048 - 127), Scroll(box, "2'", false).Text);
        }

        [Fact]
        public void MetricUnitBoxReadsABareNumberInItsUnit()
        {
            var box = new XactUnitUpDownPresenter { Unit = SketchDimensionUnit.Meter };

            // A bare number takes the box's unit: 1.5 m × 5000 = 7500 sketch units, and
            // GetValueFromSketchUnits turns 7500 back into 1.5.
            Assert.Equal(7500, box.ParseText("1.5", 0));
            Assert.Equal(1.5, box.GetValueFromSketchUnits(7500));
        }

        // ---- count box ----

        [Fact]
        public void CountBoxShowsRatesAsPercentAndStepsByIncrement()
        {
            var box = new XactCountUpDownPresenter { Format = NumberBoxFormat.Rate, Increment = 1 };

            // Rate values are held as whole percents: 25 is formatted like 0.25 under the
            // culture's {0:P} pattern.
            Assert.Equal(string.Format(CultureInfo.CurrentCulture, "{0:P}", 0.25), box.FormatText(25));
            // Scrolling parses the shown percent back to 25 and adds the increment of 1, giving
            // 26.
            Assert.Equal(box.FormatText(26), Scroll(box, box.FormatText(25), true).Text);
        }

        [Fact]
        public void CountBoxRejectsASecondDecimalSeparatorAndValuesOutOfRange()
        {
            var box = new XactCountUpDownPresenter { Format = NumberBoxFormat.Number, Minimum = 0, Maximum = 100 };

            // The whole text is checked: one decimal separator is allowed in Number format, but a
            // second one, or a value above Maximum 100, is refused.
            Assert.True(box.ValidateText("12.5"));
            Assert.False(box.ValidateText("1.2.5"));
            Assert.False(box.ValidateText("101"));
        }

        // ---- time box ----

        [Fact]
        public void TimeBoxStepsTheMinutesByTheMinuteIncrement()
        {
            var box = new XactTimeUpDownPresenter { MinuteIncrement = 15 };
            TextBoxData result = null;

            // The caret at index 3 of 0930AM sits in the minutes, so the 15-minute step goes
            // there: 30 + 15 = 45, and the hour stays 9.
            box.DoScroll(true, () => new TextBoxData { Text = "0930AM", Start = 3 }, d => result = d);

            Assert.Equal("0945AM", result.Text);
            Assert.Equal(9, box.GetTimeFromField(result.Text).Hour);
        }

        [Fact]
        public void TimeBoxConvertsBetweenStandardAndMilitaryTime()
        {
            var box = new XactTimeUpDownPresenter();

            // Standard time is four hhmm digits plus AM or PM; military drops the suffix and adds
            // 12 to PM hours, so 02:15 PM becomes 1415.
            Assert.Equal("1415", box.GetMilitaryTimeFromStandardTime("0215PM"));
            Assert.Equal("0215PM", box.GetStandardTimeFromMilitaryTime("1415"));
            Assert.Equal("0930AM", box.GetStandardTimeFromMilitaryTime("0930"));
            // noon stays 12 both ways
            Assert.Equal("1230", box.GetMilitaryTimeFromStandardTime("1230PM"));
            Assert.Equal("1230PM", box.GetStandardTimeFromMilitaryTime("1230"));
        }

        // ---- masked box ----

        [Fact]
        public void MaskedBoxFillsAPhoneMaskAndTakesOnlyDigits()
        {
            var box = new XactMaskedTextBoxPresenter();
            // The phone mask needs no custom pattern, so an empty string is passed.
            box.SetMaskType(MaskType.PhoneNumber, string.Empty);
            var data = new TextBoxData();

            // The ten digits fill the (###) ###-#### slots in order; a letter in a digit slot
            // makes the build fail and return false.
            Assert.True(box.BuildMaskedTextFromValue("5551234567", data));
            Assert.Equal("(555) 123-4567", data.Text);
            // Extracting strips the mask's literal characters and returns the raw digits.
            Assert.Equal("5551234567", box.ExtractUnMaskedTextFromMaskedText(data.Text));
            Assert.False(box.BuildMaskedTextFromValue("55A1234567", new TextBoxData()));
        }

        [Fact]
        public void MaskedBoxChecksCustomMaskCharactersAgainstTheirOwnPattern()
        {
            var box = new XactMaskedTextBoxPresenter();
            // The mask letter handed out is bound to [xyz]; the expectations show it as b, with
            // :-: as a literal dash and n as a digit, so xy12 becomes xy-12 and a is refused.
            box.AddDynamicMaskChar(box.NextAvailableMaskChar, "[xyz]");
            box.SetMaskType(MaskType.Custom, "bb:-:nn");
            var data = new TextBoxData();

            Assert.True(box.BuildMaskedTextFromValue("xy12", data));
            Assert.Equal("xy-12", data.Text);
            Assert.False(box.BuildMaskedTextFromValue("ab12", new TextBoxData()));
        }

        // ---- calculator ----

        [Fact]
        public void CalculatorEvaluatesTheViewsExpression()
        {
            // The NumericOnly evaluator applies precedence: 3*4 first, so 2+3*4 gives 14, not 20.
            var calculator = new CalculatorPresenter(new CalculatorModel { Handler = new EvalHandler(EvaluatorFlags.NumericOnly) })
            {
                // The view normally supplies the expression and decides whether validation runs;
                // here both are fixed delegates.
                GetExpression = () => "2+3*4", EventRunValidation = () => true
            };

            calculator.EqualButtonPressed();

            Assert.Equal("14", calculator.ResultText);
            Assert.True(calculator.ValidateResult(calculator.ResultText).IsValid);
        }

        [Fact]
        public void CalculatorReportsABadExpressionAsInvalid()
        {
            // The incomplete expression 2+* must leave a result text that ValidateResult refuses.
            var calculator = new CalculatorPresenter(new CalculatorModel()) { GetExpression = () => "2+*", EventRunValidation = () => true };

            calculator.EqualButtonPressed();

            Assert.False(calculator.ValidateResult(calculator.ResultText).IsValid);
        }

        [Fact]
        public void CalculatorFunctionButtonPutsTheCursorInsideTheParentheses()
        {
            var calculator = new CalculatorPresenter(new CalculatorModel());
            string appended = null;
            int cursor = 0;
            calculator.AppendExpression += s => appended = s;
            calculator.SetCursorPosition += o => cursor = o;

            // A function button appends its name with empty parentheses and reports a caret move
            // of -1, one place back from the end, which leaves the caret between them.
            calculator.FunctionButtonClicked("sqrt");

            Assert.Equal("sqrt()", appended);
            Assert.Equal(-1, cursor);
        }

        [Fact]
        public void CalculatorTakesTheFormulaPickedFromItsList()
        {
            var formulas = new CalculatorData.Formulas
            {
                new CalculatorData.Formula("Area", "Floor area", "Length times width"),
                new CalculatorData.Formula("Perimeter", "Walls", "Twice length plus width"),
            };
            var calculator = new CalculatorPresenter(new CalculatorModel { Formulas = formulas });
            bool selected = false;
            string info = null;
            calculator.FormulaSelected += (o, e) => selected = true;
            calculator.ShowFormulaList += list =>
            {
                // the list window: its buttons close it, and closing reports the choice
                list.CloseForm += ok => list.FormulaListClosed(ok);
                list.DisplayInfo += text => info = text;
                // Picking Perimeter raises DisplayInfo with its description, which info captures;
                // OK then closes through FormulaListClosed with true.
                list.SelectedFormulaChanged(list.FormulaList[1]);
                list.OkButtonClicked();
            };

            calculator.FormulaButtonPressed();

            Assert.Equal("Twice length plus width", info);
            // The chosen formula enters the expression as its name followed by a colon.
            Assert.Equal("Perimeter:", calculator.Expression);
            Assert.True(selected);
        }

        [Fact]
        public void CalculatorKeepsItsExpressionWhenTheFormulaListIsClosedWithNothingPicked()
        {
            var formulas = new CalculatorData.Formulas { new CalculatorData.Formula("Area", "Floor area", "Length times width") };
            var calculator = new CalculatorPresenter(new CalculatorModel { Formulas = formulas }) { Expression = "2+2" };
            calculator.ShowFormulaList += list =>
            {
                list.CloseForm += ok => list.FormulaListClosed(ok);
                // OK with no formula picked still closes the list, but nothing replaces the
                // existing expression.
                list.OkButtonClicked();
            };

            calculator.FormulaButtonPressed();

            Assert.Equal("2+2", calculator.Expression);
        }

        // ---- pick list ----

        [Fact]
        public void PickListOffersTheItemsNotYetSelected()
        {
            // Available items are AllItems minus SelectedItems, in AllItems' order, and they
            // follow a reassigned SelectedItems.
            var pick = new PickListModel { AllItems = new[] { "a", "b", "c" }, SelectedItems = new List<object> { "b" } };
            Assert.Equal(new object[] { "a", "c" }, pick.AvailableItems);

            pick.SelectedItems = new List<object> { "a", "c" };
            Assert.Equal(new object[] { "b" }, pick.AvailableItems);
        }

        [Fact]
        public void PickListMovesTheItemDoubleClickedInTheAvailableList()
        {
            // As PickListView drives it: its AllItems and SelectedItems properties hand the lists over, its list
            // boxes report their selections, and a double click in a list moves the selection.
            var presenter = new PickListPresenter();
            var changed = new List<string>();
            presenter.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            presenter.AllItems = new[] { "Admin", "Estimator", "Reviewer" };
            presenter.SelectedItems = new List<object> { "Estimator" };
            // Selected items form the left list; with nothing picked on the right, Add has nothing
            // to move.
            Assert.Equal(new object[] { "Estimator" }, presenter.LeftListItems.Cast<object>());
            Assert.False(presenter.AddCommand.CanExecute(null));

            // the selected items stand on the left, so the right list offers the rest
            presenter.ListSelectionsChanged(new List<object>(), new List<object> { "Reviewer" });
            changed.Clear();
            presenter.ListDoubleClick(true);

            // Moved items join the end of SelectedItems, and both list properties raise
            // PropertyChanged so a bound view refreshes.
            Assert.Equal(new object[] { "Estimator", "Reviewer" }, presenter.SelectedItems.Cast<object>());
            Assert.Equal(new object[] { "Admin" }, presenter.RightListItems.Cast<object>());
            Assert.Contains("LeftListItems", changed);
            Assert.Contains("RightListItems", changed);
        }

        // ---- calc box with its popup calculator ----

        [Fact]
        public void CalcBoxTakesTheValueCalculatedInItsPopup()
        {
            var box = new CalcBoxPresenter(new CalcBoxModel());
            PopupCalculatorPresenter popup = null;
            double shown = double.NaN;
            bool popupChanged = false;
            box.PopupCalculator = p =>
            {
                // the popup window: closing it reports back to the box, as the view does
                popup = p;
                // Closing the popup has to reach DialogClosed and then the box's CalculatorClosed;
                // that chain carries the result back to the box.
                p.EventCloseWindow += p.DialogClosed;
                p.WindowClosedEvent += box.CalculatorClosed;
            };
            box.SetNumericValue = v => shown = v;
            box.SetTextValue = t => { };
            box.PopupChange += (o, e) => popupChanged = true;
            // Initialized runs after the delegates are assigned, as the view does.
            box.Initialized();

            // CalcButtonPressed builds the popup and passes it to PopupCalculator, which is how
            // the test gets hold of it.
            box.CalcButtonPressed();
            popup.CalcPresenter.GetExpression = () => "12*3+0.5";
            popup.CalcPresenter.EventRunValidation = () => true;
            // OK evaluates 12*3+0.5 = 36.5 and accepts the dialog; the box then shows 36.5, stores
            // it and raises PopupChange.
            popup.OKPressed();

            Assert.True(popup.DialogAccepted);
            Assert.Equal(36.5, shown);
            Assert.Equal(36.5, box.DoubleVal);
            Assert.True(popupChanged);
        }

        [Fact]
        public void TextCalcBoxKeepsThePopupsExpression()
        {
            // In Text format the box keeps the expression itself rather than its value, so 2+2
            // stays "2+2", not 4.
            var box = new CalcBoxPresenter(new CalcBoxModel()) { Format = CalcBoxFormat.Text };
            PopupCalculatorPresenter popup = null;
            string text = null;
            box.PopupCalculator = p => { popup = p; p.EventCloseWindow += p.DialogClosed; p.WindowClosedEvent += box.CalculatorClosed; };
            box.SetNumericValue = v => { };
            box.SetTextValue = t => text = t;
            box.Initialized();

            box.CalcButtonPressed();
            popup.CalcPresenter.GetExpression = () => "2+2";
            popup.CalcPresenter.EventRunValidation = () => true;
            popup.OKPressed();

            Assert.Equal("2+2", text);
        }

        [Fact]
        public void CalcBoxPopupCancelledLeavesTheValue()
        {
            var box = new CalcBoxPresenter(new CalcBoxModel());
            PopupCalculatorPresenter popup = null;
            box.PopupCalculator = p => { popup = p; p.EventCloseWindow += p.DialogClosed; p.WindowClosedEvent += box.CalculatorClosed; };
            box.SetNumericValue = v => { };
            box.SetTextValue = t => { };
            box.Initialized();
            box.DoubleVal = 4;

            box.CalcButtonPressed();
            popup.CalcPresenter.GetExpression = () => "99";
            popup.CalcPresenter.EventRunValidation = () => true;
            // Cancel closes without handing back a result, so DoubleVal keeps 4 even though the
            // expression was 99.
            popup.CancelPressed();

            Assert.Equal(4, box.DoubleVal);
        }

        // ---- navigation menu bar ----

        [Fact]
        public void NavigationBarSelectsTheItemWithItsParentsAndClearsTheRest()
        {
            var bar = new NavigationMenuBarPresenter(new NavigationMenuBarModel());
            var estimates = new NavigationMenuBarItem("Estimates");
            var settings = new NavigationMenuBarItem("Settings");
            var open = new NavigationMenuBarItem("Open");
            var recent = new NavigationMenuBarItem("Recent");
            estimates.Items.Add(open);
            estimates.Items.Add(recent);
            bar.Items.Add(estimates);
            bar.Items.Add(settings);
            INavigationMenuBarItem reported = null;
            bar.SelectedItemChanged += i => reported = i;

            // Selecting settings first and then recent checks that the earlier selection is
            // cleared.
            bar.SelectedItem = settings;
            bar.SelectedItem = recent;

            Assert.Same(recent, reported);
            // A selected child marks its parent selected too, while siblings and the other top
            // item are cleared.
            Assert.True(recent.IsSelected && estimates.IsSelected);
            Assert.False(open.IsSelected || settings.IsSelected);
        }

        // ---- progress ----

        [Fact]
        public void ProgressBarShowsWhatTheWorkReports()
        {
            var model = new Core.MP.Model.UI.XactProgressBarModel();
            var bar = new Core.MP.Presenter.UI.XactProgressBarPresenter(model);
            Core.Busi.IProgressProvider work = model;

            // The bar reads the same model the work reports into: Initialize sets the text and
            // shows the bar, SetM the maximum, SetN the value.
            work.Initialize("Loading");
            work.SetM(10);
            work.SetN(4);
            Assert.True(bar.Visible && bar.ProgressBarVisible);
            Assert.Equal("Loading", bar.ProgressBarText);
            Assert.Equal(4, bar.ProgressBarValue);
            Assert.Equal(10, bar.ProgressBarMaxValue);

            work.Close();
            Assert.False(bar.Visible || bar.ProgressBarVisible);
        }

        [Fact]
        public void BackgroundWorkerProgressReportsTheMaximumThenPercentages()
        {
            var worker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            var reports = new List<string>();
            worker.ProgressChanged += (o, e) => reports.Add(e.ProgressPercentage + "/" + e.UserState);
            Core.Busi.IProgressProvider work = new Core.MP.Model.UI.BGWorkerProgressProvider(worker);

            // SetM reports 0 percent with the maximum as user state; each SetN reports N of M as a
            // percent with no state: 2 of 8 is 25, and 8 of 8 is 100.
            work.SetM(8);
            work.SetN(2);
            work.SetN(8);

            Assert.Equal(new[] { "0/8", "25/", "100/" }, reports);
        }

        // ---- time of day box and measure editor ----

        [Fact]
        public void TimeOnlyArrowsCarryMinutesIntoTheHour()
        {
            var time = new TimeOnlyPresenter(new TimeOnlyModel()) { MilitaryTime = true };
            TimeSpan reported = TimeSpan.Zero;
            time.SetTimeSpanValue += t => reported = t;
            time.Initialized();
            time.Hours = 10;
            time.Minutes = 59;
            bool handled = false;

            // Up on the minute field at 59 wraps to 0 and carries one into the hour, so 10:59
            // becomes 11:00; handled and Changed show the key was taken.
            time.AdjustTime(TimeOnlyPresenter.TimeOnlyControlType.Minute, System.Windows.Input.Key.Up, true, ref handled);

            Assert.True(handled);
            Assert.Equal(new TimeSpan(11, 0, 0), reported);
            Assert.True(time.Changed);
        }

        [Fact]
        public void MeasureEditorWritesBackTheEditedValuesWithinTheRange()
        {
            var data = new SketchMeasureData(2, 5, 0, 10, 1, 1);
            // Maximum 8 narrows the data's range, and the Default of 12 is clamped to it by
            // UpdateData.
            var editor = new SketchMeasureDropDownModel(data) { Maximum = "8", Default = "12" };

            editor.UpdateData();
            Assert.Equal(8, data.Maximum);
            Assert.Equal(8, data.Default);

            // A non-numeric default is expected to still read <multiple> after UpdateData and
            // ResetData, next to an out-of-range minimum.
            editor.Default = "<multiple>";
            editor.Minimum = "-5";
            editor.UpdateData();
            editor.ResetData();
            Assert.Equal("<multiple>", editor.Default);
        }

        // ---- message box ----

        [Fact]
        public void MessageBoxSetsItsButtonsByMessageType()
        {
            // YesNo shows only buttons 2 and 3, disables the close button and takes the question
            // icon; YesNoCancel shows all three, keeps close enabled and keeps the default button
            // passed to its model.
            var yesNo = new MessageBoxPresenter(new MessageBoxModel(MessageType.YesNo, "Save?"));
            var yesNoCancel = new MessageBoxPresenter(new MessageBoxModel(MessageType.YesNoCancel, "Save?", messageBoxButtonDefault: DefaultButton.Button3));

            Assert.False(yesNo.ShowButton1);
            Assert.True(yesNo.ShowButton2 && yesNo.ShowButton3);
            Assert.True(yesNo.DisableCloseButton);
            Assert.Equal(MessageIcon.Question, yesNo.Icon);
            Assert.True(yesNoCancel.ShowButton1 && yesNoCancel.ShowButton2 && yesNoCancel.ShowButton3);
            Assert.False(yesNoCancel.DisableCloseButton);
            Assert.Equal(DefaultButton.Button3, yesNoCancel.DefaultButton);
        }
    }
}
