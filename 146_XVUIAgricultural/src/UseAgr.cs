/*
 * Hosts a single USE section control inside a wizard page and passes the page's load, save and
 * validation calls through to it. The page and the section share the same XVDataAgr and
 * XVWriterAgr, so values the section loads or saves go to the same store the page marks as
 * visited. The section overrides base hooks that work on a UseDataToSave. Loading copies every
 * stored dimension into that object. Saving writes back only the fields the chosen DimensionedBy
 * mode uses, zeroes the others and stores derived perimeter and square footage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XV;
using Core;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EstimateData;
namespace XV.UI.Agricultural
{
    /// The USE section page of the wizard.
    /// Builds and saves the USE section.
    internal class UseAgr : XVWriterChild, IPage
    {
        private XVDataAgr _pXVData;
        private XVWriterAgr _pXVWrit;
        private UseSectionAgr _pUseSectionAgr;
        /// <summary>
        /// Set in the constructor and cleared by the first LoadData; the branch that tests it does
        /// no other work here.
        /// </summary>
        private bool _firstTime;
        /// <summary>
        /// Index of the UI section; it is passed to the section and marked as seen on every
        /// LoadData, not only the first.
        /// </summary>
        private int _uiSectionSeen;
        public UseAgr(XVDataAgr xvData, XVWriterAgr xvWrit, int pageID, int uiSectionSeen) 
        {
            // Passed to the section's ValidatePage.
            _type = 1;
            _pXVWrit = xvWrit;
            _firstTime = true;
            _uiSectionSeen = uiSectionSeen;
            _pXVData = xvData;
            // The section receives the same data and writer objects, so its reads and writes go to
            // the same store as this page.
            _pUseSectionAgr = new UseSectionAgr(_pXVData,_pXVWrit,uiSectionSeen);
            Controls.Add(_pUseSectionAgr);
            SetTabOrders();
        }

        private void SetTabOrders()
        {
            _pUseSectionAgr.TabIndex = 0;
        }

        public override void LoadData()
        {
            if (_firstTime) 
            {
                _firstTime = false;
                // Section will automatically get its own loaddata
            }
            // The writer's focus page and the visited flag are set before the section loads, and
            // CurrentPage is set only after the section's LoadData returns.
            _pXVWrit.PutFocusPageID(WinID);
            _pXVData.PutPageVisitedInInterview(WinID,true);
            _pXVData.PutUISectionSeen(_uiSectionSeen,true);
            _pUseSectionAgr.LoadData();
            _pXVData.CurrentPage = WinID;
        }

        public override void ClearData()
        {}

        public override void SetFocus()
        {
            if (_pXVWrit.FocusSection != null)
            {
                Control currSection = _pXVWrit.FocusSection;
            }
        }
        // Save the data from the USE section controls
        // If clearPicklists flag set, then also clear the picklist choices in the section
        public override void SaveData(bool clearPicklists)
        {
            _pUseSectionAgr.SaveData(clearPicklists);
        }

        public override PageErrorInfo ValidatePage() 
        {
            // Starts as null so that a page with no section errors returns null.
            PageErrorInfo info = null; 
            PageErrorInfo uiInfo = _pUseSectionAgr.ValidatePage(this._type);
            info = AddPageErrorInfo(info, uiInfo);

            return info;
        }

        /// <summary>
        /// Merges error info. A null sectionInfo leaves info unchanged, a null info takes
        /// sectionInfo as is, and otherwise sectionInfo is appended to info's list in place. For
        /// example, (null, X) returns X and (A, X) returns A with X added.
        /// </summary>
        private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo sectionInfo)
        {
            if (sectionInfo != null)
            {
                if (info == null)
                {
                    info = sectionInfo;
                }
                else
                {
                    info.AddToList(sectionInfo);
                }
            }
            return info;
        }
    }

    internal class UseSectionAgr : UseSection
    {
        private XVDataAgr _pXVData;
        private XVWriterAgr _pXVWrit;

        public UseSectionAgr(XVDataAgr xvData, XVWriterAgr xvWrit, int uiSectionSeen) 
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;

            // Base initialization runs before the local Initialize, which then calls base setup
            // methods for the primary building item, the attached buildings and the use
            // information.
            base.Initialize(xvData, xvWrit, uiSectionSeen, true);

            Initialize();
        }


        private void Initialize()
        {
            base.SetupPrimaryBuildingItem();
            base.SetupAttachedBuildings(false);
            base.InitializeUseInformation();
        }

        /// <summary>
        /// Derives the perimeter from the dimension mode. Both diameter modes use the circumference
        /// pi times d, with the quantity fixed at 1, so d = 20 gives about 62.83.
        /// HeightBushelCapacity gives 0. LengthWidthProfile and every other mode give 2L + 2W, so
        /// 30 by 40 gives 140.
        /// </summary>
        private double CalculateAgrPerimeter(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            double calculatedPerimeter = 0;
            switch (primaryUseDataToSave.DimensionedBy)
            {
                case (XV.UI.UseDimensionedBy.DiameterHeight):
                    int primaryUseDiameter = primaryUseDataToSave.Diameter;
                    int quantity = 1;
                    double pi = System.Math.PI; 
                    calculatedPerimeter =  pi * primaryUseDiameter * quantity;                
                    break;
                case (XV.UI.UseDimensionedBy.DiameterBushelCapacityHeight):
                    int primaryUseDiameter1 = primaryUseDataToSave.Diameter;
                    int quantity1 = 1;
                    double pi1 = System.Math.PI; 
                    calculatedPerimeter =  pi1 * primaryUseDiameter1 * quantity1;                
                    break;
                case (XV.UI.UseDimensionedBy.HeightBushelCapacity):
                    calculatedPerimeter = 0;
                    break;
                case (XV.UI.UseDimensionedBy.LengthWidthProfile):                
                    int primaryUseLength = primaryUseDataToSave.Length; 
                    int primaryUseWidth = primaryUseDataToSave.Width;
                    // Length and Width are ints, so the sum is built in integer arithmetic and
                    // only then stored as a double.
                    calculatedPerimeter = primaryUseLength * 2 + primaryUseWidth * 2;
                    break;
                default:
                    int primaryUseLength2 = primaryUseDataToSave.Length; 
                    int primaryUseWidth2 = primaryUseDataToSave.Width;
                    calculatedPerimeter = primaryUseLength2 * 2 + primaryUseWidth2 * 2;
                    break;    
           }
            return calculatedPerimeter;
        }

        /// <summary>
        /// Derives total square footage. Diameter modes use the circle area pi times r squared,
        /// rounded up. LengthWidthProfile multiplies length, width and the rounded story count.
        /// HeightBushelCapacity gives 0. LengthWidth and any unlisted mode return the SF value
        /// already on the object.
        /// </summary>
        private double CalculateAgrTotalSF(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            double calculatedSF = 0;

            switch (primaryUseDataToSave.DimensionedBy)
            {
                case (XV.UI.UseDimensionedBy.DiameterHeight):
                case (XV.UI.UseDimensionedBy.DiameterBushelCapacityHeight):
                    // The diameter is held as a double before it is halved, so an odd diameter
                    // keeps its half: d = 15 gives r = 7.5.
                    double use1Diameter = primaryUseDataToSave.Diameter;
                    double use1Quantity = 1;
                    double use1Radius = use1Diameter / 2;
                    double pi = System.Math.PI;
                    double lSF = pi * use1Radius * use1Radius * use1Quantity;
                    // Ceiling then the int conversion yields a whole number: d = 20 gives 314.159,
                    // which becomes 315.
                    calculatedSF = System.Convert.ToInt32(System.Math.Ceiling(lSF));
                    break;
                case (XV.UI.UseDimensionedBy.HeightBushelCapacity):
                    calculatedSF = 0;
                    break;
                case (XV.UI.UseDimensionedBy.LengthWidthProfile):
                    int use1Length = primaryUseDataToSave.Length;
                    int use1Width = primaryUseDataToSave.Width;
                    // NumberOfStories is rounded to zero decimals and cast to int before
                    // multiplying. For example, 30 by 40 with 2 stories gives 2400.
                    int use1StoryHeight = ((int)SysMath.Round(_pXVData.NumberOfStories, 0));
                    calculatedSF = use1Length * use1Width * use1StoryHeight;
                    break;
                case (XV.UI.UseDimensionedBy.LengthWidth):
                default:
                    calculatedSF = primaryUseDataToSave.SF;
                    break;
           }
           return calculatedSF;
        }

        /// <summary>
        /// Loads the named image through FormUtils and hands the bitmap to the base class to
        /// display.
        /// </summary>
        protected override void ChangeGraphic(String imageName)
        {
            FormUtils formUtils = new FormUtils();
            Bitmap newImage = formUtils.GetImage(imageName);
            base.SetGraphic(newImage);
        }


        /// <summary>
        /// Each Load helper below copies one stored value from the shared data object onto the
        /// UseDataToSave.
        /// </summary>
        private void LoadBushelCapacity(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            int primaryUseBushelCapacity = _pXVData.BushelCapacity;
            primaryUseDataToSave.BushelCapacity = primaryUseBushelCapacity;
        }

        private void LoadDisabledControl(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            int disabledControl = _pXVData.DisabledControl;
            // The stored int is cast straight to the DBCHDisabledControl enum, with no range
            // check.
            primaryUseDataToSave.DisabledControl = (XV.UI.DBCHDisabledControl)disabledControl;
        }

        private void LoadDiameter(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            int primaryUseDiameter = _pXVData.Diameter;
            primaryUseDataToSave.Diameter = primaryUseDiameter;
        }

        /// <summary>
        /// Copies every dimension whatever the current mode, so the object carries all stored
        /// values when the mode changes.
        /// </summary>
        protected override void LoadDimensions(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            LoadLength(primaryUseDataToSave);
            LoadWidth(primaryUseDataToSave);
            LoadHeight(primaryUseDataToSave);
            LoadDiameter(primaryUseDataToSave);
            LoadBushelCapacity(primaryUseDataToSave);
            LoadDisabledControl(primaryUseDataToSave);
        }

        private void LoadHeight(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            int primaryUseHeight = _pXVData.Height;
            primaryUseDataToSave.Height = primaryUseHeight;
        }

        private void LoadLength(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            int primaryUseHeight = _pXVData.Length;
            primaryUseDataToSave.Length = primaryUseHeight;
        }

        private void LoadWidth(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            int primaryUseWidth = _pXVData.Width;
            primaryUseDataToSave.Width = primaryUseWidth;
        }

        /// <summary>
        /// Each Save helper writes one value through the matching Put method of the shared data
        /// object.
        /// </summary>
        private void SaveBushelCapacity(int bushelCapacity)
        {
            _pXVData.PutBushelCapacity(bushelCapacity);
        }

        protected override void SaveDefaults(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            // Eave height goes to Height only in LengthWidth mode and to StoryHeight only in
            // LengthWidthProfile mode. Other modes leave both untouched.
            if (primaryUseDataToSave.DimensionedBy == XV.UI.UseDimensionedBy.LengthWidth)
            {
                _pXVData.PutHeight(primaryUseDataToSave.EaveHeight);
            }
            else if (primaryUseDataToSave.DimensionedBy == XV.UI.UseDimensionedBy.LengthWidthProfile)
            {
                _pXVData.PutStoryHeight(primaryUseDataToSave.EaveHeight);
            }
            _pXVData.PutLoft(primaryUseDataToSave.Loft);
            // Loft and a wall count of 4 are written in every mode.
            _pXVData.PutNumberOfWalls(4);                  
        }

        /// <summary>
        /// Applies the same eave-height rule to a secondary occupancy record. It does nothing when
        /// the record is null.
        /// </summary>
        protected override void SaveDefaults(ref Ixrerio.Data.ProjDoc.XVSecondaryOccupancyDoc secondaryOccupancyDoc, XV.UI.UseDataToSave primaryUseDataToSave)
        {
            if (secondaryOccupancyDoc != null)
            {
                if (primaryUseDataToSave.DimensionedBy == XV.UI.UseDimensionedBy.LengthWidth)
                {
                    secondaryOccupancyDoc.Height = (int)primaryUseDataToSave.EaveHeight;
                }
                else if (primaryUseDataToSave.DimensionedBy == XV.UI.UseDimensionedBy.LengthWidthProfile)
                {
                    secondaryOccupancyDoc.StoryHeight = (int)primaryUseDataToSave.EaveHeight;
                }
                secondaryOccupancyDoc.Loft = primaryUseDataToSave.Loft;
                // Secondary occupancies get 3 walls, unlike the 4 used for the primary.
                secondaryOccupancyDoc.NumberOfWalls = 3;
                XWDateTime time = new XWDateTime(true);
                // YearBuilt is set to five years before the year read from XWDateTime.
                secondaryOccupancyDoc.YearBuilt = time.Year - 5;
             }
        }

        private void SaveDiameter(int diameter)
        {
            _pXVData.PutDiameter(diameter);
        }

        private void SaveDisabledControl(int disabledControl)
        {
            _pXVData.PutDisabledControl(disabledControl);
        }

        /// <summary>
        /// For each mode, saves the fields that mode uses and writes 0 to length, width, diameter
        /// or bushel capacity where the mode does not use them. It then records a short code for
        /// the mode. Height is not written in either length-width mode, and only
        /// DiameterBushelCapacityHeight saves DisabledControl.
        /// </summary>
        protected override void SaveDimensions(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            String dimensionedBy = "";

            switch (primaryUseDataToSave.DimensionedBy)
            {
                case (XV.UI.UseDimensionedBy.DiameterHeight):
                    SaveDiameter(primaryUseDataToSave.Diameter);
                    SaveHeight(primaryUseDataToSave.Height);
                    SaveBushelCapacity(0);
                    SaveLength(0);
                    SaveWidth(0);
                    dimensionedBy = "DH";
                    break;
                case (XV.UI.UseDimensionedBy.DiameterBushelCapacityHeight):
                    SaveDiameter(primaryUseDataToSave.Diameter);
                    SaveBushelCapacity(primaryUseDataToSave.BushelCapacity);
                    SaveHeight(primaryUseDataToSave.Height);
                    SaveDisabledControl((int)primaryUseDataToSave.DisabledControl);
                    SaveLength(0);
                    SaveWidth(0);
                    dimensionedBy = "DBCH";
                    break;
                case (XV.UI.UseDimensionedBy.HeightBushelCapacity):
                    SaveHeight(primaryUseDataToSave.Height);
                    SaveBushelCapacity(primaryUseDataToSave.BushelCapacity);
                    SaveDiameter(0);
                    SaveLength(0);
                    SaveWidth(0);
                    dimensionedBy = "HBC";
                    break;
                case (XV.UI.UseDimensionedBy.LengthWidthProfile):
                    SaveLength(primaryUseDataToSave.Length);
                    SaveWidth(primaryUseDataToSave.Width);
                    SaveDiameter(0);
                    SaveBushelCapacity(0);
                    dimensionedBy = "LWP";
                    break;
                case (XV.UI.UseDimensionedBy.LengthWidth):
                // Any unlisted mode is saved as LengthWidth, with the code LW.
                default:
                    SaveLength(primaryUseDataToSave.Length);
                    SaveWidth(primaryUseDataToSave.Width);
                    SaveDiameter(0);
                    SaveBushelCapacity(0);
                    dimensionedBy = "LW";
                    break;    
            }
            // Number of units is fixed at 1 for every mode, matching the quantity of 1 used in the
            // calculations.
            SaveNumberOfUnits(1); 
            SavePrimaryOccupancyDimensionedBy(dimensionedBy);
        }

        private void SaveHeight(int height)
        {
            _pXVData.PutHeight(height);
        }

        private void SaveLength(int length)
        {
            _pXVData.PutLength(length);
        }

        private void SaveNumberOfUnits(int numberOfUnits)
        {
            _pXVData.PutNumberOfUnits(numberOfUnits);
        }

        private void SavePrimaryOccupancyDimensionedBy(string dimensionedBy)
        {
            _pXVData.PutDimensionedBy(dimensionedBy);
        }

        protected override void SaveTotalPerimeterLength(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            double calculatedPerimeter = 0;

            // The perimeter is recomputed from the current object on every save rather than read
            // from stored data.
            calculatedPerimeter = CalculateAgrPerimeter(primaryUseDataToSave);

            _pXVData.PutPerimeter(calculatedPerimeter);
        }

        protected override void SaveTotalSquareFootage(XV.UI.UseDataToSave primaryUseDataToSave)
        {
            double calculatedSF = 0;
            // As with the perimeter, the total is derived from the object on every save, so
            // LengthWidthProfile depends on the NumberOfStories value held at that moment.
            calculatedSF = CalculateAgrTotalSF(primaryUseDataToSave);
            _pXVData.PutTotalSF(calculatedSF);
        }

        private void SaveWidth(int width)
        {
            _pXVData.PutWidth(width);
        }       
    }
}
