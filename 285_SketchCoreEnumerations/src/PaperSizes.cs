/*
 * Paper sizes numbered from Letter = 0 to B5 = 12, each tagged with a UiName string for its
 * display label.
 */
namespace Sketch.CoreEnumerations
  {
  /// <summary>
  /// enum defining paper sizes
  /// </summary>
  public enum PaperSizes
    {
    [UiName("PAPER_SIZE_LETTER")]
    Letter = 0,
    [UiName("PAPER_SIZE_LEGAL")]
    Legal,
    /// <summary>
    /// The leading underscore is there because a C# identifier cannot begin with a digit.
    /// </summary>
    [UiName("PAPER_SIZE_11X17")]
    _11X17,
    [UiName("PAPER_SIZE_ARCH_A")]
    Arch_A,
    [UiName("PAPER_SIZE_ARCH_B")]
    Arch_B,
    [UiName("PAPER_SIZE_ARCH_C")]
    Arch_C,
    [UiName("PAPER_SIZE_ARCH_D")]
    Arch_D,
    [UiName("PAPER_SIZE_ARCH_E")]
    Arch_E,
    [UiName("PAPER_SIZE_A3")]
    A3,
    [UiName("PAPER_SIZE_A4")]
    A4,
    [UiName("PAPER_SIZE_A5")]
    A5,
    [UiName("PAPER_SIZE_B4")]
    B4,
    [UiName("PAPER_SIZE_B5")]
    B5
    };
  }
