/*
 * Exposes string values as static, read-only properties of the partial class RS, one property per
 * key. Each getter here passes a string literal identical to its own property name to RC.GetStr
 * and returns that call's result, with no field, cache or check in between. No property reads
 * another or shares state with it, so callers may read them in any order. The members are listed
 * in ordinal string order of their names rather than numeric order, which is why RES_TOK_108 and
 * RES_TOK_11 appear in a block that starts at RES_TOK_10758 and ends at RES_TOK_1101.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    using System;


    public static partial class RS
    {


        /// <summary>
        /// The property is static and get-only, so callers read it as RS.RES_TOK_10758 without an
        /// instance and cannot assign to it. Because RS is partial, this name must not be declared
        /// again in any other part of the class, or the compiler rejects the duplicate.
        /// </summary>
        public static String RES_TOK_10758
        {
            // The accessor has no backing field, so nothing is kept between reads. Each access
            // runs the lookup below again and returns whatever it yields at that moment.
            get
            {
                // The key is a string literal that matches the property name, but the compiler
                // does not link the two. Renaming the property leaves the key unchanged, and a
                // typo inside the quotes still compiles while asking for a different key.
                return RC.GetStr("RES_TOK_10758");
            }
        }


        /// <summary>
        /// This is the last five-digit name in the 1075x run. The next member is RES_TOK_1076, not
        /// RES_TOK_10760, because the names are sorted as text.
        /// </summary>
        public static String RES_TOK_10759
        {
            get
            {
                return RC.GetStr("RES_TOK_10759");
            }
        }


        /// <summary>
        /// The names are ordered character by character. Comparing RES_TOK_10759 with RES_TOK_1076,
        /// the digits 1, 0 and 7 match, then 5 is less than 6, so 10759 comes first. RES_TOK_1076
        /// is a prefix of RES_TOK_10760, and the shorter string sorts first, so it precedes that
        /// name.
        /// </summary>
        public static String RES_TOK_1076
        {
            get
            {
                return RC.GetStr("RES_TOK_1076");
            }
        }


        /// <summary>
        /// This opens the ten five-digit names 10760 to 10769, which lie between RES_TOK_1076 and
        /// RES_TOK_1077. Numerically adjacent four-digit keys therefore end up eleven members
        /// apart, which matters when searching the file by number.
        /// </summary>
        public static String RES_TOK_10760
        {
            get
            {
                return RC.GetStr("RES_TOK_10760");
            }
        }


        public static String RES_TOK_10761
        {
            get
            {
                return RC.GetStr("RES_TOK_10761");
            }
        }


        public static String RES_TOK_10762
        {
            get
            {
                return RC.GetStr("RES_TOK_10762");
            }
        }


        public static String RES_TOK_10763
        {
            get
            {
                return RC.GetStr("RES_TOK_10763");
            }
        }


        public static String RES_TOK_10764
        {
            get
            {
                return RC.GetStr("RES_TOK_10764");
            }
        }


        public static String RES_TOK_10765
        {
            get
            {
                return RC.GetStr("RES_TOK_10765");
            }
        }


        public static String RES_TOK_10766
        {
            get
            {
                return RC.GetStr("RES_TOK_10766");
            }
        }


        public static String RES_TOK_10767
        {
            get
            {
                return RC.GetStr("RES_TOK_10767");
            }
        }


        public static String RES_TOK_10768
        {
            get
            {
                return RC.GetStr("RES_TOK_10768");
            }
        }


        public static String RES_TOK_10769
        {
            get
            {
                return RC.GetStr("RES_TOK_10769");
            }
        }


        /// <summary>
        /// Being a property rather than a const field, the value is produced at run time. It cannot
        /// be used where C# requires a compile-time constant, such as a switch case label, an
        /// attribute argument or a default parameter value.
        /// </summary>
        public static String RES_TOK_1077
        {
            get
            {
                return RC.GetStr("RES_TOK_1077");
            }
        }


        public static String RES_TOK_10770
        {
            get
            {
                // Nothing here catches exceptions, so anything thrown inside RC.GetStr passes
                // straight to the code that read the property.
                return RC.GetStr("RES_TOK_10770");
            }
        }


        public static String RES_TOK_10771
        {
            get
            {
                return RC.GetStr("RES_TOK_10771");
            }
        }


        public static String RES_TOK_10772
        {
            get
            {
                return RC.GetStr("RES_TOK_10772");
            }
        }


        public static String RES_TOK_10773
        {
            get
            {
                return RC.GetStr("RES_TOK_10773");
            }
        }


        public static String RES_TOK_10774
        {
            get
            {
                return RC.GetStr("RES_TOK_10774");
            }
        }


        public static String RES_TOK_10775
        {
            get
            {
                return RC.GetStr("RES_TOK_10775");
            }
        }


        public static String RES_TOK_10776
        {
            get
            {
                return RC.GetStr("RES_TOK_10776");
            }
        }


        public static String RES_TOK_10777
        {
            get
            {
                return RC.GetStr("RES_TOK_10777");
            }
        }


        public static String RES_TOK_10778
        {
            get
            {
                return RC.GetStr("RES_TOK_10778");
            }
        }


        public static String RES_TOK_10779
        {
            get
            {
                return RC.GetStr("RES_TOK_10779");
            }
        }


        /// <summary>
        /// Reading a property is an ordinary method call under the hood. Tools that evaluate
        /// properties, such as a debugger's watch window, also trigger this lookup.
        /// </summary>
        public static String RES_TOK_1078
        {
            get
            {
                return RC.GetStr("RES_TOK_1078");
            }
        }


        public static String RES_TOK_10780
        {
            get
            {
                // String here is System.String, made available by the using directive inside the
                // namespace. It is the same type as the lowercase string keyword, so callers may
                // assign the result to either.
                return RC.GetStr("RES_TOK_10780");
            }
        }


        public static String RES_TOK_10781
        {
            get
            {
                return RC.GetStr("RES_TOK_10781");
            }
        }


        public static String RES_TOK_10782
        {
            get
            {
                return RC.GetStr("RES_TOK_10782");
            }
        }


        public static String RES_TOK_10783
        {
            get
            {
                return RC.GetStr("RES_TOK_10783");
            }
        }


        public static String RES_TOK_10784
        {
            get
            {
                return RC.GetStr("RES_TOK_10784");
            }
        }


        public static String RES_TOK_10785
        {
            get
            {
                return RC.GetStr("RES_TOK_10785");
            }
        }


        public static String RES_TOK_10786
        {
            get
            {
                return RC.GetStr("RES_TOK_10786");
            }
        }


        public static String RES_TOK_10787
        {
            get
            {
                return RC.GetStr("RES_TOK_10787");
            }
        }


        public static String RES_TOK_10788
        {
            get
            {
                return RC.GetStr("RES_TOK_10788");
            }
        }


        public static String RES_TOK_10789
        {
            get
            {
                return RC.GetStr("RES_TOK_10789");
            }
        }


        /// <summary>
        /// The digits are part of the identifier and the key text only. Nothing parses them as a
        /// number, so there is no numeric range or overflow to consider, and the ordering of
        /// members is purely textual.
        /// </summary>
        public static String RES_TOK_1079
        {
            get
            {
                return RC.GetStr("RES_TOK_1079");
            }
        }


        public static String RES_TOK_10790
        {
            get
            {
                return RC.GetStr("RES_TOK_10790");
            }
        }


        public static String RES_TOK_10791
        {
            get
            {
                return RC.GetStr("RES_TOK_10791");
            }
        }


        public static String RES_TOK_10792
        {
            get
            {
                return RC.GetStr("RES_TOK_10792");
            }
        }


        public static String RES_TOK_10793
        {
            get
            {
                return RC.GetStr("RES_TOK_10793");
            }
        }


        public static String RES_TOK_10794
        {
            get
            {
                return RC.GetStr("RES_TOK_10794");
            }
        }


        public static String RES_TOK_10795
        {
            get
            {
                return RC.GetStr("RES_TOK_10795");
            }
        }


        public static String RES_TOK_10796
        {
            get
            {
                return RC.GetStr("RES_TOK_10796");
            }
        }


        public static String RES_TOK_10797
        {
            get
            {
                return RC.GetStr("RES_TOK_10797");
            }
        }


        public static String RES_TOK_10798
        {
            get
            {
                return RC.GetStr("RES_TOK_10798");
            }
        }


        public static String RES_TOK_10799
        {
            get
            {
                return RC.GetStr("RES_TOK_10799");
            }
        }


        /// <summary>
        /// This three-digit name is placed among five-digit ones by ordinal ordering. RES_TOK_10799
        /// and RES_TOK_108 agree on 1 and 0, then 7 is less than 8, so 10799 comes first.
        /// RES_TOK_108 is a prefix of RES_TOK_1080 and therefore precedes it.
        /// </summary>
        public static String RES_TOK_108
        {
            get
            {
                // Identical string literals are interned by the runtime. Each read passes the same
                // key instance to RC.GetStr rather than building a new string.
                return RC.GetStr("RES_TOK_108");
            }
        }


        public static String RES_TOK_1080
        {
            get
            {
                return RC.GetStr("RES_TOK_1080");
            }
        }


        /// <summary>
        /// This begins the 1080x block. From here the pattern of a four-digit name followed by its
        /// ten five-digit extensions repeats for 1081 through 1089, ending at RES_TOK_10899.
        /// </summary>
        public static String RES_TOK_10800
        {
            get
            {
                return RC.GetStr("RES_TOK_10800");
            }
        }


        public static String RES_TOK_10801
        {
            get
            {
                return RC.GetStr("RES_TOK_10801");
            }
        }


        public static String RES_TOK_10802
        {
            get
            {
                return RC.GetStr("RES_TOK_10802");
            }
        }


        public static String RES_TOK_10803
        {
            get
            {
                return RC.GetStr("RES_TOK_10803");
            }
        }


        public static String RES_TOK_10804
        {
            get
            {
                return RC.GetStr("RES_TOK_10804");
            }
        }


        public static String RES_TOK_10805
        {
            get
            {
                return RC.GetStr("RES_TOK_10805");
            }
        }


        public static String RES_TOK_10806
        {
            get
            {
                return RC.GetStr("RES_TOK_10806");
            }
        }


        public static String RES_TOK_10807
        {
            get
            {
                return RC.GetStr("RES_TOK_10807");
            }
        }


        public static String RES_TOK_10808
        {
            get
            {
                return RC.GetStr("RES_TOK_10808");
            }
        }


        public static String RES_TOK_10809
        {
            get
            {
                return RC.GetStr("RES_TOK_10809");
            }
        }


        public static String RES_TOK_1081
        {
            get
            {
                // The result goes back exactly as RC.GetStr produces it. The getter adds no null
                // check, trimming or fallback, so any handling of unusual results rests with the
                // caller.
                return RC.GetStr("RES_TOK_1081");
            }
        }


        public static String RES_TOK_10810
        {
            get
            {
                return RC.GetStr("RES_TOK_10810");
            }
        }


        public static String RES_TOK_10811
        {
            get
            {
                return RC.GetStr("RES_TOK_10811");
            }
        }


        public static String RES_TOK_10812
        {
            get
            {
                return RC.GetStr("RES_TOK_10812");
            }
        }


        public static String RES_TOK_10813
        {
            get
            {
                return RC.GetStr("RES_TOK_10813");
            }
        }


        public static String RES_TOK_10814
        {
            get
            {
                return RC.GetStr("RES_TOK_10814");
            }
        }


        public static String RES_TOK_10815
        {
            get
            {
                return RC.GetStr("RES_TOK_10815");
            }
        }


        public static String RES_TOK_10816
        {
            get
            {
                return RC.GetStr("RES_TOK_10816");
            }
        }


        public static String RES_TOK_10817
        {
            get
            {
                return RC.GetStr("RES_TOK_10817");
            }
        }


        public static String RES_TOK_10818
        {
            get
            {
                return RC.GetStr("RES_TOK_10818");
            }
        }


        public static String RES_TOK_10819
        {
            get
            {
                return RC.GetStr("RES_TOK_10819");
            }
        }


        /// <summary>
        /// The property is public, so code outside this assembly can bind to it. Removing or
        /// renaming it breaks every compiled reference to RS.RES_TOK_1082, even though the key
        /// string stays valid.
        /// </summary>
        public static String RES_TOK_1082
        {
            get
            {
                return RC.GetStr("RES_TOK_1082");
            }
        }


        public static String RES_TOK_10820
        {
            get
            {
                return RC.GetStr("RES_TOK_10820");
            }
        }


        public static String RES_TOK_10821
        {
            get
            {
                return RC.GetStr("RES_TOK_10821");
            }
        }


        public static String RES_TOK_10822
        {
            get
            {
                return RC.GetStr("RES_TOK_10822");
            }
        }


        public static String RES_TOK_10823
        {
            get
            {
                return RC.GetStr("RES_TOK_10823");
            }
        }


        public static String RES_TOK_10824
        {
            get
            {
                return RC.GetStr("RES_TOK_10824");
            }
        }


        public static String RES_TOK_10825
        {
            get
            {
                return RC.GetStr("RES_TOK_10825");
            }
        }


        public static String RES_TOK_10826
        {
            get
            {
                return RC.GetStr("RES_TOK_10826");
            }
        }


        public static String RES_TOK_10827
        {
            get
            {
                return RC.GetStr("RES_TOK_10827");
            }
        }


        public static String RES_TOK_10828
        {
            get
            {
                return RC.GetStr("RES_TOK_10828");
            }
        }


        public static String RES_TOK_10829
        {
            get
            {
                return RC.GetStr("RES_TOK_10829");
            }
        }


        /// <summary>
        /// A name added in this style needs two matching pieces: the property identifier and the
        /// quoted key. Its place in the ordinal order is found the same way as here, for example
        /// RES_TOK_10835 sits between RES_TOK_10834 and RES_TOK_10836.
        /// </summary>
        public static String RES_TOK_1083
        {
            get
            {
                return RC.GetStr("RES_TOK_1083");
            }
        }


        public static String RES_TOK_10830
        {
            get
            {
                return RC.GetStr("RES_TOK_10830");
            }
        }


        public static String RES_TOK_10831
        {
            get
            {
                return RC.GetStr("RES_TOK_10831");
            }
        }


        public static String RES_TOK_10832
        {
            get
            {
                return RC.GetStr("RES_TOK_10832");
            }
        }


        public static String RES_TOK_10833
        {
            get
            {
                return RC.GetStr("RES_TOK_10833");
            }
        }


        public static String RES_TOK_10834
        {
            get
            {
                return RC.GetStr("RES_TOK_10834");
            }
        }


        public static String RES_TOK_10835
        {
            get
            {
                return RC.GetStr("RES_TOK_10835");
            }
        }


        public static String RES_TOK_10836
        {
            get
            {
                return RC.GetStr("RES_TOK_10836");
            }
        }


        public static String RES_TOK_10837
        {
            get
            {
                return RC.GetStr("RES_TOK_10837");
            }
        }


        public static String RES_TOK_10838
        {
            get
            {
                return RC.GetStr("RES_TOK_10838");
            }
        }


        public static String RES_TOK_10839
        {
            get
            {
                return RC.GetStr("RES_TOK_10839");
            }
        }


        public static String RES_TOK_1084
        {
            get
            {
                // RS is declared static, so the compiler requires every member in every part to be
                // static and forbids creating or deriving from the class. That keeps these getters
                // callable only through the class name.
                return RC.GetStr("RES_TOK_1084");
            }
        }


        public static String RES_TOK_10840
        {
            get
            {
                return RC.GetStr("RES_TOK_10840");
            }
        }


        public static String RES_TOK_10841
        {
            get
            {
                return RC.GetStr("RES_TOK_10841");
            }
        }


        public static String RES_TOK_10842
        {
            get
            {
                return RC.GetStr("RES_TOK_10842");
            }
        }


        public static String RES_TOK_10843
        {
            get
            {
                return RC.GetStr("RES_TOK_10843");
            }
        }


        public static String RES_TOK_10844
        {
            get
            {
                return RC.GetStr("RES_TOK_10844");
            }
        }


        public static String RES_TOK_10845
        {
            get
            {
                return RC.GetStr("RES_TOK_10845");
            }
        }


        public static String RES_TOK_10846
        {
            get
            {
                return RC.GetStr("RES_TOK_10846");
            }
        }


        public static String RES_TOK_10847
        {
            get
            {
                return RC.GetStr("RES_TOK_10847");
            }
        }


        public static String RES_TOK_10848
        {
            get
            {
                return RC.GetStr("RES_TOK_10848");
            }
        }


        public static String RES_TOK_10849
        {
            get
            {
                return RC.GetStr("RES_TOK_10849");
            }
        }


        /// <summary>
        /// All parts of a partial class must use the same name and namespace to merge into one
        /// type. A part placed under a namespace other than Jalterel.Core.ResourceStrings.Report
        /// would declare a separate RS, and its members would not combine with these.
        /// </summary>
        public static String RES_TOK_1085
        {
            get
            {
                return RC.GetStr("RES_TOK_1085");
            }
        }


        public static String RES_TOK_10850
        {
            get
            {
                return RC.GetStr("RES_TOK_10850");
            }
        }


        public static String RES_TOK_10851
        {
            get
            {
                return RC.GetStr("RES_TOK_10851");
            }
        }


        public static String RES_TOK_10852
        {
            get
            {
                return RC.GetStr("RES_TOK_10852");
            }
        }


        public static String RES_TOK_10853
        {
            get
            {
                return RC.GetStr("RES_TOK_10853");
            }
        }


        public static String RES_TOK_10854
        {
            get
            {
                return RC.GetStr("RES_TOK_10854");
            }
        }


        public static String RES_TOK_10855
        {
            get
            {
                return RC.GetStr("RES_TOK_10855");
            }
        }


        public static String RES_TOK_10856
        {
            get
            {
                return RC.GetStr("RES_TOK_10856");
            }
        }


        public static String RES_TOK_10857
        {
            get
            {
                return RC.GetStr("RES_TOK_10857");
            }
        }


        public static String RES_TOK_10858
        {
            get
            {
                return RC.GetStr("RES_TOK_10858");
            }
        }


        public static String RES_TOK_10859
        {
            get
            {
                return RC.GetStr("RES_TOK_10859");
            }
        }


        public static String RES_TOK_1086
        {
            get
            {
                // Two reads of this property are two separate calls to RC.GetStr, because nothing
                // is stored here. A caller that needs one consistent value across several uses
                // keeps the result in a local variable.
                return RC.GetStr("RES_TOK_1086");
            }
        }


        public static String RES_TOK_10860
        {
            get
            {
                return RC.GetStr("RES_TOK_10860");
            }
        }


        public static String RES_TOK_10861
        {
            get
            {
                return RC.GetStr("RES_TOK_10861");
            }
        }


        public static String RES_TOK_10862
        {
            get
            {
                return RC.GetStr("RES_TOK_10862");
            }
        }


        public static String RES_TOK_10863
        {
            get
            {
                return RC.GetStr("RES_TOK_10863");
            }
        }


        public static String RES_TOK_10864
        {
            get
            {
                return RC.GetStr("RES_TOK_10864");
            }
        }


        public static String RES_TOK_10865
        {
            get
            {
                return RC.GetStr("RES_TOK_10865");
            }
        }


        public static String RES_TOK_10866
        {
            get
            {
                return RC.GetStr("RES_TOK_10866");
            }
        }


        public static String RES_TOK_10867
        {
            get
            {
                return RC.GetStr("RES_TOK_10867");
            }
        }


        public static String RES_TOK_10868
        {
            get
            {
                return RC.GetStr("RES_TOK_10868");
            }
        }


        public static String RES_TOK_10869
        {
            get
            {
                return RC.GetStr("RES_TOK_10869");
            }
        }


        /// <summary>
        /// Every key shown uses the fixed prefix RES_TOK_ followed by decimal digits without
        /// leading zeros, so the suffix alone tells the keys apart. In this file that suffix is
        /// also what sets each member's position.
        /// </summary>
        public static String RES_TOK_1087
        {
            get
            {
                return RC.GetStr("RES_TOK_1087");
            }
        }


        public static String RES_TOK_10870
        {
            get
            {
                return RC.GetStr("RES_TOK_10870");
            }
        }


        public static String RES_TOK_10871
        {
            get
            {
                return RC.GetStr("RES_TOK_10871");
            }
        }


        public static String RES_TOK_10872
        {
            get
            {
                return RC.GetStr("RES_TOK_10872");
            }
        }


        public static String RES_TOK_10873
        {
            get
            {
                return RC.GetStr("RES_TOK_10873");
            }
        }


        public static String RES_TOK_10874
        {
            get
            {
                return RC.GetStr("RES_TOK_10874");
            }
        }


        public static String RES_TOK_10875
        {
            get
            {
                return RC.GetStr("RES_TOK_10875");
            }
        }


        public static String RES_TOK_10876
        {
            get
            {
                return RC.GetStr("RES_TOK_10876");
            }
        }


        public static String RES_TOK_10877
        {
            get
            {
                return RC.GetStr("RES_TOK_10877");
            }
        }


        public static String RES_TOK_10878
        {
            get
            {
                return RC.GetStr("RES_TOK_10878");
            }
        }


        public static String RES_TOK_10879
        {
            get
            {
                return RC.GetStr("RES_TOK_10879");
            }
        }


        /// <summary>
        /// The accessor is a block body with a single return statement. It has no branches, so the
        /// same key is used on every call regardless of when or how often the property is read.
        /// </summary>
        public static String RES_TOK_1088
        {
            get
            {
                return RC.GetStr("RES_TOK_1088");
            }
        }


        public static String RES_TOK_10880
        {
            get
            {
                return RC.GetStr("RES_TOK_10880");
            }
        }


        public static String RES_TOK_10881
        {
            get
            {
                return RC.GetStr("RES_TOK_10881");
            }
        }


        public static String RES_TOK_10882
        {
            get
            {
                return RC.GetStr("RES_TOK_10882");
            }
        }


        public static String RES_TOK_10883
        {
            get
            {
                return RC.GetStr("RES_TOK_10883");
            }
        }


        public static String RES_TOK_10884
        {
            get
            {
                return RC.GetStr("RES_TOK_10884");
            }
        }


        public static String RES_TOK_10885
        {
            get
            {
                return RC.GetStr("RES_TOK_10885");
            }
        }


        public static String RES_TOK_10886
        {
            get
            {
                return RC.GetStr("RES_TOK_10886");
            }
        }


        public static String RES_TOK_10887
        {
            get
            {
                return RC.GetStr("RES_TOK_10887");
            }
        }


        public static String RES_TOK_10888
        {
            get
            {
                return RC.GetStr("RES_TOK_10888");
            }
        }


        public static String RES_TOK_10889
        {
            get
            {
                return RC.GetStr("RES_TOK_10889");
            }
        }


        public static String RES_TOK_1089
        {
            get
            {
                return RC.GetStr("RES_TOK_1089");
            }
        }


        public static String RES_TOK_10890
        {
            get
            {
                return RC.GetStr("RES_TOK_10890");
            }
        }


        public static String RES_TOK_10891
        {
            get
            {
                return RC.GetStr("RES_TOK_10891");
            }
        }


        public static String RES_TOK_10892
        {
            get
            {
                return RC.GetStr("RES_TOK_10892");
            }
        }


        public static String RES_TOK_10893
        {
            get
            {
                return RC.GetStr("RES_TOK_10893");
            }
        }


        public static String RES_TOK_10894
        {
            get
            {
                return RC.GetStr("RES_TOK_10894");
            }
        }


        public static String RES_TOK_10895
        {
            get
            {
                return RC.GetStr("RES_TOK_10895");
            }
        }


        public static String RES_TOK_10896
        {
            get
            {
                return RC.GetStr("RES_TOK_10896");
            }
        }


        public static String RES_TOK_10897
        {
            get
            {
                return RC.GetStr("RES_TOK_10897");
            }
        }


        public static String RES_TOK_10898
        {
            get
            {
                return RC.GetStr("RES_TOK_10898");
            }
        }


        public static String RES_TOK_10899
        {
            get
            {
                return RC.GetStr("RES_TOK_10899");
            }
        }


        /// <summary>
        /// This is another short name placed by character comparison. RES_TOK_10899 and RES_TOK_109
        /// differ at the third digit, 8 against 9, so the five-digit one sorts first. RES_TOK_109,
        /// as a prefix, comes before RES_TOK_1090.
        /// </summary>
        public static String RES_TOK_109
        {
            get
            {
                return RC.GetStr("RES_TOK_109");
            }
        }


        public static String RES_TOK_1090
        {
            get
            {
                return RC.GetStr("RES_TOK_1090");
            }
        }


        /// <summary>
        /// This opens the 1090x block, the last group of names that begin with 109. The
        /// four-digit-then-ten-extensions pattern continues through RES_TOK_1099 and RES_TOK_10999.
        /// </summary>
        public static String RES_TOK_10900
        {
            get
            {
                return RC.GetStr("RES_TOK_10900");
            }
        }


        public static String RES_TOK_10901
        {
            get
            {
                return RC.GetStr("RES_TOK_10901");
            }
        }


        public static String RES_TOK_10902
        {
            get
            {
                return RC.GetStr("RES_TOK_10902");
            }
        }


        public static String RES_TOK_10903
        {
            get
            {
                return RC.GetStr("RES_TOK_10903");
            }
        }


        public static String RES_TOK_10904
        {
            get
            {
                return RC.GetStr("RES_TOK_10904");
            }
        }


        public static String RES_TOK_10905
        {
            get
            {
                return RC.GetStr("RES_TOK_10905");
            }
        }


        public static String RES_TOK_10906
        {
            get
            {
                return RC.GetStr("RES_TOK_10906");
            }
        }


        public static String RES_TOK_10907
        {
            get
            {
                return RC.GetStr("RES_TOK_10907");
            }
        }


        public static String RES_TOK_10908
        {
            get
            {
                return RC.GetStr("RES_TOK_10908");
            }
        }


        public static String RES_TOK_10909
        {
            get
            {
                return RC.GetStr("RES_TOK_10909");
            }
        }


        public static String RES_TOK_1091
        {
            get
            {
                return RC.GetStr("RES_TOK_1091");
            }
        }


        public static String RES_TOK_10910
        {
            get
            {
                return RC.GetStr("RES_TOK_10910");
            }
        }


        public static String RES_TOK_10911
        {
            get
            {
                return RC.GetStr("RES_TOK_10911");
            }
        }


        public static String RES_TOK_10912
        {
            get
            {
                return RC.GetStr("RES_TOK_10912");
            }
        }


        public static String RES_TOK_10913
        {
            get
            {
                return RC.GetStr("RES_TOK_10913");
            }
        }


        public static String RES_TOK_10914
        {
            get
            {
                return RC.GetStr("RES_TOK_10914");
            }
        }


        public static String RES_TOK_10915
        {
            get
            {
                return RC.GetStr("RES_TOK_10915");
            }
        }


        public static String RES_TOK_10916
        {
            get
            {
                return RC.GetStr("RES_TOK_10916");
            }
        }


        public static String RES_TOK_10917
        {
            get
            {
                return RC.GetStr("RES_TOK_10917");
            }
        }


        public static String RES_TOK_10918
        {
            get
            {
                return RC.GetStr("RES_TOK_10918");
            }
        }


        public static String RES_TOK_10919
        {
            get
            {
                return RC.GetStr("RES_TOK_10919");
            }
        }


        public static String RES_TOK_1092
        {
            get
            {
                return RC.GetStr("RES_TOK_1092");
            }
        }


        public static String RES_TOK_10920
        {
            get
            {
                return RC.GetStr("RES_TOK_10920");
            }
        }


        public static String RES_TOK_10921
        {
            get
            {
                return RC.GetStr("RES_TOK_10921");
            }
        }


        public static String RES_TOK_10922
        {
            get
            {
                return RC.GetStr("RES_TOK_10922");
            }
        }


        public static String RES_TOK_10923
        {
            get
            {
                return RC.GetStr("RES_TOK_10923");
            }
        }


        public static String RES_TOK_10924
        {
            get
            {
                return RC.GetStr("RES_TOK_10924");
            }
        }


        public static String RES_TOK_10925
        {
            get
            {
                return RC.GetStr("RES_TOK_10925");
            }
        }


        public static String RES_TOK_10926
        {
            get
            {
                return RC.GetStr("RES_TOK_10926");
            }
        }


        public static String RES_TOK_10927
        {
            get
            {
                return RC.GetStr("RES_TOK_10927");
            }
        }


        public static String RES_TOK_10928
        {
            get
            {
                return RC.GetStr("RES_TOK_10928");
            }
        }


        public static String RES_TOK_10929
        {
            get
            {
                return RC.GetStr("RES_TOK_10929");
            }
        }


        public static String RES_TOK_1093
        {
            get
            {
                // If RC.GetStr throws, the stack trace shows this accessor as get_RES_TOK_1093.
                // That compiler-given method name leads back to the key written in the literal.
                return RC.GetStr("RES_TOK_1093");
            }
        }


        public static String RES_TOK_10930
        {
            get
            {
                return RC.GetStr("RES_TOK_10930");
            }
        }


        public static String RES_TOK_10931
        {
            get
            {
                return RC.GetStr("RES_TOK_10931");
            }
        }


        public static String RES_TOK_10932
        {
            get
            {
                return RC.GetStr("RES_TOK_10932");
            }
        }


        public static String RES_TOK_10933
        {
            get
            {
                return RC.GetStr("RES_TOK_10933");
            }
        }


        public static String RES_TOK_10934
        {
            get
            {
                return RC.GetStr("RES_TOK_10934");
            }
        }


        public static String RES_TOK_10935
        {
            get
            {
                return RC.GetStr("RES_TOK_10935");
            }
        }


        public static String RES_TOK_10936
        {
            get
            {
                return RC.GetStr("RES_TOK_10936");
            }
        }


        public static String RES_TOK_10937
        {
            get
            {
                return RC.GetStr("RES_TOK_10937");
            }
        }


        public static String RES_TOK_10938
        {
            get
            {
                return RC.GetStr("RES_TOK_10938");
            }
        }


        public static String RES_TOK_10939
        {
            get
            {
                return RC.GetStr("RES_TOK_10939");
            }
        }


        public static String RES_TOK_1094
        {
            get
            {
                return RC.GetStr("RES_TOK_1094");
            }
        }


        public static String RES_TOK_10940
        {
            get
            {
                return RC.GetStr("RES_TOK_10940");
            }
        }


        public static String RES_TOK_10941
        {
            get
            {
                return RC.GetStr("RES_TOK_10941");
            }
        }


        public static String RES_TOK_10942
        {
            get
            {
                return RC.GetStr("RES_TOK_10942");
            }
        }


        public static String RES_TOK_10943
        {
            get
            {
                return RC.GetStr("RES_TOK_10943");
            }
        }


        public static String RES_TOK_10944
        {
            get
            {
                return RC.GetStr("RES_TOK_10944");
            }
        }


        public static String RES_TOK_10945
        {
            get
            {
                return RC.GetStr("RES_TOK_10945");
            }
        }


        public static String RES_TOK_10946
        {
            get
            {
                return RC.GetStr("RES_TOK_10946");
            }
        }


        public static String RES_TOK_10947
        {
            get
            {
                return RC.GetStr("RES_TOK_10947");
            }
        }


        public static String RES_TOK_10948
        {
            get
            {
                return RC.GetStr("RES_TOK_10948");
            }
        }


        public static String RES_TOK_10949
        {
            get
            {
                return RC.GetStr("RES_TOK_10949");
            }
        }


        public static String RES_TOK_1095
        {
            get
            {
                return RC.GetStr("RES_TOK_1095");
            }
        }


        public static String RES_TOK_10950
        {
            get
            {
                return RC.GetStr("RES_TOK_10950");
            }
        }


        public static String RES_TOK_10951
        {
            get
            {
                return RC.GetStr("RES_TOK_10951");
            }
        }


        public static String RES_TOK_10952
        {
            get
            {
                return RC.GetStr("RES_TOK_10952");
            }
        }


        public static String RES_TOK_10953
        {
            get
            {
                return RC.GetStr("RES_TOK_10953");
            }
        }


        public static String RES_TOK_10954
        {
            get
            {
                return RC.GetStr("RES_TOK_10954");
            }
        }


        public static String RES_TOK_10955
        {
            get
            {
                return RC.GetStr("RES_TOK_10955");
            }
        }


        public static String RES_TOK_10956
        {
            get
            {
                return RC.GetStr("RES_TOK_10956");
            }
        }


        public static String RES_TOK_10957
        {
            get
            {
                return RC.GetStr("RES_TOK_10957");
            }
        }


        public static String RES_TOK_10958
        {
            get
            {
                return RC.GetStr("RES_TOK_10958");
            }
        }


        public static String RES_TOK_10959
        {
            get
            {
                return RC.GetStr("RES_TOK_10959");
            }
        }


        public static String RES_TOK_1096
        {
            get
            {
                return RC.GetStr("RES_TOK_1096");
            }
        }


        public static String RES_TOK_10960
        {
            get
            {
                return RC.GetStr("RES_TOK_10960");
            }
        }


        public static String RES_TOK_10961
        {
            get
            {
                return RC.GetStr("RES_TOK_10961");
            }
        }


        public static String RES_TOK_10962
        {
            get
            {
                return RC.GetStr("RES_TOK_10962");
            }
        }


        public static String RES_TOK_10963
        {
            get
            {
                return RC.GetStr("RES_TOK_10963");
            }
        }


        public static String RES_TOK_10964
        {
            get
            {
                return RC.GetStr("RES_TOK_10964");
            }
        }


        public static String RES_TOK_10965
        {
            get
            {
                return RC.GetStr("RES_TOK_10965");
            }
        }


        public static String RES_TOK_10966
        {
            get
            {
                return RC.GetStr("RES_TOK_10966");
            }
        }


        public static String RES_TOK_10967
        {
            get
            {
                return RC.GetStr("RES_TOK_10967");
            }
        }


        public static String RES_TOK_10968
        {
            get
            {
                return RC.GetStr("RES_TOK_10968");
            }
        }


        public static String RES_TOK_10969
        {
            get
            {
                return RC.GetStr("RES_TOK_10969");
            }
        }


        public static String RES_TOK_1097
        {
            get
            {
                return RC.GetStr("RES_TOK_1097");
            }
        }


        public static String RES_TOK_10970
        {
            get
            {
                return RC.GetStr("RES_TOK_10970");
            }
        }


        public static String RES_TOK_10971
        {
            get
            {
                return RC.GetStr("RES_TOK_10971");
            }
        }


        public static String RES_TOK_10972
        {
            get
            {
                return RC.GetStr("RES_TOK_10972");
            }
        }


        public static String RES_TOK_10973
        {
            get
            {
                return RC.GetStr("RES_TOK_10973");
            }
        }


        public static String RES_TOK_10974
        {
            get
            {
                return RC.GetStr("RES_TOK_10974");
            }
        }


        public static String RES_TOK_10975
        {
            get
            {
                return RC.GetStr("RES_TOK_10975");
            }
        }


        public static String RES_TOK_10976
        {
            get
            {
                return RC.GetStr("RES_TOK_10976");
            }
        }


        public static String RES_TOK_10977
        {
            get
            {
                return RC.GetStr("RES_TOK_10977");
            }
        }


        public static String RES_TOK_10978
        {
            get
            {
                return RC.GetStr("RES_TOK_10978");
            }
        }


        public static String RES_TOK_10979
        {
            get
            {
                return RC.GetStr("RES_TOK_10979");
            }
        }


        public static String RES_TOK_1098
        {
            get
            {
                return RC.GetStr("RES_TOK_1098");
            }
        }


        public static String RES_TOK_10980
        {
            get
            {
                return RC.GetStr("RES_TOK_10980");
            }
        }


        public static String RES_TOK_10981
        {
            get
            {
                return RC.GetStr("RES_TOK_10981");
            }
        }


        public static String RES_TOK_10982
        {
            get
            {
                return RC.GetStr("RES_TOK_10982");
            }
        }


        public static String RES_TOK_10983
        {
            get
            {
                return RC.GetStr("RES_TOK_10983");
            }
        }


        public static String RES_TOK_10984
        {
            get
            {
                return RC.GetStr("RES_TOK_10984");
            }
        }


        public static String RES_TOK_10985
        {
            get
            {
                return RC.GetStr("RES_TOK_10985");
            }
        }


        public static String RES_TOK_10986
        {
            get
            {
                return RC.GetStr("RES_TOK_10986");
            }
        }


        public static String RES_TOK_10987
        {
            get
            {
                return RC.GetStr("RES_TOK_10987");
            }
        }


        public static String RES_TOK_10988
        {
            get
            {
                return RC.GetStr("RES_TOK_10988");
            }
        }


        public static String RES_TOK_10989
        {
            get
            {
                return RC.GetStr("RES_TOK_10989");
            }
        }


        /// <summary>
        /// This is the last four-digit name that starts with 109. After its ten extensions, 10990
        /// to 10999, the 10 prefix is exhausted and the order moves to names beginning with 11.
        /// </summary>
        public static String RES_TOK_1099
        {
            get
            {
                return RC.GetStr("RES_TOK_1099");
            }
        }


        public static String RES_TOK_10990
        {
            get
            {
                return RC.GetStr("RES_TOK_10990");
            }
        }


        public static String RES_TOK_10991
        {
            get
            {
                return RC.GetStr("RES_TOK_10991");
            }
        }


        public static String RES_TOK_10992
        {
            get
            {
                return RC.GetStr("RES_TOK_10992");
            }
        }


        public static String RES_TOK_10993
        {
            get
            {
                return RC.GetStr("RES_TOK_10993");
            }
        }


        public static String RES_TOK_10994
        {
            get
            {
                return RC.GetStr("RES_TOK_10994");
            }
        }


        public static String RES_TOK_10995
        {
            get
            {
                return RC.GetStr("RES_TOK_10995");
            }
        }


        public static String RES_TOK_10996
        {
            get
            {
                return RC.GetStr("RES_TOK_10996");
            }
        }


        public static String RES_TOK_10997
        {
            get
            {
                return RC.GetStr("RES_TOK_10997");
            }
        }


        public static String RES_TOK_10998
        {
            get
            {
                return RC.GetStr("RES_TOK_10998");
            }
        }


        /// <summary>
        /// This closes the run of names that begin with 10. The following name, RES_TOK_11, already
        /// differs at the second digit, where 0 is less than 1.
        /// </summary>
        public static String RES_TOK_10999
        {
            get
            {
                return RC.GetStr("RES_TOK_10999");
            }
        }


        /// <summary>
        /// This two-digit name lands here because RES_TOK_10999 and RES_TOK_11 differ at the second
        /// digit, 0 against 1. RES_TOK_11 is a prefix of RES_TOK_110, so it comes before it, and
        /// RES_TOK_110 in turn precedes RES_TOK_1100.
        /// </summary>
        public static String RES_TOK_11
        {
            get
            {
                return RC.GetStr("RES_TOK_11");
            }
        }


        public static String RES_TOK_110
        {
            get
            {
                return RC.GetStr("RES_TOK_110");
            }
        }


        /// <summary>
        /// This starts the final group. RES_TOK_1100 precedes its extensions 11000 to 11009 because
        /// a string sorts before any longer string that begins with it.
        /// </summary>
        public static String RES_TOK_1100
        {
            get
            {
                return RC.GetStr("RES_TOK_1100");
            }
        }


        public static String RES_TOK_11000
        {
            get
            {
                return RC.GetStr("RES_TOK_11000");
            }
        }


        public static String RES_TOK_11001
        {
            get
            {
                return RC.GetStr("RES_TOK_11001");
            }
        }


        public static String RES_TOK_11002
        {
            get
            {
                return RC.GetStr("RES_TOK_11002");
            }
        }


        public static String RES_TOK_11003
        {
            get
            {
                return RC.GetStr("RES_TOK_11003");
            }
        }


        public static String RES_TOK_11004
        {
            get
            {
                return RC.GetStr("RES_TOK_11004");
            }
        }


        public static String RES_TOK_11005
        {
            get
            {
                return RC.GetStr("RES_TOK_11005");
            }
        }


        public static String RES_TOK_11006
        {
            get
            {
                return RC.GetStr("RES_TOK_11006");
            }
        }


        public static String RES_TOK_11007
        {
            get
            {
                return RC.GetStr("RES_TOK_11007");
            }
        }


        public static String RES_TOK_11008
        {
            get
            {
                return RC.GetStr("RES_TOK_11008");
            }
        }


        /// <summary>
        /// This is the last of the ten names that extend 1100. It precedes RES_TOK_1101 because,
        /// comparing 11009 with 1101 digit by digit, 1, 1 and 0 match and then 0 is less than 1.
        /// </summary>
        public static String RES_TOK_11009
        {
            get
            {
                return RC.GetStr("RES_TOK_11009");
            }
        }


        /// <summary>
        /// This is the final member of this part and the upper end of the range in its file name.
        /// Its lookup follows the same literal-key pattern as the members above.
        /// </summary>
        public static String RES_TOK_1101
        {
            get
            {
                return RC.GetStr("RES_TOK_1101");
            }
        }


    }
}
