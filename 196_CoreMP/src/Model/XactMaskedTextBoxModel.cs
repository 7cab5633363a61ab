/*
 * Holds a masked text box's mask settings, starting from the Default mask definition, mask-set
 * regexes built once in the constructor, and empty dynamic regex and mask-character values.
 */
using System.Collections.Generic;

namespace Core.MP.Model {
  using Core.Data;
  using Sys;

  /// <summary>
  /// Holds the mask settings for a masked text box. It starts with the Default mask.
  /// </summary>
  public class XactMaskedTextBoxModel : IModel {
    #region Properties

    [CanBeNull]
    internal string DynamicMaskChars { get; set; }

    [NotNull]
    internal List<string> DynamicRegex { get; set; }

    [NotNull]
    internal string Format { get; set; }

    [NotNull]
    internal int[] GroupBoundaries { get; set; }

    [NotNull]
    internal string Mask { get; set; }

    [NotNull]
    internal List<int> MaskCharPosMap { get; set; }

    [NotNull]
    internal string[] MaskSetRegex { get; private set; }

    [NotNull]
    internal MaskType MaskType { get; set; }

    [NotNull]
    internal int MaxEnterableChars { get; set; }

    /// <summary>
    /// Derived from Format rather than stored, so Format must be assigned before this is read: the
    /// constructor leaves it unset.
    /// </summary>
    [NotNull]
    internal int MaxLength { get { return Format.Length; } }

    internal bool SearchRight { get; set; }

    [NotNull]
    internal bool TreatSpacesAsSpecial { get; set; }
    #endregion

    #region .ctor

    public XactMaskedTextBoxModel() {
      // Indexes MaskDefs by the enum's integer value, so the definitions must be ordered like
      // MaskType.
      Mask = MaskConstants.MaskDefs[(int)MaskType.Default];
      MaskSetRegex = MaskConstants.BuildMaskSetRegEx();
      DynamicRegex = new List<string>();
      DynamicMaskChars = string.Empty;
    }

    #endregion .ctor
  }
}
