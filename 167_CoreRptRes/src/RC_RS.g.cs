#pragma warning disable 1591
#pragma warning disable 618
namespace Core.Rpt.Res {
	using Core.Sys;
	
	
	public static partial class RS {
		
		[NotNull()]
		public static string RES_TOK_16338 {
			get {
				return RC.GetStr("RES_TOK_16338");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16339 {
			get {
				return RC.GetStr("RES_TOK_16339");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1634 {
			get {
				return RC.GetStr("RES_TOK_1634");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16340 {
			get {
				return RC.GetStr("RES_TOK_16340");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16341 {
			get {
				return RC.GetStr("RES_TOK_16341");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16342 {
			get {
				return RC.GetStr("RES_TOK_16342");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16343 {
			get {
				return RC.GetStr("RES_TOK_16343");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16344 {
			get {
				return RC.GetStr("RES_TOK_16344");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16345 {
			get {
				return RC.GetStr("RES_TOK_16345");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16346 {
			get {
				return RC.GetStr("RES_TOK_16346");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16347 {
			get {
				return RC.GetStr("RES_TOK_16347");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16348 {
			get {
				return RC.GetStr("RES_TOK_16348");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16349 {
			get {
				return RC.GetStr("RES_TOK_16349");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1635 {
			get {
				return RC.GetStr("RES_TOK_1635");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16350 {
			get {
				return RC.GetStr("RES_TOK_16350");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16351 {
			get {
				return RC.GetStr("RES_TOK_16351");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16352 {
			get {
				return RC.GetStr("RES_TOK_16352");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16353 {
			get {
				return RC.GetStr("RES_TOK_16353");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16354 {
			get {
				return RC.GetStr("RES_TOK_16354");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16355 {
			get {
				return RC.GetStr("RES_TOK_16355");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16356 {
			get {
				return RC.GetStr("RES_TOK_16356");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16357 {
			get {
				return RC.GetStr("RES_TOK_16357");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16358 {
			get {
				return RC.GetStr("RES_TOK_16358");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16359 {
			get {
				return RC.GetStr("RES_TOK_16359");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1636 {
			get {
				return RC.GetStr("RES_TOK_1636");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16360 {
			get {
				return RC.GetStr("RES_TOK_16360");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16361 {
			get {
				return RC.GetStr("RES_TOK_16361");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16362 {
			get {
				return RC.GetStr("RES_TOK_16362");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16363 {
			get {
				return RC.GetStr("RES_TOK_16363");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16364 {
			get {
				return RC.GetStr("RES_TOK_16364");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16365 {
			get {
				return RC.GetStr("RES_TOK_16365");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16366 {
			get {
				return RC.GetStr("RES_TOK_16366");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16367 {
			get {
				return RC.GetStr("RES_TOK_16367");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16368 {
			get {
				return RC.GetStr("RES_TOK_16368");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16369 {
			get {
				return RC.GetStr("RES_TOK_16369");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1637 {
			get {
				return RC.GetStr("RES_TOK_1637");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16370 {
			get {
				return RC.GetStr("RES_TOK_16370");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16371 {
			get {
				return RC.GetStr("RES_TOK_16371");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16372 {
			get {
				return RC.GetStr("RES_TOK_16372");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16373 {
			get {
				return RC.GetStr("RES_TOK_16373");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16374 {
			get {
				return RC.GetStr("RES_TOK_16374");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16375 {
			get {
				return RC.GetStr("RES_TOK_16375");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1638 {
			get {
				return RC.GetStr("RES_TOK_1638");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1639 {
			get {
				return RC.GetStr("RES_TOK_1639");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_164 {
			get {
				return RC.GetStr("RES_TOK_164");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1640 {
			get {
				return RC.GetStr("RES_TOK_1640");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1641 {
			get {
				return RC.GetStr("RES_TOK_1641");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1642 {
			get {
				return RC.GetStr("RES_TOK_1642");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1643 {
			get {
				return RC.GetStr("RES_TOK_1643");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1644 {
			get {
				return RC.GetStr("RES_TOK_1644");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1645 {
			get {
				return RC.GetStr("RES_TOK_1645");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1646 {
			get {
				return RC.GetStr("RES_TOK_1646");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1647 {
			get {
				return RC.GetStr("RES_TOK_1647");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1648 {
			get {
				return RC.GetStr("RES_TOK_1648");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1649 {
			get {
				return RC.GetStr("RES_TOK_1649");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_165 {
			get {
				return RC.GetStr("RES_TOK_165");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1650 {
			get {
				return RC.GetStr("RES_TOK_1650");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16500 {
			get {
				return RC.GetStr("RES_TOK_16500");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16501 {
			get {
				return RC.GetStr("RES_TOK_16501");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16502 {
			get {
				return RC.GetStr("RES_TOK_16502");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16503 {
			get {
				return RC.GetStr("RES_TOK_16503");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16504 {
			get {
				return RC.GetStr("RES_TOK_16504");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16505 {
			get {
				return RC.GetStr("RES_TOK_16505");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16506 {
			get {
				return RC.GetStr("RES_TOK_16506");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16507 {
			get {
				return RC.GetStr("RES_TOK_16507");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16508 {
			get {
				return RC.GetStr("RES_TOK_16508");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16509 {
			get {
				return RC.GetStr("RES_TOK_16509");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1651 {
			get {
				return RC.GetStr("RES_TOK_1651");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16510 {
			get {
				return RC.GetStr("RES_TOK_16510");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16511 {
			get {
				return RC.GetStr("RES_TOK_16511");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16512 {
			get {
				return RC.GetStr("RES_TOK_16512");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16513 {
			get {
				return RC.GetStr("RES_TOK_16513");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16514 {
			get {
				return RC.GetStr("RES_TOK_16514");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16515 {
			get {
				return RC.GetStr("RES_TOK_16515");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16516 {
			get {
				return RC.GetStr("RES_TOK_16516");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16517 {
			get {
				return RC.GetStr("RES_TOK_16517");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16518 {
			get {
				return RC.GetStr("RES_TOK_16518");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16519 {
			get {
				return RC.GetStr("RES_TOK_16519");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1652 {
			get {
				return RC.GetStr("RES_TOK_1652");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16520 {
			get {
				return RC.GetStr("RES_TOK_16520");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16521 {
			get {
				return RC.GetStr("RES_TOK_16521");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16522 {
			get {
				return RC.GetStr("RES_TOK_16522");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16523 {
			get {
				return RC.GetStr("RES_TOK_16523");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16524 {
			get {
				return RC.GetStr("RES_TOK_16524");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16525 {
			get {
				return RC.GetStr("RES_TOK_16525");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16526 {
			get {
				return RC.GetStr("RES_TOK_16526");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16527 {
			get {
				return RC.GetStr("RES_TOK_16527");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16528 {
			get {
				return RC.GetStr("RES_TOK_16528");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16529 {
			get {
				return RC.GetStr("RES_TOK_16529");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1653 {
			get {
				return RC.GetStr("RES_TOK_1653");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16530 {
			get {
				return RC.GetStr("RES_TOK_16530");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16531 {
			get {
				return RC.GetStr("RES_TOK_16531");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16532 {
			get {
				return RC.GetStr("RES_TOK_16532");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16533 {
			get {
				return RC.GetStr("RES_TOK_16533");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16534 {
			get {
				return RC.GetStr("RES_TOK_16534");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16535 {
			get {
				return RC.GetStr("RES_TOK_16535");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16536 {
			get {
				return RC.GetStr("RES_TOK_16536");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16537 {
			get {
				return RC.GetStr("RES_TOK_16537");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16538 {
			get {
				return RC.GetStr("RES_TOK_16538");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16539 {
			get {
				return RC.GetStr("RES_TOK_16539");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1654 {
			get {
				return RC.GetStr("RES_TOK_1654");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16540 {
			get {
				return RC.GetStr("RES_TOK_16540");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16541 {
			get {
				return RC.GetStr("RES_TOK_16541");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16542 {
			get {
				return RC.GetStr("RES_TOK_16542");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16543 {
			get {
				return RC.GetStr("RES_TOK_16543");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16544 {
			get {
				return RC.GetStr("RES_TOK_16544");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16545 {
			get {
				return RC.GetStr("RES_TOK_16545");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16546 {
			get {
				return RC.GetStr("RES_TOK_16546");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16547 {
			get {
				return RC.GetStr("RES_TOK_16547");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16548 {
			get {
				return RC.GetStr("RES_TOK_16548");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16549 {
			get {
				return RC.GetStr("RES_TOK_16549");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1655 {
			get {
				return RC.GetStr("RES_TOK_1655");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16550 {
			get {
				return RC.GetStr("RES_TOK_16550");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16551 {
			get {
				return RC.GetStr("RES_TOK_16551");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16552 {
			get {
				return RC.GetStr("RES_TOK_16552");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16553 {
			get {
				return RC.GetStr("RES_TOK_16553");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16554 {
			get {
				return RC.GetStr("RES_TOK_16554");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16555 {
			get {
				return RC.GetStr("RES_TOK_16555");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16556 {
			get {
				return RC.GetStr("RES_TOK_16556");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16557 {
			get {
				return RC.GetStr("RES_TOK_16557");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16558 {
			get {
				return RC.GetStr("RES_TOK_16558");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16559 {
			get {
				return RC.GetStr("RES_TOK_16559");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1656 {
			get {
				return RC.GetStr("RES_TOK_1656");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16560 {
			get {
				return RC.GetStr("RES_TOK_16560");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16561 {
			get {
				return RC.GetStr("RES_TOK_16561");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16562 {
			get {
				return RC.GetStr("RES_TOK_16562");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16563 {
			get {
				return RC.GetStr("RES_TOK_16563");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16564 {
			get {
				return RC.GetStr("RES_TOK_16564");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16565 {
			get {
				return RC.GetStr("RES_TOK_16565");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16566 {
			get {
				return RC.GetStr("RES_TOK_16566");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16567 {
			get {
				return RC.GetStr("RES_TOK_16567");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16568 {
			get {
				return RC.GetStr("RES_TOK_16568");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16569 {
			get {
				return RC.GetStr("RES_TOK_16569");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1657 {
			get {
				return RC.GetStr("RES_TOK_1657");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16570 {
			get {
				return RC.GetStr("RES_TOK_16570");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16571 {
			get {
				return RC.GetStr("RES_TOK_16571");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16572 {
			get {
				return RC.GetStr("RES_TOK_16572");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16573 {
			get {
				return RC.GetStr("RES_TOK_16573");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16574 {
			get {
				return RC.GetStr("RES_TOK_16574");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16575 {
			get {
				return RC.GetStr("RES_TOK_16575");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16576 {
			get {
				return RC.GetStr("RES_TOK_16576");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16577 {
			get {
				return RC.GetStr("RES_TOK_16577");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16578 {
			get {
				return RC.GetStr("RES_TOK_16578");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16579 {
			get {
				return RC.GetStr("RES_TOK_16579");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1658 {
			get {
				return RC.GetStr("RES_TOK_1658");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16580 {
			get {
				return RC.GetStr("RES_TOK_16580");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16581 {
			get {
				return RC.GetStr("RES_TOK_16581");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16582 {
			get {
				return RC.GetStr("RES_TOK_16582");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16583 {
			get {
				return RC.GetStr("RES_TOK_16583");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16584 {
			get {
				return RC.GetStr("RES_TOK_16584");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16585 {
			get {
				return RC.GetStr("RES_TOK_16585");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16586 {
			get {
				return RC.GetStr("RES_TOK_16586");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16587 {
			get {
				return RC.GetStr("RES_TOK_16587");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16588 {
			get {
				return RC.GetStr("RES_TOK_16588");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16589 {
			get {
				return RC.GetStr("RES_TOK_16589");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1659 {
			get {
				return RC.GetStr("RES_TOK_1659");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16590 {
			get {
				return RC.GetStr("RES_TOK_16590");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16591 {
			get {
				return RC.GetStr("RES_TOK_16591");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16592 {
			get {
				return RC.GetStr("RES_TOK_16592");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16593 {
			get {
				return RC.GetStr("RES_TOK_16593");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16594 {
			get {
				return RC.GetStr("RES_TOK_16594");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16595 {
			get {
				return RC.GetStr("RES_TOK_16595");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16596 {
			get {
				return RC.GetStr("RES_TOK_16596");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16597 {
			get {
				return RC.GetStr("RES_TOK_16597");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16598 {
			get {
				return RC.GetStr("RES_TOK_16598");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16599 {
			get {
				return RC.GetStr("RES_TOK_16599");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_166 {
			get {
				return RC.GetStr("RES_TOK_166");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1660 {
			get {
				return RC.GetStr("RES_TOK_1660");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16600 {
			get {
				return RC.GetStr("RES_TOK_16600");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16601 {
			get {
				return RC.GetStr("RES_TOK_16601");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16602 {
			get {
				return RC.GetStr("RES_TOK_16602");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16603 {
			get {
				return RC.GetStr("RES_TOK_16603");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16604 {
			get {
				return RC.GetStr("RES_TOK_16604");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16605 {
			get {
				return RC.GetStr("RES_TOK_16605");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16606 {
			get {
				return RC.GetStr("RES_TOK_16606");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16607 {
			get {
				return RC.GetStr("RES_TOK_16607");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16608 {
			get {
				return RC.GetStr("RES_TOK_16608");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16609 {
			get {
				return RC.GetStr("RES_TOK_16609");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1661 {
			get {
				return RC.GetStr("RES_TOK_1661");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16610 {
			get {
				return RC.GetStr("RES_TOK_16610");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16611 {
			get {
				return RC.GetStr("RES_TOK_16611");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16612 {
			get {
				return RC.GetStr("RES_TOK_16612");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16613 {
			get {
				return RC.GetStr("RES_TOK_16613");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16614 {
			get {
				return RC.GetStr("RES_TOK_16614");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16615 {
			get {
				return RC.GetStr("RES_TOK_16615");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16616 {
			get {
				return RC.GetStr("RES_TOK_16616");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16617 {
			get {
				return RC.GetStr("RES_TOK_16617");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16618 {
			get {
				return RC.GetStr("RES_TOK_16618");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16619 {
			get {
				return RC.GetStr("RES_TOK_16619");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1662 {
			get {
				return RC.GetStr("RES_TOK_1662");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16620 {
			get {
				return RC.GetStr("RES_TOK_16620");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16621 {
			get {
				return RC.GetStr("RES_TOK_16621");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16622 {
			get {
				return RC.GetStr("RES_TOK_16622");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16623 {
			get {
				return RC.GetStr("RES_TOK_16623");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16624 {
			get {
				return RC.GetStr("RES_TOK_16624");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16625 {
			get {
				return RC.GetStr("RES_TOK_16625");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16626 {
			get {
				return RC.GetStr("RES_TOK_16626");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16627 {
			get {
				return RC.GetStr("RES_TOK_16627");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16628 {
			get {
				return RC.GetStr("RES_TOK_16628");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_16629 {
			get {
				return RC.GetStr("RES_TOK_16629");
			}
		}
		
		[NotNull()]
		public static string RES_TOK_1663 {
			get {
				return RC.GetStr("RES_TOK_1663");
			}
		}
	}
}
