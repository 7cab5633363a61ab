using Core.Data;
using Core.Sys;
using CRCClass = Core.Sys.CRCClass;

namespace Core.Interface.ITables
{
  [System.Runtime.Serialization.DataContract]
  public class RoleRecord : RolesSelectionItem
  {
    public RoleRecord()
    {
    }

    /// <summary>
    /// Deep-copies the privileges document and the raw bytes so the copy does not share them with
    /// peer.
    /// </summary>
    public RoleRecord(RoleRecord peer) : base(peer)
    {
      if (peer == null)
        return;
      CheckCRC = peer.CheckCRC;
      if (peer._privilegesDoc != null)
      {
        _privilegesDoc = new PrivilegesDoc();
        _privilegesDoc.Assign(peer._privilegesDoc);
      }
      if (peer._privilegesDocData != null)
      {
        _privilegesDocData = new byte[peer._privilegesDocData.Length];
        System.Array.Copy(peer._privilegesDocData, _privilegesDocData, peer._privilegesDocData.Length);
      }
    }

    #region Public Properties

    /// <summary>
    ///   Compare the calculated CRC with the CRC from the master table.
    /// This can be used by callers to check that data file and master table values correspond.
    /// </summary>
    public bool CheckCRC { get; private set; }

    private PrivilegesDoc _privilegesDoc;

    public PrivilegesDoc PrivilegesDoc
    {
      get { return _privilegesDoc; }
      set { _privilegesDoc = value; }
    }

    private byte[] _privilegesDocData;

    [System.Runtime.Serialization.DataMember]
    public byte[] PrivilegesDocData
    {
      get { return _privilegesDocData; }
      set { _privilegesDocData = value; }
    }
    #endregion

    #region Public Functions

    /// <summary>
    /// Get CRC ('Cyclic redundancy code' code) for the record and security document.
    /// The CRC is used to ensure that the security documents match up with the existing records, so that SaveData() won't
    /// cause an DatabaseRecordChangedException.
    /// </summary>
    public int CRC
    {
      get
      {
        // Timer builds pass a different flag to the CRC routine, so values differ between
        // products.
        var timerCRC = BuildType.Product == BuildProductEnum.Timer;
        string text = ((int)Application).ToString() + Code;
        uint crc = CRCClass.GetCRC(text, 0, timerCRC);

        byte[] privilegesDocData;
        // The checksum covers the application number, the code and the uncompressed privileges
        // document; Profile and Description are not included.
        if (PrivilegesDoc != null && PrivilegesDoc.Save(out privilegesDocData, false /*not compressed*/) == true)
          crc = CRCClass.GetCRC(privilegesDocData, crc, timerCRC);

        // Folded into 0..2147483646 so the cast to int is never negative.
        return (int)(crc % 2147483647);
      }
    }

    /// <summary>
    /// Test that the user type data file contents match the CRC, to ensure that the user type data file has been loaded correctly.
    /// </summary>
    /// <param name="crc"></param>
    /// <returns>True if the calculated crc and the loaded crc match</returns>
    public bool TestCRC(int crc)
    {
      // Also records the result in CheckCRC for later callers.
      CheckCRC = (crc == CRC);
      return CheckCRC;
    }
    #endregion
  }
}
