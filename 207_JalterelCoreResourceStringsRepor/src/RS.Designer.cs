namespace Jalterel.Core.ResourceStrings.Report {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class RS {
        
        public static string RES_TOK_16518 {
            get {
                return RC.GetStr("RES_TOK_16518");
            }
        }
        
        public static string RES_TOK_16519 {
            get {
                return RC.GetStr("RES_TOK_16519");
            }
        }
        
        public static string RES_TOK_1652 {
            get {
                return RC.GetStr("RES_TOK_1652");
            }
        }
        
        public static string RES_TOK_16520 {
            get {
                return RC.GetStr("RES_TOK_16520");
            }
        }
        
        public static string RES_TOK_16521 {
            get {
                return RC.GetStr("RES_TOK_16521");
            }
        }
        
        public static string RES_TOK_16522 {
            get {
                return RC.GetStr("RES_TOK_16522");
            }
        }
        
        public static string RES_TOK_16523 {
            get {
                return RC.GetStr("RES_TOK_16523");
            }
        }
        
        public static string RES_TOK_16524 {
            get {
                return RC.GetStr("RES_TOK_16524");
            }
        }
        
        public static string RES_TOK_16525 {
            get {
                return RC.GetStr("RES_TOK_16525");
            }
        }
        
        public static string RES_TOK_16526 {
            get {
                return RC.GetStr("RES_TOK_16526");
            }
        }
        
        public static string RES_TOK_16527 {
            get {
                return RC.GetStr("RES_TOK_16527");
            }
        }
        
        public static string RES_TOK_16528 {
            get {
                return RC.GetStr("RES_TOK_16528");
            }
        }
        
        public static string RES_TOK_16529 {
            get {
                return RC.GetStr("RES_TOK_16529");
            }
        }
        
        public static string RES_TOK_1653 {
            get {
                return RC.GetStr("RES_TOK_1653");
            }
        }
        
        public static string RES_TOK_16530 {
            get {
                return RC.GetStr("RES_TOK_16530");
            }
        }
        
        public static string RES_TOK_16531 {
            get {
                return RC.GetStr("RES_TOK_16531");
            }
        }
        
        public static string RES_TOK_16532 {
            get {
                return RC.GetStr("RES_TOK_16532");
            }
        }
        
        public static string RES_TOK_16533 {
            get {
                return RC.GetStr("RES_TOK_16533");
            }
        }
        
        public static string RES_TOK_16534 {
            get {
                return RC.GetStr("RES_TOK_16534");
            }
        }
        
        public static string RES_TOK_16535 {
            get {
                return RC.GetStr("RES_TOK_16535");
            }
        }
        
        public static string RES_TOK_16536 {
            get {
                return RC.GetStr("RES_TOK_16536");
            }
        }
        
        public static string RES_TOK_16537 {
            get {
                return RC.GetStr("RES_TOK_16537");
            }
        }
        
        public static string RES_TOK_16538 {
            get {
                return RC.GetStr("RES_TOK_16538");
            }
        }
        
        public static string RES_TOK_16539 {
            get {
                return RC.GetStr("RES_TOK_16539");
            }
        }
        
        public static string RES_TOK_1654 {
            get {
                return RC.GetStr("RES_TOK_1654");
            }
        }
        
        public static string RES_TOK_16540 {
            get {
                return RC.GetStr("RES_TOK_16540");
            }
        }
        
        public static string RES_TOK_16541 {
            get {
                return RC.GetStr("RES_TOK_16541");
            }
        }
        
        public static string RES_TOK_16542 {
            get {
                return RC.GetStr("RES_TOK_16542");
            }
        }
        
        public static string RES_TOK_16543 {
            get {
                return RC.GetStr("RES_TOK_16543");
            }
        }
        
        public static string RES_TOK_16544 {
            get {
                return RC.GetStr("RES_TOK_16544");
            }
        }
        
        public static string RES_TOK_16545 {
            get {
                return RC.GetStr("RES_TOK_16545");
            }
        }
        
        public static string RES_TOK_16546 {
            get {
                return RC.GetStr("RES_TOK_16546");
            }
        }
        
        public static string RES_TOK_16547 {
            get {
                return RC.GetStr("RES_TOK_16547");
            }
        }
        
        public static string RES_TOK_16548 {
            get {
                return RC.GetStr("RES_TOK_16548");
            }
        }
        
        public static string RES_TOK_16549 {
            get {
                return RC.GetStr("RES_TOK_16549");
            }
        }
        
        public static string RES_TOK_1655 {
            get {
                return RC.GetStr("RES_TOK_1655");
            }
        }
        
        public static string RES_TOK_16550 {
            get {
                return RC.GetStr("RES_TOK_16550");
            }
        }
        
        public static string RES_TOK_16551 {
            get {
                return RC.GetStr("RES_TOK_16551");
            }
        }
        
        public static string RES_TOK_16552 {
            get {
                return RC.GetStr("RES_TOK_16552");
            }
        }
        
        public static string RES_TOK_16553 {
            get {
                return RC.GetStr("RES_TOK_16553");
            }
        }
        
        public static string RES_TOK_16554 {
            get {
                return RC.GetStr("RES_TOK_16554");
            }
        }
        
        public static string RES_TOK_16555 {
            get {
                return RC.GetStr("RES_TOK_16555");
            }
        }
        
        public static string RES_TOK_16556 {
            get {
                return RC.GetStr("RES_TOK_16556");
            }
        }
        
        public static string RES_TOK_16557 {
            get {
                return RC.GetStr("RES_TOK_16557");
            }
        }
        
        public static string RES_TOK_16558 {
            get {
                return RC.GetStr("RES_TOK_16558");
            }
        }
        
        public static string RES_TOK_16559 {
            get {
                return RC.GetStr("RES_TOK_16559");
            }
        }
        
        public static string RES_TOK_1656 {
            get {
                return RC.GetStr("RES_TOK_1656");
            }
        }
        
        public static string RES_TOK_16560 {
            get {
                return RC.GetStr("RES_TOK_16560");
            }
        }
        
        public static string RES_TOK_16561 {
            get {
                return RC.GetStr("RES_TOK_16561");
            }
        }
        
        public static string RES_TOK_16562 {
            get {
                return RC.GetStr("RES_TOK_16562");
            }
        }
        
        public static string RES_TOK_16563 {
            get {
                return RC.GetStr("RES_TOK_16563");
            }
        }
        
        public static string RES_TOK_16564 {
            get {
                return RC.GetStr("RES_TOK_16564");
            }
        }
        
        public static string RES_TOK_16565 {
            get {
                return RC.GetStr("RES_TOK_16565");
            }
        }
        
        public static string RES_TOK_16566 {
            get {
                return RC.GetStr("RES_TOK_16566");
            }
        }
        
        public static string RES_TOK_16567 {
            get {
                return RC.GetStr("RES_TOK_16567");
            }
        }
        
        public static string RES_TOK_16568 {
            get {
                return RC.GetStr("RES_TOK_16568");
            }
        }
        
        public static string RES_TOK_16569 {
            get {
                return RC.GetStr("RES_TOK_16569");
            }
        }
        
        public static string RES_TOK_1657 {
            get {
                return RC.GetStr("RES_TOK_1657");
            }
        }
        
        public static string RES_TOK_16570 {
            get {
                return RC.GetStr("RES_TOK_16570");
            }
        }
        
        public static string RES_TOK_16571 {
            get {
                return RC.GetStr("RES_TOK_16571");
            }
        }
        
        public static string RES_TOK_16572 {
            get {
                return RC.GetStr("RES_TOK_16572");
            }
        }
        
        public static string RES_TOK_16573 {
            get {
                return RC.GetStr("RES_TOK_16573");
            }
        }
        
        public static string RES_TOK_16574 {
            get {
                return RC.GetStr("RES_TOK_16574");
            }
        }
        
        public static string RES_TOK_16575 {
            get {
                return RC.GetStr("RES_TOK_16575");
            }
        }
        
        public static string RES_TOK_16576 {
            get {
                return RC.GetStr("RES_TOK_16576");
            }
        }
        
        public static string RES_TOK_16577 {
            get {
                return RC.GetStr("RES_TOK_16577");
            }
        }
        
        public static string RES_TOK_16578 {
            get {
                return RC.GetStr("RES_TOK_16578");
            }
        }
        
        public static string RES_TOK_16579 {
            get {
                return RC.GetStr("RES_TOK_16579");
            }
        }
        
        public static string RES_TOK_1658 {
            get {
                return RC.GetStr("RES_TOK_1658");
            }
        }
        
        public static string RES_TOK_16580 {
            get {
                return RC.GetStr("RES_TOK_16580");
            }
        }
        
        public static string RES_TOK_16581 {
            get {
                return RC.GetStr("RES_TOK_16581");
            }
        }
        
        public static string RES_TOK_16582 {
            get {
                return RC.GetStr("RES_TOK_16582");
            }
        }
        
        public static string RES_TOK_16583 {
            get {
                return RC.GetStr("RES_TOK_16583");
            }
        }
        
        public static string RES_TOK_16584 {
            get {
                return RC.GetStr("RES_TOK_16584");
            }
        }
        
        public static string RES_TOK_16585 {
            get {
                return RC.GetStr("RES_TOK_16585");
            }
        }
        
        public static string RES_TOK_16586 {
            get {
                return RC.GetStr("RES_TOK_16586");
            }
        }
        
        public static string RES_TOK_16587 {
            get {
                return RC.GetStr("RES_TOK_16587");
            }
        }
        
        public static string RES_TOK_16588 {
            get {
                return RC.GetStr("RES_TOK_16588");
            }
        }
        
        public static string RES_TOK_16589 {
            get {
                return RC.GetStr("RES_TOK_16589");
            }
        }
        
        public static string RES_TOK_1659 {
            get {
                return RC.GetStr("RES_TOK_1659");
            }
        }
        
        public static string RES_TOK_16590 {
            get {
                return RC.GetStr("RES_TOK_16590");
            }
        }
        
        public static string RES_TOK_16591 {
            get {
                return RC.GetStr("RES_TOK_16591");
            }
        }
        
        public static string RES_TOK_16592 {
            get {
                return RC.GetStr("RES_TOK_16592");
            }
        }
        
        public static string RES_TOK_16593 {
            get {
                return RC.GetStr("RES_TOK_16593");
            }
        }
        
        public static string RES_TOK_16594 {
            get {
                return RC.GetStr("RES_TOK_16594");
            }
        }
        
        public static string RES_TOK_16595 {
            get {
                return RC.GetStr("RES_TOK_16595");
            }
        }
        
        public static string RES_TOK_16596 {
            get {
                return RC.GetStr("RES_TOK_16596");
            }
        }
        
        public static string RES_TOK_16597 {
            get {
                return RC.GetStr("RES_TOK_16597");
            }
        }
        
        public static string RES_TOK_16598 {
            get {
                return RC.GetStr("RES_TOK_16598");
            }
        }
        
        public static string RES_TOK_16599 {
            get {
                return RC.GetStr("RES_TOK_16599");
            }
        }
        
        public static string RES_TOK_166 {
            get {
                return RC.GetStr("RES_TOK_166");
            }
        }
        
        public static string RES_TOK_1660 {
            get {
                return RC.GetStr("RES_TOK_1660");
            }
        }
        
        public static string RES_TOK_16600 {
            get {
                return RC.GetStr("RES_TOK_16600");
            }
        }
        
        public static string RES_TOK_16601 {
            get {
                return RC.GetStr("RES_TOK_16601");
            }
        }
        
        public static string RES_TOK_16602 {
            get {
                return RC.GetStr("RES_TOK_16602");
            }
        }
        
        public static string RES_TOK_16603 {
            get {
                return RC.GetStr("RES_TOK_16603");
            }
        }
        
        public static string RES_TOK_16604 {
            get {
                return RC.GetStr("RES_TOK_16604");
            }
        }
        
        public static string RES_TOK_16605 {
            get {
                return RC.GetStr("RES_TOK_16605");
            }
        }
        
        public static string RES_TOK_16606 {
            get {
                return RC.GetStr("RES_TOK_16606");
            }
        }
        
        public static string RES_TOK_16607 {
            get {
                return RC.GetStr("RES_TOK_16607");
            }
        }
        
        public static string RES_TOK_16608 {
            get {
                return RC.GetStr("RES_TOK_16608");
            }
        }
        
        public static string RES_TOK_16609 {
            get {
                return RC.GetStr("RES_TOK_16609");
            }
        }
        
        public static string RES_TOK_1661 {
            get {
                return RC.GetStr("RES_TOK_1661");
            }
        }
        
        public static string RES_TOK_16610 {
            get {
                return RC.GetStr("RES_TOK_16610");
            }
        }
        
        public static string RES_TOK_16611 {
            get {
                return RC.GetStr("RES_TOK_16611");
            }
        }
        
        public static string RES_TOK_16612 {
            get {
                return RC.GetStr("RES_TOK_16612");
            }
        }
        
        public static string RES_TOK_16613 {
            get {
                return RC.GetStr("RES_TOK_16613");
            }
        }
        
        public static string RES_TOK_16614 {
            get {
                return RC.GetStr("RES_TOK_16614");
            }
        }
        
        public static string RES_TOK_16615 {
            get {
                return RC.GetStr("RES_TOK_16615");
            }
        }
        
        public static string RES_TOK_16616 {
            get {
                return RC.GetStr("RES_TOK_16616");
            }
        }
        
        public static string RES_TOK_16617 {
            get {
                return RC.GetStr("RES_TOK_16617");
            }
        }
        
        public static string RES_TOK_16618 {
            get {
                return RC.GetStr("RES_TOK_16618");
            }
        }
        
        public static string RES_TOK_16619 {
            get {
                return RC.GetStr("RES_TOK_16619");
            }
        }
        
        public static string RES_TOK_1662 {
            get {
                return RC.GetStr("RES_TOK_1662");
            }
        }
        
        public static string RES_TOK_16620 {
            get {
                return RC.GetStr("RES_TOK_16620");
            }
        }
        
        public static string RES_TOK_16621 {
            get {
                return RC.GetStr("RES_TOK_16621");
            }
        }
        
        public static string RES_TOK_16622 {
            get {
                return RC.GetStr("RES_TOK_16622");
            }
        }
        
        public static string RES_TOK_16623 {
            get {
                return RC.GetStr("RES_TOK_16623");
            }
        }
        
        public static string RES_TOK_16624 {
            get {
                return RC.GetStr("RES_TOK_16624");
            }
        }
        
        public static string RES_TOK_16625 {
            get {
                return RC.GetStr("RES_TOK_16625");
            }
        }
        
        public static string RES_TOK_16626 {
            get {
                return RC.GetStr("RES_TOK_16626");
            }
        }
        
        public static string RES_TOK_16627 {
            get {
                return RC.GetStr("RES_TOK_16627");
            }
        }
        
        public static string RES_TOK_16628 {
            get {
                return RC.GetStr("RES_TOK_16628");
            }
        }
        
        public static string RES_TOK_16629 {
            get {
                return RC.GetStr("RES_TOK_16629");
            }
        }
        
        public static string RES_TOK_1663 {
            get {
                return RC.GetStr("RES_TOK_1663");
            }
        }
        
        public static string RES_TOK_16630 {
            get {
                return RC.GetStr("RES_TOK_16630");
            }
        }
        
        public static string RES_TOK_16631 {
            get {
                return RC.GetStr("RES_TOK_16631");
            }
        }
        
        public static string RES_TOK_16632 {
            get {
                return RC.GetStr("RES_TOK_16632");
            }
        }
        
        public static string RES_TOK_16633 {
            get {
                return RC.GetStr("RES_TOK_16633");
            }
        }
        
        public static string RES_TOK_16634 {
            get {
                return RC.GetStr("RES_TOK_16634");
            }
        }
        
        public static string RES_TOK_16635 {
            get {
                return RC.GetStr("RES_TOK_16635");
            }
        }
        
        public static string RES_TOK_16636 {
            get {
                return RC.GetStr("RES_TOK_16636");
            }
        }
        
        public static string RES_TOK_16637 {
            get {
                return RC.GetStr("RES_TOK_16637");
            }
        }
        
        public static string RES_TOK_16638 {
            get {
                return RC.GetStr("RES_TOK_16638");
            }
        }
        
        public static string RES_TOK_16639 {
            get {
                return RC.GetStr("RES_TOK_16639");
            }
        }
        
        public static string RES_TOK_1664 {
            get {
                return RC.GetStr("RES_TOK_1664");
            }
        }
        
        public static string RES_TOK_16640 {
            get {
                return RC.GetStr("RES_TOK_16640");
            }
        }
        
        public static string RES_TOK_16641 {
            get {
                return RC.GetStr("RES_TOK_16641");
            }
        }
        
        public static string RES_TOK_16642 {
            get {
                return RC.GetStr("RES_TOK_16642");
            }
        }
        
        public static string RES_TOK_16643 {
            get {
                return RC.GetStr("RES_TOK_16643");
            }
        }
        
        public static string RES_TOK_16644 {
            get {
                return RC.GetStr("RES_TOK_16644");
            }
        }
        
        public static string RES_TOK_16645 {
            get {
                return RC.GetStr("RES_TOK_16645");
            }
        }
        
        public static string RES_TOK_16646 {
            get {
                return RC.GetStr("RES_TOK_16646");
            }
        }
        
        public static string RES_TOK_16647 {
            get {
                return RC.GetStr("RES_TOK_16647");
            }
        }
        
        public static string RES_TOK_16648 {
            get {
                return RC.GetStr("RES_TOK_16648");
            }
        }
        
        public static string RES_TOK_16649 {
            get {
                return RC.GetStr("RES_TOK_16649");
            }
        }
        
        public static string RES_TOK_1665 {
            get {
                return RC.GetStr("RES_TOK_1665");
            }
        }
        
        public static string RES_TOK_16650 {
            get {
                return RC.GetStr("RES_TOK_16650");
            }
        }
        
        public static string RES_TOK_16651 {
            get {
                return RC.GetStr("RES_TOK_16651");
            }
        }
        
        public static string RES_TOK_16652 {
            get {
                return RC.GetStr("RES_TOK_16652");
            }
        }
        
        public static string RES_TOK_16653 {
            get {
                return RC.GetStr("RES_TOK_16653");
            }
        }
        
        public static string RES_TOK_16654 {
            get {
                return RC.GetStr("RES_TOK_16654");
            }
        }
        
        public static string RES_TOK_16655 {
            get {
                return RC.GetStr("RES_TOK_16655");
            }
        }
        
        public static string RES_TOK_16656 {
            get {
                return RC.GetStr("RES_TOK_16656");
            }
        }
        
        public static string RES_TOK_16657 {
            get {
                return RC.GetStr("RES_TOK_16657");
            }
        }
        
        public static string RES_TOK_16658 {
            get {
                return RC.GetStr("RES_TOK_16658");
            }
        }
        
        public static string RES_TOK_16659 {
            get {
                return RC.GetStr("RES_TOK_16659");
            }
        }
        
        public static string RES_TOK_1666 {
            get {
                return RC.GetStr("RES_TOK_1666");
            }
        }
        
        public static string RES_TOK_16660 {
            get {
                return RC.GetStr("RES_TOK_16660");
            }
        }
        
        public static string RES_TOK_16661 {
            get {
                return RC.GetStr("RES_TOK_16661");
            }
        }
        
        public static string RES_TOK_16662 {
            get {
                return RC.GetStr("RES_TOK_16662");
            }
        }
        
        public static string RES_TOK_16663 {
            get {
                return RC.GetStr("RES_TOK_16663");
            }
        }
        
        public static string RES_TOK_16664 {
            get {
                return RC.GetStr("RES_TOK_16664");
            }
        }
        
        public static string RES_TOK_16665 {
            get {
                return RC.GetStr("RES_TOK_16665");
            }
        }
        
        public static string RES_TOK_16666 {
            get {
                return RC.GetStr("RES_TOK_16666");
            }
        }
        
        public static string RES_TOK_16667 {
            get {
                return RC.GetStr("RES_TOK_16667");
            }
        }
        
        public static string RES_TOK_16668 {
            get {
                return RC.GetStr("RES_TOK_16668");
            }
        }
        
        public static string RES_TOK_16669 {
            get {
                return RC.GetStr("RES_TOK_16669");
            }
        }
        
        public static string RES_TOK_1667 {
            get {
                return RC.GetStr("RES_TOK_1667");
            }
        }
        
        public static string RES_TOK_16670 {
            get {
                return RC.GetStr("RES_TOK_16670");
            }
        }
        
        public static string RES_TOK_16671 {
            get {
                return RC.GetStr("RES_TOK_16671");
            }
        }
        
        public static string RES_TOK_16672(object arg0, object arg1) {
            return RC.GetStr("RES_TOK_16672", new object[]{arg0, arg1});
        }
        
        public static string RES_TOK_16673 {
            get {
                return RC.GetStr("RES_TOK_16673");
            }
        }
        
        public static string RES_TOK_16674 {
            get {
                return RC.GetStr("RES_TOK_16674");
            }
        }
        
        public static string RES_TOK_16675 {
            get {
                return RC.GetStr("RES_TOK_16675");
            }
        }
        
        public static string RES_TOK_16676 {
            get {
                return RC.GetStr("RES_TOK_16676");
            }
        }
        
        public static string RES_TOK_16677 {
            get {
                return RC.GetStr("RES_TOK_16677");
            }
        }
        
        public static string RES_TOK_16678 {
            get {
                return RC.GetStr("RES_TOK_16678");
            }
        }
        
        public static string RES_TOK_16679 {
            get {
                return RC.GetStr("RES_TOK_16679");
            }
        }
        
        public static string RES_TOK_1668 {
            get {
                return RC.GetStr("RES_TOK_1668");
            }
        }
        
        public static string RES_TOK_16680 {
            get {
                return RC.GetStr("RES_TOK_16680");
            }
        }
        
        public static string RES_TOK_16681 {
            get {
                return RC.GetStr("RES_TOK_16681");
            }
        }
        
        public static string RES_TOK_16682 {
            get {
                return RC.GetStr("RES_TOK_16682");
            }
        }
        
        public static string RES_TOK_16683 {
            get {
                return RC.GetStr("RES_TOK_16683");
            }
        }
        
        public static string RES_TOK_16684 {
            get {
                return RC.GetStr("RES_TOK_16684");
            }
        }
        
        public static string RES_TOK_16685 {
            get {
                return RC.GetStr("RES_TOK_16685");
            }
        }
        
        public static string RES_TOK_16686 {
            get {
                return RC.GetStr("RES_TOK_16686");
            }
        }
        
        public static string RES_TOK_16687 {
            get {
                return RC.GetStr("RES_TOK_16687");
            }
        }
        
        public static string RES_TOK_16688 {
            get {
                return RC.GetStr("RES_TOK_16688");
            }
        }
        
        public static string RES_TOK_16689 {
            get {
                return RC.GetStr("RES_TOK_16689");
            }
        }
        
        public static string RES_TOK_1669 {
            get {
                return RC.GetStr("RES_TOK_1669");
            }
        }
        
        public static string RES_TOK_16690 {
            get {
                return RC.GetStr("RES_TOK_16690");
            }
        }
        
        public static string RES_TOK_16691 {
            get {
                return RC.GetStr("RES_TOK_16691");
            }
        }
        
        public static string RES_TOK_16692 {
            get {
                return RC.GetStr("RES_TOK_16692");
            }
        }
        
        public static string RES_TOK_16693 {
            get {
                return RC.GetStr("RES_TOK_16693");
            }
        }
        
        public static string RES_TOK_16694 {
            get {
                return RC.GetStr("RES_TOK_16694");
            }
        }
        
        public static string RES_TOK_16695 {
            get {
                return RC.GetStr("RES_TOK_16695");
            }
        }
        
        public static string RES_TOK_16696 {
            get {
                return RC.GetStr("RES_TOK_16696");
            }
        }
        
        public static string RES_TOK_16697 {
            get {
                return RC.GetStr("RES_TOK_16697");
            }
        }
        
        public static string RES_TOK_16698 {
            get {
                return RC.GetStr("RES_TOK_16698");
            }
        }
        
        public static string RES_TOK_16699 {
            get {
                return RC.GetStr("RES_TOK_16699");
            }
        }
        
        public static string RES_TOK_167 {
            get {
                return RC.GetStr("RES_TOK_167");
            }
        }
        
        public static string RES_TOK_1670 {
            get {
                return RC.GetStr("RES_TOK_1670");
            }
        }
        
        public static string RES_TOK_16700 {
            get {
                return RC.GetStr("RES_TOK_16700");
            }
        }
        
        public static string RES_TOK_16701 {
            get {
                return RC.GetStr("RES_TOK_16701");
            }
        }
        
        public static string RES_TOK_16702 {
            get {
                return RC.GetStr("RES_TOK_16702");
            }
        }
        
        public static string RES_TOK_16703 {
            get {
                return RC.GetStr("RES_TOK_16703");
            }
        }
        
        public static string RES_TOK_16704 {
            get {
                return RC.GetStr("RES_TOK_16704");
            }
        }
        
        public static string RES_TOK_16705 {
            get {
                return RC.GetStr("RES_TOK_16705");
            }
        }
        
        public static string RES_TOK_16706 {
            get {
                return RC.GetStr("RES_TOK_16706");
            }
        }
        
        public static string RES_TOK_16707 {
            get {
                return RC.GetStr("RES_TOK_16707");
            }
        }
        
        public static string RES_TOK_16708 {
            get {
                return RC.GetStr("RES_TOK_16708");
            }
        }
        
        public static string RES_TOK_16709 {
            get {
                return RC.GetStr("RES_TOK_16709");
            }
        }
        
        public static string RES_TOK_1671 {
            get {
                return RC.GetStr("RES_TOK_1671");
            }
        }
        
        public static string RES_TOK_16710 {
            get {
                return RC.GetStr("RES_TOK_16710");
            }
        }
        
        public static string RES_TOK_16711 {
            get {
                return RC.GetStr("RES_TOK_16711");
            }
        }
        
        public static string RES_TOK_16712 {
            get {
                return RC.GetStr("RES_TOK_16712");
            }
        }
        
        public static string RES_TOK_16713 {
            get {
                return RC.GetStr("RES_TOK_16713");
            }
        }
        
        public static string RES_TOK_16714 {
            get {
                return RC.GetStr("RES_TOK_16714");
            }
        }
        
        public static string RES_TOK_16715 {
            get {
                return RC.GetStr("RES_TOK_16715");
            }
        }
        
        public static string RES_TOK_16716 {
            get {
                return RC.GetStr("RES_TOK_16716");
            }
        }
        
        public static string RES_TOK_16717 {
            get {
                return RC.GetStr("RES_TOK_16717");
            }
        }
        
        public static string RES_TOK_16718 {
            get {
                return RC.GetStr("RES_TOK_16718");
            }
        }
        
        public static string RES_TOK_16719 {
            get {
                return RC.GetStr("RES_TOK_16719");
            }
        }
        
        public static string RES_TOK_1672 {
            get {
                return RC.GetStr("RES_TOK_1672");
            }
        }
        
        public static string RES_TOK_16720 {
            get {
                return RC.GetStr("RES_TOK_16720");
            }
        }
        
        public static string RES_TOK_16721 {
            get {
                return RC.GetStr("RES_TOK_16721");
            }
        }
        
        public static string RES_TOK_16722 {
            get {
                return RC.GetStr("RES_TOK_16722");
            }
        }
        
        public static string RES_TOK_16723 {
            get {
                return RC.GetStr("RES_TOK_16723");
            }
        }
        
        public static string RES_TOK_16724 {
            get {
                return RC.GetStr("RES_TOK_16724");
            }
        }
        
        public static string RES_TOK_16725 {
            get {
                return RC.GetStr("RES_TOK_16725");
            }
        }
        
        public static string RES_TOK_16726 {
            get {
                return RC.GetStr("RES_TOK_16726");
            }
        }
        
        public static string RES_TOK_16727 {
            get {
                return RC.GetStr("RES_TOK_16727");
            }
        }
        
        public static string RES_TOK_16728 {
            get {
                return RC.GetStr("RES_TOK_16728");
            }
        }
        
        public static string RES_TOK_16729 {
            get {
                return RC.GetStr("RES_TOK_16729");
            }
        }
        
        public static string RES_TOK_1673 {
            get {
                return RC.GetStr("RES_TOK_1673");
            }
        }
        
        public static string RES_TOK_16730 {
            get {
                return RC.GetStr("RES_TOK_16730");
            }
        }
        
        public static string RES_TOK_16731 {
            get {
                return RC.GetStr("RES_TOK_16731");
            }
        }
        
        public static string RES_TOK_16732 {
            get {
                return RC.GetStr("RES_TOK_16732");
            }
        }
        
        public static string RES_TOK_16733 {
            get {
                return RC.GetStr("RES_TOK_16733");
            }
        }
        
        public static string RES_TOK_16734 {
            get {
                return RC.GetStr("RES_TOK_16734");
            }
        }
        
        public static string RES_TOK_16735 {
            get {
                return RC.GetStr("RES_TOK_16735");
            }
        }
        
        public static string RES_TOK_16736 {
            get {
                return RC.GetStr("RES_TOK_16736");
            }
        }
        
        public static string RES_TOK_16737 {
            get {
                return RC.GetStr("RES_TOK_16737");
            }
        }
        
        public static string RES_TOK_16738 {
            get {
                return RC.GetStr("RES_TOK_16738");
            }
        }
        
        public static string RES_TOK_16739 {
            get {
                return RC.GetStr("RES_TOK_16739");
            }
        }
        
        public static string RES_TOK_1674 {
            get {
                return RC.GetStr("RES_TOK_1674");
            }
        }
        
        public static string RES_TOK_16740 {
            get {
                return RC.GetStr("RES_TOK_16740");
            }
        }
        
        public static string RES_TOK_16741 {
            get {
                return RC.GetStr("RES_TOK_16741");
            }
        }
        
        public static string RES_TOK_16742 {
            get {
                return RC.GetStr("RES_TOK_16742");
            }
        }
        
        public static string RES_TOK_16743 {
            get {
                return RC.GetStr("RES_TOK_16743");
            }
        }
        
        public static string RES_TOK_16744 {
            get {
                return RC.GetStr("RES_TOK_16744");
            }
        }
        
        public static string RES_TOK_16745 {
            get {
                return RC.GetStr("RES_TOK_16745");
            }
        }
        
        public static string RES_TOK_16746 {
            get {
                return RC.GetStr("RES_TOK_16746");
            }
        }
        
        public static string RES_TOK_16747 {
            get {
                return RC.GetStr("RES_TOK_16747");
            }
        }
        
        public static string RES_TOK_16748 {
            get {
                return RC.GetStr("RES_TOK_16748");
            }
        }
        
        public static string RES_TOK_16749 {
            get {
                return RC.GetStr("RES_TOK_16749");
            }
        }
        
        public static string RES_TOK_1675 {
            get {
                return RC.GetStr("RES_TOK_1675");
            }
        }
        
        public static string RES_TOK_16750 {
            get {
                return RC.GetStr("RES_TOK_16750");
            }
        }
        
        public static string RES_TOK_16751 {
            get {
                return RC.GetStr("RES_TOK_16751");
            }
        }
        
        public static string RES_TOK_16752 {
            get {
                return RC.GetStr("RES_TOK_16752");
            }
        }
        
        public static string RES_TOK_16753 {
            get {
                return RC.GetStr("RES_TOK_16753");
            }
        }
        
        public static string RES_TOK_16754 {
            get {
                return RC.GetStr("RES_TOK_16754");
            }
        }
        
        public static string RES_TOK_16755 {
            get {
                return RC.GetStr("RES_TOK_16755");
            }
        }
        
        public static string RES_TOK_16756 {
            get {
                return RC.GetStr("RES_TOK_16756");
            }
        }
        
        public static string RES_TOK_16757 {
            get {
                return RC.GetStr("RES_TOK_16757");
            }
        }
        
        public static string RES_TOK_16758 {
            get {
                return RC.GetStr("RES_TOK_16758");
            }
        }
        
        public static string RES_TOK_16759 {
            get {
                return RC.GetStr("RES_TOK_16759");
            }
        }
        
        public static string RES_TOK_1676 {
            get {
                return RC.GetStr("RES_TOK_1676");
            }
        }
        
        public static string RES_TOK_16760 {
            get {
                return RC.GetStr("RES_TOK_16760");
            }
        }
        
        public static string RES_TOK_16761 {
            get {
                return RC.GetStr("RES_TOK_16761");
            }
        }
        
        public static string RES_TOK_16762 {
            get {
                return RC.GetStr("RES_TOK_16762");
            }
        }
        
        public static string RES_TOK_16763 {
            get {
                return RC.GetStr("RES_TOK_16763");
            }
        }
        
        public static string RES_TOK_16764 {
            get {
                return RC.GetStr("RES_TOK_16764");
            }
        }
        
        public static string RES_TOK_16765 {
            get {
                return RC.GetStr("RES_TOK_16765");
            }
        }
        
        public static string RES_TOK_16766 {
            get {
                return RC.GetStr("RES_TOK_16766");
            }
        }
        
        public static string RES_TOK_16767 {
            get {
                return RC.GetStr("RES_TOK_16767");
            }
        }
        
        public static string RES_TOK_16768 {
            get {
                return RC.GetStr("RES_TOK_16768");
            }
        }
        
        public static string RES_TOK_16769 {
            get {
                return RC.GetStr("RES_TOK_16769");
            }
        }
        
        public static string RES_TOK_1677 {
            get {
                return RC.GetStr("RES_TOK_1677");
            }
        }
        
        public static string RES_TOK_16770 {
            get {
                return RC.GetStr("RES_TOK_16770");
            }
        }
    }
}
