/*
 * Exposes a block of read-only static string properties on RS, each named RES_TOK followed by a
 * number. Each getter passes its own name, as a string key, to RC.GetStr and returns that call's
 * result unchanged. RS holds no fields and caches nothing, so every read makes a fresh call, and
 * the properties can be read in any order with no setup first. Members are sorted by comparing
 * their names as text, not as numbers. That is why shorter numbers such as RES_TOK_1181 and
 * RES_TOK_119 sit among the five-digit ones.
 */
namespace Core.Rpt.Res
{
  using Core.Sys;
  
  #region Resource Table
  public static partial class RS
  {
    /// <summary>
    /// The NotNull attribute here, as on every property below, is metadata for tools and analyzers.
    /// In the shown code nothing at run time checks the value RC.GetStr returns before it reaches
    /// the caller.
    /// </summary>
    [NotNull]
    public static string RES_TOK_11809
    {
      // The key is a plain string literal equal to the property name, so the compiler does not
      // link the two. Renaming the property leaves this key as it was, and a typo in the literal
      // still compiles.
      get { return RC.GetStr("RES_TOK_11809"); }
    }
    
    /// <summary>
    /// This entry follows RES_TOK_11809 because names are ordered as text: comparing "11809" with
    /// "1181", the first three characters match, then '0' comes before '1'. It precedes
    /// RES_TOK_11810 because "1181" is a prefix of "11810", and the shorter string sorts first.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1181
    {
      // Like every getter in RS, this one keeps no copy of the result, so each read of
      // RES_TOK_1181 makes a new RC.GetStr call and the caller sees whatever that call returns at
      // that moment.
      get { return RC.GetStr("RES_TOK_1181"); }
    }
    
    [NotNull]
    public static string RES_TOK_11810
    {
      // Only a get accessor is declared, so callers cannot assign RES_TOK_11810. The value they
      // see can differ only through what RC.GetStr returns for the key "RES_TOK_11810".
      get { return RC.GetStr("RES_TOK_11810"); }
    }
    
    [NotNull]
    public static string RES_TOK_11811
    {
      // The getter has no try or catch, so any exception thrown inside RC.GetStr for
      // "RES_TOK_11811" passes straight to the code reading this property.
      get { return RC.GetStr("RES_TOK_11811"); }
    }
    
    [NotNull]
    public static string RES_TOK_11812
    {
      get { return RC.GetStr("RES_TOK_11812"); }
    }
    
    [NotNull]
    public static string RES_TOK_11813
    {
      get { return RC.GetStr("RES_TOK_11813"); }
    }
    
    [NotNull]
    public static string RES_TOK_11814
    {
      // Because RS is a static class, properties such as RES_TOK_11814 are read through the type
      // name, and no instance or initialization call is needed before the first read.
      get { return RC.GetStr("RES_TOK_11814"); }
    }
    
    [NotNull]
    public static string RES_TOK_11815
    {
      get { return RC.GetStr("RES_TOK_11815"); }
    }
    
    [NotNull]
    public static string RES_TOK_11816
    {
      get { return RC.GetStr("RES_TOK_11816"); }
    }
    
    [NotNull]
    public static string RES_TOK_11817
    {
      get { return RC.GetStr("RES_TOK_11817"); }
    }
    
    [NotNull]
    public static string RES_TOK_11818
    {
      get { return RC.GetStr("RES_TOK_11818"); }
    }
    
    [NotNull]
    public static string RES_TOK_11819
    {
      get { return RC.GetStr("RES_TOK_11819"); }
    }
    
    /// <summary>
    /// RES_TOK_1182 follows RES_TOK_11819 for the same text-order reason as RES_TOK_1181: at the
    /// fourth character '1' is smaller than '2'. It then sorts before "11820" because it is a
    /// prefix of that name.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1182
    {
      // To add an entry, keep the same shape as here: the attribute, a get-only static string
      // property, and a key literal spelled exactly like the property name.
      get { return RC.GetStr("RES_TOK_1182"); }
    }
    
    [NotNull]
    public static string RES_TOK_11820
    {
      get { return RC.GetStr("RES_TOK_11820"); }
    }
    
