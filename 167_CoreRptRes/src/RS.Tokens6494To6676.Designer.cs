#pragma warning disable 1591
namespace Core.Rpt.Res {
	
	
	/// <summary>
	///A strongly-typed resource class, for looking up localized strings, etc.
	///</summary>
	public static partial class RS {
		
        [Core.Sys.NotNull]
		public static string RES_TOK_6494 => RC.GetStr("RES_TOK_6494");

        [Core.Sys.NotNull]
		public static string RES_TOK_6495 => RC.GetStr("RES_TOK_6495");

        [Core.Sys.NotNull]
		public static string RES_TOK_6496 => RC.GetStr("RES_TOK_6496");

        [Core.Sys.NotNull]
		public static string RES_TOK_6497 => RC.GetStr("RES_TOK_6497");

        [Core.Sys.NotNull]
		public static string RES_TOK_6498 => RC.GetStr("RES_TOK_6498");

        [Core.Sys.NotNull]
		public static string RES_TOK_6499 => RC.GetStr("RES_TOK_6499");

        [Core.Sys.NotNull]
		public static string RES_TOK_65 => RC.GetStr("RES_TOK_65");

        [Core.Sys.NotNull]
		public static string RES_TOK_650 => RC.GetStr("RES_TOK_650");

        [Core.Sys.NotNull]
		public static string RES_TOK_6500 => RC.GetStr("RES_TOK_6500");

        [Core.Sys.NotNull]
		public static string RES_TOK_6501 => RC.GetStr("RES_TOK_6501");

        [Core.Sys.NotNull]
		public static string RES_TOK_6502 => RC.GetStr("RES_TOK_6502");

        [Core.Sys.NotNull]
		public static string RES_TOK_6503 => RC.GetStr("RES_TOK_6503");

        [Core.Sys.NotNull]
		public static string RES_TOK_6504 => RC.GetStr("RES_TOK_6504");

        [Core.Sys.NotNull]
		public static string RES_TOK_6505 => RC.GetStr("RES_TOK_6505");

        [Core.Sys.NotNull]
		public static string RES_TOK_6506 => RC.GetStr("RES_TOK_6506");

        [Core.Sys.NotNull]
		public static string RES_TOK_6507 => RC.GetStr("RES_TOK_6507");

        [Core.Sys.NotNull]
		public static string RES_TOK_6508 => RC.GetStr("RES_TOK_6508");

        [Core.Sys.NotNull]
		public static string RES_TOK_6509 => RC.GetStr("RES_TOK_6509");

        [Core.Sys.NotNull]
		public static string RES_TOK_651 => RC.GetStr("RES_TOK_651");

        [Core.Sys.NotNull]
		public static string RES_TOK_6510 => RC.GetStr("RES_TOK_6510");

        [Core.Sys.NotNull]
		public static string RES_TOK_6511 => RC.GetStr("RES_TOK_6511");

        [Core.Sys.NotNull]
		public static string RES_TOK_6512 => RC.GetStr("RES_TOK_6512");

        [Core.Sys.NotNull]
		public static string RES_TOK_6513 => RC.GetStr("RES_TOK_6513");

        [Core.Sys.NotNull]
		public static string RES_TOK_6514 => RC.GetStr("RES_TOK_6514");

        [Core.Sys.NotNull]
		public static string RES_TOK_6515 => RC.GetStr("RES_TOK_6515");

        [Core.Sys.NotNull]
		public static string RES_TOK_6516 => RC.GetStr("RES_TOK_6516");

        [Core.Sys.NotNull]
		public static string RES_TOK_6517 => RC.GetStr("RES_TOK_6517");

        [Core.Sys.NotNull]
		public static string RES_TOK_6518 => RC.GetStr("RES_TOK_6518");

        [Core.Sys.NotNull]
		public static string RES_TOK_6519 => RC.GetStr("RES_TOK_6519");

        [Core.Sys.NotNull]
		public static string RES_TOK_652 => RC.GetStr("RES_TOK_652");

        [Core.Sys.NotNull]
		public static string RES_TOK_6520 => RC.GetStr("RES_TOK_6520");

        [Core.Sys.NotNull]
		public static string RES_TOK_6521 => RC.GetStr("RES_TOK_6521");

