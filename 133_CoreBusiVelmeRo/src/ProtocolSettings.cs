/*
 * Encodes the protocol options as a four-character digit string and decodes it back, one character
 * per option in the order license, register, inventory, upload/download. InventoryStyleEnum packs
 * three inventory switches into bit flags and writes them as one digit. ProtocolParams holds the
 * four options in readonly fields, and each With call builds a new instance instead of changing
 * the current one. Decoding checks every character and returns null on the first bad one, so a
 * caller gets either a whole set of options or none.
 */
using System;
using Core.Sys;

namespace Core.Busi.VelmeRo {
  //
  // Protocol param bytes:
  //   0 = disable
  // Char 0
  // 0 = license codes None
  // 1 = license codes Updates
  // 2 = license codes All
  // Char 1
  // 0 = register never
  // 1 = register temporary
  // 2 = register manual
  // Char 2
  // 0 = skip inventory
  // 1 = updates
  // 2 = mil
  // 3 = updates & mil
  // Char 3
  // 0 = none
  // 1 = upload files only
  // 2 = download files only
  // 3 = upload & download files
  //

  public class InventoryStyleEnum {
    /// <summary>
    /// The three bits combine into _flags, so the switches give the eight values 0 to 7 that
    /// Serialize writes as one digit.
    /// </summary>
    const uint FLAG_UPDATES = 1 << 0;
    const uint FLAG_MIL = 1 << 1;
    const uint FLAG_ALLOW_SERVICE_PACKS = 1 << 2;

    public static readonly InventoryStyleEnum Skip = new InventoryStyleEnum(false, false, false);
    public static readonly InventoryStyleEnum MIL = new InventoryStyleEnum(false, true, false);
    /// <summary>
    /// Updates sets both the updates and service-pack bits, so its flags are 1 + 4 = 5 and it
    /// serializes as '5'; Inventory has only the updates bit and serializes as '1'.
    /// </summary>
    public static readonly InventoryStyleEnum Updates = new InventoryStyleEnum(true, false, true);
    public static readonly InventoryStyleEnum Inventory = new InventoryStyleEnum(true, false, false);

    uint _flags;

    InventoryStyleEnum(uint flags) {
      _flags = flags;
    }

    public InventoryStyleEnum(bool updates, bool mil, bool allowServicePacks) {
      DoUpdates = updates;
      DoMIL = mil;
      AllowServicePacks = allowServicePacks;
    }

    /// <summary>
    /// Service packs alone do not count, so flags 4 give false here.
    /// </summary>
    public bool DoInventory {
      get { return DoUpdates || DoMIL; }
    }

    public bool DoUpdates {
      get { return TestFlag(FLAG_UPDATES); }
      private set { SetFlag(FLAG_UPDATES, value); }
    }

    public bool DoMIL {
      get { return TestFlag(FLAG_MIL); }
      private set { SetFlag(FLAG_MIL, value); }
    }

    public bool AllowServicePacks {
      get { return TestFlag(FLAG_ALLOW_SERVICE_PACKS); }
      private set { SetFlag(FLAG_ALLOW_SERVICE_PACKS, value); }
    }

    bool TestFlag(uint flag) {
      return (_flags & flag) != 0;
    }

    void SetFlag(uint flag, bool state) {
      if (state)
        _flags |= flag;
      else
        _flags &= ~flag;
    }

    /// <summary>
    /// Adds the flags to '0', so flags 6 (MIL and service packs) give '6'; the flags stay within 0
    /// to 7, so the result is a single digit.
    /// </summary>
    internal char Serialize() {
      return (char)('0' + _flags);
    }

    /// <summary>
    /// Subtracting '0' gives a negative or large value for a non-digit; the mask lets only 0 to 7
    /// through, so '5' gives flags 5, while '8' and '/' (value -1, whose high bits survive the
    /// mask) return null.
    /// </summary>
    internal static InventoryStyleEnum Deserialize(char serialized) {
      var value = serialized - '0';
      return !(((long)value & 0xFFFFFFF8) > 0) ? new InventoryStyleEnum((uint)value) : null;
    }

    /// <summary>
    /// Covers every combination of the three switches, each as a new instance, so all eight flag
    /// values appear exactly once.
    /// </summary>
    internal static InventoryStyleEnum[] GetAllValues() {
      return new[]
             {
               new InventoryStyleEnum(false, false, false),
               new InventoryStyleEnum(false, false, true),
               new InventoryStyleEnum(false, true, false),
               new InventoryStyleEnum(false, true, true),
               new InventoryStyleEnum(true, false, false),
               new InventoryStyleEnum(true, false, true),
               new InventoryStyleEnum(true, true, false),
               new InventoryStyleEnum(true, true, true)
             };
    }
  }


  /// <summary>
  /// The four options cannot change after construction; each With method returns a new instance and
  /// leaves this one as it was.
  /// </summary>
  public class ProtocolParams {
    public readonly LicenseStyleEnum LicenseStyle;
    public readonly RegisterStyleEnum RegisterStyle;
    public readonly InventoryStyleEnum InventoryStyle;
    public readonly UploadDownloadStyleEnum UploadDownloadStyle;

    [UsedImplicitly]
    private ProtocolParams() {
    }

    public ProtocolParams(LicenseStyleEnum licenseStyle, RegisterStyleEnum registerStyle, 
                          InventoryStyleEnum inventoryStyle, UploadDownloadStyleEnum uploadDownloadStyle) {
      LicenseStyle = licenseStyle;
      RegisterStyle = registerStyle;
      InventoryStyle = inventoryStyle;
      UploadDownloadStyle = uploadDownloadStyle;
    }

