/*
 * Exposes a fixed set of string resources as static read-only properties on the static class RS,
 * so callers write RS.RES_TOK_8001 instead of passing a key string by hand. All 201 properties
 * have the same shape: a getter annotated [NotNull] that passes RC.GetStr a string literal
 * identical to the property's own name and returns what that call yields. The class keeps no
 * fields, so there is no shared state here and no required call order, and reading one property
 * never affects another. Members are ordered by comparing their names as strings rather than as
 * numbers, which is why keys such as RES_TOK_795, RES_TOK_8 and RES_TOK_81 appear among the
 * four-digit ones.
 */
namespace Core.Rpt.Res {
    using Core.Sys;

    public static partial class RS {
        /// <summary>
        /// Every property below repeats this shape: the attribute, a public static string type and
        /// a get-only accessor. The [NotNull] annotation tells callers and static analysis to treat
        /// the returned text as non-null, so call sites can skip null checks. The getter adds no
        /// check of its own, so that promise rests on what RC.GetStr returns for this key.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7943 {
            // The literal passed here is the lookup key and the only link between this property
            // and its stored text. The property name and the literal match character for
            // character, but only the literal matters at run time. Changing the literal changes
            // which entry is fetched even if the name stays the same, and renaming the property
            // alone leaves the key as it was. Nothing is stored in the class, so RC.GetStr runs on
            // every read and each read returns whatever it yields at that moment.
            get { return RC.GetStr("RES_TOK_7943"); }
        }
        
        [NotNull]
        public static string RES_TOK_7944 {
            get { return RC.GetStr("RES_TOK_7944"); }
        }
        
        [NotNull]
        public static string RES_TOK_7945 {
            get { return RC.GetStr("RES_TOK_7945"); }
        }
        
        [NotNull]
        public static string RES_TOK_7946 {
            get { return RC.GetStr("RES_TOK_7946"); }
        }
        
        [NotNull]
        public static string RES_TOK_7947 {
            get { return RC.GetStr("RES_TOK_7947"); }
        }
        
        [NotNull]
        public static string RES_TOK_7948 {
            get { return RC.GetStr("RES_TOK_7948"); }
        }
        
        [NotNull]
        public static string RES_TOK_7949 {
            get { return RC.GetStr("RES_TOK_7949"); }
        }
        
        /// <summary>
        /// RES_TOK_795 sits here because names are compared character by character. Against
        /// RES_TOK_7949 the first difference is '4' versus '5', so 7949 comes first. RES_TOK_795 is
        /// also a prefix of RES_TOK_7950, and a prefix sorts before the longer name. As a number
        /// 795 is far below 7949, so anyone scanning for a key should follow this string order, not
        /// numeric order.
        /// </summary>
        [NotNull]
        public static string RES_TOK_795 {
            get { return RC.GetStr("RES_TOK_795"); }
        }
        
        [NotNull]
        public static string RES_TOK_7950 {
            get { return RC.GetStr("RES_TOK_7950"); }
        }
        
        [NotNull]
        public static string RES_TOK_7951 {
            get { return RC.GetStr("RES_TOK_7951"); }
        }
        
        [NotNull]
        public static string RES_TOK_7952 {
            get { return RC.GetStr("RES_TOK_7952"); }
        }
        
        [NotNull]
        public static string RES_TOK_7953 {
            get { return RC.GetStr("RES_TOK_7953"); }
        }
        
        [NotNull]
        public static string RES_TOK_7954 {
            get { return RC.GetStr("RES_TOK_7954"); }
        }
        
        [NotNull]
        public static string RES_TOK_7955 {
            get { return RC.GetStr("RES_TOK_7955"); }
        }
        
        [NotNull]
        public static string RES_TOK_7956 {
            get { return RC.GetStr("RES_TOK_7956"); }
        }
        
        [NotNull]
        public static string RES_TOK_7957 {
            get { return RC.GetStr("RES_TOK_7957"); }
        }
        