    [NotNull]
    public static string RES_TOK_11821
    {
      get { return RC.GetStr("RES_TOK_11821"); }
    }
    
    [NotNull]
    public static string RES_TOK_11822
    {
      get { return RC.GetStr("RES_TOK_11822"); }
    }
    
    [NotNull]
    public static string RES_TOK_11823
    {
      get { return RC.GetStr("RES_TOK_11823"); }
    }
    
    [NotNull]
    public static string RES_TOK_11824
    {
      get { return RC.GetStr("RES_TOK_11824"); }
    }
    
    [NotNull]
    public static string RES_TOK_11825
    {
      get { return RC.GetStr("RES_TOK_11825"); }
    }
    
    [NotNull]
    public static string RES_TOK_11826
    {
      get { return RC.GetStr("RES_TOK_11826"); }
    }
    
    [NotNull]
    public static string RES_TOK_11827
    {
      get { return RC.GetStr("RES_TOK_11827"); }
    }
    
    [NotNull]
    public static string RES_TOK_11828
    {
      get { return RC.GetStr("RES_TOK_11828"); }
    }
    
    [NotNull]
    public static string RES_TOK_11829
    {
      get { return RC.GetStr("RES_TOK_11829"); }
    }
    
    /// <summary>
    /// RES_TOK_1183 starts the next group, and the same layout repeats through RES_TOK_1199: each
    /// four-digit name is placed just before the five-digit names that begin with it.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1183
    {
      // The key "RES_TOK_1183" differs from "RES_TOK_11830" only by one trailing digit. A digit
      // dropped from or added to either literal would pass the other property's key to RC.GetStr,
      // with no compile error.
      get { return RC.GetStr("RES_TOK_1183"); }
    }
    
    [NotNull]
    public static string RES_TOK_11830
    {
      get { return RC.GetStr("RES_TOK_11830"); }
    }
    
    [NotNull]
    public static string RES_TOK_11831
    {
      get { return RC.GetStr("RES_TOK_11831"); }
    }
    
    [NotNull]
    public static string RES_TOK_11832
    {
      get { return RC.GetStr("RES_TOK_11832"); }
    }
    
    [NotNull]
    public static string RES_TOK_11833
    {
      get { return RC.GetStr("RES_TOK_11833"); }
    }
    
    [NotNull]
    public static string RES_TOK_11834
    {
      get { return RC.GetStr("RES_TOK_11834"); }
    }
    
    [NotNull]
    public static string RES_TOK_11835
    {
      get { return RC.GetStr("RES_TOK_11835"); }
    }
    
    [NotNull]
    public static string RES_TOK_11836
    {
      get { return RC.GetStr("RES_TOK_11836"); }
    }
    
    [NotNull]
    public static string RES_TOK_11837
    {
      get { return RC.GetStr("RES_TOK_11837"); }
    }
    
    [NotNull]
    public static string RES_TOK_11838
    {
      get { return RC.GetStr("RES_TOK_11838"); }
    }
    
    [NotNull]
    public static string RES_TOK_11839
    {
      get { return RC.GetStr("RES_TOK_11839"); }
    }
    
    [NotNull]
    public static string RES_TOK_1184
    {
      // The call runs on every access, so code that reads RES_TOK_1184 inside a loop makes one
      // RC.GetStr call per iteration. Keep the result in a local if the same value is used
      // throughout.
      get { return RC.GetStr("RES_TOK_1184"); }
    }
    
    [NotNull]
    public static string RES_TOK_11840
    {
      get { return RC.GetStr("RES_TOK_11840"); }
    }
    
    [NotNull]
    public static string RES_TOK_11841
    {
      get { return RC.GetStr("RES_TOK_11841"); }
    }
    
    [NotNull]
    public static string RES_TOK_11842
    {
      get { return RC.GetStr("RES_TOK_11842"); }
    }
    
    [NotNull]
    public static string RES_TOK_11843
    {
      get { return RC.GetStr("RES_TOK_11843"); }
    }
    
    [NotNull]
    public static string RES_TOK_11844
    {
      get { return RC.GetStr("RES_TOK_11844"); }
    }
    
    [NotNull]
    public static string RES_TOK_11845
    {
      get { return RC.GetStr("RES_TOK_11845"); }
    }
    
