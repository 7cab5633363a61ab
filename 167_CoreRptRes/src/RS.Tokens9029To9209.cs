using Core.Sys;

namespace Core.Rpt.Res {

  public static partial class RS {

    /// <summary>
    /// Every property in this partial class follows one pattern: its getter passes a key string to
    /// RC.GetStr and returns the result. Nothing here caches the result, so each read performs a
    /// fresh lookup. The key is a plain literal that the compiler never checks against the resource
    /// store. It must stay exactly equal to the entry's name, and by convention also to the
    /// property name. If the property is renamed, change the literal only if the stored entry is
    /// renamed too.
    /// </summary>
    [NotNull]
    public static string RES_TOK_9029=>RC.GetStr ("RES_TOK_9029");
    /// <summary>
    /// Entries are listed in ordinal string order of their keys, not numeric order. That is why
    /// "RES_TOK_903" comes right after "RES_TOK_9029": comparing character by character, '3' sorts
    /// after '2' once the common prefix "RES_TOK_90" ends. A new key belongs at its string
    /// position, so that the list stays searchable by eye and merges stay predictable.
    /// </summary>
    [NotNull]
    public static string RES_TOK_903=>RC.GetStr ("RES_TOK_903");


    /// <summary>
    /// The blank lines split the list into runs by key prefix. A new run starts at "RES_TOK_9030",
    /// just after the shorter key "RES_TOK_903". New entries go inside the run whose prefix they
    /// share.
    /// </summary>
    [NotNull]
    public static string RES_TOK_9030=>RC.GetStr ("RES_TOK_9030");
    [NotNull]
    public static string RES_TOK_9031=>RC.GetStr ("RES_TOK_9031");
    [NotNull]
    public static string RES_TOK_9032=>RC.GetStr ("RES_TOK_9032");
    [NotNull]
    public static string RES_TOK_9033=>RC.GetStr ("RES_TOK_9033");
    [NotNull]
    public static string RES_TOK_9034=>RC.GetStr ("RES_TOK_9034");
    [NotNull]
    public static string RES_TOK_9035=>RC.GetStr ("RES_TOK_9035");
    [NotNull]
    public static string RES_TOK_9036=>RC.GetStr ("RES_TOK_9036");
    [NotNull]
    public static string RES_TOK_9037=>RC.GetStr ("RES_TOK_9037");
    [NotNull]
    public static string RES_TOK_9038=>RC.GetStr ("RES_TOK_9038");
    [NotNull]
    public static string RES_TOK_9039=>RC.GetStr ("RES_TOK_9039");
    [NotNull]
    public static string RES_TOK_904=>RC.GetStr ("RES_TOK_904");
    [NotNull]
    public static string RES_TOK_9040=>RC.GetStr ("RES_TOK_9040");
    [NotNull]
    public static string RES_TOK_9041=>RC.GetStr ("RES_TOK_9041");
    [NotNull]
    public static string RES_TOK_9042=>RC.GetStr ("RES_TOK_9042");
    [NotNull]
    public static string RES_TOK_9043=>RC.GetStr ("RES_TOK_9043");
    [NotNull]
    public static string RES_TOK_9044=>RC.GetStr ("RES_TOK_9044");
    [NotNull]
    public static string RES_TOK_9045=>RC.GetStr ("RES_TOK_9045");
    [NotNull]
    public static string RES_TOK_9046=>RC.GetStr ("RES_TOK_9046");
    [NotNull]
    public static string RES_TOK_9047=>RC.GetStr ("RES_TOK_9047");
    [NotNull]
    public static string RES_TOK_9048=>RC.GetStr ("RES_TOK_9048");
    [NotNull]
    public static string RES_TOK_9049=>RC.GetStr ("RES_TOK_9049");
    [NotNull]
    public static string RES_TOK_905=>RC.GetStr ("RES_TOK_905");