        [NotNull]
        public static string RES_TOK_7958 {
            get { return RC.GetStr("RES_TOK_7958"); }
        }
        
        [NotNull]
        public static string RES_TOK_7959 {
            get { return RC.GetStr("RES_TOK_7959"); }
        }
        
        /// <summary>
        /// RES_TOK_796 follows RES_TOK_7959 because the two names agree up to "79" and then '6' is
        /// greater than '5'. It heads a group with RES_TOK_7960 to RES_TOK_7969, the ten names it
        /// is a prefix of. Each later three-digit key up to RES_TOK_799 starts its own group of ten
        /// in the same way.
        /// </summary>
        [NotNull]
        public static string RES_TOK_796 {
            get { return RC.GetStr("RES_TOK_796"); }
        }
        
        [NotNull]
        public static string RES_TOK_7960 {
            get { return RC.GetStr("RES_TOK_7960"); }
        }
        
        [NotNull]
        public static string RES_TOK_7961 {
            get { return RC.GetStr("RES_TOK_7961"); }
        }
        
        [NotNull]
        public static string RES_TOK_7962 {
            get { return RC.GetStr("RES_TOK_7962"); }
        }
        
        [NotNull]
        public static string RES_TOK_7963 {
            get { return RC.GetStr("RES_TOK_7963"); }
        }
        
        [NotNull]
        public static string RES_TOK_7964 {
            get { return RC.GetStr("RES_TOK_7964"); }
        }
        
        [NotNull]
        public static string RES_TOK_7965 {
            get { return RC.GetStr("RES_TOK_7965"); }
        }
        
        [NotNull]
        public static string RES_TOK_7966 {
            get { return RC.GetStr("RES_TOK_7966"); }
        }
        
        [NotNull]
        public static string RES_TOK_7967 {
            get { return RC.GetStr("RES_TOK_7967"); }
        }
        
        [NotNull]
        public static string RES_TOK_7968 {
            get { return RC.GetStr("RES_TOK_7968"); }
        }
        
        [NotNull]
        public static string RES_TOK_7969 {
            get { return RC.GetStr("RES_TOK_7969"); }
        }
        
        [NotNull]
        public static string RES_TOK_797 {
            get { return RC.GetStr("RES_TOK_797"); }
        }
        
        [NotNull]
        public static string RES_TOK_7970 {
            get { return RC.GetStr("RES_TOK_7970"); }
        }
        
        [NotNull]
        public static string RES_TOK_7971 {
            get { return RC.GetStr("RES_TOK_7971"); }
        }
        
        [NotNull]
        public static string RES_TOK_7972 {
            get { return RC.GetStr("RES_TOK_7972"); }
        }
        
        [NotNull]
        public static string RES_TOK_7973 {
            get { return RC.GetStr("RES_TOK_7973"); }
        }
        
        [NotNull]
        public static string RES_TOK_7974 {
            get { return RC.GetStr("RES_TOK_7974"); }
        }
        
        [NotNull]
        public static string RES_TOK_7975 {
            get { return RC.GetStr("RES_TOK_7975"); }
        }
        
        [NotNull]
        public static string RES_TOK_7976 {
            get { return RC.GetStr("RES_TOK_7976"); }
        }
        
        [NotNull]
        public static string RES_TOK_7977 {
            get { return RC.GetStr("RES_TOK_7977"); }
        }
        
        [NotNull]
        public static string RES_TOK_7978 {
            get { return RC.GetStr("RES_TOK_7978"); }
        }
        
        [NotNull]
        public static string RES_TOK_7979 {
            get { return RC.GetStr("RES_TOK_7979"); }
        }
        
        [NotNull]
        public static string RES_TOK_798 {
            get { return RC.GetStr("RES_TOK_798"); }
        }
        
        [NotNull]
        public static string RES_TOK_7980 {
            get { return RC.GetStr("RES_TOK_7980"); }
        }
        