        [Core.Sys.NotNull]
		public static string RES_TOK_6522 => RC.GetStr("RES_TOK_6522");

        [Core.Sys.NotNull]
		public static string RES_TOK_6523 => RC.GetStr("RES_TOK_6523");

        [Core.Sys.NotNull]
		public static string RES_TOK_6524 => RC.GetStr("RES_TOK_6524");

        [Core.Sys.NotNull]
		public static string RES_TOK_6525 => RC.GetStr("RES_TOK_6525");

        [Core.Sys.NotNull]
		public static string RES_TOK_6526 => RC.GetStr("RES_TOK_6526");

        [Core.Sys.NotNull]
		public static string RES_TOK_6527 => RC.GetStr("RES_TOK_6527");

        [Core.Sys.NotNull]
		public static string RES_TOK_6528 => RC.GetStr("RES_TOK_6528");

        [Core.Sys.NotNull]
		public static string RES_TOK_6529 => RC.GetStr("RES_TOK_6529");

        [Core.Sys.NotNull]
		public static string RES_TOK_653 => RC.GetStr("RES_TOK_653");

        [Core.Sys.NotNull]
		public static string RES_TOK_6530 => RC.GetStr("RES_TOK_6530");

        [Core.Sys.NotNull]
		public static string RES_TOK_6531 => RC.GetStr("RES_TOK_6531");

        [Core.Sys.NotNull]
		public static string RES_TOK_6532 => RC.GetStr("RES_TOK_6532");

        [Core.Sys.NotNull]
		public static string RES_TOK_6533 => RC.GetStr("RES_TOK_6533");

        [Core.Sys.NotNull]
		public static string RES_TOK_6534 => RC.GetStr("RES_TOK_6534");

        [Core.Sys.NotNull]
		public static string RES_TOK_6535 => RC.GetStr("RES_TOK_6535");

        [Core.Sys.NotNull]
		public static string RES_TOK_6536 => RC.GetStr("RES_TOK_6536");

        [Core.Sys.NotNull]
		public static string RES_TOK_6538 => RC.GetStr("RES_TOK_6538");

        [Core.Sys.NotNull]
		public static string RES_TOK_6539 => RC.GetStr("RES_TOK_6539");

        [Core.Sys.NotNull]
		public static string RES_TOK_654 => RC.GetStr("RES_TOK_654");

        [Core.Sys.NotNull]
		public static string RES_TOK_6540 => RC.GetStr("RES_TOK_6540");

        [Core.Sys.NotNull]
		public static string RES_TOK_6541 => RC.GetStr("RES_TOK_6541");

        [Core.Sys.NotNull]
		public static string RES_TOK_6542 => RC.GetStr("RES_TOK_6542");

        [Core.Sys.NotNull]
		public static string RES_TOK_6543 => RC.GetStr("RES_TOK_6543");

        [Core.Sys.NotNull]
		public static string RES_TOK_6544 => RC.GetStr("RES_TOK_6544");

        [Core.Sys.NotNull]
		public static string RES_TOK_6545 => RC.GetStr("RES_TOK_6545");

        [Core.Sys.NotNull]
		public static string RES_TOK_6546 => RC.GetStr("RES_TOK_6546");

        [Core.Sys.NotNull]
		public static string RES_TOK_6547 => RC.GetStr("RES_TOK_6547");

        [Core.Sys.NotNull]
		public static string RES_TOK_6548 => RC.GetStr("RES_TOK_6548");

        [Core.Sys.NotNull]
		public static string RES_TOK_6549 => RC.GetStr("RES_TOK_6549");

        [Core.Sys.NotNull]
		public static string RES_TOK_655 => RC.GetStr("RES_TOK_655");

        [Core.Sys.NotNull]
		public static string RES_TOK_6551 => RC.GetStr("RES_TOK_6551");

        [Core.Sys.NotNull]
		public static string RES_TOK_6552 => RC.GetStr("RES_TOK_6552");

        [Core.Sys.NotNull]
		public static string RES_TOK_6553 => RC.GetStr("RES_TOK_6553");

