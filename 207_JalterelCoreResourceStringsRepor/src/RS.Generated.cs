namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
		/// <snippet_token>RES_TOK_11520</snippet_token>
		public static string RES_TOK_11520 => RC.GetStr("RES_TOK_11520");
		/// <snippet_token>RES_TOK_11521</snippet_token>
		public static string RES_TOK_11521 => RC.GetStr("RES_TOK_11521");
		/// <snippet_token>RES_TOK_11522</snippet_token>
		public static string RES_TOK_11522 => RC.GetStr("RES_TOK_11522");
		/// <snippet_token>RES_TOK_11523</snippet_token>
		public static string RES_TOK_11523 => RC.GetStr("RES_TOK_11523");
		/// <snippet_token>RES_TOK_11524</snippet_token>
		public static string RES_TOK_11524 => RC.GetStr("RES_TOK_11524");
		/// <snippet_token>RES_TOK_11525</snippet_token>
		public static string RES_TOK_11525 => RC.GetStr("RES_TOK_11525");
		/// <snippet_token>RES_TOK_11526</snippet_token>
		public static string RES_TOK_11526 => RC.GetStr("RES_TOK_11526");
		/// <snippet_token>RES_TOK_11527</snippet_token>
		public static string RES_TOK_11527 => RC.GetStr("RES_TOK_11527");
		/// <snippet_token>RES_TOK_11528</snippet_token>
		public static string RES_TOK_11528 => RC.GetStr("RES_TOK_11528");
		/// <snippet_token>RES_TOK_11529</snippet_token>
		public static string RES_TOK_11529 => RC.GetStr("RES_TOK_11529");
		/// <snippet_token>RES_TOK_1153</snippet_token>
		public static string RES_TOK_1153 => RC.GetStr("RES_TOK_1153");
		/// <snippet_token>RES_TOK_11530</snippet_token>
		public static string RES_TOK_11530 => RC.GetStr("RES_TOK_11530");
		/// <snippet_token>RES_TOK_11531</snippet_token>
		public static string RES_TOK_11531 => RC.GetStr("RES_TOK_11531");
		/// <snippet_token>RES_TOK_11532</snippet_token>
		public static string RES_TOK_11532 => RC.GetStr("RES_TOK_11532");
		/// <snippet_token>RES_TOK_11533</snippet_token>
		public static string RES_TOK_11533 => RC.GetStr("RES_TOK_11533");
		/// <snippet_token>RES_TOK_11534</snippet_token>
		public static string RES_TOK_11534 => RC.GetStr("RES_TOK_11534");
		/// <snippet_token>RES_TOK_11535</snippet_token>
		public static string RES_TOK_11535 => RC.GetStr("RES_TOK_11535");
		/// <snippet_token>RES_TOK_11536</snippet_token>
		public static string RES_TOK_11536 => RC.GetStr("RES_TOK_11536");
		/// <snippet_token>RES_TOK_11537</snippet_token>
		public static string RES_TOK_11537 => RC.GetStr("RES_TOK_11537");
		/// <snippet_token>RES_TOK_11538</snippet_token>
		public static string RES_TOK_11538 => RC.GetStr("RES_TOK_11538");
		/// <snippet_token>RES_TOK_11539</snippet_token>
		public static string RES_TOK_11539 => RC.GetStr("RES_TOK_11539");
		/// <snippet_token>RES_TOK_1154</snippet_token>
		public static string RES_TOK_1154 => RC.GetStr("RES_TOK_1154");
		/// <snippet_token>RES_TOK_11540</snippet_token>
		public static string RES_TOK_11540 => RC.GetStr("RES_TOK_11540");
		/// <snippet_token>RES_TOK_11541</snippet_token>
		public static string RES_TOK_11541 => RC.GetStr("RES_TOK_11541");
		/// <snippet_token>RES_TOK_11542</snippet_token>
		public static string RES_TOK_11542 => RC.GetStr("RES_TOK_11542");
		/// <snippet_token>RES_TOK_11543</snippet_token>
		public static string RES_TOK_11543 => RC.GetStr("RES_TOK_11543");
		/// <snippet_token>RES_TOK_11544</snippet_token>
		public static string RES_TOK_11544 => RC.GetStr("RES_TOK_11544");
		/// <snippet_token>RES_TOK_11545</snippet_token>
		public static string RES_TOK_11545 => RC.GetStr("RES_TOK_11545");
		/// <snippet_token>RES_TOK_11546</snippet_token>
		public static string RES_TOK_11546 => RC.GetStr("RES_TOK_11546");
		/// <snippet_token>RES_TOK_11547</snippet_token>
		public static string RES_TOK_11547 => RC.GetStr("RES_TOK_11547");
		/// <snippet_token>RES_TOK_11548</snippet_token>
		public static string RES_TOK_11548 => RC.GetStr("RES_TOK_11548");
		/// <snippet_token>RES_TOK_11549</snippet_token>
		public static string RES_TOK_11549 => RC.GetStr("RES_TOK_11549");
		/// <snippet_token>RES_TOK_1155</snippet_token>
		public static string RES_TOK_1155 => RC.GetStr("RES_TOK_1155");
		/// <snippet_token>RES_TOK_11550</snippet_token>
		public static string RES_TOK_11550 => RC.GetStr("RES_TOK_11550");
		/// <snippet_token>RES_TOK_11551</snippet_token>
		public static string RES_TOK_11551 => RC.GetStr("RES_TOK_11551");
		/// <snippet_token>RES_TOK_11552</snippet_token>
		public static string RES_TOK_11552 => RC.GetStr("RES_TOK_11552");
		/// <snippet_token>RES_TOK_11553</snippet_token>
		public static string RES_TOK_11553 => RC.GetStr("RES_TOK_11553");
		/// <snippet_token>RES_TOK_11554</snippet_token>
		public static string RES_TOK_11554 => RC.GetStr("RES_TOK_11554");
		/// <snippet_token>RES_TOK_11555</snippet_token>
		public static string RES_TOK_11555 => RC.GetStr("RES_TOK_11555");
		/// <snippet_token>RES_TOK_11556</snippet_token>
		public static string RES_TOK_11556 => RC.GetStr("RES_TOK_11556");
		/// <snippet_token>RES_TOK_11557</snippet_token>
		public static string RES_TOK_11557 => RC.GetStr("RES_TOK_11557");
		/// <snippet_token>RES_TOK_11558</snippet_token>
		public static string RES_TOK_11558 => RC.GetStr("RES_TOK_11558");
		/// <snippet_token>RES_TOK_11559</snippet_token>
		public static string RES_TOK_11559 => RC.GetStr("RES_TOK_11559");
		/// <snippet_token>RES_TOK_1156</snippet_token>
		public static string RES_TOK_1156 => RC.GetStr("RES_TOK_1156");
		/// <snippet_token>RES_TOK_11560</snippet_token>
		public static string RES_TOK_11560 => RC.GetStr("RES_TOK_11560");
		/// <snippet_token>RES_TOK_11561</snippet_token>
		public static string RES_TOK_11561 => RC.GetStr("RES_TOK_11561");
		/// <snippet_token>RES_TOK_11562</snippet_token>
		public static string RES_TOK_11562 => RC.GetStr("RES_TOK_11562");
		/// <snippet_token>RES_TOK_11563</snippet_token>
		public static string RES_TOK_11563 => RC.GetStr("RES_TOK_11563");
		/// <snippet_token>RES_TOK_11564</snippet_token>
		public static string RES_TOK_11564 => RC.GetStr("RES_TOK_11564");
		/// <snippet_token>RES_TOK_11565</snippet_token>
		public static string RES_TOK_11565 => RC.GetStr("RES_TOK_11565");
		/// <snippet_token>RES_TOK_11566</snippet_token>
		public static string RES_TOK_11566 => RC.GetStr("RES_TOK_11566");
		/// <snippet_token>RES_TOK_11567</snippet_token>
		public static string RES_TOK_11567 => RC.GetStr("RES_TOK_11567");
		/// <snippet_token>RES_TOK_11568</snippet_token>
		public static string RES_TOK_11568 => RC.GetStr("RES_TOK_11568");
		/// <snippet_token>RES_TOK_11569</snippet_token>
		public static string RES_TOK_11569 => RC.GetStr("RES_TOK_11569");
		/// <snippet_token>RES_TOK_1157</snippet_token>
		public static string RES_TOK_1157 => RC.GetStr("RES_TOK_1157");
		/// <snippet_token>RES_TOK_11570</snippet_token>
		public static string RES_TOK_11570 => RC.GetStr("RES_TOK_11570");
		/// <snippet_token>RES_TOK_11571</snippet_token>
		public static string RES_TOK_11571 => RC.GetStr("RES_TOK_11571");
		/// <snippet_token>RES_TOK_11572</snippet_token>
		public static string RES_TOK_11572 => RC.GetStr("RES_TOK_11572");
		/// <snippet_token>RES_TOK_11573</snippet_token>
		public static string RES_TOK_11573 => RC.GetStr("RES_TOK_11573");
		/// <snippet_token>RES_TOK_11574</snippet_token>
		public static string RES_TOK_11574 => RC.GetStr("RES_TOK_11574");
		/// <snippet_token>RES_TOK_11575</snippet_token>
		public static string RES_TOK_11575 => RC.GetStr("RES_TOK_11575");
		/// <snippet_token>RES_TOK_11576</snippet_token>
		public static string RES_TOK_11576 => RC.GetStr("RES_TOK_11576");
		/// <snippet_token>RES_TOK_11577</snippet_token>
		public static string RES_TOK_11577 => RC.GetStr("RES_TOK_11577");
		/// <snippet_token>RES_TOK_11578</snippet_token>
		public static string RES_TOK_11578 => RC.GetStr("RES_TOK_11578");
		/// <snippet_token>RES_TOK_11579</snippet_token>
		public static string RES_TOK_11579 => RC.GetStr("RES_TOK_11579");
		/// <snippet_token>RES_TOK_1158</snippet_token>
		public static string RES_TOK_1158 => RC.GetStr("RES_TOK_1158");
		/// <snippet_token>RES_TOK_11580</snippet_token>
		public static string RES_TOK_11580 => RC.GetStr("RES_TOK_11580");
		/// <snippet_token>RES_TOK_11581</snippet_token>
		public static string RES_TOK_11581 => RC.GetStr("RES_TOK_11581");
		/// <snippet_token>RES_TOK_11582</snippet_token>
		public static string RES_TOK_11582 => RC.GetStr("RES_TOK_11582");
		/// <snippet_token>RES_TOK_11583</snippet_token>
		public static string RES_TOK_11583 => RC.GetStr("RES_TOK_11583");
		/// <snippet_token>RES_TOK_11584</snippet_token>
		public static string RES_TOK_11584 => RC.GetStr("RES_TOK_11584");
		/// <snippet_token>RES_TOK_11585</snippet_token>
		public static string RES_TOK_11585 => RC.GetStr("RES_TOK_11585");
		/// <snippet_token>RES_TOK_11586</snippet_token>
		public static string RES_TOK_11586 => RC.GetStr("RES_TOK_11586");
		/// <snippet_token>RES_TOK_11587</snippet_token>
		public static string RES_TOK_11587 => RC.GetStr("RES_TOK_11587");
		/// <snippet_token>RES_TOK_11588</snippet_token>
		public static string RES_TOK_11588 => RC.GetStr("RES_TOK_11588");
		/// <snippet_token>RES_TOK_11589</snippet_token>
		public static string RES_TOK_11589 => RC.GetStr("RES_TOK_11589");
		/// <snippet_token>RES_TOK_1159</snippet_token>
		public static string RES_TOK_1159 => RC.GetStr("RES_TOK_1159");
		/// <snippet_token>RES_TOK_11590</snippet_token>
		public static string RES_TOK_11590 => RC.GetStr("RES_TOK_11590");
		/// <snippet_token>RES_TOK_11591</snippet_token>
		public static string RES_TOK_11591 => RC.GetStr("RES_TOK_11591");
		/// <snippet_token>RES_TOK_11592</snippet_token>
		public static string RES_TOK_11592 => RC.GetStr("RES_TOK_11592");
		/// <snippet_token>RES_TOK_11593</snippet_token>
		public static string RES_TOK_11593 => RC.GetStr("RES_TOK_11593");
		/// <snippet_token>RES_TOK_11594</snippet_token>
		public static string RES_TOK_11594 => RC.GetStr("RES_TOK_11594");
		/// <snippet_token>RES_TOK_11595</snippet_token>
		public static string RES_TOK_11595 => RC.GetStr("RES_TOK_11595");
		/// <snippet_token>RES_TOK_11596</snippet_token>
		public static string RES_TOK_11596 => RC.GetStr("RES_TOK_11596");
		/// <snippet_token>RES_TOK_11597</snippet_token>
		public static string RES_TOK_11597 => RC.GetStr("RES_TOK_11597");
		/// <snippet_token>RES_TOK_11598</snippet_token>
		public static string RES_TOK_11598 => RC.GetStr("RES_TOK_11598");
		/// <snippet_token>RES_TOK_11599</snippet_token>
		public static string RES_TOK_11599 => RC.GetStr("RES_TOK_11599");
		/// <snippet_token>RES_TOK_116</snippet_token>
		public static string RES_TOK_116 => RC.GetStr("RES_TOK_116");
		/// <snippet_token>RES_TOK_1160</snippet_token>
		public static string RES_TOK_1160 => RC.GetStr("RES_TOK_1160");
		/// <snippet_token>RES_TOK_11600</snippet_token>
		public static string RES_TOK_11600 => RC.GetStr("RES_TOK_11600");
		/// <snippet_token>RES_TOK_11601</snippet_token>
		public static string RES_TOK_11601 => RC.GetStr("RES_TOK_11601");
		/// <snippet_token>RES_TOK_11602</snippet_token>
		public static string RES_TOK_11602 => RC.GetStr("RES_TOK_11602");
		/// <snippet_token>RES_TOK_11603</snippet_token>
		public static string RES_TOK_11603 => RC.GetStr("RES_TOK_11603");
		/// <snippet_token>RES_TOK_11604</snippet_token>
		public static string RES_TOK_11604 => RC.GetStr("RES_TOK_11604");
		/// <snippet_token>RES_TOK_11605</snippet_token>
		public static string RES_TOK_11605 => RC.GetStr("RES_TOK_11605");
		/// <snippet_token>RES_TOK_11606</snippet_token>
		public static string RES_TOK_11606 => RC.GetStr("RES_TOK_11606");
		/// <snippet_token>RES_TOK_11607</snippet_token>
		public static string RES_TOK_11607 => RC.GetStr("RES_TOK_11607");
		/// <snippet_token>RES_TOK_11608</snippet_token>
		public static string RES_TOK_11608 => RC.GetStr("RES_TOK_11608");
		/// <snippet_token>RES_TOK_11609</snippet_token>
		public static string RES_TOK_11609 => RC.GetStr("RES_TOK_11609");
		/// <snippet_token>RES_TOK_1161</snippet_token>
		public static string RES_TOK_1161 => RC.GetStr("RES_TOK_1161");
		/// <snippet_token>RES_TOK_11610</snippet_token>
		public static string RES_TOK_11610 => RC.GetStr("RES_TOK_11610");
		/// <snippet_token>RES_TOK_11611</snippet_token>
		public static string RES_TOK_11611 => RC.GetStr("RES_TOK_11611");
		/// <snippet_token>RES_TOK_11612</snippet_token>
		public static string RES_TOK_11612 => RC.GetStr("RES_TOK_11612");
		/// <snippet_token>RES_TOK_11613</snippet_token>
		public static string RES_TOK_11613 => RC.GetStr("RES_TOK_11613");
		/// <snippet_token>RES_TOK_11614</snippet_token>
		public static string RES_TOK_11614 => RC.GetStr("RES_TOK_11614");
		/// <snippet_token>RES_TOK_11615</snippet_token>
		public static string RES_TOK_11615 => RC.GetStr("RES_TOK_11615");
		/// <snippet_token>RES_TOK_11616</snippet_token>
		public static string RES_TOK_11616 => RC.GetStr("RES_TOK_11616");
		/// <snippet_token>RES_TOK_11617</snippet_token>
		public static string RES_TOK_11617 => RC.GetStr("RES_TOK_11617");
		/// <snippet_token>RES_TOK_11618</snippet_token>
		public static string RES_TOK_11618 => RC.GetStr("RES_TOK_11618");
		/// <snippet_token>RES_TOK_11619</snippet_token>
		public static string RES_TOK_11619 => RC.GetStr("RES_TOK_11619");
		/// <snippet_token>RES_TOK_1162</snippet_token>
		public static string RES_TOK_1162 => RC.GetStr("RES_TOK_1162");
		/// <snippet_token>RES_TOK_11620</snippet_token>
		public static string RES_TOK_11620 => RC.GetStr("RES_TOK_11620");
		/// <snippet_token>RES_TOK_11621</snippet_token>
		public static string RES_TOK_11621 => RC.GetStr("RES_TOK_11621");
		/// <snippet_token>RES_TOK_11622</snippet_token>
		public static string RES_TOK_11622 => RC.GetStr("RES_TOK_11622");
		/// <snippet_token>RES_TOK_11623</snippet_token>
		public static string RES_TOK_11623 => RC.GetStr("RES_TOK_11623");
		/// <snippet_token>RES_TOK_11624</snippet_token>
		public static string RES_TOK_11624 => RC.GetStr("RES_TOK_11624");
		/// <snippet_token>RES_TOK_11625</snippet_token>
		public static string RES_TOK_11625 => RC.GetStr("RES_TOK_11625");
		/// <snippet_token>RES_TOK_11626</snippet_token>
		public static string RES_TOK_11626 => RC.GetStr("RES_TOK_11626");
		/// <snippet_token>RES_TOK_11627</snippet_token>
		public static string RES_TOK_11627 => RC.GetStr("RES_TOK_11627");
		/// <snippet_token>RES_TOK_11628</snippet_token>
		public static string RES_TOK_11628 => RC.GetStr("RES_TOK_11628");
		/// <snippet_token>RES_TOK_11629</snippet_token>
		public static string RES_TOK_11629 => RC.GetStr("RES_TOK_11629");
		/// <snippet_token>RES_TOK_1163</snippet_token>
		public static string RES_TOK_1163 => RC.GetStr("RES_TOK_1163");
		/// <snippet_token>RES_TOK_11630</snippet_token>
		public static string RES_TOK_11630 => RC.GetStr("RES_TOK_11630");
		/// <snippet_token>RES_TOK_11631</snippet_token>
		public static string RES_TOK_11631 => RC.GetStr("RES_TOK_11631");
		/// <snippet_token>RES_TOK_11632</snippet_token>
		public static string RES_TOK_11632 => RC.GetStr("RES_TOK_11632");
		/// <snippet_token>RES_TOK_11633</snippet_token>
		public static string RES_TOK_11633 => RC.GetStr("RES_TOK_11633");
		/// <snippet_token>RES_TOK_11634</snippet_token>
		public static string RES_TOK_11634 => RC.GetStr("RES_TOK_11634");
		/// <snippet_token>RES_TOK_11635</snippet_token>
		public static string RES_TOK_11635 => RC.GetStr("RES_TOK_11635");
		/// <snippet_token>RES_TOK_11636</snippet_token>
		public static string RES_TOK_11636 => RC.GetStr("RES_TOK_11636");
		/// <snippet_token>RES_TOK_11637</snippet_token>
		public static string RES_TOK_11637 => RC.GetStr("RES_TOK_11637");
		/// <snippet_token>RES_TOK_11638</snippet_token>
		public static string RES_TOK_11638 => RC.GetStr("RES_TOK_11638");
		/// <snippet_token>RES_TOK_11639</snippet_token>
		public static string RES_TOK_11639 => RC.GetStr("RES_TOK_11639");
		/// <snippet_token>RES_TOK_1164</snippet_token>
		public static string RES_TOK_1164 => RC.GetStr("RES_TOK_1164");
		/// <snippet_token>RES_TOK_11640</snippet_token>
		public static string RES_TOK_11640 => RC.GetStr("RES_TOK_11640");
		/// <snippet_token>RES_TOK_11641</snippet_token>
		public static string RES_TOK_11641 => RC.GetStr("RES_TOK_11641");
		/// <snippet_token>RES_TOK_11642</snippet_token>
		public static string RES_TOK_11642 => RC.GetStr("RES_TOK_11642");
		/// <snippet_token>RES_TOK_11643</snippet_token>
		public static string RES_TOK_11643 => RC.GetStr("RES_TOK_11643");
		/// <snippet_token>RES_TOK_11644</snippet_token>
		public static string RES_TOK_11644 => RC.GetStr("RES_TOK_11644");
		/// <snippet_token>RES_TOK_11645</snippet_token>
		public static string RES_TOK_11645 => RC.GetStr("RES_TOK_11645");
		/// <snippet_token>RES_TOK_11646</snippet_token>
		public static string RES_TOK_11646 => RC.GetStr("RES_TOK_11646");
		/// <snippet_token>RES_TOK_11647</snippet_token>
		public static string RES_TOK_11647 => RC.GetStr("RES_TOK_11647");
		/// <snippet_token>RES_TOK_11648</snippet_token>
		public static string RES_TOK_11648 => RC.GetStr("RES_TOK_11648");
		/// <snippet_token>RES_TOK_11649</snippet_token>
		public static string RES_TOK_11649 => RC.GetStr("RES_TOK_11649");
		/// <snippet_token>RES_TOK_1165</snippet_token>
		public static string RES_TOK_1165 => RC.GetStr("RES_TOK_1165");
		/// <snippet_token>RES_TOK_11650</snippet_token>
		public static string RES_TOK_11650 => RC.GetStr("RES_TOK_11650");
		/// <snippet_token>RES_TOK_11651</snippet_token>
		public static string RES_TOK_11651 => RC.GetStr("RES_TOK_11651");
		/// <snippet_token>RES_TOK_11652</snippet_token>
		public static string RES_TOK_11652 => RC.GetStr("RES_TOK_11652");
		/// <snippet_token>RES_TOK_11653</snippet_token>
		public static string RES_TOK_11653 => RC.GetStr("RES_TOK_11653");
		/// <snippet_token>RES_TOK_11654</snippet_token>
		public static string RES_TOK_11654 => RC.GetStr("RES_TOK_11654");
		/// <snippet_token>RES_TOK_11655</snippet_token>
		public static string RES_TOK_11655 => RC.GetStr("RES_TOK_11655");
		/// <snippet_token>RES_TOK_11656</snippet_token>
		public static string RES_TOK_11656 => RC.GetStr("RES_TOK_11656");
		/// <snippet_token>RES_TOK_11657</snippet_token>
		public static string RES_TOK_11657 => RC.GetStr("RES_TOK_11657");
		/// <snippet_token>RES_TOK_11658</snippet_token>
		public static string RES_TOK_11658 => RC.GetStr("RES_TOK_11658");
		/// <snippet_token>RES_TOK_11659</snippet_token>
		public static string RES_TOK_11659 => RC.GetStr("RES_TOK_11659");
		/// <snippet_token>RES_TOK_1166</snippet_token>
		public static string RES_TOK_1166 => RC.GetStr("RES_TOK_1166");
		/// <snippet_token>RES_TOK_11660</snippet_token>
		public static string RES_TOK_11660 => RC.GetStr("RES_TOK_11660");
		/// <snippet_token>RES_TOK_11661</snippet_token>
		public static string RES_TOK_11661 => RC.GetStr("RES_TOK_11661");
		/// <snippet_token>RES_TOK_11662</snippet_token>
		public static string RES_TOK_11662 => RC.GetStr("RES_TOK_11662");
		/// <snippet_token>RES_TOK_11663</snippet_token>
		public static string RES_TOK_11663 => RC.GetStr("RES_TOK_11663");
		/// <snippet_token>RES_TOK_11664</snippet_token>
		public static string RES_TOK_11664 => RC.GetStr("RES_TOK_11664");
		/// <snippet_token>RES_TOK_11665</snippet_token>
		public static string RES_TOK_11665 => RC.GetStr("RES_TOK_11665");
		/// <snippet_token>RES_TOK_11666</snippet_token>
		public static string RES_TOK_11666 => RC.GetStr("RES_TOK_11666");
		/// <snippet_token>RES_TOK_11667</snippet_token>
		public static string RES_TOK_11667 => RC.GetStr("RES_TOK_11667");
		/// <snippet_token>RES_TOK_11668</snippet_token>
		public static string RES_TOK_11668 => RC.GetStr("RES_TOK_11668");
		/// <snippet_token>RES_TOK_11669</snippet_token>
		public static string RES_TOK_11669 => RC.GetStr("RES_TOK_11669");
		/// <snippet_token>RES_TOK_1167</snippet_token>
		public static string RES_TOK_1167 => RC.GetStr("RES_TOK_1167");
		/// <snippet_token>RES_TOK_11670</snippet_token>
		public static string RES_TOK_11670 => RC.GetStr("RES_TOK_11670");
		/// <snippet_token>RES_TOK_11671</snippet_token>
		public static string RES_TOK_11671 => RC.GetStr("RES_TOK_11671");
		/// <snippet_token>RES_TOK_11672</snippet_token>
		public static string RES_TOK_11672 => RC.GetStr("RES_TOK_11672");
		/// <snippet_token>RES_TOK_11673</snippet_token>
		public static string RES_TOK_11673 => RC.GetStr("RES_TOK_11673");
		/// <snippet_token>RES_TOK_11674</snippet_token>
		public static string RES_TOK_11674 => RC.GetStr("RES_TOK_11674");
		/// <snippet_token>RES_TOK_11675</snippet_token>
		public static string RES_TOK_11675 => RC.GetStr("RES_TOK_11675");
		/// <snippet_token>RES_TOK_11676</snippet_token>
		public static string RES_TOK_11676 => RC.GetStr("RES_TOK_11676");
		/// <snippet_token>RES_TOK_11677</snippet_token>
		public static string RES_TOK_11677 => RC.GetStr("RES_TOK_11677");
		/// <snippet_token>RES_TOK_11678</snippet_token>
		public static string RES_TOK_11678 => RC.GetStr("RES_TOK_11678");
		/// <snippet_token>RES_TOK_11679</snippet_token>
		public static string RES_TOK_11679 => RC.GetStr("RES_TOK_11679");
		/// <snippet_token>RES_TOK_1168</snippet_token>
		public static string RES_TOK_1168 => RC.GetStr("RES_TOK_1168");
		/// <snippet_token>RES_TOK_11680</snippet_token>
		public static string RES_TOK_11680 => RC.GetStr("RES_TOK_11680");
		/// <snippet_token>RES_TOK_11681</snippet_token>
		public static string RES_TOK_11681 => RC.GetStr("RES_TOK_11681");
		/// <snippet_token>RES_TOK_11682</snippet_token>
		public static string RES_TOK_11682 => RC.GetStr("RES_TOK_11682");
		/// <snippet_token>RES_TOK_11683</snippet_token>
		public static string RES_TOK_11683 => RC.GetStr("RES_TOK_11683");
		/// <snippet_token>RES_TOK_11684</snippet_token>
		public static string RES_TOK_11684 => RC.GetStr("RES_TOK_11684");
		/// <snippet_token>RES_TOK_11685</snippet_token>
		public static string RES_TOK_11685 => RC.GetStr("RES_TOK_11685");
		/// <snippet_token>RES_TOK_11686</snippet_token>
		public static string RES_TOK_11686 => RC.GetStr("RES_TOK_11686");
		/// <snippet_token>RES_TOK_11687</snippet_token>
		public static string RES_TOK_11687 => RC.GetStr("RES_TOK_11687");
		/// <snippet_token>RES_TOK_11688</snippet_token>
		public static string RES_TOK_11688 => RC.GetStr("RES_TOK_11688");
		/// <snippet_token>RES_TOK_11689</snippet_token>
		public static string RES_TOK_11689 => RC.GetStr("RES_TOK_11689");
		/// <snippet_token>RES_TOK_1169</snippet_token>
		public static string RES_TOK_1169 => RC.GetStr("RES_TOK_1169");
		/// <snippet_token>RES_TOK_11690</snippet_token>
		public static string RES_TOK_11690 => RC.GetStr("RES_TOK_11690");
		/// <snippet_token>RES_TOK_11691</snippet_token>
		public static string RES_TOK_11691 => RC.GetStr("RES_TOK_11691");
		/// <snippet_token>RES_TOK_11692</snippet_token>
		public static string RES_TOK_11692 => RC.GetStr("RES_TOK_11692");
		/// <snippet_token>RES_TOK_11693</snippet_token>
		public static string RES_TOK_11693 => RC.GetStr("RES_TOK_11693");
		/// <snippet_token>RES_TOK_11694</snippet_token>
		public static string RES_TOK_11694 => RC.GetStr("RES_TOK_11694");
		/// <snippet_token>RES_TOK_11695</snippet_token>
		public static string RES_TOK_11695 => RC.GetStr("RES_TOK_11695");
		/// <snippet_token>RES_TOK_11696</snippet_token>
		public static string RES_TOK_11696 => RC.GetStr("RES_TOK_11696");
		/// <snippet_token>RES_TOK_11697</snippet_token>
		public static string RES_TOK_11697 => RC.GetStr("RES_TOK_11697");
		/// <snippet_token>RES_TOK_11698</snippet_token>
		public static string RES_TOK_11698 => RC.GetStr("RES_TOK_11698");
		/// <snippet_token>RES_TOK_11699</snippet_token>
		public static string RES_TOK_11699 => RC.GetStr("RES_TOK_11699");
		/// <snippet_token>RES_TOK_117</snippet_token>
		public static string RES_TOK_117 => RC.GetStr("RES_TOK_117");
		/// <snippet_token>RES_TOK_1170</snippet_token>
		public static string RES_TOK_1170 => RC.GetStr("RES_TOK_1170");
		/// <snippet_token>RES_TOK_11700</snippet_token>
		public static string RES_TOK_11700 => RC.GetStr("RES_TOK_11700");
		/// <snippet_token>RES_TOK_11701</snippet_token>
		public static string RES_TOK_11701 => RC.GetStr("RES_TOK_11701");
		/// <snippet_token>RES_TOK_11702</snippet_token>
		public static string RES_TOK_11702 => RC.GetStr("RES_TOK_11702");
		/// <snippet_token>RES_TOK_11703</snippet_token>
		public static string RES_TOK_11703 => RC.GetStr("RES_TOK_11703");
		/// <snippet_token>RES_TOK_11704</snippet_token>
		public static string RES_TOK_11704 => RC.GetStr("RES_TOK_11704");
		/// <snippet_token>RES_TOK_11705</snippet_token>
		public static string RES_TOK_11705 => RC.GetStr("RES_TOK_11705");
		/// <snippet_token>RES_TOK_11706</snippet_token>
		public static string RES_TOK_11706 => RC.GetStr("RES_TOK_11706");
		/// <snippet_token>RES_TOK_11707</snippet_token>
		public static string RES_TOK_11707 => RC.GetStr("RES_TOK_11707");
		/// <snippet_token>RES_TOK_11708</snippet_token>
		public static string RES_TOK_11708 => RC.GetStr("RES_TOK_11708");
		/// <snippet_token>RES_TOK_11709</snippet_token>
		public static string RES_TOK_11709 => RC.GetStr("RES_TOK_11709");
		/// <snippet_token>RES_TOK_1171</snippet_token>
		public static string RES_TOK_1171 => RC.GetStr("RES_TOK_1171");
		/// <snippet_token>RES_TOK_11710</snippet_token>
		public static string RES_TOK_11710 => RC.GetStr("RES_TOK_11710");
		/// <snippet_token>RES_TOK_11711</snippet_token>
		public static string RES_TOK_11711 => RC.GetStr("RES_TOK_11711");
		/// <snippet_token>RES_TOK_11712</snippet_token>
		public static string RES_TOK_11712 => RC.GetStr("RES_TOK_11712");
		/// <snippet_token>RES_TOK_11713</snippet_token>
		public static string RES_TOK_11713 => RC.GetStr("RES_TOK_11713");
		/// <snippet_token>RES_TOK_11714</snippet_token>
		public static string RES_TOK_11714 => RC.GetStr("RES_TOK_11714");
		/// <snippet_token>RES_TOK_11715</snippet_token>
		public static string RES_TOK_11715 => RC.GetStr("RES_TOK_11715");
		/// <snippet_token>RES_TOK_11716</snippet_token>
		public static string RES_TOK_11716 => RC.GetStr("RES_TOK_11716");
		/// <snippet_token>RES_TOK_11717</snippet_token>
		public static string RES_TOK_11717 => RC.GetStr("RES_TOK_11717");
		/// <snippet_token>RES_TOK_11718</snippet_token>
		public static string RES_TOK_11718 => RC.GetStr("RES_TOK_11718");
		/// <snippet_token>RES_TOK_11719</snippet_token>
		public static string RES_TOK_11719 => RC.GetStr("RES_TOK_11719");
		/// <snippet_token>RES_TOK_1172</snippet_token>
		public static string RES_TOK_1172 => RC.GetStr("RES_TOK_1172");
		/// <snippet_token>RES_TOK_11720</snippet_token>
		public static string RES_TOK_11720 => RC.GetStr("RES_TOK_11720");
		/// <snippet_token>RES_TOK_11721</snippet_token>
		public static string RES_TOK_11721 => RC.GetStr("RES_TOK_11721");
		/// <snippet_token>RES_TOK_11722</snippet_token>
		public static string RES_TOK_11722 => RC.GetStr("RES_TOK_11722");
		/// <snippet_token>RES_TOK_11723</snippet_token>
		public static string RES_TOK_11723 => RC.GetStr("RES_TOK_11723");
		/// <snippet_token>RES_TOK_11724</snippet_token>
		public static string RES_TOK_11724 => RC.GetStr("RES_TOK_11724");
		/// <snippet_token>RES_TOK_11725</snippet_token>
		public static string RES_TOK_11725 => RC.GetStr("RES_TOK_11725");
		/// <snippet_token>RES_TOK_11726</snippet_token>
		public static string RES_TOK_11726 => RC.GetStr("RES_TOK_11726");
		/// <snippet_token>RES_TOK_11727</snippet_token>
		public static string RES_TOK_11727 => RC.GetStr("RES_TOK_11727");
		/// <snippet_token>RES_TOK_11728</snippet_token>
		public static string RES_TOK_11728 => RC.GetStr("RES_TOK_11728");
		/// <snippet_token>RES_TOK_11729</snippet_token>
		public static string RES_TOK_11729 => RC.GetStr("RES_TOK_11729");
		/// <snippet_token>RES_TOK_1173</snippet_token>
		public static string RES_TOK_1173 => RC.GetStr("RES_TOK_1173");
		/// <snippet_token>RES_TOK_11730</snippet_token>
		public static string RES_TOK_11730 => RC.GetStr("RES_TOK_11730");
		/// <snippet_token>RES_TOK_11731</snippet_token>
		public static string RES_TOK_11731 => RC.GetStr("RES_TOK_11731");
		/// <snippet_token>RES_TOK_11732</snippet_token>
		public static string RES_TOK_11732 => RC.GetStr("RES_TOK_11732");
		/// <snippet_token>RES_TOK_11733</snippet_token>
		public static string RES_TOK_11733 => RC.GetStr("RES_TOK_11733");
		/// <snippet_token>RES_TOK_11734</snippet_token>
		public static string RES_TOK_11734 => RC.GetStr("RES_TOK_11734");
		/// <snippet_token>RES_TOK_11735</snippet_token>
		public static string RES_TOK_11735 => RC.GetStr("RES_TOK_11735");
		/// <snippet_token>RES_TOK_11736</snippet_token>
		public static string RES_TOK_11736 => RC.GetStr("RES_TOK_11736");
		/// <snippet_token>RES_TOK_11737</snippet_token>
		public static string RES_TOK_11737 => RC.GetStr("RES_TOK_11737");
		/// <snippet_token>RES_TOK_11738</snippet_token>
		public static string RES_TOK_11738 => RC.GetStr("RES_TOK_11738");
		/// <snippet_token>RES_TOK_11739</snippet_token>
		public static string RES_TOK_11739 => RC.GetStr("RES_TOK_11739");
		/// <snippet_token>RES_TOK_1174</snippet_token>
		public static string RES_TOK_1174 => RC.GetStr("RES_TOK_1174");
		/// <snippet_token>RES_TOK_11740</snippet_token>
		public static string RES_TOK_11740 => RC.GetStr("RES_TOK_11740");
		/// <snippet_token>RES_TOK_11741</snippet_token>
		public static string RES_TOK_11741 => RC.GetStr("RES_TOK_11741");
		/// <snippet_token>RES_TOK_11742</snippet_token>
		public static string RES_TOK_11742 => RC.GetStr("RES_TOK_11742");
		/// <snippet_token>RES_TOK_11743</snippet_token>
		public static string RES_TOK_11743 => RC.GetStr("RES_TOK_11743");
		/// <snippet_token>RES_TOK_11744</snippet_token>
		public static string RES_TOK_11744 => RC.GetStr("RES_TOK_11744");
		/// <snippet_token>RES_TOK_11745</snippet_token>
		public static string RES_TOK_11745 => RC.GetStr("RES_TOK_11745");
		/// <snippet_token>RES_TOK_11746</snippet_token>
		public static string RES_TOK_11746 => RC.GetStr("RES_TOK_11746");
		/// <snippet_token>RES_TOK_11747</snippet_token>
		public static string RES_TOK_11747 => RC.GetStr("RES_TOK_11747");
		/// <snippet_token>RES_TOK_11748</snippet_token>
		public static string RES_TOK_11748 => RC.GetStr("RES_TOK_11748");
		/// <snippet_token>RES_TOK_11749</snippet_token>
		public static string RES_TOK_11749 => RC.GetStr("RES_TOK_11749");
		/// <snippet_token>RES_TOK_1175</snippet_token>
		public static string RES_TOK_1175 => RC.GetStr("RES_TOK_1175");
		/// <snippet_token>RES_TOK_11750</snippet_token>
		public static string RES_TOK_11750 => RC.GetStr("RES_TOK_11750");
		/// <snippet_token>RES_TOK_11751</snippet_token>
		public static string RES_TOK_11751 => RC.GetStr("RES_TOK_11751");
		/// <snippet_token>RES_TOK_11752</snippet_token>
		public static string RES_TOK_11752 => RC.GetStr("RES_TOK_11752");
		/// <snippet_token>RES_TOK_11753</snippet_token>
		public static string RES_TOK_11753 => RC.GetStr("RES_TOK_11753");
		/// <snippet_token>RES_TOK_11754</snippet_token>
		public static string RES_TOK_11754 => RC.GetStr("RES_TOK_11754");
		/// <snippet_token>RES_TOK_11755</snippet_token>
		public static string RES_TOK_11755 => RC.GetStr("RES_TOK_11755");
		/// <snippet_token>RES_TOK_11756</snippet_token>
		public static string RES_TOK_11756 => RC.GetStr("RES_TOK_11756");
		/// <snippet_token>RES_TOK_11757</snippet_token>
		public static string RES_TOK_11757 => RC.GetStr("RES_TOK_11757");
		/// <snippet_token>RES_TOK_11758</snippet_token>
		public static string RES_TOK_11758 => RC.GetStr("RES_TOK_11758");
		/// <snippet_token>RES_TOK_11759</snippet_token>
		public static string RES_TOK_11759 => RC.GetStr("RES_TOK_11759");
		/// <snippet_token>RES_TOK_1176</snippet_token>
		public static string RES_TOK_1176 => RC.GetStr("RES_TOK_1176");
		/// <snippet_token>RES_TOK_11760</snippet_token>
		public static string RES_TOK_11760 => RC.GetStr("RES_TOK_11760");
		/// <snippet_token>RES_TOK_11761</snippet_token>
		public static string RES_TOK_11761 => RC.GetStr("RES_TOK_11761");
		/// <snippet_token>RES_TOK_11762</snippet_token>
		public static string RES_TOK_11762 => RC.GetStr("RES_TOK_11762");
		/// <snippet_token>RES_TOK_11763</snippet_token>
		public static string RES_TOK_11763 => RC.GetStr("RES_TOK_11763");
		/// <snippet_token>RES_TOK_11764</snippet_token>
		public static string RES_TOK_11764 => RC.GetStr("RES_TOK_11764");
		/// <snippet_token>RES_TOK_11765</snippet_token>
		public static string RES_TOK_11765 => RC.GetStr("RES_TOK_11765");
		/// <snippet_token>RES_TOK_11766</snippet_token>
		public static string RES_TOK_11766 => RC.GetStr("RES_TOK_11766");
		/// <snippet_token>RES_TOK_11767</snippet_token>
		public static string RES_TOK_11767 => RC.GetStr("RES_TOK_11767");
		/// <snippet_token>RES_TOK_11768</snippet_token>
		public static string RES_TOK_11768 => RC.GetStr("RES_TOK_11768");
		/// <snippet_token>RES_TOK_11769</snippet_token>
		public static string RES_TOK_11769 => RC.GetStr("RES_TOK_11769");
		/// <snippet_token>RES_TOK_1177</snippet_token>
		public static string RES_TOK_1177 => RC.GetStr("RES_TOK_1177");
		/// <snippet_token>RES_TOK_11770</snippet_token>
		public static string RES_TOK_11770 => RC.GetStr("RES_TOK_11770");
		/// <snippet_token>RES_TOK_11771</snippet_token>
		public static string RES_TOK_11771 => RC.GetStr("RES_TOK_11771");
		/// <snippet_token>RES_TOK_11772</snippet_token>
		public static string RES_TOK_11772 => RC.GetStr("RES_TOK_11772");
		/// <snippet_token>RES_TOK_11773</snippet_token>
		public static string RES_TOK_11773 => RC.GetStr("RES_TOK_11773");
		/// <snippet_token>RES_TOK_11774</snippet_token>
		public static string RES_TOK_11774 => RC.GetStr("RES_TOK_11774");
    }
}