        [NotNull]
        public static string RES_TOK_7981 {
            get { return RC.GetStr("RES_TOK_7981"); }
        }
        
        [NotNull]
        public static string RES_TOK_7982 {
            get { return RC.GetStr("RES_TOK_7982"); }
        }
        
        [NotNull]
        public static string RES_TOK_7983 {
            get { return RC.GetStr("RES_TOK_7983"); }
        }
        
        [NotNull]
        public static string RES_TOK_7984 {
            get { return RC.GetStr("RES_TOK_7984"); }
        }
        
        [NotNull]
        public static string RES_TOK_7985 {
            get { return RC.GetStr("RES_TOK_7985"); }
        }
        
        [NotNull]
        public static string RES_TOK_7986 {
            get { return RC.GetStr("RES_TOK_7986"); }
        }
        
        [NotNull]
        public static string RES_TOK_7987 {
            get { return RC.GetStr("RES_TOK_7987"); }
        }
        
        [NotNull]
        public static string RES_TOK_7988 {
            get { return RC.GetStr("RES_TOK_7988"); }
        }
        
        [NotNull]
        public static string RES_TOK_7989 {
            get { return RC.GetStr("RES_TOK_7989"); }
        }
        
        [NotNull]
        public static string RES_TOK_799 {
            get { return RC.GetStr("RES_TOK_799"); }
        }
        
        [NotNull]
        public static string RES_TOK_7990 {
            get { return RC.GetStr("RES_TOK_7990"); }
        }
        
        [NotNull]
        public static string RES_TOK_7991 {
            get { return RC.GetStr("RES_TOK_7991"); }
        }
        
        [NotNull]
        public static string RES_TOK_7992 {
            get { return RC.GetStr("RES_TOK_7992"); }
        }
        
        [NotNull]
        public static string RES_TOK_7993 {
            get { return RC.GetStr("RES_TOK_7993"); }
        }
        
        [NotNull]
        public static string RES_TOK_7994 {
            get { return RC.GetStr("RES_TOK_7994"); }
        }
        
        [NotNull]
        public static string RES_TOK_7995 {
            get { return RC.GetStr("RES_TOK_7995"); }
        }
        
        [NotNull]
        public static string RES_TOK_7996 {
            get { return RC.GetStr("RES_TOK_7996"); }
        }
        
        [NotNull]
        public static string RES_TOK_7997 {
            get { return RC.GetStr("RES_TOK_7997"); }
        }
        
        [NotNull]
        public static string RES_TOK_7998 {
            get { return RC.GetStr("RES_TOK_7998"); }
        }
        
        [NotNull]
        public static string RES_TOK_7999 {
            get { return RC.GetStr("RES_TOK_7999"); }
        }
        
        /// <summary>
        /// RES_TOK_8 follows RES_TOK_7999 because its first digit '8' is greater than '7', whatever
        /// the lengths. It then leads the 8-prefixed block, since a name that is a prefix of
        /// another sorts first. Read as numbers, the keys drop here from 7999 to 8 and return to
        /// 8000 only three members later.
        /// </summary>
        [NotNull]
        public static string RES_TOK_8 {
            get { return RC.GetStr("RES_TOK_8"); }
        }
        
        /// <summary>
        /// RES_TOK_80, RES_TOK_800 and RES_TOK_8000 form a chain in which each name is a prefix of
        /// the next. They therefore appear in order of length, followed by RES_TOK_8001 through
        /// RES_TOK_8009.
        /// </summary>
        [NotNull]
        public static string RES_TOK_80 {
            get { return RC.GetStr("RES_TOK_80"); }
        }
        
        [NotNull]
        public static string RES_TOK_800 {
            get { return RC.GetStr("RES_TOK_800"); }
        }
        
        [NotNull]
        public static string RES_TOK_8000 {
            get { return RC.GetStr("RES_TOK_8000"); }
        }
        
        [NotNull]
        public static string RES_TOK_8001 {
            get { return RC.GetStr("RES_TOK_8001"); }
        }
        
