/*
 * Exposes a block of text resources as static string properties on RS, each of which passes its
 * own name, as a string literal, to RC.GetStr and returns the result. Nothing is stored in RS:
 * every read of a property is a fresh call, so a caller gets whatever RC.GetStr yields at that
 * moment. The properties do not depend on one another. They are listed in ordinal string order of
 * their names, not numeric order, which is why short keys such as RES_TOK_1055 and RES_TOK_106 sit
 * among the five-digit ones.
 */
namespace Core.Rpt.Res;

using Core.Sys;

public static partial class RS {
  /// <summary>
  /// The literal handed to RC.GetStr is the only thing that picks the resource; the property name
  /// plays no part at run time. Renaming a property without changing its literal keeps the old key,
  /// and a typo in the literal looks up a different key. [NotNull] is an annotation for callers and
  /// tools: these getters add no null check of their own, so the promise rests on what RC.GetStr
  /// returns.
  /// </summary>
  [NotNull] public static string RES_TOK_10540 => RC.GetStr("RES_TOK_10540");
  /// <summary>
  /// As an expression-bodied getter this has no backing field, so two reads of RES_TOK_10541 mean
  /// two calls to RC.GetStr. Code that reads the same token many times in a loop can hold it in a
  /// local instead.
  /// </summary>
  [NotNull] public static string RES_TOK_10541 => RC.GetStr("RES_TOK_10541");
  [NotNull] public static string RES_TOK_10542 => RC.GetStr("RES_TOK_10542");
  [NotNull] public static string RES_TOK_10543 => RC.GetStr("RES_TOK_10543");
  [NotNull] public static string RES_TOK_10544 => RC.GetStr("RES_TOK_10544");
  [NotNull] public static string RES_TOK_10545 => RC.GetStr("RES_TOK_10545");
  [NotNull] public static string RES_TOK_10546 => RC.GetStr("RES_TOK_10546");
  [NotNull] public static string RES_TOK_10547 => RC.GetStr("RES_TOK_10547");
  [NotNull] public static string RES_TOK_10548 => RC.GetStr("RES_TOK_10548");
  [NotNull] public static string RES_TOK_10549 => RC.GetStr("RES_TOK_10549");
  /// <summary>
  /// Ordinal order explains this position. RES_TOK_10549 against RES_TOK_1055 first differs at the
  /// fourth digit, '4' before '5', so 10549 comes first. RES_TOK_1055 is a prefix of RES_TOK_10550,
  /// and the shorter string sorts first, so 1055 lands between them.
  /// </summary>
  [NotNull] public static string RES_TOK_1055 => RC.GetStr("RES_TOK_1055");
  [NotNull] public static string RES_TOK_10550 => RC.GetStr("RES_TOK_10550");
  [NotNull] public static string RES_TOK_10551 => RC.GetStr("RES_TOK_10551");
  [NotNull] public static string RES_TOK_10552 => RC.GetStr("RES_TOK_10552");
  [NotNull] public static string RES_TOK_10553 => RC.GetStr("RES_TOK_10553");
  [NotNull] public static string RES_TOK_10554 => RC.GetStr("RES_TOK_10554");
  [NotNull] public static string RES_TOK_10555 => RC.GetStr("RES_TOK_10555");
  [NotNull] public static string RES_TOK_10556 => RC.GetStr("RES_TOK_10556");
  [NotNull] public static string RES_TOK_10557 => RC.GetStr("RES_TOK_10557");
  [NotNull] public static string RES_TOK_10558 => RC.GetStr("RES_TOK_10558");
  [NotNull] public static string RES_TOK_10559 => RC.GetStr("RES_TOK_10559");
  /// <summary>
  /// The same rule places RES_TOK_1056 after RES_TOK_10559 and before RES_TOK_10560. Each
  /// four-digit key from 1055 to 1059 follows the five-digit key ending in 9 of the previous ten.
  /// </summary>
  [NotNull] public static string RES_TOK_1056 => RC.GetStr("RES_TOK_1056");
  [NotNull] public static string RES_TOK_10560 => RC.GetStr("RES_TOK_10560");
  [NotNull] public static string RES_TOK_10561 => RC.GetStr("RES_TOK_10561");
  [NotNull] public static string RES_TOK_10562 => RC.GetStr("RES_TOK_10562");
  [NotNull] public static string RES_TOK_10563 => RC.GetStr("RES_TOK_10563");
  [NotNull] public static string RES_TOK_10564 => RC.GetStr("RES_TOK_10564");
  [NotNull] public static string RES_TOK_10565 => RC.GetStr("RES_TOK_10565");
  [NotNull] public static string RES_TOK_10566 => RC.GetStr("RES_TOK_10566");
  [NotNull] public static string RES_TOK_10567 => RC.GetStr("RES_TOK_10567");
  [NotNull] public static string RES_TOK_10568 => RC.GetStr("RES_TOK_10568");
  [NotNull] public static string RES_TOK_10569 => RC.GetStr("RES_TOK_10569");
  /// <summary>
  /// The position of an entry here has no effect on behaviour, since each getter stands alone. The
  /// order only helps a reader find a key or see where a new one belongs.
  /// </summary>
  [NotNull] public static string RES_TOK_1057 => RC.GetStr("RES_TOK_1057");
  [NotNull] public static string RES_TOK_10570 => RC.GetStr("RES_TOK_10570");
  [NotNull] public static string RES_TOK_10571 => RC.GetStr("RES_TOK_10571");
  [NotNull] public static string RES_TOK_10572 => RC.GetStr("RES_TOK_10572");
  [NotNull] public static string RES_TOK_10573 => RC.GetStr("RES_TOK_10573");
  [NotNull] public static string RES_TOK_10574 => RC.GetStr("RES_TOK_10574");
  [NotNull] public static string RES_TOK_10575 => RC.GetStr("RES_TOK_10575");
  [NotNull] public static string RES_TOK_10576 => RC.GetStr("RES_TOK_10576");
  [NotNull] public static string RES_TOK_10577 => RC.GetStr("RES_TOK_10577");
  [NotNull] public static string RES_TOK_10578 => RC.GetStr("RES_TOK_10578");
  [NotNull] public static string RES_TOK_10579 => RC.GetStr("RES_TOK_10579");
  [NotNull] public static string RES_TOK_1058 => RC.GetStr("RES_TOK_1058");
  [NotNull] public static string RES_TOK_10580 => RC.GetStr("RES_TOK_10580");
  [NotNull] public static string RES_TOK_10581 => RC.GetStr("RES_TOK_10581");
  [NotNull] public static string RES_TOK_10582 => RC.GetStr("RES_TOK_10582");
  [NotNull] public static string RES_TOK_10583 => RC.GetStr("RES_TOK_10583");
  [NotNull] public static string RES_TOK_10584 => RC.GetStr("RES_TOK_10584");
  [NotNull] public static string RES_TOK_10585 => RC.GetStr("RES_TOK_10585");
  [NotNull] public static string RES_TOK_10586 => RC.GetStr("RES_TOK_10586");
  [NotNull] public static string RES_TOK_10587 => RC.GetStr("RES_TOK_10587");
  [NotNull] public static string RES_TOK_10588 => RC.GetStr("RES_TOK_10588");
  [NotNull] public static string RES_TOK_10589 => RC.GetStr("RES_TOK_10589");
  [NotNull] public static string RES_TOK_1059 => RC.GetStr("RES_TOK_1059");
  [NotNull] public static string RES_TOK_10590 => RC.GetStr("RES_TOK_10590");
  [NotNull] public static string RES_TOK_10591 => RC.GetStr("RES_TOK_10591");
  [NotNull] public static string RES_TOK_10592 => RC.GetStr("RES_TOK_10592");
  [NotNull] public static string RES_TOK_10593 => RC.GetStr("RES_TOK_10593");
  [NotNull] public static string RES_TOK_10594 => RC.GetStr("RES_TOK_10594");
  [NotNull] public static string RES_TOK_10595 => RC.GetStr("RES_TOK_10595");
  [NotNull] public static string RES_TOK_10596 => RC.GetStr("RES_TOK_10596");
  [NotNull] public static string RES_TOK_10597 => RC.GetStr("RES_TOK_10597");
  [NotNull] public static string RES_TOK_10598 => RC.GetStr("RES_TOK_10598");
  [NotNull] public static string RES_TOK_10599 => RC.GetStr("RES_TOK_10599");
  /// <summary>
  /// RES_TOK_106 follows RES_TOK_10599 because the third digit '6' is greater than '5'. It precedes
  /// RES_TOK_1060 because it is a prefix of it.
  /// </summary>
  [NotNull] public static string RES_TOK_106 => RC.GetStr("RES_TOK_106");
  /// <summary>
  /// RES_TOK_1060 is itself a prefix of RES_TOK_10600, so it sits just before it. Sorted order for
  /// these names is therefore 10599, 106, 1060, 10600.
  /// </summary>
  [NotNull] public static string RES_TOK_1060 => RC.GetStr("RES_TOK_1060");
  [NotNull] public static string RES_TOK_10600 => RC.GetStr("RES_TOK_10600");
  [NotNull] public static string RES_TOK_10601 => RC.GetStr("RES_TOK_10601");
  [NotNull] public static string RES_TOK_10602 => RC.GetStr("RES_TOK_10602");
  [NotNull] public static string RES_TOK_10603 => RC.GetStr("RES_TOK_10603");
  [NotNull] public static string RES_TOK_10604 => RC.GetStr("RES_TOK_10604");
  [NotNull] public static string RES_TOK_10605 => RC.GetStr("RES_TOK_10605");
  [NotNull] public static string RES_TOK_10606 => RC.GetStr("RES_TOK_10606");
  [NotNull] public static string RES_TOK_10607 => RC.GetStr("RES_TOK_10607");
  [NotNull] public static string RES_TOK_10608 => RC.GetStr("RES_TOK_10608");
  [NotNull] public static string RES_TOK_10609 => RC.GetStr("RES_TOK_10609");
  [NotNull] public static string RES_TOK_1061 => RC.GetStr("RES_TOK_1061");
  [NotNull] public static string RES_TOK_10610 => RC.GetStr("RES_TOK_10610");
  [NotNull] public static string RES_TOK_10611 => RC.GetStr("RES_TOK_10611");
  [NotNull] public static string RES_TOK_10612 => RC.GetStr("RES_TOK_10612");
  [NotNull] public static string RES_TOK_10613 => RC.GetStr("RES_TOK_10613");
  [NotNull] public static string RES_TOK_10614 => RC.GetStr("RES_TOK_10614");
  [NotNull] public static string RES_TOK_10615 => RC.GetStr("RES_TOK_10615");
  [NotNull] public static string RES_TOK_10616 => RC.GetStr("RES_TOK_10616");
  [NotNull] public static string RES_TOK_10617 => RC.GetStr("RES_TOK_10617");
  [NotNull] public static string RES_TOK_10618 => RC.GetStr("RES_TOK_10618");
  [NotNull] public static string RES_TOK_10619 => RC.GetStr("RES_TOK_10619");
  [NotNull] public static string RES_TOK_1062 => RC.GetStr("RES_TOK_1062");
  [NotNull] public static string RES_TOK_10620 => RC.GetStr("RES_TOK_10620");
  [NotNull] public static string RES_TOK_10621 => RC.GetStr("RES_TOK_10621");
  [NotNull] public static string RES_TOK_10622 => RC.GetStr("RES_TOK_10622");
  [NotNull] public static string RES_TOK_10623 => RC.GetStr("RES_TOK_10623");
  /// <summary>
  /// These getters keep no state of their own, so concurrent reads from several threads do not
  /// interfere within RS. Any thread-safety beyond that depends on RC.GetStr.
  /// </summary>
  [NotNull] public static string RES_TOK_10624 => RC.GetStr("RES_TOK_10624");
  [NotNull] public static string RES_TOK_10625 => RC.GetStr("RES_TOK_10625");
  [NotNull] public static string RES_TOK_10626 => RC.GetStr("RES_TOK_10626");
  [NotNull] public static string RES_TOK_10627 => RC.GetStr("RES_TOK_10627");
  [NotNull] public static string RES_TOK_10628 => RC.GetStr("RES_TOK_10628");
  [NotNull] public static string RES_TOK_10629 => RC.GetStr("RES_TOK_10629");
  [NotNull] public static string RES_TOK_1063 => RC.GetStr("RES_TOK_1063");
  [NotNull] public static string RES_TOK_10630 => RC.GetStr("RES_TOK_10630");
  [NotNull] public static string RES_TOK_10631 => RC.GetStr("RES_TOK_10631");
  [NotNull] public static string RES_TOK_10632 => RC.GetStr("RES_TOK_10632");
  [NotNull] public static string RES_TOK_10633 => RC.GetStr("RES_TOK_10633");
  [NotNull] public static string RES_TOK_10634 => RC.GetStr("RES_TOK_10634");
  [NotNull] public static string RES_TOK_10635 => RC.GetStr("RES_TOK_10635");
  [NotNull] public static string RES_TOK_10636 => RC.GetStr("RES_TOK_10636");
  [NotNull] public static string RES_TOK_10637 => RC.GetStr("RES_TOK_10637");
  [NotNull] public static string RES_TOK_10638 => RC.GetStr("RES_TOK_10638");
  [NotNull] public static string RES_TOK_10639 => RC.GetStr("RES_TOK_10639");
  [NotNull] public static string RES_TOK_1064 => RC.GetStr("RES_TOK_1064");
  [NotNull] public static string RES_TOK_10640 => RC.GetStr("RES_TOK_10640");
  [NotNull] public static string RES_TOK_10641 => RC.GetStr("RES_TOK_10641");
  [NotNull] public static string RES_TOK_10642 => RC.GetStr("RES_TOK_10642");
  [NotNull] public static string RES_TOK_10643 => RC.GetStr("RES_TOK_10643");
  [NotNull] public static string RES_TOK_10644 => RC.GetStr("RES_TOK_10644");
  [NotNull] public static string RES_TOK_10645 => RC.GetStr("RES_TOK_10645");
  [NotNull] public static string RES_TOK_10646 => RC.GetStr("RES_TOK_10646");
  [NotNull] public static string RES_TOK_10647 => RC.GetStr("RES_TOK_10647");
  [NotNull] public static string RES_TOK_10648 => RC.GetStr("RES_TOK_10648");
  [NotNull] public static string RES_TOK_10649 => RC.GetStr("RES_TOK_10649");
  [NotNull] public static string RES_TOK_1065 => RC.GetStr("RES_TOK_1065");
  [NotNull] public static string RES_TOK_10650 => RC.GetStr("RES_TOK_10650");
  [NotNull] public static string RES_TOK_10651 => RC.GetStr("RES_TOK_10651");
  [NotNull] public static string RES_TOK_10652 => RC.GetStr("RES_TOK_10652");
  [NotNull] public static string RES_TOK_10653 => RC.GetStr("RES_TOK_10653");
  [NotNull] public static string RES_TOK_10654 => RC.GetStr("RES_TOK_10654");
  [NotNull] public static string RES_TOK_10655 => RC.GetStr("RES_TOK_10655");
  [NotNull] public static string RES_TOK_10656 => RC.GetStr("RES_TOK_10656");
  [NotNull] public static string RES_TOK_10657 => RC.GetStr("RES_TOK_10657");
  [NotNull] public static string RES_TOK_10658 => RC.GetStr("RES_TOK_10658");
  [NotNull] public static string RES_TOK_10659 => RC.GetStr("RES_TOK_10659");
  [NotNull] public static string RES_TOK_1066 => RC.GetStr("RES_TOK_1066");
  [NotNull] public static string RES_TOK_10660 => RC.GetStr("RES_TOK_10660");
  [NotNull] public static string RES_TOK_10661 => RC.GetStr("RES_TOK_10661");
  [NotNull] public static string RES_TOK_10662 => RC.GetStr("RES_TOK_10662");
  [NotNull] public static string RES_TOK_10663 => RC.GetStr("RES_TOK_10663");
  [NotNull] public static string RES_TOK_10664 => RC.GetStr("RES_TOK_10664");
  [NotNull] public static string RES_TOK_10665 => RC.GetStr("RES_TOK_10665");
  [NotNull] public static string RES_TOK_10666 => RC.GetStr("RES_TOK_10666");
  [NotNull] public static string RES_TOK_10667 => RC.GetStr("RES_TOK_10667");
  [NotNull] public static string RES_TOK_10668 => RC.GetStr("RES_TOK_10668");
  [NotNull] public static string RES_TOK_10669 => RC.GetStr("RES_TOK_10669");
  [NotNull] public static string RES_TOK_1067 => RC.GetStr("RES_TOK_1067");
  [NotNull] public static string RES_TOK_10670 => RC.GetStr("RES_TOK_10670");
  [NotNull] public static string RES_TOK_10671 => RC.GetStr("RES_TOK_10671");
  [NotNull] public static string RES_TOK_10672 => RC.GetStr("RES_TOK_10672");
  [NotNull] public static string RES_TOK_10673 => RC.GetStr("RES_TOK_10673");
  [NotNull] public static string RES_TOK_10674 => RC.GetStr("RES_TOK_10674");
  [NotNull] public static string RES_TOK_10675 => RC.GetStr("RES_TOK_10675");
  [NotNull] public static string RES_TOK_10676 => RC.GetStr("RES_TOK_10676");
  [NotNull] public static string RES_TOK_10677 => RC.GetStr("RES_TOK_10677");
  [NotNull] public static string RES_TOK_10678 => RC.GetStr("RES_TOK_10678");
  [NotNull] public static string RES_TOK_10679 => RC.GetStr("RES_TOK_10679");
  [NotNull] public static string RES_TOK_1068 => RC.GetStr("RES_TOK_1068");
  [NotNull] public static string RES_TOK_10680 => RC.GetStr("RES_TOK_10680");
  [NotNull] public static string RES_TOK_10681 => RC.GetStr("RES_TOK_10681");
  [NotNull] public static string RES_TOK_10682 => RC.GetStr("RES_TOK_10682");
  [NotNull] public static string RES_TOK_10683 => RC.GetStr("RES_TOK_10683");
  [NotNull] public static string RES_TOK_10684 => RC.GetStr("RES_TOK_10684");
  [NotNull] public static string RES_TOK_10685 => RC.GetStr("RES_TOK_10685");
  [NotNull] public static string RES_TOK_10686 => RC.GetStr("RES_TOK_10686");
  [NotNull] public static string RES_TOK_10687 => RC.GetStr("RES_TOK_10687");
  [NotNull] public static string RES_TOK_10688 => RC.GetStr("RES_TOK_10688");
  [NotNull] public static string RES_TOK_10689 => RC.GetStr("RES_TOK_10689");
  [NotNull] public static string RES_TOK_1069 => RC.GetStr("RES_TOK_1069");
  [NotNull] public static string RES_TOK_10690 => RC.GetStr("RES_TOK_10690");
  [NotNull] public static string RES_TOK_10691 => RC.GetStr("RES_TOK_10691");
  [NotNull] public static string RES_TOK_10692 => RC.GetStr("RES_TOK_10692");
  [NotNull] public static string RES_TOK_10693 => RC.GetStr("RES_TOK_10693");
  [NotNull] public static string RES_TOK_10694 => RC.GetStr("RES_TOK_10694");
  [NotNull] public static string RES_TOK_10695 => RC.GetStr("RES_TOK_10695");
  [NotNull] public static string RES_TOK_10696 => RC.GetStr("RES_TOK_10696");
  [NotNull] public static string RES_TOK_10697 => RC.GetStr("RES_TOK_10697");
  [NotNull] public static string RES_TOK_10698 => RC.GetStr("RES_TOK_10698");
  [NotNull] public static string RES_TOK_10699 => RC.GetStr("RES_TOK_10699");
  /// <summary>
  /// RES_TOK_107 repeats the pattern of RES_TOK_106. It comes after RES_TOK_10699 since '7' is
  /// greater than '6' at the third digit, and before RES_TOK_1070, of which it is a prefix.
  /// </summary>
  [NotNull] public static string RES_TOK_107 => RC.GetStr("RES_TOK_107");
  /// <summary>
  /// RES_TOK_1070 precedes RES_TOK_10700 by the prefix rule. From here each four-digit key
  /// RES_TOK_107d follows RES_TOK_107(d-1)9, for example 1071 after 10709.
  /// </summary>
  [NotNull] public static string RES_TOK_1070 => RC.GetStr("RES_TOK_1070");
  [NotNull] public static string RES_TOK_10700 => RC.GetStr("RES_TOK_10700");
  [NotNull] public static string RES_TOK_10701 => RC.GetStr("RES_TOK_10701");
  [NotNull] public static string RES_TOK_10702 => RC.GetStr("RES_TOK_10702");
  [NotNull] public static string RES_TOK_10703 => RC.GetStr("RES_TOK_10703");
  [NotNull] public static string RES_TOK_10704 => RC.GetStr("RES_TOK_10704");
  [NotNull] public static string RES_TOK_10705 => RC.GetStr("RES_TOK_10705");
  [NotNull] public static string RES_TOK_10706 => RC.GetStr("RES_TOK_10706");
  [NotNull] public static string RES_TOK_10707 => RC.GetStr("RES_TOK_10707");
  [NotNull] public static string RES_TOK_10708 => RC.GetStr("RES_TOK_10708");
  [NotNull] public static string RES_TOK_10709 => RC.GetStr("RES_TOK_10709");
  [NotNull] public static string RES_TOK_1071 => RC.GetStr("RES_TOK_1071");
  [NotNull] public static string RES_TOK_10710 => RC.GetStr("RES_TOK_10710");
  [NotNull] public static string RES_TOK_10711 => RC.GetStr("RES_TOK_10711");
  [NotNull] public static string RES_TOK_10712 => RC.GetStr("RES_TOK_10712");
  [NotNull] public static string RES_TOK_10713 => RC.GetStr("RES_TOK_10713");
  [NotNull] public static string RES_TOK_10714 => RC.GetStr("RES_TOK_10714");
  [NotNull] public static string RES_TOK_10715 => RC.GetStr("RES_TOK_10715");
  [NotNull] public static string RES_TOK_10716 => RC.GetStr("RES_TOK_10716");
  [NotNull] public static string RES_TOK_10717 => RC.GetStr("RES_TOK_10717");
  [NotNull] public static string RES_TOK_10718 => RC.GetStr("RES_TOK_10718");
  [NotNull] public static string RES_TOK_10719 => RC.GetStr("RES_TOK_10719");
  /// <summary>
  /// RES_TOK_1072 follows RES_TOK_10719, where '2' beats '1' at the fourth digit. It precedes
  /// RES_TOK_10720, the last entry here.
  /// </summary>
  [NotNull] public static string RES_TOK_1072 => RC.GetStr("RES_TOK_1072");
  /// <summary>
  /// A property name may appear only once in RS, and a second RES_TOK_10720 anywhere in the class
  /// is a compile error. Two properties with different names but the same literal would still
  /// compile and return the same text, so check both the name and the literal when adding an entry.
  /// Keep new entries in ordinal order with the rest.
  /// </summary>
  [NotNull] public static string RES_TOK_10720 => RC.GetStr("RES_TOK_10720");
}
