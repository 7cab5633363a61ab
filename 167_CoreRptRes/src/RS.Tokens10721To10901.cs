/*
 * Exposes string resources as read-only static properties of RS, each returning RC.GetStr called
 * with a key equal to the property's own name. Nothing is stored here: every getter is
 * expression-bodied, so RC.GetStr is called again on each read and the caller gets whatever it
 * returns at that moment. The members share no state and need no call order. They are sorted by
 * comparing their names as text, not as numbers, so shorter names such as RES_TOK_1073 and
 * RES_TOK_108 sit inside the five-digit run.
 */
using Core.Sys;

namespace Core.Rpt.Res
{
	public static partial class RS
  {
    /// <summary>
    /// The key literal must match the property name character for character. The compiler does not
    /// link the two, so renaming the property without editing the literal, or the reverse, still
    /// builds but fetches a different resource. The [NotNull] annotation states a promise about the
    /// result, but the getter neither checks nor replaces the value, so the promise holds only as
    /// far as RC.GetStr keeps it.
    /// </summary>
    [NotNull] public static string RES_TOK_10721 => RC.GetStr("RES_TOK_10721");
    [NotNull] public static string RES_TOK_10722 => RC.GetStr("RES_TOK_10722");
    [NotNull] public static string RES_TOK_10723 => RC.GetStr("RES_TOK_10723");
    [NotNull] public static string RES_TOK_10724 => RC.GetStr("RES_TOK_10724");
    [NotNull] public static string RES_TOK_10725 => RC.GetStr("RES_TOK_10725");
    [NotNull] public static string RES_TOK_10726 => RC.GetStr("RES_TOK_10726");
    [NotNull] public static string RES_TOK_10727 => RC.GetStr("RES_TOK_10727");
    [NotNull] public static string RES_TOK_10728 => RC.GetStr("RES_TOK_10728");
    [NotNull] public static string RES_TOK_10729 => RC.GetStr("RES_TOK_10729");
    /// <summary>
    /// This entry sits here because of text order. Against RES_TOK_10729 the names share
    /// "RES_TOK_107", then '2' comes before '3', so 10729 goes first. Against RES_TOK_10730 the
    /// shared prefix is this whole name, and the shorter string sorts first. The order has no
    /// effect on behaviour, since property order in a C# class does not change what any getter
    /// returns.
    /// </summary>
    [NotNull] public static string RES_TOK_1073 => RC.GetStr("RES_TOK_1073");
    [NotNull] public static string RES_TOK_10730 => RC.GetStr("RES_TOK_10730");
    [NotNull] public static string RES_TOK_10731 => RC.GetStr("RES_TOK_10731");
    [NotNull] public static string RES_TOK_10732 => RC.GetStr("RES_TOK_10732");
    [NotNull] public static string RES_TOK_10733 => RC.GetStr("RES_TOK_10733");
    [NotNull] public static string RES_TOK_10734 => RC.GetStr("RES_TOK_10734");
    [NotNull] public static string RES_TOK_10735 => RC.GetStr("RES_TOK_10735");
    [NotNull] public static string RES_TOK_10736 => RC.GetStr("RES_TOK_10736");
    [NotNull] public static string RES_TOK_10737 => RC.GetStr("RES_TOK_10737");
    [NotNull] public static string RES_TOK_10738 => RC.GetStr("RES_TOK_10738");
    [NotNull] public static string RES_TOK_10739 => RC.GetStr("RES_TOK_10739");
    [NotNull] public static string RES_TOK_1074 => RC.GetStr("RES_TOK_1074");
    [NotNull] public static string RES_TOK_10740 => RC.GetStr("RES_TOK_10740");
    [NotNull] public static string RES_TOK_10741 => RC.GetStr("RES_TOK_10741");
    [NotNull] public static string RES_TOK_10742 => RC.GetStr("RES_TOK_10742");
    [NotNull] public static string RES_TOK_10743 => RC.GetStr("RES_TOK_10743");
    [NotNull] public static string RES_TOK_10744 => RC.GetStr("RES_TOK_10744");
    [NotNull] public static string RES_TOK_10745 => RC.GetStr("RES_TOK_10745");
    [NotNull] public static string RES_TOK_10746 => RC.GetStr("RES_TOK_10746");
    [NotNull] public static string RES_TOK_10747 => RC.GetStr("RES_TOK_10747");
    [NotNull] public static string RES_TOK_10748 => RC.GetStr("RES_TOK_10748");
    [NotNull] public static string RES_TOK_10749 => RC.GetStr("RES_TOK_10749");
    [NotNull] public static string RES_TOK_1075 => RC.GetStr("RES_TOK_1075");
    [NotNull] public static string RES_TOK_10750 => RC.GetStr("RES_TOK_10750");
    [NotNull] public static string RES_TOK_10751 => RC.GetStr("RES_TOK_10751");
    [NotNull] public static string RES_TOK_10752 => RC.GetStr("RES_TOK_10752");
    [NotNull] public static string RES_TOK_10753 => RC.GetStr("RES_TOK_10753");
    [NotNull] public static string RES_TOK_10754 => RC.GetStr("RES_TOK_10754");
    [NotNull] public static string RES_TOK_10755 => RC.GetStr("RES_TOK_10755");
    [NotNull] public static string RES_TOK_10756 => RC.GetStr("RES_TOK_10756");
    [NotNull] public static string RES_TOK_10757 => RC.GetStr("RES_TOK_10757");
    [NotNull] public static string RES_TOK_10758 => RC.GetStr("RES_TOK_10758");
    [NotNull] public static string RES_TOK_10759 => RC.GetStr("RES_TOK_10759");
    /// <summary>
    /// Two properties with the same name will not compile. Two different names given the same key
    /// literal would compile, and both would return the same resource, so a pasted line needs both
    /// its name and its literal changed.
    /// </summary>
    [NotNull] public static string RES_TOK_1076 => RC.GetStr("RES_TOK_1076");
    [NotNull] public static string RES_TOK_10760 => RC.GetStr("RES_TOK_10760");
    [NotNull] public static string RES_TOK_10761 => RC.GetStr("RES_TOK_10761");
    [NotNull] public static string RES_TOK_10762 => RC.GetStr("RES_TOK_10762");
    [NotNull] public static string RES_TOK_10763 => RC.GetStr("RES_TOK_10763");
    [NotNull] public static string RES_TOK_10764 => RC.GetStr("RES_TOK_10764");
    [NotNull] public static string RES_TOK_10765 => RC.GetStr("RES_TOK_10765");
    [NotNull] public static string RES_TOK_10766 => RC.GetStr("RES_TOK_10766");
    [NotNull] public static string RES_TOK_10767 => RC.GetStr("RES_TOK_10767");
    [NotNull] public static string RES_TOK_10768 => RC.GetStr("RES_TOK_10768");
    [NotNull] public static string RES_TOK_10769 => RC.GetStr("RES_TOK_10769");
    [NotNull] public static string RES_TOK_1077 => RC.GetStr("RES_TOK_1077");
    [NotNull] public static string RES_TOK_10770 => RC.GetStr("RES_TOK_10770");
    [NotNull] public static string RES_TOK_10771 => RC.GetStr("RES_TOK_10771");
    [NotNull] public static string RES_TOK_10772 => RC.GetStr("RES_TOK_10772");
    [NotNull] public static string RES_TOK_10773 => RC.GetStr("RES_TOK_10773");
    [NotNull] public static string RES_TOK_10774 => RC.GetStr("RES_TOK_10774");
    [NotNull] public static string RES_TOK_10775 => RC.GetStr("RES_TOK_10775");
    [NotNull] public static string RES_TOK_10776 => RC.GetStr("RES_TOK_10776");
    [NotNull] public static string RES_TOK_10777 => RC.GetStr("RES_TOK_10777");
    [NotNull] public static string RES_TOK_10778 => RC.GetStr("RES_TOK_10778");
    [NotNull] public static string RES_TOK_10779 => RC.GetStr("RES_TOK_10779");
    [NotNull] public static string RES_TOK_1078 => RC.GetStr("RES_TOK_1078");
    [NotNull] public static string RES_TOK_10780 => RC.GetStr("RES_TOK_10780");
    [NotNull] public static string RES_TOK_10781 => RC.GetStr("RES_TOK_10781");
    [NotNull] public static string RES_TOK_10782 => RC.GetStr("RES_TOK_10782");
    [NotNull] public static string RES_TOK_10783 => RC.GetStr("RES_TOK_10783");
    [NotNull] public static string RES_TOK_10784 => RC.GetStr("RES_TOK_10784");
    [NotNull] public static string RES_TOK_10785 => RC.GetStr("RES_TOK_10785");
    [NotNull] public static string RES_TOK_10786 => RC.GetStr("RES_TOK_10786");
    [NotNull] public static string RES_TOK_10787 => RC.GetStr("RES_TOK_10787");
    [NotNull] public static string RES_TOK_10788 => RC.GetStr("RES_TOK_10788");
    [NotNull] public static string RES_TOK_10789 => RC.GetStr("RES_TOK_10789");
    [NotNull] public static string RES_TOK_1079 => RC.GetStr("RES_TOK_1079");
    [NotNull] public static string RES_TOK_10790 => RC.GetStr("RES_TOK_10790");
    [NotNull] public static string RES_TOK_10791 => RC.GetStr("RES_TOK_10791");
    [NotNull] public static string RES_TOK_10792 => RC.GetStr("RES_TOK_10792");
    [NotNull] public static string RES_TOK_10793 => RC.GetStr("RES_TOK_10793");
    [NotNull] public static string RES_TOK_10794 => RC.GetStr("RES_TOK_10794");
    [NotNull] public static string RES_TOK_10795 => RC.GetStr("RES_TOK_10795");
    [NotNull] public static string RES_TOK_10796 => RC.GetStr("RES_TOK_10796");
    [NotNull] public static string RES_TOK_10797 => RC.GetStr("RES_TOK_10797");
    [NotNull] public static string RES_TOK_10798 => RC.GetStr("RES_TOK_10798");
    [NotNull] public static string RES_TOK_10799 => RC.GetStr("RES_TOK_10799");
    /// <summary>
    /// Text order again: against RES_TOK_10799 the names share "RES_TOK_10", then '8' beats '7', so
    /// this entry follows 10799. It also comes before RES_TOK_1080 because it is that name's
    /// shorter prefix. A new key should be placed by the same rule so that a later reader can still
    /// find it by scanning.
    /// </summary>
    [NotNull] public static string RES_TOK_108 => RC.GetStr("RES_TOK_108");
    [NotNull] public static string RES_TOK_1080 => RC.GetStr("RES_TOK_1080");
    [NotNull] public static string RES_TOK_10800 => RC.GetStr("RES_TOK_10800");
    [NotNull] public static string RES_TOK_10801 => RC.GetStr("RES_TOK_10801");
    [NotNull] public static string RES_TOK_10802 => RC.GetStr("RES_TOK_10802");
    [NotNull] public static string RES_TOK_10803 => RC.GetStr("RES_TOK_10803");
    [NotNull] public static string RES_TOK_10804 => RC.GetStr("RES_TOK_10804");
    [NotNull] public static string RES_TOK_10805 => RC.GetStr("RES_TOK_10805");
    [NotNull] public static string RES_TOK_10806 => RC.GetStr("RES_TOK_10806");
    [NotNull] public static string RES_TOK_10807 => RC.GetStr("RES_TOK_10807");
    [NotNull] public static string RES_TOK_10808 => RC.GetStr("RES_TOK_10808");
    [NotNull] public static string RES_TOK_10809 => RC.GetStr("RES_TOK_10809");
    [NotNull] public static string RES_TOK_1081 => RC.GetStr("RES_TOK_1081");
    [NotNull] public static string RES_TOK_10810 => RC.GetStr("RES_TOK_10810");
    [NotNull] public static string RES_TOK_10811 => RC.GetStr("RES_TOK_10811");
    [NotNull] public static string RES_TOK_10812 => RC.GetStr("RES_TOK_10812");
    [NotNull] public static string RES_TOK_10813 => RC.GetStr("RES_TOK_10813");
    [NotNull] public static string RES_TOK_10814 => RC.GetStr("RES_TOK_10814");
    [NotNull] public static string RES_TOK_10815 => RC.GetStr("RES_TOK_10815");
    [NotNull] public static string RES_TOK_10816 => RC.GetStr("RES_TOK_10816");
    [NotNull] public static string RES_TOK_10817 => RC.GetStr("RES_TOK_10817");
    [NotNull] public static string RES_TOK_10818 => RC.GetStr("RES_TOK_10818");
    [NotNull] public static string RES_TOK_10819 => RC.GetStr("RES_TOK_10819");
    [NotNull] public static string RES_TOK_1082 => RC.GetStr("RES_TOK_1082");
    [NotNull] public static string RES_TOK_10820 => RC.GetStr("RES_TOK_10820");
    [NotNull] public static string RES_TOK_10821 => RC.GetStr("RES_TOK_10821");
    [NotNull] public static string RES_TOK_10822 => RC.GetStr("RES_TOK_10822");
    [NotNull] public static string RES_TOK_10823 => RC.GetStr("RES_TOK_10823");
    [NotNull] public static string RES_TOK_10824 => RC.GetStr("RES_TOK_10824");
    [NotNull] public static string RES_TOK_10825 => RC.GetStr("RES_TOK_10825");
    [NotNull] public static string RES_TOK_10826 => RC.GetStr("RES_TOK_10826");
    [NotNull] public static string RES_TOK_10827 => RC.GetStr("RES_TOK_10827");
    [NotNull] public static string RES_TOK_10828 => RC.GetStr("RES_TOK_10828");
    [NotNull] public static string RES_TOK_10829 => RC.GetStr("RES_TOK_10829");
    [NotNull] public static string RES_TOK_1083 => RC.GetStr("RES_TOK_1083");
    [NotNull] public static string RES_TOK_10830 => RC.GetStr("RES_TOK_10830");
    [NotNull] public static string RES_TOK_10831 => RC.GetStr("RES_TOK_10831");
    [NotNull] public static string RES_TOK_10832 => RC.GetStr("RES_TOK_10832");
    [NotNull] public static string RES_TOK_10833 => RC.GetStr("RES_TOK_10833");
    [NotNull] public static string RES_TOK_10834 => RC.GetStr("RES_TOK_10834");
    [NotNull] public static string RES_TOK_10835 => RC.GetStr("RES_TOK_10835");
    [NotNull] public static string RES_TOK_10836 => RC.GetStr("RES_TOK_10836");
    [NotNull] public static string RES_TOK_10837 => RC.GetStr("RES_TOK_10837");
    [NotNull] public static string RES_TOK_10838 => RC.GetStr("RES_TOK_10838");
    [NotNull] public static string RES_TOK_10839 => RC.GetStr("RES_TOK_10839");
    /// <summary>
    /// Since each getter is a direct call with no try or fallback, any exception RC.GetStr throws
    /// for this key reaches the code that read the property. Reading the property therefore carries
    /// the same failure behaviour as calling RC.GetStr yourself.
    /// </summary>
    [NotNull] public static string RES_TOK_1084 => RC.GetStr("RES_TOK_1084");
    [NotNull] public static string RES_TOK_10840 => RC.GetStr("RES_TOK_10840");
    [NotNull] public static string RES_TOK_10841 => RC.GetStr("RES_TOK_10841");
    [NotNull] public static string RES_TOK_10842 => RC.GetStr("RES_TOK_10842");
    [NotNull] public static string RES_TOK_10843 => RC.GetStr("RES_TOK_10843");
    [NotNull] public static string RES_TOK_10844 => RC.GetStr("RES_TOK_10844");
    [NotNull] public static string RES_TOK_10845 => RC.GetStr("RES_TOK_10845");
    [NotNull] public static string RES_TOK_10846 => RC.GetStr("RES_TOK_10846");
    [NotNull] public static string RES_TOK_10847 => RC.GetStr("RES_TOK_10847");
    [NotNull] public static string RES_TOK_10848 => RC.GetStr("RES_TOK_10848");
    [NotNull] public static string RES_TOK_10849 => RC.GetStr("RES_TOK_10849");
    [NotNull] public static string RES_TOK_1085 => RC.GetStr("RES_TOK_1085");
    [NotNull] public static string RES_TOK_10850 => RC.GetStr("RES_TOK_10850");
    [NotNull] public static string RES_TOK_10851 => RC.GetStr("RES_TOK_10851");
    [NotNull] public static string RES_TOK_10852 => RC.GetStr("RES_TOK_10852");
    [NotNull] public static string RES_TOK_10853 => RC.GetStr("RES_TOK_10853");
    [NotNull] public static string RES_TOK_10854 => RC.GetStr("RES_TOK_10854");
    [NotNull] public static string RES_TOK_10855 => RC.GetStr("RES_TOK_10855");
    [NotNull] public static string RES_TOK_10856 => RC.GetStr("RES_TOK_10856");
    [NotNull] public static string RES_TOK_10857 => RC.GetStr("RES_TOK_10857");
    [NotNull] public static string RES_TOK_10858 => RC.GetStr("RES_TOK_10858");
    [NotNull] public static string RES_TOK_10859 => RC.GetStr("RES_TOK_10859");
    [NotNull] public static string RES_TOK_1086 => RC.GetStr("RES_TOK_1086");
    [NotNull] public static string RES_TOK_10860 => RC.GetStr("RES_TOK_10860");
    [NotNull] public static string RES_TOK_10861 => RC.GetStr("RES_TOK_10861");
    [NotNull] public static string RES_TOK_10862 => RC.GetStr("RES_TOK_10862");
    [NotNull] public static string RES_TOK_10863 => RC.GetStr("RES_TOK_10863");
    [NotNull] public static string RES_TOK_10864 => RC.GetStr("RES_TOK_10864");
    [NotNull] public static string RES_TOK_10865 => RC.GetStr("RES_TOK_10865");
    [NotNull] public static string RES_TOK_10866 => RC.GetStr("RES_TOK_10866");
    [NotNull] public static string RES_TOK_10867 => RC.GetStr("RES_TOK_10867");
    [NotNull] public static string RES_TOK_10868 => RC.GetStr("RES_TOK_10868");
    [NotNull] public static string RES_TOK_10869 => RC.GetStr("RES_TOK_10869");
    [NotNull] public static string RES_TOK_1087 => RC.GetStr("RES_TOK_1087");
    [NotNull] public static string RES_TOK_10870 => RC.GetStr("RES_TOK_10870");
    [NotNull] public static string RES_TOK_10871 => RC.GetStr("RES_TOK_10871");
    [NotNull] public static string RES_TOK_10872 => RC.GetStr("RES_TOK_10872");
    [NotNull] public static string RES_TOK_10873 => RC.GetStr("RES_TOK_10873");
    [NotNull] public static string RES_TOK_10874 => RC.GetStr("RES_TOK_10874");
    [NotNull] public static string RES_TOK_10875 => RC.GetStr("RES_TOK_10875");
    [NotNull] public static string RES_TOK_10876 => RC.GetStr("RES_TOK_10876");
    [NotNull] public static string RES_TOK_10877 => RC.GetStr("RES_TOK_10877");
    [NotNull] public static string RES_TOK_10878 => RC.GetStr("RES_TOK_10878");
    [NotNull] public static string RES_TOK_10879 => RC.GetStr("RES_TOK_10879");
    [NotNull] public static string RES_TOK_1088 => RC.GetStr("RES_TOK_1088");
    [NotNull] public static string RES_TOK_10880 => RC.GetStr("RES_TOK_10880");
    [NotNull] public static string RES_TOK_10881 => RC.GetStr("RES_TOK_10881");
    [NotNull] public static string RES_TOK_10882 => RC.GetStr("RES_TOK_10882");
    [NotNull] public static string RES_TOK_10883 => RC.GetStr("RES_TOK_10883");
    [NotNull] public static string RES_TOK_10884 => RC.GetStr("RES_TOK_10884");
    [NotNull] public static string RES_TOK_10885 => RC.GetStr("RES_TOK_10885");
    [NotNull] public static string RES_TOK_10886 => RC.GetStr("RES_TOK_10886");
    [NotNull] public static string RES_TOK_10887 => RC.GetStr("RES_TOK_10887");
    [NotNull] public static string RES_TOK_10888 => RC.GetStr("RES_TOK_10888");
    [NotNull] public static string RES_TOK_10889 => RC.GetStr("RES_TOK_10889");
    [NotNull] public static string RES_TOK_1089 => RC.GetStr("RES_TOK_1089");
    [NotNull] public static string RES_TOK_10890 => RC.GetStr("RES_TOK_10890");
    [NotNull] public static string RES_TOK_10891 => RC.GetStr("RES_TOK_10891");
    [NotNull] public static string RES_TOK_10892 => RC.GetStr("RES_TOK_10892");
    [NotNull] public static string RES_TOK_10893 => RC.GetStr("RES_TOK_10893");
    [NotNull] public static string RES_TOK_10894 => RC.GetStr("RES_TOK_10894");
    [NotNull] public static string RES_TOK_10895 => RC.GetStr("RES_TOK_10895");
    [NotNull] public static string RES_TOK_10896 => RC.GetStr("RES_TOK_10896");
    [NotNull] public static string RES_TOK_10897 => RC.GetStr("RES_TOK_10897");
    [NotNull] public static string RES_TOK_10898 => RC.GetStr("RES_TOK_10898");
    [NotNull] public static string RES_TOK_10899 => RC.GetStr("RES_TOK_10899");
    /// <summary>
    /// This name is numerically far below its five-digit neighbours and appears here only through
    /// text order: against RES_TOK_10899 the names share "RES_TOK_10", then '9' beats '8'. It then
    /// precedes RES_TOK_1090 as that name's shorter prefix.
    /// </summary>
    [NotNull] public static string RES_TOK_109 => RC.GetStr("RES_TOK_109");
    [NotNull] public static string RES_TOK_1090 => RC.GetStr("RES_TOK_1090");
    [NotNull] public static string RES_TOK_10900 => RC.GetStr("RES_TOK_10900");
    /// <summary>
    /// This is the last entry in the listed order. A key such as RES_TOK_10902 would follow it, and
    /// so would RES_TOK_1091: both share "RES_TOK_10" with this name, and text order then places
    /// them after it. Either one needs only another line of the same shape, with the literal
    /// matching the name.
    /// </summary>
    [NotNull] public static string RES_TOK_10901 => RC.GetStr("RES_TOK_10901");
  }
}