        [NotNull]
        public static string RES_TOK_8002 {
            get { return RC.GetStr("RES_TOK_8002"); }
        }
        
        [NotNull]
        public static string RES_TOK_8003 {
            get { return RC.GetStr("RES_TOK_8003"); }
        }
        
        [NotNull]
        public static string RES_TOK_8004 {
            get { return RC.GetStr("RES_TOK_8004"); }
        }
        
        [NotNull]
        public static string RES_TOK_8005 {
            get { return RC.GetStr("RES_TOK_8005"); }
        }
        
        [NotNull]
        public static string RES_TOK_8006 {
            get { return RC.GetStr("RES_TOK_8006"); }
        }
        
        [NotNull]
        public static string RES_TOK_8007 {
            get { return RC.GetStr("RES_TOK_8007"); }
        }
        
        [NotNull]
        public static string RES_TOK_8008 {
            get { return RC.GetStr("RES_TOK_8008"); }
        }
        
        [NotNull]
        public static string RES_TOK_8009 {
            get { return RC.GetStr("RES_TOK_8009"); }
        }
        
        /// <summary>
        /// RES_TOK_801 comes after RES_TOK_8009 because the names agree up to "80" and at the next
        /// digit '1' is greater than '0'. From here on, each three-digit key heads a group with the
        /// ten four-digit keys it prefixes. RES_TOK_801 is followed by RES_TOK_8010 to
        /// RES_TOK_8019, and then RES_TOK_802 starts the next group.
        /// </summary>
        [NotNull]
        public static string RES_TOK_801 {
            get { return RC.GetStr("RES_TOK_801"); }
        }
        
        [NotNull]
        public static string RES_TOK_8010 {
            get { return RC.GetStr("RES_TOK_8010"); }
        }
        
        [NotNull]
        public static string RES_TOK_8011 {
            get { return RC.GetStr("RES_TOK_8011"); }
        }
        
        [NotNull]
        public static string RES_TOK_8012 {
            get { return RC.GetStr("RES_TOK_8012"); }
        }
        
        [NotNull]
        public static string RES_TOK_8013 {
            get { return RC.GetStr("RES_TOK_8013"); }
        }
        
        [NotNull]
        public static string RES_TOK_8014 {
            get { return RC.GetStr("RES_TOK_8014"); }
        }
        
        [NotNull]
        public static string RES_TOK_8015 {
            get { return RC.GetStr("RES_TOK_8015"); }
        }
        
        [NotNull]
        public static string RES_TOK_8016 {
            get { return RC.GetStr("RES_TOK_8016"); }
        }
        
        [NotNull]
        public static string RES_TOK_8017 {
            get { return RC.GetStr("RES_TOK_8017"); }
        }
        
        [NotNull]
        public static string RES_TOK_8018 {
            get { return RC.GetStr("RES_TOK_8018"); }
        }
        
        [NotNull]
        public static string RES_TOK_8019 {
            get { return RC.GetStr("RES_TOK_8019"); }
        }
        
        [NotNull]
        public static string RES_TOK_802 {
            get { return RC.GetStr("RES_TOK_802"); }
        }
        
        [NotNull]
        public static string RES_TOK_8020 {
            get { return RC.GetStr("RES_TOK_8020"); }
        }
        
        [NotNull]
        public static string RES_TOK_8021 {
            get { return RC.GetStr("RES_TOK_8021"); }
        }
        
        [NotNull]
        public static string RES_TOK_8022 {
            get { return RC.GetStr("RES_TOK_8022"); }
        }
        
        [NotNull]
        public static string RES_TOK_8023 {
            get { return RC.GetStr("RES_TOK_8023"); }
        }
        
        [NotNull]
        public static string RES_TOK_8024 {
            get { return RC.GetStr("RES_TOK_8024"); }
        }
        
        [NotNull]
        public static string RES_TOK_8025 {
            get { return RC.GetStr("RES_TOK_8025"); }
        }
        
