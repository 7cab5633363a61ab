/*
 * Exposes a block of get-only static string properties on the partial class RS. Each getter passes
 * its own name, as a string literal, to RC.GetStr and returns that call's result unchanged. The
 * file holds no fields and caches nothing, so every read is a fresh call, and no property depends
 * on another or needs any call order. Because RS is declared static and partial, it cannot be
 * instantiated, and every other partial declaration of RS in this namespace adds members to the
 * same class. The properties are ordered by comparing their names character by character, not by
 * numeric value, so short names such as RES_TOK_597 or RES_TOK_6 appear among the four-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    using Jalterel.Core.ResourceStrings;
    
    
    public static partial class RS
    {
        
        /// <summary>
        /// This is the first property of the block, and every one after it has the same shape: a
        /// static property with only a getter that hands RC.GetStr a key and returns the result
        /// unchanged. Callers write RS.RES_TOK_5967 rather than typing the key string themselves,
        /// so a misspelt name fails at compile time instead of producing a different key.
        /// </summary>
        public static string RES_TOK_5967
        {
            // With no setter, the property cannot be assigned; what it yields can change only
            // through what RC.GetStr returns for this key.
            get
            {
                // The literal must stay exactly equal to the property name, character for
                // character, because nothing else ties the two together; renaming the property
                // without editing the literal would make it request a key its name no longer
                // shows.
                return RC.GetStr("RES_TOK_5967");
            }
        }
        
        public static string RES_TOK_5968
        {
            get
            {
                // Only the key crosses into RC.GetStr. Since the property takes no arguments and
                // reads no state, any difference between two reads has to come from RC itself.
                return RC.GetStr("RES_TOK_5968");
            }
        }
        
        public static string RES_TOK_5969
        {
            get
            {
                return RC.GetStr("RES_TOK_5969");
            }
        }
        
        /// <summary>
        /// RES_TOK_597 sits after RES_TOK_5969 and before RES_TOK_5970 because the names are
        /// compared character by character. After the shared "RES_TOK_59", '7' is greater than '6',
        /// so 597 follows 5969. And "597" is a prefix of "5970", so the shorter name sorts first.
        /// </summary>
        public static string RES_TOK_597
        {
            get
            {
                // As in every getter here, no copy of the returned string is kept, so two reads of
                // RES_TOK_597 mean two calls to RC.GetStr.
                return RC.GetStr("RES_TOK_597");
            }
        }
        
        public static string RES_TOK_5970
        {
            get
            {
                return RC.GetStr("RES_TOK_5970");
            }
        }
        
        public static string RES_TOK_5971
        {
            get
            {
                return RC.GetStr("RES_TOK_5971");
            }
        }
        
        public static string RES_TOK_5972
        {
            get
            {
                // Keys in this run differ only in their last digit. A one-character slip in the
                // literal would silently pair the property with its neighbour's key, so an edit
                // here is worth checking against the name above it.
                return RC.GetStr("RES_TOK_5972");
            }
        }
        
        public static string RES_TOK_5973
        {
            get
            {
                return RC.GetStr("RES_TOK_5973");
            }
        }
        
        public static string RES_TOK_5974
        {
            get
            {
                return RC.GetStr("RES_TOK_5974");
            }
        }
        
        public static string RES_TOK_5975
        {
            get
            {
                return RC.GetStr("RES_TOK_5975");
            }
        }
        
        public static string RES_TOK_5976
        {
            get
            {
                return RC.GetStr("RES_TOK_5976");
            }
        }
        
        public static string RES_TOK_5977
        {
            get
            {
                return RC.GetStr("RES_TOK_5977");
            }
        }
        
        public static string RES_TOK_5978
        {
            get
            {
                return RC.GetStr("RES_TOK_5978");
            }
        }
        
        public static string RES_TOK_5979
        {
            get
            {
                return RC.GetStr("RES_TOK_5979");
            }
        }
        
        /// <summary>
        /// The same comparison places RES_TOK_598 directly after RES_TOK_5979. The names share
        /// "RES_TOK_59", then '8' beats '7', and "598" comes before "5980" because it is that
        /// name's prefix.
        /// </summary>
        public static string RES_TOK_598
        {
            get
            {
                // A caller that reads this property inside a loop makes one RC.GetStr call per
                // iteration, since the getter does no caching of its own.
                return RC.GetStr("RES_TOK_598");
            }
        }
        
        public static string RES_TOK_5980
        {
            get
            {
                return RC.GetStr("RES_TOK_5980");
            }
        }
        
        public static string RES_TOK_5981
        {
            get
            {
                return RC.GetStr("RES_TOK_5981");
            }
        }
        
        public static string RES_TOK_5982
        {
            get
            {
                return RC.GetStr("RES_TOK_5982");
            }
        }
        
        public static string RES_TOK_5983
        {
            get
            {
                return RC.GetStr("RES_TOK_5983");
            }
        }
        
        public static string RES_TOK_5984
        {
            get
            {
                return RC.GetStr("RES_TOK_5984");
            }
        }
        
        public static string RES_TOK_5985
        {
            get
            {
                return RC.GetStr("RES_TOK_5985");
            }
        }
        
        public static string RES_TOK_5986
        {
            get
            {
                return RC.GetStr("RES_TOK_5986");
            }
        }
        
        public static string RES_TOK_5987
        {
            get
            {
                return RC.GetStr("RES_TOK_5987");
            }
        }
        
        public static string RES_TOK_5988
        {
            get
            {
                return RC.GetStr("RES_TOK_5988");
            }
        }
        
        public static string RES_TOK_5989
        {
            get
            {
                return RC.GetStr("RES_TOK_5989");
            }
        }
        
        /// <summary>
        /// RES_TOK_599 lands between RES_TOK_5989 and RES_TOK_5990. At the digit after "59", '9' is
        /// greater than '8', and "599" is a prefix of "5990".
        /// </summary>
        public static string RES_TOK_599
        {
            get
            {
                return RC.GetStr("RES_TOK_599");
            }
        }
        
        public static string RES_TOK_5990
        {
            get
            {
                return RC.GetStr("RES_TOK_5990");
            }
        }
        
        public static string RES_TOK_5991
        {
            get
            {
                return RC.GetStr("RES_TOK_5991");
            }
        }
        
        public static string RES_TOK_5992
        {
            get
            {
                return RC.GetStr("RES_TOK_5992");
            }
        }
        
        public static string RES_TOK_5993
        {
            get
            {
                return RC.GetStr("RES_TOK_5993");
            }
        }
        
        public static string RES_TOK_5994
        {
            get
            {
                return RC.GetStr("RES_TOK_5994");
            }
        }
        
        public static string RES_TOK_5995
        {
            get
            {
                return RC.GetStr("RES_TOK_5995");
            }
        }
        
        public static string RES_TOK_5996
        {
            get
            {
                return RC.GetStr("RES_TOK_5996");
            }
        }
        
        public static string RES_TOK_5997
        {
            get
            {
                return RC.GetStr("RES_TOK_5997");
            }
        }
        
        public static string RES_TOK_5998
        {
            get
            {
                return RC.GetStr("RES_TOK_5998");
            }
        }
        
        public static string RES_TOK_5999
        {
            get
            {
                // RES_TOK_5999 is the last name here that begins with "RES_TOK_5". Everything
                // after it starts with "RES_TOK_6".
                return RC.GetStr("RES_TOK_5999");
            }
        }
        
        /// <summary>
        /// RES_TOK_6 follows RES_TOK_5999 because, at the first digit, '6' is greater than '5'. It
        /// is also a prefix of RES_TOK_60, RES_TOK_600 and RES_TOK_6000, so it comes before all
        /// three. That is how a one-digit name ends up in a block made almost entirely of
        /// four-digit ones.
        /// </summary>
        public static string RES_TOK_6
        {
            get
            {
                // "RES_TOK_6" differs from "RES_TOK_60" and "RES_TOK_600" only in length, so this
                // literal must be exactly this short form; adding a digit would request a
                // neighbouring key.
                return RC.GetStr("RES_TOK_6");
            }
        }
        
        /// <summary>
        /// RES_TOK_60 is the second step of the prefix chain 6, 60, 600, 6000. Each name there
        /// extends the one before it by a '0' and so sorts right after it.
        /// </summary>
        public static string RES_TOK_60
        {
            get
            {
                return RC.GetStr("RES_TOK_60");
            }
        }
        
        /// <summary>
        /// RES_TOK_600 comes before RES_TOK_6000 for the same prefix reason, and after RES_TOK_60
        /// because it extends that name.
        /// </summary>
        public static string RES_TOK_600
        {
            get
            {
                return RC.GetStr("RES_TOK_600");
            }
        }
        
        /// <summary>
        /// RES_TOK_6000 begins the plain four-digit run from 6000 to 6009. Within that run, names
        /// of equal length sort in numeric order, since every digit position is compared in turn.
        /// </summary>
        public static string RES_TOK_6000
        {
            get
            {
                return RC.GetStr("RES_TOK_6000");
            }
        }
        
        public static string RES_TOK_6001
        {
            get
            {
                return RC.GetStr("RES_TOK_6001");
            }
        }
        
        public static string RES_TOK_6002
        {
            get
            {
                return RC.GetStr("RES_TOK_6002");
            }
        }
        
        /// <summary>
        /// Like the others, this getter returns the result directly; any check for an empty or
        /// absent value is left to RC.GetStr or to the caller.
        /// </summary>
        public static string RES_TOK_6003
        {
            get
            {
                return RC.GetStr("RES_TOK_6003");
            }
        }
        
        public static string RES_TOK_6005
        {
            get
            {
                return RC.GetStr("RES_TOK_6005");
            }
        }
        
        public static string RES_TOK_6006
        {
            get
            {
                return RC.GetStr("RES_TOK_6006");
            }
        }
        
        public static string RES_TOK_6007
        {
            get
            {
                return RC.GetStr("RES_TOK_6007");
            }
        }
        
        public static string RES_TOK_6008
        {
            get
            {
                return RC.GetStr("RES_TOK_6008");
            }
        }
        
        public static string RES_TOK_6009
        {
            get
            {
                return RC.GetStr("RES_TOK_6009");
            }
        }
        
        /// <summary>
        /// RES_TOK_601 follows RES_TOK_6009. The names first differ at the third digit, where '1'
        /// is greater than '0'. Being a prefix of "6010", it also precedes RES_TOK_6010.
        /// </summary>
        public static string RES_TOK_601
        {
            get
            {
                // The key here has three digits, not four. Matching it to the property name rather
                // than to its position in the list keeps this accessor tied to the right entry.
                return RC.GetStr("RES_TOK_601");
            }
        }
        
        public static string RES_TOK_6010
        {
            get
            {
                return RC.GetStr("RES_TOK_6010");
            }
        }
        
        public static string RES_TOK_6011
        {
            get
            {
                return RC.GetStr("RES_TOK_6011");
            }
        }
        
        public static string RES_TOK_6012
        {
            get
            {
                return RC.GetStr("RES_TOK_6012");
            }
        }
        
        public static string RES_TOK_6013
        {
            get
            {
                return RC.GetStr("RES_TOK_6013");
            }
        }
        
        public static string RES_TOK_6014
        {
            get
            {
                return RC.GetStr("RES_TOK_6014");
            }
        }
        
        public static string RES_TOK_6015
        {
            get
            {
                return RC.GetStr("RES_TOK_6015");
            }
        }
        
        public static string RES_TOK_6016
        {
            get
            {
                return RC.GetStr("RES_TOK_6016");
            }
        }
        
        public static string RES_TOK_6017
        {
            get
            {
                return RC.GetStr("RES_TOK_6017");
            }
        }
        
        public static string RES_TOK_6018
        {
            get
            {
                return RC.GetStr("RES_TOK_6018");
            }
        }
        
        public static string RES_TOK_6019
        {
            get
            {
                return RC.GetStr("RES_TOK_6019");
            }
        }
        
        /// <summary>
        /// RES_TOK_602 is placed after RES_TOK_6019 and before RES_TOK_6020, by the same
        /// third-digit comparison and prefix rule as RES_TOK_601.
        /// </summary>
        public static string RES_TOK_602
        {
            get
            {
                return RC.GetStr("RES_TOK_602");
            }
        }
        
        public static string RES_TOK_6020
        {
            get
            {
                return RC.GetStr("RES_TOK_6020");
            }
        }
        
        public static string RES_TOK_6021
        {
            get
            {
                return RC.GetStr("RES_TOK_6021");
            }
        }
        
        public static string RES_TOK_6022
        {
            get
            {
                return RC.GetStr("RES_TOK_6022");
            }
        }
        
        public static string RES_TOK_6023
        {
            get
            {
                return RC.GetStr("RES_TOK_6023");
            }
        }
        
        public static string RES_TOK_6024
        {
            get
            {
                return RC.GetStr("RES_TOK_6024");
            }
        }
        
        public static string RES_TOK_6025
        {
            get
            {
                return RC.GetStr("RES_TOK_6025");
            }
        }
        
        public static string RES_TOK_6026
        {
            get
            {
                return RC.GetStr("RES_TOK_6026");
            }
        }
        
        public static string RES_TOK_6027
        {
            get
            {
                return RC.GetStr("RES_TOK_6027");
            }
        }
        
        public static string RES_TOK_6028
        {
            get
            {
                return RC.GetStr("RES_TOK_6028");
            }
        }
        
        public static string RES_TOK_6029
        {
            get
            {
                return RC.GetStr("RES_TOK_6029");
            }
        }
        
        /// <summary>
        /// RES_TOK_603 follows RES_TOK_6029: after "60", '3' is greater than '2'. It precedes
        /// RES_TOK_6030 as that name's prefix.
        /// </summary>
        public static string RES_TOK_603
        {
            get
            {
                return RC.GetStr("RES_TOK_603");
            }
        }
        
        public static string RES_TOK_6030
        {
            get
            {
                return RC.GetStr("RES_TOK_6030");
            }
        }
        
        public static string RES_TOK_6031
        {
            get
            {
                return RC.GetStr("RES_TOK_6031");
            }
        }
        
        public static string RES_TOK_6032
        {
            get
            {
                return RC.GetStr("RES_TOK_6032");
            }
        }
        
        public static string RES_TOK_6033
        {
            get
            {
                return RC.GetStr("RES_TOK_6033");
            }
        }
        
        public static string RES_TOK_6034
        {
            get
            {
                return RC.GetStr("RES_TOK_6034");
            }
        }
        
        public static string RES_TOK_6035
        {
            get
            {
                return RC.GetStr("RES_TOK_6035");
            }
        }
        
        public static string RES_TOK_6036
        {
            get
            {
                return RC.GetStr("RES_TOK_6036");
            }
        }
        
        public static string RES_TOK_6037
        {
            get
            {
                return RC.GetStr("RES_TOK_6037");
            }
        }
        
        public static string RES_TOK_6038
        {
            get
            {
                return RC.GetStr("RES_TOK_6038");
            }
        }
        
        public static string RES_TOK_6039
        {
            get
            {
                return RC.GetStr("RES_TOK_6039");
            }
        }
        
        /// <summary>
        /// The same pattern repeats for each three-digit name from 604 to 609. Each sits just after
        /// the four-digit name ending in 9 of the previous decade and just before the matching name
        /// ending in 0.
        /// </summary>
        public static string RES_TOK_604
        {
            get
            {
                return RC.GetStr("RES_TOK_604");
            }
        }
        
        public static string RES_TOK_6040
        {
            get
            {
                return RC.GetStr("RES_TOK_6040");
            }
        }
        
        public static string RES_TOK_6041
        {
            get
            {
                return RC.GetStr("RES_TOK_6041");
            }
        }
        
        public static string RES_TOK_6042
        {
            get
            {
                return RC.GetStr("RES_TOK_6042");
            }
        }
        
        public static string RES_TOK_6043
        {
            get
            {
                return RC.GetStr("RES_TOK_6043");
            }
        }
        
        public static string RES_TOK_6044
        {
            get
            {
                // Every property in the class is independent, so reading this one neither requires
                // nor triggers a read of any other.
                return RC.GetStr("RES_TOK_6044");
            }
        }
        
        public static string RES_TOK_6045
        {
            get
            {
                return RC.GetStr("RES_TOK_6045");
            }
        }
        
        public static string RES_TOK_6046
        {
            get
            {
                return RC.GetStr("RES_TOK_6046");
            }
        }
        
        public static string RES_TOK_6047
        {
            get
            {
                return RC.GetStr("RES_TOK_6047");
            }
        }
        
        public static string RES_TOK_6048
        {
            get
            {
                return RC.GetStr("RES_TOK_6048");
            }
        }
        
        public static string RES_TOK_6049
        {
            get
            {
                return RC.GetStr("RES_TOK_6049");
            }
        }
        
        /// <summary>
        /// RES_TOK_605 sorts after RES_TOK_6049 and before RES_TOK_6050.
        /// </summary>
        public static string RES_TOK_605
        {
            get
            {
                return RC.GetStr("RES_TOK_605");
            }
        }
        
        public static string RES_TOK_6050
        {
            get
            {
                return RC.GetStr("RES_TOK_6050");
            }
        }
        
        public static string RES_TOK_6051
        {
            get
            {
                return RC.GetStr("RES_TOK_6051");
            }
        }
        
        public static string RES_TOK_6052
        {
            get
            {
                return RC.GetStr("RES_TOK_6052");
            }
        }
        
        public static string RES_TOK_6053
        {
            get
            {
                return RC.GetStr("RES_TOK_6053");
            }
        }
        
        public static string RES_TOK_6054
        {
            get
            {
                return RC.GetStr("RES_TOK_6054");
            }
        }
        
        public static string RES_TOK_6055
        {
            get
            {
                return RC.GetStr("RES_TOK_6055");
            }
        }
        
        public static string RES_TOK_6056
        {
            get
            {
                return RC.GetStr("RES_TOK_6056");
            }
        }
        
        public static string RES_TOK_6057
        {
            get
            {
                return RC.GetStr("RES_TOK_6057");
            }
        }
        
        public static string RES_TOK_6058
        {
            get
            {
                return RC.GetStr("RES_TOK_6058");
            }
        }
        
        public static string RES_TOK_6059
        {
            get
            {
                return RC.GetStr("RES_TOK_6059");
            }
        }
        
        /// <summary>
        /// RES_TOK_606 sorts after RES_TOK_6059 and before RES_TOK_6060.
        /// </summary>
        public static string RES_TOK_606
        {
            get
            {
                return RC.GetStr("RES_TOK_606");
            }
        }
        
        public static string RES_TOK_6060
        {
            get
            {
                return RC.GetStr("RES_TOK_6060");
            }
        }
        
        public static string RES_TOK_6061
        {
            get
            {
                return RC.GetStr("RES_TOK_6061");
            }
        }
        
        public static string RES_TOK_6062
        {
            get
            {
                return RC.GetStr("RES_TOK_6062");
            }
        }
        
        public static string RES_TOK_6063
        {
            get
            {
                return RC.GetStr("RES_TOK_6063");
            }
        }
        
        public static string RES_TOK_6064
        {
            get
            {
                return RC.GetStr("RES_TOK_6064");
            }
        }
        
        public static string RES_TOK_6065
        {
            get
            {
                return RC.GetStr("RES_TOK_6065");
            }
        }
        
        public static string RES_TOK_6066
        {
            get
            {
                return RC.GetStr("RES_TOK_6066");
            }
        }
        
        public static string RES_TOK_6067
        {
            get
            {
                return RC.GetStr("RES_TOK_6067");
            }
        }
        
        public static string RES_TOK_6068
        {
            get
            {
                return RC.GetStr("RES_TOK_6068");
            }
        }
        
        public static string RES_TOK_6069
        {
            get
            {
                return RC.GetStr("RES_TOK_6069");
            }
        }
        
        /// <summary>
        /// RES_TOK_607 sorts after RES_TOK_6069 and before RES_TOK_6070.
        /// </summary>
        public static string RES_TOK_607
        {
            get
            {
                return RC.GetStr("RES_TOK_607");
            }
        }
        
        public static string RES_TOK_6070
        {
            get
            {
                return RC.GetStr("RES_TOK_6070");
            }
        }
        
        public static string RES_TOK_6071
        {
            get
            {
                return RC.GetStr("RES_TOK_6071");
            }
        }
        
        public static string RES_TOK_6072
        {
            get
            {
                return RC.GetStr("RES_TOK_6072");
            }
        }
        
        public static string RES_TOK_6073
        {
            get
            {
                return RC.GetStr("RES_TOK_6073");
            }
        }
        
        public static string RES_TOK_6074
        {
            get
            {
                return RC.GetStr("RES_TOK_6074");
            }
        }
        
        public static string RES_TOK_6075
        {
            get
            {
                return RC.GetStr("RES_TOK_6075");
            }
        }
        
        public static string RES_TOK_6076
        {
            get
            {
                return RC.GetStr("RES_TOK_6076");
            }
        }
        
        public static string RES_TOK_6077
        {
            get
            {
                return RC.GetStr("RES_TOK_6077");
            }
        }
        
        public static string RES_TOK_6078
        {
            get
            {
                return RC.GetStr("RES_TOK_6078");
            }
        }
        
        public static string RES_TOK_6079
        {
            get
            {
                return RC.GetStr("RES_TOK_6079");
            }
        }
        
        /// <summary>
        /// RES_TOK_608 sorts after RES_TOK_6079 and before RES_TOK_6080.
        /// </summary>
        public static string RES_TOK_608
        {
            get
            {
                return RC.GetStr("RES_TOK_608");
            }
        }
        
        public static string RES_TOK_6080
        {
            get
            {
                return RC.GetStr("RES_TOK_6080");
            }
        }
        
        public static string RES_TOK_6081
        {
            get
            {
                return RC.GetStr("RES_TOK_6081");
            }
        }
        
        public static string RES_TOK_6082
        {
            get
            {
                return RC.GetStr("RES_TOK_6082");
            }
        }
        
        public static string RES_TOK_6083
        {
            get
            {
                return RC.GetStr("RES_TOK_6083");
            }
        }
        
        public static string RES_TOK_6084
        {
            get
            {
                return RC.GetStr("RES_TOK_6084");
            }
        }
        
        public static string RES_TOK_6085
        {
            get
            {
                return RC.GetStr("RES_TOK_6085");
            }
        }
        
        public static string RES_TOK_6086
        {
            get
            {
                return RC.GetStr("RES_TOK_6086");
            }
        }
        
        public static string RES_TOK_6087
        {
            get
            {
                return RC.GetStr("RES_TOK_6087");
            }
        }
        
        public static string RES_TOK_6088
        {
            get
            {
                return RC.GetStr("RES_TOK_6088");
            }
        }
        
        public static string RES_TOK_6089
        {
            get
            {
                return RC.GetStr("RES_TOK_6089");
            }
        }
        
        /// <summary>
        /// RES_TOK_609 is the last three-digit name beginning "60". It sorts after RES_TOK_6089 and
        /// before RES_TOK_6090.
        /// </summary>
        public static string RES_TOK_609
        {
            get
            {
                return RC.GetStr("RES_TOK_609");
            }
        }
        
        public static string RES_TOK_6090
        {
            get
            {
                return RC.GetStr("RES_TOK_6090");
            }
        }
        
        public static string RES_TOK_6091
        {
            get
            {
                return RC.GetStr("RES_TOK_6091");
            }
        }
        
        public static string RES_TOK_6092
        {
            get
            {
                return RC.GetStr("RES_TOK_6092");
            }
        }
        
        public static string RES_TOK_6093
        {
            get
            {
                return RC.GetStr("RES_TOK_6093");
            }
        }
        
        public static string RES_TOK_6094
        {
            get
            {
                return RC.GetStr("RES_TOK_6094");
            }
        }
        
        public static string RES_TOK_6095
        {
            get
            {
                return RC.GetStr("RES_TOK_6095");
            }
        }
        
        public static string RES_TOK_6096
        {
            get
            {
                return RC.GetStr("RES_TOK_6096");
            }
        }
        
        public static string RES_TOK_6097
        {
            get
            {
                return RC.GetStr("RES_TOK_6097");
            }
        }
        
        public static string RES_TOK_6098
        {
            get
            {
                return RC.GetStr("RES_TOK_6098");
            }
        }
        
        public static string RES_TOK_6099
        {
            get
            {
                // RES_TOK_6099 closes everything that starts with "RES_TOK_60". The next name
                // differs at the second digit.
                return RC.GetStr("RES_TOK_6099");
            }
        }
        
        /// <summary>
        /// RES_TOK_61 follows RES_TOK_6099 because the second digit, '1', is greater than '0'. It
        /// is a prefix of RES_TOK_610 and RES_TOK_6100, so it comes before both, and a two-digit
        /// key appears here for that reason.
        /// </summary>
        public static string RES_TOK_61
        {
            get
            {
                // "RES_TOK_61" is one of the shortest keys in this class, and it differs from
                // "RES_TOK_610" only by a trailing digit. The literal has to keep exactly two
                // digits.
                return RC.GetStr("RES_TOK_61");
            }
        }
        
        /// <summary>
        /// RES_TOK_610 sits between RES_TOK_61 and RES_TOK_6100. It extends the first and is a
        /// prefix of the second, repeating the 6, 60, 600, 6000 chain one decade up.
        /// </summary>
        public static string RES_TOK_610
        {
            get
            {
                return RC.GetStr("RES_TOK_610");
            }
        }
        
        /// <summary>
        /// RES_TOK_6100 starts the four-digit run from 6100 to 6109, which follows numeric order
        /// because all its names have the same length.
        /// </summary>
        public static string RES_TOK_6100
        {
            get
            {
                return RC.GetStr("RES_TOK_6100");
            }
        }
        
        public static string RES_TOK_6101
        {
            get
            {
                return RC.GetStr("RES_TOK_6101");
            }
        }
        
        public static string RES_TOK_6102
        {
            get
            {
                return RC.GetStr("RES_TOK_6102");
            }
        }
        
        public static string RES_TOK_6103
        {
            get
            {
                return RC.GetStr("RES_TOK_6103");
            }
        }
        
        public static string RES_TOK_6104
        {
            get
            {
                return RC.GetStr("RES_TOK_6104");
            }
        }
        
        public static string RES_TOK_6105
        {
            get
            {
                return RC.GetStr("RES_TOK_6105");
            }
        }
        
        public static string RES_TOK_6106
        {
            get
            {
                return RC.GetStr("RES_TOK_6106");
            }
        }
        
        public static string RES_TOK_6107
        {
            get
            {
                return RC.GetStr("RES_TOK_6107");
            }
        }
        
        public static string RES_TOK_6108
        {
            get
            {
                return RC.GetStr("RES_TOK_6108");
            }
        }
        
        public static string RES_TOK_6109
        {
            get
            {
                return RC.GetStr("RES_TOK_6109");
            }
        }
        
        /// <summary>
        /// RES_TOK_611 follows RES_TOK_6109 and precedes RES_TOK_6110. The names first differ at
        /// the third digit, and then the prefix rule applies.
        /// </summary>
        public static string RES_TOK_611
        {
            get
            {
                return RC.GetStr("RES_TOK_611");
            }
        }
        
        public static string RES_TOK_6110
        {
            get
            {
                return RC.GetStr("RES_TOK_6110");
            }
        }
        
        public static string RES_TOK_6111
        {
            get
            {
                return RC.GetStr("RES_TOK_6111");
            }
        }
        
        public static string RES_TOK_6112
        {
            get
            {
                return RC.GetStr("RES_TOK_6112");
            }
        }
        
        public static string RES_TOK_6113
        {
            get
            {
                return RC.GetStr("RES_TOK_6113");
            }
        }
        
        public static string RES_TOK_6114
        {
            get
            {
                return RC.GetStr("RES_TOK_6114");
            }
        }
        
        public static string RES_TOK_6115
        {
            get
            {
                return RC.GetStr("RES_TOK_6115");
            }
        }
        
        public static string RES_TOK_6116
        {
            get
            {
                return RC.GetStr("RES_TOK_6116");
            }
        }
        
        public static string RES_TOK_6117
        {
            get
            {
                return RC.GetStr("RES_TOK_6117");
            }
        }
        
        public static string RES_TOK_6118
        {
            get
            {
                return RC.GetStr("RES_TOK_6118");
            }
        }
        
        public static string RES_TOK_6119
        {
            get
            {
                return RC.GetStr("RES_TOK_6119");
            }
        }
        
        /// <summary>
        /// RES_TOK_612 sorts after RES_TOK_6119 and before RES_TOK_6120.
        /// </summary>
        public static string RES_TOK_612
        {
            get
            {
                return RC.GetStr("RES_TOK_612");
            }
        }
        
        public static string RES_TOK_6120
        {
            get
            {
                return RC.GetStr("RES_TOK_6120");
            }
        }
        
        public static string RES_TOK_6121
        {
            get
            {
                return RC.GetStr("RES_TOK_6121");
            }
        }
        
        public static string RES_TOK_6122
        {
            get
            {
                return RC.GetStr("RES_TOK_6122");
            }
        }
        
        public static string RES_TOK_6123
        {
            get
            {
                return RC.GetStr("RES_TOK_6123");
            }
        }
        
        public static string RES_TOK_6124
        {
            get
            {
                return RC.GetStr("RES_TOK_6124");
            }
        }
        
        public static string RES_TOK_6125
        {
            get
            {
                return RC.GetStr("RES_TOK_6125");
            }
        }
        
        public static string RES_TOK_6126
        {
            get
            {
                return RC.GetStr("RES_TOK_6126");
            }
        }
        
        public static string RES_TOK_6127
        {
            get
            {
                return RC.GetStr("RES_TOK_6127");
            }
        }
        
        public static string RES_TOK_6128
        {
            get
            {
                return RC.GetStr("RES_TOK_6128");
            }
        }
        
        public static string RES_TOK_6129
        {
            get
            {
                return RC.GetStr("RES_TOK_6129");
            }
        }
        
        /// <summary>
        /// RES_TOK_613 sorts after RES_TOK_6129 and before RES_TOK_6130.
        /// </summary>
        public static string RES_TOK_613
        {
            get
            {
                return RC.GetStr("RES_TOK_613");
            }
        }
        
        public static string RES_TOK_6130
        {
            get
            {
                return RC.GetStr("RES_TOK_6130");
            }
        }
        
        public static string RES_TOK_6131
        {
            get
            {
                return RC.GetStr("RES_TOK_6131");
            }
        }
        
        public static string RES_TOK_6132
        {
            get
            {
                return RC.GetStr("RES_TOK_6132");
            }
        }
        
        public static string RES_TOK_6133
        {
            get
            {
                return RC.GetStr("RES_TOK_6133");
            }
        }
        
        public static string RES_TOK_6134
        {
            get
            {
                return RC.GetStr("RES_TOK_6134");
            }
        }
        
        public static string RES_TOK_6135
        {
            get
            {
                return RC.GetStr("RES_TOK_6135");
            }
        }
        
        public static string RES_TOK_6136
        {
            get
            {
                return RC.GetStr("RES_TOK_6136");
            }
        }
        
        public static string RES_TOK_6137
        {
            get
            {
                return RC.GetStr("RES_TOK_6137");
            }
        }
        
        public static string RES_TOK_6138
        {
            get
            {
                return RC.GetStr("RES_TOK_6138");
            }
        }
        
        public static string RES_TOK_6139
        {
            get
            {
                return RC.GetStr("RES_TOK_6139");
            }
        }
        
        /// <summary>
        /// RES_TOK_614 sorts after RES_TOK_6139 and before RES_TOK_6140.
        /// </summary>
        public static string RES_TOK_614
        {
            get
            {
                return RC.GetStr("RES_TOK_614");
            }
        }
        
        public static string RES_TOK_6140
        {
            get
            {
                return RC.GetStr("RES_TOK_6140");
            }
        }
        
        public static string RES_TOK_6141
        {
            get
            {
                return RC.GetStr("RES_TOK_6141");
            }
        }
        
        public static string RES_TOK_6142
        {
            get
            {
                return RC.GetStr("RES_TOK_6142");
            }
        }
        
        public static string RES_TOK_6143
        {
            get
            {
                return RC.GetStr("RES_TOK_6143");
            }
        }
        
        public static string RES_TOK_6144
        {
            get
            {
                return RC.GetStr("RES_TOK_6144");
            }
        }
        
        public static string RES_TOK_6145
        {
            get
            {
                return RC.GetStr("RES_TOK_6145");
            }
        }
        
        public static string RES_TOK_6146
        {
            get
            {
                return RC.GetStr("RES_TOK_6146");
            }
        }
        
        public static string RES_TOK_6147
        {
            get
            {
                return RC.GetStr("RES_TOK_6147");
            }
        }
        
        public static string RES_TOK_6148
        {
            get
            {
                return RC.GetStr("RES_TOK_6148");
            }
        }
        
        public static string RES_TOK_6149
        {
            get
            {
                return RC.GetStr("RES_TOK_6149");
            }
        }
        
        /// <summary>
        /// RES_TOK_615 sorts after RES_TOK_6149 and before RES_TOK_6150.
        /// </summary>
        public static string RES_TOK_615
        {
            get
            {
                return RC.GetStr("RES_TOK_615");
            }
        }
        
        public static string RES_TOK_6150
        {
            get
            {
                return RC.GetStr("RES_TOK_6150");
            }
        }
        
        public static string RES_TOK_6151
        {
            get
            {
                return RC.GetStr("RES_TOK_6151");
            }
        }
        
        public static string RES_TOK_6152
        {
            get
            {
                return RC.GetStr("RES_TOK_6152");
            }
        }
        
        public static string RES_TOK_6153
        {
            get
            {
                return RC.GetStr("RES_TOK_6153");
            }
        }
        
        public static string RES_TOK_6154
        {
            get
            {
                return RC.GetStr("RES_TOK_6154");
            }
        }
        
        public static string RES_TOK_6155
        {
            get
            {
                return RC.GetStr("RES_TOK_6155");
            }
        }
        
        public static string RES_TOK_6156
        {
            get
            {
                return RC.GetStr("RES_TOK_6156");
            }
        }
        
        public static string RES_TOK_6157
        {
            get
            {
                return RC.GetStr("RES_TOK_6157");
            }
        }
        
        public static string RES_TOK_6158
        {
            get
            {
                return RC.GetStr("RES_TOK_6158");
            }
        }
        
        public static string RES_TOK_6159
        {
            get
            {
                return RC.GetStr("RES_TOK_6159");
            }
        }
        
        /// <summary>
        /// RES_TOK_616 sorts after RES_TOK_6159 and before RES_TOK_6160.
        /// </summary>
        public static string RES_TOK_616
        {
            get
            {
                return RC.GetStr("RES_TOK_616");
            }
        }
        
        public static string RES_TOK_6160
        {
            get
            {
                return RC.GetStr("RES_TOK_6160");
            }
        }
        
        public static string RES_TOK_6161
        {
            get
            {
                return RC.GetStr("RES_TOK_6161");
            }
        }
        
        public static string RES_TOK_6162
        {
            get
            {
                return RC.GetStr("RES_TOK_6162");
            }
        }
        
        public static string RES_TOK_6163
        {
            get
            {
                return RC.GetStr("RES_TOK_6163");
            }
        }
        
        public static string RES_TOK_6164
        {
            get
            {
                return RC.GetStr("RES_TOK_6164");
            }
        }
        
        public static string RES_TOK_6165
        {
            get
            {
                return RC.GetStr("RES_TOK_6165");
            }
        }
        
        public static string RES_TOK_6166
        {
            get
            {
                return RC.GetStr("RES_TOK_6166");
            }
        }
        
        public static string RES_TOK_6167
        {
            get
            {
                return RC.GetStr("RES_TOK_6167");
            }
        }
        
        public static string RES_TOK_6168
        {
            get
            {
                return RC.GetStr("RES_TOK_6168");
            }
        }
        
        public static string RES_TOK_6169
        {
            get
            {
                return RC.GetStr("RES_TOK_6169");
            }
        }
        
        /// <summary>
        /// RES_TOK_617 sorts after RES_TOK_6169 and before RES_TOK_6170.
        /// </summary>
        public static string RES_TOK_617
        {
            get
            {
                return RC.GetStr("RES_TOK_617");
            }
        }
        
        public static string RES_TOK_6170
        {
            get
            {
                return RC.GetStr("RES_TOK_6170");
            }
        }
        
        public static string RES_TOK_6171
        {
            get
            {
                return RC.GetStr("RES_TOK_6171");
            }
        }
        
        public static string RES_TOK_6172
        {
            get
            {
                return RC.GetStr("RES_TOK_6172");
            }
        }
        
        public static string RES_TOK_6173
        {
            get
            {
                return RC.GetStr("RES_TOK_6173");
            }
        }
        
        public static string RES_TOK_6174
        {
            get
            {
                return RC.GetStr("RES_TOK_6174");
            }
        }
        
        public static string RES_TOK_6175
        {
            get
            {
                return RC.GetStr("RES_TOK_6175");
            }
        }
        
        public static string RES_TOK_6176
        {
            get
            {
                return RC.GetStr("RES_TOK_6176");
            }
        }
        
        public static string RES_TOK_6177
        {
            get
            {
                return RC.GetStr("RES_TOK_6177");
            }
        }
        
        public static string RES_TOK_6178
        {
            get
            {
                return RC.GetStr("RES_TOK_6178");
            }
        }
        
        public static string RES_TOK_6179
        {
            get
            {
                return RC.GetStr("RES_TOK_6179");
            }
        }
        
        /// <summary>
        /// RES_TOK_618 sorts after RES_TOK_6179 and before RES_TOK_6180.
        /// </summary>
        public static string RES_TOK_618
        {
            get
            {
                return RC.GetStr("RES_TOK_618");
            }
        }
        
        public static string RES_TOK_6180
        {
            get
            {
                return RC.GetStr("RES_TOK_6180");
            }
        }
        
        public static string RES_TOK_6181
        {
            get
            {
                return RC.GetStr("RES_TOK_6181");
            }
        }
        
        public static string RES_TOK_6182
        {
            get
            {
                return RC.GetStr("RES_TOK_6182");
            }
        }
        
        public static string RES_TOK_6183
        {
            get
            {
                return RC.GetStr("RES_TOK_6183");
            }
        }
        
        public static string RES_TOK_6184
        {
            get
            {
                return RC.GetStr("RES_TOK_6184");
            }
        }
        
        public static string RES_TOK_6185
        {
            get
            {
                return RC.GetStr("RES_TOK_6185");
            }
        }
        
        public static string RES_TOK_6186
        {
            get
            {
                return RC.GetStr("RES_TOK_6186");
            }
        }
        
        public static string RES_TOK_6187
        {
            get
            {
                return RC.GetStr("RES_TOK_6187");
            }
        }
        
        public static string RES_TOK_6188
        {
            get
            {
                return RC.GetStr("RES_TOK_6188");
            }
        }
        
        public static string RES_TOK_6189
        {
            get
            {
                return RC.GetStr("RES_TOK_6189");
            }
        }
        
        /// <summary>
        /// RES_TOK_619 is the last three-digit name beginning "61". It sorts after RES_TOK_6189 and
        /// before RES_TOK_6190.
        /// </summary>
        public static string RES_TOK_619
        {
            get
            {
                return RC.GetStr("RES_TOK_619");
            }
        }
        
        public static string RES_TOK_6190
        {
            get
            {
                return RC.GetStr("RES_TOK_6190");
            }
        }
        
        public static string RES_TOK_6191
        {
            get
            {
                return RC.GetStr("RES_TOK_6191");
            }
        }
        
        public static string RES_TOK_6192
        {
            get
            {
                return RC.GetStr("RES_TOK_6192");
            }
        }
        
        public static string RES_TOK_6193
        {
            get
            {
                return RC.GetStr("RES_TOK_6193");
            }
        }
        
        public static string RES_TOK_6194
        {
            get
            {
                return RC.GetStr("RES_TOK_6194");
            }
        }
        
        public static string RES_TOK_6195
        {
            get
            {
                return RC.GetStr("RES_TOK_6195");
            }
        }
        
        public static string RES_TOK_6196
        {
            get
            {
                return RC.GetStr("RES_TOK_6196");
            }
        }
        
        public static string RES_TOK_6197
        {
            get
            {
                return RC.GetStr("RES_TOK_6197");
            }
        }
        
        public static string RES_TOK_6198
        {
            get
            {
                return RC.GetStr("RES_TOK_6198");
            }
        }
        
        public static string RES_TOK_6199
        {
            get
            {
                // RES_TOK_6199 ends the names starting with "RES_TOK_61". The next one switches to
                // "RES_TOK_62".
                return RC.GetStr("RES_TOK_6199");
            }
        }
        
        /// <summary>
        /// RES_TOK_62 follows RES_TOK_6199 because, at the second digit, '2' is greater than '1'.
        /// It is a prefix of RES_TOK_620 and RES_TOK_6200, so it precedes both.
        /// </summary>
        public static string RES_TOK_62
        {
            get
            {
                // This two-digit key is separate from "RES_TOK_620" and "RES_TOK_6200". Only the
                // exact literal keeps this accessor on its own entry.
                return RC.GetStr("RES_TOK_62");
            }
        }
        
        /// <summary>
        /// RES_TOK_620 sits between RES_TOK_62 and RES_TOK_6200, by the same prefix chain as
        /// RES_TOK_61, RES_TOK_610 and RES_TOK_6100.
        /// </summary>
        public static string RES_TOK_620
        {
            get
            {
                return RC.GetStr("RES_TOK_620");
            }
        }
        
        /// <summary>
        /// RES_TOK_6200 opens the four-digit run from 6200 to 6209, in numeric order because the
        /// names are all the same length.
        /// </summary>
        public static string RES_TOK_6200
        {
            get
            {
                return RC.GetStr("RES_TOK_6200");
            }
        }
        
        public static string RES_TOK_6201
        {
            get
            {
                return RC.GetStr("RES_TOK_6201");
            }
        }
        
        public static string RES_TOK_6202
        {
            get
            {
                return RC.GetStr("RES_TOK_6202");
            }
        }
        
        public static string RES_TOK_6203
        {
            get
            {
                return RC.GetStr("RES_TOK_6203");
            }
        }
        
        public static string RES_TOK_6204
        {
            get
            {
                return RC.GetStr("RES_TOK_6204");
            }
        }
        
        public static string RES_TOK_6205
        {
            get
            {
                return RC.GetStr("RES_TOK_6205");
            }
        }
        
        public static string RES_TOK_6206
        {
            get
            {
                return RC.GetStr("RES_TOK_6206");
            }
        }
        
        public static string RES_TOK_6207
        {
            get
            {
                return RC.GetStr("RES_TOK_6207");
            }
        }
        
        public static string RES_TOK_6208
        {
            get
            {
                return RC.GetStr("RES_TOK_6208");
            }
        }
        
        public static string RES_TOK_6209
        {
            get
            {
                return RC.GetStr("RES_TOK_6209");
            }
        }
        
        /// <summary>
        /// RES_TOK_621 comes after RES_TOK_6209, since the third digit '1' is greater than '0'. It
        /// precedes RES_TOK_6210, which it is a prefix of.
        /// </summary>
        public static string RES_TOK_621
        {
            get
            {
                // Each call passes this short key to RC.GetStr and hands the result straight back,
                // with nothing stored in between.
                return RC.GetStr("RES_TOK_621");
            }
        }
        
        public static string RES_TOK_6210
        {
            get
            {
                return RC.GetStr("RES_TOK_6210");
            }
        }
        
        public static string RES_TOK_6211
        {
            get
            {
                return RC.GetStr("RES_TOK_6211");
            }
        }
        
        public static string RES_TOK_6212
        {
            get
            {
                return RC.GetStr("RES_TOK_6212");
            }
        }
        
        public static string RES_TOK_6213
        {
            get
            {
                return RC.GetStr("RES_TOK_6213");
            }
        }
        
        public static string RES_TOK_6214
        {
            get
            {
                return RC.GetStr("RES_TOK_6214");
            }
        }
        
        public static string RES_TOK_6215
        {
            get
            {
                return RC.GetStr("RES_TOK_6215");
            }
        }
        
        public static string RES_TOK_6216
        {
            get
            {
                return RC.GetStr("RES_TOK_6216");
            }
        }
        
        public static string RES_TOK_6217
        {
            get
            {
                return RC.GetStr("RES_TOK_6217");
            }
        }
        
        public static string RES_TOK_6218
        {
            get
            {
                return RC.GetStr("RES_TOK_6218");
            }
        }
        
        public static string RES_TOK_6219
        {
            get
            {
                return RC.GetStr("RES_TOK_6219");
            }
        }
        
        /// <summary>
        /// RES_TOK_622 follows RES_TOK_6219 and precedes RES_TOK_6220, the only name after it in
        /// this class body.
        /// </summary>
        public static string RES_TOK_622
        {
            get
            {
                return RC.GetStr("RES_TOK_622");
            }
        }
        
        /// <summary>
        /// RES_TOK_6220 is the last member of this partial declaration of RS. Since names are
        /// ordered as strings, a name that compares greater, for example "RES_TOK_623" or
        /// "RES_TOK_63", would go after this property, not before it.
        /// </summary>
        public static string RES_TOK_6220
        {
            get
            {
                // Like every getter above it, this returns whatever RC.GetStr gives for its key.
                // The accessors hold no shared state between them, so adding, removing or
                // reordering them affects only which names callers can use.
                return RC.GetStr("RES_TOK_6220");
            }
        }
    }
}
