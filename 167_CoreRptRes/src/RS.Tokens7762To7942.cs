/*
 * Exposes a block of string resources as static read-only properties of the static partial class
 * RS. Each getter passes a string literal equal to its own property name to RC.GetStr and returns
 * the result unchanged. RS holds no fields here, so nothing is cached or shared between
 * properties, and every read performs a new lookup. Members are ordered by ordinal string
 * comparison of their names rather than by numeric value. That is why short suffixes such as 777,
 * 78 and 79 sit among the four-digit ones.
 */
namespace Core.Rpt.Res
{
    using Core.Sys;

    public static partial class RS
    {
        /// <summary>
        /// Every property below has this same shape: a [NotNull]-marked getter with no setter,
        /// whose key literal is exactly the property name. When adding or renaming an entry, keep
        /// the literal and the name identical. The compiler does not link them, so a mismatch still
        /// builds but looks up a different key.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7762
        {
            // There is no backing field, so each access calls RC.GetStr again. A caller that reads
            // the same property many times in a loop can copy it into a local to do the lookup
            // once.
            get
            {
                // The key is a compile-time constant and the getter adds no handling of its own.
                // Whatever RC.GetStr returns for it, or throws, reaches the caller as is.
                return RC.GetStr("RES_TOK_7762");
            }
        }

        [NotNull]
        public static string RES_TOK_7763
        {
            get
            {
                return RC.GetStr("RES_TOK_7763");
            }
        }

        [NotNull]
        public static string RES_TOK_7764
        {
            get
            {
                return RC.GetStr("RES_TOK_7764");
            }
        }

        [NotNull]
        public static string RES_TOK_7765
        {
            get
            {
                return RC.GetStr("RES_TOK_7765");
            }
        }

        [NotNull]
        public static string RES_TOK_7766
        {
            get
            {
                return RC.GetStr("RES_TOK_7766");
            }
        }

        [NotNull]
        public static string RES_TOK_7767
        {
            get
            {
                return RC.GetStr("RES_TOK_7767");
            }
        }

        [NotNull]
        public static string RES_TOK_7768
        {
            get
            {
                return RC.GetStr("RES_TOK_7768");
            }
        }

        [NotNull]
        public static string RES_TOK_7769
        {
            get
            {
                return RC.GetStr("RES_TOK_7769");
            }
        }

        /// <summary>
        /// RES_TOK_777 sits between 7769 and 7770 because names are compared character by
        /// character. "RES_TOK_777" is a prefix of "RES_TOK_7770", so it sorts directly before it.
        /// Insert new entries at their ordinal position to keep this order.
        /// </summary>
        [NotNull]
        public static string RES_TOK_777
        {
            get
            {
                return RC.GetStr("RES_TOK_777");
            }
        }

        [NotNull]
        public static string RES_TOK_7770
        {
            get
            {
                return RC.GetStr("RES_TOK_7770");
            }
        }

        [NotNull]
        public static string RES_TOK_7771
        {
            get
            {
                return RC.GetStr("RES_TOK_7771");
            }
        }

        [NotNull]
        public static string RES_TOK_7772
        {
            get
            {
                return RC.GetStr("RES_TOK_7772");
            }
        }

        [NotNull]
        public static string RES_TOK_7773
        {
            get
            {
                return RC.GetStr("RES_TOK_7773");
            }
        }

        [NotNull]
        public static string RES_TOK_7774
        {
            get
            {
                return RC.GetStr("RES_TOK_7774");
            }
        }

        [NotNull]
        public static string RES_TOK_7775
        {
            get
            {
                return RC.GetStr("RES_TOK_7775");
            }
        }

        [NotNull]
        public static string RES_TOK_7776
        {
            get
            {
                return RC.GetStr("RES_TOK_7776");
            }
        }

        [NotNull]
        public static string RES_TOK_7777
        {
            get
            {
                return RC.GetStr("RES_TOK_7777");
            }
        }