        [NotNull]
        public static string RES_TOK_8026 {
            get { return RC.GetStr("RES_TOK_8026"); }
        }
        
        [NotNull]
        public static string RES_TOK_8027 {
            get { return RC.GetStr("RES_TOK_8027"); }
        }
        
        [NotNull]
        public static string RES_TOK_8028 {
            get { return RC.GetStr("RES_TOK_8028"); }
        }
        
        [NotNull]
        public static string RES_TOK_8029 {
            get { return RC.GetStr("RES_TOK_8029"); }
        }
        
        [NotNull]
        public static string RES_TOK_803 {
            get { return RC.GetStr("RES_TOK_803"); }
        }
        
        [NotNull]
        public static string RES_TOK_8030 {
            get { return RC.GetStr("RES_TOK_8030"); }
        }
        
        [NotNull]
        public static string RES_TOK_8031 {
            get { return RC.GetStr("RES_TOK_8031"); }
        }
        
        [NotNull]
        public static string RES_TOK_8032 {
            get { return RC.GetStr("RES_TOK_8032"); }
        }
        
        [NotNull]
        public static string RES_TOK_8033 {
            get { return RC.GetStr("RES_TOK_8033"); }
        }
        
        [NotNull]
        public static string RES_TOK_8034 {
            get { return RC.GetStr("RES_TOK_8034"); }
        }
        
        [NotNull]
        public static string RES_TOK_8035 {
            get { return RC.GetStr("RES_TOK_8035"); }
        }
        
        [NotNull]
        public static string RES_TOK_8036 {
            get { return RC.GetStr("RES_TOK_8036"); }
        }
        
        [NotNull]
        public static string RES_TOK_8037 {
            get { return RC.GetStr("RES_TOK_8037"); }
        }
        
        [NotNull]
        public static string RES_TOK_8038 {
            get { return RC.GetStr("RES_TOK_8038"); }
        }
        
        [NotNull]
        public static string RES_TOK_8039 {
            get { return RC.GetStr("RES_TOK_8039"); }
        }
        
        [NotNull]
        public static string RES_TOK_804 {
            get { return RC.GetStr("RES_TOK_804"); }
        }
        
        [NotNull]
        public static string RES_TOK_8040 {
            get { return RC.GetStr("RES_TOK_8040"); }
        }
        
        [NotNull]
        public static string RES_TOK_8041 {
            get { return RC.GetStr("RES_TOK_8041"); }
        }
        
        [NotNull]
        public static string RES_TOK_8042 {
            get { return RC.GetStr("RES_TOK_8042"); }
        }
        
        [NotNull]
        public static string RES_TOK_8043 {
            get { return RC.GetStr("RES_TOK_8043"); }
        }
        
        [NotNull]
        public static string RES_TOK_8044 {
            get { return RC.GetStr("RES_TOK_8044"); }
        }
        
        [NotNull]
        public static string RES_TOK_8045 {
            get { return RC.GetStr("RES_TOK_8045"); }
        }
        
        [NotNull]
        public static string RES_TOK_8046 {
            get { return RC.GetStr("RES_TOK_8046"); }
        }
        
        [NotNull]
        public static string RES_TOK_8047 {
            get { return RC.GetStr("RES_TOK_8047"); }
        }
        
        [NotNull]
        public static string RES_TOK_8048 {
            get { return RC.GetStr("RES_TOK_8048"); }
        }
        
        [NotNull]
        public static string RES_TOK_8049 {
            get { return RC.GetStr("RES_TOK_8049"); }
        }
        
        [NotNull]
        public static string RES_TOK_805 {
            // What happens when this key has no stored entry is decided by RC.GetStr alone. The
            // getter has no try or fallback, so it passes on that call's result, or any exception
            // it throws, unchanged to the caller.
            get { return RC.GetStr("RES_TOK_805"); }
        }
        
        [NotNull]
        public static string RES_TOK_8050 {
            get { return RC.GetStr("RES_TOK_8050"); }
        }
        
