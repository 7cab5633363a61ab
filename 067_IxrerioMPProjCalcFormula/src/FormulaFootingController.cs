/*
 * Edits a FormulaFTG footing formula through Length, Width and Thickness. On construction, each
 * stored value is multiplied by 1524 and passed through KeepInRange with the FormulaFTGProperties
 * bounds. SaveFormulaValues divides by 1524 to write back, so a stored Thick of 1 shows as 1524
 * and returns as 1. Setters assign their field and call OnChange, and OnFocusChanged picks the
 * status text and picture for the focused control. ValidateFormula reports nothing.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

using Core.Sys;

using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.MP.ProjCalcFormula
{
    /// <summary>
    /// The controller to manage Footing formula.
    /// </summary>
    public class FormulaFootingController : FormulaBusinessController<FormulaFTG>
    {
        #region Fields
        /// <summary>
        /// Picture file names; the default picture is shown after loading, for Name, and for
        /// Length.
        /// </summary>
        private const string FOOTING_IMAGE = "Footing_Default.png";
        private const string FOOTING_IMAGE_THICKNESS = "Footing_Thickness.png";
        private const string FOOTING_IMAGE_WIDTH = "Footing_Width.png";

        private double _length;
        private double _width;
        private double _thickness;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new controller.
        /// </summary>
        /// <param name="formula">The formula to manage</param>
        public FormulaFootingController([NotNull] FormulaFTG formula)
            : base(formula)
        {
            // The base constructor has already received the formula, so LoadFormulaValues can read
            // it. Each setter calls OnChange during construction.
            LoadFormulaValues();
        }
        #endregion

        #region Properties

        /// <summary>
        /// The title of the view
        /// </summary>
        [NotNull]
        public override string Title
        {
            get { return RS.FRMLA_FTG_DESC; }
        }

        public double Length
        {
            get { return _length; }
            set
            {
                _length = value;
                OnChange(() => Length);
            }
        }

        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnChange(() => Width);
            }
        }

        public double Thickness
        {
            get { return _thickness; }
            set
            {
                _thickness = value;
                OnChange(() => Thickness);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A control name that matches no case leaves Status and Image unchanged.
        /// </summary>
        public override void OnFocusChanged([NotNull] string focusedControl)
        {
            switch (focusedControl)
            {
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(FOOTING_IMAGE);
                    break;
                case "Length":
                    Status = RS.PROJCALCFORMULA_UI_FT_LENGTH;
                    Image = GetImageString(FOOTING_IMAGE);
                    break;
                case "Width":
                    Status = RS.PROJCALCFORMULA_UI_FT_WIDTH;
                    Image = GetImageString(FOOTING_IMAGE_WIDTH);
                    break;
                case "Thickness":
                    Status = RS.PROJCALCFORMULA_UI_FT_THICK;
                    Image = GetImageString(FOOTING_IMAGE_THICKNESS);
                    break;
                
            }
        }

        /// <summary>
        /// Validates the values of the formula
        /// </summary>
        /// <returns>A collection of all the problems with the current formula</returns>
        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // Yields no messages, so the returned sequence is always empty.
            yield break;
        }

        /// <summary>
        /// Loads the values from the formula to the controller
        /// </summary>
        private void LoadFormulaValues()
        {
            // KeepInRange receives the scaled value, so its bounds apply to the scaled number: a
            // stored Length of 10 reaches KeepInRange as 15240.
            Length = (_formula.Length * 1524).KeepInRange(FormulaFTGProperties.MinLengthProperty, FormulaFTGProperties.MaxLengthProperty);
            Width = (_formula.Width * 1524).KeepInRange(FormulaFTGProperties.MinWidthProperty, FormulaFTGProperties.MaxWidthProperty);
            Thickness = (_formula.Thick * 1524).KeepInRange(FormulaFTGProperties.MinThicknessProperty, FormulaFTGProperties.MaxThicknessProperty);

            // Set after the values so the view starts on the default footing picture.
            Image = GetImageString(FOOTING_IMAGE);
        }

        /// <summary>
        /// Save the values from the controller to the formula
        /// </summary>
        protected override void SaveFormulaValues()
        {
            // Division by 1524 reverses the load scaling, so a Thickness of 1524 is saved as Thick
            // 1. No range step happens on save.
            _formula.Length = Length / 1524;
            _formula.Width = Width / 1524;
            _formula.Thick = Thickness / 1524;
        }
        #endregion
    }
}
