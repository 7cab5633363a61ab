using System;

namespace Ixrerio.MP.Low.Model
{
  /// <summary>
  /// Values are single bits so they can be combined. Test them with HasFlag or a mask, not
  /// equality.
  /// </summary>
  [Flags]
  public enum ActionFlags
  {
    SingleAction = 0x01,
    MultiAction = 0x02,
    ShortcutKeyUsesCtrl = 0x04,
    ShortcutKeyUsesShift = 0x08,
    ShortcutKeyUsesAlt = 0x10,
    UseVibraniumFont = 0x20,
    /// <summary>
    /// A composite of the first two bits. Testing HasFlag with it needs both bits set.
    /// </summary>
    SingleAndMultiAction = SingleAction | MultiAction,
    // Named by 103 (Ixrerio.MP.ControlCenter: the project list's action bar), which no version of the enum held; added
    // at the end as the next free bits, no number moved.
    Menu = 0x40,
    Unique = 0x80,
    PinnedAction = 0x100
  }
}