        [NotNull]
        public static string RES_TOK_7778
        {
            get
            {
                return RC.GetStr("RES_TOK_7778");
            }
        }

        [NotNull]
        public static string RES_TOK_7779
        {
            get
            {
                return RC.GetStr("RES_TOK_7779");
            }
        }

        /// <summary>
        /// The same ordinal rule applies here: 778 precedes 7780 as its prefix. Each three-digit
        /// member from 779 through 794 further down is likewise placed just before its four-digit
        /// extensions.
        /// </summary>
        [NotNull]
        public static string RES_TOK_778
        {
            get
            {
                return RC.GetStr("RES_TOK_778");
            }
        }

        [NotNull]
        public static string RES_TOK_7780
        {
            get
            {
                return RC.GetStr("RES_TOK_7780");
            }
        }

        [NotNull]
        public static string RES_TOK_7781
        {
            get
            {
                return RC.GetStr("RES_TOK_7781");
            }
        }

        [NotNull]
        public static string RES_TOK_7782
        {
            get
            {
                return RC.GetStr("RES_TOK_7782");
            }
        }

        [NotNull]
        public static string RES_TOK_7783
        {
            get
            {
                return RC.GetStr("RES_TOK_7783");
            }
        }

        [NotNull]
        public static string RES_TOK_7784
        {
            get
            {
                return RC.GetStr("RES_TOK_7784");
            }
        }

        [NotNull]
        public static string RES_TOK_7785
        {
            get
            {
                return RC.GetStr("RES_TOK_7785");
            }
        }

        [NotNull]
        public static string RES_TOK_7786
        {
            get
            {
                return RC.GetStr("RES_TOK_7786");
            }
        }

        [NotNull]
        public static string RES_TOK_7787
        {
            get
            {
                return RC.GetStr("RES_TOK_7787");
            }
        }

        [NotNull]
        public static string RES_TOK_7788
        {
            get
            {
                return RC.GetStr("RES_TOK_7788");
            }
        }

        [NotNull]
        public static string RES_TOK_7789
        {
            get
            {
                return RC.GetStr("RES_TOK_7789");
            }
        }

        [NotNull]
        public static string RES_TOK_779
        {
            get
            {
                return RC.GetStr("RES_TOK_779");
            }
        }

        [NotNull]
        public static string RES_TOK_7790
        {
            get
            {
                return RC.GetStr("RES_TOK_7790");
            }
        }

        [NotNull]
        public static string RES_TOK_7791
        {
            get
            {
                return RC.GetStr("RES_TOK_7791");
            }
        }

        [NotNull]
        public static string RES_TOK_7792
        {
            get
            {
                return RC.GetStr("RES_TOK_7792");
            }
        }

        [NotNull]
        public static string RES_TOK_7793
        {
            get
            {
                return RC.GetStr("RES_TOK_7793");
            }
        }

        [NotNull]
        public static string RES_TOK_7794
        {
            get
            {
                return RC.GetStr("RES_TOK_7794");
            }
        }

        [NotNull]
        public static string RES_TOK_7795
        {
            get
            {
                return RC.GetStr("RES_TOK_7795");
            }
        }

        [NotNull]
        public static string RES_TOK_7796
        {
            get
            {
                return RC.GetStr("RES_TOK_7796");
            }
        }

        [NotNull]
        public static string RES_TOK_7797
        {
            get
            {
                return RC.GetStr("RES_TOK_7797");
            }
        }

        [NotNull]
        public static string RES_TOK_7798
        {
            get
            {
                return RC.GetStr("RES_TOK_7798");
            }
        }

        [NotNull]
        public static string RES_TOK_7799
        {
            get
            {
                return RC.GetStr("RES_TOK_7799");
            }
        }

        /// <summary>
        /// RES_TOK_78 comes after 7799 and before 780. After the shared "RES_TOK_7", the character
        /// '8' is greater than '7', which puts it after 7799. Being a prefix of "RES_TOK_780", it
        /// also sorts before that name.
        /// </summary>
        [NotNull]
        public static string RES_TOK_78
        {
            get
            {
                return RC.GetStr("RES_TOK_78");
            }
        }

