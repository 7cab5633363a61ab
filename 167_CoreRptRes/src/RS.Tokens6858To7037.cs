/*
 * Exposes a run of named text resources as static string properties on RS. Each getter passes a
 * fixed key to RC.GetStr and returns whatever that call gives back. Every key is a verbatim
 * literal spelled exactly like the property that holds it, so reading RS.RES_TOK_6900 asks RC for
 * the entry under "RES_TOK_6900". None of these members keeps state: nothing is cached in a field,
 * and each read makes a fresh call. Members are ordered by comparing their names as text rather
 * than as numbers, and compiler warning CS1591, which reports public members without XML
 * documentation comments, is turned off here and turned back on after the namespace closes.
 */
#pragma warning disable 1591

namespace Core.Rpt.Res {

    
    public static partial class RS {
        
        /// <summary>
        /// Core.Sys.NotNullAttribute is placed on every property in this list. The getter does no
        /// null check of its own, so whether the returned string really is non-null depends
        /// entirely on what RC.GetStr returns for the key.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6858 {
            
            // The getter has no parameters and no side effects of its own in this code. It
            // forwards one constant key, so two reads of the same property always ask RC for the
            // same entry.
            get {
                // The key is a verbatim literal with no escape sequences and is not derived from
                // the property name. Renaming the property leaves the lookup untouched, while
                // editing only the literal changes which entry is read. The compiler cannot catch
                // a misspelt key; a typo compiles and shows up only when RC.GetStr runs.
                return RC.GetStr(@"RES_TOK_6858");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6859 {
            
            // No result is kept in a field between reads. Any reuse of an already looked-up string
            // is up to RC, and a caller that reads this property in a loop repeats the lookup each
            // time.
            get {
                return RC.GetStr(@"RES_TOK_6859");
            }
        }
        
        /// <summary>
        /// RES_TOK_686 sits between 6859 and 6860 because names are compared character by
        /// character. After the shared text RES_TOK_68, 6859 has '5' where this name has '6', so
        /// 6859 sorts first. This name is a prefix of RES_TOK_6860, so it sorts before that one.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_686 {
            
            get {
                return RC.GetStr(@"RES_TOK_686");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6860 {
            
            get {
                // RES_TOK_6860 comes straight after RES_TOK_686 because a name that is a prefix of
                // a longer one sorts before it. Numerically the two are far apart, but the text
                // order places them side by side.
                return RC.GetStr(@"RES_TOK_6860");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6861 {
            
            get {
                return RC.GetStr(@"RES_TOK_6861");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6862 {
            
            get {
                return RC.GetStr(@"RES_TOK_6862");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6863 {
            
            get {
                return RC.GetStr(@"RES_TOK_6863");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6864 {
            
            get {
                return RC.GetStr(@"RES_TOK_6864");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6865 {
            
            get {
                return RC.GetStr(@"RES_TOK_6865");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6866 {
            
            get {
                return RC.GetStr(@"RES_TOK_6866");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6867 {
            
            get {
                return RC.GetStr(@"RES_TOK_6867");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6868 {
            
            get {
                return RC.GetStr(@"RES_TOK_6868");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6869 {
            
            get {
                return RC.GetStr(@"RES_TOK_6869");
            }
        }
        
        /// <summary>
        /// RES_TOK_687 follows 6869 because at the third digit this name has '7' against '6'. It
        /// precedes 6870 because it is a prefix of that name. The same two rules place every
        /// three-digit name in this list.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_687 {
            
            get {
                return RC.GetStr(@"RES_TOK_687");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6870 {
            
            get {
                // RES_TOK_6870 begins the run 6870 to 6879 that follows RES_TOK_687, repeating the
                // pattern seen at 686 and 6860.
                return RC.GetStr(@"RES_TOK_6870");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6871 {
            
            get {
                return RC.GetStr(@"RES_TOK_6871");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6872 {
            
            get {
                return RC.GetStr(@"RES_TOK_6872");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6873 {
            
            get {
                return RC.GetStr(@"RES_TOK_6873");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6874 {
            
            get {
                return RC.GetStr(@"RES_TOK_6874");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6875 {
            
            get {
                return RC.GetStr(@"RES_TOK_6875");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6876 {
            
            get {
                return RC.GetStr(@"RES_TOK_6876");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6877 {
            
            get {
                return RC.GetStr(@"RES_TOK_6877");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6878 {
            
            get {
                return RC.GetStr(@"RES_TOK_6878");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6879 {
            
            get {
                return RC.GetStr(@"RES_TOK_6879");
            }
        }
        
        /// <summary>
        /// RES_TOK_688 lands after 6879 and before 6880. The third digit '8' beats '7', and the
        /// name is a prefix of the next one.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_688 {
            
            get {
                return RC.GetStr(@"RES_TOK_688");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6880 {
            
            get {
                // The lookup key here matches the property name character for character, as with
                // every member in the list. Keeping name and literal identical is what lets a
                // reader find the entry in RC from the property alone.
                return RC.GetStr(@"RES_TOK_6880");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6881 {
            
            get {
                return RC.GetStr(@"RES_TOK_6881");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6882 {
            
            get {
                return RC.GetStr(@"RES_TOK_6882");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6883 {
            
            get {
                return RC.GetStr(@"RES_TOK_6883");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6884 {
            
            get {
                return RC.GetStr(@"RES_TOK_6884");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6885 {
            
            get {
                return RC.GetStr(@"RES_TOK_6885");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6886 {
            
            get {
                return RC.GetStr(@"RES_TOK_6886");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6887 {
            
            get {
                return RC.GetStr(@"RES_TOK_6887");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6888 {
            
            get {
                return RC.GetStr(@"RES_TOK_6888");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6889 {
            
            get {
                return RC.GetStr(@"RES_TOK_6889");
            }
        }
        
        /// <summary>
        /// RES_TOK_689 follows 6889 and precedes 6890 by the same text comparison. '9' beats '8' at
        /// the third digit, and 689 is a prefix of 6890.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_689 {
            
            get {
                return RC.GetStr(@"RES_TOK_689");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6890 {
            
            get {
                return RC.GetStr(@"RES_TOK_6890");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6891 {
            
            get {
                return RC.GetStr(@"RES_TOK_6891");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6892 {
            
            get {
                return RC.GetStr(@"RES_TOK_6892");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6893 {
            
            get {
                return RC.GetStr(@"RES_TOK_6893");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6894 {
            
            get {
                return RC.GetStr(@"RES_TOK_6894");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6895 {
            
            get {
                return RC.GetStr(@"RES_TOK_6895");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6896 {
            
            get {
                return RC.GetStr(@"RES_TOK_6896");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6897 {
            
            get {
                return RC.GetStr(@"RES_TOK_6897");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6898 {
            
            get {
                return RC.GetStr(@"RES_TOK_6898");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6899 {
            
            get {
                return RC.GetStr(@"RES_TOK_6899");
            }
        }
        
        /// <summary>
        /// RES_TOK_69 appears after 6899 because at the second digit of the number it has '9'
        /// against '8'. It comes before 690 because it is a prefix of that name. This is the only
        /// two-digit name between the 68xx and 69xx runs.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_69 {
            get {
                // Like the others, this getter does nothing beyond the call. Any difference in
                // behaviour between short and long keys can come only from RC, not from this code.
                return RC.GetStr(@"RES_TOK_69");
            }
        }
        
        /// <summary>
        /// RES_TOK_690 follows RES_TOK_69, of which it is an extension, and precedes 6900, which
        /// extends it in turn. That gives the chain 69, 690, 6900.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_690 {
            
            get {
                return RC.GetStr(@"RES_TOK_690");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6900 {
            
            get {
                // RES_TOK_6900 starts the 69xx four-digit run directly after its three-digit
                // prefix 690.
                return RC.GetStr(@"RES_TOK_6900");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6901 {
            
            get {
                return RC.GetStr(@"RES_TOK_6901");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6902 {
            
            get {
                return RC.GetStr(@"RES_TOK_6902");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6903 {
            
            get {
                return RC.GetStr(@"RES_TOK_6903");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6904 {
            
            get {
                return RC.GetStr(@"RES_TOK_6904");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6905 {
            
            get {
                return RC.GetStr(@"RES_TOK_6905");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6906 {
            
            get {
                return RC.GetStr(@"RES_TOK_6906");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6907 {
            
            get {
                return RC.GetStr(@"RES_TOK_6907");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6908 {
            
            get {
                return RC.GetStr(@"RES_TOK_6908");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6909 {
            
            get {
                return RC.GetStr(@"RES_TOK_6909");
            }
        }
        
        /// <summary>
        /// RES_TOK_691 follows 6909 because its third digit '1' is greater than '0', and precedes
        /// 6910 because it is a prefix of it.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_691 {
            
            get {
                return RC.GetStr(@"RES_TOK_691");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6910 {
            
            get {
                return RC.GetStr(@"RES_TOK_6910");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6911 {
            
            get {
                return RC.GetStr(@"RES_TOK_6911");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6912 {
            
            get {
                return RC.GetStr(@"RES_TOK_6912");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6913 {
            
            get {
                return RC.GetStr(@"RES_TOK_6913");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6914 {
            
            get {
                return RC.GetStr(@"RES_TOK_6914");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6915 {
            
            get {
                return RC.GetStr(@"RES_TOK_6915");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6916 {
            
            get {
                return RC.GetStr(@"RES_TOK_6916");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6917 {
            
            get {
                return RC.GetStr(@"RES_TOK_6917");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6918 {
            
            get {
                return RC.GetStr(@"RES_TOK_6918");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6919 {
            
            get {
                return RC.GetStr(@"RES_TOK_6919");
            }
        }
        
        /// <summary>
        /// RES_TOK_692 sits between 6919 and 6920. At the third digit '2' beats '1', and 692 is a
        /// prefix of 6920.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_692 {
            
            get {
                return RC.GetStr(@"RES_TOK_692");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6920 {
            
            get {
                return RC.GetStr(@"RES_TOK_6920");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6921 {
            
            get {
                return RC.GetStr(@"RES_TOK_6921");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6922 {
            
            get {
                return RC.GetStr(@"RES_TOK_6922");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6923 {
            
            get {
                return RC.GetStr(@"RES_TOK_6923");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6924 {
            
            get {
                return RC.GetStr(@"RES_TOK_6924");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6925 {
            
            get {
                return RC.GetStr(@"RES_TOK_6925");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6926 {
            
            get {
                return RC.GetStr(@"RES_TOK_6926");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6927 {
            
            get {
                return RC.GetStr(@"RES_TOK_6927");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6928 {
            
            get {
                return RC.GetStr(@"RES_TOK_6928");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6929 {
            
            get {
                return RC.GetStr(@"RES_TOK_6929");
            }
        }
        
        /// <summary>
        /// RES_TOK_693 is placed after 6929 and before 6930 by the same two comparisons. It is
        /// larger at the third digit and a prefix of the next name.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_693 {
            
            get {
                return RC.GetStr(@"RES_TOK_693");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6930 {
            
            get {
                return RC.GetStr(@"RES_TOK_6930");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6931 {
            
            get {
                return RC.GetStr(@"RES_TOK_6931");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6932 {
            
            get {
                return RC.GetStr(@"RES_TOK_6932");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6933 {
            
            get {
                return RC.GetStr(@"RES_TOK_6933");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6934 {
            
            get {
                return RC.GetStr(@"RES_TOK_6934");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6935 {
            
            get {
                return RC.GetStr(@"RES_TOK_6935");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6936 {
            
            get {
                return RC.GetStr(@"RES_TOK_6936");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6937 {
            
            get {
                return RC.GetStr(@"RES_TOK_6937");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6938 {
            
            get {
                return RC.GetStr(@"RES_TOK_6938");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6939 {
            
            get {
                return RC.GetStr(@"RES_TOK_6939");
            }
        }
        
        /// <summary>
        /// RES_TOK_694 follows 6939 and precedes 6940. At the third digit '4' beats '3', and the
        /// shorter name is a prefix of the longer.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_694 {
            
            get {
                return RC.GetStr(@"RES_TOK_694");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6940 {
            
            get {
                // Each getter body is a single expression returning the lookup result directly.
                // There is no fallback value or formatting step between RC.GetStr and the caller.
                return RC.GetStr(@"RES_TOK_6940");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6941 {
            
            get {
                return RC.GetStr(@"RES_TOK_6941");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6942 {
            
            get {
                return RC.GetStr(@"RES_TOK_6942");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6943 {
            
            get {
                return RC.GetStr(@"RES_TOK_6943");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6944 {
            
            get {
                return RC.GetStr(@"RES_TOK_6944");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6945 {
            
            get {
                return RC.GetStr(@"RES_TOK_6945");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6946 {
            
            get {
                return RC.GetStr(@"RES_TOK_6946");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6947 {
            
            get {
                return RC.GetStr(@"RES_TOK_6947");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6948 {
            
            get {
                return RC.GetStr(@"RES_TOK_6948");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6949 {
            
            get {
                return RC.GetStr(@"RES_TOK_6949");
            }
        }
        
        /// <summary>
        /// RES_TOK_695 lands after 6949 and before 6950 by comparing the third digit and then
        /// applying the prefix rule.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_695 {
            
            get {
                return RC.GetStr(@"RES_TOK_695");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6950 {
            
            get {
                return RC.GetStr(@"RES_TOK_6950");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6951 {
            
            get {
                return RC.GetStr(@"RES_TOK_6951");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6952 {
            
            get {
                return RC.GetStr(@"RES_TOK_6952");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6953 {
            
            get {
                return RC.GetStr(@"RES_TOK_6953");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6954 {
            
            get {
                return RC.GetStr(@"RES_TOK_6954");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6955 {
            
            get {
                return RC.GetStr(@"RES_TOK_6955");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6956 {
            
            get {
                return RC.GetStr(@"RES_TOK_6956");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6957 {
            
            get {
                return RC.GetStr(@"RES_TOK_6957");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6958 {
            
            get {
                return RC.GetStr(@"RES_TOK_6958");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6959 {
            
            get {
                return RC.GetStr(@"RES_TOK_6959");
            }
        }
        
        /// <summary>
        /// RES_TOK_696 follows 6959 and precedes 6960. At the third digit '6' beats '5', and 696 is
        /// a prefix of 6960.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_696 {
            
            get {
                return RC.GetStr(@"RES_TOK_696");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6960 {
            
            get {
                return RC.GetStr(@"RES_TOK_6960");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6961 {
            
            get {
                return RC.GetStr(@"RES_TOK_6961");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6962 {
            
            get {
                return RC.GetStr(@"RES_TOK_6962");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6963 {
            
            get {
                return RC.GetStr(@"RES_TOK_6963");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6964 {
            
            get {
                return RC.GetStr(@"RES_TOK_6964");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6965 {
            
            get {
                return RC.GetStr(@"RES_TOK_6965");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6966 {
            
            get {
                return RC.GetStr(@"RES_TOK_6966");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6967 {
            
            get {
                return RC.GetStr(@"RES_TOK_6967");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6968 {
            
            get {
                return RC.GetStr(@"RES_TOK_6968");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6969 {
            
            get {
                return RC.GetStr(@"RES_TOK_6969");
            }
        }
        
        /// <summary>
        /// RES_TOK_697 sits between 6969 and 6970 for the same reasons: it is larger at the third
        /// digit and a prefix of the following name.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_697 {
            
            get {
                return RC.GetStr(@"RES_TOK_697");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6970 {
            
            get {
                return RC.GetStr(@"RES_TOK_6970");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6971 {
            
            get {
                return RC.GetStr(@"RES_TOK_6971");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6972 {
            
            get {
                return RC.GetStr(@"RES_TOK_6972");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6973 {
            
            get {
                return RC.GetStr(@"RES_TOK_6973");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6974 {
            
            get {
                return RC.GetStr(@"RES_TOK_6974");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6975 {
            
            get {
                return RC.GetStr(@"RES_TOK_6975");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6976 {
            
            get {
                return RC.GetStr(@"RES_TOK_6976");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6977 {
            
            get {
                return RC.GetStr(@"RES_TOK_6977");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6978 {
            
            get {
                return RC.GetStr(@"RES_TOK_6978");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6979 {
            
            get {
                return RC.GetStr(@"RES_TOK_6979");
            }
        }
        
        /// <summary>
        /// RES_TOK_698 follows 6979 and precedes 6980. At the third digit '8' beats '7', and the
        /// name is a prefix of 6980.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_698 {
            
            get {
                return RC.GetStr(@"RES_TOK_698");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6980 {
            
            get {
                return RC.GetStr(@"RES_TOK_6980");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6981 {
            
            get {
                return RC.GetStr(@"RES_TOK_6981");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6982 {
            
            get {
                return RC.GetStr(@"RES_TOK_6982");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6983 {
            
            get {
                return RC.GetStr(@"RES_TOK_6983");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6984 {
            
            get {
                return RC.GetStr(@"RES_TOK_6984");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6985 {
            
            get {
                return RC.GetStr(@"RES_TOK_6985");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6986 {
            
            get {
                return RC.GetStr(@"RES_TOK_6986");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6987 {
            
            get {
                return RC.GetStr(@"RES_TOK_6987");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6988 {
            
            get {
                return RC.GetStr(@"RES_TOK_6988");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6989 {
            
            get {
                return RC.GetStr(@"RES_TOK_6989");
            }
        }
        
        /// <summary>
        /// RES_TOK_699 comes after 6989 and before 6990, the last three-digit name in the 69 range.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_699 {
            
            get {
                return RC.GetStr(@"RES_TOK_699");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6990 {
            
            get {
                return RC.GetStr(@"RES_TOK_6990");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6991 {
            
            get {
                return RC.GetStr(@"RES_TOK_6991");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6992 {
            
            get {
                return RC.GetStr(@"RES_TOK_6992");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6993 {
            
            get {
                return RC.GetStr(@"RES_TOK_6993");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6994 {
            
            get {
                return RC.GetStr(@"RES_TOK_6994");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6995 {
            
            get {
                return RC.GetStr(@"RES_TOK_6995");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6996 {
            
            get {
                return RC.GetStr(@"RES_TOK_6996");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6997 {
            
            get {
                return RC.GetStr(@"RES_TOK_6997");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6998 {
            
            get {
                return RC.GetStr(@"RES_TOK_6998");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_6999 {
            
            get {
                return RC.GetStr(@"RES_TOK_6999");
            }
        }
        
        /// <summary>
        /// RES_TOK_7 follows 6999 because the first digit differs, '7' against '6', and nothing
        /// after it matters. It precedes 70 because a lone 7 is a prefix of 70, so this
        /// single-digit name sits at the boundary between the 6xxx and 7xxx runs.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7 {
            get {
                // The shortest key in the list is handled exactly like the four-digit ones. The
                // literal "RES_TOK_7" is passed unchanged, and no number is parsed or padded
                // anywhere in this code.
                return RC.GetStr(@"RES_TOK_7");
            }
        }
        
        /// <summary>
        /// RES_TOK_70 follows RES_TOK_7 and precedes 700, each a prefix of the next. That forms the
        /// chain 7, 70, 700, 7000 over four consecutive members.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_70 {
            get {
                return RC.GetStr(@"RES_TOK_70");
            }
        }
        
        /// <summary>
        /// RES_TOK_700 sits between RES_TOK_70 and RES_TOK_7000. It extends the first and is a
        /// prefix of the second.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_700 {
            
            get {
                return RC.GetStr(@"RES_TOK_700");
            }
        }
        
        /// <summary>
        /// RES_TOK_7000 opens the 700x four-digit run right after its prefix 700.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7000 {
            
            get {
                return RC.GetStr(@"RES_TOK_7000");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7001 {
            
            get {
                return RC.GetStr(@"RES_TOK_7001");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7002 {
            
            get {
                return RC.GetStr(@"RES_TOK_7002");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7003 {
            
            get {
                return RC.GetStr(@"RES_TOK_7003");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7004 {
            
            get {
                return RC.GetStr(@"RES_TOK_7004");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7005 {
            
            get {
                return RC.GetStr(@"RES_TOK_7005");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7006 {
            
            get {
                return RC.GetStr(@"RES_TOK_7006");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7007 {
            
            get {
                return RC.GetStr(@"RES_TOK_7007");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7008 {
            
            get {
                return RC.GetStr(@"RES_TOK_7008");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7009 {
            
            get {
                return RC.GetStr(@"RES_TOK_7009");
            }
        }
        
        /// <summary>
        /// RES_TOK_701 follows 7009 because at the third digit '1' beats '0', and precedes 7010
        /// because it is a prefix of it.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_701 {
            
            get {
                return RC.GetStr(@"RES_TOK_701");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7010 {
            
            get {
                return RC.GetStr(@"RES_TOK_7010");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7011 {
            
            get {
                return RC.GetStr(@"RES_TOK_7011");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7012 {
            
            get {
                return RC.GetStr(@"RES_TOK_7012");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7013 {
            
            get {
                return RC.GetStr(@"RES_TOK_7013");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7014 {
            
            get {
                return RC.GetStr(@"RES_TOK_7014");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7015 {
            
            get {
                return RC.GetStr(@"RES_TOK_7015");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7016 {
            
            get {
                return RC.GetStr(@"RES_TOK_7016");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7017 {
            
            get {
                return RC.GetStr(@"RES_TOK_7017");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7018 {
            
            get {
                return RC.GetStr(@"RES_TOK_7018");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7019 {
            
            get {
                return RC.GetStr(@"RES_TOK_7019");
            }
        }
        
        /// <summary>
        /// RES_TOK_702 lands after 7019 and before 7020 by the same third-digit comparison and
        /// prefix rule.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_702 {
            
            get {
                return RC.GetStr(@"RES_TOK_702");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7020 {
            
            get {
                return RC.GetStr(@"RES_TOK_7020");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7021 {
            
            get {
                return RC.GetStr(@"RES_TOK_7021");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7022 {
            
            get {
                return RC.GetStr(@"RES_TOK_7022");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7023 {
            
            get {
                return RC.GetStr(@"RES_TOK_7023");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7024 {
            
            get {
                return RC.GetStr(@"RES_TOK_7024");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7025 {
            
            get {
                return RC.GetStr(@"RES_TOK_7025");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7026 {
            
            get {
                return RC.GetStr(@"RES_TOK_7026");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7027 {
            
            get {
                return RC.GetStr(@"RES_TOK_7027");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7028 {
            
            get {
                return RC.GetStr(@"RES_TOK_7028");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7029 {
            
            get {
                return RC.GetStr(@"RES_TOK_7029");
            }
        }
        
        /// <summary>
        /// RES_TOK_703 sits between 7029 and 7030. It is larger at the third digit than 7029 and is
        /// a prefix of 7030.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_703 {
            
            get {
                return RC.GetStr(@"RES_TOK_703");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7030 {
            
            get {
                return RC.GetStr(@"RES_TOK_7030");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7031 {
            
            get {
                return RC.GetStr(@"RES_TOK_7031");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7032 {
            
            get {
                return RC.GetStr(@"RES_TOK_7032");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7033 {
            
            get {
                return RC.GetStr(@"RES_TOK_7033");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7034 {
            
            get {
                return RC.GetStr(@"RES_TOK_7034");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7035 {
            
            get {
                return RC.GetStr(@"RES_TOK_7035");
            }
        }
        
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7036 {
            
            get {
                return RC.GetStr(@"RES_TOK_7036");
            }
        }
        
        /// <summary>
        /// RES_TOK_7037 is the greatest name in this list under text comparison. Keeping new
        /// members in text order preserves the pattern: a name like RES_TOK_704 would sort after
        /// every RES_TOK_703x name, not just after 7037.
        /// </summary>
        [Core.Sys.NotNullAttribute]
        public static System.String RES_TOK_7037 {
            
            get {
                return RC.GetStr(@"RES_TOK_7037");
            }
        }
    }
}
#pragma warning restore 1591