    [NotNull]
    public static string RES_TOK_9050=>RC.GetStr ("RES_TOK_9050");
    [NotNull]
    public static string RES_TOK_9051=>RC.GetStr ("RES_TOK_9051");
    [NotNull]
    public static string RES_TOK_9052=>RC.GetStr ("RES_TOK_9052");
    [NotNull]
    public static string RES_TOK_9053=>RC.GetStr ("RES_TOK_9053");
    [NotNull]
    public static string RES_TOK_9054=>RC.GetStr ("RES_TOK_9054");
    [NotNull]
    public static string RES_TOK_9055=>RC.GetStr ("RES_TOK_9055");
    [NotNull]
    public static string RES_TOK_9056=>RC.GetStr ("RES_TOK_9056");
    [NotNull]
    public static string RES_TOK_9057=>RC.GetStr ("RES_TOK_9057");
    [NotNull]
    public static string RES_TOK_9058=>RC.GetStr ("RES_TOK_9058");
    [NotNull]
    public static string RES_TOK_9059=>RC.GetStr ("RES_TOK_9059");
    [NotNull]
    public static string RES_TOK_906=>RC.GetStr ("RES_TOK_906");
    [NotNull]
    public static string RES_TOK_9060=>RC.GetStr ("RES_TOK_9060");
    [NotNull]
    public static string RES_TOK_9061=>RC.GetStr ("RES_TOK_9061");
    [NotNull]
    public static string RES_TOK_9062=>RC.GetStr ("RES_TOK_9062");
    [NotNull]
    public static string RES_TOK_9063=>RC.GetStr ("RES_TOK_9063");
    [NotNull]
    public static string RES_TOK_9064=>RC.GetStr ("RES_TOK_9064");
    [NotNull]
    public static string RES_TOK_9065=>RC.GetStr ("RES_TOK_9065");
    [NotNull]
    public static string RES_TOK_9066=>RC.GetStr ("RES_TOK_9066");
    [NotNull]
    public static string RES_TOK_9067=>RC.GetStr ("RES_TOK_9067");
    [NotNull]
    public static string RES_TOK_9068=>RC.GetStr ("RES_TOK_9068");
    [NotNull]
    public static string RES_TOK_9069=>RC.GetStr ("RES_TOK_9069");
    [NotNull]
    public static string RES_TOK_907=>RC.GetStr ("RES_TOK_907");


    [NotNull]
    public static string RES_TOK_9070=>RC.GetStr ("RES_TOK_9070");
    [NotNull]
    public static string RES_TOK_9071=>RC.GetStr ("RES_TOK_9071");
    [NotNull]
    public static string RES_TOK_9072=>RC.GetStr ("RES_TOK_9072");
    [NotNull]
    public static string RES_TOK_9073=>RC.GetStr ("RES_TOK_9073");
    [NotNull]
    public static string RES_TOK_9074=>RC.GetStr ("RES_TOK_9074");
    [NotNull]
    public static string RES_TOK_9075=>RC.GetStr ("RES_TOK_9075");
    [NotNull]
    public static string RES_TOK_9076=>RC.GetStr ("RES_TOK_9076");
    [NotNull]
    public static string RES_TOK_9077=>RC.GetStr ("RES_TOK_9077");
    [NotNull]
    public static string RES_TOK_9078=>RC.GetStr ("RES_TOK_9078");
    [NotNull]
    public static string RES_TOK_9079=>RC.GetStr ("RES_TOK_9079");
    [NotNull]
    public static string RES_TOK_908=>RC.GetStr ("RES_TOK_908");
    [NotNull]
    public static string RES_TOK_9080=>RC.GetStr ("RES_TOK_9080");
    [NotNull]
    public static string RES_TOK_9081=>RC.GetStr ("RES_TOK_9081");
    [NotNull]
    public static string RES_TOK_9082=>RC.GetStr ("RES_TOK_9082");
    [NotNull]
    public static string RES_TOK_9083=>RC.GetStr ("RES_TOK_9083");
    [NotNull]
    public static string RES_TOK_9084=>RC.GetStr ("RES_TOK_9084");
    [NotNull]
    public static string RES_TOK_9085=>RC.GetStr ("RES_TOK_9085");
    [NotNull]
    public static string RES_TOK_9086=>RC.GetStr ("RES_TOK_9086");
    [NotNull]
    public static string RES_TOK_9087=>RC.GetStr ("RES_TOK_9087");
    [NotNull]
    public static string RES_TOK_9088=>RC.GetStr ("RES_TOK_9088");
    [NotNull]
    public static string RES_TOK_9089=>RC.GetStr ("RES_TOK_9089");
    [NotNull]
    public static string RES_TOK_909=>RC.GetStr ("RES_TOK_909");


