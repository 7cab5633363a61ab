/*
 * Holds the values of one use entry as a plain record. A constructor copies twenty arguments into
 * properties and backing fields, and the properties read and write them back with no checks. The
 * only logic is in SFDetails, which keeps one collection instance and refills it on assignment
 * instead of replacing it.
 */
using Ixrerio.Data.ProjDoc;

namespace XV.UI
{
    public class UseDataToSave
    {
        #region Fields

        #region Private

        private UseDimensionedBy _dimensionedBy;
        /// <summary>
        /// Starts empty so the parameterless constructor yields empty strings rather than null; the
        /// full constructor stores whatever it is given, null included.
        /// </summary>
        private string _qualityDesc = "";
        private string _qualityTag = "";
        private string _useDesc = "";
        private string _useTag = "";
        /// <summary>
        /// Created up front and never reassigned by the setter, so a reference taken from the
        /// getter keeps seeing the current details after later assignments.
        /// </summary>
        private XVSqFtDetailsDoc _sfDetails = new XVSqFtDetailsDoc();

        #endregion 

        #endregion 

        #region Constructors

        /// <summary>
        /// Leaves numbers at zero, flags false, DimensionedBy at its zero value and DisabledControl
        /// and SecondaryOccupancyDoc null; only the strings and SFDetails have non-null defaults.
        /// </summary>
        public UseDataToSave()
        {
        }

        /// <summary>
        /// Copies every argument as given; sf is an int widened into the double SF property, so
        /// passing 1250 reads back as 1250.0. SFDetails is not a parameter and stays an empty
        /// collection.
        /// </summary>
        public UseDataToSave(int averageStoryHeight, int bushelCapacity, int calculatedSF, int containerSF, bool containerSFEdited, int diameter, UseDimensionedBy dimensionedBy, int eaveHeight, int height, int length, int loft, string qualityDesc, string qualityTag, XVSecondaryOccupancyDoc secondaryOccupancyDoc, int sf, bool sfEdited, string useDesc, string useTag, int width, DBCHDisabledControl disabledControl)
        {
            AverageStoryHeight = averageStoryHeight;
            BushelCapacity = bushelCapacity;
            CalculatedSF = calculatedSF;
            ContainerSF = containerSF;
            ContainerSFEdited = containerSFEdited;
            Diameter = diameter;
            _dimensionedBy = dimensionedBy;
            DisabledControl = disabledControl;
            EaveHeight = eaveHeight;
            Height = height;
            Length = length;
            Loft = loft;
            _qualityDesc = qualityDesc;
            _qualityTag = qualityTag;
            SecondaryOccupancyDoc = secondaryOccupancyDoc;
            SF = sf;
            SFEdited = sfEdited;
            _useDesc = useDesc;
            _useTag = useTag;
            Width = width;
        }

        #endregion 

        #region Properties

        public int AverageStoryHeight { get; set; }

        public int BushelCapacity { get; set; }

        public int CalculatedSF { get; set; }

        public int ContainerSF { get; set; }

        public bool ContainerSFEdited { get; set; }

        public int Diameter { get; set; }

        public UseDimensionedBy DimensionedBy
        {
            get
            {
                return _dimensionedBy;
            }
            set
            {
                _dimensionedBy = value;
            }
        }

        public int EaveHeight { get; set; }

		public DBCHDisabledControl DisabledControl { get; set; }

        public int Height { get; set; }

        public int Length { get; set; }

        public int Loft { get; set; }

        public string QualityDesc
        {
            get
            {
                return _qualityDesc;
            }
            set
            {
                _qualityDesc = value;
            }
        }

        public string QualityTag
        {
            get
            {
                return _qualityTag;
            }
            set
            {
                _qualityTag = value;
            }
        }

        public XVSecondaryOccupancyDoc SecondaryOccupancyDoc { get; set; }

        public double SF { get; set; }

        public bool SFEdited { get; set; }

        public string UseDesc
        {
            get
            {
                return _useDesc;
            }
            set
            {
                _useDesc = value;
            }
        }

        public string UseTag
        {
            get
            {
                return _useTag;
            }
            set
            {
                _useTag = value;
            }
        }

        public int Width { get; set; }

        public XVSqFtDetailsDoc SFDetails
        {
            get
            {
                // Recreates an empty collection if the field is null, so the getter does not
                // return null.
                return _sfDetails ?? (_sfDetails = new XVSqFtDetailsDoc());
            }
            set
            {
                // Empties the existing collection and then copies each item of value into it.
                // Value must not be null, or the foreach throws NullReferenceException after the
                // old items are already gone.
                _sfDetails.RemoveAll();
                foreach (XVSqFtDetailDoc t in value)
                {
                    _sfDetails.Add(t);
                }
            }
        }

        #endregion
    }
}
