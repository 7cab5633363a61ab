/*
 * Records one grouping entry with an ID, a parent ID, a type, a code, a description and a room
 * flag, plus its DimensionsElement. The parameterless constructor passes 0 to the id constructor,
 * which sets empty strings and a fresh DimensionsElement.
 */
namespace Sketch.CoreInterface
{
    public class GroupingElement
    {
        public int ID;
        public int ParentID;
        public int GroupType;
        public string Code;
        public string Description;

        public bool IsRoom;

        public bool IncludeSubTree;


        #region Dimensions
        DimensionsElement _dimensionsElement;
        public DimensionsElement Dimensions
        {
            get
            {
                return _dimensionsElement;
            }

            set
            {
                _dimensionsElement = value;
            }
        }
        #endregion

        #region Runtime helper variables, when merging things together, do not persist these 
        public bool IsFiltered
        {
            get;
            set;
        }
        #endregion


        public GroupingElement() : this(0)
        {
        }

        public GroupingElement(int id)
        {
            ID = id;
            ParentID = 0;
            GroupType = 0;
            Code = "";
            Description = "";
            IncludeSubTree = false;
            // Each element gets its own dimensions object, so Dimensions is non-null until
            // something assigns null.
            _dimensionsElement = new DimensionsElement();
        }
    }
}