    [NotNull]
    public static string RES_TOK_9090=>RC.GetStr ("RES_TOK_9090");
    [NotNull]
    public static string RES_TOK_9091=>RC.GetStr ("RES_TOK_9091");
    [NotNull]
    public static string RES_TOK_9092=>RC.GetStr ("RES_TOK_9092");
    [NotNull]
    public static string RES_TOK_9093=>RC.GetStr ("RES_TOK_9093");
    [NotNull]
    public static string RES_TOK_9094=>RC.GetStr ("RES_TOK_9094");
    [NotNull]
    public static string RES_TOK_9095=>RC.GetStr ("RES_TOK_9095");
    [NotNull]
    public static string RES_TOK_9096=>RC.GetStr ("RES_TOK_9096");
    [NotNull]
    public static string RES_TOK_9097=>RC.GetStr ("RES_TOK_9097");
    [NotNull]
    public static string RES_TOK_9098=>RC.GetStr ("RES_TOK_9098");
    [NotNull]
    public static string RES_TOK_9099=>RC.GetStr ("RES_TOK_9099");
    /// <summary>
    /// "RES_TOK_91" sorts after "RES_TOK_9099" and before "RES_TOK_910". Under string ordering, a
    /// key that is a prefix of longer keys comes before them. "9099" ends the keys starting with
    /// "90", and "91" then opens the keys starting with "91".
    /// </summary>
    [NotNull]
    public static string RES_TOK_91=>RC.GetStr ("RES_TOK_91");
    /// <summary>
    /// After "RES_TOK_91", the order is "RES_TOK_910" and then "RES_TOK_9100" through
    /// "RES_TOK_9109", then "RES_TOK_911". For example, "9109" sorts before "911" because the
    /// character after "910" is compared with '1', and '9' is greater only when reached. Here "910"
    /// is a prefix of "9109", so "910" comes first, and "9109" &lt; "911" since '0' &lt; '1' at the
    /// fourth digit.
    /// </summary>
    [NotNull]
    public static string RES_TOK_910=>RC.GetStr ("RES_TOK_910");
    [NotNull]
    public static string RES_TOK_9100=>RC.GetStr ("RES_TOK_9100");
    [NotNull]
    public static string RES_TOK_9101=>RC.GetStr ("RES_TOK_9101");
    [NotNull]
    public static string RES_TOK_9102=>RC.GetStr ("RES_TOK_9102");
    [NotNull]
    public static string RES_TOK_9103=>RC.GetStr ("RES_TOK_9103");
    [NotNull]
    public static string RES_TOK_9104=>RC.GetStr ("RES_TOK_9104");
    [NotNull]
    public static string RES_TOK_9105=>RC.GetStr ("RES_TOK_9105");
    [NotNull]
    public static string RES_TOK_9106=>RC.GetStr ("RES_TOK_9106");
    [NotNull]
    public static string RES_TOK_9107=>RC.GetStr ("RES_TOK_9107");
    [NotNull]
    public static string RES_TOK_9108=>RC.GetStr ("RES_TOK_9108");
    [NotNull]
    public static string RES_TOK_9109=>RC.GetStr ("RES_TOK_9109");
    /// <summary>
    /// RES_TOK_911 closes the run of keys starting with "910". It sits here, not after
    /// RES_TOK_9119, because string order places the shorter prefix first.
    /// </summary>
    [NotNull]
    public static string RES_TOK_911=>RC.GetStr ("RES_TOK_911");