        [NotNull]
        public static string RES_TOK_780
        {
            get
            {
                return RC.GetStr("RES_TOK_780");
            }
        }

        [NotNull]
        public static string RES_TOK_7800
        {
            get
            {
                return RC.GetStr("RES_TOK_7800");
            }
        }

        [NotNull]
        public static string RES_TOK_7801
        {
            get
            {
                return RC.GetStr("RES_TOK_7801");
            }
        }

        [NotNull]
        public static string RES_TOK_7802
        {
            get
            {
                return RC.GetStr("RES_TOK_7802");
            }
        }

        [NotNull]
        public static string RES_TOK_7803
        {
            get
            {
                return RC.GetStr("RES_TOK_7803");
            }
        }

        [NotNull]
        public static string RES_TOK_7804
        {
            get
            {
                return RC.GetStr("RES_TOK_7804");
            }
        }

        [NotNull]
        public static string RES_TOK_7805
        {
            get
            {
                return RC.GetStr("RES_TOK_7805");
            }
        }

        [NotNull]
        public static string RES_TOK_7806
        {
            get
            {
                return RC.GetStr("RES_TOK_7806");
            }
        }

        [NotNull]
        public static string RES_TOK_7807
        {
            get
            {
                return RC.GetStr("RES_TOK_7807");
            }
        }

        [NotNull]
        public static string RES_TOK_7808
        {
            get
            {
                return RC.GetStr("RES_TOK_7808");
            }
        }

        [NotNull]
        public static string RES_TOK_7809
        {
            get
            {
                return RC.GetStr("RES_TOK_7809");
            }
        }

        [NotNull]
        public static string RES_TOK_781
        {
            get
            {
                return RC.GetStr("RES_TOK_781");
            }
        }

        [NotNull]
        public static string RES_TOK_7810
        {
            get
            {
                return RC.GetStr("RES_TOK_7810");
            }
        }

        [NotNull]
        public static string RES_TOK_7811
        {
            get
            {
                return RC.GetStr("RES_TOK_7811");
            }
        }

        [NotNull]
        public static string RES_TOK_7812
        {
            get
            {
                return RC.GetStr("RES_TOK_7812");
            }
        }

        [NotNull]
        public static string RES_TOK_7813
        {
            get
            {
                return RC.GetStr("RES_TOK_7813");
            }
        }

        [NotNull]
        public static string RES_TOK_7814
        {
            get
            {
                return RC.GetStr("RES_TOK_7814");
            }
        }

        [NotNull]
        public static string RES_TOK_7815
        {
            get
            {
                return RC.GetStr("RES_TOK_7815");
            }
        }

        [NotNull]
        public static string RES_TOK_7816
        {
            get
            {
                return RC.GetStr("RES_TOK_7816");
            }
        }

        [NotNull]
        public static string RES_TOK_7817
        {
            get
            {
                return RC.GetStr("RES_TOK_7817");
            }
        }

        [NotNull]
        public static string RES_TOK_7818
        {
            get
            {
                return RC.GetStr("RES_TOK_7818");
            }
        }

        [NotNull]
        public static string RES_TOK_7819
        {
            get
            {
                return RC.GetStr("RES_TOK_7819");
            }
        }

        [NotNull]
        public static string RES_TOK_782
        {
            get
            {
                return RC.GetStr("RES_TOK_782");
            }
        }

        [NotNull]
        public static string RES_TOK_7820
        {
            get
            {
                return RC.GetStr("RES_TOK_7820");
            }
        }

        [NotNull]
        public static string RES_TOK_7821
        {
            get
            {
                return RC.GetStr("RES_TOK_7821");
            }
        }

        [NotNull]
        public static string RES_TOK_7822
        {
            get
            {
                return RC.GetStr("RES_TOK_7822");
            }
        }

