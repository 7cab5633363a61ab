using System.Windows;
using Core.Sys;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;

namespace Core.UI.Extended
{
    public class XactUnitUpDown : XactNumberUpDownBase<XactUnitUpDownPresenter, XactUnitUpDownModel>
    {
        public XactUnitUpDown()
            : base(new XactUnitUpDownPresenter())
        {
        }

        #region Properties

        #region Captured mouse

        /// <summary>
        /// Read-only view of the base class's capture flag.
        /// </summary>
        public bool MouseIsCaptured
        {
            get { return _mouseIsCaptured; }
        }

        #endregion

        #region Multiline

        public bool AcceptsReturn
        {
            // Before the template is applied, reads return false and writes are dropped.
            get { return (_maskedTextBox != null) && _maskedTextBox.AcceptsReturn; }
            set
            {
                if (_maskedTextBox != null)
                {
                    _maskedTextBox.AcceptsReturn = value;
                }
            }
        }

        #endregion

        #region Accessor Properties

        public bool DefaultToSmallerUnit
        {
            get { return _presenter.DefaultToSmallerUnit; }
            set { _presenter.DefaultToSmallerUnit = value; }
        }

        public SketchDimensionUnit Unit
        {
            get { return (SketchDimensionUnit)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        /// <summary>
        /// Value is held in sketch units. UnitValue converts to and from the selected Unit on every
        /// access.
        /// </summary>
        public double UnitValue
        {
            get { return _presenter.GetValueFromSketchUnits(Value); }
            set { SafelySetDependencyProperty(ValueProperty, _presenter.ConvertValueToSketchUnits(value)); }
        }
        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register(
            "Unit", typeof(SketchDimensionUnit), typeof(XactUnitUpDown),
            new PropertyMetadata(SketchDimensionUnit.Inch, UnitPropertyCallback));

        /// <summary>
        /// A unit change only re-formats the text for the new unit; Value, in sketch units, is not
        /// changed.
        /// </summary>
        private static void UnitPropertyCallback([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }

            var source = d as XactUnitUpDown;
            if (source != null)
            {
                XactUnitUpDownPresenter presenter = source._presenter;
                presenter.Unit = (SketchDimensionUnit)e.NewValue;

                if (source._maskedTextBox != null)
                {
                    string formattedString = presenter.FormatText(source.Value);
                    source._maskedTextBox.Text = formattedString;
                }
            }
        }

        #endregion

        #endregion
    }
}
