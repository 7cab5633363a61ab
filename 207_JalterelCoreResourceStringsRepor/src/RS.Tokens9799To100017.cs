/*
 * Exposes named resource strings as read-only static properties of the static partial class RS.
 * Each property forwards to RC.GetStr with a key literal equal to the property's own name and
 * returns the result unchanged. No fields are declared here, so this code caches and shares
 * nothing, and every read performs a fresh lookup through RC. One method, JALTEREL_DEMO, differs
 * by handing RC.GetStr a single argument alongside its key. Callers need no setup or call order
 * from this class; whatever RC.GetStr requires before its first use applies to every member
 * equally.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// The key is a string literal repeated from the property name, not derived from it, so the
        /// two can drift apart. Renaming the property, for example to another token number, leaves
        /// the literal untouched, and the property keeps reading the old entry. Editing only the
        /// literal keeps the name that callers compile against but makes it read a different entry.
        /// When adding or changing a token, keep the name and the literal identical, as every line
        /// here does.
        /// </summary>
        public static string RES_TOK_9799 { get { return RC.GetStr("RES_TOK_9799"); } }
        /// <summary>
        /// Entries are arranged by comparing the digits as text, one character at a time.
        /// RES_TOK_98 falls after RES_TOK_9799 because its second digit 8 beats 7, and it comes
        /// before RES_TOK_980 because it is a prefix of that key. Member order inside a class has
        /// no effect on lookup or on callers, so a new entry can go anywhere, though following the
        /// existing order keeps neighbouring keys easy to find.
        /// </summary>
        public static string RES_TOK_98 { get { return RC.GetStr("RES_TOK_98"); } }
        public static string RES_TOK_980 { get { return RC.GetStr("RES_TOK_980"); } }
        /// <summary>
        /// A get-only property with a body runs on every access and has no backing field. Reading
        /// RS.RES_TOK_9800 twice calls RC.GetStr twice, so the lookup cost is paid each time, and
        /// any difference between the two results comes from RC.GetStr alone. A caller that needs
        /// the same text repeatedly inside a loop can hold it in a local variable.
        /// </summary>
        public static string RES_TOK_9800 { get { return RC.GetStr("RES_TOK_9800"); } }
        public static string RES_TOK_9801 { get { return RC.GetStr("RES_TOK_9801"); } }
        public static string RES_TOK_9802 { get { return RC.GetStr("RES_TOK_9802"); } }
        public static string RES_TOK_9803 { get { return RC.GetStr("RES_TOK_9803"); } }
        public static string RES_TOK_9804 { get { return RC.GetStr("RES_TOK_9804"); } }
        public static string RES_TOK_9805 { get { return RC.GetStr("RES_TOK_9805"); } }
        public static string RES_TOK_9806 { get { return RC.GetStr("RES_TOK_9806"); } }
        public static string RES_TOK_9807 { get { return RC.GetStr("RES_TOK_9807"); } }
        public static string RES_TOK_9808 { get { return RC.GetStr("RES_TOK_9808"); } }
        public static string RES_TOK_9809 { get { return RC.GetStr("RES_TOK_9809"); } }
        /// <summary>
        /// There is no setter, so the text returned here cannot be replaced through RS. Changing
        /// what RS.RES_TOK_981 yields means changing the entry stored under the key RES_TOK_981 in
        /// the store RC.GetStr reads, with no edit to this class.
        /// </summary>
        public static string RES_TOK_981 { get { return RC.GetStr("RES_TOK_981"); } }
        public static string RES_TOK_9810 { get { return RC.GetStr("RES_TOK_9810"); } }
        public static string RES_TOK_9811 { get { return RC.GetStr("RES_TOK_9811"); } }
        public static string RES_TOK_9812 { get { return RC.GetStr("RES_TOK_9812"); } }
        public static string RES_TOK_9813 { get { return RC.GetStr("RES_TOK_9813"); } }
        public static string RES_TOK_9814 { get { return RC.GetStr("RES_TOK_9814"); } }
        public static string RES_TOK_9815 { get { return RC.GetStr("RES_TOK_9815"); } }
        public static string RES_TOK_9816 { get { return RC.GetStr("RES_TOK_9816"); } }
        public static string RES_TOK_9817 { get { return RC.GetStr("RES_TOK_9817"); } }
        public static string RES_TOK_9818 { get { return RC.GetStr("RES_TOK_9818"); } }
        public static string RES_TOK_9819 { get { return RC.GetStr("RES_TOK_9819"); } }
        /// <summary>
        /// The declared type is string, and the value goes straight back from RC.GetStr with no
        /// trimming, formatting or null check in between, so callers get exactly what RC returns
        /// for the key.
        /// </summary>
        public static string RES_TOK_982 { get { return RC.GetStr("RES_TOK_982"); } }
        public static string RES_TOK_9820 { get { return RC.GetStr("RES_TOK_9820"); } }
        public static string RES_TOK_9821 { get { return RC.GetStr("RES_TOK_9821"); } }
        public static string RES_TOK_9822 { get { return RC.GetStr("RES_TOK_9822"); } }
        public static string RES_TOK_9823 { get { return RC.GetStr("RES_TOK_9823"); } }
        public static string RES_TOK_9824 { get { return RC.GetStr("RES_TOK_9824"); } }
        public static string RES_TOK_9825 { get { return RC.GetStr("RES_TOK_9825"); } }
        public static string RES_TOK_9826 { get { return RC.GetStr("RES_TOK_9826"); } }
        public static string RES_TOK_9827 { get { return RC.GetStr("RES_TOK_9827"); } }
        public static string RES_TOK_9828 { get { return RC.GetStr("RES_TOK_9828"); } }
        public static string RES_TOK_9829 { get { return RC.GetStr("RES_TOK_9829"); } }
        public static string RES_TOK_983 { get { return RC.GetStr("RES_TOK_983"); } }
        public static string RES_TOK_9830 { get { return RC.GetStr("RES_TOK_9830"); } }
        public static string RES_TOK_9831 { get { return RC.GetStr("RES_TOK_9831"); } }
        public static string RES_TOK_9832 { get { return RC.GetStr("RES_TOK_9832"); } }
        public static string RES_TOK_9833 { get { return RC.GetStr("RES_TOK_9833"); } }
        public static string RES_TOK_9834 { get { return RC.GetStr("RES_TOK_9834"); } }
        public static string RES_TOK_9835 { get { return RC.GetStr("RES_TOK_9835"); } }
        public static string RES_TOK_9836 { get { return RC.GetStr("RES_TOK_9836"); } }
        public static string RES_TOK_9837 { get { return RC.GetStr("RES_TOK_9837"); } }
        public static string RES_TOK_9838 { get { return RC.GetStr("RES_TOK_9838"); } }
        public static string RES_TOK_9839 { get { return RC.GetStr("RES_TOK_9839"); } }
        public static string RES_TOK_984 { get { return RC.GetStr("RES_TOK_984"); } }
        public static string RES_TOK_9840 { get { return RC.GetStr("RES_TOK_9840"); } }
        public static string RES_TOK_9841 { get { return RC.GetStr("RES_TOK_9841"); } }
        public static string RES_TOK_9842 { get { return RC.GetStr("RES_TOK_9842"); } }
        public static string RES_TOK_9843 { get { return RC.GetStr("RES_TOK_9843"); } }
        public static string RES_TOK_9844 { get { return RC.GetStr("RES_TOK_9844"); } }
        public static string RES_TOK_9845 { get { return RC.GetStr("RES_TOK_9845"); } }
        public static string RES_TOK_9846 { get { return RC.GetStr("RES_TOK_9846"); } }
        public static string RES_TOK_9847 { get { return RC.GetStr("RES_TOK_9847"); } }
        public static string RES_TOK_9848 { get { return RC.GetStr("RES_TOK_9848"); } }
        public static string RES_TOK_9849 { get { return RC.GetStr("RES_TOK_9849"); } }
        public static string RES_TOK_985 { get { return RC.GetStr("RES_TOK_985"); } }
        /// <summary>
        /// The compiler checks only that property names are unique. It never checks that a key such
        /// as RES_TOK_9850 exists among the stored strings, because the key is just a string handed
        /// to RC.GetStr at run time. A missing or misspelt entry therefore shows up only when the
        /// property is read, and the outcome at that point is decided by RC.GetStr, not here.
        /// </summary>
        public static string RES_TOK_9850 { get { return RC.GetStr("RES_TOK_9850"); } }
        public static string RES_TOK_9851 { get { return RC.GetStr("RES_TOK_9851"); } }
        public static string RES_TOK_9852 { get { return RC.GetStr("RES_TOK_9852"); } }
        public static string RES_TOK_9853 { get { return RC.GetStr("RES_TOK_9853"); } }
        public static string RES_TOK_9854 { get { return RC.GetStr("RES_TOK_9854"); } }
        public static string RES_TOK_9855 { get { return RC.GetStr("RES_TOK_9855"); } }
        public static string RES_TOK_9856 { get { return RC.GetStr("RES_TOK_9856"); } }
        public static string RES_TOK_9857 { get { return RC.GetStr("RES_TOK_9857"); } }
        public static string RES_TOK_9858 { get { return RC.GetStr("RES_TOK_9858"); } }
        public static string RES_TOK_9859 { get { return RC.GetStr("RES_TOK_9859"); } }
        public static string RES_TOK_986 { get { return RC.GetStr("RES_TOK_986"); } }
        public static string RES_TOK_9860 { get { return RC.GetStr("RES_TOK_9860"); } }
        public static string RES_TOK_9861 { get { return RC.GetStr("RES_TOK_9861"); } }
        public static string RES_TOK_9862 { get { return RC.GetStr("RES_TOK_9862"); } }
        public static string RES_TOK_9863 { get { return RC.GetStr("RES_TOK_9863"); } }
        public static string RES_TOK_9864 { get { return RC.GetStr("RES_TOK_9864"); } }
        public static string RES_TOK_9865 { get { return RC.GetStr("RES_TOK_9865"); } }
        public static string RES_TOK_9866 { get { return RC.GetStr("RES_TOK_9866"); } }
        public static string RES_TOK_9867 { get { return RC.GetStr("RES_TOK_9867"); } }
        public static string RES_TOK_9868 { get { return RC.GetStr("RES_TOK_9868"); } }
        public static string RES_TOK_9869 { get { return RC.GetStr("RES_TOK_9869"); } }
        public static string RES_TOK_987 { get { return RC.GetStr("RES_TOK_987"); } }
        public static string RES_TOK_9870 { get { return RC.GetStr("RES_TOK_9870"); } }
        public static string RES_TOK_9871 { get { return RC.GetStr("RES_TOK_9871"); } }
        public static string RES_TOK_9872 { get { return RC.GetStr("RES_TOK_9872"); } }
        public static string RES_TOK_9873 { get { return RC.GetStr("RES_TOK_9873"); } }
        public static string RES_TOK_9874 { get { return RC.GetStr("RES_TOK_9874"); } }
        public static string RES_TOK_9875 { get { return RC.GetStr("RES_TOK_9875"); } }
        public static string RES_TOK_9876 { get { return RC.GetStr("RES_TOK_9876"); } }
        public static string RES_TOK_9877 { get { return RC.GetStr("RES_TOK_9877"); } }
        public static string RES_TOK_9878 { get { return RC.GetStr("RES_TOK_9878"); } }
        public static string RES_TOK_9879 { get { return RC.GetStr("RES_TOK_9879"); } }
        /// <summary>
        /// Because these are properties rather than const fields, callers compile against a call,
        /// not an inlined value. A change to the stored text takes effect without recompiling
        /// callers. A property also cannot be used where C# demands a constant, such as a switch
        /// case label or an attribute argument, so such places cannot name these members directly.
        /// </summary>
        public static string RES_TOK_988 { get { return RC.GetStr("RES_TOK_988"); } }
        public static string RES_TOK_9880 { get { return RC.GetStr("RES_TOK_9880"); } }
        public static string RES_TOK_9881 { get { return RC.GetStr("RES_TOK_9881"); } }
        public static string RES_TOK_9882 { get { return RC.GetStr("RES_TOK_9882"); } }
        public static string RES_TOK_9883 { get { return RC.GetStr("RES_TOK_9883"); } }
        public static string RES_TOK_9884 { get { return RC.GetStr("RES_TOK_9884"); } }
        public static string RES_TOK_9885 { get { return RC.GetStr("RES_TOK_9885"); } }
        public static string RES_TOK_9886 { get { return RC.GetStr("RES_TOK_9886"); } }
        public static string RES_TOK_9887 { get { return RC.GetStr("RES_TOK_9887"); } }
        public static string RES_TOK_9888 { get { return RC.GetStr("RES_TOK_9888"); } }
        public static string RES_TOK_9889 { get { return RC.GetStr("RES_TOK_9889"); } }
        public static string RES_TOK_989 { get { return RC.GetStr("RES_TOK_989"); } }
        public static string RES_TOK_9890 { get { return RC.GetStr("RES_TOK_9890"); } }
        public static string RES_TOK_9891 { get { return RC.GetStr("RES_TOK_9891"); } }
        public static string RES_TOK_9892 { get { return RC.GetStr("RES_TOK_9892"); } }
        public static string RES_TOK_9893 { get { return RC.GetStr("RES_TOK_9893"); } }
        public static string RES_TOK_9894 { get { return RC.GetStr("RES_TOK_9894"); } }
        public static string RES_TOK_9895 { get { return RC.GetStr("RES_TOK_9895"); } }
        public static string RES_TOK_9896 { get { return RC.GetStr("RES_TOK_9896"); } }
        public static string RES_TOK_9897 { get { return RC.GetStr("RES_TOK_9897"); } }
        public static string RES_TOK_9898 { get { return RC.GetStr("RES_TOK_9898"); } }
        public static string RES_TOK_9899 { get { return RC.GetStr("RES_TOK_9899"); } }
        /// <summary>
        /// Keys with different numbers of digits are wholly separate. RES_TOK_99, RES_TOK_990,
        /// RES_TOK_9900 and RES_TOK_99990 share only a prefix, and RC.GetStr is given the full
        /// literal each time. A typo in a literal that adds or drops a digit still compiles and
        /// points the property at another key declared in this class instead of failing.
        /// </summary>
        public static string RES_TOK_99 { get { return RC.GetStr("RES_TOK_99"); } }
        public static string RES_TOK_990 { get { return RC.GetStr("RES_TOK_990"); } }
        public static string RES_TOK_9900 { get { return RC.GetStr("RES_TOK_9900"); } }
        public static string RES_TOK_9901 { get { return RC.GetStr("RES_TOK_9901"); } }
        public static string RES_TOK_9902 { get { return RC.GetStr("RES_TOK_9902"); } }
        public static string RES_TOK_9903 { get { return RC.GetStr("RES_TOK_9903"); } }
        public static string RES_TOK_9904 { get { return RC.GetStr("RES_TOK_9904"); } }
        public static string RES_TOK_9905 { get { return RC.GetStr("RES_TOK_9905"); } }
        public static string RES_TOK_9906 { get { return RC.GetStr("RES_TOK_9906"); } }
        public static string RES_TOK_9907 { get { return RC.GetStr("RES_TOK_9907"); } }
        public static string RES_TOK_9908 { get { return RC.GetStr("RES_TOK_9908"); } }
        public static string RES_TOK_9909 { get { return RC.GetStr("RES_TOK_9909"); } }
        public static string RES_TOK_991 { get { return RC.GetStr("RES_TOK_991"); } }
        public static string RES_TOK_9910 { get { return RC.GetStr("RES_TOK_9910"); } }
        public static string RES_TOK_9911 { get { return RC.GetStr("RES_TOK_9911"); } }
        public static string RES_TOK_9912 { get { return RC.GetStr("RES_TOK_9912"); } }
        public static string RES_TOK_9913 { get { return RC.GetStr("RES_TOK_9913"); } }
        public static string RES_TOK_9914 { get { return RC.GetStr("RES_TOK_9914"); } }
        public static string RES_TOK_9915 { get { return RC.GetStr("RES_TOK_9915"); } }
        public static string RES_TOK_9916 { get { return RC.GetStr("RES_TOK_9916"); } }
        public static string RES_TOK_9917 { get { return RC.GetStr("RES_TOK_9917"); } }
        public static string RES_TOK_9918 { get { return RC.GetStr("RES_TOK_9918"); } }
        public static string RES_TOK_9919 { get { return RC.GetStr("RES_TOK_9919"); } }
        /// <summary>
        /// Each key is fixed inside its own property, so RS offers no way to choose a token by
        /// number at run time. Code that needs that has to call RC.GetStr itself with a composed
        /// key, for example "RES_TOK_" followed by 992.
        /// </summary>
        public static string RES_TOK_992 { get { return RC.GetStr("RES_TOK_992"); } }
        public static string RES_TOK_9920 { get { return RC.GetStr("RES_TOK_9920"); } }
        public static string RES_TOK_9921 { get { return RC.GetStr("RES_TOK_9921"); } }
        public static string RES_TOK_9922 { get { return RC.GetStr("RES_TOK_9922"); } }
        public static string RES_TOK_9923 { get { return RC.GetStr("RES_TOK_9923"); } }
        public static string RES_TOK_9924 { get { return RC.GetStr("RES_TOK_9924"); } }
        public static string RES_TOK_9925 { get { return RC.GetStr("RES_TOK_9925"); } }
        public static string RES_TOK_9926 { get { return RC.GetStr("RES_TOK_9926"); } }
        public static string RES_TOK_9927 { get { return RC.GetStr("RES_TOK_9927"); } }
        public static string RES_TOK_9928 { get { return RC.GetStr("RES_TOK_9928"); } }
        public static string RES_TOK_9929 { get { return RC.GetStr("RES_TOK_9929"); } }
        /// <summary>
        /// RS is declared static and partial, so it can never be instantiated and every member of
        /// every partial declaration must be static. The compiler merges all those declarations
        /// into one type. Two declarations that both define RES_TOK_993 fail to compile. Two
        /// properties with different names but the same key literal compile, and both return the
        /// same text.
        /// </summary>
        public static string RES_TOK_993 { get { return RC.GetStr("RES_TOK_993"); } }
        public static string RES_TOK_9930 { get { return RC.GetStr("RES_TOK_9930"); } }
        public static string RES_TOK_9931 { get { return RC.GetStr("RES_TOK_9931"); } }
        public static string RES_TOK_9932 { get { return RC.GetStr("RES_TOK_9932"); } }
        public static string RES_TOK_9933 { get { return RC.GetStr("RES_TOK_9933"); } }
        public static string RES_TOK_9934 { get { return RC.GetStr("RES_TOK_9934"); } }
        public static string RES_TOK_9935 { get { return RC.GetStr("RES_TOK_9935"); } }
        public static string RES_TOK_9936 { get { return RC.GetStr("RES_TOK_9936"); } }
        public static string RES_TOK_9937 { get { return RC.GetStr("RES_TOK_9937"); } }
        public static string RES_TOK_9938 { get { return RC.GetStr("RES_TOK_9938"); } }
        public static string RES_TOK_9939 { get { return RC.GetStr("RES_TOK_9939"); } }
        public static string RES_TOK_994 { get { return RC.GetStr("RES_TOK_994"); } }
        public static string RES_TOK_9940 { get { return RC.GetStr("RES_TOK_9940"); } }
        public static string RES_TOK_9941 { get { return RC.GetStr("RES_TOK_9941"); } }
        public static string RES_TOK_9942 { get { return RC.GetStr("RES_TOK_9942"); } }
        public static string RES_TOK_9943 { get { return RC.GetStr("RES_TOK_9943"); } }
        public static string RES_TOK_9944 { get { return RC.GetStr("RES_TOK_9944"); } }
        public static string RES_TOK_9945 { get { return RC.GetStr("RES_TOK_9945"); } }
        public static string RES_TOK_9946 { get { return RC.GetStr("RES_TOK_9946"); } }
        public static string RES_TOK_9947 { get { return RC.GetStr("RES_TOK_9947"); } }
        public static string RES_TOK_9948 { get { return RC.GetStr("RES_TOK_9948"); } }
        public static string RES_TOK_9949 { get { return RC.GetStr("RES_TOK_9949"); } }
        public static string RES_TOK_995 { get { return RC.GetStr("RES_TOK_995"); } }
        public static string RES_TOK_9950 { get { return RC.GetStr("RES_TOK_9950"); } }
        public static string RES_TOK_9951 { get { return RC.GetStr("RES_TOK_9951"); } }
        public static string RES_TOK_9952 { get { return RC.GetStr("RES_TOK_9952"); } }
        public static string RES_TOK_9953 { get { return RC.GetStr("RES_TOK_9953"); } }
        public static string RES_TOK_9954 { get { return RC.GetStr("RES_TOK_9954"); } }
        public static string RES_TOK_9955 { get { return RC.GetStr("RES_TOK_9955"); } }
        public static string RES_TOK_9956 { get { return RC.GetStr("RES_TOK_9956"); } }
        public static string RES_TOK_9957 { get { return RC.GetStr("RES_TOK_9957"); } }
        public static string RES_TOK_9958 { get { return RC.GetStr("RES_TOK_9958"); } }
        public static string RES_TOK_9959 { get { return RC.GetStr("RES_TOK_9959"); } }
        /// <summary>
        /// This class declares no fields, so reading these properties from several threads at once
        /// adds no shared state in RS itself. Any locking or caching questions belong to RC.GetStr.
        /// </summary>
        public static string RES_TOK_996 { get { return RC.GetStr("RES_TOK_996"); } }
        public static string RES_TOK_9960 { get { return RC.GetStr("RES_TOK_9960"); } }
        public static string RES_TOK_9961 { get { return RC.GetStr("RES_TOK_9961"); } }
        public static string RES_TOK_9962 { get { return RC.GetStr("RES_TOK_9962"); } }
        public static string RES_TOK_9963 { get { return RC.GetStr("RES_TOK_9963"); } }
        public static string RES_TOK_9964 { get { return RC.GetStr("RES_TOK_9964"); } }
        public static string RES_TOK_9965 { get { return RC.GetStr("RES_TOK_9965"); } }
        public static string RES_TOK_9966 { get { return RC.GetStr("RES_TOK_9966"); } }
        public static string RES_TOK_9967 { get { return RC.GetStr("RES_TOK_9967"); } }
        public static string RES_TOK_9968 { get { return RC.GetStr("RES_TOK_9968"); } }
        public static string RES_TOK_9969 { get { return RC.GetStr("RES_TOK_9969"); } }
        public static string RES_TOK_997 { get { return RC.GetStr("RES_TOK_997"); } }
        public static string RES_TOK_9970 { get { return RC.GetStr("RES_TOK_9970"); } }
        public static string RES_TOK_9971 { get { return RC.GetStr("RES_TOK_9971"); } }
        public static string RES_TOK_9972 { get { return RC.GetStr("RES_TOK_9972"); } }
        public static string RES_TOK_9973 { get { return RC.GetStr("RES_TOK_9973"); } }
        public static string RES_TOK_9974 { get { return RC.GetStr("RES_TOK_9974"); } }
        public static string RES_TOK_9975 { get { return RC.GetStr("RES_TOK_9975"); } }
        public static string RES_TOK_9976 { get { return RC.GetStr("RES_TOK_9976"); } }
        public static string RES_TOK_9977 { get { return RC.GetStr("RES_TOK_9977"); } }
        public static string RES_TOK_9978 { get { return RC.GetStr("RES_TOK_9978"); } }
        public static string RES_TOK_9979 { get { return RC.GetStr("RES_TOK_9979"); } }
        /// <summary>
        /// Deleting a property here stops compilation of any code that reads it. Deleting only the
        /// stored entry leaves this code compiling and moves the failure to run time, inside
        /// RC.GetStr.
        /// </summary>
        public static string RES_TOK_998 { get { return RC.GetStr("RES_TOK_998"); } }
        public static string RES_TOK_9980 { get { return RC.GetStr("RES_TOK_9980"); } }
        public static string RES_TOK_9981 { get { return RC.GetStr("RES_TOK_9981"); } }
        public static string RES_TOK_9982 { get { return RC.GetStr("RES_TOK_9982"); } }
        public static string RES_TOK_9983 { get { return RC.GetStr("RES_TOK_9983"); } }
        public static string RES_TOK_9984 { get { return RC.GetStr("RES_TOK_9984"); } }
        public static string RES_TOK_9985 { get { return RC.GetStr("RES_TOK_9985"); } }
        public static string RES_TOK_9986 { get { return RC.GetStr("RES_TOK_9986"); } }
        public static string RES_TOK_9987 { get { return RC.GetStr("RES_TOK_9987"); } }
        public static string RES_TOK_9988 { get { return RC.GetStr("RES_TOK_9988"); } }
        public static string RES_TOK_9989 { get { return RC.GetStr("RES_TOK_9989"); } }
        public static string RES_TOK_999 { get { return RC.GetStr("RES_TOK_999"); } }
        public static string RES_TOK_9990 { get { return RC.GetStr("RES_TOK_9990"); } }
        public static string RES_TOK_9991 { get { return RC.GetStr("RES_TOK_9991"); } }
        public static string RES_TOK_9992 { get { return RC.GetStr("RES_TOK_9992"); } }
        public static string RES_TOK_9993 { get { return RC.GetStr("RES_TOK_9993"); } }
        public static string RES_TOK_9994 { get { return RC.GetStr("RES_TOK_9994"); } }
        public static string RES_TOK_9995 { get { return RC.GetStr("RES_TOK_9995"); } }
        public static string RES_TOK_9996 { get { return RC.GetStr("RES_TOK_9996"); } }
        public static string RES_TOK_9997 { get { return RC.GetStr("RES_TOK_9997"); } }
        public static string RES_TOK_9998 { get { return RC.GetStr("RES_TOK_9998"); } }
        public static string RES_TOK_9999 { get { return RC.GetStr("RES_TOK_9999"); } }
        /// <summary>
        /// The five-digit keys RES_TOK_99990 to RES_TOK_99999 follow RES_TOK_9999 because, compared
        /// as text, 9999 is a prefix of each of them and sorts first, matching the ordering used
        /// above.
        /// </summary>
        public static string RES_TOK_99990 { get { return RC.GetStr("RES_TOK_99990"); } }
        public static string RES_TOK_99991 { get { return RC.GetStr("RES_TOK_99991"); } }
        public static string RES_TOK_99992 { get { return RC.GetStr("RES_TOK_99992"); } }
        public static string RES_TOK_99993 { get { return RC.GetStr("RES_TOK_99993"); } }
        public static string RES_TOK_99994 { get { return RC.GetStr("RES_TOK_99994"); } }
        public static string RES_TOK_99995 { get { return RC.GetStr("RES_TOK_99995"); } }
        public static string RES_TOK_99996 { get { return RC.GetStr("RES_TOK_99996"); } }
        public static string RES_TOK_99997 { get { return RC.GetStr("RES_TOK_99997"); } }
        public static string RES_TOK_99998 { get { return RC.GetStr("RES_TOK_99998"); } }
        public static string RES_TOK_99999 { get { return RC.GetStr("RES_TOK_99999"); } }
        /// <summary>
        /// The six-digit keys from RES_TOK_100000 upward run in plain numeric order and sit after
        /// 99999. Compared as text they would come before every other key here, since 1 sorts
        /// before 9, but member placement changes nothing at run time.
        /// </summary>
        public static string RES_TOK_100000 { get { return RC.GetStr("RES_TOK_100000"); } }
        public static string RES_TOK_100001 { get { return RC.GetStr("RES_TOK_100001"); } }
        public static string RES_TOK_100002 { get { return RC.GetStr("RES_TOK_100002"); } }
        public static string RES_TOK_100003 { get { return RC.GetStr("RES_TOK_100003"); } }
        public static string RES_TOK_100004 { get { return RC.GetStr("RES_TOK_100004"); } }
        public static string RES_TOK_100005 { get { return RC.GetStr("RES_TOK_100005"); } }
        public static string RES_TOK_100006 { get { return RC.GetStr("RES_TOK_100006"); } }
        public static string RES_TOK_100007 { get { return RC.GetStr("RES_TOK_100007"); } }
        public static string RES_TOK_100008 { get { return RC.GetStr("RES_TOK_100008"); } }
        public static string RES_TOK_100009 { get { return RC.GetStr("RES_TOK_100009"); } }
        public static string RES_TOK_100010 { get { return RC.GetStr("RES_TOK_100010"); } }
        public static string RES_TOK_100011 { get { return RC.GetStr("RES_TOK_100011"); } }
        public static string RES_TOK_100012 { get { return RC.GetStr("RES_TOK_100012"); } }
        public static string RES_TOK_100013 { get { return RC.GetStr("RES_TOK_100013"); } }
        public static string RES_TOK_100014 { get { return RC.GetStr("RES_TOK_100014"); } }
        public static string RES_TOK_100015 { get { return RC.GetStr("RES_TOK_100015"); } }
        public static string RES_TOK_100016 { get { return RC.GetStr("RES_TOK_100016"); } }
        /// <summary>
        /// Reading a static property needs no instance and no initialisation in RS, because the
        /// class has neither a static constructor nor field initialisers; the first access simply
        /// runs the getter.
        /// </summary>
        public static string RES_TOK_100017 { get { return RC.GetStr("RES_TOK_100017"); } }
        /// <summary>
        /// This property uses the same one-argument lookup as the tokens but with a descriptive key
        /// instead of a RES_TOK_ number. The key is passed to RC.GetStr exactly as written, case
        /// and underscores included, so the stored entry must carry the same spelling.
        /// </summary>
        public static string SECTION_PREPARING_TO_RENDER { get { return RC.GetStr("SECTION_PREPARING_TO_RENDER"); } }

        /// <summary>
        /// This is the one entry that fills in a value. arg0 is wrapped in a one-element array and
        /// passed to RC.GetStr with the key. The text stored under JALTEREL_DEMO is therefore
        /// expected to have a single placeholder for that value.
        /// </summary>
        public static string JALTEREL_DEMO(object arg0)
        {
            // The one-element array is built fresh on every call, so no argument list is shared
            // between callers. A null arg0 still yields an array of length one holding null, not a
            // null array. A value-type argument such as an int is boxed on entry because the
            // parameter is object. How that element is placed into the stored text is up to
            // RC.GetStr.
            return RC.GetStr("JALTEREL_DEMO", new object[] { arg0 });
        }
    }
}
