using Core.Data;
using Core.Sys;
using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Derived from ProfilesSelectionItem to add profile data.
    /// </summary>
    [DataContract]
    public class ProfileRecord : ProfilesSelectionItem
    {
        /// <summary>
        /// WCF doesn't natively support XactDoc - so marshal it via byte[]
        /// </summary>
        [DataMember]
        public byte[] ProfileBytes
        {
            // Never returns a document-less payload: a missing ProfileDoc is created empty and
            // serialized, so reading this property can replace a null ProfileDoc.
            get
            {
                byte[] profileBytes = null;

                if (this.ProfileDoc == null)
                    this.ProfileDoc = new ProfileDoc();

                this.ProfileDoc.Save(out profileBytes, true);

                return profileBytes;
            }
            set
            {
                // The setter always loads into the existing document, or a new one if absent.
                if (this.ProfileDoc == null)
                    this.ProfileDoc = new ProfileDoc();

                this.ProfileDoc.Load(value, true);
            }
        }

        public ProfileDoc ProfileDoc { get; set; }

        public bool CheckCRC { get; private set; }

        /// <summary>
        /// Gets a CRC of this object on the fly, by combining the ID, Application, Code, Name, Folder and the profile bytes.
        /// </summary>
        public int CRC
        {
            // Built from ID plus Application as one summed number, then Code, Name and Folder,
            // then the document bytes; changing any of these, or their order, changes the value.
            get
            {
                // create a CRC of the serialized contents of this object
                string serializedRec = checked(this.ID + (int)this.Application) +
                                       this.Code +
                                       this.Name +
                                       this.Folder;

                bool isMortgageBuild = BuildType.Product == BuildProductEnum.Mortgage;

                var crc = CRCClass.GetCRC(serializedRec, 0u, isMortgageBuild);

                byte[] profileBytes;

                // combine this CRC with the ProfileBytes
                if (this.ProfileDoc != null && this.ProfileDoc.Save(out profileBytes, false))
                    crc = CRCClass.GetCRC(profileBytes, crc, isMortgageBuild);

                // (on the theory that) int.Max + int.Max > uint.Max but int.Max + 1 < uint.Max,
                // modulo the CRC with int.Max to ensure the cast to int works
                int moddedCrc = unchecked((int)(crc % int.MaxValue));

                return moddedCrc;
            }
        }

        /// <summary>
        /// Stores the outcome in CheckCRC as well as returning it.
        /// </summary>
        public bool TestCRC(int crc)
        {
            CheckCRC = (crc == this.CRC);
            return this.CheckCRC;
        }
    }
}
