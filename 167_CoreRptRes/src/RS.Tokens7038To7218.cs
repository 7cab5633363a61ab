/*
 * Exposes a block of read-only static string properties on the static class RS, each forwarding a
 * fixed key string, identical to the property's own name, to RC.GetStr and returning the result.
 * No field or cache exists here, so every read makes a fresh call and the class holds no state of
 * its own. The NotNull attribute tells callers and analyzers that a non-null result is expected,
 * but no getter adds a check of its own. Members run in ordinal string order of their names, from
 * RES_TOK_7038 to RES_TOK_7218, so shorter keys such as RES_TOK_71 and RES_TOK_704 fall among the
 * four-digit ones.
 */
namespace Core.Rpt.Res
{
    using Core.Sys;
    public static partial class RS
    {
        /// <summary>
        /// RES_TOK_7038 is the first member, and its getter shows the shape every property below
        /// repeats: pass the literal "RES_TOK_7038" to RC.GetStr and return what comes back,
        /// unchanged. The key is a plain string that the compiler does not tie to the property
        /// name. Renaming the property therefore leaves the key as it was, so a copied or renamed
        /// line needs both names edited together, or the getter will ask for a key its name does
        /// not suggest.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7038 { get { return RC.GetStr("RES_TOK_7038"); } }
        /// <summary>
        /// Reading RS.RES_TOK_7039 twice calls RC.GetStr twice, because no first result is stored
        /// anywhere here. If RC.GetStr returns something different between the two reads, the
        /// second read sees the new value.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7039 { get { return RC.GetStr("RES_TOK_7039"); } }
        /// <summary>
        /// RES_TOK_704 sits here, not after RES_TOK_7049, because members follow ordinal string
        /// order of their names. Comparing "7039" with "704" character by character, both begin
        /// "70", then '3' is below '4', so 7039 comes first. "704" is a prefix of "7040", so it
        /// comes before that key. A new property belongs where its name sorts, not where its number
        /// would fall.
        /// </summary>
        [NotNull]
        public static string RES_TOK_704 { get { return RC.GetStr("RES_TOK_704"); } }
        /// <summary>
        /// NotNull is metadata for callers and static analysis. The getter performs no null test,
        /// so whether the value really is non-null rests entirely on what RC.GetStr returns for
        /// "RES_TOK_7040".
        /// </summary>
        [NotNull]
        public static string RES_TOK_7040 { get { return RC.GetStr("RES_TOK_7040"); } }
        [NotNull]
        public static string RES_TOK_7041 { get { return RC.GetStr("RES_TOK_7041"); } }
        [NotNull]
        public static string RES_TOK_7042 { get { return RC.GetStr("RES_TOK_7042"); } }
        [NotNull]
        public static string RES_TOK_7043 { get { return RC.GetStr("RES_TOK_7043"); } }
        [NotNull]
        public static string RES_TOK_7044 { get { return RC.GetStr("RES_TOK_7044"); } }
        [NotNull]
        public static string RES_TOK_7045 { get { return RC.GetStr("RES_TOK_7045"); } }
        [NotNull]
        public static string RES_TOK_7046 { get { return RC.GetStr("RES_TOK_7046"); } }
        [NotNull]
        public static string RES_TOK_7047 { get { return RC.GetStr("RES_TOK_7047"); } }
        [NotNull]
        public static string RES_TOK_7048 { get { return RC.GetStr("RES_TOK_7048"); } }
        [NotNull]
        public static string RES_TOK_7049 { get { return RC.GetStr("RES_TOK_7049"); } }
        /// <summary>
        /// RES_TOK_705 follows RES_TOK_7049 by the same rule: "7049" and "705" share "70", and '4'
        /// is below '5'. Each three-digit key from 704 to 709 opens its own run, followed by the
        /// ten four-digit keys that extend it, 7050 through 7059 here.
        /// </summary>
        [NotNull]
        public static string RES_TOK_705 { get { return RC.GetStr("RES_TOK_705"); } }
        [NotNull]
        public static string RES_TOK_7050 { get { return RC.GetStr("RES_TOK_7050"); } }
        [NotNull]
        public static string RES_TOK_7051 { get { return RC.GetStr("RES_TOK_7051"); } }
        [NotNull]
        public static string RES_TOK_7052 { get { return RC.GetStr("RES_TOK_7052"); } }
        [NotNull]
        public static string RES_TOK_7053 { get { return RC.GetStr("RES_TOK_7053"); } }
        [NotNull]
        public static string RES_TOK_7054 { get { return RC.GetStr("RES_TOK_7054"); } }
        [NotNull]
        public static string RES_TOK_7055 { get { return RC.GetStr("RES_TOK_7055"); } }
        [NotNull]
        public static string RES_TOK_7056 { get { return RC.GetStr("RES_TOK_7056"); } }
        [NotNull]
        public static string RES_TOK_7057 { get { return RC.GetStr("RES_TOK_7057"); } }
        [NotNull]
        public static string RES_TOK_7058 { get { return RC.GetStr("RES_TOK_7058"); } }
        [NotNull]
        public static string RES_TOK_7059 { get { return RC.GetStr("RES_TOK_7059"); } }
        /// <summary>
        /// RES_TOK_706 heads the next run, 7060 through 7069, right after 7059 closes the previous
        /// one.
        /// </summary>
        [NotNull]
        public static string RES_TOK_706 { get { return RC.GetStr("RES_TOK_706"); } }
        [NotNull]
        public static string RES_TOK_7060 { get { return RC.GetStr("RES_TOK_7060"); } }
        [NotNull]
        public static string RES_TOK_7061 { get { return RC.GetStr("RES_TOK_7061"); } }
        [NotNull]
        public static string RES_TOK_7062 { get { return RC.GetStr("RES_TOK_7062"); } }
        [NotNull]
        public static string RES_TOK_7063 { get { return RC.GetStr("RES_TOK_7063"); } }
        [NotNull]
        public static string RES_TOK_7064 { get { return RC.GetStr("RES_TOK_7064"); } }
        [NotNull]
        public static string RES_TOK_7065 { get { return RC.GetStr("RES_TOK_7065"); } }
        [NotNull]
        public static string RES_TOK_7066 { get { return RC.GetStr("RES_TOK_7066"); } }
        [NotNull]
        public static string RES_TOK_7067 { get { return RC.GetStr("RES_TOK_7067"); } }
        [NotNull]
        public static string RES_TOK_7068 { get { return RC.GetStr("RES_TOK_7068"); } }
        [NotNull]
        public static string RES_TOK_7069 { get { return RC.GetStr("RES_TOK_7069"); } }
        /// <summary>
        /// RES_TOK_707 opens the 7070 to 7079 run. Its position comes from "7069" sorting below
        /// "707" on the third character, '6' against '7'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_707 { get { return RC.GetStr("RES_TOK_707"); } }
        [NotNull]
        public static string RES_TOK_7070 { get { return RC.GetStr("RES_TOK_7070"); } }
        [NotNull]
        public static string RES_TOK_7071 { get { return RC.GetStr("RES_TOK_7071"); } }
        [NotNull]
        public static string RES_TOK_7072 { get { return RC.GetStr("RES_TOK_7072"); } }
        [NotNull]
        public static string RES_TOK_7073 { get { return RC.GetStr("RES_TOK_7073"); } }
        [NotNull]
        public static string RES_TOK_7074 { get { return RC.GetStr("RES_TOK_7074"); } }
        [NotNull]
        public static string RES_TOK_7075 { get { return RC.GetStr("RES_TOK_7075"); } }
        [NotNull]
        public static string RES_TOK_7076 { get { return RC.GetStr("RES_TOK_7076"); } }
        [NotNull]
        public static string RES_TOK_7077 { get { return RC.GetStr("RES_TOK_7077"); } }
        [NotNull]
        public static string RES_TOK_7078 { get { return RC.GetStr("RES_TOK_7078"); } }
        [NotNull]
        public static string RES_TOK_7079 { get { return RC.GetStr("RES_TOK_7079"); } }
        /// <summary>
        /// RES_TOK_708 is placed after RES_TOK_7079 because "7079" and "708" differ first at the
        /// third character, '7' before '8'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_708 { get { return RC.GetStr("RES_TOK_708"); } }
        /// <summary>
        /// RES_TOK_7080 follows RES_TOK_708 because "708" is a prefix of "7080", and a shorter
        /// prefix sorts first. The getter is otherwise identical to its neighbours and passes only
        /// its own name to RC.GetStr.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7080 { get { return RC.GetStr("RES_TOK_7080"); } }
        [NotNull]
        public static string RES_TOK_7081 { get { return RC.GetStr("RES_TOK_7081"); } }
        [NotNull]
        public static string RES_TOK_7082 { get { return RC.GetStr("RES_TOK_7082"); } }
        [NotNull]
        public static string RES_TOK_7083 { get { return RC.GetStr("RES_TOK_7083"); } }
        [NotNull]
        public static string RES_TOK_7084 { get { return RC.GetStr("RES_TOK_7084"); } }
        [NotNull]
        public static string RES_TOK_7085 { get { return RC.GetStr("RES_TOK_7085"); } }
        [NotNull]
        public static string RES_TOK_7086 { get { return RC.GetStr("RES_TOK_7086"); } }
        [NotNull]
        public static string RES_TOK_7087 { get { return RC.GetStr("RES_TOK_7087"); } }
        [NotNull]
        public static string RES_TOK_7088 { get { return RC.GetStr("RES_TOK_7088"); } }
        [NotNull]
        public static string RES_TOK_7089 { get { return RC.GetStr("RES_TOK_7089"); } }
        /// <summary>
        /// RES_TOK_709 begins the last of the 70x runs, covering 7090 through 7099. The next name
        /// in order is the two-digit RES_TOK_71.
        /// </summary>
        [NotNull]
        public static string RES_TOK_709 { get { return RC.GetStr("RES_TOK_709"); } }
        [NotNull]
        public static string RES_TOK_7090 { get { return RC.GetStr("RES_TOK_7090"); } }
        [NotNull]
        public static string RES_TOK_7091 { get { return RC.GetStr("RES_TOK_7091"); } }
        [NotNull]
        public static string RES_TOK_7092 { get { return RC.GetStr("RES_TOK_7092"); } }
        [NotNull]
        public static string RES_TOK_7093 { get { return RC.GetStr("RES_TOK_7093"); } }
        [NotNull]
        public static string RES_TOK_7094 { get { return RC.GetStr("RES_TOK_7094"); } }
        [NotNull]
        public static string RES_TOK_7095 { get { return RC.GetStr("RES_TOK_7095"); } }
        [NotNull]
        public static string RES_TOK_7096 { get { return RC.GetStr("RES_TOK_7096"); } }
        [NotNull]
        public static string RES_TOK_7097 { get { return RC.GetStr("RES_TOK_7097"); } }
        [NotNull]
        public static string RES_TOK_7098 { get { return RC.GetStr("RES_TOK_7098"); } }
        [NotNull]
        public static string RES_TOK_7099 { get { return RC.GetStr("RES_TOK_7099"); } }
        /// <summary>
        /// RES_TOK_71 is the shortest name here. "7099" sorts before "71" because the second
        /// characters differ, '0' before '1'. "71" sorts before "710" because it is a prefix of it.
        /// So the two-digit key sits between the 709x block and RES_TOK_710. Its position affects
        /// only where a maintainer finds it; the returned value still comes solely from
        /// RC.GetStr("RES_TOK_71").
        /// </summary>
        [NotNull]
        public static string RES_TOK_71 { get { return RC.GetStr("RES_TOK_71"); } }
        /// <summary>
        /// RES_TOK_710 starts the 71x section. Inside it, each three-digit key comes first and its
        /// ten four-digit keys follow, from 710 with 7100 to 7109 up to 719 with 7190 to 7199.
        /// </summary>
        [NotNull]
        public static string RES_TOK_710 { get { return RC.GetStr("RES_TOK_710"); } }
        [NotNull]
        public static string RES_TOK_7100 { get { return RC.GetStr("RES_TOK_7100"); } }
        [NotNull]
        public static string RES_TOK_7101 { get { return RC.GetStr("RES_TOK_7101"); } }
        [NotNull]
        public static string RES_TOK_7102 { get { return RC.GetStr("RES_TOK_7102"); } }
        [NotNull]
        public static string RES_TOK_7103 { get { return RC.GetStr("RES_TOK_7103"); } }
        [NotNull]
        public static string RES_TOK_7104 { get { return RC.GetStr("RES_TOK_7104"); } }
        [NotNull]
        public static string RES_TOK_7105 { get { return RC.GetStr("RES_TOK_7105"); } }
        [NotNull]
        public static string RES_TOK_7106 { get { return RC.GetStr("RES_TOK_7106"); } }
        [NotNull]
        public static string RES_TOK_7107 { get { return RC.GetStr("RES_TOK_7107"); } }
        [NotNull]
        public static string RES_TOK_7108 { get { return RC.GetStr("RES_TOK_7108"); } }
        [NotNull]
        public static string RES_TOK_7109 { get { return RC.GetStr("RES_TOK_7109"); } }
        /// <summary>
        /// RES_TOK_711 comes after RES_TOK_7109 because "7109" and "711" first differ at the third
        /// character, '0' below '1'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_711 { get { return RC.GetStr("RES_TOK_711"); } }
        [NotNull]
        public static string RES_TOK_7110 { get { return RC.GetStr("RES_TOK_7110"); } }
        [NotNull]
        public static string RES_TOK_7111 { get { return RC.GetStr("RES_TOK_7111"); } }
        [NotNull]
        public static string RES_TOK_7112 { get { return RC.GetStr("RES_TOK_7112"); } }
        [NotNull]
        public static string RES_TOK_7113 { get { return RC.GetStr("RES_TOK_7113"); } }
        [NotNull]
        public static string RES_TOK_7114 { get { return RC.GetStr("RES_TOK_7114"); } }
        [NotNull]
        public static string RES_TOK_7115 { get { return RC.GetStr("RES_TOK_7115"); } }
        [NotNull]
        public static string RES_TOK_7116 { get { return RC.GetStr("RES_TOK_7116"); } }
        [NotNull]
        public static string RES_TOK_7117 { get { return RC.GetStr("RES_TOK_7117"); } }
        [NotNull]
        public static string RES_TOK_7118 { get { return RC.GetStr("RES_TOK_7118"); } }
        [NotNull]
        public static string RES_TOK_7119 { get { return RC.GetStr("RES_TOK_7119"); } }
        /// <summary>
        /// RES_TOK_712 opens the 7120 to 7129 run, following RES_TOK_7119 by the same character
        /// comparison, '1' before '2' at the third place.
        /// </summary>
        [NotNull]
        public static string RES_TOK_712 { get { return RC.GetStr("RES_TOK_712"); } }
        [NotNull]
        public static string RES_TOK_7120 { get { return RC.GetStr("RES_TOK_7120"); } }
        [NotNull]
        public static string RES_TOK_7121 { get { return RC.GetStr("RES_TOK_7121"); } }
        [NotNull]
        public static string RES_TOK_7122 { get { return RC.GetStr("RES_TOK_7122"); } }
        [NotNull]
        public static string RES_TOK_7123 { get { return RC.GetStr("RES_TOK_7123"); } }
        [NotNull]
        public static string RES_TOK_7124 { get { return RC.GetStr("RES_TOK_7124"); } }
        /// <summary>
        /// Reading RS.RES_TOK_7125 gives exactly what RC.GetStr("RES_TOK_7125") would give, since
        /// the getter adds no processing. The property only fixes the key string in one place, so
        /// callers write a member name that the compiler checks instead of a string literal that it
        /// does not.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7125 { get { return RC.GetStr("RES_TOK_7125"); } }
        [NotNull]
        public static string RES_TOK_7126 { get { return RC.GetStr("RES_TOK_7126"); } }
        [NotNull]
        public static string RES_TOK_7127 { get { return RC.GetStr("RES_TOK_7127"); } }
        [NotNull]
        public static string RES_TOK_7128 { get { return RC.GetStr("RES_TOK_7128"); } }
        [NotNull]
        public static string RES_TOK_7129 { get { return RC.GetStr("RES_TOK_7129"); } }
        [NotNull]
        public static string RES_TOK_713 { get { return RC.GetStr("RES_TOK_713"); } }
        [NotNull]
        public static string RES_TOK_7130 { get { return RC.GetStr("RES_TOK_7130"); } }
        [NotNull]
        public static string RES_TOK_7131 { get { return RC.GetStr("RES_TOK_7131"); } }
        [NotNull]
        public static string RES_TOK_7132 { get { return RC.GetStr("RES_TOK_7132"); } }
        [NotNull]
        public static string RES_TOK_7133 { get { return RC.GetStr("RES_TOK_7133"); } }
        [NotNull]
        public static string RES_TOK_7134 { get { return RC.GetStr("RES_TOK_7134"); } }
        [NotNull]
        public static string RES_TOK_7135 { get { return RC.GetStr("RES_TOK_7135"); } }
        [NotNull]
        public static string RES_TOK_7136 { get { return RC.GetStr("RES_TOK_7136"); } }
        [NotNull]
        public static string RES_TOK_7137 { get { return RC.GetStr("RES_TOK_7137"); } }
        [NotNull]
        public static string RES_TOK_7138 { get { return RC.GetStr("RES_TOK_7138"); } }
        [NotNull]
        public static string RES_TOK_7139 { get { return RC.GetStr("RES_TOK_7139"); } }
        /// <summary>
        /// RES_TOK_714 follows RES_TOK_7139 and precedes RES_TOK_7140 under the same ordinal rule:
        /// "7139" is below "714" at the third character, and "714" is a prefix of "7140".
        /// </summary>
        [NotNull]
        public static string RES_TOK_714 { get { return RC.GetStr("RES_TOK_714"); } }
        [NotNull]
        public static string RES_TOK_7140 { get { return RC.GetStr("RES_TOK_7140"); } }
        [NotNull]
        public static string RES_TOK_7141 { get { return RC.GetStr("RES_TOK_7141"); } }
        [NotNull]
        public static string RES_TOK_7142 { get { return RC.GetStr("RES_TOK_7142"); } }
        [NotNull]
        public static string RES_TOK_7143 { get { return RC.GetStr("RES_TOK_7143"); } }
        [NotNull]
        public static string RES_TOK_7144 { get { return RC.GetStr("RES_TOK_7144"); } }
        [NotNull]
        public static string RES_TOK_7145 { get { return RC.GetStr("RES_TOK_7145"); } }
        [NotNull]
        public static string RES_TOK_7146 { get { return RC.GetStr("RES_TOK_7146"); } }
        [NotNull]
        public static string RES_TOK_7147 { get { return RC.GetStr("RES_TOK_7147"); } }
        [NotNull]
        public static string RES_TOK_7148 { get { return RC.GetStr("RES_TOK_7148"); } }
        [NotNull]
        public static string RES_TOK_7149 { get { return RC.GetStr("RES_TOK_7149"); } }
        [NotNull]
        public static string RES_TOK_715 { get { return RC.GetStr("RES_TOK_715"); } }
        [NotNull]
        public static string RES_TOK_7150 { get { return RC.GetStr("RES_TOK_7150"); } }
        /// <summary>
        /// No getter catches anything. If RC.GetStr throws for "RES_TOK_7151", the exception passes
        /// straight out of the property to whoever read it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7151 { get { return RC.GetStr("RES_TOK_7151"); } }
        [NotNull]
        public static string RES_TOK_7152 { get { return RC.GetStr("RES_TOK_7152"); } }
        [NotNull]
        public static string RES_TOK_7153 { get { return RC.GetStr("RES_TOK_7153"); } }
        [NotNull]
        public static string RES_TOK_7154 { get { return RC.GetStr("RES_TOK_7154"); } }
        [NotNull]
        public static string RES_TOK_7155 { get { return RC.GetStr("RES_TOK_7155"); } }
        [NotNull]
        public static string RES_TOK_7156 { get { return RC.GetStr("RES_TOK_7156"); } }
        [NotNull]
        public static string RES_TOK_7157 { get { return RC.GetStr("RES_TOK_7157"); } }
        [NotNull]
        public static string RES_TOK_7158 { get { return RC.GetStr("RES_TOK_7158"); } }
        [NotNull]
        public static string RES_TOK_7159 { get { return RC.GetStr("RES_TOK_7159"); } }
        /// <summary>
        /// RES_TOK_716 heads the 7160 to 7169 run. Like every property here it is static and
        /// read-only, so callers use it as RS.RES_TOK_716 with no instance and cannot assign to it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_716 { get { return RC.GetStr("RES_TOK_716"); } }
        [NotNull]
        public static string RES_TOK_7160 { get { return RC.GetStr("RES_TOK_7160"); } }
        [NotNull]
        public static string RES_TOK_7161 { get { return RC.GetStr("RES_TOK_7161"); } }
        [NotNull]
        public static string RES_TOK_7162 { get { return RC.GetStr("RES_TOK_7162"); } }
        [NotNull]
        public static string RES_TOK_7163 { get { return RC.GetStr("RES_TOK_7163"); } }
        [NotNull]
        public static string RES_TOK_7164 { get { return RC.GetStr("RES_TOK_7164"); } }
        [NotNull]
        public static string RES_TOK_7165 { get { return RC.GetStr("RES_TOK_7165"); } }
        [NotNull]
        public static string RES_TOK_7166 { get { return RC.GetStr("RES_TOK_7166"); } }
        [NotNull]
        public static string RES_TOK_7167 { get { return RC.GetStr("RES_TOK_7167"); } }
        [NotNull]
        public static string RES_TOK_7168 { get { return RC.GetStr("RES_TOK_7168"); } }
        [NotNull]
        public static string RES_TOK_7169 { get { return RC.GetStr("RES_TOK_7169"); } }
        /// <summary>
        /// RES_TOK_717 follows RES_TOK_7169, since '6' sorts below '7' at the third character of
        /// "7169" and "717".
        /// </summary>
        [NotNull]
        public static string RES_TOK_717 { get { return RC.GetStr("RES_TOK_717"); } }
        [NotNull]
        public static string RES_TOK_7170 { get { return RC.GetStr("RES_TOK_7170"); } }
        [NotNull]
        public static string RES_TOK_7171 { get { return RC.GetStr("RES_TOK_7171"); } }
        [NotNull]
        public static string RES_TOK_7172 { get { return RC.GetStr("RES_TOK_7172"); } }
        [NotNull]
        public static string RES_TOK_7173 { get { return RC.GetStr("RES_TOK_7173"); } }
        [NotNull]
        public static string RES_TOK_7174 { get { return RC.GetStr("RES_TOK_7174"); } }
        [NotNull]
        public static string RES_TOK_7175 { get { return RC.GetStr("RES_TOK_7175"); } }
        [NotNull]
        public static string RES_TOK_7176 { get { return RC.GetStr("RES_TOK_7176"); } }
        [NotNull]
        public static string RES_TOK_7177 { get { return RC.GetStr("RES_TOK_7177"); } }
        [NotNull]
        public static string RES_TOK_7178 { get { return RC.GetStr("RES_TOK_7178"); } }
        [NotNull]
        public static string RES_TOK_7179 { get { return RC.GetStr("RES_TOK_7179"); } }
        /// <summary>
        /// RES_TOK_718 opens the 7180 to 7189 run. Any added key in this range, for example a
        /// five-digit one beginning 7180, would sort after "7180" as a longer string with that
        /// prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_718 { get { return RC.GetStr("RES_TOK_718"); } }
        [NotNull]
        public static string RES_TOK_7180 { get { return RC.GetStr("RES_TOK_7180"); } }
        [NotNull]
        public static string RES_TOK_7181 { get { return RC.GetStr("RES_TOK_7181"); } }
        [NotNull]
        public static string RES_TOK_7182 { get { return RC.GetStr("RES_TOK_7182"); } }
        [NotNull]
        public static string RES_TOK_7183 { get { return RC.GetStr("RES_TOK_7183"); } }
        [NotNull]
        public static string RES_TOK_7184 { get { return RC.GetStr("RES_TOK_7184"); } }
        [NotNull]
        public static string RES_TOK_7185 { get { return RC.GetStr("RES_TOK_7185"); } }
        [NotNull]
        public static string RES_TOK_7186 { get { return RC.GetStr("RES_TOK_7186"); } }
        [NotNull]
        public static string RES_TOK_7187 { get { return RC.GetStr("RES_TOK_7187"); } }
        [NotNull]
        public static string RES_TOK_7188 { get { return RC.GetStr("RES_TOK_7188"); } }
        [NotNull]
        public static string RES_TOK_7189 { get { return RC.GetStr("RES_TOK_7189"); } }
        /// <summary>
        /// RES_TOK_719 begins the final 71x run, 7190 through 7199, after which the ordering moves
        /// on to the two-digit RES_TOK_72.
        /// </summary>
        [NotNull]
        public static string RES_TOK_719 { get { return RC.GetStr("RES_TOK_719"); } }
        [NotNull]
        public static string RES_TOK_7190 { get { return RC.GetStr("RES_TOK_7190"); } }
        [NotNull]
        public static string RES_TOK_7191 { get { return RC.GetStr("RES_TOK_7191"); } }
        [NotNull]
        public static string RES_TOK_7192 { get { return RC.GetStr("RES_TOK_7192"); } }
        [NotNull]
        public static string RES_TOK_7193 { get { return RC.GetStr("RES_TOK_7193"); } }
        [NotNull]
        public static string RES_TOK_7194 { get { return RC.GetStr("RES_TOK_7194"); } }
        [NotNull]
        public static string RES_TOK_7195 { get { return RC.GetStr("RES_TOK_7195"); } }
        [NotNull]
        public static string RES_TOK_7196 { get { return RC.GetStr("RES_TOK_7196"); } }
        [NotNull]
        public static string RES_TOK_7197 { get { return RC.GetStr("RES_TOK_7197"); } }
        [NotNull]
        public static string RES_TOK_7198 { get { return RC.GetStr("RES_TOK_7198"); } }
        [NotNull]
        public static string RES_TOK_7199 { get { return RC.GetStr("RES_TOK_7199"); } }
        /// <summary>
        /// RES_TOK_72 lands here because "7199" and "72" first differ at the second character, '1'
        /// below '2', and "72" is a prefix of "720", so it precedes RES_TOK_720.
        /// </summary>
        [NotNull]
        public static string RES_TOK_72 { get { return RC.GetStr("RES_TOK_72"); } }
        /// <summary>
        /// RES_TOK_720 starts the 72x section with its run of 7200 through 7209.
        /// </summary>
        [NotNull]
        public static string RES_TOK_720 { get { return RC.GetStr("RES_TOK_720"); } }
        [NotNull]
        public static string RES_TOK_7200 { get { return RC.GetStr("RES_TOK_7200"); } }
        [NotNull]
        public static string RES_TOK_7201 { get { return RC.GetStr("RES_TOK_7201"); } }
        [NotNull]
        public static string RES_TOK_7202 { get { return RC.GetStr("RES_TOK_7202"); } }
        [NotNull]
        public static string RES_TOK_7203 { get { return RC.GetStr("RES_TOK_7203"); } }
        [NotNull]
        public static string RES_TOK_7204 { get { return RC.GetStr("RES_TOK_7204"); } }
        [NotNull]
        public static string RES_TOK_7205 { get { return RC.GetStr("RES_TOK_7205"); } }
        [NotNull]
        public static string RES_TOK_7206 { get { return RC.GetStr("RES_TOK_7206"); } }
        [NotNull]
        public static string RES_TOK_7207 { get { return RC.GetStr("RES_TOK_7207"); } }
        [NotNull]
        public static string RES_TOK_7208 { get { return RC.GetStr("RES_TOK_7208"); } }
        [NotNull]
        public static string RES_TOK_7209 { get { return RC.GetStr("RES_TOK_7209"); } }
        /// <summary>
        /// RES_TOK_721 opens the last run, but that run goes only from 7210 to 7218 rather than a
        /// full ten, so RES_TOK_7219 is not declared here.
        /// </summary>
        [NotNull]
        public static string RES_TOK_721 { get { return RC.GetStr("RES_TOK_721"); } }
        [NotNull]
        public static string RES_TOK_7210 { get { return RC.GetStr("RES_TOK_7210"); } }
        [NotNull]
        public static string RES_TOK_7211 { get { return RC.GetStr("RES_TOK_7211"); } }
        [NotNull]
        public static string RES_TOK_7212 { get { return RC.GetStr("RES_TOK_7212"); } }
        [NotNull]
        public static string RES_TOK_7213 { get { return RC.GetStr("RES_TOK_7213"); } }
        [NotNull]
        public static string RES_TOK_7214 { get { return RC.GetStr("RES_TOK_7214"); } }
        [NotNull]
        public static string RES_TOK_7215 { get { return RC.GetStr("RES_TOK_7215"); } }
        [NotNull]
        public static string RES_TOK_7216 { get { return RC.GetStr("RES_TOK_7216"); } }
        [NotNull]
        public static string RES_TOK_7217 { get { return RC.GetStr("RES_TOK_7217"); } }
        /// <summary>
        /// RES_TOK_7218 is the last member because "7218" is the greatest name in ordinal order
        /// among those declared. A property named RES_TOK_7219 or RES_TOK_722 would sort after it,
        /// while RES_TOK_73 would also come later, since '2' is below '3' at the second character.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7218 { get { return RC.GetStr("RES_TOK_7218"); } }
    }
}