        [NotNull]
        public static string RES_TOK_7823
        {
            get
            {
                return RC.GetStr("RES_TOK_7823");
            }
        }

        [NotNull]
        public static string RES_TOK_7824
        {
            get
            {
                return RC.GetStr("RES_TOK_7824");
            }
        }

        [NotNull]
        public static string RES_TOK_7825
        {
            get
            {
                return RC.GetStr("RES_TOK_7825");
            }
        }

        [NotNull]
        public static string RES_TOK_7826
        {
            get
            {
                return RC.GetStr("RES_TOK_7826");
            }
        }

        [NotNull]
        public static string RES_TOK_7827
        {
            get
            {
                return RC.GetStr("RES_TOK_7827");
            }
        }

        [NotNull]
        public static string RES_TOK_7828
        {
            get
            {
                return RC.GetStr("RES_TOK_7828");
            }
        }

        [NotNull]
        public static string RES_TOK_7829
        {
            get
            {
                return RC.GetStr("RES_TOK_7829");
            }
        }

        [NotNull]
        public static string RES_TOK_783
        {
            get
            {
                return RC.GetStr("RES_TOK_783");
            }
        }

        [NotNull]
        public static string RES_TOK_7830
        {
            get
            {
                return RC.GetStr("RES_TOK_7830");
            }
        }

        [NotNull]
        public static string RES_TOK_7831
        {
            get
            {
                return RC.GetStr("RES_TOK_7831");
            }
        }

        [NotNull]
        public static string RES_TOK_7832
        {
            get
            {
                return RC.GetStr("RES_TOK_7832");
            }
        }

        [NotNull]
        public static string RES_TOK_7833
        {
            get
            {
                return RC.GetStr("RES_TOK_7833");
            }
        }

        [NotNull]
        public static string RES_TOK_7834
        {
            get
            {
                return RC.GetStr("RES_TOK_7834");
            }
        }

        [NotNull]
        public static string RES_TOK_7835
        {
            get
            {
                return RC.GetStr("RES_TOK_7835");
            }
        }

        [NotNull]
        public static string RES_TOK_7836
        {
            get
            {
                return RC.GetStr("RES_TOK_7836");
            }
        }

        [NotNull]
        public static string RES_TOK_7837
        {
            get
            {
                return RC.GetStr("RES_TOK_7837");
            }
        }

        [NotNull]
        public static string RES_TOK_7838
        {
            get
            {
                return RC.GetStr("RES_TOK_7838");
            }
        }

        [NotNull]
        public static string RES_TOK_7839
        {
            get
            {
                return RC.GetStr("RES_TOK_7839");
            }
        }

        [NotNull]
        public static string RES_TOK_784
        {
            get
            {
                return RC.GetStr("RES_TOK_784");
            }
        }

        [NotNull]
        public static string RES_TOK_7840
        {
            get
            {
                return RC.GetStr("RES_TOK_7840");
            }
        }

        [NotNull]
        public static string RES_TOK_7841
        {
            get
            {
                return RC.GetStr("RES_TOK_7841");
            }
        }

        [NotNull]
        public static string RES_TOK_7842
        {
            get
            {
                return RC.GetStr("RES_TOK_7842");
            }
        }

        [NotNull]
        public static string RES_TOK_7843
        {
            get
            {
                return RC.GetStr("RES_TOK_7843");
            }
        }

        [NotNull]
        public static string RES_TOK_7844
        {
            get
            {
                return RC.GetStr("RES_TOK_7844");
            }
        }

        [NotNull]
        public static string RES_TOK_7845
        {
            get
            {
                return RC.GetStr("RES_TOK_7845");
            }
        }

        [NotNull]
        public static string RES_TOK_7846
        {
            get
            {
                return RC.GetStr("RES_TOK_7846");
            }
        }

        [NotNull]
        public static string RES_TOK_7847
        {
            get
            {
                return RC.GetStr("RES_TOK_7847");
            }
        }