    public bool DoRegister {
      get { return RegisterStyle != RegisterStyleEnum.Skip; }
    }

    public bool DoInventory {
      get { return InventoryStyle.DoInventory; }
    }

    public bool DoInventoryMIL {
      get { return InventoryStyle.DoMIL; }
    }

    public bool DoInventoryUpdates {
      get { return InventoryStyle.DoUpdates; }
    }

    public bool AllowInventoryServicePacks {
      get { return InventoryStyle.AllowServicePacks; }
    }

    public bool DoUpload {
      get { return UploadDownloadStyle == UploadDownloadStyleEnum.Upload || UploadDownloadStyle == UploadDownloadStyleEnum.Both; }
    }

    public bool DoDownload {
      get { return UploadDownloadStyle == UploadDownloadStyleEnum.Download || UploadDownloadStyle == UploadDownloadStyleEnum.Both; }
    }

    /// <summary>
    /// Appending an int writes its decimal digits, so every enum value must stay below 10 to keep
    /// the four characters that Deserialize requires; for example 2, 1, '5' and 3 give "2153".
    /// </summary>
    internal string Serialize() {
      var serialized = string.Empty;
      serialized += (int)LicenseStyle;
      serialized += (int)RegisterStyle;
      serialized += InventoryStyle.Serialize();
      serialized += (int)UploadDownloadStyle;
      return serialized;
    }

    /// <summary>
    /// Rejects non-digits first, then accepts the digit only if the enum defines that value.
    /// </summary>
    static bool CharToInt(char c, Type type, out int value) {
      value = 0;
      if (!char.IsDigit(c))
        return false;
      value = c - '0';
      return Enum.IsDefined(type, value);
    }

    /// <summary>
    /// Any length other than four returns null before any character is read.
    /// </summary>
    internal static ProtocolParams Deserialize(string serialized) {
      if (serialized.Length != 4)
        return null;

      int value;

      if (!CharToInt(serialized[0], typeof (LicenseStyleEnum), out value))
        return null;
      var licenseStyle = (LicenseStyleEnum)value;

      if (!CharToInt(serialized[1], typeof (RegisterStyleEnum), out value))
        return null;
      var deserializedRegisterStyle = (RegisterStyleEnum)value;

      var inventoryStyle = InventoryStyleEnum.Deserialize(serialized[2]);
      if (inventoryStyle == null)
        return null;

      if (!CharToInt(serialized[3], typeof (UploadDownloadStyleEnum), out value))
        return null;
      var deserializedUploadDownloadStyle = (UploadDownloadStyleEnum)value;

      return new ProtocolParams(licenseStyle, deserializedRegisterStyle, 
                                inventoryStyle, deserializedUploadDownloadStyle);
    }

    public ProtocolParams WithLicenseStyle(LicenseStyleEnum licenseStyle) {
      return new ProtocolParams(licenseStyle, RegisterStyle, InventoryStyle, UploadDownloadStyle);
    }

    public ProtocolParams WithRegisterStyle(RegisterStyleEnum registerStyle) {
      return new ProtocolParams(LicenseStyle, registerStyle, InventoryStyle, UploadDownloadStyle);
    }

    /// <summary>
    /// Callers change the inventory style one switch at a time through the three methods below,
    /// each of which copies the other two switches from the current style.
    /// </summary>
    ProtocolParams WithInventoryStyle(InventoryStyleEnum inventoryStyle) {
      return new ProtocolParams(LicenseStyle, RegisterStyle, inventoryStyle, UploadDownloadStyle);
    }

    public ProtocolParams WithInventoryUpdates(bool updates) {
      return WithInventoryStyle(
        new InventoryStyleEnum(updates, InventoryStyle.DoMIL, InventoryStyle.AllowServicePacks));
    }

    public ProtocolParams WithInventoryMIL(bool mil) {
      return WithInventoryStyle(
        new InventoryStyleEnum(InventoryStyle.DoUpdates, mil, InventoryStyle.AllowServicePacks));
    }

    public ProtocolParams WithInventoryAllowServicePacks(bool allowServicePacks) {
      return WithInventoryStyle(
        new InventoryStyleEnum(InventoryStyle.DoUpdates, InventoryStyle.DoMIL, allowServicePacks));
    }

    public ProtocolParams WithUploadDownloadStyle(UploadDownloadStyleEnum uploadDownloadStyle) {
      return new ProtocolParams(LicenseStyle, RegisterStyle, InventoryStyle, uploadDownloadStyle);
    }

    /// <summary>
    /// Builds the numeric code from the char 3 table and keeps the current download switch: with
    /// Download set, WithUpload(true) gives 3 and WithUpload(false) gives 2.
    /// </summary>
    public ProtocolParams WithUpload(bool upload) {
      return WithUploadDownloadStyle(
        (UploadDownloadStyleEnum)(upload ? (DoDownload ? 3 : 1) : (DoDownload ? 2 : 0)));
    }

    /// <summary>
    /// Mirror of WithUpload: with Both set, WithDownload(false) keeps upload and gives 1.
    /// </summary>
    public ProtocolParams WithDownload(bool download) {
      return WithUploadDownloadStyle(
        (UploadDownloadStyleEnum)(download ? (DoUpload ? 3 : 2) : (DoUpload ? 1 : 0)));
    }
  }
}
