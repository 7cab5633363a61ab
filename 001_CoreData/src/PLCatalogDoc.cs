namespace Core.Data
{
    using System;
    using System.Runtime.Serialization;
    using Core.Sys.NoRes;
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    /// <summary>
    /// This class is a doc wrapper for the PL_CATALOG of the environment's pricelists
    /// </summary>
    [Serializable]
    public class PLCatalogDoc : XactDoc, ISerializable
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(CxML.PL_CATALOG);
        private PLCatalogCountriesDoc _countries;
        public PLCatalogDoc() : base(TAG_ID) { }
        /// <summary>
        /// Called by the serializer; it restores the XML through the base class.
        /// </summary>
        private PLCatalogDoc([NotNull]SerializationInfo info, StreamingContext c) : base(info,c) { }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Reimplementation of XactDoc.EleTag
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return PLCatalogDoc.TAG_ID; }
        }
        public PLCatalogCountriesDoc Countries
        {
            get
            {
                // Created lazily and reused; DestroySubElements clears it so the next access
                // builds a new wrapper.
                if (this._countries == null)
                    this._countries = new PLCatalogCountriesDoc(this);
                return this._countries;
            }
        }

        /// <summary>
        /// This function removes any subdoc references to other subdocs
        /// </summary>
        protected override void DestroySubElements()
        {
            this._countries = null;
        }
    }
}
