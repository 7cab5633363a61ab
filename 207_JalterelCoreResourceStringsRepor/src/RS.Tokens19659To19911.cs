/*
 * Exposes a set of read-only static string properties on the partial class RS, each named after a
 * resource token. Every getter passes a fixed key to RC.GetStr and returns the result as is. In
 * every property the key literal spells exactly the property's own name. Nothing is stored or
 * cached, so each read makes a new call. Members are listed in ordinal string order of their keys,
 * not numeric order, so shorter keys such as RES_TOK_197 sit among the five-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// First entry in ordinal order: "RES_TOK_19659" comes before "RES_TOK_1966" because at the
        /// fifth digit '5' sorts before '6'.
        /// </summary>
        public static string RES_TOK_19659
        {
            // The key is a plain string literal, so the compiler checks only that it is a string.
            // A typo here still builds, and the mismatch shows up only when RC.GetStr is called
            // with that key at run time.
            get { return RC.GetStr("RES_TOK_19659"); }
        }

        /// <summary>
        /// RES_TOK_1966 sits between 19659 and 19660 because ordinal order compares character by
        /// character. "1966" beats "19659" at the fifth character ('6' &gt; '5'), and it comes
        /// before "19660" because it is a prefix of it.
        /// </summary>
        public static string RES_TOK_1966
        {
            // The literal matches the property name exactly. If the property is renamed, callers
            // fail to compile, but the looked-up key stays the same. If only the literal is
            // edited, callers keep compiling but get a different entry.
            get { return RC.GetStr("RES_TOK_1966"); }
        }

        public static string RES_TOK_19660
        {
            // Whatever RC.GetStr returns is handed back unchanged, whether that is null, an empty
            // string or anything else. This getter adds no fallback or check of its own.
            get { return RC.GetStr("RES_TOK_19660"); }
        }

        public static string RES_TOK_19661
        {
            // There is no setter, so callers can read the value but never assign it through RS.
            get { return RC.GetStr("RES_TOK_19661"); }
        }

        public static string RES_TOK_19662
        {
            // Since the class is static, callers use RS.RES_TOK_19662 directly. No instance is
            // ever created, and none can be.
            get { return RC.GetStr("RES_TOK_19662"); }
        }

        public static string RES_TOK_19663
        {
            get { return RC.GetStr("RES_TOK_19663"); }
        }

        public static string RES_TOK_19664
        {
            // Each read calls RC.GetStr again. A caller that uses the same text several times in a
            // loop can read it once into a local and reuse that.
            get { return RC.GetStr("RES_TOK_19664"); }
        }

        public static string RES_TOK_19665
        {
            get { return RC.GetStr("RES_TOK_19665"); }
        }

        public static string RES_TOK_19666
        {
            // The declaration order of properties has no effect on behaviour. The ordinal ordering
            // is only a convention that keeps each key easy to find among its neighbours.
            get { return RC.GetStr("RES_TOK_19666"); }
        }

        public static string RES_TOK_19667
        {
            get { return RC.GetStr("RES_TOK_19667"); }
        }

        public static string RES_TOK_19668
        {
            get { return RC.GetStr("RES_TOK_19668"); }
        }

        public static string RES_TOK_19669
        {
            get { return RC.GetStr("RES_TOK_19669"); }
        }

        /// <summary>
        /// RES_TOK_1967 follows 19669 for the same reason 1966 follows 19659. The four-digit key
        /// wins at its last digit ('7' &gt; '6') over every "1966x" key, and it comes before
        /// "19670" as a prefix.
        /// </summary>
        public static string RES_TOK_1967
        {
            get { return RC.GetStr("RES_TOK_1967"); }
        }

        public static string RES_TOK_19670
        {
            // Same pattern: the literal "RES_TOK_19670" is the only input, and the call's result
            // is the property's value.
            get { return RC.GetStr("RES_TOK_19670"); }
        }

        public static string RES_TOK_19671
        {
            get { return RC.GetStr("RES_TOK_19671"); }
        }

        public static string RES_TOK_19672
        {
            get { return RC.GetStr("RES_TOK_19672"); }
        }

        public static string RES_TOK_19673
        {
            get { return RC.GetStr("RES_TOK_19673"); }
        }

        public static string RES_TOK_19674
        {
            get { return RC.GetStr("RES_TOK_19674"); }
        }

        public static string RES_TOK_19675
        {
            // Nothing here depends on any other property in RS. Each getter stands alone and can
            // be read in any order.
            get { return RC.GetStr("RES_TOK_19675"); }
        }

        public static string RES_TOK_19676
        {
            get { return RC.GetStr("RES_TOK_19676"); }
        }

        public static string RES_TOK_19677
        {
            get { return RC.GetStr("RES_TOK_19677"); }
        }

        public static string RES_TOK_19678
        {
            get { return RC.GetStr("RES_TOK_19678"); }
        }

        public static string RES_TOK_19679
        {
            get { return RC.GetStr("RES_TOK_19679"); }
        }

        /// <summary>
        /// RES_TOK_1968 again breaks the five-digit run. "1968" is greater than every "1967x" key
        /// at its fourth digit and is a prefix of "19680", so it sits between 19679 and 19680.
        /// </summary>
        public static string RES_TOK_1968
        {
            get { return RC.GetStr("RES_TOK_1968"); }
        }

        public static string RES_TOK_19680
        {
            get { return RC.GetStr("RES_TOK_19680"); }
        }

        public static string RES_TOK_19681
        {
            get { return RC.GetStr("RES_TOK_19681"); }
        }

        public static string RES_TOK_19682
        {
            get { return RC.GetStr("RES_TOK_19682"); }
        }

        public static string RES_TOK_19683
        {
            // When adding a token, place it by ordinal string order and make its literal match its
            // name. That keeps both the lookup and the listing consistent with every entry here.
            get { return RC.GetStr("RES_TOK_19683"); }
        }

        public static string RES_TOK_19684
        {
            get { return RC.GetStr("RES_TOK_19684"); }
        }

        public static string RES_TOK_19685
        {
            get { return RC.GetStr("RES_TOK_19685"); }
        }

        public static string RES_TOK_19686
        {
            get { return RC.GetStr("RES_TOK_19686"); }
        }

        public static string RES_TOK_19687
        {
            get { return RC.GetStr("RES_TOK_19687"); }
        }

        public static string RES_TOK_19688
        {
            get { return RC.GetStr("RES_TOK_19688"); }
        }

        public static string RES_TOK_19689
        {
            get { return RC.GetStr("RES_TOK_19689"); }
        }

        /// <summary>
        /// RES_TOK_1969 is inserted after 19689 and before 19690 by the same prefix rule used for
        /// 1966, 1967 and 1968.
        /// </summary>
        public static string RES_TOK_1969
        {
            get { return RC.GetStr("RES_TOK_1969"); }
        }

        public static string RES_TOK_19690
        {
            get { return RC.GetStr("RES_TOK_19690"); }
        }

        public static string RES_TOK_19691
        {
            get { return RC.GetStr("RES_TOK_19691"); }
        }

        public static string RES_TOK_19692
        {
            get { return RC.GetStr("RES_TOK_19692"); }
        }

        public static string RES_TOK_19693
        {
            // Because RS is partial, a property name declared here must not be repeated in any
            // other declaration of RS in this namespace, or compilation fails.
            get { return RC.GetStr("RES_TOK_19693"); }
        }

        public static string RES_TOK_19694
        {
            get { return RC.GetStr("RES_TOK_19694"); }
        }

        public static string RES_TOK_19695
        {
            get { return RC.GetStr("RES_TOK_19695"); }
        }

        public static string RES_TOK_19696
        {
            get { return RC.GetStr("RES_TOK_19696"); }
        }

        public static string RES_TOK_19697
        {
            get { return RC.GetStr("RES_TOK_19697"); }
        }

        public static string RES_TOK_19698
        {
            get { return RC.GetStr("RES_TOK_19698"); }
        }

        public static string RES_TOK_19699
        {
            get { return RC.GetStr("RES_TOK_19699"); }
        }

        /// <summary>
        /// RES_TOK_197 comes after 19699 because comparing "19699" with "197" stops at the third
        /// digit, where '6' &lt; '7'. The three-digit key therefore outranks every "196xx" key.
        /// </summary>
        public static string RES_TOK_197
        {
            get { return RC.GetStr("RES_TOK_197"); }
        }

        /// <summary>
        /// RES_TOK_1970 follows RES_TOK_197 because "197" is a prefix of "1970", and a shorter
        /// prefix sorts first.
        /// </summary>
        public static string RES_TOK_1970
        {
            get { return RC.GetStr("RES_TOK_1970"); }
        }

        /// <summary>
        /// RES_TOK_19700 in turn follows 1970 as its extension. This is why the sequence 197, 1970,
        /// 19700 to 19709, then 1971 appears.
        /// </summary>
        public static string RES_TOK_19700
        {
            get { return RC.GetStr("RES_TOK_19700"); }
        }

        public static string RES_TOK_19701
        {
            get { return RC.GetStr("RES_TOK_19701"); }
        }

        public static string RES_TOK_19702
        {
            get { return RC.GetStr("RES_TOK_19702"); }
        }

        public static string RES_TOK_19703
        {
            get { return RC.GetStr("RES_TOK_19703"); }
        }

        public static string RES_TOK_19704
        {
            get { return RC.GetStr("RES_TOK_19704"); }
        }

        public static string RES_TOK_19705
        {
            // Read-only pass-through: the property holds no state, so concurrent reads depend only
            // on how RC.GetStr behaves.
            get { return RC.GetStr("RES_TOK_19705"); }
        }

        public static string RES_TOK_19706
        {
            get { return RC.GetStr("RES_TOK_19706"); }
        }

        public static string RES_TOK_19707
        {
            get { return RC.GetStr("RES_TOK_19707"); }
        }

        public static string RES_TOK_19708
        {
            get { return RC.GetStr("RES_TOK_19708"); }
        }

        public static string RES_TOK_19709
        {
            get { return RC.GetStr("RES_TOK_19709"); }
        }

        /// <summary>
        /// RES_TOK_1971 comes after 19709 and before 19710, the same four-digit insertion seen at
        /// every decade boundary.
        /// </summary>
        public static string RES_TOK_1971
        {
            get { return RC.GetStr("RES_TOK_1971"); }
        }

        public static string RES_TOK_19710
        {
            get { return RC.GetStr("RES_TOK_19710"); }
        }

        public static string RES_TOK_19711
        {
            get { return RC.GetStr("RES_TOK_19711"); }
        }

        public static string RES_TOK_19712
        {
            get { return RC.GetStr("RES_TOK_19712"); }
        }

        public static string RES_TOK_19713
        {
            get { return RC.GetStr("RES_TOK_19713"); }
        }

        public static string RES_TOK_19714
        {
            get { return RC.GetStr("RES_TOK_19714"); }
        }

        public static string RES_TOK_19715
        {
            // As elsewhere, the literal is the sole argument, and no formatting, trimming or
            // substitution is applied to the result.
            get { return RC.GetStr("RES_TOK_19715"); }
        }

        public static string RES_TOK_19716
        {
            get { return RC.GetStr("RES_TOK_19716"); }
        }

        public static string RES_TOK_19717
        {
            get { return RC.GetStr("RES_TOK_19717"); }
        }

        public static string RES_TOK_19718
        {
            get { return RC.GetStr("RES_TOK_19718"); }
        }

        public static string RES_TOK_19719
        {
            get { return RC.GetStr("RES_TOK_19719"); }
        }

        /// <summary>
        /// RES_TOK_1972 marks the start of the 1972x block. Four-digit keys from 1966 to 1991 each
        /// open the block of five-digit keys they prefix.
        /// </summary>
        public static string RES_TOK_1972
        {
            get { return RC.GetStr("RES_TOK_1972"); }
        }

        public static string RES_TOK_19720
        {
            get { return RC.GetStr("RES_TOK_19720"); }
        }

        public static string RES_TOK_19721
        {
            get { return RC.GetStr("RES_TOK_19721"); }
        }

        public static string RES_TOK_19722
        {
            get { return RC.GetStr("RES_TOK_19722"); }
        }

        public static string RES_TOK_19723
        {
            get { return RC.GetStr("RES_TOK_19723"); }
        }

        public static string RES_TOK_19724
        {
            get { return RC.GetStr("RES_TOK_19724"); }
        }

        public static string RES_TOK_19725
        {
            // A caller receiving null from this property would be receiving it straight from
            // RC.GetStr, since nothing in between alters the value.
            get { return RC.GetStr("RES_TOK_19725"); }
        }

        public static string RES_TOK_19726
        {
            get { return RC.GetStr("RES_TOK_19726"); }
        }

        public static string RES_TOK_19727
        {
            get { return RC.GetStr("RES_TOK_19727"); }
        }

        public static string RES_TOK_19728
        {
            get { return RC.GetStr("RES_TOK_19728"); }
        }

        public static string RES_TOK_19729
        {
            get { return RC.GetStr("RES_TOK_19729"); }
        }

        /// <summary>
        /// RES_TOK_1973 sits between 19729 and 19730 by the prefix rule.
        /// </summary>
        public static string RES_TOK_1973
        {
            get { return RC.GetStr("RES_TOK_1973"); }
        }

        public static string RES_TOK_19730
        {
            get { return RC.GetStr("RES_TOK_19730"); }
        }

        public static string RES_TOK_19731
        {
            get { return RC.GetStr("RES_TOK_19731"); }
        }

        public static string RES_TOK_19732
        {
            get { return RC.GetStr("RES_TOK_19732"); }
        }

        public static string RES_TOK_19733
        {
            get { return RC.GetStr("RES_TOK_19733"); }
        }

        public static string RES_TOK_19734
        {
            get { return RC.GetStr("RES_TOK_19734"); }
        }

        public static string RES_TOK_19735
        {
            // Each property costs one call per read. Heavy repeated reads can be reduced by the
            // caller holding the value, not by changing this getter.
            get { return RC.GetStr("RES_TOK_19735"); }
        }

        public static string RES_TOK_19736
        {
            get { return RC.GetStr("RES_TOK_19736"); }
        }

        public static string RES_TOK_19737
        {
            get { return RC.GetStr("RES_TOK_19737"); }
        }

        public static string RES_TOK_19738
        {
            get { return RC.GetStr("RES_TOK_19738"); }
        }

        public static string RES_TOK_19739
        {
            get { return RC.GetStr("RES_TOK_19739"); }
        }

        /// <summary>
        /// RES_TOK_1974 heads the 1974x block.
        /// </summary>
        public static string RES_TOK_1974
        {
            get { return RC.GetStr("RES_TOK_1974"); }
        }

        public static string RES_TOK_19740
        {
            get { return RC.GetStr("RES_TOK_19740"); }
        }

        public static string RES_TOK_19741
        {
            get { return RC.GetStr("RES_TOK_19741"); }
        }

        public static string RES_TOK_19742
        {
            get { return RC.GetStr("RES_TOK_19742"); }
        }

        public static string RES_TOK_19743
        {
            get { return RC.GetStr("RES_TOK_19743"); }
        }

        public static string RES_TOK_19744
        {
            get { return RC.GetStr("RES_TOK_19744"); }
        }

        public static string RES_TOK_19745
        {
            // The literal must stay identical to the name. For RES_TOK_19745 the lookup key is
            // exactly "RES_TOK_19745", with no prefix or suffix added.
            get { return RC.GetStr("RES_TOK_19745"); }
        }

        public static string RES_TOK_19746
        {
            get { return RC.GetStr("RES_TOK_19746"); }
        }

        public static string RES_TOK_19747
        {
            get { return RC.GetStr("RES_TOK_19747"); }
        }

        public static string RES_TOK_19748
        {
            get { return RC.GetStr("RES_TOK_19748"); }
        }

        public static string RES_TOK_19749
        {
            get { return RC.GetStr("RES_TOK_19749"); }
        }

        /// <summary>
        /// RES_TOK_1975 heads the 1975x block, placed after 19749.
        /// </summary>
        public static string RES_TOK_1975
        {
            get { return RC.GetStr("RES_TOK_1975"); }
        }

        public static string RES_TOK_19750
        {
            get { return RC.GetStr("RES_TOK_19750"); }
        }

        public static string RES_TOK_19751
        {
            get { return RC.GetStr("RES_TOK_19751"); }
        }

        public static string RES_TOK_19752
        {
            get { return RC.GetStr("RES_TOK_19752"); }
        }

        public static string RES_TOK_19753
        {
            get { return RC.GetStr("RES_TOK_19753"); }
        }

        public static string RES_TOK_19754
        {
            get { return RC.GetStr("RES_TOK_19754"); }
        }

        public static string RES_TOK_19755
        {
            // No setter and no backing field: the value exists only for the duration of the call.
            get { return RC.GetStr("RES_TOK_19755"); }
        }

        public static string RES_TOK_19756
        {
            get { return RC.GetStr("RES_TOK_19756"); }
        }

        public static string RES_TOK_19757
        {
            get { return RC.GetStr("RES_TOK_19757"); }
        }

        public static string RES_TOK_19758
        {
            get { return RC.GetStr("RES_TOK_19758"); }
        }

        public static string RES_TOK_19759
        {
            get { return RC.GetStr("RES_TOK_19759"); }
        }

        /// <summary>
        /// RES_TOK_1976 heads the 1976x block, placed after 19759.
        /// </summary>
        public static string RES_TOK_1976
        {
            get { return RC.GetStr("RES_TOK_1976"); }
        }

        public static string RES_TOK_19760
        {
            get { return RC.GetStr("RES_TOK_19760"); }
        }

        public static string RES_TOK_19761
        {
            get { return RC.GetStr("RES_TOK_19761"); }
        }

        public static string RES_TOK_19762
        {
            get { return RC.GetStr("RES_TOK_19762"); }
        }

        public static string RES_TOK_19763
        {
            get { return RC.GetStr("RES_TOK_19763"); }
        }

        public static string RES_TOK_19764
        {
            get { return RC.GetStr("RES_TOK_19764"); }
        }

        public static string RES_TOK_19765
        {
            // Removing a property breaks any caller referencing it at compile time, which makes
            // unused or renamed tokens easy to find.
            get { return RC.GetStr("RES_TOK_19765"); }
        }

        public static string RES_TOK_19766
        {
            get { return RC.GetStr("RES_TOK_19766"); }
        }

        public static string RES_TOK_19767
        {
            get { return RC.GetStr("RES_TOK_19767"); }
        }

        public static string RES_TOK_19768
        {
            get { return RC.GetStr("RES_TOK_19768"); }
        }

        public static string RES_TOK_19769
        {
            get { return RC.GetStr("RES_TOK_19769"); }
        }

        /// <summary>
        /// RES_TOK_1977 heads the 1977x block, placed after 19769.
        /// </summary>
        public static string RES_TOK_1977
        {
            get { return RC.GetStr("RES_TOK_1977"); }
        }

        public static string RES_TOK_19770
        {
            get { return RC.GetStr("RES_TOK_19770"); }
        }

        public static string RES_TOK_19771
        {
            get { return RC.GetStr("RES_TOK_19771"); }
        }

        public static string RES_TOK_19772
        {
            get { return RC.GetStr("RES_TOK_19772"); }
        }

        public static string RES_TOK_19773
        {
            get { return RC.GetStr("RES_TOK_19773"); }
        }

        public static string RES_TOK_19774
        {
            get { return RC.GetStr("RES_TOK_19774"); }
        }

        public static string RES_TOK_19775
        {
            get { return RC.GetStr("RES_TOK_19775"); }
        }

        public static string RES_TOK_19776
        {
            get { return RC.GetStr("RES_TOK_19776"); }
        }

        public static string RES_TOK_19777
        {
            get { return RC.GetStr("RES_TOK_19777"); }
        }

        public static string RES_TOK_19778
        {
            get { return RC.GetStr("RES_TOK_19778"); }
        }

        public static string RES_TOK_19779
        {
            get { return RC.GetStr("RES_TOK_19779"); }
        }

        /// <summary>
        /// RES_TOK_1978 heads the 1978x block, placed after 19779.
        /// </summary>
        public static string RES_TOK_1978
        {
            get { return RC.GetStr("RES_TOK_1978"); }
        }

        public static string RES_TOK_19780
        {
            get { return RC.GetStr("RES_TOK_19780"); }
        }

        public static string RES_TOK_19781
        {
            get { return RC.GetStr("RES_TOK_19781"); }
        }

        public static string RES_TOK_19782
        {
            get { return RC.GetStr("RES_TOK_19782"); }
        }

        public static string RES_TOK_19783
        {
            get { return RC.GetStr("RES_TOK_19783"); }
        }

        public static string RES_TOK_19784
        {
            get { return RC.GetStr("RES_TOK_19784"); }
        }

        public static string RES_TOK_19785
        {
            get { return RC.GetStr("RES_TOK_19785"); }
        }

        public static string RES_TOK_19786
        {
            get { return RC.GetStr("RES_TOK_19786"); }
        }

        public static string RES_TOK_19787
        {
            get { return RC.GetStr("RES_TOK_19787"); }
        }

        public static string RES_TOK_19788
        {
            get { return RC.GetStr("RES_TOK_19788"); }
        }

        public static string RES_TOK_19789
        {
            get { return RC.GetStr("RES_TOK_19789"); }
        }

        /// <summary>
        /// RES_TOK_1979 heads the 1979x block, placed after 19789.
        /// </summary>
        public static string RES_TOK_1979
        {
            get { return RC.GetStr("RES_TOK_1979"); }
        }

        public static string RES_TOK_19790
        {
            get { return RC.GetStr("RES_TOK_19790"); }
        }

        public static string RES_TOK_19791
        {
            get { return RC.GetStr("RES_TOK_19791"); }
        }

        public static string RES_TOK_19792
        {
            get { return RC.GetStr("RES_TOK_19792"); }
        }

        public static string RES_TOK_19793
        {
            get { return RC.GetStr("RES_TOK_19793"); }
        }

        public static string RES_TOK_19794
        {
            get { return RC.GetStr("RES_TOK_19794"); }
        }

        public static string RES_TOK_19795
        {
            get { return RC.GetStr("RES_TOK_19795"); }
        }

        public static string RES_TOK_19796
        {
            get { return RC.GetStr("RES_TOK_19796"); }
        }

        public static string RES_TOK_19797
        {
            get { return RC.GetStr("RES_TOK_19797"); }
        }

        public static string RES_TOK_19798
        {
            get { return RC.GetStr("RES_TOK_19798"); }
        }

        public static string RES_TOK_19799
        {
            get { return RC.GetStr("RES_TOK_19799"); }
        }

        /// <summary>
        /// RES_TOK_198 follows 19799. Comparing "19799" with "198" stops at the third digit ('7'
        /// &lt; '8'), so the three-digit key outranks every "197xx" key, just as RES_TOK_197 did
        /// for the "196xx" keys.
        /// </summary>
        public static string RES_TOK_198
        {
            get { return RC.GetStr("RES_TOK_198"); }
        }

        /// <summary>
        /// RES_TOK_1980 follows RES_TOK_198 because "198" is a prefix of it.
        /// </summary>
        public static string RES_TOK_1980
        {
            get { return RC.GetStr("RES_TOK_1980"); }
        }

        public static string RES_TOK_19800
        {
            get { return RC.GetStr("RES_TOK_19800"); }
        }

        public static string RES_TOK_19801
        {
            get { return RC.GetStr("RES_TOK_19801"); }
        }

        public static string RES_TOK_19802
        {
            get { return RC.GetStr("RES_TOK_19802"); }
        }

        public static string RES_TOK_19803
        {
            get { return RC.GetStr("RES_TOK_19803"); }
        }

        public static string RES_TOK_19804
        {
            get { return RC.GetStr("RES_TOK_19804"); }
        }

        public static string RES_TOK_19805
        {
            get { return RC.GetStr("RES_TOK_19805"); }
        }

        public static string RES_TOK_19806
        {
            get { return RC.GetStr("RES_TOK_19806"); }
        }

        public static string RES_TOK_19807
        {
            get { return RC.GetStr("RES_TOK_19807"); }
        }

        public static string RES_TOK_19808
        {
            get { return RC.GetStr("RES_TOK_19808"); }
        }

        public static string RES_TOK_19809
        {
            get { return RC.GetStr("RES_TOK_19809"); }
        }

        /// <summary>
        /// RES_TOK_1981 heads the 1981x block, placed after 19809.
        /// </summary>
        public static string RES_TOK_1981
        {
            get { return RC.GetStr("RES_TOK_1981"); }
        }

        public static string RES_TOK_19810
        {
            get { return RC.GetStr("RES_TOK_19810"); }
        }

        public static string RES_TOK_19811
        {
            get { return RC.GetStr("RES_TOK_19811"); }
        }

        public static string RES_TOK_19812
        {
            get { return RC.GetStr("RES_TOK_19812"); }
        }

        public static string RES_TOK_19813
        {
            get { return RC.GetStr("RES_TOK_19813"); }
        }

        public static string RES_TOK_19814
        {
            get { return RC.GetStr("RES_TOK_19814"); }
        }

        public static string RES_TOK_19815
        {
            get { return RC.GetStr("RES_TOK_19815"); }
        }

        public static string RES_TOK_19816
        {
            get { return RC.GetStr("RES_TOK_19816"); }
        }

        public static string RES_TOK_19817
        {
            get { return RC.GetStr("RES_TOK_19817"); }
        }

        public static string RES_TOK_19818
        {
            get { return RC.GetStr("RES_TOK_19818"); }
        }

        public static string RES_TOK_19819
        {
            get { return RC.GetStr("RES_TOK_19819"); }
        }

        /// <summary>
        /// RES_TOK_1982 heads the 1982x block, placed after 19819.
        /// </summary>
        public static string RES_TOK_1982
        {
            get { return RC.GetStr("RES_TOK_1982"); }
        }

        public static string RES_TOK_19820
        {
            get { return RC.GetStr("RES_TOK_19820"); }
        }

        public static string RES_TOK_19821
        {
            get { return RC.GetStr("RES_TOK_19821"); }
        }

        public static string RES_TOK_19822
        {
            get { return RC.GetStr("RES_TOK_19822"); }
        }

        public static string RES_TOK_19823
        {
            get { return RC.GetStr("RES_TOK_19823"); }
        }

        public static string RES_TOK_19824
        {
            get { return RC.GetStr("RES_TOK_19824"); }
        }

        public static string RES_TOK_19825
        {
            get { return RC.GetStr("RES_TOK_19825"); }
        }

        public static string RES_TOK_19826
        {
            get { return RC.GetStr("RES_TOK_19826"); }
        }

        public static string RES_TOK_19827
        {
            get { return RC.GetStr("RES_TOK_19827"); }
        }

        public static string RES_TOK_19828
        {
            get { return RC.GetStr("RES_TOK_19828"); }
        }

        public static string RES_TOK_19829
        {
            get { return RC.GetStr("RES_TOK_19829"); }
        }

        /// <summary>
        /// RES_TOK_1983 heads the 1983x block, placed after 19829.
        /// </summary>
        public static string RES_TOK_1983
        {
            get { return RC.GetStr("RES_TOK_1983"); }
        }

        public static string RES_TOK_19830
        {
            get { return RC.GetStr("RES_TOK_19830"); }
        }

        public static string RES_TOK_19831
        {
            get { return RC.GetStr("RES_TOK_19831"); }
        }

        public static string RES_TOK_19832
        {
            get { return RC.GetStr("RES_TOK_19832"); }
        }

        public static string RES_TOK_19833
        {
            get { return RC.GetStr("RES_TOK_19833"); }
        }

        public static string RES_TOK_19834
        {
            get { return RC.GetStr("RES_TOK_19834"); }
        }

        public static string RES_TOK_19835
        {
            get { return RC.GetStr("RES_TOK_19835"); }
        }

        public static string RES_TOK_19836
        {
            get { return RC.GetStr("RES_TOK_19836"); }
        }

        public static string RES_TOK_19837
        {
            get { return RC.GetStr("RES_TOK_19837"); }
        }

        public static string RES_TOK_19838
        {
            get { return RC.GetStr("RES_TOK_19838"); }
        }

        public static string RES_TOK_19839
        {
            get { return RC.GetStr("RES_TOK_19839"); }
        }

        /// <summary>
        /// RES_TOK_1984 heads the 1984x block, placed after 19839.
        /// </summary>
        public static string RES_TOK_1984
        {
            get { return RC.GetStr("RES_TOK_1984"); }
        }

        public static string RES_TOK_19840
        {
            get { return RC.GetStr("RES_TOK_19840"); }
        }

        public static string RES_TOK_19841
        {
            get { return RC.GetStr("RES_TOK_19841"); }
        }

        public static string RES_TOK_19842
        {
            get { return RC.GetStr("RES_TOK_19842"); }
        }

        public static string RES_TOK_19843
        {
            get { return RC.GetStr("RES_TOK_19843"); }
        }

        public static string RES_TOK_19844
        {
            get { return RC.GetStr("RES_TOK_19844"); }
        }

        public static string RES_TOK_19845
        {
            get { return RC.GetStr("RES_TOK_19845"); }
        }

        public static string RES_TOK_19846
        {
            get { return RC.GetStr("RES_TOK_19846"); }
        }

        public static string RES_TOK_19847
        {
            get { return RC.GetStr("RES_TOK_19847"); }
        }

        public static string RES_TOK_19848
        {
            get { return RC.GetStr("RES_TOK_19848"); }
        }

        public static string RES_TOK_19849
        {
            get { return RC.GetStr("RES_TOK_19849"); }
        }

        /// <summary>
        /// RES_TOK_1985 heads the 1985x block, placed after 19849.
        /// </summary>
        public static string RES_TOK_1985
        {
            get { return RC.GetStr("RES_TOK_1985"); }
        }

        public static string RES_TOK_19850
        {
            get { return RC.GetStr("RES_TOK_19850"); }
        }

        public static string RES_TOK_19851
        {
            get { return RC.GetStr("RES_TOK_19851"); }
        }

        public static string RES_TOK_19852
        {
            get { return RC.GetStr("RES_TOK_19852"); }
        }

        public static string RES_TOK_19853
        {
            get { return RC.GetStr("RES_TOK_19853"); }
        }

        public static string RES_TOK_19854
        {
            get { return RC.GetStr("RES_TOK_19854"); }
        }

        public static string RES_TOK_19855
        {
            get { return RC.GetStr("RES_TOK_19855"); }
        }

        public static string RES_TOK_19856
        {
            get { return RC.GetStr("RES_TOK_19856"); }
        }

        public static string RES_TOK_19857
        {
            get { return RC.GetStr("RES_TOK_19857"); }
        }

        public static string RES_TOK_19858
        {
            get { return RC.GetStr("RES_TOK_19858"); }
        }

        public static string RES_TOK_19859
        {
            get { return RC.GetStr("RES_TOK_19859"); }
        }

        /// <summary>
        /// RES_TOK_1986 heads the 1986x block, placed after 19859.
        /// </summary>
        public static string RES_TOK_1986
        {
            get { return RC.GetStr("RES_TOK_1986"); }
        }

        public static string RES_TOK_19860
        {
            get { return RC.GetStr("RES_TOK_19860"); }
        }

        public static string RES_TOK_19861
        {
            get { return RC.GetStr("RES_TOK_19861"); }
        }

        public static string RES_TOK_19862
        {
            get { return RC.GetStr("RES_TOK_19862"); }
        }

        public static string RES_TOK_19863
        {
            get { return RC.GetStr("RES_TOK_19863"); }
        }

        public static string RES_TOK_19864
        {
            get { return RC.GetStr("RES_TOK_19864"); }
        }

        public static string RES_TOK_19865
        {
            get { return RC.GetStr("RES_TOK_19865"); }
        }

        public static string RES_TOK_19866
        {
            get { return RC.GetStr("RES_TOK_19866"); }
        }

        public static string RES_TOK_19867
        {
            get { return RC.GetStr("RES_TOK_19867"); }
        }

        public static string RES_TOK_19868
        {
            get { return RC.GetStr("RES_TOK_19868"); }
        }

        public static string RES_TOK_19869
        {
            get { return RC.GetStr("RES_TOK_19869"); }
        }

        /// <summary>
        /// RES_TOK_1987 heads the 1987x block, placed after 19869.
        /// </summary>
        public static string RES_TOK_1987
        {
            get { return RC.GetStr("RES_TOK_1987"); }
        }

        public static string RES_TOK_19870
        {
            get { return RC.GetStr("RES_TOK_19870"); }
        }

        public static string RES_TOK_19871
        {
            get { return RC.GetStr("RES_TOK_19871"); }
        }

        public static string RES_TOK_19872
        {
            get { return RC.GetStr("RES_TOK_19872"); }
        }

        public static string RES_TOK_19873
        {
            get { return RC.GetStr("RES_TOK_19873"); }
        }

        public static string RES_TOK_19874
        {
            get { return RC.GetStr("RES_TOK_19874"); }
        }

        public static string RES_TOK_19875
        {
            get { return RC.GetStr("RES_TOK_19875"); }
        }

        public static string RES_TOK_19876
        {
            get { return RC.GetStr("RES_TOK_19876"); }
        }

        public static string RES_TOK_19877
        {
            get { return RC.GetStr("RES_TOK_19877"); }
        }

        public static string RES_TOK_19878
        {
            get { return RC.GetStr("RES_TOK_19878"); }
        }

        public static string RES_TOK_19879
        {
            get { return RC.GetStr("RES_TOK_19879"); }
        }

        /// <summary>
        /// RES_TOK_1988 heads the 1988x block, placed after 19879.
        /// </summary>
        public static string RES_TOK_1988
        {
            get { return RC.GetStr("RES_TOK_1988"); }
        }

        public static string RES_TOK_19880
        {
            get { return RC.GetStr("RES_TOK_19880"); }
        }

        public static string RES_TOK_19881
        {
            get { return RC.GetStr("RES_TOK_19881"); }
        }

        public static string RES_TOK_19882
        {
            get { return RC.GetStr("RES_TOK_19882"); }
        }

        public static string RES_TOK_19883
        {
            get { return RC.GetStr("RES_TOK_19883"); }
        }

        public static string RES_TOK_19884
        {
            get { return RC.GetStr("RES_TOK_19884"); }
        }

        public static string RES_TOK_19885
        {
            get { return RC.GetStr("RES_TOK_19885"); }
        }

        public static string RES_TOK_19886
        {
            get { return RC.GetStr("RES_TOK_19886"); }
        }

        public static string RES_TOK_19887
        {
            get { return RC.GetStr("RES_TOK_19887"); }
        }

        public static string RES_TOK_19888
        {
            get { return RC.GetStr("RES_TOK_19888"); }
        }

        public static string RES_TOK_19889
        {
            get { return RC.GetStr("RES_TOK_19889"); }
        }

        /// <summary>
        /// RES_TOK_1989 heads the 1989x block, placed after 19889.
        /// </summary>
        public static string RES_TOK_1989
        {
            get { return RC.GetStr("RES_TOK_1989"); }
        }

        public static string RES_TOK_19890
        {
            get { return RC.GetStr("RES_TOK_19890"); }
        }

        public static string RES_TOK_19891
        {
            get { return RC.GetStr("RES_TOK_19891"); }
        }

        public static string RES_TOK_19892
        {
            get { return RC.GetStr("RES_TOK_19892"); }
        }

        public static string RES_TOK_19893
        {
            get { return RC.GetStr("RES_TOK_19893"); }
        }

        public static string RES_TOK_19894
        {
            get { return RC.GetStr("RES_TOK_19894"); }
        }

        public static string RES_TOK_19895
        {
            get { return RC.GetStr("RES_TOK_19895"); }
        }

        public static string RES_TOK_19896
        {
            get { return RC.GetStr("RES_TOK_19896"); }
        }

        public static string RES_TOK_19897
        {
            get { return RC.GetStr("RES_TOK_19897"); }
        }

        public static string RES_TOK_19898
        {
            get { return RC.GetStr("RES_TOK_19898"); }
        }

        public static string RES_TOK_19899
        {
            get { return RC.GetStr("RES_TOK_19899"); }
        }

        /// <summary>
        /// RES_TOK_199 follows 19899. "198xx" loses to "199" at the third digit ('8' &lt; '9'), the
        /// same pattern as RES_TOK_197 and RES_TOK_198.
        /// </summary>
        public static string RES_TOK_199
        {
            get { return RC.GetStr("RES_TOK_199"); }
        }

        /// <summary>
        /// RES_TOK_1990 follows RES_TOK_199 as its extension, then the 1990x block runs from 19900
        /// to 19909.
        /// </summary>
        public static string RES_TOK_1990
        {
            get { return RC.GetStr("RES_TOK_1990"); }
        }

        public static string RES_TOK_19900
        {
            get { return RC.GetStr("RES_TOK_19900"); }
        }

        public static string RES_TOK_19901
        {
            get { return RC.GetStr("RES_TOK_19901"); }
        }

        public static string RES_TOK_19902
        {
            get { return RC.GetStr("RES_TOK_19902"); }
        }

        public static string RES_TOK_19903
        {
            get { return RC.GetStr("RES_TOK_19903"); }
        }

        public static string RES_TOK_19904
        {
            get { return RC.GetStr("RES_TOK_19904"); }
        }

        public static string RES_TOK_19905
        {
            get { return RC.GetStr("RES_TOK_19905"); }
        }

        public static string RES_TOK_19906
        {
            get { return RC.GetStr("RES_TOK_19906"); }
        }

        public static string RES_TOK_19907
        {
            get { return RC.GetStr("RES_TOK_19907"); }
        }

        public static string RES_TOK_19908
        {
            get { return RC.GetStr("RES_TOK_19908"); }
        }

        public static string RES_TOK_19909
        {
            get { return RC.GetStr("RES_TOK_19909"); }
        }

        /// <summary>
        /// RES_TOK_1991 sits between 19909 and 19910 by the prefix rule.
        /// </summary>
        public static string RES_TOK_1991
        {
            get { return RC.GetStr("RES_TOK_1991"); }
        }

        public static string RES_TOK_19910
        {
            get { return RC.GetStr("RES_TOK_19910"); }
        }

        /// <summary>
        /// Last entry: RES_TOK_19911 follows 19910 at the final digit. A new key above it in
        /// ordinal order, such as RES_TOK_19912, would go after this property.
        /// </summary>
        public static string RES_TOK_19911
        {
            get { return RC.GetStr("RES_TOK_19911"); }
        }
    }
}