        [NotNull]
        public static string RES_TOK_8051 {
            get { return RC.GetStr("RES_TOK_8051"); }
        }
        
        [NotNull]
        public static string RES_TOK_8052 {
            get { return RC.GetStr("RES_TOK_8052"); }
        }
        
        [NotNull]
        public static string RES_TOK_8053 {
            get { return RC.GetStr("RES_TOK_8053"); }
        }
        
        [NotNull]
        public static string RES_TOK_8054 {
            get { return RC.GetStr("RES_TOK_8054"); }
        }
        
        [NotNull]
        public static string RES_TOK_8055 {
            get { return RC.GetStr("RES_TOK_8055"); }
        }
        
        [NotNull]
        public static string RES_TOK_8056 {
            get { return RC.GetStr("RES_TOK_8056"); }
        }
        
        [NotNull]
        public static string RES_TOK_8057 {
            get { return RC.GetStr("RES_TOK_8057"); }
        }
        
        [NotNull]
        public static string RES_TOK_8058 {
            get { return RC.GetStr("RES_TOK_8058"); }
        }
        
        [NotNull]
        public static string RES_TOK_8059 {
            get { return RC.GetStr("RES_TOK_8059"); }
        }
        
        [NotNull]
        public static string RES_TOK_806 {
            get { return RC.GetStr("RES_TOK_806"); }
        }
        
        [NotNull]
        public static string RES_TOK_8060 {
            get { return RC.GetStr("RES_TOK_8060"); }
        }
        
        [NotNull]
        public static string RES_TOK_8061 {
            get { return RC.GetStr("RES_TOK_8061"); }
        }
        
        [NotNull]
        public static string RES_TOK_8062 {
            get { return RC.GetStr("RES_TOK_8062"); }
        }
        
        [NotNull]
        public static string RES_TOK_8063 {
            get { return RC.GetStr("RES_TOK_8063"); }
        }
        
        [NotNull]
        public static string RES_TOK_8064 {
            get { return RC.GetStr("RES_TOK_8064"); }
        }
        
        [NotNull]
        public static string RES_TOK_8065 {
            get { return RC.GetStr("RES_TOK_8065"); }
        }
        
        [NotNull]
        public static string RES_TOK_8066 {
            get { return RC.GetStr("RES_TOK_8066"); }
        }
        
        [NotNull]
        public static string RES_TOK_8067 {
            get { return RC.GetStr("RES_TOK_8067"); }
        }
        
        [NotNull]
        public static string RES_TOK_8068 {
            get { return RC.GetStr("RES_TOK_8068"); }
        }
        
        [NotNull]
        public static string RES_TOK_8069 {
            get { return RC.GetStr("RES_TOK_8069"); }
        }
        
        [NotNull]
        public static string RES_TOK_807 {
            get { return RC.GetStr("RES_TOK_807"); }
        }
        
        [NotNull]
        public static string RES_TOK_8070 {
            get { return RC.GetStr("RES_TOK_8070"); }
        }
        
        [NotNull]
        public static string RES_TOK_8071 {
            get { return RC.GetStr("RES_TOK_8071"); }
        }
        
        [NotNull]
        public static string RES_TOK_8072 {
            get { return RC.GetStr("RES_TOK_8072"); }
        }
        
        [NotNull]
        public static string RES_TOK_8073 {
            get { return RC.GetStr("RES_TOK_8073"); }
        }
        
        [NotNull]
        public static string RES_TOK_8074 {
            get { return RC.GetStr("RES_TOK_8074"); }
        }
        
        [NotNull]
        public static string RES_TOK_8075 {
            get { return RC.GetStr("RES_TOK_8075"); }
        }
        
        [NotNull]
        public static string RES_TOK_8076 {
            get { return RC.GetStr("RES_TOK_8076"); }
        }
        
        [NotNull]
        public static string RES_TOK_8077 {
            get { return RC.GetStr("RES_TOK_8077"); }
        }
        