        [NotNull]
        public static string RES_TOK_7848
        {
            get
            {
                return RC.GetStr("RES_TOK_7848");
            }
        }

        [NotNull]
        public static string RES_TOK_7849
        {
            get
            {
                return RC.GetStr("RES_TOK_7849");
            }
        }

        [NotNull]
        public static string RES_TOK_785
        {
            get
            {
                return RC.GetStr("RES_TOK_785");
            }
        }

        [NotNull]
        public static string RES_TOK_7850
        {
            get
            {
                return RC.GetStr("RES_TOK_7850");
            }
        }

        [NotNull]
        public static string RES_TOK_7851
        {
            get
            {
                return RC.GetStr("RES_TOK_7851");
            }
        }

        [NotNull]
        public static string RES_TOK_7852
        {
            get
            {
                return RC.GetStr("RES_TOK_7852");
            }
        }

        [NotNull]
        public static string RES_TOK_7853
        {
            get
            {
                return RC.GetStr("RES_TOK_7853");
            }
        }

        [NotNull]
        public static string RES_TOK_7854
        {
            get
            {
                return RC.GetStr("RES_TOK_7854");
            }
        }

        [NotNull]
        public static string RES_TOK_7855
        {
            get
            {
                return RC.GetStr("RES_TOK_7855");
            }
        }

        [NotNull]
        public static string RES_TOK_7856
        {
            get
            {
                return RC.GetStr("RES_TOK_7856");
            }
        }

        [NotNull]
        public static string RES_TOK_7857
        {
            get
            {
                return RC.GetStr("RES_TOK_7857");
            }
        }

        [NotNull]
        public static string RES_TOK_7858
        {
            get
            {
                return RC.GetStr("RES_TOK_7858");
            }
        }

        [NotNull]
        public static string RES_TOK_7859
        {
            get
            {
                return RC.GetStr("RES_TOK_7859");
            }
        }

        [NotNull]
        public static string RES_TOK_786
        {
            get
            {
                return RC.GetStr("RES_TOK_786");
            }
        }

        [NotNull]
        public static string RES_TOK_7860
        {
            get
            {
                return RC.GetStr("RES_TOK_7860");
            }
        }

        [NotNull]
        public static string RES_TOK_7861
        {
            get
            {
                return RC.GetStr("RES_TOK_7861");
            }
        }

        [NotNull]
        public static string RES_TOK_7862
        {
            get
            {
                return RC.GetStr("RES_TOK_7862");
            }
        }

        [NotNull]
        public static string RES_TOK_7863
        {
            get
            {
                return RC.GetStr("RES_TOK_7863");
            }
        }

        [NotNull]
        public static string RES_TOK_7864
        {
            get
            {
                return RC.GetStr("RES_TOK_7864");
            }
        }

        [NotNull]
        public static string RES_TOK_7865
        {
            get
            {
                return RC.GetStr("RES_TOK_7865");
            }
        }

        [NotNull]
        public static string RES_TOK_7866
        {
            get
            {
                return RC.GetStr("RES_TOK_7866");
            }
        }

        [NotNull]
        public static string RES_TOK_7867
        {
            get
            {
                return RC.GetStr("RES_TOK_7867");
            }
        }

        [NotNull]
        public static string RES_TOK_7868
        {
            get
            {
                return RC.GetStr("RES_TOK_7868");
            }
        }

        [NotNull]
        public static string RES_TOK_7869
        {
            get
            {
                return RC.GetStr("RES_TOK_7869");
            }
        }

        [NotNull]
        public static string RES_TOK_787
        {
            get
            {
                return RC.GetStr("RES_TOK_787");
            }
        }

        [NotNull]
        public static string RES_TOK_7870
        {
            get
            {
                return RC.GetStr("RES_TOK_7870");
            }
        }

        [NotNull]
        public static string RES_TOK_7871
        {
            get
            {
                return RC.GetStr("RES_TOK_7871");
            }
        }

        [NotNull]
        public static string RES_TOK_7872
        {
            get
            {
                return RC.GetStr("RES_TOK_7872");
            }
        }

