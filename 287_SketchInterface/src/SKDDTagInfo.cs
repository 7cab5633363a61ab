/*
 * Describes one tag, including its name, description, group, allowed units and related settings,
 * all set once through the constructors because every setter is private.
 */
namespace Sketch.Interface
{
    public struct SKDDTagInfo
    {
        public string TagName { get; private set; }
        public string TagDesc { get; private set; }
        public string GroupName { get; private set; }
        public string [] UnitsAllowed { get; private set; }
        public bool AllowMultiLength { get; private set; }
        public bool InternalOnly { get; private set; }
        public string[] RelatedItemTags { get; private set; }
        public string[] RequiredAttributes { get; private set; }

        /// <summary>
        /// The : this() call zeroes every field first, which a struct constructor needs before it
        /// can call an instance method such as Init.
        /// </summary>
        public SKDDTagInfo(string tagName, string tagDesc, string groupName, string[] unitsAllowed, bool allowMultiLength, string[] relatedItemTags, string[] requiredAttr) : this()
        {
            Init(tagName, tagDesc, groupName, unitsAllowed, allowMultiLength, relatedItemTags, requiredAttr, false);
        }
        /// <summary>
        /// The shorter constructors pass null for the arrays they do not take.
        /// </summary>
        public SKDDTagInfo(string tagName, string tagDesc, string groupName, string [] unitsAllowed, bool allowMultiLength, string[] relatedItemTags) : this()
        {
            Init(tagName, tagDesc, groupName, unitsAllowed, allowMultiLength, relatedItemTags, null, false);
        }

        public SKDDTagInfo(string tagName, string tagDesc, string groupName, string [] unitsAllowed, bool allowMultiLength) : this()
        {
            Init(tagName, tagDesc, groupName, unitsAllowed, allowMultiLength, null, null, false);
        }

        /// <summary>
        /// Each constructor passes false for internalOnly, so InternalOnly is false on every
        /// instance; the arrays are stored by reference, not copied.
        /// </summary>
        void Init(string tagName, string tagDesc, string groupName, string[] unitsAllowed, bool allowMultiLength, string[] relatedItemTags, string[] requiredAttr, bool internalOnly)
        {
            TagName = tagName;
            TagDesc = tagDesc;
            GroupName = groupName;
            UnitsAllowed = unitsAllowed;
            AllowMultiLength = allowMultiLength;
            RelatedItemTags = relatedItemTags;
            RequiredAttributes = requiredAttr;
            InternalOnly = internalOnly;
        }
    
        /// <summary>
        /// Joins the two parts with a spaced hyphen, so tag "ABC" with description "Test" gives
        /// "ABC - Test".
        /// </summary>
        public string DisplayName  { get { return TagName + " - " + TagDesc; } }
    }

}