    [NotNull]
    public static string RES_TOK_11846
    {
      get { return RC.GetStr("RES_TOK_11846"); }
    }
    
    [NotNull]
    public static string RES_TOK_11847
    {
      get { return RC.GetStr("RES_TOK_11847"); }
    }
    
    [NotNull]
    public static string RES_TOK_11848
    {
      get { return RC.GetStr("RES_TOK_11848"); }
    }
    
    [NotNull]
    public static string RES_TOK_11849
    {
      get { return RC.GetStr("RES_TOK_11849"); }
    }
    
    [NotNull]
    public static string RES_TOK_1185
    {
      // As in every getter here, the only input to RC.GetStr is the constant key "RES_TOK_1185".
      // Nothing from the caller, such as arguments or context, reaches the lookup through RS.
      get { return RC.GetStr("RES_TOK_1185"); }
    }
    
    [NotNull]
    public static string RES_TOK_11850
    {
      get { return RC.GetStr("RES_TOK_11850"); }
    }
    
    [NotNull]
    public static string RES_TOK_11851
    {
      get { return RC.GetStr("RES_TOK_11851"); }
    }
    
    [NotNull]
    public static string RES_TOK_11852
    {
      get { return RC.GetStr("RES_TOK_11852"); }
    }
    
    [NotNull]
    public static string RES_TOK_11853
    {
      get { return RC.GetStr("RES_TOK_11853"); }
    }
    
    [NotNull]
    public static string RES_TOK_11854
    {
      get { return RC.GetStr("RES_TOK_11854"); }
    }
    
    [NotNull]
    public static string RES_TOK_11855
    {
      get { return RC.GetStr("RES_TOK_11855"); }
    }
    
    [NotNull]
    public static string RES_TOK_11856
    {
      get { return RC.GetStr("RES_TOK_11856"); }
    }
    
    [NotNull]
    public static string RES_TOK_11857
    {
      get { return RC.GetStr("RES_TOK_11857"); }
    }
    
    [NotNull]
    public static string RES_TOK_11858
    {
      get { return RC.GetStr("RES_TOK_11858"); }
    }
    
    [NotNull]
    public static string RES_TOK_11859
    {
      get { return RC.GetStr("RES_TOK_11859"); }
    }
    
    [NotNull]
    public static string RES_TOK_1186
    {
      // The property name and the key must change together. Editing only the literal
      // "RES_TOK_1186" keeps every caller compiling while they receive what RC.GetStr gives for
      // the new key.
      get { return RC.GetStr("RES_TOK_1186"); }
    }
    
    [NotNull]
    public static string RES_TOK_11860
    {
      get { return RC.GetStr("RES_TOK_11860"); }
    }
    
    [NotNull]
    public static string RES_TOK_11861
    {
      get { return RC.GetStr("RES_TOK_11861"); }
    }
    
    [NotNull]
    public static string RES_TOK_11862
    {
      get { return RC.GetStr("RES_TOK_11862"); }
    }
    
    [NotNull]
    public static string RES_TOK_11863
    {
      get { return RC.GetStr("RES_TOK_11863"); }
    }
    
    [NotNull]
    public static string RES_TOK_11864
    {
      get { return RC.GetStr("RES_TOK_11864"); }
    }
    
    [NotNull]
    public static string RES_TOK_11865
    {
      get { return RC.GetStr("RES_TOK_11865"); }
    }
    
    [NotNull]
    public static string RES_TOK_11866
    {
      get { return RC.GetStr("RES_TOK_11866"); }
    }
    
    [NotNull]
    public static string RES_TOK_11867
    {
      get { return RC.GetStr("RES_TOK_11867"); }
    }
    
    [NotNull]
    public static string RES_TOK_11868
    {
      get { return RC.GetStr("RES_TOK_11868"); }
    }
    
    [NotNull]
    public static string RES_TOK_11869
    {
      get { return RC.GetStr("RES_TOK_11869"); }
    }
    
    [NotNull]
    public static string RES_TOK_1187
    {
      // RES_TOK_1187 sits before RES_TOK_11870 because it is that name's prefix, and after
      // RES_TOK_11869 because at the fourth character '6' is smaller than '7'.
      get { return RC.GetStr("RES_TOK_1187"); }
    }
    
