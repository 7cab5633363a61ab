/*
 * Exposes a block of read-only static string properties on the static partial class RS, each named
 * RES_TOK_ followed by digits. Every getter passes its own name, turned into a string by nameof,
 * to RC.GetStr and returns whatever that call gives back. No state is kept here and calls need no
 * set order: each read runs GetStr again, because an expression-bodied getter holds no field. The
 * members appear in ordinal string order of their names, not numeric order, so shorter names fall
 * between longer ones.
 */
using Core.Sys;
using System;

namespace Core.Rpt.Res
{
	public static partial class RS
	{
	  /// <summary>
	  /// Every property below repeats this three-line shape: the CA1811 suppression, the NotNull
	  /// marker, and a getter that forwards nameof of the property to RC.GetStr. Because nameof
	  /// yields the member's own identifier as a compile-time constant, the string handed to GetStr
	  /// here is exactly "RES_TOK_7581". Renaming a property therefore changes the key it sends,
	  /// with no compiler error to flag it. A copied property whose nameof still names the old
	  /// member would silently read the other entry.
	  /// </summary>
	  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7581 { get => RC.GetStr(nameof(RES_TOK_7581)); }
    /// <summary>
    /// The SuppressMessage attribute only tells code analysis not to report rule CA1811 for this
    /// one member, so it has to be repeated on each property rather than once for the class. It has
    /// no effect on what the getter returns at run time.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7582 { get => RC.GetStr(nameof(RES_TOK_7582)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7583 { get => RC.GetStr(nameof(RES_TOK_7583)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7584 { get => RC.GetStr(nameof(RES_TOK_7584)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7585 { get => RC.GetStr(nameof(RES_TOK_7585)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7586 { get => RC.GetStr(nameof(RES_TOK_7586)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7587 { get => RC.GetStr(nameof(RES_TOK_7587)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7588 { get => RC.GetStr(nameof(RES_TOK_7588)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7589 { get => RC.GetStr(nameof(RES_TOK_7589)); }
    /// <summary>
    /// RES_TOK_759 sits between RES_TOK_7589 and RES_TOK_7590 because names are ordered character
    /// by character. After the shared prefix "RES_TOK_75", '9' sorts above '8', which puts it after
    /// 7589. It is also a prefix of "RES_TOK_7590", so it sorts before that. A new member added in
    /// this order goes by the same comparison, not by the numeric value of its suffix.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_759 { get => RC.GetStr(nameof(RES_TOK_759)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7590 { get => RC.GetStr(nameof(RES_TOK_7590)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7591 { get => RC.GetStr(nameof(RES_TOK_7591)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7592 { get => RC.GetStr(nameof(RES_TOK_7592)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7593 { get => RC.GetStr(nameof(RES_TOK_7593)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7594 { get => RC.GetStr(nameof(RES_TOK_7594)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7595 { get => RC.GetStr(nameof(RES_TOK_7595)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7596 { get => RC.GetStr(nameof(RES_TOK_7596)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7597 { get => RC.GetStr(nameof(RES_TOK_7597)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7598 { get => RC.GetStr(nameof(RES_TOK_7598)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7599 { get => RC.GetStr(nameof(RES_TOK_7599)); }
    /// <summary>
    /// RES_TOK_76 follows RES_TOK_7599 for the same ordinal reason. "RES_TOK_76" is compared with
    /// "RES_TOK_7599" at the character after "RES_TOK_7", and '6' is greater than '5'. Being a
    /// prefix of "RES_TOK_760", it then comes first in the 76x run that follows.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_76 { get => RC.GetStr(nameof(RES_TOK_76)); }
    /// <summary>
    /// RES_TOK_760 opens the 760x group: as a prefix of "RES_TOK_7600", it precedes 7600 through
    /// 7609. The three-digit names 761 to 776 each appear once in this block, in the same way, just
    /// before the four-digit names that extend them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_760 { get => RC.GetStr(nameof(RES_TOK_760)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7600 { get => RC.GetStr(nameof(RES_TOK_7600)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7601 { get => RC.GetStr(nameof(RES_TOK_7601)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7602 { get => RC.GetStr(nameof(RES_TOK_7602)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7603 { get => RC.GetStr(nameof(RES_TOK_7603)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7604 { get => RC.GetStr(nameof(RES_TOK_7604)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7605 { get => RC.GetStr(nameof(RES_TOK_7605)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7606 { get => RC.GetStr(nameof(RES_TOK_7606)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7607 { get => RC.GetStr(nameof(RES_TOK_7607)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7608 { get => RC.GetStr(nameof(RES_TOK_7608)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7609 { get => RC.GetStr(nameof(RES_TOK_7609)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_761 { get => RC.GetStr(nameof(RES_TOK_761)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7610 { get => RC.GetStr(nameof(RES_TOK_7610)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7611 { get => RC.GetStr(nameof(RES_TOK_7611)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7612 { get => RC.GetStr(nameof(RES_TOK_7612)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7613 { get => RC.GetStr(nameof(RES_TOK_7613)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7614 { get => RC.GetStr(nameof(RES_TOK_7614)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7615 { get => RC.GetStr(nameof(RES_TOK_7615)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7616 { get => RC.GetStr(nameof(RES_TOK_7616)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7617 { get => RC.GetStr(nameof(RES_TOK_7617)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7618 { get => RC.GetStr(nameof(RES_TOK_7618)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7619 { get => RC.GetStr(nameof(RES_TOK_7619)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_762 { get => RC.GetStr(nameof(RES_TOK_762)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7620 { get => RC.GetStr(nameof(RES_TOK_7620)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7621 { get => RC.GetStr(nameof(RES_TOK_7621)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7622 { get => RC.GetStr(nameof(RES_TOK_7622)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7623 { get => RC.GetStr(nameof(RES_TOK_7623)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7624 { get => RC.GetStr(nameof(RES_TOK_7624)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7625 { get => RC.GetStr(nameof(RES_TOK_7625)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7626 { get => RC.GetStr(nameof(RES_TOK_7626)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7627 { get => RC.GetStr(nameof(RES_TOK_7627)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7628 { get => RC.GetStr(nameof(RES_TOK_7628)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7629 { get => RC.GetStr(nameof(RES_TOK_7629)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_763 { get => RC.GetStr(nameof(RES_TOK_763)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7630 { get => RC.GetStr(nameof(RES_TOK_7630)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7631 { get => RC.GetStr(nameof(RES_TOK_7631)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7632 { get => RC.GetStr(nameof(RES_TOK_7632)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7633 { get => RC.GetStr(nameof(RES_TOK_7633)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7634 { get => RC.GetStr(nameof(RES_TOK_7634)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7635 { get => RC.GetStr(nameof(RES_TOK_7635)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7636 { get => RC.GetStr(nameof(RES_TOK_7636)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7637 { get => RC.GetStr(nameof(RES_TOK_7637)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7638 { get => RC.GetStr(nameof(RES_TOK_7638)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7639 { get => RC.GetStr(nameof(RES_TOK_7639)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_764 { get => RC.GetStr(nameof(RES_TOK_764)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7640 { get => RC.GetStr(nameof(RES_TOK_7640)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7641 { get => RC.GetStr(nameof(RES_TOK_7641)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7642 { get => RC.GetStr(nameof(RES_TOK_7642)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7643 { get => RC.GetStr(nameof(RES_TOK_7643)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7644 { get => RC.GetStr(nameof(RES_TOK_7644)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7645 { get => RC.GetStr(nameof(RES_TOK_7645)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7646 { get => RC.GetStr(nameof(RES_TOK_7646)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7647 { get => RC.GetStr(nameof(RES_TOK_7647)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7648 { get => RC.GetStr(nameof(RES_TOK_7648)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7649 { get => RC.GetStr(nameof(RES_TOK_7649)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_765 { get => RC.GetStr(nameof(RES_TOK_765)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7650 { get => RC.GetStr(nameof(RES_TOK_7650)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7651 { get => RC.GetStr(nameof(RES_TOK_7651)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7652 { get => RC.GetStr(nameof(RES_TOK_7652)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7653 { get => RC.GetStr(nameof(RES_TOK_7653)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7654 { get => RC.GetStr(nameof(RES_TOK_7654)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7655 { get => RC.GetStr(nameof(RES_TOK_7655)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7656 { get => RC.GetStr(nameof(RES_TOK_7656)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7657 { get => RC.GetStr(nameof(RES_TOK_7657)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7658 { get => RC.GetStr(nameof(RES_TOK_7658)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7659 { get => RC.GetStr(nameof(RES_TOK_7659)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_766 { get => RC.GetStr(nameof(RES_TOK_766)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7660 { get => RC.GetStr(nameof(RES_TOK_7660)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7661 { get => RC.GetStr(nameof(RES_TOK_7661)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7662 { get => RC.GetStr(nameof(RES_TOK_7662)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7663 { get => RC.GetStr(nameof(RES_TOK_7663)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7664 { get => RC.GetStr(nameof(RES_TOK_7664)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7665 { get => RC.GetStr(nameof(RES_TOK_7665)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7666 { get => RC.GetStr(nameof(RES_TOK_7666)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7667 { get => RC.GetStr(nameof(RES_TOK_7667)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7668 { get => RC.GetStr(nameof(RES_TOK_7668)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7669 { get => RC.GetStr(nameof(RES_TOK_7669)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_767 { get => RC.GetStr(nameof(RES_TOK_767)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7670 { get => RC.GetStr(nameof(RES_TOK_7670)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7671 { get => RC.GetStr(nameof(RES_TOK_7671)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7672 { get => RC.GetStr(nameof(RES_TOK_7672)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7673 { get => RC.GetStr(nameof(RES_TOK_7673)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7674 { get => RC.GetStr(nameof(RES_TOK_7674)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7675 { get => RC.GetStr(nameof(RES_TOK_7675)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7676 { get => RC.GetStr(nameof(RES_TOK_7676)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7677 { get => RC.GetStr(nameof(RES_TOK_7677)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7678 { get => RC.GetStr(nameof(RES_TOK_7678)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7679 { get => RC.GetStr(nameof(RES_TOK_7679)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_768 { get => RC.GetStr(nameof(RES_TOK_768)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7680 { get => RC.GetStr(nameof(RES_TOK_7680)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7681 { get => RC.GetStr(nameof(RES_TOK_7681)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7682 { get => RC.GetStr(nameof(RES_TOK_7682)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7683 { get => RC.GetStr(nameof(RES_TOK_7683)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7684 { get => RC.GetStr(nameof(RES_TOK_7684)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7685 { get => RC.GetStr(nameof(RES_TOK_7685)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7686 { get => RC.GetStr(nameof(RES_TOK_7686)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7687 { get => RC.GetStr(nameof(RES_TOK_7687)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7688 { get => RC.GetStr(nameof(RES_TOK_7688)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7689 { get => RC.GetStr(nameof(RES_TOK_7689)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_769 { get => RC.GetStr(nameof(RES_TOK_769)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7690 { get => RC.GetStr(nameof(RES_TOK_7690)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7691 { get => RC.GetStr(nameof(RES_TOK_7691)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7692 { get => RC.GetStr(nameof(RES_TOK_7692)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7693 { get => RC.GetStr(nameof(RES_TOK_7693)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7694 { get => RC.GetStr(nameof(RES_TOK_7694)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7695 { get => RC.GetStr(nameof(RES_TOK_7695)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7696 { get => RC.GetStr(nameof(RES_TOK_7696)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7697 { get => RC.GetStr(nameof(RES_TOK_7697)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7698 { get => RC.GetStr(nameof(RES_TOK_7698)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7699 { get => RC.GetStr(nameof(RES_TOK_7699)); }
    /// <summary>
    /// RES_TOK_77 is placed after RES_TOK_7699 because '7' outranks '6' at the same position. It
    /// precedes RES_TOK_770, which starts with it, so the two-digit, three-digit and four-digit
    /// names interleave here as they did at 76.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_77 { get => RC.GetStr(nameof(RES_TOK_77)); }
    /// <summary>
    /// The getter body is the same expression as every other property's, so a change to how these
    /// strings are obtained belongs in RC.GetStr rather than in each of these members.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_770 { get => RC.GetStr(nameof(RES_TOK_770)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7700 { get => RC.GetStr(nameof(RES_TOK_7700)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7701 { get => RC.GetStr(nameof(RES_TOK_7701)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7702 { get => RC.GetStr(nameof(RES_TOK_7702)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7703 { get => RC.GetStr(nameof(RES_TOK_7703)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7704 { get => RC.GetStr(nameof(RES_TOK_7704)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7705 { get => RC.GetStr(nameof(RES_TOK_7705)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7706 { get => RC.GetStr(nameof(RES_TOK_7706)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7707 { get => RC.GetStr(nameof(RES_TOK_7707)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7708 { get => RC.GetStr(nameof(RES_TOK_7708)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7709 { get => RC.GetStr(nameof(RES_TOK_7709)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_771 { get => RC.GetStr(nameof(RES_TOK_771)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7710 { get => RC.GetStr(nameof(RES_TOK_7710)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7711 { get => RC.GetStr(nameof(RES_TOK_7711)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7712 { get => RC.GetStr(nameof(RES_TOK_7712)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7713 { get => RC.GetStr(nameof(RES_TOK_7713)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7714 { get => RC.GetStr(nameof(RES_TOK_7714)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7715 { get => RC.GetStr(nameof(RES_TOK_7715)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7716 { get => RC.GetStr(nameof(RES_TOK_7716)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7717 { get => RC.GetStr(nameof(RES_TOK_7717)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7718 { get => RC.GetStr(nameof(RES_TOK_7718)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7719 { get => RC.GetStr(nameof(RES_TOK_7719)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_772 { get => RC.GetStr(nameof(RES_TOK_772)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7720 { get => RC.GetStr(nameof(RES_TOK_7720)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7721 { get => RC.GetStr(nameof(RES_TOK_7721)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7722 { get => RC.GetStr(nameof(RES_TOK_7722)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7723 { get => RC.GetStr(nameof(RES_TOK_7723)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7724 { get => RC.GetStr(nameof(RES_TOK_7724)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7725 { get => RC.GetStr(nameof(RES_TOK_7725)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7726 { get => RC.GetStr(nameof(RES_TOK_7726)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7727 { get => RC.GetStr(nameof(RES_TOK_7727)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7728 { get => RC.GetStr(nameof(RES_TOK_7728)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7729 { get => RC.GetStr(nameof(RES_TOK_7729)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_773 { get => RC.GetStr(nameof(RES_TOK_773)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7730 { get => RC.GetStr(nameof(RES_TOK_7730)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7731 { get => RC.GetStr(nameof(RES_TOK_7731)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7732 { get => RC.GetStr(nameof(RES_TOK_7732)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7733 { get => RC.GetStr(nameof(RES_TOK_7733)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7734 { get => RC.GetStr(nameof(RES_TOK_7734)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7735 { get => RC.GetStr(nameof(RES_TOK_7735)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7736 { get => RC.GetStr(nameof(RES_TOK_7736)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7737 { get => RC.GetStr(nameof(RES_TOK_7737)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7738 { get => RC.GetStr(nameof(RES_TOK_7738)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7739 { get => RC.GetStr(nameof(RES_TOK_7739)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_774 { get => RC.GetStr(nameof(RES_TOK_774)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7740 { get => RC.GetStr(nameof(RES_TOK_7740)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7741 { get => RC.GetStr(nameof(RES_TOK_7741)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7742 { get => RC.GetStr(nameof(RES_TOK_7742)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7743 { get => RC.GetStr(nameof(RES_TOK_7743)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7744 { get => RC.GetStr(nameof(RES_TOK_7744)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7745 { get => RC.GetStr(nameof(RES_TOK_7745)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7746 { get => RC.GetStr(nameof(RES_TOK_7746)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7747 { get => RC.GetStr(nameof(RES_TOK_7747)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7748 { get => RC.GetStr(nameof(RES_TOK_7748)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7749 { get => RC.GetStr(nameof(RES_TOK_7749)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_775 { get => RC.GetStr(nameof(RES_TOK_775)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7750 { get => RC.GetStr(nameof(RES_TOK_7750)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7751 { get => RC.GetStr(nameof(RES_TOK_7751)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7752 { get => RC.GetStr(nameof(RES_TOK_7752)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7753 { get => RC.GetStr(nameof(RES_TOK_7753)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7754 { get => RC.GetStr(nameof(RES_TOK_7754)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7755 { get => RC.GetStr(nameof(RES_TOK_7755)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7756 { get => RC.GetStr(nameof(RES_TOK_7756)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7757 { get => RC.GetStr(nameof(RES_TOK_7757)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7758 { get => RC.GetStr(nameof(RES_TOK_7758)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7759 { get => RC.GetStr(nameof(RES_TOK_7759)); }
    /// <summary>
    /// RES_TOK_776 comes after RES_TOK_7759 and before RES_TOK_7760, again by ordinal comparison
    /// and the prefix rule. The name and the nameof argument must stay identical so that the key
    /// sent to GetStr matches the property the caller reads.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_776 { get => RC.GetStr(nameof(RES_TOK_776)); }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7760 { get => RC.GetStr(nameof(RES_TOK_7760)); }
    /// <summary>
    /// RES_TOK_7761 is the last property in this block and the upper end of the range in the file's
    /// path. Within the class RS, the compiler requires every member name to be unique across all
    /// partial declarations, so a duplicate RES_TOK_ name anywhere in RS is a build error, not a
    /// silent override.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [NotNull()]
    public static String RES_TOK_7761 { get => RC.GetStr(nameof(RES_TOK_7761)); }
	}
}