        [NotNull]
        public static string RES_TOK_7873
        {
            get
            {
                return RC.GetStr("RES_TOK_7873");
            }
        }

        [NotNull]
        public static string RES_TOK_7874
        {
            get
            {
                return RC.GetStr("RES_TOK_7874");
            }
        }

        [NotNull]
        public static string RES_TOK_7875
        {
            get
            {
                return RC.GetStr("RES_TOK_7875");
            }
        }

        [NotNull]
        public static string RES_TOK_7876
        {
            get
            {
                return RC.GetStr("RES_TOK_7876");
            }
        }

        [NotNull]
        public static string RES_TOK_7877
        {
            get
            {
                return RC.GetStr("RES_TOK_7877");
            }
        }

        [NotNull]
        public static string RES_TOK_7878
        {
            get
            {
                return RC.GetStr("RES_TOK_7878");
            }
        }

        [NotNull]
        public static string RES_TOK_7879
        {
            get
            {
                return RC.GetStr("RES_TOK_7879");
            }
        }

        [NotNull]
        public static string RES_TOK_788
        {
            get
            {
                return RC.GetStr("RES_TOK_788");
            }
        }

        [NotNull]
        public static string RES_TOK_7880
        {
            get
            {
                return RC.GetStr("RES_TOK_7880");
            }
        }

        [NotNull]
        public static string RES_TOK_7881
        {
            get
            {
                return RC.GetStr("RES_TOK_7881");
            }
        }

        [NotNull]
        public static string RES_TOK_7882
        {
            get
            {
                return RC.GetStr("RES_TOK_7882");
            }
        }

        [NotNull]
        public static string RES_TOK_7883
        {
            get
            {
                return RC.GetStr("RES_TOK_7883");
            }
        }

        [NotNull]
        public static string RES_TOK_7884
        {
            get
            {
                return RC.GetStr("RES_TOK_7884");
            }
        }

        [NotNull]
        public static string RES_TOK_7885
        {
            get
            {
                return RC.GetStr("RES_TOK_7885");
            }
        }

        [NotNull]
        public static string RES_TOK_7886
        {
            get
            {
                return RC.GetStr("RES_TOK_7886");
            }
        }

        [NotNull]
        public static string RES_TOK_7887
        {
            get
            {
                return RC.GetStr("RES_TOK_7887");
            }
        }

        [NotNull]
        public static string RES_TOK_7888
        {
            get
            {
                return RC.GetStr("RES_TOK_7888");
            }
        }

        [NotNull]
        public static string RES_TOK_7889
        {
            get
            {
                return RC.GetStr("RES_TOK_7889");
            }
        }

        [NotNull]
        public static string RES_TOK_789
        {
            get
            {
                return RC.GetStr("RES_TOK_789");
            }
        }

        [NotNull]
        public static string RES_TOK_7890
        {
            get
            {
                return RC.GetStr("RES_TOK_7890");
            }
        }

        [NotNull]
        public static string RES_TOK_7891
        {
            get
            {
                return RC.GetStr("RES_TOK_7891");
            }
        }

        [NotNull]
        public static string RES_TOK_7892
        {
            get
            {
                return RC.GetStr("RES_TOK_7892");
            }
        }

        [NotNull]
        public static string RES_TOK_7893
        {
            get
            {
                return RC.GetStr("RES_TOK_7893");
            }
        }

        [NotNull]
        public static string RES_TOK_7894
        {
            get
            {
                return RC.GetStr("RES_TOK_7894");
            }
        }

        [NotNull]
        public static string RES_TOK_7895
        {
            get
            {
                return RC.GetStr("RES_TOK_7895");
            }
        }

        [NotNull]
        public static string RES_TOK_7896
        {
            get
            {
                return RC.GetStr("RES_TOK_7896");
            }
        }

        [NotNull]
        public static string RES_TOK_7897
        {
            get
            {
                return RC.GetStr("RES_TOK_7897");
            }
        }