    [NotNull]
    public static string RES_TOK_11870
    {
      get { return RC.GetStr("RES_TOK_11870"); }
    }
    
    [NotNull]
    public static string RES_TOK_11871
    {
      get { return RC.GetStr("RES_TOK_11871"); }
    }
    
    [NotNull]
    public static string RES_TOK_11872
    {
      get { return RC.GetStr("RES_TOK_11872"); }
    }
    
    [NotNull]
    public static string RES_TOK_11873
    {
      get { return RC.GetStr("RES_TOK_11873"); }
    }
    
    [NotNull]
    public static string RES_TOK_11874
    {
      get { return RC.GetStr("RES_TOK_11874"); }
    }
    
    [NotNull]
    public static string RES_TOK_11875
    {
      get { return RC.GetStr("RES_TOK_11875"); }
    }
    
    [NotNull]
    public static string RES_TOK_11876
    {
      get { return RC.GetStr("RES_TOK_11876"); }
    }
    
    [NotNull]
    public static string RES_TOK_11877
    {
      get { return RC.GetStr("RES_TOK_11877"); }
    }
    
    [NotNull]
    public static string RES_TOK_11878
    {
      get { return RC.GetStr("RES_TOK_11878"); }
    }
    
    [NotNull]
    public static string RES_TOK_11879
    {
      get { return RC.GetStr("RES_TOK_11879"); }
    }
    
    [NotNull]
    public static string RES_TOK_1188
    {
      // The result is returned exactly as RC.GetStr produced it. RS does no trimming, formatting
      // or substitution on it, so callers handle any further processing.
      get { return RC.GetStr("RES_TOK_1188"); }
    }
    
    [NotNull]
    public static string RES_TOK_11880
    {
      get { return RC.GetStr("RES_TOK_11880"); }
    }
    
    [NotNull]
    public static string RES_TOK_11881
    {
      get { return RC.GetStr("RES_TOK_11881"); }
    }
    
    [NotNull]
    public static string RES_TOK_11882
    {
      get { return RC.GetStr("RES_TOK_11882"); }
    }
    
    [NotNull]
    public static string RES_TOK_11883
    {
      get { return RC.GetStr("RES_TOK_11883"); }
    }
    
    [NotNull]
    public static string RES_TOK_11884
    {
      get { return RC.GetStr("RES_TOK_11884"); }
    }
    
    [NotNull]
    public static string RES_TOK_11885
    {
      get { return RC.GetStr("RES_TOK_11885"); }
    }
    
    [NotNull]
    public static string RES_TOK_11886
    {
      get { return RC.GetStr("RES_TOK_11886"); }
    }
    
    [NotNull]
    public static string RES_TOK_11887
    {
      get { return RC.GetStr("RES_TOK_11887"); }
    }
    
    [NotNull]
    public static string RES_TOK_11888
    {
      get { return RC.GetStr("RES_TOK_11888"); }
    }
    
    [NotNull]
    public static string RES_TOK_11889
    {
      get { return RC.GetStr("RES_TOK_11889"); }
    }
    
    [NotNull]
    public static string RES_TOK_1189
    {
      // RES_TOK_1189 and RES_TOK_11890 differ only in length. A search on the shorter name also
      // matches the longer ones, so search for the whole word when looking for callers of one
      // entry.
      get { return RC.GetStr("RES_TOK_1189"); }
    }
    
    [NotNull]
    public static string RES_TOK_11890
    {
      get { return RC.GetStr("RES_TOK_11890"); }
    }
    
    [NotNull]
    public static string RES_TOK_11891
    {
      get { return RC.GetStr("RES_TOK_11891"); }
    }
    
    [NotNull]
    public static string RES_TOK_11892
    {
      get { return RC.GetStr("RES_TOK_11892"); }
    }
    
    [NotNull]
    public static string RES_TOK_11893
    {
      get { return RC.GetStr("RES_TOK_11893"); }
    }
    
    [NotNull]
    public static string RES_TOK_11894
    {
      get { return RC.GetStr("RES_TOK_11894"); }
    }
    
    [NotNull]
    public static string RES_TOK_11895
    {
      get { return RC.GetStr("RES_TOK_11895"); }
    }
    
