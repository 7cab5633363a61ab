/*
 * Edits a FormulaDRM dormer formula through twelve double properties. The constructor copies the
 * formula's values in, multiplying every value except Quantity by 1524 and passing most of them
 * through KeepInRange. SaveFormulaValues divides by 1524 again when writing back, so a stored 2
 * shows as 3048 and returns as 2. Each property setter stores its field and then calls OnChange
 * with a lambda naming that property. OnFocusChanged swaps the Status text and picture for the
 * focused control, and ValidateFormula yields one message for each broken rule between the fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Core.Sys;

using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.MP.ProjCalcFormula
{
    /// <summary>
    /// The controller to manage Dormer formula.
    /// </summary>
    public class FormulaDormerController : FormulaBusinessController<FormulaDRM>
    {
        #region Fields
        /// <summary>
        /// File names handed to GetImageString. Several controls share DORMER_IMAGE, and it is also
        /// the picture set at the end of loading.
        /// </summary>
        private const string DORMER_IMAGE = "Dormer.png";
        private const string DORMER_IMAGE_HEIGHT = "DormerFaceWallHeight.png";
        private const string DORMER_IMAGE_LENGTH = "DormerFasciaLength.png";
        private const string DORMER_IMAGE_WIDTH = "DormerFaceWallWidth.png";
        private const string DORMER_IMAGE_CENTERS = "DormerRafterCenters.png";
        private const string DORMER_IMAGE_RAFTER_LENGTH = "DormerRafterLength.png";
        private const string DORMER_IMAGE_RAFTER_WIDTH = "DormerRafterWidth.png";
        private const string DORMER_IMAGE_RIDGE_LENGTH = "DormerRidgeLength.png";
        private const string DORMER_IMAGE_STUD_CENTERS = "DormerStudCenters.png";

        /// <summary>
        /// Backing fields hold the values already multiplied by 1524, the scale the properties
        /// expose; only _quantity keeps the formula's own number.
        /// </summary>
        private double _ridgeLength;
        private double _fasciaLength;
        private double _rafterWidth;
        private double _faceWallHeight;
        private double _rafterLength;
        private double _faceWallWidth;
        private double _rafterCenter;
        private double _studWidth;
        private double _headerLength;
        private double _studCenter;
        private double _headerWidth;
        private double _quantity;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new controller.
        /// </summary>
        /// <param name="formula">The formula to manage</param>
        public FormulaDormerController([NotNull] FormulaDRM formula)
            : base(formula)
        {
            // Runs after the base constructor has received the formula. The setters used by
            // LoadValues therefore call OnChange once per property while the controller is still
            // being built.
            LoadValues();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The title of the view
        /// </summary>
        [NotNull]
        public override string Title
        {
            get { return RS.FRMLA_DRM_DESC; }
        }

        /// <summary>
        /// A collection of all the possible widths for the rafters
        /// </summary>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> RafterWidthOptions
        {
            get { return FormulaStaticSizeCollections.StandardRafterWidths; }
        }

        /// <summary>
        /// A collection of all the possible centers for the rafters
        /// </summary>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> RafterCenterOptions
        {
            get { return FormulaStaticSizeCollections.StandardRafterCenters; }
        }

        /// <summary>
        /// A collection of all the possible widths for the studs
        /// </summary>
        [NotNull]
        public IEnumerable<KeyValuePair<string, double>> StudWidthOptions
        {
            // Stud widths come from StandardStudWidths4, a different list from the two rafter
            // lists above.
            get { return FormulaStaticSizeCollections.StandardStudWidths4; }
        }

        /// <summary>
        /// Every property below follows this pattern: assign the field first, then call OnChange.
        /// Anything that reacts to OnChange therefore reads the new value through the getter.
        /// </summary>
        public double RidgeLength
        {
            get { return _ridgeLength; }
            set
            {
                _ridgeLength = value;
                OnChange(() => RidgeLength);
            }
        }

        public double FasciaLength
        {
            get { return _fasciaLength; }
            set
            {
                _fasciaLength = value;
                OnChange(() => FasciaLength);
            }
        }

        public double RafterWidth
        {
            get { return _rafterWidth; }
            set
            {
                _rafterWidth = value;
                OnChange(() => RafterWidth);
            }
        }

        public double FaceWallHeight
        {
            get { return _faceWallHeight; }
            set
            {
                _faceWallHeight = value;
                OnChange(() => FaceWallHeight);
            }
        }

        public double RafterLength
        {
            get { return _rafterLength; }
            set
            {
                _rafterLength = value;
                OnChange(() => RafterLength);
            }
        }

        public double FaceWallWidth
        {
            get { return _faceWallWidth; }
            set
            {
                _faceWallWidth = value;
                OnChange(() => FaceWallWidth);
            }
        }

        public double RafterCenter
        {
            get { return _rafterCenter; }
            set
            {
                _rafterCenter = value;
                OnChange(() => RafterCenter);
            }
        }

        public double StudWidth
        {
            get { return _studWidth; }
            set
            {
                _studWidth = value;
                OnChange(() => StudWidth);
            }
        }

        public double HeaderLength
        {
            get { return _headerLength; }
            set
            {
                _headerLength = value;
                OnChange(() => HeaderLength);
            }
        }

        public double StudCenter
        {
            get { return _studCenter; }
            set
            {
                _studCenter = value;
                OnChange(() => StudCenter);
            }
        }

        public double HeaderWidth
        {
            get { return _headerWidth; }
            set
            {
                _headerWidth = value;
                OnChange(() => HeaderWidth);
            }
        }

        /// <summary>
        /// Quantity is stored and saved without the 1524 factor. ValidateFormula rejects a value
        /// that compares equal to zero.
        /// </summary>
        public double Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                OnChange(() => Quantity);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Matches the focused control's name against fixed strings; a name with no case leaves
        /// Status and Image as they were. Name, StudWidth, HeaderLength, HeaderWidth and Quantity
        /// all show the general dormer picture.
        /// </summary>
        public override void OnFocusChanged([NotNull]string focusedControl)
        {
            switch (focusedControl)
            {
                case "Name":
                    Status = RS.PROJCALCFORMULA_UI_NAME;
                    Image = GetImageString(DORMER_IMAGE);
                    break;
                case "RidgeLength":
                    Status = RS.PROJCALCFORMULA_UI_DRM_RIDGE_LENGTH;
                    Image = GetImageString(DORMER_IMAGE_RIDGE_LENGTH);
                    break;
                case "FasciaLength":
                    Status = RS.PROJCALCFORMULA_UI_DRM_FASCIA_LENGTH;
                    Image = GetImageString(DORMER_IMAGE_LENGTH);
                    break;
                case "RafterWidth":
                    Status = RS.PROJCALCFORMULA_UI_DRM_RAFTER_WIDTH;
                    Image = GetImageString(DORMER_IMAGE_RAFTER_WIDTH);
                    break;
                case "FaceWallHeight":
                    Status = RS.PROJCALCFORMULA_UI_DRM_WALL_HEIGHT;
                    Image = GetImageString(DORMER_IMAGE_HEIGHT);
                    break;
                case "RafterLength":
                    Status = RS.PROJCALCFORMULA_UI_DRM_RAFTER_LENGTH;
                    Image = GetImageString(DORMER_IMAGE_RAFTER_LENGTH);
                    break;
                case "FaceWallWidth":
                    Status = RS.PROJCALCFORMULA_UI_DRM_WALL_WIDTH;
                    Image = GetImageString(DORMER_IMAGE_WIDTH);
                    break;
                case "RafterCenter":
                    Status = RS.PROJCALCFORMULA_UI_DRM_RAFTER_CENTER;
                    Image = GetImageString(DORMER_IMAGE_CENTERS);
                    break;
                case "StudWidth":
                    Status = RS.PROJCALCFORMULA_UI_DRM_STUD_WIDTH;
                    Image = GetImageString(DORMER_IMAGE);
                    break;
                case "HeaderLength":
                    Status = RS.PROJCALCFORMULA_UI_DRM_HEADER_LENGTH;
                    Image = GetImageString(DORMER_IMAGE);
                    break;
                case "StudCenter":
                    Status = RS.PROJCALCFORMULA_UI_DRM_STUD_CENTER;
                    Image = GetImageString(DORMER_IMAGE_STUD_CENTERS);
                    break;
                case "HeaderWidth":
                    Status = RS.PROJCALCFORMULA_UI_DRM_HEADER_WIDTH;
                    Image = GetImageString(DORMER_IMAGE);
                    break;
                case "Quantity":
                    Status = RS.PROJCALCFORMULA_UI_DRM_COUNT;
                    Image = GetImageString(DORMER_IMAGE);
                    break;
            }
        }

        /// <summary>
        /// Loads the values from the formula to the controller
        /// </summary>
        private void LoadValues()
        {
            // Each stored value is multiplied by 1524 before KeepInRange gets the
            // FormulaDRMProperties minimum and maximum, so those bounds apply to the scaled
            // number. For example, a stored ridge length of 3 reaches KeepInRange as 4572.
            RidgeLength = (_formula.RidgeLength * 1524).KeepInRange(FormulaDRMProperties.MinRidgeLengthProperty, FormulaDRMProperties.MaxRidgeLengthProperty);
            FasciaLength = (_formula.FasciaLength * 1524).KeepInRange(FormulaDRMProperties.MinFasciaLengthProperty, FormulaDRMProperties.MaxFasciaLengthProperty);
            FaceWallHeight = (_formula.WallHeight * 1524).KeepInRange(FormulaDRMProperties.MinDormerHeightProperty, FormulaDRMProperties.MaxDormerHeightProperty);
            FaceWallWidth = (_formula.WallWidth * 1524).KeepInRange(FormulaDRMProperties.MinDormerWidthProperty, FormulaDRMProperties.MaxDormerWidthProperty);
            // RafterCenter, StudWidth, StudCenter, HeaderWidth and RafterWidth are only scaled,
            // with no KeepInRange step, so they come across exactly as the stored value times
            // 1524.
            RafterCenter = _formula.RafterCenter * 1524;
            StudWidth = _formula.StudWidth * 1524;
            HeaderLength = (_formula.HeaderLength * 1524).KeepInRange(FormulaDRMProperties.MinHeaderLengthProperty, FormulaDRMProperties.MaxHeaderLengthProperty);
            StudCenter = _formula.StudCenter * 1524;
            HeaderWidth = _formula.HeaderWidth * 1524;
            // Quantity goes to KeepInRange unscaled, matching SaveFormulaValues, which also writes
            // it back unscaled.
            Quantity = _formula.Count.KeepInRange(FormulaDRMProperties.MinDormerNumberProperty, FormulaDRMProperties.MaxDormerNumberProperty);
            RafterLength = (_formula.RafterLength * 1524).KeepInRange(FormulaDRMProperties.MinRafterLengthProperty, FormulaDRMProperties.MaxRafterLengthProperty);
            RafterWidth = _formula.RafterWidth * 1524;

            // Set after all values so the view opens on the general dormer picture.
            Image = GetImageString(DORMER_IMAGE);
        }

        /// <summary>
        /// Save the formula values from the controller to formula
        /// </summary>
        protected override void SaveFormulaValues()
        {
            // Each value is divided by 1524, undoing the scale LoadValues applied; a RidgeLength
            // of 4572 is written as 3. Nothing is range-checked here, so whatever the properties
            // hold is written.
            _formula.RidgeLength = RidgeLength / 1524;
            _formula.FasciaLength = FasciaLength / 1524;
            _formula.WallHeight = FaceWallHeight / 1524;
            _formula.WallWidth = FaceWallWidth / 1524;
            _formula.RafterCenter = _rafterCenter / 1524;
            _formula.StudWidth = _studWidth / 1524;
            _formula.HeaderLength = HeaderLength / 1524;
            _formula.StudCenter = _studCenter / 1524;
            _formula.HeaderWidth = _headerWidth / 1524;
            // Count is written back unscaled, mirroring how LoadValues read it.
            _formula.Count = Quantity;
            _formula.RafterLength = RafterLength / 1524;
            _formula.RafterWidth = _rafterWidth / 1524;
        }

        /// <summary>
        /// Validates the values of the formula
        /// </summary>
        /// <returns>A collection of all the problems with the current formula</returns>
        [NotNull]
        protected override IEnumerable<string> ValidateFormula()
        {
            // Written as an iterator, so no check runs until the caller enumerates the result, and
            // each check reads the properties as they are at that moment. Messages come out in the
            // order of the checks, and several can appear together.
            if (SysMath.CompareDoubles(Quantity, 0) == 0)
            {
                yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }

            // Header width and length must be both zero or both set. Width 0 with length 3048
            // yields the message, as does length 0 with width 254; both zero or both positive
            // pass.
            if ((SysMath.CompareDoubles(_headerWidth, 0) == 0 && SysMath.CompareDoubles(HeaderLength, 0) > 0) ||
                 SysMath.CompareDoubles(HeaderLength, 0) == 0 && SysMath.CompareDoubles(_headerWidth, 0) > 0 )
            {
                yield return RS.PROJCALCFORMULA_UI_DRM_MISSING_LENGTH_WIDTH;
            }

            // Fascia may equal the ridge length but not exceed it.
            if (SysMath.CompareDoubles(FasciaLength, RidgeLength) > 0)
            {
                yield return RS.PROJCALCFORMULA_UI_DRM_LONG_FASCIA;
            }

            // Rafter length must reach half the face wall width: with FaceWallWidth 6096, any
            // RafterLength below 3048 yields the short-rafter message.
            if (SysMath.CompareDoubles(RafterLength, FaceWallWidth / 2) < 0)
            {
                yield return RS.PROJCALCFORMULA_UI_DRM_SHORT_RAFTER;
            }

            // With FaceWallWidth 6096 the header may be up to 4572, so a HeaderLength of 4600
            // triggers the long-header message.
            if (SysMath.CompareDoubles(HeaderLength, FaceWallWidth - 1524) > 0)
            {
                yield return RS.PROJCALCFORMULA_UI_DRM_LONG_HEADER;
            }
        }
        #endregion
    }
}