    [NotNull]
    public static string RES_TOK_9110=>RC.GetStr ("RES_TOK_9110");
    [NotNull]
    public static string RES_TOK_9111=>RC.GetStr ("RES_TOK_9111");
    [NotNull]
    public static string RES_TOK_9112=>RC.GetStr ("RES_TOK_9112");
    [NotNull]
    public static string RES_TOK_9113=>RC.GetStr ("RES_TOK_9113");
    [NotNull]
    public static string RES_TOK_9114=>RC.GetStr ("RES_TOK_9114");
    [NotNull]
    public static string RES_TOK_9115=>RC.GetStr ("RES_TOK_9115");
    [NotNull]
    public static string RES_TOK_9116=>RC.GetStr ("RES_TOK_9116");
    [NotNull]
    public static string RES_TOK_9117=>RC.GetStr ("RES_TOK_9117");
    [NotNull]
    public static string RES_TOK_9118=>RC.GetStr ("RES_TOK_9118");
    [NotNull]
    public static string RES_TOK_9119=>RC.GetStr ("RES_TOK_9119");
    [NotNull]
    public static string RES_TOK_912=>RC.GetStr ("RES_TOK_912");
    [NotNull]
    public static string RES_TOK_9120=>RC.GetStr ("RES_TOK_9120");
    [NotNull]
    public static string RES_TOK_9121=>RC.GetStr ("RES_TOK_9121");
    [NotNull]
    public static string RES_TOK_9122=>RC.GetStr ("RES_TOK_9122");
    [NotNull]
    public static string RES_TOK_9123=>RC.GetStr ("RES_TOK_9123");
    [NotNull]
    public static string RES_TOK_9124=>RC.GetStr ("RES_TOK_9124");
    [NotNull]
    public static string RES_TOK_9125=>RC.GetStr ("RES_TOK_9125");
    [NotNull]
    public static string RES_TOK_9126=>RC.GetStr ("RES_TOK_9126");
    [NotNull]
    public static string RES_TOK_9127=>RC.GetStr ("RES_TOK_9127");
    [NotNull]
    public static string RES_TOK_9128=>RC.GetStr ("RES_TOK_9128");
    [NotNull]
    public static string RES_TOK_9129=>RC.GetStr ("RES_TOK_9129");
    [NotNull]
    public static string RES_TOK_913=>RC.GetStr ("RES_TOK_913");


    [NotNull]
    public static string RES_TOK_9130=>RC.GetStr ("RES_TOK_9130");
    [NotNull]
    public static string RES_TOK_9131=>RC.GetStr ("RES_TOK_9131");
    [NotNull]
    public static string RES_TOK_9132=>RC.GetStr ("RES_TOK_9132");
    [NotNull]
    public static string RES_TOK_9133=>RC.GetStr ("RES_TOK_9133");
    [NotNull]
    public static string RES_TOK_9134=>RC.GetStr ("RES_TOK_9134");
    [NotNull]
    public static string RES_TOK_9135=>RC.GetStr ("RES_TOK_9135");
    [NotNull]
    public static string RES_TOK_9136=>RC.GetStr ("RES_TOK_9136");
    [NotNull]
    public static string RES_TOK_9137=>RC.GetStr ("RES_TOK_9137");
    [NotNull]
    public static string RES_TOK_9138=>RC.GetStr ("RES_TOK_9138");
    [NotNull]
    public static string RES_TOK_9139=>RC.GetStr ("RES_TOK_9139");
    [NotNull]
    public static string RES_TOK_914=>RC.GetStr ("RES_TOK_914");
    [NotNull]
    public static string RES_TOK_9140=>RC.GetStr ("RES_TOK_9140");
    [NotNull]
    public static string RES_TOK_9141=>RC.GetStr ("RES_TOK_9141");
    [NotNull]
    public static string RES_TOK_9142=>RC.GetStr ("RES_TOK_9142");
    [NotNull]
    public static string RES_TOK_9143=>RC.GetStr ("RES_TOK_9143");
    [NotNull]
    public static string RES_TOK_9144=>RC.GetStr ("RES_TOK_9144");
    [NotNull]
    public static string RES_TOK_9145=>RC.GetStr ("RES_TOK_9145");
    [NotNull]
    public static string RES_TOK_9146=>RC.GetStr ("RES_TOK_9146");
    [NotNull]
    public static string RES_TOK_9147=>RC.GetStr ("RES_TOK_9147");
    [NotNull]
    public static string RES_TOK_9148=>RC.GetStr ("RES_TOK_9148");
    [NotNull]
    public static string RES_TOK_9149=>RC.GetStr ("RES_TOK_9149");
    [NotNull]
    public static string RES_TOK_915=>RC.GetStr ("RES_TOK_915");