        [Core.Sys.NotNull]
		public static string RES_TOK_6554 => RC.GetStr("RES_TOK_6554");

        [Core.Sys.NotNull]
		public static string RES_TOK_6555 => RC.GetStr("RES_TOK_6555");

        [Core.Sys.NotNull]
		public static string RES_TOK_6556 => RC.GetStr("RES_TOK_6556");

        [Core.Sys.NotNull]
		public static string RES_TOK_6557 => RC.GetStr("RES_TOK_6557");

        [Core.Sys.NotNull]
		public static string RES_TOK_6558 => RC.GetStr("RES_TOK_6558");

        [Core.Sys.NotNull]
		public static string RES_TOK_6559 => RC.GetStr("RES_TOK_6559");

        [Core.Sys.NotNull]
		public static string RES_TOK_656 => RC.GetStr("RES_TOK_656");

        [Core.Sys.NotNull]
		public static string RES_TOK_6560 => RC.GetStr("RES_TOK_6560");

        [Core.Sys.NotNull]
		public static string RES_TOK_6561 => RC.GetStr("RES_TOK_6561");

        [Core.Sys.NotNull]
		public static string RES_TOK_6562 => RC.GetStr("RES_TOK_6562");

        [Core.Sys.NotNull]
		public static string RES_TOK_6563 => RC.GetStr("RES_TOK_6563");

        [Core.Sys.NotNull]
		public static string RES_TOK_6564 => RC.GetStr("RES_TOK_6564");

        [Core.Sys.NotNull]
		public static string RES_TOK_6565 => RC.GetStr("RES_TOK_6565");

        [Core.Sys.NotNull]
		public static string RES_TOK_6566 => RC.GetStr("RES_TOK_6566");

        [Core.Sys.NotNull]
		public static string RES_TOK_6567 => RC.GetStr("RES_TOK_6567");

        [Core.Sys.NotNull]
		public static string RES_TOK_6568 => RC.GetStr("RES_TOK_6568");

        [Core.Sys.NotNull]
		public static string RES_TOK_6569 => RC.GetStr("RES_TOK_6569");

        [Core.Sys.NotNull]
		public static string RES_TOK_657 => RC.GetStr("RES_TOK_657");

        [Core.Sys.NotNull]
		public static string RES_TOK_6570 => RC.GetStr("RES_TOK_6570");

        [Core.Sys.NotNull]
		public static string RES_TOK_6571 => RC.GetStr("RES_TOK_6571");

        [Core.Sys.NotNull]
		public static string RES_TOK_6572 => RC.GetStr("RES_TOK_6572");

        [Core.Sys.NotNull]
		public static string RES_TOK_6573 => RC.GetStr("RES_TOK_6573");

        [Core.Sys.NotNull]
		public static string RES_TOK_6574 => RC.GetStr("RES_TOK_6574");

        [Core.Sys.NotNull]
		public static string RES_TOK_6575 => RC.GetStr("RES_TOK_6575");

        [Core.Sys.NotNull]
		public static string RES_TOK_6576 => RC.GetStr("RES_TOK_6576");

        [Core.Sys.NotNull]
		public static string RES_TOK_6577 => RC.GetStr("RES_TOK_6577");

        [Core.Sys.NotNull]
		public static string RES_TOK_6578 => RC.GetStr("RES_TOK_6578");

        [Core.Sys.NotNull]
		public static string RES_TOK_6579 => RC.GetStr("RES_TOK_6579");

        [Core.Sys.NotNull]
		public static string RES_TOK_658 => RC.GetStr("RES_TOK_658");

        [Core.Sys.NotNull]
		public static string RES_TOK_6580 => RC.GetStr("RES_TOK_6580");

        [Core.Sys.NotNull]
		public static string RES_TOK_6581 => RC.GetStr("RES_TOK_6581");

        [Core.Sys.NotNull]
		public static string RES_TOK_6582 => RC.GetStr("RES_TOK_6582");

        [Core.Sys.NotNull]
		public static string RES_TOK_6583 => RC.GetStr("RES_TOK_6583");

        [Core.Sys.NotNull]
		public static string RES_TOK_6584 => RC.GetStr("RES_TOK_6584");