        [NotNull]
        public static string RES_TOK_8078 {
            get { return RC.GetStr("RES_TOK_8078"); }
        }
        
        [NotNull]
        public static string RES_TOK_8079 {
            get { return RC.GetStr("RES_TOK_8079"); }
        }
        
        [NotNull]
        public static string RES_TOK_808 {
            get { return RC.GetStr("RES_TOK_808"); }
        }
        
        [NotNull]
        public static string RES_TOK_8080 {
            get { return RC.GetStr("RES_TOK_8080"); }
        }
        
        [NotNull]
        public static string RES_TOK_8081 {
            get { return RC.GetStr("RES_TOK_8081"); }
        }
        
        [NotNull]
        public static string RES_TOK_8082 {
            get { return RC.GetStr("RES_TOK_8082"); }
        }
        
        [NotNull]
        public static string RES_TOK_8083 {
            get { return RC.GetStr("RES_TOK_8083"); }
        }
        
        [NotNull]
        public static string RES_TOK_8084 {
            get { return RC.GetStr("RES_TOK_8084"); }
        }
        
        [NotNull]
        public static string RES_TOK_8085 {
            get { return RC.GetStr("RES_TOK_8085"); }
        }
        
        [NotNull]
        public static string RES_TOK_8086 {
            get { return RC.GetStr("RES_TOK_8086"); }
        }
        
        [NotNull]
        public static string RES_TOK_8087 {
            get { return RC.GetStr("RES_TOK_8087"); }
        }
        
        [NotNull]
        public static string RES_TOK_8088 {
            get { return RC.GetStr("RES_TOK_8088"); }
        }
        
        [NotNull]
        public static string RES_TOK_8089 {
            get { return RC.GetStr("RES_TOK_8089"); }
        }
        
        [NotNull]
        public static string RES_TOK_809 {
            get { return RC.GetStr("RES_TOK_809"); }
        }
        
        [NotNull]
        public static string RES_TOK_8090 {
            get { return RC.GetStr("RES_TOK_8090"); }
        }
        
        [NotNull]
        public static string RES_TOK_8091 {
            get { return RC.GetStr("RES_TOK_8091"); }
        }
        
        [NotNull]
        public static string RES_TOK_8092 {
            get { return RC.GetStr("RES_TOK_8092"); }
        }
        
        [NotNull]
        public static string RES_TOK_8093 {
            get { return RC.GetStr("RES_TOK_8093"); }
        }
        
        [NotNull]
        public static string RES_TOK_8094 {
            get { return RC.GetStr("RES_TOK_8094"); }
        }
        
        [NotNull]
        public static string RES_TOK_8095 {
            get { return RC.GetStr("RES_TOK_8095"); }
        }
        
        [NotNull]
        public static string RES_TOK_8096 {
            get { return RC.GetStr("RES_TOK_8096"); }
        }
        
        [NotNull]
        public static string RES_TOK_8097 {
            get { return RC.GetStr("RES_TOK_8097"); }
        }
        
        [NotNull]
        public static string RES_TOK_8098 {
            get { return RC.GetStr("RES_TOK_8098"); }
        }
        
        [NotNull]
        public static string RES_TOK_8099 {
            get { return RC.GetStr("RES_TOK_8099"); }
        }
        
        /// <summary>
        /// RES_TOK_81 follows RES_TOK_8099 because the second digit '1' is greater than '0'. It
        /// opens the 81 block, and RES_TOK_810 and then RES_TOK_8100 follow it as another prefix
        /// chain, like the one at RES_TOK_80.
        /// </summary>
        [NotNull]
        public static string RES_TOK_81 {
            get { return RC.GetStr("RES_TOK_81"); }
        }
        
        [NotNull]
        public static string RES_TOK_810 {
            get { return RC.GetStr("RES_TOK_810"); }
        }
        
        [NotNull]
        public static string RES_TOK_8100 {
            get { return RC.GetStr("RES_TOK_8100"); }
        }
        