    [NotNull]
    public static string RES_TOK_9150=>RC.GetStr ("RES_TOK_9150");
    [NotNull]
    public static string RES_TOK_9151=>RC.GetStr ("RES_TOK_9151");
    [NotNull]
    public static string RES_TOK_9152=>RC.GetStr ("RES_TOK_9152");
    [NotNull]
    public static string RES_TOK_9153=>RC.GetStr ("RES_TOK_9153");
    [NotNull]
    public static string RES_TOK_9154=>RC.GetStr ("RES_TOK_9154");
    [NotNull]
    public static string RES_TOK_9155=>RC.GetStr ("RES_TOK_9155");
    [NotNull]
    public static string RES_TOK_9156=>RC.GetStr ("RES_TOK_9156");
    [NotNull]
    public static string RES_TOK_9157=>RC.GetStr ("RES_TOK_9157");
    [NotNull]
    public static string RES_TOK_9158=>RC.GetStr ("RES_TOK_9158");
    [NotNull]
    public static string RES_TOK_9159=>RC.GetStr ("RES_TOK_9159");
    [NotNull]
    public static string RES_TOK_916=>RC.GetStr ("RES_TOK_916");
    [NotNull]
    public static string RES_TOK_9160=>RC.GetStr ("RES_TOK_9160");
    [NotNull]
    public static string RES_TOK_9161=>RC.GetStr ("RES_TOK_9161");
    [NotNull]
    public static string RES_TOK_9162=>RC.GetStr ("RES_TOK_9162");
    [NotNull]
    public static string RES_TOK_9163=>RC.GetStr ("RES_TOK_9163");
    [NotNull]
    public static string RES_TOK_9164=>RC.GetStr ("RES_TOK_9164");
    [NotNull]
    public static string RES_TOK_9165=>RC.GetStr ("RES_TOK_9165");
    [NotNull]
    public static string RES_TOK_9166=>RC.GetStr ("RES_TOK_9166");
    [NotNull]
    public static string RES_TOK_9167=>RC.GetStr ("RES_TOK_9167");
    [NotNull]
    public static string RES_TOK_9168=>RC.GetStr ("RES_TOK_9168");
    [NotNull]
    public static string RES_TOK_9169=>RC.GetStr ("RES_TOK_9169");
    [NotNull]
    public static string RES_TOK_917=>RC.GetStr ("RES_TOK_917");


    [NotNull]
    public static string RES_TOK_9170=>RC.GetStr ("RES_TOK_9170");
    [NotNull]
    public static string RES_TOK_9171=>RC.GetStr ("RES_TOK_9171");
    [NotNull]
    public static string RES_TOK_9172=>RC.GetStr ("RES_TOK_9172");
    [NotNull]
    public static string RES_TOK_9173=>RC.GetStr ("RES_TOK_9173");
    [NotNull]
    public static string RES_TOK_9174=>RC.GetStr ("RES_TOK_9174");
    [NotNull]
    public static string RES_TOK_9175=>RC.GetStr ("RES_TOK_9175");
    [NotNull]
    public static string RES_TOK_9176=>RC.GetStr ("RES_TOK_9176");
    [NotNull]
    public static string RES_TOK_9177=>RC.GetStr ("RES_TOK_9177");
    [NotNull]
    public static string RES_TOK_9178=>RC.GetStr ("RES_TOK_9178");
    [NotNull]
    public static string RES_TOK_9179=>RC.GetStr ("RES_TOK_9179");
    [NotNull]
    public static string RES_TOK_918=>RC.GetStr ("RES_TOK_918");
    [NotNull]
    public static string RES_TOK_9180=>RC.GetStr ("RES_TOK_9180");
    [NotNull]
    public static string RES_TOK_9181=>RC.GetStr ("RES_TOK_9181");
    [NotNull]
    public static string RES_TOK_9182=>RC.GetStr ("RES_TOK_9182");
    [NotNull]
    public static string RES_TOK_9183=>RC.GetStr ("RES_TOK_9183");
    [NotNull]
    public static string RES_TOK_9184=>RC.GetStr ("RES_TOK_9184");
    [NotNull]
    public static string RES_TOK_9185=>RC.GetStr ("RES_TOK_9185");
    [NotNull]
    public static string RES_TOK_9186=>RC.GetStr ("RES_TOK_9186");
    [NotNull]
    public static string RES_TOK_9187=>RC.GetStr ("RES_TOK_9187");
    [NotNull]
    public static string RES_TOK_9188=>RC.GetStr ("RES_TOK_9188");
    [NotNull]
    public static string RES_TOK_9189=>RC.GetStr ("RES_TOK_9189");
    [NotNull]
    public static string RES_TOK_919=>RC.GetStr ("RES_TOK_919");