        [Core.Sys.NotNull]
		public static string RES_TOK_6585 => RC.GetStr("RES_TOK_6585");

        [Core.Sys.NotNull]
		public static string RES_TOK_6586 => RC.GetStr("RES_TOK_6586");

        [Core.Sys.NotNull]
		public static string RES_TOK_6587 => RC.GetStr("RES_TOK_6587");

        [Core.Sys.NotNull]
		public static string RES_TOK_6588 => RC.GetStr("RES_TOK_6588");

        [Core.Sys.NotNull]
		public static string RES_TOK_6589 => RC.GetStr("RES_TOK_6589");

        [Core.Sys.NotNull]
		public static string RES_TOK_659 => RC.GetStr("RES_TOK_659");

        [Core.Sys.NotNull]
		public static string RES_TOK_6590 => RC.GetStr("RES_TOK_6590");

        [Core.Sys.NotNull]
		public static string RES_TOK_6591 => RC.GetStr("RES_TOK_6591");

        [Core.Sys.NotNull]
		public static string RES_TOK_6592 => RC.GetStr("RES_TOK_6592");

        [Core.Sys.NotNull]
		public static string RES_TOK_6593 => RC.GetStr("RES_TOK_6593");

        [Core.Sys.NotNull]
		public static string RES_TOK_6594 => RC.GetStr("RES_TOK_6594");

        [Core.Sys.NotNull]
		public static string RES_TOK_6595 => RC.GetStr("RES_TOK_6595");

        [Core.Sys.NotNull]
		public static string RES_TOK_6596 => RC.GetStr("RES_TOK_6596");

        [Core.Sys.NotNull]
		public static string RES_TOK_6597 => RC.GetStr("RES_TOK_6597");

        [Core.Sys.NotNull]
		public static string RES_TOK_6598 => RC.GetStr("RES_TOK_6598");

        [Core.Sys.NotNull]
		public static string RES_TOK_6599 => RC.GetStr("RES_TOK_6599");

        [Core.Sys.NotNull]
		public static string RES_TOK_66 => RC.GetStr("RES_TOK_66");

        [Core.Sys.NotNull]
		public static string RES_TOK_660 => RC.GetStr("RES_TOK_660");

        [Core.Sys.NotNull]
		public static string RES_TOK_6600 => RC.GetStr("RES_TOK_6600");

        [Core.Sys.NotNull]
		public static string RES_TOK_6601 => RC.GetStr("RES_TOK_6601");

        [Core.Sys.NotNull]
		public static string RES_TOK_6602 => RC.GetStr("RES_TOK_6602");

        [Core.Sys.NotNull]
		public static string RES_TOK_6603 => RC.GetStr("RES_TOK_6603");

        [Core.Sys.NotNull]
		public static string RES_TOK_6604 => RC.GetStr("RES_TOK_6604");

        [Core.Sys.NotNull]
		public static string RES_TOK_6605 => RC.GetStr("RES_TOK_6605");

        [Core.Sys.NotNull]
		public static string RES_TOK_6606 => RC.GetStr("RES_TOK_6606");

        [Core.Sys.NotNull]
		public static string RES_TOK_6607 => RC.GetStr("RES_TOK_6607");

        [Core.Sys.NotNull]
		public static string RES_TOK_6608 => RC.GetStr("RES_TOK_6608");

        [Core.Sys.NotNull]
		public static string RES_TOK_6609 => RC.GetStr("RES_TOK_6609");

        [Core.Sys.NotNull]
		public static string RES_TOK_661 => RC.GetStr("RES_TOK_661");

        [Core.Sys.NotNull]
		public static string RES_TOK_6610 => RC.GetStr("RES_TOK_6610");

        [Core.Sys.NotNull]
		public static string RES_TOK_6611 => RC.GetStr("RES_TOK_6611");

        [Core.Sys.NotNull]
		public static string RES_TOK_6612 => RC.GetStr("RES_TOK_6612");

        [Core.Sys.NotNull]
		public static string RES_TOK_6613 => RC.GetStr("RES_TOK_6613");

        [Core.Sys.NotNull]
		public static string RES_TOK_6614 => RC.GetStr("RES_TOK_6614");