        [NotNull]
        public static string RES_TOK_8101 {
            get { return RC.GetStr("RES_TOK_8101"); }
        }
        
        [NotNull]
        public static string RES_TOK_8102 {
            get { return RC.GetStr("RES_TOK_8102"); }
        }
        
        [NotNull]
        public static string RES_TOK_8103 {
            get { return RC.GetStr("RES_TOK_8103"); }
        }
        
        [NotNull]
        public static string RES_TOK_8104 {
            get { return RC.GetStr("RES_TOK_8104"); }
        }
        
        [NotNull]
        public static string RES_TOK_8105 {
            get { return RC.GetStr("RES_TOK_8105"); }
        }
        
        [NotNull]
        public static string RES_TOK_8106 {
            get { return RC.GetStr("RES_TOK_8106"); }
        }
        
        [NotNull]
        public static string RES_TOK_8107 {
            get { return RC.GetStr("RES_TOK_8107"); }
        }
        
        [NotNull]
        public static string RES_TOK_8108 {
            get { return RC.GetStr("RES_TOK_8108"); }
        }
        
        [NotNull]
        public static string RES_TOK_8109 {
            get { return RC.GetStr("RES_TOK_8109"); }
        }
        
        [NotNull]
        public static string RES_TOK_811 {
            get { return RC.GetStr("RES_TOK_811"); }
        }
        
        [NotNull]
        public static string RES_TOK_8110 {
            get { return RC.GetStr("RES_TOK_8110"); }
        }
        
        [NotNull]
        public static string RES_TOK_8111 {
            get { return RC.GetStr("RES_TOK_8111"); }
        }
        
        [NotNull]
        public static string RES_TOK_8112 {
            get { return RC.GetStr("RES_TOK_8112"); }
        }
        
        [NotNull]
        public static string RES_TOK_8113 {
            get { return RC.GetStr("RES_TOK_8113"); }
        }
        
        [NotNull]
        public static string RES_TOK_8114 {
            get { return RC.GetStr("RES_TOK_8114"); }
        }
        
        [NotNull]
        public static string RES_TOK_8115 {
            get { return RC.GetStr("RES_TOK_8115"); }
        }
        
        [NotNull]
        public static string RES_TOK_8116 {
            get { return RC.GetStr("RES_TOK_8116"); }
        }
        
        [NotNull]
        public static string RES_TOK_8117 {
            get { return RC.GetStr("RES_TOK_8117"); }
        }
        
        [NotNull]
        public static string RES_TOK_8118 {
            get { return RC.GetStr("RES_TOK_8118"); }
        }
        
        [NotNull]
        public static string RES_TOK_8119 {
            get { return RC.GetStr("RES_TOK_8119"); }
        }
        
        /// <summary>
        /// RES_TOK_812 follows RES_TOK_8119 because '2' is greater than '1' at the third digit.
        /// Only RES_TOK_8120 to RES_TOK_8122 come after it in this class, so its group holds three
        /// four-digit keys rather than ten.
        /// </summary>
        [NotNull]
        public static string RES_TOK_812 {
            get { return RC.GetStr("RES_TOK_812"); }
        }
        
        [NotNull]
        public static string RES_TOK_8120 {
            get { return RC.GetStr("RES_TOK_8120"); }
        }
        
        [NotNull]
        public static string RES_TOK_8121 {
            get { return RC.GetStr("RES_TOK_8121"); }
        }
        
        /// <summary>
        /// RES_TOK_8122 is the last member of the class. A new key keeps the existing layout only
        /// if it is placed by the same character-by-character comparison. For example, RES_TOK_8123
        /// would go directly after this one, while RES_TOK_813 would also go after it, because
        /// "813" is greater than "8122" at the third digit.
        /// </summary>
        [NotNull]
        public static string RES_TOK_8122 {
            get { return RC.GetStr("RES_TOK_8122"); }
        }
    }
}