    [NotNull]
    public static string RES_TOK_11896
    {
      get { return RC.GetStr("RES_TOK_11896"); }
    }
    
    [NotNull]
    public static string RES_TOK_11897
    {
      get { return RC.GetStr("RES_TOK_11897"); }
    }
    
    [NotNull]
    public static string RES_TOK_11898
    {
      get { return RC.GetStr("RES_TOK_11898"); }
    }
    
    [NotNull]
    public static string RES_TOK_11899
    {
      get { return RC.GetStr("RES_TOK_11899"); }
    }
    
    /// <summary>
    /// RES_TOK_119 sits between RES_TOK_11899 and RES_TOK_1190. Against "11899" its third character
    /// '9' is larger than '8', so it comes after. Against "1190" it is a prefix, so it comes
    /// before.
    /// </summary>
    [NotNull]
    public static string RES_TOK_119
    {
      // The three-digit key "RES_TOK_119" is passed to RC.GetStr exactly like the longer ones.
      // Nothing in RS checks a key's length, digits or format.
      get { return RC.GetStr("RES_TOK_119"); }
    }
    
    [NotNull]
    public static string RES_TOK_1190
    {
      // RES_TOK_1190 begins the run in which the four-digit names 1190 to 1199 are interleaved
      // with the five-digit names from 11900 to 11993, each placed right before the names that
      // extend it.
      get { return RC.GetStr("RES_TOK_1190"); }
    }
    
    [NotNull]
    public static string RES_TOK_11900
    {
      get { return RC.GetStr("RES_TOK_11900"); }
    }
    
    [NotNull]
    public static string RES_TOK_11901
    {
      get { return RC.GetStr("RES_TOK_11901"); }
    }
    
    [NotNull]
    public static string RES_TOK_11902
    {
      get { return RC.GetStr("RES_TOK_11902"); }
    }
    
    [NotNull]
    public static string RES_TOK_11903
    {
      get { return RC.GetStr("RES_TOK_11903"); }
    }
    
    [NotNull]
    public static string RES_TOK_11904
    {
      get { return RC.GetStr("RES_TOK_11904"); }
    }
    
    [NotNull]
    public static string RES_TOK_11905
    {
      get { return RC.GetStr("RES_TOK_11905"); }
    }
    
    [NotNull]
    public static string RES_TOK_11906
    {
      get { return RC.GetStr("RES_TOK_11906"); }
    }
    
    [NotNull]
    public static string RES_TOK_11907
    {
      get { return RC.GetStr("RES_TOK_11907"); }
    }
    
    [NotNull]
    public static string RES_TOK_11908
    {
      get { return RC.GetStr("RES_TOK_11908"); }
    }
    
    [NotNull]
    public static string RES_TOK_11909
    {
      get { return RC.GetStr("RES_TOK_11909"); }
    }
    
    [NotNull]
    public static string RES_TOK_1191
    {
      // Like the other getters, RES_TOK_1191 has block form with a single return statement. Its
      // behaviour is fully set by the literal passed to RC.GetStr.
      get { return RC.GetStr("RES_TOK_1191"); }
    }
    
    [NotNull]
    public static string RES_TOK_11910
    {
      get { return RC.GetStr("RES_TOK_11910"); }
    }
    
    [NotNull]
    public static string RES_TOK_11911
    {
      get { return RC.GetStr("RES_TOK_11911"); }
    }
    
    [NotNull]
    public static string RES_TOK_11912
    {
      get { return RC.GetStr("RES_TOK_11912"); }
    }
    
    [NotNull]
    public static string RES_TOK_11913
    {
      get { return RC.GetStr("RES_TOK_11913"); }
    }
    
    [NotNull]
    public static string RES_TOK_11914
    {
      get { return RC.GetStr("RES_TOK_11914"); }
    }
    
    [NotNull]
    public static string RES_TOK_11915
    {
      get { return RC.GetStr("RES_TOK_11915"); }
    }
    
    [NotNull]
    public static string RES_TOK_11916
    {
      get { return RC.GetStr("RES_TOK_11916"); }
    }
    
    [NotNull]
    public static string RES_TOK_11917
    {
      get { return RC.GetStr("RES_TOK_11917"); }
    }
    