        [Core.Sys.NotNull]
		public static string RES_TOK_6615 => RC.GetStr("RES_TOK_6615");

        [Core.Sys.NotNull]
		public static string RES_TOK_6616 => RC.GetStr("RES_TOK_6616");

        [Core.Sys.NotNull]
		public static string RES_TOK_6617 => RC.GetStr("RES_TOK_6617");

        [Core.Sys.NotNull]
		public static string RES_TOK_6618 => RC.GetStr("RES_TOK_6618");

        [Core.Sys.NotNull]
		public static string RES_TOK_6619 => RC.GetStr("RES_TOK_6619");

        [Core.Sys.NotNull]
		public static string RES_TOK_662 => RC.GetStr("RES_TOK_662");

        [Core.Sys.NotNull]
		public static string RES_TOK_6620 => RC.GetStr("RES_TOK_6620");

        [Core.Sys.NotNull]
		public static string RES_TOK_6621 => RC.GetStr("RES_TOK_6621");

        [Core.Sys.NotNull]
		public static string RES_TOK_6622 => RC.GetStr("RES_TOK_6622");

        [Core.Sys.NotNull]
		public static string RES_TOK_6623 => RC.GetStr("RES_TOK_6623");

        [Core.Sys.NotNull]
		public static string RES_TOK_6624 => RC.GetStr("RES_TOK_6624");

        [Core.Sys.NotNull]
		public static string RES_TOK_6625 => RC.GetStr("RES_TOK_6625");

        [Core.Sys.NotNull]
		public static string RES_TOK_6626 => RC.GetStr("RES_TOK_6626");

        [Core.Sys.NotNull]
		public static string RES_TOK_6627 => RC.GetStr("RES_TOK_6627");

        [Core.Sys.NotNull]
		public static string RES_TOK_6628 => RC.GetStr("RES_TOK_6628");

        [Core.Sys.NotNull]
		public static string RES_TOK_6629 => RC.GetStr("RES_TOK_6629");

        [Core.Sys.NotNull]
		public static string RES_TOK_663 => RC.GetStr("RES_TOK_663");

        [Core.Sys.NotNull]
		public static string RES_TOK_6630 => RC.GetStr("RES_TOK_6630");

        [Core.Sys.NotNull]
		public static string RES_TOK_6631 => RC.GetStr("RES_TOK_6631");

        [Core.Sys.NotNull]
		public static string RES_TOK_6632 => RC.GetStr("RES_TOK_6632");

        [Core.Sys.NotNull]
		public static string RES_TOK_6633 => RC.GetStr("RES_TOK_6633");

        [Core.Sys.NotNull]
		public static string RES_TOK_6634 => RC.GetStr("RES_TOK_6634");

        [Core.Sys.NotNull]
		public static string RES_TOK_6635 => RC.GetStr("RES_TOK_6635");

        [Core.Sys.NotNull]
		public static string RES_TOK_6636 => RC.GetStr("RES_TOK_6636");

        [Core.Sys.NotNull]
		public static string RES_TOK_6637 => RC.GetStr("RES_TOK_6637");

        [Core.Sys.NotNull]
		public static string RES_TOK_6638 => RC.GetStr("RES_TOK_6638");

        [Core.Sys.NotNull]
		public static string RES_TOK_6639 => RC.GetStr("RES_TOK_6639");

        [Core.Sys.NotNull]
		public static string RES_TOK_664 => RC.GetStr("RES_TOK_664");

        [Core.Sys.NotNull]
		public static string RES_TOK_6640 => RC.GetStr("RES_TOK_6640");

        [Core.Sys.NotNull]
		public static string RES_TOK_6641 => RC.GetStr("RES_TOK_6641");

        [Core.Sys.NotNull]
		public static string RES_TOK_6642 => RC.GetStr("RES_TOK_6642");

        [Core.Sys.NotNull]
		public static string RES_TOK_6643 => RC.GetStr("RES_TOK_6643");

        [Core.Sys.NotNull]
		public static string RES_TOK_6644 => RC.GetStr("RES_TOK_6644");

        [Core.Sys.NotNull]
		public static string RES_TOK_6645 => RC.GetStr("RES_TOK_6645");

