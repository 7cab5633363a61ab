/*
 * Provides 201 read-only static string properties on the static class RS, each of which passes a
 * key string spelled exactly like its own name to RC.GetStr and returns that call's result.
 * Nothing is stored or cached here, so every read makes a fresh RC.GetStr call, and the properties
 * can be read in any order, including before or after one another. Every property carries the
 * Core.Sys.NotNull attribute. The members are arranged in ordinal string order of their names, not
 * numeric order, so short keys such as RES_TOK_49 and RES_TOK_5 sit among longer four-digit ones.
 */
namespace Core.Rpt.Res 
{
    
    public static partial class RS
	{
        /// <summary>
        /// Reading RES_TOK_485 passes the literal RES_TOK_485 to RC.GetStr. Every property in this
        /// class keeps its name and its key literal identical. If a property is renamed and its
        /// literal is left alone, it still fetches the old key. If the literal is edited, the
        /// property fetches a different entry under an unchanged name.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_485
        {
            // Only a getter is declared, so callers can read the string but cannot assign one
            // through RS.
            get
            {
				// The result is handed back exactly as RC.GetStr returns it, with no local
				// fallback, check or change. Whatever RC.GetStr does for a key it cannot find is
				// what every caller of this property sees.
				return RC.GetStr("RES_TOK_485");;
            }
        }
        /// <summary>
        /// RES_TOK_4850 follows RES_TOK_485 because the shorter name is a prefix of the longer one,
        /// and ordinal comparison puts a prefix first. The run then goes digit by digit from 4850
        /// to 4859 before the next three-digit key.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4850
        {
            get
            {
				return RC.GetStr("RES_TOK_4850");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4851
        {
            get
            {
				return RC.GetStr("RES_TOK_4851");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4852
        {
            get
            {
				return RC.GetStr("RES_TOK_4852");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4853
        {
            get
            {
				return RC.GetStr("RES_TOK_4853");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4854
        {
            get
            {
				return RC.GetStr("RES_TOK_4854");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4855
        {
            get
            {
				return RC.GetStr("RES_TOK_4855");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4856
        {
            get
            {
				return RC.GetStr("RES_TOK_4856");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4857
        {
            get
            {
				return RC.GetStr("RES_TOK_4857");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4858
        {
            get
            {
				return RC.GetStr("RES_TOK_4858");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4859
        {
            get
            {
				return RC.GetStr("RES_TOK_4859");;
            }
        }
        /// <summary>
        /// RES_TOK_486 comes after RES_TOK_4859 because the first differing character decides the
        /// order: at the ninth character, 6 is greater than 5. The numeric sizes 486 and 4859 play
        /// no part.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_486
        {
            get
            {
				return RC.GetStr("RES_TOK_486");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4860
        {
            get
            {
				return RC.GetStr("RES_TOK_4860");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4861
        {
            get
            {
				return RC.GetStr("RES_TOK_4861");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4862
        {
            get
            {
				return RC.GetStr("RES_TOK_4862");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4863
        {
            get
            {
				return RC.GetStr("RES_TOK_4863");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4864
        {
            get
            {
				return RC.GetStr("RES_TOK_4864");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4865
        {
            get
            {
				return RC.GetStr("RES_TOK_4865");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4866
        {
            get
            {
				return RC.GetStr("RES_TOK_4866");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4867
        {
            get
            {
				return RC.GetStr("RES_TOK_4867");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4868
        {
            get
            {
				return RC.GetStr("RES_TOK_4868");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4869
        {
            get
            {
				return RC.GetStr("RES_TOK_4869");;
            }
        }
        /// <summary>
        /// The same shape repeats for each three-digit key from 485 to 499: the key itself, then
        /// its ten four-digit extensions ending in 0 through 9. That makes eleven properties per
        /// group, here RES_TOK_487 followed by 4870 to 4879.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_487
        {
            get
            {
				return RC.GetStr("RES_TOK_487");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4870
        {
            get
            {
				return RC.GetStr("RES_TOK_4870");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4871
        {
            get
            {
				return RC.GetStr("RES_TOK_4871");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4872
        {
            get
            {
				return RC.GetStr("RES_TOK_4872");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4873
        {
            get
            {
				return RC.GetStr("RES_TOK_4873");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4874
        {
            get
            {
				return RC.GetStr("RES_TOK_4874");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4875
        {
            get
            {
				return RC.GetStr("RES_TOK_4875");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4876
        {
            get
            {
				return RC.GetStr("RES_TOK_4876");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4877
        {
            get
            {
				return RC.GetStr("RES_TOK_4877");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4878
        {
            get
            {
				return RC.GetStr("RES_TOK_4878");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4879
        {
            get
            {
				return RC.GetStr("RES_TOK_4879");;
            }
        }
        /// <summary>
        /// Member order has no effect on compiled C#, so the ordering only decides where a reader
        /// looks for a key. A new key such as RES_TOK_48800 would, by the same rule, go between
        /// RES_TOK_4880 and RES_TOK_4881.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_488
        {
            get
            {
				return RC.GetStr("RES_TOK_488");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4880
        {
            get
            {
				return RC.GetStr("RES_TOK_4880");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4881
        {
            get
            {
				return RC.GetStr("RES_TOK_4881");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4882
        {
            get
            {
				return RC.GetStr("RES_TOK_4882");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4883
        {
            get
            {
				return RC.GetStr("RES_TOK_4883");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4884
        {
            get
            {
				return RC.GetStr("RES_TOK_4884");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4885
        {
            get
            {
				return RC.GetStr("RES_TOK_4885");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4886
        {
            get
            {
				return RC.GetStr("RES_TOK_4886");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4887
        {
            get
            {
				return RC.GetStr("RES_TOK_4887");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4888
        {
            get
            {
				return RC.GetStr("RES_TOK_4888");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4889
        {
            get
            {
				return RC.GetStr("RES_TOK_4889");;
            }
        }
        /// <summary>
        /// RES_TOK_489 opens the last group whose keys begin with 48. The group runs through
        /// RES_TOK_4899 before the name RES_TOK_49 appears.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_489
        {
            get
            {
				return RC.GetStr("RES_TOK_489");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4890
        {
            get
            {
				return RC.GetStr("RES_TOK_4890");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4891
        {
            get
            {
				return RC.GetStr("RES_TOK_4891");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4892
        {
            get
            {
				return RC.GetStr("RES_TOK_4892");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4893
        {
            get
            {
				return RC.GetStr("RES_TOK_4893");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4894
        {
            get
            {
				return RC.GetStr("RES_TOK_4894");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4895
        {
            get
            {
				return RC.GetStr("RES_TOK_4895");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4896
        {
            get
            {
				return RC.GetStr("RES_TOK_4896");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4897
        {
            get
            {
				return RC.GetStr("RES_TOK_4897");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4898
        {
            get
            {
				return RC.GetStr("RES_TOK_4898");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4899
        {
            get
            {
				return RC.GetStr("RES_TOK_4899");;
            }
        }
        /// <summary>
        /// RES_TOK_49 sits between RES_TOK_4899 and RES_TOK_490. Comparing 4899 with 49, the first
        /// characters match and the second are 8 against 9, so 4899 comes first. Against 490, the
        /// name 49 is a prefix and sorts before it.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_49
        {
            get
            {
				// The two-digit key RES_TOK_49 gets no special handling. It is looked up exactly
				// like the four-digit keys around it, with its literal passed unchanged to
				// RC.GetStr.
				return RC.GetStr("RES_TOK_49");;
            }
        }
        /// <summary>
        /// RES_TOK_490 starts the eleven-member groups for keys beginning 49, which run from 490
        /// through 499 and their extensions.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_490
        {
            get
            {
				return RC.GetStr("RES_TOK_490");;
            }
        }
        /// <summary>
        /// RES_TOK_4900 to RES_TOK_4909 follow RES_TOK_490 under the prefix rule, just as
        /// RES_TOK_4850 followed RES_TOK_485.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_4900
        {
            get
            {
				return RC.GetStr("RES_TOK_4900");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4901
        {
            get
            {
				return RC.GetStr("RES_TOK_4901");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4902
        {
            get
            {
				return RC.GetStr("RES_TOK_4902");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4903
        {
            get
            {
				return RC.GetStr("RES_TOK_4903");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4904
        {
            get
            {
				return RC.GetStr("RES_TOK_4904");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4905
        {
            get
            {
				return RC.GetStr("RES_TOK_4905");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4906
        {
            get
            {
				return RC.GetStr("RES_TOK_4906");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4907
        {
            get
            {
				return RC.GetStr("RES_TOK_4907");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4908
        {
            get
            {
				return RC.GetStr("RES_TOK_4908");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4909
        {
            get
            {
				return RC.GetStr("RES_TOK_4909");;
            }
        }
        /// <summary>
        /// RES_TOK_491 comes after RES_TOK_4909 because at the ninth character 1 is greater than 0.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_491
        {
            get
            {
				return RC.GetStr("RES_TOK_491");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4910
        {
            get
            {
				return RC.GetStr("RES_TOK_4910");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4911
        {
            get
            {
				return RC.GetStr("RES_TOK_4911");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4912
        {
            get
            {
				return RC.GetStr("RES_TOK_4912");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4913
        {
            get
            {
				return RC.GetStr("RES_TOK_4913");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4914
        {
            get
            {
				return RC.GetStr("RES_TOK_4914");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4915
        {
            get
            {
				return RC.GetStr("RES_TOK_4915");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4916
        {
            get
            {
				return RC.GetStr("RES_TOK_4916");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4917
        {
            get
            {
				return RC.GetStr("RES_TOK_4917");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4918
        {
            get
            {
				return RC.GetStr("RES_TOK_4918");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4919
        {
            get
            {
				return RC.GetStr("RES_TOK_4919");;
            }
        }
        /// <summary>
        /// RES_TOK_492 and its extensions 4920 to 4929 keep the same eleven-member layout.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_492
        {
            get
            {
				return RC.GetStr("RES_TOK_492");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4920
        {
            get
            {
				return RC.GetStr("RES_TOK_4920");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4921
        {
            get
            {
				return RC.GetStr("RES_TOK_4921");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4922
        {
            get
            {
				return RC.GetStr("RES_TOK_4922");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4923
        {
            get
            {
				return RC.GetStr("RES_TOK_4923");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4924
        {
            get
            {
				return RC.GetStr("RES_TOK_4924");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4925
        {
            get
            {
				return RC.GetStr("RES_TOK_4925");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4926
        {
            get
            {
				return RC.GetStr("RES_TOK_4926");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4927
        {
            get
            {
				return RC.GetStr("RES_TOK_4927");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4928
        {
            get
            {
				return RC.GetStr("RES_TOK_4928");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4929
        {
            get
            {
				return RC.GetStr("RES_TOK_4929");;
            }
        }
        /// <summary>
        /// RES_TOK_493 follows RES_TOK_4929 because 3 is greater than 2 at the first differing
        /// character.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_493
        {
            get
            {
				return RC.GetStr("RES_TOK_493");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4930
        {
            get
            {
				return RC.GetStr("RES_TOK_4930");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4931
        {
            get
            {
				return RC.GetStr("RES_TOK_4931");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4932
        {
            get
            {
				return RC.GetStr("RES_TOK_4932");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4933
        {
            get
            {
				return RC.GetStr("RES_TOK_4933");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4934
        {
            get
            {
				return RC.GetStr("RES_TOK_4934");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4935
        {
            get
            {
				return RC.GetStr("RES_TOK_4935");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4936
        {
            get
            {
				return RC.GetStr("RES_TOK_4936");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4937
        {
            get
            {
				return RC.GetStr("RES_TOK_4937");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4938
        {
            get
            {
				return RC.GetStr("RES_TOK_4938");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4939
        {
            get
            {
				return RC.GetStr("RES_TOK_4939");;
            }
        }
        /// <summary>
        /// RES_TOK_494 opens the next group, again followed by the ten four-digit keys 4940 to
        /// 4949.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_494
        {
            get
            {
				return RC.GetStr("RES_TOK_494");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4940
        {
            get
            {
				return RC.GetStr("RES_TOK_4940");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4941
        {
            get
            {
				return RC.GetStr("RES_TOK_4941");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4942
        {
            get
            {
				return RC.GetStr("RES_TOK_4942");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4943
        {
            get
            {
				return RC.GetStr("RES_TOK_4943");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4944
        {
            get
            {
				return RC.GetStr("RES_TOK_4944");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4945
        {
            get
            {
				return RC.GetStr("RES_TOK_4945");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4946
        {
            get
            {
				return RC.GetStr("RES_TOK_4946");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4947
        {
            get
            {
				return RC.GetStr("RES_TOK_4947");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4948
        {
            get
            {
				return RC.GetStr("RES_TOK_4948");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4949
        {
            get
            {
				return RC.GetStr("RES_TOK_4949");;
            }
        }
        /// <summary>
        /// RES_TOK_495 follows RES_TOK_4949 because the ninth character, 5 against 4, settles the
        /// comparison.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_495
        {
            get
            {
				return RC.GetStr("RES_TOK_495");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4950
        {
            get
            {
				return RC.GetStr("RES_TOK_4950");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4951
        {
            get
            {
				return RC.GetStr("RES_TOK_4951");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4952
        {
            get
            {
				return RC.GetStr("RES_TOK_4952");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4953
        {
            get
            {
				return RC.GetStr("RES_TOK_4953");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4954
        {
            get
            {
				return RC.GetStr("RES_TOK_4954");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4955
        {
            get
            {
				return RC.GetStr("RES_TOK_4955");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4956
        {
            get
            {
				return RC.GetStr("RES_TOK_4956");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4957
        {
            get
            {
				return RC.GetStr("RES_TOK_4957");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4958
        {
            get
            {
				return RC.GetStr("RES_TOK_4958");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4959
        {
            get
            {
				return RC.GetStr("RES_TOK_4959");;
            }
        }
        /// <summary>
        /// RES_TOK_496 and 4960 to 4969 form the next eleven-member group.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_496
        {
            get
            {
				return RC.GetStr("RES_TOK_496");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4960
        {
            get
            {
				return RC.GetStr("RES_TOK_4960");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4961
        {
            get
            {
				return RC.GetStr("RES_TOK_4961");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4962
        {
            get
            {
				return RC.GetStr("RES_TOK_4962");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4963
        {
            get
            {
				return RC.GetStr("RES_TOK_4963");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4964
        {
            get
            {
				return RC.GetStr("RES_TOK_4964");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4965
        {
            get
            {
				return RC.GetStr("RES_TOK_4965");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4966
        {
            get
            {
				return RC.GetStr("RES_TOK_4966");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4967
        {
            get
            {
				return RC.GetStr("RES_TOK_4967");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4968
        {
            get
            {
				return RC.GetStr("RES_TOK_4968");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4969
        {
            get
            {
				return RC.GetStr("RES_TOK_4969");;
            }
        }
        /// <summary>
        /// RES_TOK_497 follows RES_TOK_4969 because 7 is greater than 6 at the ninth character.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_497
        {
            get
            {
				return RC.GetStr("RES_TOK_497");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4970
        {
            get
            {
				return RC.GetStr("RES_TOK_4970");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4971
        {
            get
            {
				return RC.GetStr("RES_TOK_4971");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4972
        {
            get
            {
				return RC.GetStr("RES_TOK_4972");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4973
        {
            get
            {
				return RC.GetStr("RES_TOK_4973");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4974
        {
            get
            {
				return RC.GetStr("RES_TOK_4974");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4975
        {
            get
            {
				return RC.GetStr("RES_TOK_4975");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4976
        {
            get
            {
				return RC.GetStr("RES_TOK_4976");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4977
        {
            get
            {
				return RC.GetStr("RES_TOK_4977");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4978
        {
            get
            {
				return RC.GetStr("RES_TOK_4978");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4979
        {
            get
            {
				return RC.GetStr("RES_TOK_4979");;
            }
        }
        /// <summary>
        /// RES_TOK_498 and its extensions 4980 to 4989 keep the same pattern.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_498
        {
            get
            {
				return RC.GetStr("RES_TOK_498");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4980
        {
            get
            {
				return RC.GetStr("RES_TOK_4980");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4981
        {
            get
            {
				return RC.GetStr("RES_TOK_4981");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4982
        {
            get
            {
				return RC.GetStr("RES_TOK_4982");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4983
        {
            get
            {
				return RC.GetStr("RES_TOK_4983");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4984
        {
            get
            {
				return RC.GetStr("RES_TOK_4984");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4985
        {
            get
            {
				return RC.GetStr("RES_TOK_4985");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4986
        {
            get
            {
				return RC.GetStr("RES_TOK_4986");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4987
        {
            get
            {
				return RC.GetStr("RES_TOK_4987");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4988
        {
            get
            {
				return RC.GetStr("RES_TOK_4988");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4989
        {
            get
            {
				return RC.GetStr("RES_TOK_4989");;
            }
        }
        /// <summary>
        /// RES_TOK_499 opens the last group starting with 4. Its extensions 4990 to 4999 are the
        /// final keys before names beginning with 5.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_499
        {
            get
            {
				return RC.GetStr("RES_TOK_499");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4990
        {
            get
            {
				return RC.GetStr("RES_TOK_4990");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4991
        {
            get
            {
				return RC.GetStr("RES_TOK_4991");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4992
        {
            get
            {
				return RC.GetStr("RES_TOK_4992");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4993
        {
            get
            {
				return RC.GetStr("RES_TOK_4993");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4994
        {
            get
            {
				return RC.GetStr("RES_TOK_4994");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4995
        {
            get
            {
				return RC.GetStr("RES_TOK_4995");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4996
        {
            get
            {
				return RC.GetStr("RES_TOK_4996");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4997
        {
            get
            {
				return RC.GetStr("RES_TOK_4997");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4998
        {
            get
            {
				return RC.GetStr("RES_TOK_4998");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_4999
        {
            get
            {
				// RES_TOK_4999 is followed by RES_TOK_5 because at the ninth character 4 is less
				// than 5. The remaining characters of 4999 do not matter.
				return RC.GetStr("RES_TOK_4999");;
            }
        }
        /// <summary>
        /// RES_TOK_5, RES_TOK_50, RES_TOK_500 and RES_TOK_5000 each appear in turn because each
        /// name is a prefix of the next. That chain of prefixes is why one-, two-, three- and
        /// four-digit keys sit next to each other here.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_5
        {
            get
            {
				// RES_TOK_5 has the shortest key in this class, yet it goes through the same
				// single RC.GetStr call with its own name as the literal.
				return RC.GetStr("RES_TOK_5");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_50
        {
            get
            {
				// RES_TOK_50 is read the same way as every other property, with the literal
				// RES_TOK_50 passed to RC.GetStr on every access.
				return RC.GetStr("RES_TOK_50");;
            }
        }
        /// <summary>
        /// RES_TOK_500 starts the 500 group: the key itself, then 5000 to 5009. The groups from
        /// here to the end keep the eleven-member shape seen in the 480s and 490s.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_500
        {
            get
            {
				return RC.GetStr("RES_TOK_500");;
            }
        }
        /// <summary>
        /// RES_TOK_5000 to RES_TOK_5009 follow RES_TOK_500 under the prefix rule.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_5000
        {
            get
            {
				return RC.GetStr("RES_TOK_5000");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5001
        {
            get
            {
				return RC.GetStr("RES_TOK_5001");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5002
        {
            get
            {
				return RC.GetStr("RES_TOK_5002");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5003
        {
            get
            {
				return RC.GetStr("RES_TOK_5003");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5004
        {
            get
            {
				return RC.GetStr("RES_TOK_5004");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5005
        {
            get
            {
				return RC.GetStr("RES_TOK_5005");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5006
        {
            get
            {
				return RC.GetStr("RES_TOK_5006");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5007
        {
            get
            {
				return RC.GetStr("RES_TOK_5007");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5008
        {
            get
            {
				return RC.GetStr("RES_TOK_5008");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5009
        {
            get
            {
				return RC.GetStr("RES_TOK_5009");;
            }
        }
        /// <summary>
        /// RES_TOK_501 follows RES_TOK_5009 because the first three characters after the underscore
        /// match and the fourth differs, 1 against 0.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_501
        {
            get
            {
				return RC.GetStr("RES_TOK_501");;
            }
        }
        /// <summary>
        /// RES_TOK_5010 to RES_TOK_5019 belong to the 501 group and come before RES_TOK_502.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_5010
        {
            get
            {
				return RC.GetStr("RES_TOK_5010");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5011
        {
            get
            {
				return RC.GetStr("RES_TOK_5011");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5012
        {
            get
            {
				return RC.GetStr("RES_TOK_5012");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5013
        {
            get
            {
				return RC.GetStr("RES_TOK_5013");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5014
        {
            get
            {
				return RC.GetStr("RES_TOK_5014");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5015
        {
            get
            {
				return RC.GetStr("RES_TOK_5015");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5016
        {
            get
            {
				return RC.GetStr("RES_TOK_5016");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5017
        {
            get
            {
				return RC.GetStr("RES_TOK_5017");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5018
        {
            get
            {
				return RC.GetStr("RES_TOK_5018");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5019
        {
            get
            {
				return RC.GetStr("RES_TOK_5019");;
            }
        }
        /// <summary>
        /// RES_TOK_502 follows RES_TOK_5019 because at the tenth character 2 is greater than 1.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_502
        {
            get
            {
				return RC.GetStr("RES_TOK_502");;
            }
        }
        /// <summary>
        /// RES_TOK_5020 to RES_TOK_5029 finish the 502 group and the class.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_5020
        {
            get
            {
				return RC.GetStr("RES_TOK_5020");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5021
        {
            get
            {
				return RC.GetStr("RES_TOK_5021");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5022
        {
            get
            {
				return RC.GetStr("RES_TOK_5022");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5023
        {
            get
            {
				return RC.GetStr("RES_TOK_5023");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5024
        {
            get
            {
				return RC.GetStr("RES_TOK_5024");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5025
        {
            get
            {
				return RC.GetStr("RES_TOK_5025");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5026
        {
            get
            {
				return RC.GetStr("RES_TOK_5026");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5027
        {
            get
            {
				return RC.GetStr("RES_TOK_5027");;
            }
        }
        [Core.Sys.NotNull]
        public static string RES_TOK_5028
        {
            get
            {
				return RC.GetStr("RES_TOK_5028");;
            }
        }
        /// <summary>
        /// RES_TOK_5029 is the last key in the ordinal range that begins at RES_TOK_485. In that
        /// ordering the range also takes in the short keys RES_TOK_49, RES_TOK_5 and RES_TOK_50 and
        /// the three-digit keys 500 to 502.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_5029
        {
            get
            {
				// Like every getter here, this one returns RC.GetStr's result directly. Two reads
				// of RES_TOK_5029 make two separate lookups, and nothing in this class keeps the
				// first result for the second.
				return RC.GetStr("RES_TOK_5029");;
            }
        }
    }
}
