/*
 * Exposes a block of read-only string properties on the static class RS, where every property is a
 * thin getter that passes its own name, as a string literal, to RC.GetStr and returns whatever
 * comes back unchanged. A caller reads a value such as RS.RES_TOK_8783, and control goes straight
 * into RC.GetStr with the key "RES_TOK_8783". No field in this block holds a value, so nothing
 * here is shared between calls and no call order is needed. The properties are listed in
 * character-by-character order of their names rather than in numeric order. That is why short keys
 * such as RES_TOK_88, RES_TOK_9 and RES_TOK_900 appear among the four-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    /// <summary>
    /// ResourceString Class
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// Like every getter below, this one keeps no backing field and computes nothing itself, so
        /// each read makes a fresh call to RC.GetStr with the literal key. Any reuse of an earlier
        /// result would have to come from RC.GetStr, not from this class. Because the class is
        /// static, it cannot be instantiated, and the property is reached only as RS.RES_TOK_8783.
        /// </summary>
        public static string RES_TOK_8783 { get { return RC.GetStr("RES_TOK_8783"); } }
        /// <summary>
        /// In every property in this block, the string literal matches the property name exactly.
        /// If a property is renamed and its literal is not edited by hand to match, callers use the
        /// new identifier but RC.GetStr still receives the old key. The same happens in reverse if
        /// only the literal is edited, so the two must be kept in step.
        /// </summary>
        public static string RES_TOK_8784 { get { return RC.GetStr("RES_TOK_8784"); } }
        public static string RES_TOK_8785 { get { return RC.GetStr("RES_TOK_8785"); } }
        public static string RES_TOK_8786 { get { return RC.GetStr("RES_TOK_8786"); } }
        public static string RES_TOK_8787 { get { return RC.GetStr("RES_TOK_8787"); } }
        public static string RES_TOK_8788 { get { return RC.GetStr("RES_TOK_8788"); } }
        public static string RES_TOK_8789 { get { return RC.GetStr("RES_TOK_8789"); } }
        /// <summary>
        /// RES_TOK_879 sits between 8789 and 8790 because names are compared one character at a
        /// time. Against "8789", the third digit of "879" is '9', which beats '8', so 879 comes
        /// later. Against "8790", "879" is a prefix, and the shorter string sorts first. The
        /// placement affects only reading order, since member order in a C# class has no effect on
        /// lookup.
        /// </summary>
        public static string RES_TOK_879 { get { return RC.GetStr("RES_TOK_879"); } }
        public static string RES_TOK_8790 { get { return RC.GetStr("RES_TOK_8790"); } }
        public static string RES_TOK_8791 { get { return RC.GetStr("RES_TOK_8791"); } }
        public static string RES_TOK_8792 { get { return RC.GetStr("RES_TOK_8792"); } }
        public static string RES_TOK_8793 { get { return RC.GetStr("RES_TOK_8793"); } }
        public static string RES_TOK_8794 { get { return RC.GetStr("RES_TOK_8794"); } }
        public static string RES_TOK_8795 { get { return RC.GetStr("RES_TOK_8795"); } }
        public static string RES_TOK_8796 { get { return RC.GetStr("RES_TOK_8796"); } }
        public static string RES_TOK_8797 { get { return RC.GetStr("RES_TOK_8797"); } }
        public static string RES_TOK_8798 { get { return RC.GetStr("RES_TOK_8798"); } }
        public static string RES_TOK_8799 { get { return RC.GetStr("RES_TOK_8799"); } }
        /// <summary>
        /// RES_TOK_88 follows RES_TOK_8799 because its second digit '8' is greater than '7'. It
        /// also precedes RES_TOK_880 and RES_TOK_8800, because "88" is a prefix of both. So a
        /// two-digit key lands inside a run of four-digit keys.
        /// </summary>
        public static string RES_TOK_88 { get { return RC.GetStr("RES_TOK_88"); } }
        /// <summary>
        /// RES_TOK_880 opens the 880 group ahead of 8800 through 8809, because a name that is a
        /// prefix of another sorts before it. The same pattern repeats below for 881 through 899,
        /// with each three-digit key placed just before its ten four-digit extensions.
        /// </summary>
        public static string RES_TOK_880 { get { return RC.GetStr("RES_TOK_880"); } }
        public static string RES_TOK_8800 { get { return RC.GetStr("RES_TOK_8800"); } }
        public static string RES_TOK_8801 { get { return RC.GetStr("RES_TOK_8801"); } }
        public static string RES_TOK_8802 { get { return RC.GetStr("RES_TOK_8802"); } }
        public static string RES_TOK_8803 { get { return RC.GetStr("RES_TOK_8803"); } }
        public static string RES_TOK_8804 { get { return RC.GetStr("RES_TOK_8804"); } }
        public static string RES_TOK_8805 { get { return RC.GetStr("RES_TOK_8805"); } }
        public static string RES_TOK_8806 { get { return RC.GetStr("RES_TOK_8806"); } }
        public static string RES_TOK_8807 { get { return RC.GetStr("RES_TOK_8807"); } }
        public static string RES_TOK_8808 { get { return RC.GetStr("RES_TOK_8808"); } }
        public static string RES_TOK_8809 { get { return RC.GetStr("RES_TOK_8809"); } }
        public static string RES_TOK_881 { get { return RC.GetStr("RES_TOK_881"); } }
        public static string RES_TOK_8810 { get { return RC.GetStr("RES_TOK_8810"); } }
        public static string RES_TOK_8811 { get { return RC.GetStr("RES_TOK_8811"); } }
        public static string RES_TOK_8812 { get { return RC.GetStr("RES_TOK_8812"); } }
        public static string RES_TOK_8813 { get { return RC.GetStr("RES_TOK_8813"); } }
        public static string RES_TOK_8814 { get { return RC.GetStr("RES_TOK_8814"); } }
        public static string RES_TOK_8815 { get { return RC.GetStr("RES_TOK_8815"); } }
        public static string RES_TOK_8816 { get { return RC.GetStr("RES_TOK_8816"); } }
        public static string RES_TOK_8817 { get { return RC.GetStr("RES_TOK_8817"); } }
        public static string RES_TOK_8818 { get { return RC.GetStr("RES_TOK_8818"); } }
        public static string RES_TOK_8819 { get { return RC.GetStr("RES_TOK_8819"); } }
        public static string RES_TOK_882 { get { return RC.GetStr("RES_TOK_882"); } }
        public static string RES_TOK_8820 { get { return RC.GetStr("RES_TOK_8820"); } }
        public static string RES_TOK_8821 { get { return RC.GetStr("RES_TOK_8821"); } }
        public static string RES_TOK_8822 { get { return RC.GetStr("RES_TOK_8822"); } }
        public static string RES_TOK_8823 { get { return RC.GetStr("RES_TOK_8823"); } }
        public static string RES_TOK_8824 { get { return RC.GetStr("RES_TOK_8824"); } }
        public static string RES_TOK_8825 { get { return RC.GetStr("RES_TOK_8825"); } }
        public static string RES_TOK_8826 { get { return RC.GetStr("RES_TOK_8826"); } }
        public static string RES_TOK_8827 { get { return RC.GetStr("RES_TOK_8827"); } }
        public static string RES_TOK_8828 { get { return RC.GetStr("RES_TOK_8828"); } }
        public static string RES_TOK_8829 { get { return RC.GetStr("RES_TOK_8829"); } }
        /// <summary>
        /// Each three-digit key, such as RES_TOK_883, is an ordinary property with its own literal.
        /// It is not derived from the neighbouring four-digit entries, and reading it calls
        /// RC.GetStr only once, with "RES_TOK_883".
        /// </summary>
        public static string RES_TOK_883 { get { return RC.GetStr("RES_TOK_883"); } }
        public static string RES_TOK_8830 { get { return RC.GetStr("RES_TOK_8830"); } }
        public static string RES_TOK_8831 { get { return RC.GetStr("RES_TOK_8831"); } }
        public static string RES_TOK_8832 { get { return RC.GetStr("RES_TOK_8832"); } }
        public static string RES_TOK_8833 { get { return RC.GetStr("RES_TOK_8833"); } }
        public static string RES_TOK_8834 { get { return RC.GetStr("RES_TOK_8834"); } }
        public static string RES_TOK_8835 { get { return RC.GetStr("RES_TOK_8835"); } }
        public static string RES_TOK_8836 { get { return RC.GetStr("RES_TOK_8836"); } }
        public static string RES_TOK_8837 { get { return RC.GetStr("RES_TOK_8837"); } }
        public static string RES_TOK_8838 { get { return RC.GetStr("RES_TOK_8838"); } }
        public static string RES_TOK_8839 { get { return RC.GetStr("RES_TOK_8839"); } }
        public static string RES_TOK_884 { get { return RC.GetStr("RES_TOK_884"); } }
        public static string RES_TOK_8840 { get { return RC.GetStr("RES_TOK_8840"); } }
        public static string RES_TOK_8841 { get { return RC.GetStr("RES_TOK_8841"); } }
        public static string RES_TOK_8842 { get { return RC.GetStr("RES_TOK_8842"); } }
        public static string RES_TOK_8843 { get { return RC.GetStr("RES_TOK_8843"); } }
        public static string RES_TOK_8844 { get { return RC.GetStr("RES_TOK_8844"); } }
        public static string RES_TOK_8845 { get { return RC.GetStr("RES_TOK_8845"); } }
        public static string RES_TOK_8846 { get { return RC.GetStr("RES_TOK_8846"); } }
        public static string RES_TOK_8847 { get { return RC.GetStr("RES_TOK_8847"); } }
        public static string RES_TOK_8848 { get { return RC.GetStr("RES_TOK_8848"); } }
        public static string RES_TOK_8849 { get { return RC.GetStr("RES_TOK_8849"); } }
        public static string RES_TOK_885 { get { return RC.GetStr("RES_TOK_885"); } }
        public static string RES_TOK_8850 { get { return RC.GetStr("RES_TOK_8850"); } }
        public static string RES_TOK_8851 { get { return RC.GetStr("RES_TOK_8851"); } }
        public static string RES_TOK_8852 { get { return RC.GetStr("RES_TOK_8852"); } }
        public static string RES_TOK_8853 { get { return RC.GetStr("RES_TOK_8853"); } }
        public static string RES_TOK_8854 { get { return RC.GetStr("RES_TOK_8854"); } }
        public static string RES_TOK_8855 { get { return RC.GetStr("RES_TOK_8855"); } }
        public static string RES_TOK_8856 { get { return RC.GetStr("RES_TOK_8856"); } }
        public static string RES_TOK_8857 { get { return RC.GetStr("RES_TOK_8857"); } }
        public static string RES_TOK_8858 { get { return RC.GetStr("RES_TOK_8858"); } }
        public static string RES_TOK_8859 { get { return RC.GetStr("RES_TOK_8859"); } }
        public static string RES_TOK_886 { get { return RC.GetStr("RES_TOK_886"); } }
        public static string RES_TOK_8860 { get { return RC.GetStr("RES_TOK_8860"); } }
        public static string RES_TOK_8861 { get { return RC.GetStr("RES_TOK_8861"); } }
        public static string RES_TOK_8862 { get { return RC.GetStr("RES_TOK_8862"); } }
        public static string RES_TOK_8863 { get { return RC.GetStr("RES_TOK_8863"); } }
        public static string RES_TOK_8864 { get { return RC.GetStr("RES_TOK_8864"); } }
        public static string RES_TOK_8865 { get { return RC.GetStr("RES_TOK_8865"); } }
        public static string RES_TOK_8866 { get { return RC.GetStr("RES_TOK_8866"); } }
        public static string RES_TOK_8867 { get { return RC.GetStr("RES_TOK_8867"); } }
        public static string RES_TOK_8868 { get { return RC.GetStr("RES_TOK_8868"); } }
        public static string RES_TOK_8869 { get { return RC.GetStr("RES_TOK_8869"); } }
        public static string RES_TOK_887 { get { return RC.GetStr("RES_TOK_887"); } }
        public static string RES_TOK_8870 { get { return RC.GetStr("RES_TOK_8870"); } }
        public static string RES_TOK_8871 { get { return RC.GetStr("RES_TOK_8871"); } }
        public static string RES_TOK_8872 { get { return RC.GetStr("RES_TOK_8872"); } }
        public static string RES_TOK_8873 { get { return RC.GetStr("RES_TOK_8873"); } }
        public static string RES_TOK_8874 { get { return RC.GetStr("RES_TOK_8874"); } }
        public static string RES_TOK_8875 { get { return RC.GetStr("RES_TOK_8875"); } }
        public static string RES_TOK_8876 { get { return RC.GetStr("RES_TOK_8876"); } }
        public static string RES_TOK_8877 { get { return RC.GetStr("RES_TOK_8877"); } }
        public static string RES_TOK_8878 { get { return RC.GetStr("RES_TOK_8878"); } }
        public static string RES_TOK_8879 { get { return RC.GetStr("RES_TOK_8879"); } }
        public static string RES_TOK_888 { get { return RC.GetStr("RES_TOK_888"); } }
        public static string RES_TOK_8880 { get { return RC.GetStr("RES_TOK_8880"); } }
        public static string RES_TOK_8881 { get { return RC.GetStr("RES_TOK_8881"); } }
        public static string RES_TOK_8882 { get { return RC.GetStr("RES_TOK_8882"); } }
        public static string RES_TOK_8883 { get { return RC.GetStr("RES_TOK_8883"); } }
        public static string RES_TOK_8884 { get { return RC.GetStr("RES_TOK_8884"); } }
        public static string RES_TOK_8885 { get { return RC.GetStr("RES_TOK_8885"); } }
        public static string RES_TOK_8886 { get { return RC.GetStr("RES_TOK_8886"); } }
        public static string RES_TOK_8887 { get { return RC.GetStr("RES_TOK_8887"); } }
        /// <summary>
        /// RES_TOK_8888 follows the same pattern as its neighbours. The repeated digits carry no
        /// special handling in this code, since the key is passed to RC.GetStr exactly as written.
        /// </summary>
        public static string RES_TOK_8888 { get { return RC.GetStr("RES_TOK_8888"); } }
        public static string RES_TOK_8889 { get { return RC.GetStr("RES_TOK_8889"); } }
        public static string RES_TOK_889 { get { return RC.GetStr("RES_TOK_889"); } }
        public static string RES_TOK_8890 { get { return RC.GetStr("RES_TOK_8890"); } }
        public static string RES_TOK_8891 { get { return RC.GetStr("RES_TOK_8891"); } }
        public static string RES_TOK_8892 { get { return RC.GetStr("RES_TOK_8892"); } }
        public static string RES_TOK_8893 { get { return RC.GetStr("RES_TOK_8893"); } }
        public static string RES_TOK_8894 { get { return RC.GetStr("RES_TOK_8894"); } }
        public static string RES_TOK_8895 { get { return RC.GetStr("RES_TOK_8895"); } }
        public static string RES_TOK_8896 { get { return RC.GetStr("RES_TOK_8896"); } }
        public static string RES_TOK_8897 { get { return RC.GetStr("RES_TOK_8897"); } }
        public static string RES_TOK_8898 { get { return RC.GetStr("RES_TOK_8898"); } }
        public static string RES_TOK_8899 { get { return RC.GetStr("RES_TOK_8899"); } }
        /// <summary>
        /// RES_TOK_89 appears after RES_TOK_8899 and before RES_TOK_890 for the same prefix reason
        /// as RES_TOK_88. Its second digit '9' exceeds the '8' of 8899, and "89" is a prefix of
        /// "890".
        /// </summary>
        public static string RES_TOK_89 { get { return RC.GetStr("RES_TOK_89"); } }
        public static string RES_TOK_890 { get { return RC.GetStr("RES_TOK_890"); } }
        public static string RES_TOK_8900 { get { return RC.GetStr("RES_TOK_8900"); } }
        public static string RES_TOK_8901 { get { return RC.GetStr("RES_TOK_8901"); } }
        public static string RES_TOK_8902 { get { return RC.GetStr("RES_TOK_8902"); } }
        public static string RES_TOK_8903 { get { return RC.GetStr("RES_TOK_8903"); } }
        public static string RES_TOK_8904 { get { return RC.GetStr("RES_TOK_8904"); } }
        public static string RES_TOK_8905 { get { return RC.GetStr("RES_TOK_8905"); } }
        public static string RES_TOK_8906 { get { return RC.GetStr("RES_TOK_8906"); } }
        public static string RES_TOK_8907 { get { return RC.GetStr("RES_TOK_8907"); } }
        public static string RES_TOK_8908 { get { return RC.GetStr("RES_TOK_8908"); } }
        public static string RES_TOK_8909 { get { return RC.GetStr("RES_TOK_8909"); } }
        public static string RES_TOK_891 { get { return RC.GetStr("RES_TOK_891"); } }
        public static string RES_TOK_8910 { get { return RC.GetStr("RES_TOK_8910"); } }
        public static string RES_TOK_8911 { get { return RC.GetStr("RES_TOK_8911"); } }
        public static string RES_TOK_8912 { get { return RC.GetStr("RES_TOK_8912"); } }
        public static string RES_TOK_8913 { get { return RC.GetStr("RES_TOK_8913"); } }
        public static string RES_TOK_8914 { get { return RC.GetStr("RES_TOK_8914"); } }
        public static string RES_TOK_8915 { get { return RC.GetStr("RES_TOK_8915"); } }
        public static string RES_TOK_8916 { get { return RC.GetStr("RES_TOK_8916"); } }
        public static string RES_TOK_8917 { get { return RC.GetStr("RES_TOK_8917"); } }
        public static string RES_TOK_8918 { get { return RC.GetStr("RES_TOK_8918"); } }
        public static string RES_TOK_8919 { get { return RC.GetStr("RES_TOK_8919"); } }
        public static string RES_TOK_892 { get { return RC.GetStr("RES_TOK_892"); } }
        public static string RES_TOK_8920 { get { return RC.GetStr("RES_TOK_8920"); } }
        public static string RES_TOK_8921 { get { return RC.GetStr("RES_TOK_8921"); } }
        public static string RES_TOK_8922 { get { return RC.GetStr("RES_TOK_8922"); } }
        public static string RES_TOK_8923 { get { return RC.GetStr("RES_TOK_8923"); } }
        public static string RES_TOK_8924 { get { return RC.GetStr("RES_TOK_8924"); } }
        public static string RES_TOK_8925 { get { return RC.GetStr("RES_TOK_8925"); } }
        public static string RES_TOK_8926 { get { return RC.GetStr("RES_TOK_8926"); } }
        public static string RES_TOK_8927 { get { return RC.GetStr("RES_TOK_8927"); } }
        public static string RES_TOK_8928 { get { return RC.GetStr("RES_TOK_8928"); } }
        public static string RES_TOK_8929 { get { return RC.GetStr("RES_TOK_8929"); } }
        public static string RES_TOK_893 { get { return RC.GetStr("RES_TOK_893"); } }
        public static string RES_TOK_8930 { get { return RC.GetStr("RES_TOK_8930"); } }
        public static string RES_TOK_8931 { get { return RC.GetStr("RES_TOK_8931"); } }
        public static string RES_TOK_8932 { get { return RC.GetStr("RES_TOK_8932"); } }
        public static string RES_TOK_8933 { get { return RC.GetStr("RES_TOK_8933"); } }
        public static string RES_TOK_8934 { get { return RC.GetStr("RES_TOK_8934"); } }
        public static string RES_TOK_8935 { get { return RC.GetStr("RES_TOK_8935"); } }
        public static string RES_TOK_8936 { get { return RC.GetStr("RES_TOK_8936"); } }
        public static string RES_TOK_8937 { get { return RC.GetStr("RES_TOK_8937"); } }
        public static string RES_TOK_8938 { get { return RC.GetStr("RES_TOK_8938"); } }
        public static string RES_TOK_8939 { get { return RC.GetStr("RES_TOK_8939"); } }
        public static string RES_TOK_894 { get { return RC.GetStr("RES_TOK_894"); } }
        public static string RES_TOK_8940 { get { return RC.GetStr("RES_TOK_8940"); } }
        public static string RES_TOK_8941 { get { return RC.GetStr("RES_TOK_8941"); } }
        public static string RES_TOK_8942 { get { return RC.GetStr("RES_TOK_8942"); } }
        public static string RES_TOK_8943 { get { return RC.GetStr("RES_TOK_8943"); } }
        public static string RES_TOK_8944 { get { return RC.GetStr("RES_TOK_8944"); } }
        public static string RES_TOK_8945 { get { return RC.GetStr("RES_TOK_8945"); } }
        public static string RES_TOK_8946 { get { return RC.GetStr("RES_TOK_8946"); } }
        public static string RES_TOK_8947 { get { return RC.GetStr("RES_TOK_8947"); } }
        public static string RES_TOK_8948 { get { return RC.GetStr("RES_TOK_8948"); } }
        public static string RES_TOK_8949 { get { return RC.GetStr("RES_TOK_8949"); } }
        public static string RES_TOK_895 { get { return RC.GetStr("RES_TOK_895"); } }
        public static string RES_TOK_8950 { get { return RC.GetStr("RES_TOK_8950"); } }
        public static string RES_TOK_8951 { get { return RC.GetStr("RES_TOK_8951"); } }
        public static string RES_TOK_8952 { get { return RC.GetStr("RES_TOK_8952"); } }
        public static string RES_TOK_8953 { get { return RC.GetStr("RES_TOK_8953"); } }
        public static string RES_TOK_8954 { get { return RC.GetStr("RES_TOK_8954"); } }
        /// <summary>
        /// The getters are expression-free apart from the call, so an exception thrown inside
        /// RC.GetStr for this or any other key is not caught here. It propagates directly to
        /// whoever read the property.
        /// </summary>
        public static string RES_TOK_8955 { get { return RC.GetStr("RES_TOK_8955"); } }
        public static string RES_TOK_8956 { get { return RC.GetStr("RES_TOK_8956"); } }
        public static string RES_TOK_8957 { get { return RC.GetStr("RES_TOK_8957"); } }
        public static string RES_TOK_8958 { get { return RC.GetStr("RES_TOK_8958"); } }
        public static string RES_TOK_8959 { get { return RC.GetStr("RES_TOK_8959"); } }
        public static string RES_TOK_896 { get { return RC.GetStr("RES_TOK_896"); } }
        public static string RES_TOK_8960 { get { return RC.GetStr("RES_TOK_8960"); } }
        public static string RES_TOK_8961 { get { return RC.GetStr("RES_TOK_8961"); } }
        public static string RES_TOK_8962 { get { return RC.GetStr("RES_TOK_8962"); } }
        public static string RES_TOK_8963 { get { return RC.GetStr("RES_TOK_8963"); } }
        public static string RES_TOK_8964 { get { return RC.GetStr("RES_TOK_8964"); } }
        public static string RES_TOK_8965 { get { return RC.GetStr("RES_TOK_8965"); } }
        public static string RES_TOK_8966 { get { return RC.GetStr("RES_TOK_8966"); } }
        public static string RES_TOK_8967 { get { return RC.GetStr("RES_TOK_8967"); } }
        public static string RES_TOK_8968 { get { return RC.GetStr("RES_TOK_8968"); } }
        public static string RES_TOK_8969 { get { return RC.GetStr("RES_TOK_8969"); } }
        public static string RES_TOK_897 { get { return RC.GetStr("RES_TOK_897"); } }
        public static string RES_TOK_8970 { get { return RC.GetStr("RES_TOK_8970"); } }
        public static string RES_TOK_8971 { get { return RC.GetStr("RES_TOK_8971"); } }
        public static string RES_TOK_8972 { get { return RC.GetStr("RES_TOK_8972"); } }
        public static string RES_TOK_8973 { get { return RC.GetStr("RES_TOK_8973"); } }
        public static string RES_TOK_8974 { get { return RC.GetStr("RES_TOK_8974"); } }
        public static string RES_TOK_8975 { get { return RC.GetStr("RES_TOK_8975"); } }
        public static string RES_TOK_8976 { get { return RC.GetStr("RES_TOK_8976"); } }
        public static string RES_TOK_8977 { get { return RC.GetStr("RES_TOK_8977"); } }
        public static string RES_TOK_8978 { get { return RC.GetStr("RES_TOK_8978"); } }
        public static string RES_TOK_8979 { get { return RC.GetStr("RES_TOK_8979"); } }
        public static string RES_TOK_898 { get { return RC.GetStr("RES_TOK_898"); } }
        public static string RES_TOK_8980 { get { return RC.GetStr("RES_TOK_8980"); } }
        public static string RES_TOK_8981 { get { return RC.GetStr("RES_TOK_8981"); } }
        public static string RES_TOK_8982 { get { return RC.GetStr("RES_TOK_8982"); } }
        public static string RES_TOK_8983 { get { return RC.GetStr("RES_TOK_8983"); } }
        public static string RES_TOK_8984 { get { return RC.GetStr("RES_TOK_8984"); } }
        public static string RES_TOK_8985 { get { return RC.GetStr("RES_TOK_8985"); } }
        public static string RES_TOK_8986 { get { return RC.GetStr("RES_TOK_8986"); } }
        public static string RES_TOK_8987 { get { return RC.GetStr("RES_TOK_8987"); } }
        public static string RES_TOK_8988 { get { return RC.GetStr("RES_TOK_8988"); } }
        public static string RES_TOK_8989 { get { return RC.GetStr("RES_TOK_8989"); } }
        public static string RES_TOK_899 { get { return RC.GetStr("RES_TOK_899"); } }
        public static string RES_TOK_8990 { get { return RC.GetStr("RES_TOK_8990"); } }
        public static string RES_TOK_8991 { get { return RC.GetStr("RES_TOK_8991"); } }
        public static string RES_TOK_8992 { get { return RC.GetStr("RES_TOK_8992"); } }
        public static string RES_TOK_8993 { get { return RC.GetStr("RES_TOK_8993"); } }
        public static string RES_TOK_8994 { get { return RC.GetStr("RES_TOK_8994"); } }
        public static string RES_TOK_8995 { get { return RC.GetStr("RES_TOK_8995"); } }
        public static string RES_TOK_8996 { get { return RC.GetStr("RES_TOK_8996"); } }
        public static string RES_TOK_8997 { get { return RC.GetStr("RES_TOK_8997"); } }
        public static string RES_TOK_8998 { get { return RC.GetStr("RES_TOK_8998"); } }
        public static string RES_TOK_8999 { get { return RC.GetStr("RES_TOK_8999"); } }
        /// <summary>
        /// RES_TOK_9 is the only one-digit key in this block. It follows RES_TOK_8999 because '9'
        /// beats '8' in the first digit. It also precedes every other key that starts with 9,
        /// because "9" is a prefix of each of them.
        /// </summary>
        public static string RES_TOK_9 { get { return RC.GetStr("RES_TOK_9"); } }
        /// <summary>
        /// RES_TOK_90 comes next because "90" is a prefix of "900" and of the whole 9000 run. So
        /// the order here is 9, then 90, then 900, then 9000.
        /// </summary>
        public static string RES_TOK_90 { get { return RC.GetStr("RES_TOK_90"); } }
        /// <summary>
        /// RES_TOK_900 precedes RES_TOK_9000, and RES_TOK_901 later precedes 9010. As a result, the
        /// three-digit keys 900 to 903 are interleaved with the 9000 to 9036 run rather than
        /// grouped together.
        /// </summary>
        public static string RES_TOK_900 { get { return RC.GetStr("RES_TOK_900"); } }
        /// <summary>
        /// RES_TOK_9000 starts the final four-digit run, which continues up to RES_TOK_9036. Each
        /// entry still passes its own exact name to RC.GetStr.
        /// </summary>
        public static string RES_TOK_9000 { get { return RC.GetStr("RES_TOK_9000"); } }
        public static string RES_TOK_9001 { get { return RC.GetStr("RES_TOK_9001"); } }
        public static string RES_TOK_9002 { get { return RC.GetStr("RES_TOK_9002"); } }
        public static string RES_TOK_9003 { get { return RC.GetStr("RES_TOK_9003"); } }
        public static string RES_TOK_9004 { get { return RC.GetStr("RES_TOK_9004"); } }
        public static string RES_TOK_9005 { get { return RC.GetStr("RES_TOK_9005"); } }
        public static string RES_TOK_9006 { get { return RC.GetStr("RES_TOK_9006"); } }
        public static string RES_TOK_9007 { get { return RC.GetStr("RES_TOK_9007"); } }
        public static string RES_TOK_9008 { get { return RC.GetStr("RES_TOK_9008"); } }
        public static string RES_TOK_9009 { get { return RC.GetStr("RES_TOK_9009"); } }
        public static string RES_TOK_901 { get { return RC.GetStr("RES_TOK_901"); } }
        public static string RES_TOK_9010 { get { return RC.GetStr("RES_TOK_9010"); } }
        public static string RES_TOK_9011 { get { return RC.GetStr("RES_TOK_9011"); } }
        public static string RES_TOK_9012 { get { return RC.GetStr("RES_TOK_9012"); } }
        public static string RES_TOK_9013 { get { return RC.GetStr("RES_TOK_9013"); } }
        public static string RES_TOK_9014 { get { return RC.GetStr("RES_TOK_9014"); } }
        public static string RES_TOK_9015 { get { return RC.GetStr("RES_TOK_9015"); } }
        public static string RES_TOK_9016 { get { return RC.GetStr("RES_TOK_9016"); } }
        public static string RES_TOK_9017 { get { return RC.GetStr("RES_TOK_9017"); } }
        public static string RES_TOK_9018 { get { return RC.GetStr("RES_TOK_9018"); } }
        public static string RES_TOK_9019 { get { return RC.GetStr("RES_TOK_9019"); } }
        public static string RES_TOK_902 { get { return RC.GetStr("RES_TOK_902"); } }
        public static string RES_TOK_9020 { get { return RC.GetStr("RES_TOK_9020"); } }
        public static string RES_TOK_9021 { get { return RC.GetStr("RES_TOK_9021"); } }
        public static string RES_TOK_9022 { get { return RC.GetStr("RES_TOK_9022"); } }
        public static string RES_TOK_9023 { get { return RC.GetStr("RES_TOK_9023"); } }
        public static string RES_TOK_9024 { get { return RC.GetStr("RES_TOK_9024"); } }
        public static string RES_TOK_9025 { get { return RC.GetStr("RES_TOK_9025"); } }
        public static string RES_TOK_9026 { get { return RC.GetStr("RES_TOK_9026"); } }
        public static string RES_TOK_9027 { get { return RC.GetStr("RES_TOK_9027"); } }
        public static string RES_TOK_9028 { get { return RC.GetStr("RES_TOK_9028"); } }
        public static string RES_TOK_9029 { get { return RC.GetStr("RES_TOK_9029"); } }
        /// <summary>
        /// RES_TOK_903 is the last three-digit key in this block. It is followed by 9030 through
        /// 9036, which it prefixes.
        /// </summary>
        public static string RES_TOK_903 { get { return RC.GetStr("RES_TOK_903"); } }
        public static string RES_TOK_9030 { get { return RC.GetStr("RES_TOK_9030"); } }
        public static string RES_TOK_9031 { get { return RC.GetStr("RES_TOK_9031"); } }
        public static string RES_TOK_9032 { get { return RC.GetStr("RES_TOK_9032"); } }
        public static string RES_TOK_9033 { get { return RC.GetStr("RES_TOK_9033"); } }
        public static string RES_TOK_9034 { get { return RC.GetStr("RES_TOK_9034"); } }
        public static string RES_TOK_9035 { get { return RC.GetStr("RES_TOK_9035"); } }
        /// <summary>
        /// RES_TOK_9036 is the last property in this block. A new key placed by the same ordering
        /// would not always go here. For example, RES_TOK_9037 would follow 9036, but RES_TOK_904
        /// would also land after 9036, because '4' beats '3' in the third digit. Either way, the
        /// compiled class behaves the same.
        /// </summary>
        public static string RES_TOK_9036 { get { return RC.GetStr("RES_TOK_9036"); } }
    }
}
