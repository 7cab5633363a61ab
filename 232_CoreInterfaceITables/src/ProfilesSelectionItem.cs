using Core.Data;
using Core.Sys;
using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Data contract sent between the service and its clients; only the DataMember properties cross
    /// the wire, so IsSystemProfile is recomputed from Code on each side.
    /// </summary>
    [DataContract]
    public class ProfilesSelectionItem
    {
        #region ITable_fields

        [DataMember]
        public int ID
        {
            get;
            set;
        }

        [DataMember]
        public ApplicationEnum Application
        {
            get;
            set;
        }

        [DataMember]
        public string Code
        {
            get;
            set;
        }

        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public string Folder
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether the profile being handled is the system profile
        /// </summary>
        public bool IsSystemProfile
        {
            get
            {
                // Exact ordinal match: "0", " 00" or a null Code all give false.
                return this.Code == "00";
            }
        }

        #endregion //ITable_fields

        #region ToString
        /// <summary>
        /// Provide nice results should this ever wind up in string interpolation or concatenation
        /// </summary>
        /// <returns>the Name by itself</returns>
        public override string ToString()
        {
            // Null when Name was never set, so concatenation yields nothing for it.
            return this.Name;
        }
        #endregion //ToString
    }
}