        [Core.Sys.NotNull]
		public static string RES_TOK_6646 => RC.GetStr("RES_TOK_6646");

        [Core.Sys.NotNull]
		public static string RES_TOK_6647 => RC.GetStr("RES_TOK_6647");

        [Core.Sys.NotNull]
		public static string RES_TOK_6648 => RC.GetStr("RES_TOK_6648");

        [Core.Sys.NotNull]
		public static string RES_TOK_6649 => RC.GetStr("RES_TOK_6649");

        [Core.Sys.NotNull]
		public static string RES_TOK_665 => RC.GetStr("RES_TOK_665");

        [Core.Sys.NotNull]
		public static string RES_TOK_6650 => RC.GetStr("RES_TOK_6650");

        [Core.Sys.NotNull]
		public static string RES_TOK_6651 => RC.GetStr("RES_TOK_6651");

        [Core.Sys.NotNull]
		public static string RES_TOK_6652 => RC.GetStr("RES_TOK_6652");

        [Core.Sys.NotNull]
		public static string RES_TOK_6653 => RC.GetStr("RES_TOK_6653");

        [Core.Sys.NotNull]
		public static string RES_TOK_6654 => RC.GetStr("RES_TOK_6654");

        [Core.Sys.NotNull]
		public static string RES_TOK_6655 => RC.GetStr("RES_TOK_6655");

        [Core.Sys.NotNull]
		public static string RES_TOK_6656 => RC.GetStr("RES_TOK_6656");

        [Core.Sys.NotNull]
		public static string RES_TOK_6657 => RC.GetStr("RES_TOK_6657");

        [Core.Sys.NotNull]
		public static string RES_TOK_6658 => RC.GetStr("RES_TOK_6658");

        [Core.Sys.NotNull]
		public static string RES_TOK_6659 => RC.GetStr("RES_TOK_6659");

        [Core.Sys.NotNull]
		public static string RES_TOK_666 => RC.GetStr("RES_TOK_666");

        [Core.Sys.NotNull]
		public static string RES_TOK_6660 => RC.GetStr("RES_TOK_6660");

        [Core.Sys.NotNull]
		public static string RES_TOK_6661 => RC.GetStr("RES_TOK_6661");

        [Core.Sys.NotNull]
		public static string RES_TOK_6662 => RC.GetStr("RES_TOK_6662");

        [Core.Sys.NotNull]
		public static string RES_TOK_6663 => RC.GetStr("RES_TOK_6663");

        [Core.Sys.NotNull]
		public static string RES_TOK_6664 => RC.GetStr("RES_TOK_6664");

        [Core.Sys.NotNull]
		public static string RES_TOK_6665 => RC.GetStr("RES_TOK_6665");

        [Core.Sys.NotNull]
		public static string RES_TOK_6666 => RC.GetStr("RES_TOK_6666");

        [Core.Sys.NotNull]
		public static string RES_TOK_6667 => RC.GetStr("RES_TOK_6667");

        [Core.Sys.NotNull]
		public static string RES_TOK_6668 => RC.GetStr("RES_TOK_6668");

        [Core.Sys.NotNull]
		public static string RES_TOK_6669 => RC.GetStr("RES_TOK_6669");

        [Core.Sys.NotNull]
		public static string RES_TOK_667 => RC.GetStr("RES_TOK_667");

        [Core.Sys.NotNull]
		public static string RES_TOK_6670 => RC.GetStr("RES_TOK_6670");

        [Core.Sys.NotNull]
		public static string RES_TOK_6671 => RC.GetStr("RES_TOK_6671");

        [Core.Sys.NotNull]
		public static string RES_TOK_6672 => RC.GetStr("RES_TOK_6672");

        [Core.Sys.NotNull]
		public static string RES_TOK_6673 => RC.GetStr("RES_TOK_6673");

        [Core.Sys.NotNull]
		public static string RES_TOK_6674 => RC.GetStr("RES_TOK_6674");

        [Core.Sys.NotNull]
		public static string RES_TOK_6675 => RC.GetStr("RES_TOK_6675");

        [Core.Sys.NotNull]
		public static string RES_TOK_6676 => RC.GetStr("RES_TOK_6676");
	}
}
#pragma warning restore 1591