    [NotNull]
    public static string RES_TOK_9190=>RC.GetStr ("RES_TOK_9190");
    [NotNull]
    public static string RES_TOK_9191=>RC.GetStr ("RES_TOK_9191");
    [NotNull]
    public static string RES_TOK_9192=>RC.GetStr ("RES_TOK_9192");
    [NotNull]
    public static string RES_TOK_9193=>RC.GetStr ("RES_TOK_9193");
    [NotNull]
    public static string RES_TOK_9194=>RC.GetStr ("RES_TOK_9194");
    [NotNull]
    public static string RES_TOK_9195=>RC.GetStr ("RES_TOK_9195");
    [NotNull]
    public static string RES_TOK_9196=>RC.GetStr ("RES_TOK_9196");
    [NotNull]
    public static string RES_TOK_9197=>RC.GetStr ("RES_TOK_9197");
    [NotNull]
    public static string RES_TOK_9198=>RC.GetStr ("RES_TOK_9198");
    [NotNull]
    public static string RES_TOK_9199=>RC.GetStr ("RES_TOK_9199");
    /// <summary>
    /// "RES_TOK_92" follows "RES_TOK_9199" for the same reason as "RES_TOK_91". It opens the keys
    /// starting with "92", which continue through "RES_TOK_920" and "RES_TOK_9200" onward.
    /// </summary>
    [NotNull]
    public static string RES_TOK_92=>RC.GetStr ("RES_TOK_92");
    /// <summary>
    /// "RES_TOK_920" sorts before "RES_TOK_9200", since a key that is a prefix of another comes
    /// first.
    /// </summary>
    [NotNull]
    public static string RES_TOK_920=>RC.GetStr ("RES_TOK_920");
    [NotNull]
    public static string RES_TOK_9200=>RC.GetStr ("RES_TOK_9200");
    [NotNull]
    public static string RES_TOK_9201=>RC.GetStr ("RES_TOK_9201");
    [NotNull]
    public static string RES_TOK_9202=>RC.GetStr ("RES_TOK_9202");
    [NotNull]
    public static string RES_TOK_9203=>RC.GetStr ("RES_TOK_9203");
    [NotNull]
    public static string RES_TOK_9204=>RC.GetStr ("RES_TOK_9204");
    [NotNull]
    public static string RES_TOK_9205=>RC.GetStr ("RES_TOK_9205");
    [NotNull]
    public static string RES_TOK_9206=>RC.GetStr ("RES_TOK_9206");
    [NotNull]
    public static string RES_TOK_9207=>RC.GetStr ("RES_TOK_9207");
    [NotNull]
    public static string RES_TOK_9208=>RC.GetStr ("RES_TOK_9208");
    /// <summary>
    /// Other parts of this partial class may declare further properties. A second declaration of
    /// any name already used here, in any part, fails to compile. Check the other parts before
    /// adding a key near the end of this range.
    /// </summary>
    [NotNull]
    public static string RES_TOK_9209=>RC.GetStr ("RES_TOK_9209");


  }

}
