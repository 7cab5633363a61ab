/*
 * Wraps a read-only Feature element whose Name comes from the name2 attribute, falling back to
 * name.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public sealed class FeatureDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Feature");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_NAME2 = XMLTagStrings.GetTag("name2");
        public FeatureDoc()
            : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        #region Public Properties

        /// <summary>
        /// name2 takes precedence, and name is read only when name2 is missing or empty, so an
        /// element carrying both returns name2.
        /// </summary>
        public string Name
        {
            get
            {
                var name = ReadString(ATTR_NAME2);
                if (string.IsNullOrEmpty(name))
                {
                    name = ReadString(ATTR_NAME);
                }
                return name;
            }
        }

        #endregion Public Properties
    }
}