        [NotNull]
        public static string RES_TOK_7898
        {
            get
            {
                return RC.GetStr("RES_TOK_7898");
            }
        }

        [NotNull]
        public static string RES_TOK_7899
        {
            get
            {
                return RC.GetStr("RES_TOK_7899");
            }
        }

        /// <summary>
        /// RES_TOK_79 follows 7899 and precedes 790 by the same rule. The set of properties
        /// therefore goes beyond the 7762 to 7942 span named in the path, which covers only the
        /// four-digit members.
        /// </summary>
        [NotNull]
        public static string RES_TOK_79
        {
            get
            {
                return RC.GetStr("RES_TOK_79");
            }
        }

        [NotNull]
        public static string RES_TOK_790
        {
            get
            {
                return RC.GetStr("RES_TOK_790");
            }
        }

        [NotNull]
        public static string RES_TOK_7900
        {
            get
            {
                return RC.GetStr("RES_TOK_7900");
            }
        }

        [NotNull]
        public static string RES_TOK_7901
        {
            get
            {
                return RC.GetStr("RES_TOK_7901");
            }
        }

        [NotNull]
        public static string RES_TOK_7902
        {
            get
            {
                return RC.GetStr("RES_TOK_7902");
            }
        }

        [NotNull]
        public static string RES_TOK_7903
        {
            get
            {
                return RC.GetStr("RES_TOK_7903");
            }
        }

        [NotNull]
        public static string RES_TOK_7904
        {
            get
            {
                return RC.GetStr("RES_TOK_7904");
            }
        }

        [NotNull]
        public static string RES_TOK_7905
        {
            get
            {
                return RC.GetStr("RES_TOK_7905");
            }
        }

        [NotNull]
        public static string RES_TOK_7906
        {
            get
            {
                return RC.GetStr("RES_TOK_7906");
            }
        }

        [NotNull]
        public static string RES_TOK_7907
        {
            get
            {
                return RC.GetStr("RES_TOK_7907");
            }
        }

        [NotNull]
        public static string RES_TOK_7908
        {
            get
            {
                return RC.GetStr("RES_TOK_7908");
            }
        }

        [NotNull]
        public static string RES_TOK_7909
        {
            get
            {
                return RC.GetStr("RES_TOK_7909");
            }
        }

        [NotNull]
        public static string RES_TOK_791
        {
            get
            {
                return RC.GetStr("RES_TOK_791");
            }
        }

        [NotNull]
        public static string RES_TOK_7910
        {
            get
            {
                return RC.GetStr("RES_TOK_7910");
            }
        }

        [NotNull]
        public static string RES_TOK_7911
        {
            get
            {
                return RC.GetStr("RES_TOK_7911");
            }
        }

        [NotNull]
        public static string RES_TOK_7912
        {
            get
            {
                return RC.GetStr("RES_TOK_7912");
            }
        }

        [NotNull]
        public static string RES_TOK_7913
        {
            get
            {
                return RC.GetStr("RES_TOK_7913");
            }
        }

        [NotNull]
        public static string RES_TOK_7914
        {
            get
            {
                return RC.GetStr("RES_TOK_7914");
            }
        }

        [NotNull]
        public static string RES_TOK_7915
        {
            get
            {
                return RC.GetStr("RES_TOK_7915");
            }
        }

        [NotNull]
        public static string RES_TOK_7916
        {
            get
            {
                return RC.GetStr("RES_TOK_7916");
            }
        }

        [NotNull]
        public static string RES_TOK_7917
        {
            get
            {
                return RC.GetStr("RES_TOK_7917");
            }
        }

        [NotNull]
        public static string RES_TOK_7918
        {
            get
            {
                return RC.GetStr("RES_TOK_7918");
            }
        }

        [NotNull]
        public static string RES_TOK_7919
        {
            get
            {
                return RC.GetStr("RES_TOK_7919");
            }
        }