    [NotNull]
    public static string RES_TOK_11918
    {
      get { return RC.GetStr("RES_TOK_11918"); }
    }
    
    [NotNull]
    public static string RES_TOK_11919
    {
      get { return RC.GetStr("RES_TOK_11919"); }
    }
    
    [NotNull]
    public static string RES_TOK_1192
    {
      // The key literal is compared by RC.GetStr, not by RS, so whether "RES_TOK_1192" is matched
      // case-sensitively or not cannot be decided from the code here. Keep the exact casing used
      // in the property name.
      get { return RC.GetStr("RES_TOK_1192"); }
    }
    
    [NotNull]
    public static string RES_TOK_11920
    {
      get { return RC.GetStr("RES_TOK_11920"); }
    }
    
    [NotNull]
    public static string RES_TOK_11921
    {
      get { return RC.GetStr("RES_TOK_11921"); }
    }
    
    [NotNull]
    public static string RES_TOK_11922
    {
      get { return RC.GetStr("RES_TOK_11922"); }
    }
    
    [NotNull]
    public static string RES_TOK_11923
    {
      get { return RC.GetStr("RES_TOK_11923"); }
    }
    
    [NotNull]
    public static string RES_TOK_11924
    {
      get { return RC.GetStr("RES_TOK_11924"); }
    }
    
    [NotNull]
    public static string RES_TOK_11925
    {
      get { return RC.GetStr("RES_TOK_11925"); }
    }
    
    [NotNull]
    public static string RES_TOK_11926
    {
      get { return RC.GetStr("RES_TOK_11926"); }
    }
    
    [NotNull]
    public static string RES_TOK_11927
    {
      get { return RC.GetStr("RES_TOK_11927"); }
    }
    
    [NotNull]
    public static string RES_TOK_11928
    {
      get { return RC.GetStr("RES_TOK_11928"); }
    }
    
    [NotNull]
    public static string RES_TOK_11929
    {
      get { return RC.GetStr("RES_TOK_11929"); }
    }
    
    [NotNull]
    public static string RES_TOK_1193
    {
      // The order of members has no effect at run time; C# accepts them in any order. The text
      // order only helps a reader find a key such as RES_TOK_1193 by scanning.
      get { return RC.GetStr("RES_TOK_1193"); }
    }
    
    [NotNull]
    public static string RES_TOK_11930
    {
      get { return RC.GetStr("RES_TOK_11930"); }
    }
    
    [NotNull]
    public static string RES_TOK_11931
    {
      get { return RC.GetStr("RES_TOK_11931"); }
    }
    
    [NotNull]
    public static string RES_TOK_11932
    {
      get { return RC.GetStr("RES_TOK_11932"); }
    }
    
    [NotNull]
    public static string RES_TOK_11933
    {
      get { return RC.GetStr("RES_TOK_11933"); }
    }
    
    [NotNull]
    public static string RES_TOK_11934
    {
      get { return RC.GetStr("RES_TOK_11934"); }
    }
    
    [NotNull]
    public static string RES_TOK_11935
    {
      get { return RC.GetStr("RES_TOK_11935"); }
    }
    
    [NotNull]
    public static string RES_TOK_11936
    {
      get { return RC.GetStr("RES_TOK_11936"); }
    }
    
    [NotNull]
    public static string RES_TOK_11937
    {
      get { return RC.GetStr("RES_TOK_11937"); }
    }
    
    [NotNull]
    public static string RES_TOK_11938
    {
      get { return RC.GetStr("RES_TOK_11938"); }
    }
    
    [NotNull]
    public static string RES_TOK_11939
    {
      get { return RC.GetStr("RES_TOK_11939"); }
    }
    
    [NotNull]
    public static string RES_TOK_1194
    {
      // Reading RES_TOK_1194 twice need not give the same object, since each read is a separate
      // RC.GetStr call. Compare the strings by value, not by reference.
      get { return RC.GetStr("RES_TOK_1194"); }
    }
    
    [NotNull]
    public static string RES_TOK_11940
    {
      get { return RC.GetStr("RES_TOK_11940"); }
    }
    
    [NotNull]
    public static string RES_TOK_11941
    {
      get { return RC.GetStr("RES_TOK_11941"); }
    }
    
