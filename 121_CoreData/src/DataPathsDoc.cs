using Core.Sys;

namespace Core.Data
{
    public class DataPathsDoc : XactDocContainer<DataPathDoc>
    {
		/// <summary>
		/// Container for the DataPathDoc entries of a vendor.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DataPaths");

        public DataPathsDoc()
            : base(TAG_NAME)
        {
        }

        public DataPathsDoc([NotNull] DataPathsDoc peer)
            : base(peer)
        {
        }

        public DataPathsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// This container's own element is read and written under this tag name.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