        [NotNull]
        public static string RES_TOK_792
        {
            get
            {
                return RC.GetStr("RES_TOK_792");
            }
        }

        [NotNull]
        public static string RES_TOK_7920
        {
            get
            {
                return RC.GetStr("RES_TOK_7920");
            }
        }

        [NotNull]
        public static string RES_TOK_7921
        {
            get
            {
                return RC.GetStr("RES_TOK_7921");
            }
        }

        [NotNull]
        public static string RES_TOK_7922
        {
            get
            {
                return RC.GetStr("RES_TOK_7922");
            }
        }

        [NotNull]
        public static string RES_TOK_7923
        {
            get
            {
                return RC.GetStr("RES_TOK_7923");
            }
        }

        [NotNull]
        public static string RES_TOK_7924
        {
            get
            {
                return RC.GetStr("RES_TOK_7924");
            }
        }

        [NotNull]
        public static string RES_TOK_7925
        {
            get
            {
                return RC.GetStr("RES_TOK_7925");
            }
        }

        [NotNull]
        public static string RES_TOK_7926
        {
            get
            {
                return RC.GetStr("RES_TOK_7926");
            }
        }

        [NotNull]
        public static string RES_TOK_7927
        {
            get
            {
                return RC.GetStr("RES_TOK_7927");
            }
        }

        [NotNull]
        public static string RES_TOK_7928
        {
            get
            {
                return RC.GetStr("RES_TOK_7928");
            }
        }

        [NotNull]
        public static string RES_TOK_7929
        {
            get
            {
                return RC.GetStr("RES_TOK_7929");
            }
        }

        [NotNull]
        public static string RES_TOK_793
        {
            get
            {
                return RC.GetStr("RES_TOK_793");
            }
        }

        [NotNull]
        public static string RES_TOK_7930
        {
            get
            {
                return RC.GetStr("RES_TOK_7930");
            }
        }

        [NotNull]
        public static string RES_TOK_7931
        {
            get
            {
                return RC.GetStr("RES_TOK_7931");
            }
        }

        [NotNull]
        public static string RES_TOK_7932
        {
            get
            {
                return RC.GetStr("RES_TOK_7932");
            }
        }

        [NotNull]
        public static string RES_TOK_7933
        {
            get
            {
                return RC.GetStr("RES_TOK_7933");
            }
        }

        [NotNull]
        public static string RES_TOK_7934
        {
            get
            {
                return RC.GetStr("RES_TOK_7934");
            }
        }

        [NotNull]
        public static string RES_TOK_7935
        {
            get
            {
                return RC.GetStr("RES_TOK_7935");
            }
        }

        [NotNull]
        public static string RES_TOK_7936
        {
            get
            {
                return RC.GetStr("RES_TOK_7936");
            }
        }

        [NotNull]
        public static string RES_TOK_7937
        {
            get
            {
                return RC.GetStr("RES_TOK_7937");
            }
        }

        [NotNull]
        public static string RES_TOK_7938
        {
            get
            {
                return RC.GetStr("RES_TOK_7938");
            }
        }

        [NotNull]
        public static string RES_TOK_7939
        {
            get
            {
                return RC.GetStr("RES_TOK_7939");
            }
        }

        /// <summary>
        /// RES_TOK_794 is the last three-digit member. It is placed before 7940 because it is a
        /// prefix of that name.
        /// </summary>
        [NotNull]
        public static string RES_TOK_794
        {
            get
            {
                return RC.GetStr("RES_TOK_794");
            }
        }

        [NotNull]
        public static string RES_TOK_7940
        {
            get
            {
                return RC.GetStr("RES_TOK_7940");
            }
        }

        [NotNull]
        public static string RES_TOK_7941
        {
            get
            {
                return RC.GetStr("RES_TOK_7941");
            }
        }

        /// <summary>
        /// RES_TOK_7942 closes the four-digit run that starts at RES_TOK_7762.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7942
        {
            get
            {
                return RC.GetStr("RES_TOK_7942");
            }
        }
    }
}
