/*
 * Exposes read-only static string properties on RS. Each one passes the text of its own name as a
 * key to RC.GetStr and returns whatever that call gives back. Nothing is stored in these
 * properties, so every read runs the call again and returns its result at that moment. The
 * properties are marked NotNull and are listed in text order of their names rather than numeric
 * order, so short names such as RES_TOK_21 and RES_TOK_207 fall between five-digit ones.
 */
using System . Resources ;
using Core . Sys ;
namespace Core . Rpt . Res {
public static partial class RS {
   /// <summary>
   /// Each property follows one rule: the string literal passed to RC.GetStr is spelled exactly
   /// like the property name, so RES_TOK_20611 asks for "RES_TOK_20611". If a name is edited
   /// without its literal, or the literal without the name, the code still compiles but the
   /// property returns the text for a different key. The getter is expression-bodied and has no
   /// setter, so callers can read it but never assign it. The getters contain no null check of
   /// their own, so the NotNull marking holds only as far as RC.GetStr's result does.
   /// </summary>
   [ NotNull ] public static string RES_TOK_20611 { get => RC . GetStr ( "RES_TOK_20611" ) ; }
   /// <summary>
   /// Reading the same property twice makes two separate RC.GetStr calls, because nothing is cached
   /// here. A caller that wants a single lookup has to keep the returned string itself.
   /// </summary>
   [ NotNull ] public static string RES_TOK_20612 { get => RC . GetStr ( "RES_TOK_20612" ) ; }
   [ NotNull ] public static string RES_TOK_20613 { get => RC . GetStr ( "RES_TOK_20613" ) ; }
   [ NotNull ] public static string RES_TOK_20614 { get => RC . GetStr ( "RES_TOK_20614" ) ; }
   [ NotNull ] public static string RES_TOK_20615 { get => RC . GetStr ( "RES_TOK_20615" ) ; }
   [ NotNull ] public static string RES_TOK_20616 { get => RC . GetStr ( "RES_TOK_20616" ) ; }
   [ NotNull ] public static string RES_TOK_20617 { get => RC . GetStr ( "RES_TOK_20617" ) ; }
   [ NotNull ] public static string RES_TOK_20618 { get => RC . GetStr ( "RES_TOK_20618" ) ; }
   [ NotNull ] public static string RES_TOK_20619 { get => RC . GetStr ( "RES_TOK_20619" ) ; }
   /// <summary>
   /// RES_TOK_2062 sits between RES_TOK_20619 and RES_TOK_20620 because names are compared
   /// character by character. Against "20619", the first three characters match and the fourth is
   /// "2" against "1", so 20619 comes first. "2062" is a prefix of "20620", so it comes before
   /// 20620. A new name has to be placed by this comparison, not by its numeric value.
   /// </summary>
   [ NotNull ] public static string RES_TOK_2062 { get => RC . GetStr ( "RES_TOK_2062" ) ; }
   [ NotNull ] public static string RES_TOK_20620 { get => RC . GetStr ( "RES_TOK_20620" ) ; }
   [ NotNull ] public static string RES_TOK_20621 { get => RC . GetStr ( "RES_TOK_20621" ) ; }
   [ NotNull ] public static string RES_TOK_20622 { get => RC . GetStr ( "RES_TOK_20622" ) ; }
   [ NotNull ] public static string RES_TOK_20623 { get => RC . GetStr ( "RES_TOK_20623" ) ; }
   [ NotNull ] public static string RES_TOK_20624 { get => RC . GetStr ( "RES_TOK_20624" ) ; }
   [ NotNull ] public static string RES_TOK_20625 { get => RC . GetStr ( "RES_TOK_20625" ) ; }
   [ NotNull ] public static string RES_TOK_20626 { get => RC . GetStr ( "RES_TOK_20626" ) ; }
   [ NotNull ] public static string RES_TOK_20627 { get => RC . GetStr ( "RES_TOK_20627" ) ; }
   [ NotNull ] public static string RES_TOK_20628 { get => RC . GetStr ( "RES_TOK_20628" ) ; }
   [ NotNull ] public static string RES_TOK_20629 { get => RC . GetStr ( "RES_TOK_20629" ) ; }
   /// <summary>
   /// The same rule places RES_TOK_2063 after RES_TOK_20629 and before RES_TOK_20630. Every
   /// four-digit 206x name opens the run of five-digit names that begin with it.
   /// </summary>
   [ NotNull ] public static string RES_TOK_2063 { get => RC . GetStr ( "RES_TOK_2063" ) ; }
   [ NotNull ] public static string RES_TOK_20630 { get => RC . GetStr ( "RES_TOK_20630" ) ; }
   [ NotNull ] public static string RES_TOK_20631 { get => RC . GetStr ( "RES_TOK_20631" ) ; }
   [ NotNull ] public static string RES_TOK_20632 { get => RC . GetStr ( "RES_TOK_20632" ) ; }
   [ NotNull ] public static string RES_TOK_20633 { get => RC . GetStr ( "RES_TOK_20633" ) ; }
   [ NotNull ] public static string RES_TOK_20634 { get => RC . GetStr ( "RES_TOK_20634" ) ; }
   [ NotNull ] public static string RES_TOK_20635 { get => RC . GetStr ( "RES_TOK_20635" ) ; }
   [ NotNull ] public static string RES_TOK_20636 { get => RC . GetStr ( "RES_TOK_20636" ) ; }
   [ NotNull ] public static string RES_TOK_20637 { get => RC . GetStr ( "RES_TOK_20637" ) ; }
   [ NotNull ] public static string RES_TOK_20638 { get => RC . GetStr ( "RES_TOK_20638" ) ; }
   [ NotNull ] public static string RES_TOK_20639 { get => RC . GetStr ( "RES_TOK_20639" ) ; }
   /// <summary>
   /// As with 2062 and 2063, RES_TOK_2064 follows RES_TOK_20639 and leads the 2064x block. The
   /// pattern repeats for 2065 through 2069 below.
   /// </summary>
   [ NotNull ] public static string RES_TOK_2064 { get => RC . GetStr ( "RES_TOK_2064" ) ; }
   [ NotNull ] public static string RES_TOK_20640 { get => RC . GetStr ( "RES_TOK_20640" ) ; }
   [ NotNull ] public static string RES_TOK_20641 { get => RC . GetStr ( "RES_TOK_20641" ) ; }
   [ NotNull ] public static string RES_TOK_20642 { get => RC . GetStr ( "RES_TOK_20642" ) ; }
   [ NotNull ] public static string RES_TOK_20643 { get => RC . GetStr ( "RES_TOK_20643" ) ; }
   [ NotNull ] public static string RES_TOK_20644 { get => RC . GetStr ( "RES_TOK_20644" ) ; }
   [ NotNull ] public static string RES_TOK_20645 { get => RC . GetStr ( "RES_TOK_20645" ) ; }
   [ NotNull ] public static string RES_TOK_20646 { get => RC . GetStr ( "RES_TOK_20646" ) ; }
   [ NotNull ] public static string RES_TOK_20647 { get => RC . GetStr ( "RES_TOK_20647" ) ; }
   [ NotNull ] public static string RES_TOK_20648 { get => RC . GetStr ( "RES_TOK_20648" ) ; }
   [ NotNull ] public static string RES_TOK_20649 { get => RC . GetStr ( "RES_TOK_20649" ) ; }
   [ NotNull ] public static string RES_TOK_2065 { get => RC . GetStr ( "RES_TOK_2065" ) ; }
   [ NotNull ] public static string RES_TOK_20650 { get => RC . GetStr ( "RES_TOK_20650" ) ; }
   [ NotNull ] public static string RES_TOK_20651 { get => RC . GetStr ( "RES_TOK_20651" ) ; }
   [ NotNull ] public static string RES_TOK_20652 { get => RC . GetStr ( "RES_TOK_20652" ) ; }
   [ NotNull ] public static string RES_TOK_20653 { get => RC . GetStr ( "RES_TOK_20653" ) ; }
   [ NotNull ] public static string RES_TOK_20654 { get => RC . GetStr ( "RES_TOK_20654" ) ; }
   [ NotNull ] public static string RES_TOK_20655 { get => RC . GetStr ( "RES_TOK_20655" ) ; }
   [ NotNull ] public static string RES_TOK_20656 { get => RC . GetStr ( "RES_TOK_20656" ) ; }
   [ NotNull ] public static string RES_TOK_20657 { get => RC . GetStr ( "RES_TOK_20657" ) ; }
   [ NotNull ] public static string RES_TOK_20658 { get => RC . GetStr ( "RES_TOK_20658" ) ; }
   [ NotNull ] public static string RES_TOK_20659 { get => RC . GetStr ( "RES_TOK_20659" ) ; }
   [ NotNull ] public static string RES_TOK_2066 { get => RC . GetStr ( "RES_TOK_2066" ) ; }
   [ NotNull ] public static string RES_TOK_20660 { get => RC . GetStr ( "RES_TOK_20660" ) ; }
   [ NotNull ] public static string RES_TOK_20661 { get => RC . GetStr ( "RES_TOK_20661" ) ; }
   [ NotNull ] public static string RES_TOK_20662 { get => RC . GetStr ( "RES_TOK_20662" ) ; }
   [ NotNull ] public static string RES_TOK_20663 { get => RC . GetStr ( "RES_TOK_20663" ) ; }
   [ NotNull ] public static string RES_TOK_20664 { get => RC . GetStr ( "RES_TOK_20664" ) ; }
   [ NotNull ] public static string RES_TOK_20665 { get => RC . GetStr ( "RES_TOK_20665" ) ; }
   [ NotNull ] public static string RES_TOK_20666 { get => RC . GetStr ( "RES_TOK_20666" ) ; }
   [ NotNull ] public static string RES_TOK_20667 { get => RC . GetStr ( "RES_TOK_20667" ) ; }
   [ NotNull ] public static string RES_TOK_20668 { get => RC . GetStr ( "RES_TOK_20668" ) ; }
   [ NotNull ] public static string RES_TOK_20669 { get => RC . GetStr ( "RES_TOK_20669" ) ; }
   [ NotNull ] public static string RES_TOK_2067 { get => RC . GetStr ( "RES_TOK_2067" ) ; }
   [ NotNull ] public static string RES_TOK_20670 { get => RC . GetStr ( "RES_TOK_20670" ) ; }
   [ NotNull ] public static string RES_TOK_20671 { get => RC . GetStr ( "RES_TOK_20671" ) ; }
   [ NotNull ] public static string RES_TOK_20672 { get => RC . GetStr ( "RES_TOK_20672" ) ; }
   [ NotNull ] public static string RES_TOK_20673 { get => RC . GetStr ( "RES_TOK_20673" ) ; }
   [ NotNull ] public static string RES_TOK_20674 { get => RC . GetStr ( "RES_TOK_20674" ) ; }
   [ NotNull ] public static string RES_TOK_20675 { get => RC . GetStr ( "RES_TOK_20675" ) ; }
   [ NotNull ] public static string RES_TOK_20676 { get => RC . GetStr ( "RES_TOK_20676" ) ; }
   [ NotNull ] public static string RES_TOK_20677 { get => RC . GetStr ( "RES_TOK_20677" ) ; }
   [ NotNull ] public static string RES_TOK_20678 { get => RC . GetStr ( "RES_TOK_20678" ) ; }
   [ NotNull ] public static string RES_TOK_20679 { get => RC . GetStr ( "RES_TOK_20679" ) ; }
   [ NotNull ] public static string RES_TOK_2068 { get => RC . GetStr ( "RES_TOK_2068" ) ; }
   [ NotNull ] public static string RES_TOK_20680 { get => RC . GetStr ( "RES_TOK_20680" ) ; }
   [ NotNull ] public static string RES_TOK_20681 { get => RC . GetStr ( "RES_TOK_20681" ) ; }
   [ NotNull ] public static string RES_TOK_20682 { get => RC . GetStr ( "RES_TOK_20682" ) ; }
   [ NotNull ] public static string RES_TOK_20683 { get => RC . GetStr ( "RES_TOK_20683" ) ; }
   [ NotNull ] public static string RES_TOK_20684 { get => RC . GetStr ( "RES_TOK_20684" ) ; }
   [ NotNull ] public static string RES_TOK_20685 { get => RC . GetStr ( "RES_TOK_20685" ) ; }
   [ NotNull ] public static string RES_TOK_20686 { get => RC . GetStr ( "RES_TOK_20686" ) ; }
   [ NotNull ] public static string RES_TOK_20687 { get => RC . GetStr ( "RES_TOK_20687" ) ; }
   [ NotNull ] public static string RES_TOK_20688 { get => RC . GetStr ( "RES_TOK_20688" ) ; }
   [ NotNull ] public static string RES_TOK_20689 { get => RC . GetStr ( "RES_TOK_20689" ) ; }
   [ NotNull ] public static string RES_TOK_2069 { get => RC . GetStr ( "RES_TOK_2069" ) ; }
   [ NotNull ] public static string RES_TOK_20690 { get => RC . GetStr ( "RES_TOK_20690" ) ; }
   [ NotNull ] public static string RES_TOK_20691 { get => RC . GetStr ( "RES_TOK_20691" ) ; }
   [ NotNull ] public static string RES_TOK_20692 { get => RC . GetStr ( "RES_TOK_20692" ) ; }
   [ NotNull ] public static string RES_TOK_20693 { get => RC . GetStr ( "RES_TOK_20693" ) ; }
   [ NotNull ] public static string RES_TOK_20694 { get => RC . GetStr ( "RES_TOK_20694" ) ; }
   [ NotNull ] public static string RES_TOK_20695 { get => RC . GetStr ( "RES_TOK_20695" ) ; }
   [ NotNull ] public static string RES_TOK_20696 { get => RC . GetStr ( "RES_TOK_20696" ) ; }
   [ NotNull ] public static string RES_TOK_20697 { get => RC . GetStr ( "RES_TOK_20697" ) ; }
   [ NotNull ] public static string RES_TOK_20698 { get => RC . GetStr ( "RES_TOK_20698" ) ; }
   [ NotNull ] public static string RES_TOK_20699 { get => RC . GetStr ( "RES_TOK_20699" ) ; }
   /// <summary>
   /// RES_TOK_207 follows RES_TOK_20699 because their third characters are "7" and "6", and a
   /// shorter name that is a prefix of a longer one sorts first. For the same reason it precedes
   /// RES_TOK_2070, which in turn precedes RES_TOK_20700.
   /// </summary>
   [ NotNull ] public static string RES_TOK_207 { get => RC . GetStr ( "RES_TOK_207" ) ; }
   [ NotNull ] public static string RES_TOK_2070 { get => RC . GetStr ( "RES_TOK_2070" ) ; }
   [ NotNull ] public static string RES_TOK_20700 { get => RC . GetStr ( "RES_TOK_20700" ) ; }
   [ NotNull ] public static string RES_TOK_20701 { get => RC . GetStr ( "RES_TOK_20701" ) ; }
   [ NotNull ] public static string RES_TOK_20702 { get => RC . GetStr ( "RES_TOK_20702" ) ; }
   [ NotNull ] public static string RES_TOK_20703 { get => RC . GetStr ( "RES_TOK_20703" ) ; }
   [ NotNull ] public static string RES_TOK_20704 { get => RC . GetStr ( "RES_TOK_20704" ) ; }
   [ NotNull ] public static string RES_TOK_20705 { get => RC . GetStr ( "RES_TOK_20705" ) ; }
   [ NotNull ] public static string RES_TOK_20706 { get => RC . GetStr ( "RES_TOK_20706" ) ; }
   [ NotNull ] public static string RES_TOK_20707 { get => RC . GetStr ( "RES_TOK_20707" ) ; }
   [ NotNull ] public static string RES_TOK_20708 { get => RC . GetStr ( "RES_TOK_20708" ) ; }
   [ NotNull ] public static string RES_TOK_20709 { get => RC . GetStr ( "RES_TOK_20709" ) ; }
   /// <summary>
   /// RES_TOK_2071 closes the 2070x run, since "2071" compares after "20709" at the fourth
   /// character and before "20710" as its prefix.
   /// </summary>
   [ NotNull ] public static string RES_TOK_2071 { get => RC . GetStr ( "RES_TOK_2071" ) ; }
   [ NotNull ] public static string RES_TOK_20710 { get => RC . GetStr ( "RES_TOK_20710" ) ; }
   [ NotNull ] public static string RES_TOK_20711 { get => RC . GetStr ( "RES_TOK_20711" ) ; }
   [ NotNull ] public static string RES_TOK_20712 { get => RC . GetStr ( "RES_TOK_20712" ) ; }
   [ NotNull ] public static string RES_TOK_20713 { get => RC . GetStr ( "RES_TOK_20713" ) ; }
   [ NotNull ] public static string RES_TOK_20714 { get => RC . GetStr ( "RES_TOK_20714" ) ; }
   [ NotNull ] public static string RES_TOK_20715 { get => RC . GetStr ( "RES_TOK_20715" ) ; }
   [ NotNull ] public static string RES_TOK_20716 { get => RC . GetStr ( "RES_TOK_20716" ) ; }
   [ NotNull ] public static string RES_TOK_20717 { get => RC . GetStr ( "RES_TOK_20717" ) ; }
   [ NotNull ] public static string RES_TOK_20718 { get => RC . GetStr ( "RES_TOK_20718" ) ; }
   [ NotNull ] public static string RES_TOK_20719 { get => RC . GetStr ( "RES_TOK_20719" ) ; }
   [ NotNull ] public static string RES_TOK_2072 { get => RC . GetStr ( "RES_TOK_2072" ) ; }
   [ NotNull ] public static string RES_TOK_20720 { get => RC . GetStr ( "RES_TOK_20720" ) ; }
   [ NotNull ] public static string RES_TOK_20721 { get => RC . GetStr ( "RES_TOK_20721" ) ; }
   [ NotNull ] public static string RES_TOK_20722 { get => RC . GetStr ( "RES_TOK_20722" ) ; }
   [ NotNull ] public static string RES_TOK_20723 { get => RC . GetStr ( "RES_TOK_20723" ) ; }
   [ NotNull ] public static string RES_TOK_20724 { get => RC . GetStr ( "RES_TOK_20724" ) ; }
   [ NotNull ] public static string RES_TOK_20725 { get => RC . GetStr ( "RES_TOK_20725" ) ; }
   [ NotNull ] public static string RES_TOK_20726 { get => RC . GetStr ( "RES_TOK_20726" ) ; }
   [ NotNull ] public static string RES_TOK_20727 { get => RC . GetStr ( "RES_TOK_20727" ) ; }
   [ NotNull ] public static string RES_TOK_20728 { get => RC . GetStr ( "RES_TOK_20728" ) ; }
   [ NotNull ] public static string RES_TOK_20729 { get => RC . GetStr ( "RES_TOK_20729" ) ; }
   [ NotNull ] public static string RES_TOK_2073 { get => RC . GetStr ( "RES_TOK_2073" ) ; }
   [ NotNull ] public static string RES_TOK_20730 { get => RC . GetStr ( "RES_TOK_20730" ) ; }
   [ NotNull ] public static string RES_TOK_20731 { get => RC . GetStr ( "RES_TOK_20731" ) ; }
   [ NotNull ] public static string RES_TOK_20732 { get => RC . GetStr ( "RES_TOK_20732" ) ; }
   [ NotNull ] public static string RES_TOK_20733 { get => RC . GetStr ( "RES_TOK_20733" ) ; }
   [ NotNull ] public static string RES_TOK_20734 { get => RC . GetStr ( "RES_TOK_20734" ) ; }
   [ NotNull ] public static string RES_TOK_20735 { get => RC . GetStr ( "RES_TOK_20735" ) ; }
   [ NotNull ] public static string RES_TOK_20736 { get => RC . GetStr ( "RES_TOK_20736" ) ; }
   [ NotNull ] public static string RES_TOK_20737 { get => RC . GetStr ( "RES_TOK_20737" ) ; }
   [ NotNull ] public static string RES_TOK_20738 { get => RC . GetStr ( "RES_TOK_20738" ) ; }
   [ NotNull ] public static string RES_TOK_20739 { get => RC . GetStr ( "RES_TOK_20739" ) ; }
   [ NotNull ] public static string RES_TOK_2074 { get => RC . GetStr ( "RES_TOK_2074" ) ; }
   [ NotNull ] public static string RES_TOK_20740 { get => RC . GetStr ( "RES_TOK_20740" ) ; }
   [ NotNull ] public static string RES_TOK_20741 { get => RC . GetStr ( "RES_TOK_20741" ) ; }
   [ NotNull ] public static string RES_TOK_20742 { get => RC . GetStr ( "RES_TOK_20742" ) ; }
   [ NotNull ] public static string RES_TOK_20743 { get => RC . GetStr ( "RES_TOK_20743" ) ; }
   /// <summary>
   /// The five-digit names stop at RES_TOK_20743, so from RES_TOK_2075 on the 207x names appear as
   /// single four-digit entries with no five-digit run after each. A name such as RES_TOK_20744
   /// would sort between 20743 and 2075.
   /// </summary>
   [ NotNull ] public static string RES_TOK_2075 { get => RC . GetStr ( "RES_TOK_2075" ) ; }
   [ NotNull ] public static string RES_TOK_2076 { get => RC . GetStr ( "RES_TOK_2076" ) ; }
   [ NotNull ] public static string RES_TOK_2077 { get => RC . GetStr ( "RES_TOK_2077" ) ; }
   [ NotNull ] public static string RES_TOK_2078 { get => RC . GetStr ( "RES_TOK_2078" ) ; }
   [ NotNull ] public static string RES_TOK_2079 { get => RC . GetStr ( "RES_TOK_2079" ) ; }
   /// <summary>
   /// RES_TOK_208 comes after RES_TOK_2079 because their third characters are "8" and "7". It
   /// precedes RES_TOK_2080 because it is a prefix of that name.
   /// </summary>
   [ NotNull ] public static string RES_TOK_208 { get => RC . GetStr ( "RES_TOK_208" ) ; }
   [ NotNull ] public static string RES_TOK_2080 { get => RC . GetStr ( "RES_TOK_2080" ) ; }
   [ NotNull ] public static string RES_TOK_2081 { get => RC . GetStr ( "RES_TOK_2081" ) ; }
   [ NotNull ] public static string RES_TOK_2082 { get => RC . GetStr ( "RES_TOK_2082" ) ; }
   [ NotNull ] public static string RES_TOK_2083 { get => RC . GetStr ( "RES_TOK_2083" ) ; }
   [ NotNull ] public static string RES_TOK_2084 { get => RC . GetStr ( "RES_TOK_2084" ) ; }
   [ NotNull ] public static string RES_TOK_2085 { get => RC . GetStr ( "RES_TOK_2085" ) ; }
   [ NotNull ] public static string RES_TOK_2086 { get => RC . GetStr ( "RES_TOK_2086" ) ; }
   [ NotNull ] public static string RES_TOK_2087 { get => RC . GetStr ( "RES_TOK_2087" ) ; }
   [ NotNull ] public static string RES_TOK_2088 { get => RC . GetStr ( "RES_TOK_2088" ) ; }
   [ NotNull ] public static string RES_TOK_2089 { get => RC . GetStr ( "RES_TOK_2089" ) ; }
   /// <summary>
   /// RES_TOK_209 follows RES_TOK_2089 and leads 2090 to 2099, by the same third-character
   /// comparison and prefix rule as RES_TOK_208.
   /// </summary>
   [ NotNull ] public static string RES_TOK_209 { get => RC . GetStr ( "RES_TOK_209" ) ; }
   [ NotNull ] public static string RES_TOK_2090 { get => RC . GetStr ( "RES_TOK_2090" ) ; }
   [ NotNull ] public static string RES_TOK_2091 { get => RC . GetStr ( "RES_TOK_2091" ) ; }
   [ NotNull ] public static string RES_TOK_2092 { get => RC . GetStr ( "RES_TOK_2092" ) ; }
   [ NotNull ] public static string RES_TOK_2093 { get => RC . GetStr ( "RES_TOK_2093" ) ; }
   [ NotNull ] public static string RES_TOK_2094 { get => RC . GetStr ( "RES_TOK_2094" ) ; }
   [ NotNull ] public static string RES_TOK_2095 { get => RC . GetStr ( "RES_TOK_2095" ) ; }
   [ NotNull ] public static string RES_TOK_2096 { get => RC . GetStr ( "RES_TOK_2096" ) ; }
   [ NotNull ] public static string RES_TOK_2097 { get => RC . GetStr ( "RES_TOK_2097" ) ; }
   [ NotNull ] public static string RES_TOK_2098 { get => RC . GetStr ( "RES_TOK_2098" ) ; }
   [ NotNull ] public static string RES_TOK_2099 { get => RC . GetStr ( "RES_TOK_2099" ) ; }
   /// <summary>
   /// RES_TOK_21 sorts after RES_TOK_2099 because the second characters are "1" and "0", even
   /// though 21 is numerically the smallest value in this listing. Its value is fetched like any
   /// other entry, with the key "RES_TOK_21".
   /// </summary>
   [ NotNull ] public static string RES_TOK_21 { get => RC . GetStr ( "RES_TOK_21" ) ; }
   /// <summary>
   /// RES_TOK_210 follows RES_TOK_21 as a longer name with that prefix, and comes before
   /// RES_TOK_2100 for the same reason.
   /// </summary>
   [ NotNull ] public static string RES_TOK_210 { get => RC . GetStr ( "RES_TOK_210" ) ; }
   [ NotNull ] public static string RES_TOK_2100 { get => RC . GetStr ( "RES_TOK_2100" ) ; }
   [ NotNull ] public static string RES_TOK_2101 { get => RC . GetStr ( "RES_TOK_2101" ) ; }
   [ NotNull ] public static string RES_TOK_2102 { get => RC . GetStr ( "RES_TOK_2102" ) ; }
   [ NotNull ] public static string RES_TOK_2103 { get => RC . GetStr ( "RES_TOK_2103" ) ; }
   [ NotNull ] public static string RES_TOK_2104 { get => RC . GetStr ( "RES_TOK_2104" ) ; }
   [ NotNull ] public static string RES_TOK_2105 { get => RC . GetStr ( "RES_TOK_2105" ) ; }
   [ NotNull ] public static string RES_TOK_2106 { get => RC . GetStr ( "RES_TOK_2106" ) ; }
   [ NotNull ] public static string RES_TOK_2107 { get => RC . GetStr ( "RES_TOK_2107" ) ; }
   [ NotNull ] public static string RES_TOK_2108 { get => RC . GetStr ( "RES_TOK_2108" ) ; }
   [ NotNull ] public static string RES_TOK_2109 { get => RC . GetStr ( "RES_TOK_2109" ) ; }
   /// <summary>
   /// RES_TOK_211 sits between RES_TOK_2109 and RES_TOK_2110. Its third character "1" beats "0",
   /// and it is a prefix of "2110".
   /// </summary>
   [ NotNull ] public static string RES_TOK_211 { get => RC . GetStr ( "RES_TOK_211" ) ; }
   [ NotNull ] public static string RES_TOK_2110 { get => RC . GetStr ( "RES_TOK_2110" ) ; }
   [ NotNull ] public static string RES_TOK_2111 { get => RC . GetStr ( "RES_TOK_2111" ) ; }
   [ NotNull ] public static string RES_TOK_2112 { get => RC . GetStr ( "RES_TOK_2112" ) ; }
   [ NotNull ] public static string RES_TOK_2113 { get => RC . GetStr ( "RES_TOK_2113" ) ; }
   [ NotNull ] public static string RES_TOK_2114 { get => RC . GetStr ( "RES_TOK_2114" ) ; }
   [ NotNull ] public static string RES_TOK_2115 { get => RC . GetStr ( "RES_TOK_2115" ) ; }
   [ NotNull ] public static string RES_TOK_2116 { get => RC . GetStr ( "RES_TOK_2116" ) ; }
   [ NotNull ] public static string RES_TOK_2117 { get => RC . GetStr ( "RES_TOK_2117" ) ; }
   [ NotNull ] public static string RES_TOK_2118 { get => RC . GetStr ( "RES_TOK_2118" ) ; }
   [ NotNull ] public static string RES_TOK_2119 { get => RC . GetStr ( "RES_TOK_2119" ) ; }
   /// <summary>
   /// RES_TOK_212 follows RES_TOK_2119 and precedes RES_TOK_2120, the same placement that 211 has
   /// relative to its neighbours.
   /// </summary>
   [ NotNull ] public static string RES_TOK_212 { get => RC . GetStr ( "RES_TOK_212" ) ; }
   [ NotNull ] public static string RES_TOK_2120 { get => RC . GetStr ( "RES_TOK_2120" ) ; }
   [ NotNull ] public static string RES_TOK_2121 { get => RC . GetStr ( "RES_TOK_2121" ) ; }
   /// <summary>
   /// Last entry. By text order the names here run from RES_TOK_20611 to RES_TOK_2122, which is why
   /// numerically small names such as 21, 207 and 212 appear inside that span. It returns the
   /// result of RC.GetStr for "RES_TOK_2122" on every read, like each property above it.
   /// </summary>
   [ NotNull ] public static string RES_TOK_2122 { get => RC . GetStr ( "RES_TOK_2122" ) ; }
   
   
} // public class RS
} // Core.Rpt.Res
