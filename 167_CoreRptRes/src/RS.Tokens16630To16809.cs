/*
 * Exposes one block of string tokens on the static partial class RS, each as a read-only static
 * property whose getter passes a string literal matching its own name to RC.GetStr and returns the
 * result unchanged. One member, RES_TOK_16672, is a method instead of a property: it packs its two
 * arguments into an object array and passes that array with the key to a two-parameter RC.GetStr
 * call. Members are ordered by ordinal comparison of their keys, so shorter keys such as
 * RES_TOK_1664, RES_TOK_167 and RES_TOK_1680 sit among the five-digit ones. No state is kept in
 * this file, and no order of calls is required between its members.
 */
using Core.Sys;

namespace Core.Rpt.Res
{
  
  /// <summary>
  /// This is the Resource Strings class which contains all of the UI strings
  /// </summary>
  public static partial class RS
  {
    /// <summary>
    /// Every property in this file has the same shape. The attribute marks the returned string as
    /// declared non-null. The getter takes no input and calls RC.GetStr on every read, because
    /// nothing here stores the result. Because the class is static, callers reach each token as
    /// RS.RES_TOK_nnnnn and never through an instance.
    /// </summary>
    [NotNull]
    public static string RES_TOK_16630
    {
      // Only a getter is declared, so callers can read the token but cannot assign it. A new value
      // can only come from what RC.GetStr returns for the key.
      get
      {
        // The key is a plain literal, not nameof, so renaming the property leaves the key that is
        // passed on unchanged. Editing the literal alone changes what every caller of this
        // property receives. When copying a block to add a token, both spellings must be updated
        // together.
        return RC.GetStr("RES_TOK_16630");
      }
    }
    [NotNull]
    public static string RES_TOK_16631
    {
      get
      {
        // The pattern repeats for each number. The only thing that differs between two
        // neighbouring properties is the literal, so a copy-paste slip that reuses a literal would
        // make two properties return the same thing.
        return RC.GetStr("RES_TOK_16631");
      }
    }
    [NotNull]
    public static string RES_TOK_16632
    {
      get
      {
        return RC.GetStr("RES_TOK_16632");
      }
    }
    [NotNull]
    public static string RES_TOK_16633
    {
      get
      {
        return RC.GetStr("RES_TOK_16633");
      }
    }
    [NotNull]
    public static string RES_TOK_16634
    {
      get
      {
        return RC.GetStr("RES_TOK_16634");
      }
    }
    [NotNull]
    public static string RES_TOK_16635
    {
      get
      {
        return RC.GetStr("RES_TOK_16635");
      }
    }
    [NotNull]
    public static string RES_TOK_16636
    {
      get
      {
        return RC.GetStr("RES_TOK_16636");
      }
    }
    [NotNull]
    public static string RES_TOK_16637
    {
      get
      {
        return RC.GetStr("RES_TOK_16637");
      }
    }
    [NotNull]
    public static string RES_TOK_16638
    {
      get
      {
        return RC.GetStr("RES_TOK_16638");
      }
    }
    [NotNull]
    public static string RES_TOK_16639
    {
      get
      {
        return RC.GetStr("RES_TOK_16639");
      }
    }
    /// <summary>
    /// RES_TOK_1664 sits between RES_TOK_16639 and RES_TOK_16640 because of character-by-character
    /// ordering. After the shared prefix RES_TOK_166, 16639 has '3' where 1664 has '4', so 16639
    /// comes first. Then 1664 is a prefix of 16640, and the shorter key sorts first.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1664
    {
      get
      {
        return RC.GetStr("RES_TOK_1664");
      }
    }
    /// <summary>
    /// The five-digit run resumes here with RES_TOK_16640 and continues through RES_TOK_16649. The
    /// next four-digit key then interrupts it in the same way.
    /// </summary>
    [NotNull]
    public static string RES_TOK_16640
    {
      get
      {
        return RC.GetStr("RES_TOK_16640");
      }
    }
    [NotNull]
    public static string RES_TOK_16641
    {
      get
      {
        return RC.GetStr("RES_TOK_16641");
      }
    }
    [NotNull]
    public static string RES_TOK_16642
    {
      get
      {
        return RC.GetStr("RES_TOK_16642");
      }
    }
    [NotNull]
    public static string RES_TOK_16643
    {
      get
      {
        return RC.GetStr("RES_TOK_16643");
      }
    }
    [NotNull]
    public static string RES_TOK_16644
    {
      get
      {
        return RC.GetStr("RES_TOK_16644");
      }
    }
    [NotNull]
    public static string RES_TOK_16645
    {
      get
      {
        return RC.GetStr("RES_TOK_16645");
      }
    }
    [NotNull]
    public static string RES_TOK_16646
    {
      get
      {
        return RC.GetStr("RES_TOK_16646");
      }
    }
    [NotNull]
    public static string RES_TOK_16647
    {
      get
      {
        return RC.GetStr("RES_TOK_16647");
      }
    }
    [NotNull]
    public static string RES_TOK_16648
    {
      get
      {
        return RC.GetStr("RES_TOK_16648");
      }
    }
    [NotNull]
    public static string RES_TOK_16649
    {
      get
      {
        return RC.GetStr("RES_TOK_16649");
      }
    }
    /// <summary>
    /// RES_TOK_1665 follows RES_TOK_16649 for the same reason as RES_TOK_1664. The comparison of
    /// '4' against '5' after RES_TOK_166 puts 16649 first, and 1665 precedes 16650 as its prefix.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1665
    {
      get
      {
        return RC.GetStr("RES_TOK_1665");
      }
    }
    [NotNull]
    public static string RES_TOK_16650
    {
      get
      {
        return RC.GetStr("RES_TOK_16650");
      }
    }
    [NotNull]
    public static string RES_TOK_16651
    {
      get
      {
        return RC.GetStr("RES_TOK_16651");
      }
    }
    [NotNull]
    public static string RES_TOK_16652
    {
      get
      {
        return RC.GetStr("RES_TOK_16652");
      }
    }
    [NotNull]
    public static string RES_TOK_16653
    {
      get
      {
        return RC.GetStr("RES_TOK_16653");
      }
    }
    [NotNull]
    public static string RES_TOK_16654
    {
      get
      {
        return RC.GetStr("RES_TOK_16654");
      }
    }
    [NotNull]
    public static string RES_TOK_16655
    {
      get
      {
        return RC.GetStr("RES_TOK_16655");
      }
    }
    [NotNull]
    public static string RES_TOK_16656
    {
      get
      {
        return RC.GetStr("RES_TOK_16656");
      }
    }
    [NotNull]
    public static string RES_TOK_16657
    {
      get
      {
        return RC.GetStr("RES_TOK_16657");
      }
    }
    [NotNull]
    public static string RES_TOK_16658
    {
      get
      {
        return RC.GetStr("RES_TOK_16658");
      }
    }
    [NotNull]
    public static string RES_TOK_16659
    {
      get
      {
        return RC.GetStr("RES_TOK_16659");
      }
    }
    /// <summary>
    /// RES_TOK_1666 splits RES_TOK_16659 from RES_TOK_16660 under the same ordinal rule. Its getter
    /// is otherwise identical to the five-digit ones around it.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1666
    {
      get
      {
        return RC.GetStr("RES_TOK_1666");
      }
    }
    [NotNull]
    public static string RES_TOK_16660
    {
      get
      {
        return RC.GetStr("RES_TOK_16660");
      }
    }
    [NotNull]
    public static string RES_TOK_16661
    {
      get
      {
        return RC.GetStr("RES_TOK_16661");
      }
    }
    [NotNull]
    public static string RES_TOK_16662
    {
      get
      {
        return RC.GetStr("RES_TOK_16662");
      }
    }
    [NotNull]
    public static string RES_TOK_16663
    {
      get
      {
        return RC.GetStr("RES_TOK_16663");
      }
    }
    [NotNull]
    public static string RES_TOK_16664
    {
      get
      {
        return RC.GetStr("RES_TOK_16664");
      }
    }
    [NotNull]
    public static string RES_TOK_16665
    {
      get
      {
        return RC.GetStr("RES_TOK_16665");
      }
    }
    [NotNull]
    public static string RES_TOK_16666
    {
      get
      {
        return RC.GetStr("RES_TOK_16666");
      }
    }
    [NotNull]
    public static string RES_TOK_16667
    {
      get
      {
        return RC.GetStr("RES_TOK_16667");
      }
    }
    [NotNull]
    public static string RES_TOK_16668
    {
      get
      {
        return RC.GetStr("RES_TOK_16668");
      }
    }
    [NotNull]
    public static string RES_TOK_16669
    {
      get
      {
        return RC.GetStr("RES_TOK_16669");
      }
    }
    /// <summary>
    /// RES_TOK_1667 lands after RES_TOK_16669 and before RES_TOK_16670. This is the last four-digit
    /// interruption before the only method in the file.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1667
    {
      get
      {
        return RC.GetStr("RES_TOK_1667");
      }
    }
    [NotNull]
    public static string RES_TOK_16670
    {
      get
      {
        return RC.GetStr("RES_TOK_16670");
      }
    }
    [NotNull]
    public static string RES_TOK_16671
    {
      get
      {
        return RC.GetStr("RES_TOK_16671");
      }
    }
    /// <summary>
    /// Unlike its neighbours, this token takes input, so it is a method rather than a property and
    /// must be called with exactly two values. Both parameters carry the non-null attribute, and
    /// their type is object, so any value, boxed or not, can be supplied.
    /// </summary>
    [NotNull]
    public static string RES_TOK_16672([NotNull] object arg0, [NotNull] object arg1)
    {
      // The key is held in a local so it can be handed to RC.GetStr together with the argument
      // array. Its text matches the method name, just as the property literals match their
      // property names.
      string resId = "RES_TOK_16672";
      // The array length is fixed at two to match the parameter count. Adding a third parameter
      // would need both a larger array and a further assignment, or the new value would never
      // reach RC.GetStr.
      object[] args = new object[2];
      // Position matters: arg0 goes to index 0 and arg1 to index 1. Swapping these two assignments
      // would reverse the order in which RC.GetStr receives the values.
      args[0] = arg0;
      args[1] = arg1;
      // The array is passed whole as the second argument, so RC.GetStr receives the key and both
      // values in a single call. This method keeps no copy of the array after returning.
      return RC.GetStr(resId, args);
    }
    /// <summary>
    /// Plain properties resume here, so RES_TOK_16672 is the only member of this block that needs
    /// arguments. Code calling any other member must not add parentheses or values.
    /// </summary>
    [NotNull]
    public static string RES_TOK_16673
    {
      get
      {
        return RC.GetStr("RES_TOK_16673");
      }
    }
    [NotNull]
    public static string RES_TOK_16674
    {
      get
      {
        return RC.GetStr("RES_TOK_16674");
      }
    }
    [NotNull]
    public static string RES_TOK_16675
    {
      get
      {
        return RC.GetStr("RES_TOK_16675");
      }
    }
    [NotNull]
    public static string RES_TOK_16676
    {
      get
      {
        return RC.GetStr("RES_TOK_16676");
      }
    }
    [NotNull]
    public static string RES_TOK_16677
    {
      get
      {
        return RC.GetStr("RES_TOK_16677");
      }
    }
    [NotNull]
    public static string RES_TOK_16678
    {
      get
      {
        return RC.GetStr("RES_TOK_16678");
      }
    }
    [NotNull]
    public static string RES_TOK_16679
    {
      get
      {
        return RC.GetStr("RES_TOK_16679");
      }
    }
    /// <summary>
    /// RES_TOK_1668 falls between RES_TOK_16679 and RES_TOK_16680. After RES_TOK_166, '7' sorts
    /// before '8', and the four-digit key is a prefix of 16680.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1668
    {
      get
      {
        return RC.GetStr("RES_TOK_1668");
      }
    }
    [NotNull]
    public static string RES_TOK_16680
    {
      get
      {
        return RC.GetStr("RES_TOK_16680");
      }
    }
    [NotNull]
    public static string RES_TOK_16681
    {
      get
      {
        return RC.GetStr("RES_TOK_16681");
      }
    }
    [NotNull]
    public static string RES_TOK_16682
    {
      get
      {
        return RC.GetStr("RES_TOK_16682");
      }
    }
    [NotNull]
    public static string RES_TOK_16683
    {
      get
      {
        return RC.GetStr("RES_TOK_16683");
      }
    }
    [NotNull]
    public static string RES_TOK_16684
    {
      get
      {
        return RC.GetStr("RES_TOK_16684");
      }
    }
    [NotNull]
    public static string RES_TOK_16685
    {
      get
      {
        return RC.GetStr("RES_TOK_16685");
      }
    }
    [NotNull]
    public static string RES_TOK_16686
    {
      get
      {
        return RC.GetStr("RES_TOK_16686");
      }
    }
    [NotNull]
    public static string RES_TOK_16687
    {
      get
      {
        return RC.GetStr("RES_TOK_16687");
      }
    }
    [NotNull]
    public static string RES_TOK_16688
    {
      get
      {
        return RC.GetStr("RES_TOK_16688");
      }
    }
    [NotNull]
    public static string RES_TOK_16689
    {
      get
      {
        return RC.GetStr("RES_TOK_16689");
      }
    }
    /// <summary>
    /// RES_TOK_1669 separates RES_TOK_16689 from RES_TOK_16690. It is the last four-digit key
    /// beginning with 166 in this block.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1669
    {
      get
      {
        return RC.GetStr("RES_TOK_1669");
      }
    }
    [NotNull]
    public static string RES_TOK_16690
    {
      get
      {
        return RC.GetStr("RES_TOK_16690");
      }
    }
    [NotNull]
    public static string RES_TOK_16691
    {
      get
      {
        return RC.GetStr("RES_TOK_16691");
      }
    }
    [NotNull]
    public static string RES_TOK_16692
    {
      get
      {
        return RC.GetStr("RES_TOK_16692");
      }
    }
    [NotNull]
    public static string RES_TOK_16693
    {
      get
      {
        return RC.GetStr("RES_TOK_16693");
      }
    }
    [NotNull]
    public static string RES_TOK_16694
    {
      get
      {
        return RC.GetStr("RES_TOK_16694");
      }
    }
    [NotNull]
    public static string RES_TOK_16695
    {
      get
      {
        return RC.GetStr("RES_TOK_16695");
      }
    }
    [NotNull]
    public static string RES_TOK_16696
    {
      get
      {
        return RC.GetStr("RES_TOK_16696");
      }
    }
    [NotNull]
    public static string RES_TOK_16697
    {
      get
      {
        return RC.GetStr("RES_TOK_16697");
      }
    }
    [NotNull]
    public static string RES_TOK_16698
    {
      get
      {
        return RC.GetStr("RES_TOK_16698");
      }
    }
    [NotNull]
    public static string RES_TOK_16699
    {
      get
      {
        return RC.GetStr("RES_TOK_16699");
      }
    }
    /// <summary>
    /// RES_TOK_167 appears between RES_TOK_16699 and RES_TOK_1670. After RES_TOK_16, 16699 has '6'
    /// where 167 has '7', so 16699 comes first. Then 167 is a prefix of 1670 and sorts before it.
    /// </summary>
    [NotNull]
    public static string RES_TOK_167
    {
      get
      {
        return RC.GetStr("RES_TOK_167");
      }
    }
    /// <summary>
    /// RES_TOK_1670 precedes RES_TOK_16700 because it is that key's prefix. From here the run
    /// continues with keys that start with 1670 before the next four-digit key.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1670
    {
      get
      {
        return RC.GetStr("RES_TOK_1670");
      }
    }
    [NotNull]
    public static string RES_TOK_16700
    {
      get
      {
        return RC.GetStr("RES_TOK_16700");
      }
    }
    [NotNull]
    public static string RES_TOK_16701
    {
      get
      {
        return RC.GetStr("RES_TOK_16701");
      }
    }
    [NotNull]
    public static string RES_TOK_16702
    {
      get
      {
        return RC.GetStr("RES_TOK_16702");
      }
    }
    [NotNull]
    public static string RES_TOK_16703
    {
      get
      {
        return RC.GetStr("RES_TOK_16703");
      }
    }
    [NotNull]
    public static string RES_TOK_16704
    {
      get
      {
        return RC.GetStr("RES_TOK_16704");
      }
    }
    [NotNull]
    public static string RES_TOK_16705
    {
      get
      {
        return RC.GetStr("RES_TOK_16705");
      }
    }
    [NotNull]
    public static string RES_TOK_16706
    {
      get
      {
        return RC.GetStr("RES_TOK_16706");
      }
    }
    [NotNull]
    public static string RES_TOK_16707
    {
      get
      {
        return RC.GetStr("RES_TOK_16707");
      }
    }
    [NotNull]
    public static string RES_TOK_16708
    {
      get
      {
        return RC.GetStr("RES_TOK_16708");
      }
    }
    [NotNull]
    public static string RES_TOK_16709
    {
      get
      {
        return RC.GetStr("RES_TOK_16709");
      }
    }
    /// <summary>
    /// RES_TOK_1671 follows RES_TOK_16709, since '0' sorts before '1' after RES_TOK_1670. It opens
    /// the group of keys beginning with 1671.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1671
    {
      get
      {
        return RC.GetStr("RES_TOK_1671");
      }
    }
    [NotNull]
    public static string RES_TOK_16710
    {
      get
      {
        return RC.GetStr("RES_TOK_16710");
      }
    }
    [NotNull]
    public static string RES_TOK_16711
    {
      get
      {
        return RC.GetStr("RES_TOK_16711");
      }
    }
    [NotNull]
    public static string RES_TOK_16712
    {
      get
      {
        return RC.GetStr("RES_TOK_16712");
      }
    }
    [NotNull]
    public static string RES_TOK_16713
    {
      get
      {
        return RC.GetStr("RES_TOK_16713");
      }
    }
    [NotNull]
    public static string RES_TOK_16714
    {
      get
      {
        return RC.GetStr("RES_TOK_16714");
      }
    }
    [NotNull]
    public static string RES_TOK_16715
    {
      get
      {
        return RC.GetStr("RES_TOK_16715");
      }
    }
    [NotNull]
    public static string RES_TOK_16716
    {
      get
      {
        return RC.GetStr("RES_TOK_16716");
      }
    }
    [NotNull]
    public static string RES_TOK_16717
    {
      get
      {
        return RC.GetStr("RES_TOK_16717");
      }
    }
    [NotNull]
    public static string RES_TOK_16718
    {
      get
      {
        return RC.GetStr("RES_TOK_16718");
      }
    }
    [NotNull]
    public static string RES_TOK_16719
    {
      get
      {
        return RC.GetStr("RES_TOK_16719");
      }
    }
    /// <summary>
    /// RES_TOK_1672 sits after RES_TOK_16719 and before RES_TOK_16720. This is the same placement
    /// that every four-digit key in this block follows.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1672
    {
      get
      {
        return RC.GetStr("RES_TOK_1672");
      }
    }
    [NotNull]
    public static string RES_TOK_16720
    {
      get
      {
        return RC.GetStr("RES_TOK_16720");
      }
    }
    [NotNull]
    public static string RES_TOK_16721
    {
      get
      {
        return RC.GetStr("RES_TOK_16721");
      }
    }
    [NotNull]
    public static string RES_TOK_16722
    {
      get
      {
        return RC.GetStr("RES_TOK_16722");
      }
    }
    [NotNull]
    public static string RES_TOK_16723
    {
      get
      {
        return RC.GetStr("RES_TOK_16723");
      }
    }
    [NotNull]
    public static string RES_TOK_16724
    {
      get
      {
        return RC.GetStr("RES_TOK_16724");
      }
    }
    [NotNull]
    public static string RES_TOK_16725
    {
      get
      {
        return RC.GetStr("RES_TOK_16725");
      }
    }
    [NotNull]
    public static string RES_TOK_16726
    {
      get
      {
        return RC.GetStr("RES_TOK_16726");
      }
    }
    [NotNull]
    public static string RES_TOK_16727
    {
      get
      {
        return RC.GetStr("RES_TOK_16727");
      }
    }
    [NotNull]
    public static string RES_TOK_16728
    {
      get
      {
        return RC.GetStr("RES_TOK_16728");
      }
    }
    [NotNull]
    public static string RES_TOK_16729
    {
      get
      {
        return RC.GetStr("RES_TOK_16729");
      }
    }
    /// <summary>
    /// RES_TOK_1673 interrupts the run at the boundary between RES_TOK_16729 and RES_TOK_16730.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1673
    {
      get
      {
        return RC.GetStr("RES_TOK_1673");
      }
    }
    [NotNull]
    public static string RES_TOK_16730
    {
      get
      {
        return RC.GetStr("RES_TOK_16730");
      }
    }
    [NotNull]
    public static string RES_TOK_16731
    {
      get
      {
        return RC.GetStr("RES_TOK_16731");
      }
    }
    [NotNull]
    public static string RES_TOK_16732
    {
      get
      {
        return RC.GetStr("RES_TOK_16732");
      }
    }
    [NotNull]
    public static string RES_TOK_16733
    {
      get
      {
        return RC.GetStr("RES_TOK_16733");
      }
    }
    [NotNull]
    public static string RES_TOK_16734
    {
      get
      {
        return RC.GetStr("RES_TOK_16734");
      }
    }
    [NotNull]
    public static string RES_TOK_16735
    {
      get
      {
        return RC.GetStr("RES_TOK_16735");
      }
    }
    [NotNull]
    public static string RES_TOK_16736
    {
      get
      {
        return RC.GetStr("RES_TOK_16736");
      }
    }
    [NotNull]
    public static string RES_TOK_16737
    {
      get
      {
        return RC.GetStr("RES_TOK_16737");
      }
    }
    [NotNull]
    public static string RES_TOK_16738
    {
      get
      {
        return RC.GetStr("RES_TOK_16738");
      }
    }
    [NotNull]
    public static string RES_TOK_16739
    {
      get
      {
        return RC.GetStr("RES_TOK_16739");
      }
    }
    /// <summary>
    /// RES_TOK_1674 marks the step from the 1673x keys to the 1674x keys.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1674
    {
      get
      {
        return RC.GetStr("RES_TOK_1674");
      }
    }
    [NotNull]
    public static string RES_TOK_16740
    {
      get
      {
        return RC.GetStr("RES_TOK_16740");
      }
    }
    [NotNull]
    public static string RES_TOK_16741
    {
      get
      {
        return RC.GetStr("RES_TOK_16741");
      }
    }
    [NotNull]
    public static string RES_TOK_16742
    {
      get
      {
        return RC.GetStr("RES_TOK_16742");
      }
    }
    [NotNull]
    public static string RES_TOK_16743
    {
      get
      {
        return RC.GetStr("RES_TOK_16743");
      }
    }
    [NotNull]
    public static string RES_TOK_16744
    {
      get
      {
        return RC.GetStr("RES_TOK_16744");
      }
    }
    [NotNull]
    public static string RES_TOK_16745
    {
      get
      {
        return RC.GetStr("RES_TOK_16745");
      }
    }
    [NotNull]
    public static string RES_TOK_16746
    {
      get
      {
        return RC.GetStr("RES_TOK_16746");
      }
    }
    [NotNull]
    public static string RES_TOK_16747
    {
      get
      {
        return RC.GetStr("RES_TOK_16747");
      }
    }
    [NotNull]
    public static string RES_TOK_16748
    {
      get
      {
        return RC.GetStr("RES_TOK_16748");
      }
    }
    [NotNull]
    public static string RES_TOK_16749
    {
      get
      {
        return RC.GetStr("RES_TOK_16749");
      }
    }
    /// <summary>
    /// RES_TOK_1675 comes before RES_TOK_16750 as its prefix, right after RES_TOK_16749.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1675
    {
      get
      {
        return RC.GetStr("RES_TOK_1675");
      }
    }
    [NotNull]
    public static string RES_TOK_16750
    {
      get
      {
        return RC.GetStr("RES_TOK_16750");
      }
    }
    [NotNull]
    public static string RES_TOK_16751
    {
      get
      {
        return RC.GetStr("RES_TOK_16751");
      }
    }
    [NotNull]
    public static string RES_TOK_16752
    {
      get
      {
        return RC.GetStr("RES_TOK_16752");
      }
    }
    [NotNull]
    public static string RES_TOK_16753
    {
      get
      {
        return RC.GetStr("RES_TOK_16753");
      }
    }
    [NotNull]
    public static string RES_TOK_16754
    {
      get
      {
        return RC.GetStr("RES_TOK_16754");
      }
    }
    [NotNull]
    public static string RES_TOK_16755
    {
      get
      {
        return RC.GetStr("RES_TOK_16755");
      }
    }
    [NotNull]
    public static string RES_TOK_16756
    {
      get
      {
        return RC.GetStr("RES_TOK_16756");
      }
    }
    [NotNull]
    public static string RES_TOK_16757
    {
      get
      {
        return RC.GetStr("RES_TOK_16757");
      }
    }
    [NotNull]
    public static string RES_TOK_16758
    {
      get
      {
        return RC.GetStr("RES_TOK_16758");
      }
    }
    [NotNull]
    public static string RES_TOK_16759
    {
      get
      {
        return RC.GetStr("RES_TOK_16759");
      }
    }
    /// <summary>
    /// RES_TOK_1676 follows RES_TOK_16759. Its getter is the same single RC.GetStr call as every
    /// other property here.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1676
    {
      get
      {
        return RC.GetStr("RES_TOK_1676");
      }
    }
    [NotNull]
    public static string RES_TOK_16760
    {
      get
      {
        return RC.GetStr("RES_TOK_16760");
      }
    }
    [NotNull]
    public static string RES_TOK_16761
    {
      get
      {
        return RC.GetStr("RES_TOK_16761");
      }
    }
    [NotNull]
    public static string RES_TOK_16762
    {
      get
      {
        return RC.GetStr("RES_TOK_16762");
      }
    }
    [NotNull]
    public static string RES_TOK_16763
    {
      get
      {
        return RC.GetStr("RES_TOK_16763");
      }
    }
    [NotNull]
    public static string RES_TOK_16764
    {
      get
      {
        return RC.GetStr("RES_TOK_16764");
      }
    }
    [NotNull]
    public static string RES_TOK_16765
    {
      get
      {
        return RC.GetStr("RES_TOK_16765");
      }
    }
    [NotNull]
    public static string RES_TOK_16766
    {
      get
      {
        return RC.GetStr("RES_TOK_16766");
      }
    }
    [NotNull]
    public static string RES_TOK_16767
    {
      get
      {
        return RC.GetStr("RES_TOK_16767");
      }
    }
    [NotNull]
    public static string RES_TOK_16768
    {
      get
      {
        return RC.GetStr("RES_TOK_16768");
      }
    }
    [NotNull]
    public static string RES_TOK_16769
    {
      get
      {
        return RC.GetStr("RES_TOK_16769");
      }
    }
    /// <summary>
    /// RES_TOK_1677 separates RES_TOK_16769 and RES_TOK_16770. The literal must keep exactly four
    /// digits, or the token it passes on changes.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1677
    {
      get
      {
        return RC.GetStr("RES_TOK_1677");
      }
    }
    [NotNull]
    public static string RES_TOK_16770
    {
      get
      {
        return RC.GetStr("RES_TOK_16770");
      }
    }
    [NotNull]
    public static string RES_TOK_16771
    {
      get
      {
        return RC.GetStr("RES_TOK_16771");
      }
    }
    [NotNull]
    public static string RES_TOK_16772
    {
      get
      {
        return RC.GetStr("RES_TOK_16772");
      }
    }
    [NotNull]
    public static string RES_TOK_16773
    {
      get
      {
        return RC.GetStr("RES_TOK_16773");
      }
    }
    [NotNull]
    public static string RES_TOK_16774
    {
      get
      {
        return RC.GetStr("RES_TOK_16774");
      }
    }
    [NotNull]
    public static string RES_TOK_16775
    {
      get
      {
        return RC.GetStr("RES_TOK_16775");
      }
    }
    [NotNull]
    public static string RES_TOK_16776
    {
      get
      {
        return RC.GetStr("RES_TOK_16776");
      }
    }
    [NotNull]
    public static string RES_TOK_16777
    {
      get
      {
        return RC.GetStr("RES_TOK_16777");
      }
    }
    [NotNull]
    public static string RES_TOK_16778
    {
      get
      {
        return RC.GetStr("RES_TOK_16778");
      }
    }
    [NotNull]
    public static string RES_TOK_16779
    {
      get
      {
        return RC.GetStr("RES_TOK_16779");
      }
    }
    /// <summary>
    /// RES_TOK_1678 is placed between RES_TOK_16779 and RES_TOK_16780 by the same ordinal rule.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1678
    {
      get
      {
        return RC.GetStr("RES_TOK_1678");
      }
    }
    [NotNull]
    public static string RES_TOK_16780
    {
      get
      {
        return RC.GetStr("RES_TOK_16780");
      }
    }
    [NotNull]
    public static string RES_TOK_16781
    {
      get
      {
        return RC.GetStr("RES_TOK_16781");
      }
    }
    [NotNull]
    public static string RES_TOK_16782
    {
      get
      {
        return RC.GetStr("RES_TOK_16782");
      }
    }
    [NotNull]
    public static string RES_TOK_16783
    {
      get
      {
        return RC.GetStr("RES_TOK_16783");
      }
    }
    [NotNull]
    public static string RES_TOK_16784
    {
      get
      {
        return RC.GetStr("RES_TOK_16784");
      }
    }
    [NotNull]
    public static string RES_TOK_16785
    {
      get
      {
        return RC.GetStr("RES_TOK_16785");
      }
    }
    [NotNull]
    public static string RES_TOK_16786
    {
      get
      {
        return RC.GetStr("RES_TOK_16786");
      }
    }
    [NotNull]
    public static string RES_TOK_16787
    {
      get
      {
        return RC.GetStr("RES_TOK_16787");
      }
    }
    [NotNull]
    public static string RES_TOK_16788
    {
      get
      {
        return RC.GetStr("RES_TOK_16788");
      }
    }
    [NotNull]
    public static string RES_TOK_16789
    {
      get
      {
        return RC.GetStr("RES_TOK_16789");
      }
    }
    /// <summary>
    /// RES_TOK_1679 follows RES_TOK_16789 and precedes RES_TOK_16790. It is the last four-digit key
    /// beginning with 167.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1679
    {
      get
      {
        return RC.GetStr("RES_TOK_1679");
      }
    }
    [NotNull]
    public static string RES_TOK_16790
    {
      get
      {
        return RC.GetStr("RES_TOK_16790");
      }
    }
    [NotNull]
    public static string RES_TOK_16791
    {
      get
      {
        return RC.GetStr("RES_TOK_16791");
      }
    }
    [NotNull]
    public static string RES_TOK_16792
    {
      get
      {
        return RC.GetStr("RES_TOK_16792");
      }
    }
    [NotNull]
    public static string RES_TOK_16793
    {
      get
      {
        return RC.GetStr("RES_TOK_16793");
      }
    }
    [NotNull]
    public static string RES_TOK_16794
    {
      get
      {
        return RC.GetStr("RES_TOK_16794");
      }
    }
    [NotNull]
    public static string RES_TOK_16795
    {
      get
      {
        return RC.GetStr("RES_TOK_16795");
      }
    }
    [NotNull]
    public static string RES_TOK_16796
    {
      get
      {
        return RC.GetStr("RES_TOK_16796");
      }
    }
    [NotNull]
    public static string RES_TOK_16797
    {
      get
      {
        return RC.GetStr("RES_TOK_16797");
      }
    }
    [NotNull]
    public static string RES_TOK_16798
    {
      get
      {
        return RC.GetStr("RES_TOK_16798");
      }
    }
    [NotNull]
    public static string RES_TOK_16799
    {
      get
      {
        return RC.GetStr("RES_TOK_16799");
      }
    }
    /// <summary>
    /// RES_TOK_168 appears after RES_TOK_16799 and before RES_TOK_1680. After RES_TOK_16, '7' sorts
    /// before '8', and 168 is a prefix of 1680.
    /// </summary>
    [NotNull]
    public static string RES_TOK_168
    {
      get
      {
        return RC.GetStr("RES_TOK_168");
      }
    }
    /// <summary>
    /// RES_TOK_1680 precedes RES_TOK_16800 as its prefix. It is the last key shorter than five
    /// digits in this block.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1680
    {
      get
      {
        return RC.GetStr("RES_TOK_1680");
      }
    }
    [NotNull]
    public static string RES_TOK_16800
    {
      get
      {
        return RC.GetStr("RES_TOK_16800");
      }
    }
    [NotNull]
    public static string RES_TOK_16801
    {
      get
      {
        return RC.GetStr("RES_TOK_16801");
      }
    }
    [NotNull]
    public static string RES_TOK_16802
    {
      get
      {
        return RC.GetStr("RES_TOK_16802");
      }
    }
    [NotNull]
    public static string RES_TOK_16803
    {
      get
      {
        return RC.GetStr("RES_TOK_16803");
      }
    }
    [NotNull]
    public static string RES_TOK_16804
    {
      get
      {
        return RC.GetStr("RES_TOK_16804");
      }
    }
    [NotNull]
    public static string RES_TOK_16805
    {
      get
      {
        return RC.GetStr("RES_TOK_16805");
      }
    }
    [NotNull]
    public static string RES_TOK_16806
    {
      get
      {
        return RC.GetStr("RES_TOK_16806");
      }
    }
    [NotNull]
    public static string RES_TOK_16807
    {
      get
      {
        return RC.GetStr("RES_TOK_16807");
      }
    }
    [NotNull]
    public static string RES_TOK_16808
    {
      get
      {
        return RC.GetStr("RES_TOK_16808");
      }
    }
    /// <summary>
    /// RES_TOK_16809 ends the block. Its getter, like every property getter above it, returns
    /// whatever RC.GetStr yields for its literal key, without changing the value or storing it.
    /// </summary>
    [NotNull]
    public static string RES_TOK_16809
    {
      get
      {
        return RC.GetStr("RES_TOK_16809");
      }
    }
  }
}
