#pragma warning disable 1591

namespace Core.Rpt.Res {


public static partial class RS {

/// <summary>
/// Every property repeats one pattern. It applies Core.Sys.NotNullAttribute to the getter and
/// passes RC.GetStr a literal spelled exactly like the property name. A rename that changes the
/// name but not the literal, or the reverse, makes the property look up a key other than the one
/// its name shows, so both must change together.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18652 { get { return RC.GetStr("RES_TOK_18652"); } }
/// <summary>
/// Because RS is partial, its other declarations share one member space with this one. Declaring
/// RES_TOK_18653, or any name used here, a second time in another part of the class stops
/// compilation.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18653 { get { return RC.GetStr("RES_TOK_18653"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18654 { get { return RC.GetStr("RES_TOK_18654"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18655 { get { return RC.GetStr("RES_TOK_18655"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18656 { get { return RC.GetStr("RES_TOK_18656"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18657 { get { return RC.GetStr("RES_TOK_18657"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18658 { get { return RC.GetStr("RES_TOK_18658"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18659 { get { return RC.GetStr("RES_TOK_18659"); } }
/// <summary>
/// The four-character suffix 1866 follows 18659 because keys compare character by character.
/// "18659" and "1866" share "186", then '5' is less than '6' at the fourth character, so
/// RES_TOK_18659 comes first.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1866 { get { return RC.GetStr("RES_TOK_1866"); } }
/// <summary>
/// "1866" is a prefix of "18660", and a prefix sorts before any longer string that extends it. So
/// RES_TOK_18660 follows RES_TOK_1866 directly, and the 1866x block resumes.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18660 { get { return RC.GetStr("RES_TOK_18660"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18661 { get { return RC.GetStr("RES_TOK_18661"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18662 { get { return RC.GetStr("RES_TOK_18662"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18663 { get { return RC.GetStr("RES_TOK_18663"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18664 { get { return RC.GetStr("RES_TOK_18664"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18665 { get { return RC.GetStr("RES_TOK_18665"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18666 { get { return RC.GetStr("RES_TOK_18666"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18667 { get { return RC.GetStr("RES_TOK_18667"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18668 { get { return RC.GetStr("RES_TOK_18668"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18669 { get { return RC.GetStr("RES_TOK_18669"); } }
/// <summary>
/// The same break repeats once per block of ten. RES_TOK_1867 closes the 1866x block and comes
/// before RES_TOK_18670, so a new key belongs where its text sorts, not where its number would
/// fall.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1867 { get { return RC.GetStr("RES_TOK_1867"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18670 { get { return RC.GetStr("RES_TOK_18670"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18671 { get { return RC.GetStr("RES_TOK_18671"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18672 { get { return RC.GetStr("RES_TOK_18672"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18673 { get { return RC.GetStr("RES_TOK_18673"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18674 { get { return RC.GetStr("RES_TOK_18674"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18675 { get { return RC.GetStr("RES_TOK_18675"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18676 { get { return RC.GetStr("RES_TOK_18676"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18677 { get { return RC.GetStr("RES_TOK_18677"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18678 { get { return RC.GetStr("RES_TOK_18678"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18679 { get { return RC.GetStr("RES_TOK_18679"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1868 { get { return RC.GetStr("RES_TOK_1868"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18680 { get { return RC.GetStr("RES_TOK_18680"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18681 { get { return RC.GetStr("RES_TOK_18681"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18682 { get { return RC.GetStr("RES_TOK_18682"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18683 { get { return RC.GetStr("RES_TOK_18683"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18684 { get { return RC.GetStr("RES_TOK_18684"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18685 { get { return RC.GetStr("RES_TOK_18685"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18686 { get { return RC.GetStr("RES_TOK_18686"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18687 { get { return RC.GetStr("RES_TOK_18687"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18688 { get { return RC.GetStr("RES_TOK_18688"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18689 { get { return RC.GetStr("RES_TOK_18689"); } }
/// <summary>
/// "18689" and "1869" first differ at the fourth character, '8' against '9', which puts
/// RES_TOK_1869 between the 1868x and 1869x blocks.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1869 { get { return RC.GetStr("RES_TOK_1869"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18690 { get { return RC.GetStr("RES_TOK_18690"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18691 { get { return RC.GetStr("RES_TOK_18691"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18692 { get { return RC.GetStr("RES_TOK_18692"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18693 { get { return RC.GetStr("RES_TOK_18693"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18694 { get { return RC.GetStr("RES_TOK_18694"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18695 { get { return RC.GetStr("RES_TOK_18695"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18696 { get { return RC.GetStr("RES_TOK_18696"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18697 { get { return RC.GetStr("RES_TOK_18697"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18698 { get { return RC.GetStr("RES_TOK_18698"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18699 { get { return RC.GetStr("RES_TOK_18699"); } }
/// <summary>
/// RES_TOK_187 comes after RES_TOK_18699 because "187" and "18699" part at the third character, '7'
/// against '6'. Three-digit keys are not grouped together; each falls wherever its text sorts.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_187 { get { return RC.GetStr("RES_TOK_187"); } }
/// <summary>
/// "187" is a prefix of "1870", and "1870" is a prefix of "18700". That gives the chain
/// RES_TOK_187, RES_TOK_1870, RES_TOK_18700 before RES_TOK_18701 continues the count.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1870 { get { return RC.GetStr("RES_TOK_1870"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18700 { get { return RC.GetStr("RES_TOK_18700"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18701 { get { return RC.GetStr("RES_TOK_18701"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18702 { get { return RC.GetStr("RES_TOK_18702"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18703 { get { return RC.GetStr("RES_TOK_18703"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18704 { get { return RC.GetStr("RES_TOK_18704"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18705 { get { return RC.GetStr("RES_TOK_18705"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18706 { get { return RC.GetStr("RES_TOK_18706"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18707 { get { return RC.GetStr("RES_TOK_18707"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18708 { get { return RC.GetStr("RES_TOK_18708"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18709 { get { return RC.GetStr("RES_TOK_18709"); } }
/// <summary>
/// RES_TOK_1871 sits between RES_TOK_18709 and RES_TOK_18710. It sorts after "18709" since '1'
/// beats '0' at the fourth character, and before "18710" because it is that key's prefix.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1871 { get { return RC.GetStr("RES_TOK_1871"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18710 { get { return RC.GetStr("RES_TOK_18710"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18711 { get { return RC.GetStr("RES_TOK_18711"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18712 { get { return RC.GetStr("RES_TOK_18712"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18713 { get { return RC.GetStr("RES_TOK_18713"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18714 { get { return RC.GetStr("RES_TOK_18714"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18715 { get { return RC.GetStr("RES_TOK_18715"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18716 { get { return RC.GetStr("RES_TOK_18716"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18717 { get { return RC.GetStr("RES_TOK_18717"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18718 { get { return RC.GetStr("RES_TOK_18718"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18719 { get { return RC.GetStr("RES_TOK_18719"); } }
/// <summary>
/// Each property has only a get accessor, so callers can read but not assign. A statement such as
/// RS.RES_TOK_1872 = "x" does not compile, and the text can only change through what RC.GetStr
/// returns.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1872 { get { return RC.GetStr("RES_TOK_1872"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18720 { get { return RC.GetStr("RES_TOK_18720"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18721 { get { return RC.GetStr("RES_TOK_18721"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18722 { get { return RC.GetStr("RES_TOK_18722"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18723 { get { return RC.GetStr("RES_TOK_18723"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18724 { get { return RC.GetStr("RES_TOK_18724"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18725 { get { return RC.GetStr("RES_TOK_18725"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18726 { get { return RC.GetStr("RES_TOK_18726"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18727 { get { return RC.GetStr("RES_TOK_18727"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18728 { get { return RC.GetStr("RES_TOK_18728"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18729 { get { return RC.GetStr("RES_TOK_18729"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1873 { get { return RC.GetStr("RES_TOK_1873"); } }
/// <summary>
/// No value is kept between reads. A caller that needs RES_TOK_18730 several times in one pass can
/// read it once into a local and reuse that, which saves the repeated RC.GetStr calls.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18730 { get { return RC.GetStr("RES_TOK_18730"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18731 { get { return RC.GetStr("RES_TOK_18731"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18732 { get { return RC.GetStr("RES_TOK_18732"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18733 { get { return RC.GetStr("RES_TOK_18733"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18734 { get { return RC.GetStr("RES_TOK_18734"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18735 { get { return RC.GetStr("RES_TOK_18735"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18736 { get { return RC.GetStr("RES_TOK_18736"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18737 { get { return RC.GetStr("RES_TOK_18737"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18738 { get { return RC.GetStr("RES_TOK_18738"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18739 { get { return RC.GetStr("RES_TOK_18739"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1874 { get { return RC.GetStr("RES_TOK_1874"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18740 { get { return RC.GetStr("RES_TOK_18740"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18741 { get { return RC.GetStr("RES_TOK_18741"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18742 { get { return RC.GetStr("RES_TOK_18742"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18743 { get { return RC.GetStr("RES_TOK_18743"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18744 { get { return RC.GetStr("RES_TOK_18744"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18745 { get { return RC.GetStr("RES_TOK_18745"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18746 { get { return RC.GetStr("RES_TOK_18746"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18747 { get { return RC.GetStr("RES_TOK_18747"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18748 { get { return RC.GetStr("RES_TOK_18748"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18749 { get { return RC.GetStr("RES_TOK_18749"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1875 { get { return RC.GetStr("RES_TOK_1875"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18750 { get { return RC.GetStr("RES_TOK_18750"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18751 { get { return RC.GetStr("RES_TOK_18751"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18752 { get { return RC.GetStr("RES_TOK_18752"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18753 { get { return RC.GetStr("RES_TOK_18753"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18754 { get { return RC.GetStr("RES_TOK_18754"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18755 { get { return RC.GetStr("RES_TOK_18755"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18756 { get { return RC.GetStr("RES_TOK_18756"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18757 { get { return RC.GetStr("RES_TOK_18757"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18758 { get { return RC.GetStr("RES_TOK_18758"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18759 { get { return RC.GetStr("RES_TOK_18759"); } }
/// <summary>
/// Every key begins with the same "RES_TOK_" text, so ordering is settled only by the digits after
/// it. For RES_TOK_1876 against RES_TOK_18759, the deciding comparison is '6' against '5' at the
/// fourth digit.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1876 { get { return RC.GetStr("RES_TOK_1876"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18760 { get { return RC.GetStr("RES_TOK_18760"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18761 { get { return RC.GetStr("RES_TOK_18761"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18762 { get { return RC.GetStr("RES_TOK_18762"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18763 { get { return RC.GetStr("RES_TOK_18763"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18764 { get { return RC.GetStr("RES_TOK_18764"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18765 { get { return RC.GetStr("RES_TOK_18765"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18766 { get { return RC.GetStr("RES_TOK_18766"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18767 { get { return RC.GetStr("RES_TOK_18767"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18768 { get { return RC.GetStr("RES_TOK_18768"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18769 { get { return RC.GetStr("RES_TOK_18769"); } }
/// <summary>
/// RS is a static class, so no instance exists. Code reads these members as RS.RES_TOK_1877 and
/// never through a variable of type RS.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1877 { get { return RC.GetStr("RES_TOK_1877"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18770 { get { return RC.GetStr("RES_TOK_18770"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18771 { get { return RC.GetStr("RES_TOK_18771"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18772 { get { return RC.GetStr("RES_TOK_18772"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18773 { get { return RC.GetStr("RES_TOK_18773"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18774 { get { return RC.GetStr("RES_TOK_18774"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18775 { get { return RC.GetStr("RES_TOK_18775"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18776 { get { return RC.GetStr("RES_TOK_18776"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18777 { get { return RC.GetStr("RES_TOK_18777"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18778 { get { return RC.GetStr("RES_TOK_18778"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18779 { get { return RC.GetStr("RES_TOK_18779"); } }
/// <summary>
/// "18779" and "1878" differ at the fourth digit, '7' against '8'. That places RES_TOK_1878 between
/// the 1877x and 1878x blocks, as with every other four-digit key here.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1878 { get { return RC.GetStr("RES_TOK_1878"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18780 { get { return RC.GetStr("RES_TOK_18780"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18781 { get { return RC.GetStr("RES_TOK_18781"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18782 { get { return RC.GetStr("RES_TOK_18782"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18783 { get { return RC.GetStr("RES_TOK_18783"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18784 { get { return RC.GetStr("RES_TOK_18784"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18785 { get { return RC.GetStr("RES_TOK_18785"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18786 { get { return RC.GetStr("RES_TOK_18786"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18787 { get { return RC.GetStr("RES_TOK_18787"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18788 { get { return RC.GetStr("RES_TOK_18788"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18789 { get { return RC.GetStr("RES_TOK_18789"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1879 { get { return RC.GetStr("RES_TOK_1879"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18790 { get { return RC.GetStr("RES_TOK_18790"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18791 { get { return RC.GetStr("RES_TOK_18791"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18792 { get { return RC.GetStr("RES_TOK_18792"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18793 { get { return RC.GetStr("RES_TOK_18793"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18794 { get { return RC.GetStr("RES_TOK_18794"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18795 { get { return RC.GetStr("RES_TOK_18795"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18796 { get { return RC.GetStr("RES_TOK_18796"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18797 { get { return RC.GetStr("RES_TOK_18797"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18798 { get { return RC.GetStr("RES_TOK_18798"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18799 { get { return RC.GetStr("RES_TOK_18799"); } }
/// <summary>
/// RES_TOK_188 mirrors RES_TOK_187. "18799" and "188" part at the third character, '7' against '8',
/// and the prefix rule then gives RES_TOK_1880 followed by RES_TOK_18800.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_188 { get { return RC.GetStr("RES_TOK_188"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1880 { get { return RC.GetStr("RES_TOK_1880"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18800 { get { return RC.GetStr("RES_TOK_18800"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18801 { get { return RC.GetStr("RES_TOK_18801"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18802 { get { return RC.GetStr("RES_TOK_18802"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18803 { get { return RC.GetStr("RES_TOK_18803"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18804 { get { return RC.GetStr("RES_TOK_18804"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18805 { get { return RC.GetStr("RES_TOK_18805"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18806 { get { return RC.GetStr("RES_TOK_18806"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18807 { get { return RC.GetStr("RES_TOK_18807"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18808 { get { return RC.GetStr("RES_TOK_18808"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18809 { get { return RC.GetStr("RES_TOK_18809"); } }
/// <summary>
/// RES_TOK_1881 comes after RES_TOK_18809 because '1' is greater than '0' at the fourth digit. It
/// also comes before RES_TOK_18810, of which it is the prefix.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1881 { get { return RC.GetStr("RES_TOK_1881"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18810 { get { return RC.GetStr("RES_TOK_18810"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18811 { get { return RC.GetStr("RES_TOK_18811"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18812 { get { return RC.GetStr("RES_TOK_18812"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18813 { get { return RC.GetStr("RES_TOK_18813"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18814 { get { return RC.GetStr("RES_TOK_18814"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18815 { get { return RC.GetStr("RES_TOK_18815"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18816 { get { return RC.GetStr("RES_TOK_18816"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18817 { get { return RC.GetStr("RES_TOK_18817"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18818 { get { return RC.GetStr("RES_TOK_18818"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18819 { get { return RC.GetStr("RES_TOK_18819"); } }
/// <summary>
/// The key literal is passed unchanged, with no prefix or suffix added at the call. RES_TOK_1882
/// therefore requests exactly "RES_TOK_1882", and any change in how keys are formed would have to
/// be made in every getter.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1882 { get { return RC.GetStr("RES_TOK_1882"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18820 { get { return RC.GetStr("RES_TOK_18820"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18821 { get { return RC.GetStr("RES_TOK_18821"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18822 { get { return RC.GetStr("RES_TOK_18822"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18823 { get { return RC.GetStr("RES_TOK_18823"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18824 { get { return RC.GetStr("RES_TOK_18824"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18825 { get { return RC.GetStr("RES_TOK_18825"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18826 { get { return RC.GetStr("RES_TOK_18826"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18827 { get { return RC.GetStr("RES_TOK_18827"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18828 { get { return RC.GetStr("RES_TOK_18828"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18829 { get { return RC.GetStr("RES_TOK_18829"); } }
/// <summary>
/// RES_TOK_1883 is the last four-digit key here. With it, the class part declares 201 properties:
/// the 181 keys from 18652 to 18832, the 18 keys from 1866 to 1883, and the 2 keys 187 and 188.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_1883 { get { return RC.GetStr("RES_TOK_1883"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18830 { get { return RC.GetStr("RES_TOK_18830"); } }
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18831 { get { return RC.GetStr("RES_TOK_18831"); } }
/// <summary>
/// RES_TOK_18832 ends the run. Every key declared here sorts as text between RES_TOK_18652 and
/// RES_TOK_18832, and no key that sorts after this one is declared in this part of RS.
/// </summary>
[Core.Sys.NotNullAttribute]
public static string RES_TOK_18832 { get { return RC.GetStr("RES_TOK_18832"); } }
}
}
