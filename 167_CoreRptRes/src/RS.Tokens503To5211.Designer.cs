namespace Core.Rpt.Res
{
    /// <summary>
    ///   Provides strong-typed language-aware access to resources.
    /// </summary>
    public static partial class RS
    {
        #region  STR_

        [global::Core.Sys.NotNull]
        public static string RES_TOK_503
        {
            get { return RC.GetStr("RES_TOK_503"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5030
        {
            get { return RC.GetStr("RES_TOK_5030"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5031
        {
            get { return RC.GetStr("RES_TOK_5031"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5032
        {
            get { return RC.GetStr("RES_TOK_5032"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5033
        {
            get { return RC.GetStr("RES_TOK_5033"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5034
        {
            get { return RC.GetStr("RES_TOK_5034"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5035
        {
            get { return RC.GetStr("RES_TOK_5035"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5036
        {
            get { return RC.GetStr("RES_TOK_5036"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5037
        {
            get { return RC.GetStr("RES_TOK_5037"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5038
        {
            get { return RC.GetStr("RES_TOK_5038"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5039
        {
            get { return RC.GetStr("RES_TOK_5039"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_504
        {
            get { return RC.GetStr("RES_TOK_504"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5040
        {
            get { return RC.GetStr("RES_TOK_5040"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5041
        {
            get { return RC.GetStr("RES_TOK_5041"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5042
        {
            get { return RC.GetStr("RES_TOK_5042"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5043
        {
            get { return RC.GetStr("RES_TOK_5043"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5044
        {
            get { return RC.GetStr("RES_TOK_5044"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5045
        {
            get { return RC.GetStr("RES_TOK_5045"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5046
        {
            get { return RC.GetStr("RES_TOK_5046"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5047
        {
            get { return RC.GetStr("RES_TOK_5047"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5048
        {
            get { return RC.GetStr("RES_TOK_5048"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5049
        {
            get { return RC.GetStr("RES_TOK_5049"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_505
        {
            get { return RC.GetStr("RES_TOK_505"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5050
        {
            get { return RC.GetStr("RES_TOK_5050"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5051
        {
            get { return RC.GetStr("RES_TOK_5051"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5052
        {
            get { return RC.GetStr("RES_TOK_5052"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5053
        {
            get { return RC.GetStr("RES_TOK_5053"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5054
        {
            get { return RC.GetStr("RES_TOK_5054"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5055
        {
            get { return RC.GetStr("RES_TOK_5055"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5056
        {
            get { return RC.GetStr("RES_TOK_5056"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5057
        {
            get { return RC.GetStr("RES_TOK_5057"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5058
        {
            get { return RC.GetStr("RES_TOK_5058"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5059
        {
            get { return RC.GetStr("RES_TOK_5059"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_506
        {
            get { return RC.GetStr("RES_TOK_506"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5060
        {
            get { return RC.GetStr("RES_TOK_5060"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5061
        {
            get { return RC.GetStr("RES_TOK_5061"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5062
        {
            get { return RC.GetStr("RES_TOK_5062"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5063
        {
            get { return RC.GetStr("RES_TOK_5063"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5064
        {
            get { return RC.GetStr("RES_TOK_5064"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5065
        {
            get { return RC.GetStr("RES_TOK_5065"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5066
        {
            get { return RC.GetStr("RES_TOK_5066"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5067
        {
            get { return RC.GetStr("RES_TOK_5067"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5068
        {
            get { return RC.GetStr("RES_TOK_5068"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5069
        {
            get { return RC.GetStr("RES_TOK_5069"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_507
        {
            get { return RC.GetStr("RES_TOK_507"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5070
        {
            get { return RC.GetStr("RES_TOK_5070"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5071
        {
            get { return RC.GetStr("RES_TOK_5071"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5072
        {
            get { return RC.GetStr("RES_TOK_5072"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5073
        {
            get { return RC.GetStr("RES_TOK_5073"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5074
        {
            get { return RC.GetStr("RES_TOK_5074"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5075
        {
            get { return RC.GetStr("RES_TOK_5075"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5076
        {
            get { return RC.GetStr("RES_TOK_5076"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5077
        {
            get { return RC.GetStr("RES_TOK_5077"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5078
        {
            get { return RC.GetStr("RES_TOK_5078"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5079
        {
            get { return RC.GetStr("RES_TOK_5079"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_508
        {
            get { return RC.GetStr("RES_TOK_508"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5080
        {
            get { return RC.GetStr("RES_TOK_5080"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5081
        {
            get { return RC.GetStr("RES_TOK_5081"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5082
        {
            get { return RC.GetStr("RES_TOK_5082"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5083
        {
            get { return RC.GetStr("RES_TOK_5083"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5084
        {
            get { return RC.GetStr("RES_TOK_5084"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5085
        {
            get { return RC.GetStr("RES_TOK_5085"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5086
        {
            get { return RC.GetStr("RES_TOK_5086"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5087
        {
            get { return RC.GetStr("RES_TOK_5087"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5088
        {
            get { return RC.GetStr("RES_TOK_5088"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5089
        {
            get { return RC.GetStr("RES_TOK_5089"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_509
        {
            get { return RC.GetStr("RES_TOK_509"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5090
        {
            get { return RC.GetStr("RES_TOK_5090"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5091
        {
            get { return RC.GetStr("RES_TOK_5091"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5092
        {
            get { return RC.GetStr("RES_TOK_5092"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5093
        {
            get { return RC.GetStr("RES_TOK_5093"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5094
        {
            get { return RC.GetStr("RES_TOK_5094"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5095
        {
            get { return RC.GetStr("RES_TOK_5095"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5096
        {
            get { return RC.GetStr("RES_TOK_5096"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5097
        {
            get { return RC.GetStr("RES_TOK_5097"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5098
        {
            get { return RC.GetStr("RES_TOK_5098"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5099
        {
            get { return RC.GetStr("RES_TOK_5099"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_51
        {
            get { return RC.GetStr("RES_TOK_51"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_510
        {
            get { return RC.GetStr("RES_TOK_510"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5100
        {
            get { return RC.GetStr("RES_TOK_5100"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5101
        {
            get { return RC.GetStr("RES_TOK_5101"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5102
        {
            get { return RC.GetStr("RES_TOK_5102"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5103
        {
            get { return RC.GetStr("RES_TOK_5103"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5104
        {
            get { return RC.GetStr("RES_TOK_5104"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5105
        {
            get { return RC.GetStr("RES_TOK_5105"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5106
        {
            get { return RC.GetStr("RES_TOK_5106"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5107
        {
            get { return RC.GetStr("RES_TOK_5107"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5108
        {
            get { return RC.GetStr("RES_TOK_5108"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5109
        {
            get { return RC.GetStr("RES_TOK_5109"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_511
        {
            get { return RC.GetStr("RES_TOK_511"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5110
        {
            get { return RC.GetStr("RES_TOK_5110"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5111
        {
            get { return RC.GetStr("RES_TOK_5111"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5112
        {
            get { return RC.GetStr("RES_TOK_5112"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5113
        {
            get { return RC.GetStr("RES_TOK_5113"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5114
        {
            get { return RC.GetStr("RES_TOK_5114"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5115
        {
            get { return RC.GetStr("RES_TOK_5115"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5116
        {
            get { return RC.GetStr("RES_TOK_5116"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5117
        {
            get { return RC.GetStr("RES_TOK_5117"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5118
        {
            get { return RC.GetStr("RES_TOK_5118"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5119
        {
            get { return RC.GetStr("RES_TOK_5119"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_512
        {
            get { return RC.GetStr("RES_TOK_512"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5120
        {
            get { return RC.GetStr("RES_TOK_5120"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5121
        {
            get { return RC.GetStr("RES_TOK_5121"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5122
        {
            get { return RC.GetStr("RES_TOK_5122"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5123
        {
            get { return RC.GetStr("RES_TOK_5123"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5124
        {
            get { return RC.GetStr("RES_TOK_5124"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5125
        {
            get { return RC.GetStr("RES_TOK_5125"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5126
        {
            get { return RC.GetStr("RES_TOK_5126"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5127
        {
            get { return RC.GetStr("RES_TOK_5127"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5128
        {
            get { return RC.GetStr("RES_TOK_5128"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5129
        {
            get { return RC.GetStr("RES_TOK_5129"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_513
        {
            get { return RC.GetStr("RES_TOK_513"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5130
        {
            get { return RC.GetStr("RES_TOK_5130"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5131
        {
            get { return RC.GetStr("RES_TOK_5131"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5132
        {
            get { return RC.GetStr("RES_TOK_5132"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5133
        {
            get { return RC.GetStr("RES_TOK_5133"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5134
        {
            get { return RC.GetStr("RES_TOK_5134"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5135
        {
            get { return RC.GetStr("RES_TOK_5135"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5136
        {
            get { return RC.GetStr("RES_TOK_5136"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5137
        {
            get { return RC.GetStr("RES_TOK_5137"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5138
        {
            get { return RC.GetStr("RES_TOK_5138"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5139
        {
            get { return RC.GetStr("RES_TOK_5139"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_514
        {
            get { return RC.GetStr("RES_TOK_514"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5140
        {
            get { return RC.GetStr("RES_TOK_5140"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5141
        {
            get { return RC.GetStr("RES_TOK_5141"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5142
        {
            get { return RC.GetStr("RES_TOK_5142"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5143
        {
            get { return RC.GetStr("RES_TOK_5143"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5144
        {
            get { return RC.GetStr("RES_TOK_5144"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5145
        {
            get { return RC.GetStr("RES_TOK_5145"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5146
        {
            get { return RC.GetStr("RES_TOK_5146"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5147
        {
            get { return RC.GetStr("RES_TOK_5147"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5148
        {
            get { return RC.GetStr("RES_TOK_5148"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5149
        {
            get { return RC.GetStr("RES_TOK_5149"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_515
        {
            get { return RC.GetStr("RES_TOK_515"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5151
        {
            get { return RC.GetStr("RES_TOK_5151"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5152
        {
            get { return RC.GetStr("RES_TOK_5152"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5153
        {
            get { return RC.GetStr("RES_TOK_5153"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5155
        {
            get { return RC.GetStr("RES_TOK_5155"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5156
        {
            get { return RC.GetStr("RES_TOK_5156"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5157
        {
            get { return RC.GetStr("RES_TOK_5157"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5158
        {
            get { return RC.GetStr("RES_TOK_5158"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5159
        {
            get { return RC.GetStr("RES_TOK_5159"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_516
        {
            get { return RC.GetStr("RES_TOK_516"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5160
        {
            get { return RC.GetStr("RES_TOK_5160"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5161
        {
            get { return RC.GetStr("RES_TOK_5161"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5162
        {
            get { return RC.GetStr("RES_TOK_5162"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5163
        {
            get { return RC.GetStr("RES_TOK_5163"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5164
        {
            get { return RC.GetStr("RES_TOK_5164"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5165
        {
            get { return RC.GetStr("RES_TOK_5165"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5166
        {
            get { return RC.GetStr("RES_TOK_5166"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5167
        {
            get { return RC.GetStr("RES_TOK_5167"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5168
        {
            get { return RC.GetStr("RES_TOK_5168"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5169
        {
            get { return RC.GetStr("RES_TOK_5169"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_517
        {
            get { return RC.GetStr("RES_TOK_517"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5170
        {
            get { return RC.GetStr("RES_TOK_5170"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5171
        {
            get { return RC.GetStr("RES_TOK_5171"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5172
        {
            get { return RC.GetStr("RES_TOK_5172"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5173
        {
            get { return RC.GetStr("RES_TOK_5173"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5174
        {
            get { return RC.GetStr("RES_TOK_5174"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5175
        {
            get { return RC.GetStr("RES_TOK_5175"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5176
        {
            get { return RC.GetStr("RES_TOK_5176"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5177
        {
            get { return RC.GetStr("RES_TOK_5177"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5178
        {
            get { return RC.GetStr("RES_TOK_5178"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5179
        {
            get { return RC.GetStr("RES_TOK_5179"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_518
        {
            get { return RC.GetStr("RES_TOK_518"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5180
        {
            get { return RC.GetStr("RES_TOK_5180"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5181
        {
            get { return RC.GetStr("RES_TOK_5181"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5182
        {
            get { return RC.GetStr("RES_TOK_5182"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5183
        {
            get { return RC.GetStr("RES_TOK_5183"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5184
        {
            get { return RC.GetStr("RES_TOK_5184"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5185
        {
            get { return RC.GetStr("RES_TOK_5185"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5186
        {
            get { return RC.GetStr("RES_TOK_5186"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5187
        {
            get { return RC.GetStr("RES_TOK_5187"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5188
        {
            get { return RC.GetStr("RES_TOK_5188"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5189
        {
            get { return RC.GetStr("RES_TOK_5189"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_519
        {
            get { return RC.GetStr("RES_TOK_519"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5190
        {
            get { return RC.GetStr("RES_TOK_5190"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5191
        {
            get { return RC.GetStr("RES_TOK_5191"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5192
        {
            get { return RC.GetStr("RES_TOK_5192"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5193
        {
            get { return RC.GetStr("RES_TOK_5193"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5194
        {
            get { return RC.GetStr("RES_TOK_5194"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5195
        {
            get { return RC.GetStr("RES_TOK_5195"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5196
        {
            get { return RC.GetStr("RES_TOK_5196"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5197
        {
            get { return RC.GetStr("RES_TOK_5197"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5198
        {
            get { return RC.GetStr("RES_TOK_5198"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5199
        {
            get { return RC.GetStr("RES_TOK_5199"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_52
        {
            get { return RC.GetStr("RES_TOK_52"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_520
        {
            get { return RC.GetStr("RES_TOK_520"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5200
        {
            get { return RC.GetStr("RES_TOK_5200"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5201
        {
            get { return RC.GetStr("RES_TOK_5201"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5202
        {
            get { return RC.GetStr("RES_TOK_5202"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5203
        {
            get { return RC.GetStr("RES_TOK_5203"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5204
        {
            get { return RC.GetStr("RES_TOK_5204"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5205
        {
            get { return RC.GetStr("RES_TOK_5205"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5206
        {
            get { return RC.GetStr("RES_TOK_5206"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5207
        {
            get { return RC.GetStr("RES_TOK_5207"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5208
        {
            get { return RC.GetStr("RES_TOK_5208"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5209
        {
            get { return RC.GetStr("RES_TOK_5209"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_521
        {
            get { return RC.GetStr("RES_TOK_521"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5210
        {
            get { return RC.GetStr("RES_TOK_5210"); }
        }

        [global::Core.Sys.NotNull]
        public static string RES_TOK_5211
        {
            get { return RC.GetStr("RES_TOK_5211"); }
        }
        #endregion
    }
}
