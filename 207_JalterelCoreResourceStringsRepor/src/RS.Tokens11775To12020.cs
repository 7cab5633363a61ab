namespace Jalterel.Core.ResourceStrings.Report {
	public static partial class RS {
		/// <summary>
		/// RS is a static partial class, so its entries may be spread over several declarations of
		/// RS in this namespace. A property name declared in more than one of them is a compile
		/// error, so check the other parts before adding an entry.
		/// </summary>
		public static string RES_TOK_11775
		{
			// The key passed to RC.GetStr is the property's own name written out as a literal.
			// Renaming the property or the literal alone puts the two out of step, and the
			// compiler will not notice. Nothing is cached here: every read of a property makes a
			// fresh RC.GetStr call.
			get { return RC.GetStr ("RES_TOK_11775"); }
		}//End of Property RES_TOK_11775
	
		public static string RES_TOK_11776
		{
			get { return RC.GetStr ("RES_TOK_11776"); }
		}//End of Property RES_TOK_11776
	
		public static string RES_TOK_11777
		{
			get { return RC.GetStr ("RES_TOK_11777"); }
		}//End of Property RES_TOK_11777
	
		public static string RES_TOK_11778
		{
			get { return RC.GetStr ("RES_TOK_11778"); }
		}//End of Property RES_TOK_11778
	
		public static string RES_TOK_11779
		{
			get { return RC.GetStr ("RES_TOK_11779"); }
		}//End of Property RES_TOK_11779
	
		/// <summary>
		/// Entries are ordered by comparing the key text character by character, not by number.
		/// That is why RES_TOK_1178 comes after RES_TOK_11779 and before RES_TOK_11780. Place a new
		/// entry where its text sorts.
		/// </summary>
		public static string RES_TOK_1178
		{
			get { return RC.GetStr ("RES_TOK_1178"); }
		}//End of Property RES_TOK_1178
	
		public static string RES_TOK_11780
		{
			get { return RC.GetStr ("RES_TOK_11780"); }
		}//End of Property RES_TOK_11780
	
		public static string RES_TOK_11781
		{
			get { return RC.GetStr ("RES_TOK_11781"); }
		}//End of Property RES_TOK_11781
	
		public static string RES_TOK_11782
		{
			get { return RC.GetStr ("RES_TOK_11782"); }
		}//End of Property RES_TOK_11782
	
		public static string RES_TOK_11783
		{
			get { return RC.GetStr ("RES_TOK_11783"); }
		}//End of Property RES_TOK_11783
	
		public static string RES_TOK_11784
		{
			get { return RC.GetStr ("RES_TOK_11784"); }
		}//End of Property RES_TOK_11784
	
		public static string RES_TOK_11785
		{
			get { return RC.GetStr ("RES_TOK_11785"); }
		}//End of Property RES_TOK_11785
	
		public static string RES_TOK_11786
		{
			get { return RC.GetStr ("RES_TOK_11786"); }
		}//End of Property RES_TOK_11786
	
		public static string RES_TOK_11787
		{
			get { return RC.GetStr ("RES_TOK_11787"); }
		}//End of Property RES_TOK_11787
	
		public static string RES_TOK_11788
		{
			get { return RC.GetStr ("RES_TOK_11788"); }
		}//End of Property RES_TOK_11788
	
		public static string RES_TOK_11789
		{
			get { return RC.GetStr ("RES_TOK_11789"); }
		}//End of Property RES_TOK_11789
	
		public static string RES_TOK_1179
		{
			get { return RC.GetStr ("RES_TOK_1179"); }
		}//End of Property RES_TOK_1179
	
		public static string RES_TOK_11790
		{
			get { return RC.GetStr ("RES_TOK_11790"); }
		}//End of Property RES_TOK_11790
	
		public static string RES_TOK_11791
		{
			get { return RC.GetStr ("RES_TOK_11791"); }
		}//End of Property RES_TOK_11791
	
		public static string RES_TOK_11792
		{
			get { return RC.GetStr ("RES_TOK_11792"); }
		}//End of Property RES_TOK_11792
	
		public static string RES_TOK_11793
		{
			get { return RC.GetStr ("RES_TOK_11793"); }
		}//End of Property RES_TOK_11793
	
		public static string RES_TOK_11794
		{
			get { return RC.GetStr ("RES_TOK_11794"); }
		}//End of Property RES_TOK_11794
	
		public static string RES_TOK_11795
		{
			get { return RC.GetStr ("RES_TOK_11795"); }
		}//End of Property RES_TOK_11795
	
		public static string RES_TOK_11796
		{
			get { return RC.GetStr ("RES_TOK_11796"); }
		}//End of Property RES_TOK_11796
	
		public static string RES_TOK_11797
		{
			get { return RC.GetStr ("RES_TOK_11797"); }
		}//End of Property RES_TOK_11797
	
		public static string RES_TOK_11798
		{
			get { return RC.GetStr ("RES_TOK_11798"); }
		}//End of Property RES_TOK_11798
	
		public static string RES_TOK_11799
		{
			get { return RC.GetStr ("RES_TOK_11799"); }
		}//End of Property RES_TOK_11799
	
		/// <summary>
		/// With the same text ordering, RES_TOK_118 follows RES_TOK_11799 because its third digit 8
		/// is higher than 7. It comes before RES_TOK_1180 because a key that is a prefix of a
		/// longer key sorts first.
		/// </summary>
		public static string RES_TOK_118
		{
			get { return RC.GetStr ("RES_TOK_118"); }
		}//End of Property RES_TOK_118
	
		public static string RES_TOK_1180
		{
			get { return RC.GetStr ("RES_TOK_1180"); }
		}//End of Property RES_TOK_1180
	
		public static string RES_TOK_11800
		{
			get { return RC.GetStr ("RES_TOK_11800"); }
		}//End of Property RES_TOK_11800
	
		public static string RES_TOK_11801
		{
			get { return RC.GetStr ("RES_TOK_11801"); }
		}//End of Property RES_TOK_11801
	
		public static string RES_TOK_11802
		{
			get { return RC.GetStr ("RES_TOK_11802"); }
		}//End of Property RES_TOK_11802
	
		public static string RES_TOK_11803
		{
			get { return RC.GetStr ("RES_TOK_11803"); }
		}//End of Property RES_TOK_11803
	
		public static string RES_TOK_11804
		{
			get { return RC.GetStr ("RES_TOK_11804"); }
		}//End of Property RES_TOK_11804
	
		public static string RES_TOK_11805
		{
			get { return RC.GetStr ("RES_TOK_11805"); }
		}//End of Property RES_TOK_11805
	
		public static string RES_TOK_11806
		{
			get { return RC.GetStr ("RES_TOK_11806"); }
		}//End of Property RES_TOK_11806
	
		public static string RES_TOK_11807
		{
			get { return RC.GetStr ("RES_TOK_11807"); }
		}//End of Property RES_TOK_11807
	
		public static string RES_TOK_11808
		{
			get { return RC.GetStr ("RES_TOK_11808"); }
		}//End of Property RES_TOK_11808
	
		public static string RES_TOK_11809
		{
			get { return RC.GetStr ("RES_TOK_11809"); }
		}//End of Property RES_TOK_11809
	
		public static string RES_TOK_1181
		{
			get { return RC.GetStr ("RES_TOK_1181"); }
		}//End of Property RES_TOK_1181
	
		public static string RES_TOK_11810
		{
			get { return RC.GetStr ("RES_TOK_11810"); }
		}//End of Property RES_TOK_11810
	
		public static string RES_TOK_11811
		{
			get { return RC.GetStr ("RES_TOK_11811"); }
		}//End of Property RES_TOK_11811
	
		public static string RES_TOK_11812
		{
			get { return RC.GetStr ("RES_TOK_11812"); }
		}//End of Property RES_TOK_11812
	
		public static string RES_TOK_11813
		{
			get { return RC.GetStr ("RES_TOK_11813"); }
		}//End of Property RES_TOK_11813
	
		public static string RES_TOK_11814
		{
			get { return RC.GetStr ("RES_TOK_11814"); }
		}//End of Property RES_TOK_11814
	
		public static string RES_TOK_11815
		{
			get { return RC.GetStr ("RES_TOK_11815"); }
		}//End of Property RES_TOK_11815
	
		public static string RES_TOK_11816
		{
			get { return RC.GetStr ("RES_TOK_11816"); }
		}//End of Property RES_TOK_11816
	
		public static string RES_TOK_11817
		{
			get { return RC.GetStr ("RES_TOK_11817"); }
		}//End of Property RES_TOK_11817
	
		public static string RES_TOK_11818
		{
			get { return RC.GetStr ("RES_TOK_11818"); }
		}//End of Property RES_TOK_11818
	
		public static string RES_TOK_11819
		{
			get { return RC.GetStr ("RES_TOK_11819"); }
		}//End of Property RES_TOK_11819
	
		public static string RES_TOK_1182
		{
			get { return RC.GetStr ("RES_TOK_1182"); }
		}//End of Property RES_TOK_1182
	
		public static string RES_TOK_11820
		{
			get { return RC.GetStr ("RES_TOK_11820"); }
		}//End of Property RES_TOK_11820
	
		public static string RES_TOK_11821
		{
			get { return RC.GetStr ("RES_TOK_11821"); }
		}//End of Property RES_TOK_11821
	
		public static string RES_TOK_11822
		{
			get { return RC.GetStr ("RES_TOK_11822"); }
		}//End of Property RES_TOK_11822
	
		public static string RES_TOK_11823
		{
			get { return RC.GetStr ("RES_TOK_11823"); }
		}//End of Property RES_TOK_11823
	
		public static string RES_TOK_11824
		{
			get { return RC.GetStr ("RES_TOK_11824"); }
		}//End of Property RES_TOK_11824
	
		public static string RES_TOK_11825
		{
			get { return RC.GetStr ("RES_TOK_11825"); }
		}//End of Property RES_TOK_11825
	
		public static string RES_TOK_11826
		{
			get { return RC.GetStr ("RES_TOK_11826"); }
		}//End of Property RES_TOK_11826
	
		public static string RES_TOK_11827
		{
			get { return RC.GetStr ("RES_TOK_11827"); }
		}//End of Property RES_TOK_11827
	
		public static string RES_TOK_11828
		{
			get { return RC.GetStr ("RES_TOK_11828"); }
		}//End of Property RES_TOK_11828
	
		public static string RES_TOK_11829
		{
			get { return RC.GetStr ("RES_TOK_11829"); }
		}//End of Property RES_TOK_11829
	
		public static string RES_TOK_1183
		{
			get { return RC.GetStr ("RES_TOK_1183"); }
		}//End of Property RES_TOK_1183
	
		public static string RES_TOK_11830
		{
			get { return RC.GetStr ("RES_TOK_11830"); }
		}//End of Property RES_TOK_11830
	
		public static string RES_TOK_11831
		{
			get { return RC.GetStr ("RES_TOK_11831"); }
		}//End of Property RES_TOK_11831
	
		public static string RES_TOK_11832
		{
			get { return RC.GetStr ("RES_TOK_11832"); }
		}//End of Property RES_TOK_11832
	
		public static string RES_TOK_11833
		{
			get { return RC.GetStr ("RES_TOK_11833"); }
		}//End of Property RES_TOK_11833
	
		public static string RES_TOK_11834
		{
			get { return RC.GetStr ("RES_TOK_11834"); }
		}//End of Property RES_TOK_11834
	
		public static string RES_TOK_11835
		{
			get { return RC.GetStr ("RES_TOK_11835"); }
		}//End of Property RES_TOK_11835
	
		public static string RES_TOK_11836
		{
			get { return RC.GetStr ("RES_TOK_11836"); }
		}//End of Property RES_TOK_11836
	
		public static string RES_TOK_11837
		{
			get { return RC.GetStr ("RES_TOK_11837"); }
		}//End of Property RES_TOK_11837
	
		public static string RES_TOK_11838
		{
			get { return RC.GetStr ("RES_TOK_11838"); }
		}//End of Property RES_TOK_11838
	
		public static string RES_TOK_11839
		{
			get { return RC.GetStr ("RES_TOK_11839"); }
		}//End of Property RES_TOK_11839
	
		public static string RES_TOK_1184
		{
			get { return RC.GetStr ("RES_TOK_1184"); }
		}//End of Property RES_TOK_1184
	
		public static string RES_TOK_11840
		{
			get { return RC.GetStr ("RES_TOK_11840"); }
		}//End of Property RES_TOK_11840
	
		public static string RES_TOK_11841
		{
			get { return RC.GetStr ("RES_TOK_11841"); }
		}//End of Property RES_TOK_11841
	
		public static string RES_TOK_11842
		{
			get { return RC.GetStr ("RES_TOK_11842"); }
		}//End of Property RES_TOK_11842
	
		public static string RES_TOK_11843
		{
			get { return RC.GetStr ("RES_TOK_11843"); }
		}//End of Property RES_TOK_11843
	
		public static string RES_TOK_11844
		{
			get { return RC.GetStr ("RES_TOK_11844"); }
		}//End of Property RES_TOK_11844
	
		public static string RES_TOK_11845
		{
			get { return RC.GetStr ("RES_TOK_11845"); }
		}//End of Property RES_TOK_11845
	
		public static string RES_TOK_11846
		{
			get { return RC.GetStr ("RES_TOK_11846"); }
		}//End of Property RES_TOK_11846
	
		public static string RES_TOK_11847
		{
			get { return RC.GetStr ("RES_TOK_11847"); }
		}//End of Property RES_TOK_11847
	
		public static string RES_TOK_11848
		{
			get { return RC.GetStr ("RES_TOK_11848"); }
		}//End of Property RES_TOK_11848
	
		public static string RES_TOK_11849
		{
			get { return RC.GetStr ("RES_TOK_11849"); }
		}//End of Property RES_TOK_11849
	
		public static string RES_TOK_1185
		{
			get { return RC.GetStr ("RES_TOK_1185"); }
		}//End of Property RES_TOK_1185
	
		public static string RES_TOK_11850
		{
			get { return RC.GetStr ("RES_TOK_11850"); }
		}//End of Property RES_TOK_11850
	
		public static string RES_TOK_11851
		{
			get { return RC.GetStr ("RES_TOK_11851"); }
		}//End of Property RES_TOK_11851
	
		public static string RES_TOK_11852
		{
			get { return RC.GetStr ("RES_TOK_11852"); }
		}//End of Property RES_TOK_11852
	
		public static string RES_TOK_11853
		{
			get { return RC.GetStr ("RES_TOK_11853"); }
		}//End of Property RES_TOK_11853
	
		public static string RES_TOK_11854
		{
			get { return RC.GetStr ("RES_TOK_11854"); }
		}//End of Property RES_TOK_11854
	
		public static string RES_TOK_11855
		{
			get { return RC.GetStr ("RES_TOK_11855"); }
		}//End of Property RES_TOK_11855
	
		public static string RES_TOK_11856
		{
			get { return RC.GetStr ("RES_TOK_11856"); }
		}//End of Property RES_TOK_11856
	
		public static string RES_TOK_11857
		{
			get { return RC.GetStr ("RES_TOK_11857"); }
		}//End of Property RES_TOK_11857
	
		public static string RES_TOK_11858
		{
			get { return RC.GetStr ("RES_TOK_11858"); }
		}//End of Property RES_TOK_11858
	
		public static string RES_TOK_11859
		{
			get { return RC.GetStr ("RES_TOK_11859"); }
		}//End of Property RES_TOK_11859
	
		public static string RES_TOK_1186
		{
			get { return RC.GetStr ("RES_TOK_1186"); }
		}//End of Property RES_TOK_1186
	
		public static string RES_TOK_11860
		{
			get { return RC.GetStr ("RES_TOK_11860"); }
		}//End of Property RES_TOK_11860
	
		public static string RES_TOK_11861
		{
			get { return RC.GetStr ("RES_TOK_11861"); }
		}//End of Property RES_TOK_11861
	
		public static string RES_TOK_11862
		{
			get { return RC.GetStr ("RES_TOK_11862"); }
		}//End of Property RES_TOK_11862
	
		public static string RES_TOK_11863
		{
			get { return RC.GetStr ("RES_TOK_11863"); }
		}//End of Property RES_TOK_11863
	
		public static string RES_TOK_11864
		{
			get { return RC.GetStr ("RES_TOK_11864"); }
		}//End of Property RES_TOK_11864
	
		public static string RES_TOK_11865
		{
			get { return RC.GetStr ("RES_TOK_11865"); }
		}//End of Property RES_TOK_11865
	
		public static string RES_TOK_11866
		{
			get { return RC.GetStr ("RES_TOK_11866"); }
		}//End of Property RES_TOK_11866
	
		public static string RES_TOK_11867
		{
			get { return RC.GetStr ("RES_TOK_11867"); }
		}//End of Property RES_TOK_11867
	
		public static string RES_TOK_11868
		{
			get { return RC.GetStr ("RES_TOK_11868"); }
		}//End of Property RES_TOK_11868
	
		public static string RES_TOK_11869
		{
			get { return RC.GetStr ("RES_TOK_11869"); }
		}//End of Property RES_TOK_11869
	
		public static string RES_TOK_1187
		{
			get { return RC.GetStr ("RES_TOK_1187"); }
		}//End of Property RES_TOK_1187
	
		public static string RES_TOK_11870
		{
			get { return RC.GetStr ("RES_TOK_11870"); }
		}//End of Property RES_TOK_11870
	
		public static string RES_TOK_11871
		{
			get { return RC.GetStr ("RES_TOK_11871"); }
		}//End of Property RES_TOK_11871
	
		public static string RES_TOK_11872
		{
			get { return RC.GetStr ("RES_TOK_11872"); }
		}//End of Property RES_TOK_11872
	
		public static string RES_TOK_11873
		{
			get { return RC.GetStr ("RES_TOK_11873"); }
		}//End of Property RES_TOK_11873
	
		public static string RES_TOK_11874
		{
			get { return RC.GetStr ("RES_TOK_11874"); }
		}//End of Property RES_TOK_11874
	
		public static string RES_TOK_11875
		{
			get { return RC.GetStr ("RES_TOK_11875"); }
		}//End of Property RES_TOK_11875
	
		public static string RES_TOK_11876
		{
			get { return RC.GetStr ("RES_TOK_11876"); }
		}//End of Property RES_TOK_11876
	
		public static string RES_TOK_11877
		{
			get { return RC.GetStr ("RES_TOK_11877"); }
		}//End of Property RES_TOK_11877
	
		public static string RES_TOK_11878
		{
			get { return RC.GetStr ("RES_TOK_11878"); }
		}//End of Property RES_TOK_11878
	
		public static string RES_TOK_11879
		{
			get { return RC.GetStr ("RES_TOK_11879"); }
		}//End of Property RES_TOK_11879
	
		public static string RES_TOK_1188
		{
			get { return RC.GetStr ("RES_TOK_1188"); }
		}//End of Property RES_TOK_1188
	
		public static string RES_TOK_11880
		{
			get { return RC.GetStr ("RES_TOK_11880"); }
		}//End of Property RES_TOK_11880
	
		public static string RES_TOK_11881
		{
			get { return RC.GetStr ("RES_TOK_11881"); }
		}//End of Property RES_TOK_11881
	
		public static string RES_TOK_11882
		{
			get { return RC.GetStr ("RES_TOK_11882"); }
		}//End of Property RES_TOK_11882
	
		public static string RES_TOK_11883
		{
			get { return RC.GetStr ("RES_TOK_11883"); }
		}//End of Property RES_TOK_11883
	
		public static string RES_TOK_11884
		{
			get { return RC.GetStr ("RES_TOK_11884"); }
		}//End of Property RES_TOK_11884
	
		public static string RES_TOK_11885
		{
			get { return RC.GetStr ("RES_TOK_11885"); }
		}//End of Property RES_TOK_11885
	
		public static string RES_TOK_11886
		{
			get { return RC.GetStr ("RES_TOK_11886"); }
		}//End of Property RES_TOK_11886
	
		public static string RES_TOK_11887
		{
			get { return RC.GetStr ("RES_TOK_11887"); }
		}//End of Property RES_TOK_11887
	
		public static string RES_TOK_11888
		{
			get { return RC.GetStr ("RES_TOK_11888"); }
		}//End of Property RES_TOK_11888
	
		public static string RES_TOK_11889
		{
			get { return RC.GetStr ("RES_TOK_11889"); }
		}//End of Property RES_TOK_11889
	
		public static string RES_TOK_1189
		{
			get { return RC.GetStr ("RES_TOK_1189"); }
		}//End of Property RES_TOK_1189
	
		public static string RES_TOK_11890
		{
			get { return RC.GetStr ("RES_TOK_11890"); }
		}//End of Property RES_TOK_11890
	
		public static string RES_TOK_11891
		{
			get { return RC.GetStr ("RES_TOK_11891"); }
		}//End of Property RES_TOK_11891
	
		public static string RES_TOK_11892
		{
			get { return RC.GetStr ("RES_TOK_11892"); }
		}//End of Property RES_TOK_11892
	
		public static string RES_TOK_11893
		{
			get { return RC.GetStr ("RES_TOK_11893"); }
		}//End of Property RES_TOK_11893
	
		public static string RES_TOK_11894
		{
			get { return RC.GetStr ("RES_TOK_11894"); }
		}//End of Property RES_TOK_11894
	
		public static string RES_TOK_11895
		{
			get { return RC.GetStr ("RES_TOK_11895"); }
		}//End of Property RES_TOK_11895
	
		public static string RES_TOK_11896
		{
			get { return RC.GetStr ("RES_TOK_11896"); }
		}//End of Property RES_TOK_11896
	
		public static string RES_TOK_11897
		{
			get { return RC.GetStr ("RES_TOK_11897"); }
		}//End of Property RES_TOK_11897
	
		public static string RES_TOK_11898
		{
			get { return RC.GetStr ("RES_TOK_11898"); }
		}//End of Property RES_TOK_11898
	
		public static string RES_TOK_11899
		{
			get { return RC.GetStr ("RES_TOK_11899"); }
		}//End of Property RES_TOK_11899
	
		public static string RES_TOK_119
		{
			get { return RC.GetStr ("RES_TOK_119"); }
		}//End of Property RES_TOK_119
	
		public static string RES_TOK_1190
		{
			get { return RC.GetStr ("RES_TOK_1190"); }
		}//End of Property RES_TOK_1190
	
		public static string RES_TOK_11900
		{
			get { return RC.GetStr ("RES_TOK_11900"); }
		}//End of Property RES_TOK_11900
	
		public static string RES_TOK_11901
		{
			get { return RC.GetStr ("RES_TOK_11901"); }
		}//End of Property RES_TOK_11901
	
		public static string RES_TOK_11902
		{
			get { return RC.GetStr ("RES_TOK_11902"); }
		}//End of Property RES_TOK_11902
	
		public static string RES_TOK_11903
		{
			get { return RC.GetStr ("RES_TOK_11903"); }
		}//End of Property RES_TOK_11903
	
		public static string RES_TOK_11904
		{
			get { return RC.GetStr ("RES_TOK_11904"); }
		}//End of Property RES_TOK_11904
	
		public static string RES_TOK_11905
		{
			get { return RC.GetStr ("RES_TOK_11905"); }
		}//End of Property RES_TOK_11905
	
		public static string RES_TOK_11906
		{
			get { return RC.GetStr ("RES_TOK_11906"); }
		}//End of Property RES_TOK_11906
	
		public static string RES_TOK_11907
		{
			get { return RC.GetStr ("RES_TOK_11907"); }
		}//End of Property RES_TOK_11907
	
		public static string RES_TOK_11908
		{
			get { return RC.GetStr ("RES_TOK_11908"); }
		}//End of Property RES_TOK_11908
	
		public static string RES_TOK_11909
		{
			get { return RC.GetStr ("RES_TOK_11909"); }
		}//End of Property RES_TOK_11909
	
		public static string RES_TOK_1191
		{
			get { return RC.GetStr ("RES_TOK_1191"); }
		}//End of Property RES_TOK_1191
	
		public static string RES_TOK_11910
		{
			get { return RC.GetStr ("RES_TOK_11910"); }
		}//End of Property RES_TOK_11910
	
		public static string RES_TOK_11911
		{
			get { return RC.GetStr ("RES_TOK_11911"); }
		}//End of Property RES_TOK_11911
	
		public static string RES_TOK_11912
		{
			get { return RC.GetStr ("RES_TOK_11912"); }
		}//End of Property RES_TOK_11912
	
		public static string RES_TOK_11913
		{
			get { return RC.GetStr ("RES_TOK_11913"); }
		}//End of Property RES_TOK_11913
	
		public static string RES_TOK_11914
		{
			get { return RC.GetStr ("RES_TOK_11914"); }
		}//End of Property RES_TOK_11914
	
		/// <summary>
		/// Six-digit keys follow the same text ordering. RES_TOK_119140 comes before RES_TOK_11915
		/// because its fifth digit 4 is lower than 5.
		/// </summary>
		public static string RES_TOK_119140
		{
			get { return RC.GetStr ("RES_TOK_119140"); }
		}//End of Property RES_TOK_119140
	
		public static string RES_TOK_119141
		{
			get { return RC.GetStr ("RES_TOK_119141"); }
		}//End of Property RES_TOK_119141
	
		public static string RES_TOK_119142
		{
			get { return RC.GetStr ("RES_TOK_119142"); }
		}//End of Property RES_TOK_119142
	
		public static string RES_TOK_119143
		{
			get { return RC.GetStr ("RES_TOK_119143"); }
		}//End of Property RES_TOK_119143
	
		public static string RES_TOK_119144
		{
			get { return RC.GetStr ("RES_TOK_119144"); }
		}//End of Property RES_TOK_119144
	
		public static string RES_TOK_119145
		{
			get { return RC.GetStr ("RES_TOK_119145"); }
		}//End of Property RES_TOK_119145
	
		public static string RES_TOK_119146
		{
			get { return RC.GetStr ("RES_TOK_119146"); }
		}//End of Property RES_TOK_119146
	
		public static string RES_TOK_119147
		{
			get { return RC.GetStr ("RES_TOK_119147"); }
		}//End of Property RES_TOK_119147
	
		public static string RES_TOK_119148
		{
			get { return RC.GetStr ("RES_TOK_119148"); }
		}//End of Property RES_TOK_119148
	
		public static string RES_TOK_119149
		{
			get { return RC.GetStr ("RES_TOK_119149"); }
		}//End of Property RES_TOK_119149
	
		public static string RES_TOK_119150
		{
			get { return RC.GetStr ("RES_TOK_119150"); }
		}//End of Property RES_TOK_119150
	
		public static string RES_TOK_11915
		{
			get { return RC.GetStr ("RES_TOK_11915"); }
		}//End of Property RES_TOK_11915
	
		public static string RES_TOK_11916
		{
			get { return RC.GetStr ("RES_TOK_11916"); }
		}//End of Property RES_TOK_11916
	
		public static string RES_TOK_11917
		{
			get { return RC.GetStr ("RES_TOK_11917"); }
		}//End of Property RES_TOK_11917
	
		public static string RES_TOK_11918
		{
			get { return RC.GetStr ("RES_TOK_11918"); }
		}//End of Property RES_TOK_11918
	
		public static string RES_TOK_11919
		{
			get { return RC.GetStr ("RES_TOK_11919"); }
		}//End of Property RES_TOK_11919
	
		public static string RES_TOK_1192
		{
			get { return RC.GetStr ("RES_TOK_1192"); }
		}//End of Property RES_TOK_1192
	
		public static string RES_TOK_11920
		{
			get { return RC.GetStr ("RES_TOK_11920"); }
		}//End of Property RES_TOK_11920
	
		public static string RES_TOK_11921
		{
			get { return RC.GetStr ("RES_TOK_11921"); }
		}//End of Property RES_TOK_11921
	
		public static string RES_TOK_11922
		{
			get { return RC.GetStr ("RES_TOK_11922"); }
		}//End of Property RES_TOK_11922
	
		public static string RES_TOK_11923
		{
			get { return RC.GetStr ("RES_TOK_11923"); }
		}//End of Property RES_TOK_11923
	
		public static string RES_TOK_11924
		{
			get { return RC.GetStr ("RES_TOK_11924"); }
		}//End of Property RES_TOK_11924
	
		public static string RES_TOK_11925
		{
			get { return RC.GetStr ("RES_TOK_11925"); }
		}//End of Property RES_TOK_11925
	
		public static string RES_TOK_11926
		{
			get { return RC.GetStr ("RES_TOK_11926"); }
		}//End of Property RES_TOK_11926
	
		public static string RES_TOK_11927
		{
			get { return RC.GetStr ("RES_TOK_11927"); }
		}//End of Property RES_TOK_11927
	
		public static string RES_TOK_11928
		{
			get { return RC.GetStr ("RES_TOK_11928"); }
		}//End of Property RES_TOK_11928
	
		public static string RES_TOK_11929
		{
			get { return RC.GetStr ("RES_TOK_11929"); }
		}//End of Property RES_TOK_11929
	
		public static string RES_TOK_1193
		{
			get { return RC.GetStr ("RES_TOK_1193"); }
		}//End of Property RES_TOK_1193
	
		public static string RES_TOK_11930
		{
			get { return RC.GetStr ("RES_TOK_11930"); }
		}//End of Property RES_TOK_11930
	
		public static string RES_TOK_11931
		{
			get { return RC.GetStr ("RES_TOK_11931"); }
		}//End of Property RES_TOK_11931
	
		public static string RES_TOK_11932
		{
			get { return RC.GetStr ("RES_TOK_11932"); }
		}//End of Property RES_TOK_11932
	
		public static string RES_TOK_11933
		{
			get { return RC.GetStr ("RES_TOK_11933"); }
		}//End of Property RES_TOK_11933
	
		public static string RES_TOK_11934
		{
			get { return RC.GetStr ("RES_TOK_11934"); }
		}//End of Property RES_TOK_11934
	
		public static string RES_TOK_11935
		{
			get { return RC.GetStr ("RES_TOK_11935"); }
		}//End of Property RES_TOK_11935
	
		public static string RES_TOK_11936
		{
			get { return RC.GetStr ("RES_TOK_11936"); }
		}//End of Property RES_TOK_11936
	
		public static string RES_TOK_11937
		{
			get { return RC.GetStr ("RES_TOK_11937"); }
		}//End of Property RES_TOK_11937
	
		public static string RES_TOK_11938
		{
			get { return RC.GetStr ("RES_TOK_11938"); }
		}//End of Property RES_TOK_11938
	
		public static string RES_TOK_11939
		{
			get { return RC.GetStr ("RES_TOK_11939"); }
		}//End of Property RES_TOK_11939
	
		public static string RES_TOK_1194
		{
			get { return RC.GetStr ("RES_TOK_1194"); }
		}//End of Property RES_TOK_1194
	
		public static string RES_TOK_11940
		{
			get { return RC.GetStr ("RES_TOK_11940"); }
		}//End of Property RES_TOK_11940
	
		public static string RES_TOK_11941
		{
			get { return RC.GetStr ("RES_TOK_11941"); }
		}//End of Property RES_TOK_11941
	
		public static string RES_TOK_11942
		{
			get { return RC.GetStr ("RES_TOK_11942"); }
		}//End of Property RES_TOK_11942
	
		public static string RES_TOK_11943
		{
			get { return RC.GetStr ("RES_TOK_11943"); }
		}//End of Property RES_TOK_11943
	
		public static string RES_TOK_11945
		{
			get { return RC.GetStr ("RES_TOK_11945"); }
		}//End of Property RES_TOK_11945
	
		public static string RES_TOK_11946
		{
			get { return RC.GetStr ("RES_TOK_11946"); }
		}//End of Property RES_TOK_11946
	
		public static string RES_TOK_11947
		{
			get { return RC.GetStr ("RES_TOK_11947"); }
		}//End of Property RES_TOK_11947
	
		public static string RES_TOK_11948
		{
			get { return RC.GetStr ("RES_TOK_11948"); }
		}//End of Property RES_TOK_11948
	
		public static string RES_TOK_11949
		{
			get { return RC.GetStr ("RES_TOK_11949"); }
		}//End of Property RES_TOK_11949
	
		public static string RES_TOK_1195
		{
			get { return RC.GetStr ("RES_TOK_1195"); }
		}//End of Property RES_TOK_1195
	
		public static string RES_TOK_11950
		{
			get { return RC.GetStr ("RES_TOK_11950"); }
		}//End of Property RES_TOK_11950
	
		public static string RES_TOK_11951
		{
			get { return RC.GetStr ("RES_TOK_11951"); }
		}//End of Property RES_TOK_11951
	
		public static string RES_TOK_11952
		{
			get { return RC.GetStr ("RES_TOK_11952"); }
		}//End of Property RES_TOK_11952
	
		public static string RES_TOK_11953
		{
			get { return RC.GetStr ("RES_TOK_11953"); }
		}//End of Property RES_TOK_11953
	
		public static string RES_TOK_11954
		{
			get { return RC.GetStr ("RES_TOK_11954"); }
		}//End of Property RES_TOK_11954
	
		public static string RES_TOK_11955
		{
			get { return RC.GetStr ("RES_TOK_11955"); }
		}//End of Property RES_TOK_11955
	
		public static string RES_TOK_11956
		{
			get { return RC.GetStr ("RES_TOK_11956"); }
		}//End of Property RES_TOK_11956
	
		public static string RES_TOK_11957
		{
			get { return RC.GetStr ("RES_TOK_11957"); }
		}//End of Property RES_TOK_11957
	
		public static string RES_TOK_11958
		{
			get { return RC.GetStr ("RES_TOK_11958"); }
		}//End of Property RES_TOK_11958
	
		public static string RES_TOK_11959
		{
			get { return RC.GetStr ("RES_TOK_11959"); }
		}//End of Property RES_TOK_11959
	
		public static string RES_TOK_1196
		{
			get { return RC.GetStr ("RES_TOK_1196"); }
		}//End of Property RES_TOK_1196
	
		public static string RES_TOK_11960
		{
			get { return RC.GetStr ("RES_TOK_11960"); }
		}//End of Property RES_TOK_11960
	
		public static string RES_TOK_11961
		{
			get { return RC.GetStr ("RES_TOK_11961"); }
		}//End of Property RES_TOK_11961
	
		public static string RES_TOK_11962
		{
			get { return RC.GetStr ("RES_TOK_11962"); }
		}//End of Property RES_TOK_11962
	
		public static string RES_TOK_11963
		{
			get { return RC.GetStr ("RES_TOK_11963"); }
		}//End of Property RES_TOK_11963
	
		public static string RES_TOK_11964
		{
			get { return RC.GetStr ("RES_TOK_11964"); }
		}//End of Property RES_TOK_11964
	
		public static string RES_TOK_11965
		{
			get { return RC.GetStr ("RES_TOK_11965"); }
		}//End of Property RES_TOK_11965
	
		public static string RES_TOK_11966
		{
			get { return RC.GetStr ("RES_TOK_11966"); }
		}//End of Property RES_TOK_11966
	
		public static string RES_TOK_11967
		{
			get { return RC.GetStr ("RES_TOK_11967"); }
		}//End of Property RES_TOK_11967
	
		public static string RES_TOK_11968
		{
			get { return RC.GetStr ("RES_TOK_11968"); }
		}//End of Property RES_TOK_11968
	
		public static string RES_TOK_11969
		{
			get { return RC.GetStr ("RES_TOK_11969"); }
		}//End of Property RES_TOK_11969
	
		public static string RES_TOK_1197
		{
			get { return RC.GetStr ("RES_TOK_1197"); }
		}//End of Property RES_TOK_1197
	
		public static string RES_TOK_11970
		{
			get { return RC.GetStr ("RES_TOK_11970"); }
		}//End of Property RES_TOK_11970
	
		public static string RES_TOK_11971
		{
			get { return RC.GetStr ("RES_TOK_11971"); }
		}//End of Property RES_TOK_11971
	
		public static string RES_TOK_11972
		{
			get { return RC.GetStr ("RES_TOK_11972"); }
		}//End of Property RES_TOK_11972
	
		public static string RES_TOK_11974
		{
			get { return RC.GetStr ("RES_TOK_11974"); }
		}//End of Property RES_TOK_11974
	
		public static string RES_TOK_11975
		{
			get { return RC.GetStr ("RES_TOK_11975"); }
		}//End of Property RES_TOK_11975
	
		public static string RES_TOK_11977
		{
			get { return RC.GetStr ("RES_TOK_11977"); }
		}//End of Property RES_TOK_11977
	
		public static string RES_TOK_11978
		{
			get { return RC.GetStr ("RES_TOK_11978"); }
		}//End of Property RES_TOK_11978
	
		public static string RES_TOK_11979
		{
			get { return RC.GetStr ("RES_TOK_11979"); }
		}//End of Property RES_TOK_11979
	
		public static string RES_TOK_1198
		{
			get { return RC.GetStr ("RES_TOK_1198"); }
		}//End of Property RES_TOK_1198
	
		public static string RES_TOK_11980
		{
			get { return RC.GetStr ("RES_TOK_11980"); }
		}//End of Property RES_TOK_11980
	
		public static string RES_TOK_11981
		{
			get { return RC.GetStr ("RES_TOK_11981"); }
		}//End of Property RES_TOK_11981
	
		public static string RES_TOK_11982
		{
			get { return RC.GetStr ("RES_TOK_11982"); }
		}//End of Property RES_TOK_11982
	
		public static string RES_TOK_11983
		{
			get { return RC.GetStr ("RES_TOK_11983"); }
		}//End of Property RES_TOK_11983
	
		public static string RES_TOK_11984
		{
			get { return RC.GetStr ("RES_TOK_11984"); }
		}//End of Property RES_TOK_11984
	
		public static string RES_TOK_11985
		{
			get { return RC.GetStr ("RES_TOK_11985"); }
		}//End of Property RES_TOK_11985
	
		public static string RES_TOK_11986
		{
			get { return RC.GetStr ("RES_TOK_11986"); }
		}//End of Property RES_TOK_11986
	
		public static string RES_TOK_11988
		{
			get { return RC.GetStr ("RES_TOK_11988"); }
		}//End of Property RES_TOK_11988
	
		public static string RES_TOK_11989
		{
			get { return RC.GetStr ("RES_TOK_11989"); }
		}//End of Property RES_TOK_11989
	
		public static string RES_TOK_1199
		{
			get { return RC.GetStr ("RES_TOK_1199"); }
		}//End of Property RES_TOK_1199
	
		public static string RES_TOK_11990
		{
			get { return RC.GetStr ("RES_TOK_11990"); }
		}//End of Property RES_TOK_11990
	
		public static string RES_TOK_11991
		{
			get { return RC.GetStr ("RES_TOK_11991"); }
		}//End of Property RES_TOK_11991
	
		public static string RES_TOK_11992
		{
			get { return RC.GetStr ("RES_TOK_11992"); }
		}//End of Property RES_TOK_11992
	
		public static string RES_TOK_11993
		{
			get { return RC.GetStr ("RES_TOK_11993"); }
		}//End of Property RES_TOK_11993
	
		public static string RES_TOK_11994
		{
			get { return RC.GetStr ("RES_TOK_11994"); }
		}//End of Property RES_TOK_11994
	
		public static string RES_TOK_11995
		{
			get { return RC.GetStr ("RES_TOK_11995"); }
		}//End of Property RES_TOK_11995
	
		public static string RES_TOK_11996
		{
			get { return RC.GetStr ("RES_TOK_11996"); }
		}//End of Property RES_TOK_11996
	
		public static string RES_TOK_11997
		{
			get { return RC.GetStr ("RES_TOK_11997"); }
		}//End of Property RES_TOK_11997
	
		public static string RES_TOK_11998
		{
			get { return RC.GetStr ("RES_TOK_11998"); }
		}//End of Property RES_TOK_11998
	
		public static string RES_TOK_11999
		{
			get { return RC.GetStr ("RES_TOK_11999"); }
		}//End of Property RES_TOK_11999
	
		/// <summary>
		/// RES_TOK_12 sorts after every key that begins RES_TOK_11, since its second digit 2 is
		/// higher than 1. It comes before RES_TOK_120 because it is a prefix of that key.
		/// </summary>
		public static string RES_TOK_12
		{
			get { return RC.GetStr ("RES_TOK_12"); }
		}//End of Property RES_TOK_12
	
		public static string RES_TOK_120
		{
			get { return RC.GetStr ("RES_TOK_120"); }
		}//End of Property RES_TOK_120
	
		public static string RES_TOK_1200
		{
			get { return RC.GetStr ("RES_TOK_1200"); }
		}//End of Property RES_TOK_1200
	
		public static string RES_TOK_12000
		{
			get { return RC.GetStr ("RES_TOK_12000"); }
		}//End of Property RES_TOK_12000
	
		public static string RES_TOK_12001
		{
			get { return RC.GetStr ("RES_TOK_12001"); }
		}//End of Property RES_TOK_12001
	
		public static string RES_TOK_12002
		{
			get { return RC.GetStr ("RES_TOK_12002"); }
		}//End of Property RES_TOK_12002
	
		public static string RES_TOK_12003
		{
			get { return RC.GetStr ("RES_TOK_12003"); }
		}//End of Property RES_TOK_12003
	
		public static string RES_TOK_12004
		{
			get { return RC.GetStr ("RES_TOK_12004"); }
		}//End of Property RES_TOK_12004
	
		public static string RES_TOK_12005
		{
			get { return RC.GetStr ("RES_TOK_12005"); }
		}//End of Property RES_TOK_12005
	
		public static string RES_TOK_12006
		{
			get { return RC.GetStr ("RES_TOK_12006"); }
		}//End of Property RES_TOK_12006
	
		public static string RES_TOK_12007
		{
			get { return RC.GetStr ("RES_TOK_12007"); }
		}//End of Property RES_TOK_12007
	
		public static string RES_TOK_12008
		{
			get { return RC.GetStr ("RES_TOK_12008"); }
		}//End of Property RES_TOK_12008
	
		public static string RES_TOK_12009
		{
			get { return RC.GetStr ("RES_TOK_12009"); }
		}//End of Property RES_TOK_12009
	
		public static string RES_TOK_1201
		{
			get { return RC.GetStr ("RES_TOK_1201"); }
		}//End of Property RES_TOK_1201
	
		public static string RES_TOK_12010
		{
			get { return RC.GetStr ("RES_TOK_12010"); }
		}//End of Property RES_TOK_12010
	
		public static string RES_TOK_12011
		{
			get { return RC.GetStr ("RES_TOK_12011"); }
		}//End of Property RES_TOK_12011
	
		public static string RES_TOK_12012
		{
			get { return RC.GetStr ("RES_TOK_12012"); }
		}//End of Property RES_TOK_12012
	
		public static string RES_TOK_12013
		{
			get { return RC.GetStr ("RES_TOK_12013"); }
		}//End of Property RES_TOK_12013
	
		public static string RES_TOK_12014
		{
			get { return RC.GetStr ("RES_TOK_12014"); }
		}//End of Property RES_TOK_12014
	
		public static string RES_TOK_12015
		{
			get { return RC.GetStr ("RES_TOK_12015"); }
		}//End of Property RES_TOK_12015
	
		public static string RES_TOK_12016
		{
			get { return RC.GetStr ("RES_TOK_12016"); }
		}//End of Property RES_TOK_12016
	
		public static string RES_TOK_12017
		{
			get { return RC.GetStr ("RES_TOK_12017"); }
		}//End of Property RES_TOK_12017
	
		public static string RES_TOK_12018
		{
			get { return RC.GetStr ("RES_TOK_12018"); }
		}//End of Property RES_TOK_12018
	
		public static string RES_TOK_12019
		{
			get { return RC.GetStr ("RES_TOK_12019"); }
		}//End of Property RES_TOK_12019
	
		public static string RES_TOK_1202
		{
			get { return RC.GetStr ("RES_TOK_1202"); }
		}//End of Property RES_TOK_1202
	
		public static string RES_TOK_12020
		{
			get { return RC.GetStr ("RES_TOK_12020"); }
		}//End of Property RES_TOK_12020
	}//End of Class RS
}//End of Namespace Jalterel.Core.ResourceStrings.Report