    [NotNull]
    public static string RES_TOK_11942
    {
      get { return RC.GetStr("RES_TOK_11942"); }
    }
    
    [NotNull]
    public static string RES_TOK_11943
    {
      get { return RC.GetStr("RES_TOK_11943"); }
    }
    
    [NotNull]
    public static string RES_TOK_11945
    {
      get { return RC.GetStr("RES_TOK_11945"); }
    }
    
    [NotNull]
    public static string RES_TOK_11946
    {
      get { return RC.GetStr("RES_TOK_11946"); }
    }
    
    [NotNull]
    public static string RES_TOK_11947
    {
      get { return RC.GetStr("RES_TOK_11947"); }
    }
    
    [NotNull]
    public static string RES_TOK_11948
    {
      get { return RC.GetStr("RES_TOK_11948"); }
    }
    
    [NotNull]
    public static string RES_TOK_11949
    {
      get { return RC.GetStr("RES_TOK_11949"); }
    }
    
    [NotNull]
    public static string RES_TOK_1195
    {
      // RES_TOK_1195 follows RES_TOK_11949 and precedes RES_TOK_11950: "1194..." is smaller at the
      // fourth character, and "1195" is a prefix of "11950".
      get { return RC.GetStr("RES_TOK_1195"); }
    }
    
    [NotNull]
    public static string RES_TOK_11950
    {
      get { return RC.GetStr("RES_TOK_11950"); }
    }
    
    [NotNull]
    public static string RES_TOK_11951
    {
      get { return RC.GetStr("RES_TOK_11951"); }
    }
    
    [NotNull]
    public static string RES_TOK_11952
    {
      get { return RC.GetStr("RES_TOK_11952"); }
    }
    
    [NotNull]
    public static string RES_TOK_11953
    {
      get { return RC.GetStr("RES_TOK_11953"); }
    }
    
    [NotNull]
    public static string RES_TOK_11954
    {
      get { return RC.GetStr("RES_TOK_11954"); }
    }
    
    [NotNull]
    public static string RES_TOK_11955
    {
      get { return RC.GetStr("RES_TOK_11955"); }
    }
    
    [NotNull]
    public static string RES_TOK_11956
    {
      get { return RC.GetStr("RES_TOK_11956"); }
    }
    
    [NotNull]
    public static string RES_TOK_11957
    {
      get { return RC.GetStr("RES_TOK_11957"); }
    }
    
    [NotNull]
    public static string RES_TOK_11958
    {
      get { return RC.GetStr("RES_TOK_11958"); }
    }
    
    [NotNull]
    public static string RES_TOK_11959
    {
      get { return RC.GetStr("RES_TOK_11959"); }
    }
    
    [NotNull]
    public static string RES_TOK_1196
    {
      // A getter that declares no setter and no backing field, like this one for RES_TOK_1196,
      // adds no static initialization to RS. Loading the class triggers no RC.GetStr calls until a
      // property is read.
      get { return RC.GetStr("RES_TOK_1196"); }
    }
    
    [NotNull]
    public static string RES_TOK_11960
    {
      get { return RC.GetStr("RES_TOK_11960"); }
    }
    
    [NotNull]
    public static string RES_TOK_11961
    {
      get { return RC.GetStr("RES_TOK_11961"); }
    }
    
    [NotNull]
    public static string RES_TOK_11962
    {
      get { return RC.GetStr("RES_TOK_11962"); }
    }
    
    [NotNull]
    public static string RES_TOK_11963
    {
      get { return RC.GetStr("RES_TOK_11963"); }
    }
    
    [NotNull]
    public static string RES_TOK_11964
    {
      get { return RC.GetStr("RES_TOK_11964"); }
    }
    
    [NotNull]
    public static string RES_TOK_11965
    {
      get { return RC.GetStr("RES_TOK_11965"); }
    }
    
    [NotNull]
    public static string RES_TOK_11966
    {
      get { return RC.GetStr("RES_TOK_11966"); }
    }
    
    [NotNull]
    public static string RES_TOK_11967
    {
      get { return RC.GetStr("RES_TOK_11967"); }
    }
    
    [NotNull]
    public static string RES_TOK_11968
    {
      get { return RC.GetStr("RES_TOK_11968"); }
    }
    
