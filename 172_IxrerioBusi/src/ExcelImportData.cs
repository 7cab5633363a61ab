/*
 * A serializable import result: the import status plus the array of rows it produced.
 */
using System.Runtime.Serialization;

namespace Ixrerio.Busi {

    [DataContract]
    public class ExcelImportData {

        [DataMember]
        public ImportStatus Status;

        [DataMember]
        public ExcelRowMIL[] ExcelRows;

    }

}