    [NotNull]
    public static string RES_TOK_11969
    {
      get { return RC.GetStr("RES_TOK_11969"); }
    }
    
    [NotNull]
    public static string RES_TOK_1197
    {
      // For RES_TOK_1197 the key is the same literal text as the property name. Tools that list
      // the keys RS uses can read them straight from these GetStr arguments.
      get { return RC.GetStr("RES_TOK_1197"); }
    }
    
    [NotNull]
    public static string RES_TOK_11970
    {
      get { return RC.GetStr("RES_TOK_11970"); }
    }
    
    [NotNull]
    public static string RES_TOK_11971
    {
      get { return RC.GetStr("RES_TOK_11971"); }
    }
    
    [NotNull]
    public static string RES_TOK_11972
    {
      get { return RC.GetStr("RES_TOK_11972"); }
    }
    
    [NotNull]
    public static string RES_TOK_11974
    {
      get { return RC.GetStr("RES_TOK_11974"); }
    }
    
    [NotNull]
    public static string RES_TOK_11975
    {
      get { return RC.GetStr("RES_TOK_11975"); }
    }
    
    [NotNull]
    public static string RES_TOK_11977
    {
      get { return RC.GetStr("RES_TOK_11977"); }
    }
    
    [NotNull]
    public static string RES_TOK_11978
    {
      get { return RC.GetStr("RES_TOK_11978"); }
    }
    
    [NotNull]
    public static string RES_TOK_11979
    {
      get { return RC.GetStr("RES_TOK_11979"); }
    }
    
    [NotNull]
    public static string RES_TOK_1198
    {
      // RES_TOK_1198 follows RES_TOK_11979 because '7' is smaller than '8' at the fourth
      // character. It precedes RES_TOK_11980 because it is that name's prefix.
      get { return RC.GetStr("RES_TOK_1198"); }
    }
    
    [NotNull]
    public static string RES_TOK_11980
    {
      get { return RC.GetStr("RES_TOK_11980"); }
    }
    
    [NotNull]
    public static string RES_TOK_11981
    {
      get { return RC.GetStr("RES_TOK_11981"); }
    }
    
    [NotNull]
    public static string RES_TOK_11982
    {
      get { return RC.GetStr("RES_TOK_11982"); }
    }
    
    [NotNull]
    public static string RES_TOK_11983
    {
      get { return RC.GetStr("RES_TOK_11983"); }
    }
    
    [NotNull]
    public static string RES_TOK_11984
    {
      get { return RC.GetStr("RES_TOK_11984"); }
    }
    
    [NotNull]
    public static string RES_TOK_11985
    {
      get { return RC.GetStr("RES_TOK_11985"); }
    }
    
    [NotNull]
    public static string RES_TOK_11986
    {
      get { return RC.GetStr("RES_TOK_11986"); }
    }
    
    [NotNull]
    public static string RES_TOK_11988
    {
      get { return RC.GetStr("RES_TOK_11988"); }
    }
    
    [NotNull]
    public static string RES_TOK_11989
    {
      get { return RC.GetStr("RES_TOK_11989"); }
    }
    
    [NotNull]
    public static string RES_TOK_1199
    {
      // RES_TOK_1199 is the last four-digit entry here. It is placed before RES_TOK_11990, which
      // it prefixes, and after RES_TOK_11989.
      get { return RC.GetStr("RES_TOK_1199"); }
    }
    
    [NotNull]
    public static string RES_TOK_11990
    {
      get { return RC.GetStr("RES_TOK_11990"); }
    }
    
    [NotNull]
    public static string RES_TOK_11991
    {
      get { return RC.GetStr("RES_TOK_11991"); }
    }
    
    [NotNull]
    public static string RES_TOK_11992
    {
      get { return RC.GetStr("RES_TOK_11992"); }
    }
    
    [NotNull]
    public static string RES_TOK_11993
    {
      // RES_TOK_11993 ends the class. A new name such as RES_TOK_11994 would go after it, since
      // "11993" is smaller than "11994" at the last character. The same key-equals-name pattern
      // applies.
      get { return RC.GetStr("RES_TOK_11993"); }
    }
  }
  #endregion
}
