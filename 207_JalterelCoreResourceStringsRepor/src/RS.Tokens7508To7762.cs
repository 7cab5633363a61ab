/*
 * Exposes a block of read-only static string properties on RS. Each getter passes one fixed key to
 * RC.GetStr and returns that call's result unchanged. In every getter the key literal is spelled
 * exactly like the property that holds it, so reading RS.RES_TOK_7600 looks up "RES_TOK_7600". The
 * code keeps no state: nothing is stored between reads, and the properties have nothing in common
 * but the call to RC.GetStr. Members are ordered by comparing their names as plain text, not by
 * numeric value. The warning for public members without XML documentation comments is switched off
 * before the namespace and switched back on after its closing brace, so only these undocumented
 * properties are exempt.
 */
#pragma warning disable 1591

namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// Every property below has this shape: a get accessor with no setter, so callers can't
        /// assign the value, and a body whose only statement is one RC.GetStr call. Keys are mostly
        /// four-digit numbers starting here at 7508. Shorter three- and two-digit keys appear among
        /// them wherever text comparison puts them.
        /// </summary>
        public static string RES_TOK_7508
        {
            get
            {
                // The literal must match the property name character for character. If the
                // property is renamed and the string is not, callers use the new name while the
                // getter still asks RC.GetStr for the old key. Each read makes a fresh call,
                // because no field here keeps the returned string.
                return RC.GetStr("RES_TOK_7508");
            }
        }
    
        public static string RES_TOK_7509
        {
            get
            {
                return RC.GetStr("RES_TOK_7509");
            }
        }
    
        /// <summary>
        /// RES_TOK_751 sits between 7509 and 7510 because names are compared as text. Against
        /// "RES_TOK_7509", the third digit '1' is greater than '0', so 751 comes after. Against
        /// "RES_TOK_7510", 751 is a prefix, so it comes first. A new key belongs wherever the same
        /// comparison places it.
        /// </summary>
        public static string RES_TOK_751
        {
            get
            {
                return RC.GetStr("RES_TOK_751");
            }
        }
    
        public static string RES_TOK_7510
        {
            get
            {
                return RC.GetStr("RES_TOK_7510");
            }
        }
    
        public static string RES_TOK_7511
        {
            get
            {
                return RC.GetStr("RES_TOK_7511");
            }
        }
    
        public static string RES_TOK_7512
        {
            get
            {
                return RC.GetStr("RES_TOK_7512");
            }
        }
    
        public static string RES_TOK_7513
        {
            get
            {
                return RC.GetStr("RES_TOK_7513");
            }
        }
    
        public static string RES_TOK_7514
        {
            get
            {
                return RC.GetStr("RES_TOK_7514");
            }
        }
    
        public static string RES_TOK_7515
        {
            get
            {
                return RC.GetStr("RES_TOK_7515");
            }
        }
    
        public static string RES_TOK_7516
        {
            get
            {
                return RC.GetStr("RES_TOK_7516");
            }
        }
    
        public static string RES_TOK_7517
        {
            get
            {
                return RC.GetStr("RES_TOK_7517");
            }
        }
    
        public static string RES_TOK_7518
        {
            get
            {
                return RC.GetStr("RES_TOK_7518");
            }
        }
    
        public static string RES_TOK_7519
        {
            get
            {
                return RC.GetStr("RES_TOK_7519");
            }
        }
    
        /// <summary>
        /// The same text ordering places RES_TOK_752 after 7519 and before 7520. At the third
        /// digit, "752" outranks every "751x" name, and it is a prefix of "7520".
        /// </summary>
        public static string RES_TOK_752
        {
            get
            {
                return RC.GetStr("RES_TOK_752");
            }
        }
    
        public static string RES_TOK_7520
        {
            get
            {
                return RC.GetStr("RES_TOK_7520");
            }
        }
    
        public static string RES_TOK_7521
        {
            get
            {
                return RC.GetStr("RES_TOK_7521");
            }
        }
    
        public static string RES_TOK_7522
        {
            get
            {
                return RC.GetStr("RES_TOK_7522");
            }
        }
    
        public static string RES_TOK_7523
        {
            get
            {
                return RC.GetStr("RES_TOK_7523");
            }
        }
    
        public static string RES_TOK_7524
        {
            get
            {
                return RC.GetStr("RES_TOK_7524");
            }
        }
    
        public static string RES_TOK_7525
        {
            get
            {
                return RC.GetStr("RES_TOK_7525");
            }
        }
    
        public static string RES_TOK_7526
        {
            get
            {
                return RC.GetStr("RES_TOK_7526");
            }
        }
    
        public static string RES_TOK_7527
        {
            get
            {
                return RC.GetStr("RES_TOK_7527");
            }
        }
    
        public static string RES_TOK_7528
        {
            get
            {
                return RC.GetStr("RES_TOK_7528");
            }
        }
    
        public static string RES_TOK_7529
        {
            get
            {
                return RC.GetStr("RES_TOK_7529");
            }
        }
    
        /// <summary>
        /// RES_TOK_753 follows 7529 and precedes 7530. Compared with "7529", its third digit 3 is
        /// greater than 2. Compared with "7530", it has the same leading digits but is shorter.
        /// </summary>
        public static string RES_TOK_753
        {
            get
            {
                return RC.GetStr("RES_TOK_753");
            }
        }
    
        public static string RES_TOK_7530
        {
            get
            {
                return RC.GetStr("RES_TOK_7530");
            }
        }
    
        public static string RES_TOK_7531
        {
            get
            {
                return RC.GetStr("RES_TOK_7531");
            }
        }
    
        public static string RES_TOK_7532
        {
            get
            {
                return RC.GetStr("RES_TOK_7532");
            }
        }
    
        public static string RES_TOK_7533
        {
            get
            {
                return RC.GetStr("RES_TOK_7533");
            }
        }
    
        public static string RES_TOK_7534
        {
            get
            {
                return RC.GetStr("RES_TOK_7534");
            }
        }
    
        public static string RES_TOK_7535
        {
            get
            {
                return RC.GetStr("RES_TOK_7535");
            }
        }
    
        public static string RES_TOK_7536
        {
            get
            {
                return RC.GetStr("RES_TOK_7536");
            }
        }
    
        public static string RES_TOK_7537
        {
            get
            {
                return RC.GetStr("RES_TOK_7537");
            }
        }
    
        public static string RES_TOK_7538
        {
            get
            {
                return RC.GetStr("RES_TOK_7538");
            }
        }
    
        public static string RES_TOK_7539
        {
            get
            {
                return RC.GetStr("RES_TOK_7539");
            }
        }
    
        /// <summary>
        /// RES_TOK_754 lands after 7539 and before 7540, following the rule traced at RES_TOK_751.
        /// A three-digit key always comes right before its own four-digit extensions.
        /// </summary>
        public static string RES_TOK_754
        {
            get
            {
                return RC.GetStr("RES_TOK_754");
            }
        }
    
        public static string RES_TOK_7540
        {
            get
            {
                return RC.GetStr("RES_TOK_7540");
            }
        }
    
        public static string RES_TOK_7541
        {
            get
            {
                return RC.GetStr("RES_TOK_7541");
            }
        }
    
        public static string RES_TOK_7542
        {
            get
            {
                return RC.GetStr("RES_TOK_7542");
            }
        }
    
        public static string RES_TOK_7543
        {
            get
            {
                return RC.GetStr("RES_TOK_7543");
            }
        }
    
        public static string RES_TOK_7544
        {
            get
            {
                return RC.GetStr("RES_TOK_7544");
            }
        }
    
        public static string RES_TOK_7545
        {
            get
            {
                return RC.GetStr("RES_TOK_7545");
            }
        }
    
        public static string RES_TOK_7546
        {
            get
            {
                return RC.GetStr("RES_TOK_7546");
            }
        }
    
        public static string RES_TOK_7547
        {
            get
            {
                return RC.GetStr("RES_TOK_7547");
            }
        }
    
        public static string RES_TOK_7548
        {
            get
            {
                return RC.GetStr("RES_TOK_7548");
            }
        }
    
        public static string RES_TOK_7549
        {
            get
            {
                return RC.GetStr("RES_TOK_7549");
            }
        }
    
        /// <summary>
        /// RES_TOK_755 comes between 7549 and 7550. "755" beats "754x" at the third digit and is a
        /// prefix of "7550".
        /// </summary>
        public static string RES_TOK_755
        {
            get
            {
                return RC.GetStr("RES_TOK_755");
            }
        }
    
        public static string RES_TOK_7550
        {
            get
            {
                return RC.GetStr("RES_TOK_7550");
            }
        }
    
        public static string RES_TOK_7551
        {
            get
            {
                return RC.GetStr("RES_TOK_7551");
            }
        }
    
        public static string RES_TOK_7552
        {
            get
            {
                return RC.GetStr("RES_TOK_7552");
            }
        }
    
        public static string RES_TOK_7553
        {
            get
            {
                return RC.GetStr("RES_TOK_7553");
            }
        }
    
        public static string RES_TOK_7554
        {
            get
            {
                return RC.GetStr("RES_TOK_7554");
            }
        }
    
        public static string RES_TOK_7555
        {
            get
            {
                return RC.GetStr("RES_TOK_7555");
            }
        }
    
        public static string RES_TOK_7556
        {
            get
            {
                return RC.GetStr("RES_TOK_7556");
            }
        }
    
        public static string RES_TOK_7557
        {
            get
            {
                return RC.GetStr("RES_TOK_7557");
            }
        }
    
        public static string RES_TOK_7558
        {
            get
            {
                return RC.GetStr("RES_TOK_7558");
            }
        }
    
        public static string RES_TOK_7559
        {
            get
            {
                return RC.GetStr("RES_TOK_7559");
            }
        }
    
        /// <summary>
        /// RES_TOK_756 is placed after 7559 and ahead of 7560. Sorting these names as numbers would
        /// instead put every three-digit key before 7508.
        /// </summary>
        public static string RES_TOK_756
        {
            get
            {
                return RC.GetStr("RES_TOK_756");
            }
        }
    
        public static string RES_TOK_7560
        {
            get
            {
                return RC.GetStr("RES_TOK_7560");
            }
        }
    
        public static string RES_TOK_7561
        {
            get
            {
                return RC.GetStr("RES_TOK_7561");
            }
        }
    
        public static string RES_TOK_7562
        {
            get
            {
                return RC.GetStr("RES_TOK_7562");
            }
        }
    
        public static string RES_TOK_7563
        {
            get
            {
                return RC.GetStr("RES_TOK_7563");
            }
        }
    
        public static string RES_TOK_7564
        {
            get
            {
                return RC.GetStr("RES_TOK_7564");
            }
        }
    
        public static string RES_TOK_7565
        {
            get
            {
                return RC.GetStr("RES_TOK_7565");
            }
        }
    
        public static string RES_TOK_7566
        {
            get
            {
                return RC.GetStr("RES_TOK_7566");
            }
        }
    
        public static string RES_TOK_7567
        {
            get
            {
                return RC.GetStr("RES_TOK_7567");
            }
        }
    
        public static string RES_TOK_7568
        {
            get
            {
                return RC.GetStr("RES_TOK_7568");
            }
        }
    
        public static string RES_TOK_7569
        {
            get
            {
                return RC.GetStr("RES_TOK_7569");
            }
        }
    
        /// <summary>
        /// RES_TOK_757 falls between 7569 and 7570 under the same character-by-character
        /// comparison.
        /// </summary>
        public static string RES_TOK_757
        {
            get
            {
                return RC.GetStr("RES_TOK_757");
            }
        }
    
        public static string RES_TOK_7570
        {
            get
            {
                return RC.GetStr("RES_TOK_7570");
            }
        }
    
        public static string RES_TOK_7571
        {
            get
            {
                return RC.GetStr("RES_TOK_7571");
            }
        }
    
        public static string RES_TOK_7572
        {
            get
            {
                return RC.GetStr("RES_TOK_7572");
            }
        }
    
        public static string RES_TOK_7573
        {
            get
            {
                return RC.GetStr("RES_TOK_7573");
            }
        }
    
        public static string RES_TOK_7574
        {
            get
            {
                return RC.GetStr("RES_TOK_7574");
            }
        }
    
        public static string RES_TOK_7575
        {
            get
            {
                return RC.GetStr("RES_TOK_7575");
            }
        }
    
        public static string RES_TOK_7576
        {
            get
            {
                return RC.GetStr("RES_TOK_7576");
            }
        }
    
        public static string RES_TOK_7577
        {
            get
            {
                return RC.GetStr("RES_TOK_7577");
            }
        }
    
        public static string RES_TOK_7578
        {
            get
            {
                return RC.GetStr("RES_TOK_7578");
            }
        }
    
        public static string RES_TOK_7579
        {
            get
            {
                return RC.GetStr("RES_TOK_7579");
            }
        }
    
        /// <summary>
        /// RES_TOK_758 comes after 7579, since '8' is greater than '7' at the third digit, and
        /// before 7580, which it prefixes.
        /// </summary>
        public static string RES_TOK_758
        {
            get
            {
                return RC.GetStr("RES_TOK_758");
            }
        }
    
        public static string RES_TOK_7580
        {
            get
            {
                return RC.GetStr("RES_TOK_7580");
            }
        }
    
        public static string RES_TOK_7581
        {
            get
            {
                return RC.GetStr("RES_TOK_7581");
            }
        }
    
        public static string RES_TOK_7582
        {
            get
            {
                return RC.GetStr("RES_TOK_7582");
            }
        }
    
        public static string RES_TOK_7583
        {
            get
            {
                return RC.GetStr("RES_TOK_7583");
            }
        }
    
        public static string RES_TOK_7584
        {
            get
            {
                return RC.GetStr("RES_TOK_7584");
            }
        }
    
        public static string RES_TOK_7585
        {
            get
            {
                return RC.GetStr("RES_TOK_7585");
            }
        }
    
        public static string RES_TOK_7586
        {
            get
            {
                return RC.GetStr("RES_TOK_7586");
            }
        }
    
        public static string RES_TOK_7587
        {
            get
            {
                return RC.GetStr("RES_TOK_7587");
            }
        }
    
        public static string RES_TOK_7588
        {
            get
            {
                return RC.GetStr("RES_TOK_7588");
            }
        }
    
        public static string RES_TOK_7589
        {
            get
            {
                return RC.GetStr("RES_TOK_7589");
            }
        }
    
        /// <summary>
        /// RES_TOK_759 follows 7589 and precedes 7590. Once 7599 is passed, the next name in text
        /// order is the two-digit RES_TOK_76, not 7600.
        /// </summary>
        public static string RES_TOK_759
        {
            get
            {
                return RC.GetStr("RES_TOK_759");
            }
        }
    
        public static string RES_TOK_7590
        {
            get
            {
                return RC.GetStr("RES_TOK_7590");
            }
        }
    
        public static string RES_TOK_7591
        {
            get
            {
                return RC.GetStr("RES_TOK_7591");
            }
        }
    
        public static string RES_TOK_7592
        {
            get
            {
                return RC.GetStr("RES_TOK_7592");
            }
        }
    
        public static string RES_TOK_7593
        {
            get
            {
                return RC.GetStr("RES_TOK_7593");
            }
        }
    
        public static string RES_TOK_7594
        {
            get
            {
                return RC.GetStr("RES_TOK_7594");
            }
        }
    
        public static string RES_TOK_7595
        {
            get
            {
                return RC.GetStr("RES_TOK_7595");
            }
        }
    
        public static string RES_TOK_7596
        {
            get
            {
                return RC.GetStr("RES_TOK_7596");
            }
        }
    
        public static string RES_TOK_7597
        {
            get
            {
                return RC.GetStr("RES_TOK_7597");
            }
        }
    
        public static string RES_TOK_7598
        {
            get
            {
                return RC.GetStr("RES_TOK_7598");
            }
        }
    
        public static string RES_TOK_7599
        {
            get
            {
                return RC.GetStr("RES_TOK_7599");
            }
        }
    
        /// <summary>
        /// RES_TOK_76 comes after 7599 because its second digit, 6, is greater than 5. It comes
        /// right before RES_TOK_760, whose name it prefixes. This is one of the two two-digit keys
        /// here.
        /// </summary>
        public static string RES_TOK_76
        {
            get
            {
                return RC.GetStr("RES_TOK_76");
            }
        }
    
        /// <summary>
        /// RES_TOK_760 precedes 7600 for the same prefix reason. The run therefore reads 76, 760,
        /// 7600, 7601 and onward.
        /// </summary>
        public static string RES_TOK_760
        {
            get
            {
                return RC.GetStr("RES_TOK_760");
            }
        }
    
        public static string RES_TOK_7600
        {
            get
            {
                return RC.GetStr("RES_TOK_7600");
            }
        }
    
        public static string RES_TOK_7601
        {
            get
            {
                return RC.GetStr("RES_TOK_7601");
            }
        }
    
        public static string RES_TOK_7602
        {
            get
            {
                return RC.GetStr("RES_TOK_7602");
            }
        }
    
        public static string RES_TOK_7603
        {
            get
            {
                return RC.GetStr("RES_TOK_7603");
            }
        }
    
        public static string RES_TOK_7604
        {
            get
            {
                return RC.GetStr("RES_TOK_7604");
            }
        }
    
        public static string RES_TOK_7605
        {
            get
            {
                return RC.GetStr("RES_TOK_7605");
            }
        }
    
        public static string RES_TOK_7606
        {
            get
            {
                return RC.GetStr("RES_TOK_7606");
            }
        }
    
        public static string RES_TOK_7607
        {
            get
            {
                return RC.GetStr("RES_TOK_7607");
            }
        }
    
        public static string RES_TOK_7608
        {
            get
            {
                return RC.GetStr("RES_TOK_7608");
            }
        }
    
        public static string RES_TOK_7609
        {
            get
            {
                return RC.GetStr("RES_TOK_7609");
            }
        }
    
        /// <summary>
        /// RES_TOK_761 sits between 7609 and 7610. At the third digit, '1' outranks '0', and "761"
        /// is a prefix of "7610".
        /// </summary>
        public static string RES_TOK_761
        {
            get
            {
                return RC.GetStr("RES_TOK_761");
            }
        }
    
        public static string RES_TOK_7610
        {
            get
            {
                return RC.GetStr("RES_TOK_7610");
            }
        }
    
        public static string RES_TOK_7611
        {
            get
            {
                return RC.GetStr("RES_TOK_7611");
            }
        }
    
        public static string RES_TOK_7612
        {
            get
            {
                return RC.GetStr("RES_TOK_7612");
            }
        }
    
        public static string RES_TOK_7613
        {
            get
            {
                return RC.GetStr("RES_TOK_7613");
            }
        }
    
        public static string RES_TOK_7614
        {
            get
            {
                return RC.GetStr("RES_TOK_7614");
            }
        }
    
        public static string RES_TOK_7615
        {
            get
            {
                return RC.GetStr("RES_TOK_7615");
            }
        }
    
        public static string RES_TOK_7616
        {
            get
            {
                return RC.GetStr("RES_TOK_7616");
            }
        }
    
        public static string RES_TOK_7617
        {
            get
            {
                return RC.GetStr("RES_TOK_7617");
            }
        }
    
        public static string RES_TOK_7618
        {
            get
            {
                return RC.GetStr("RES_TOK_7618");
            }
        }
    
        public static string RES_TOK_7619
        {
            get
            {
                return RC.GetStr("RES_TOK_7619");
            }
        }
    
        /// <summary>
        /// RES_TOK_762 comes after 7619 and before 7620, keeping the text ordering used throughout
        /// the class.
        /// </summary>
        public static string RES_TOK_762
        {
            get
            {
                return RC.GetStr("RES_TOK_762");
            }
        }
    
        public static string RES_TOK_7620
        {
            get
            {
                return RC.GetStr("RES_TOK_7620");
            }
        }
    
        public static string RES_TOK_7621
        {
            get
            {
                return RC.GetStr("RES_TOK_7621");
            }
        }
    
        public static string RES_TOK_7622
        {
            get
            {
                return RC.GetStr("RES_TOK_7622");
            }
        }
    
        public static string RES_TOK_7623
        {
            get
            {
                return RC.GetStr("RES_TOK_7623");
            }
        }
    
        public static string RES_TOK_7624
        {
            get
            {
                return RC.GetStr("RES_TOK_7624");
            }
        }
    
        public static string RES_TOK_7625
        {
            get
            {
                return RC.GetStr("RES_TOK_7625");
            }
        }
    
        public static string RES_TOK_7626
        {
            get
            {
                return RC.GetStr("RES_TOK_7626");
            }
        }
    
        public static string RES_TOK_7627
        {
            get
            {
                return RC.GetStr("RES_TOK_7627");
            }
        }
    
        public static string RES_TOK_7628
        {
            get
            {
                return RC.GetStr("RES_TOK_7628");
            }
        }
    
        public static string RES_TOK_7629
        {
            get
            {
                return RC.GetStr("RES_TOK_7629");
            }
        }
    
        /// <summary>
        /// RES_TOK_763 is placed between 7629 and 7630. "763" versus "7629" is decided at the third
        /// digit, 3 against 2.
        /// </summary>
        public static string RES_TOK_763
        {
            get
            {
                return RC.GetStr("RES_TOK_763");
            }
        }
    
        public static string RES_TOK_7630
        {
            get
            {
                return RC.GetStr("RES_TOK_7630");
            }
        }
    
        public static string RES_TOK_7631
        {
            get
            {
                return RC.GetStr("RES_TOK_7631");
            }
        }
    
        public static string RES_TOK_7632
        {
            get
            {
                return RC.GetStr("RES_TOK_7632");
            }
        }
    
        public static string RES_TOK_7633
        {
            get
            {
                return RC.GetStr("RES_TOK_7633");
            }
        }
    
        public static string RES_TOK_7634
        {
            get
            {
                return RC.GetStr("RES_TOK_7634");
            }
        }
    
        public static string RES_TOK_7635
        {
            get
            {
                return RC.GetStr("RES_TOK_7635");
            }
        }
    
        public static string RES_TOK_7636
        {
            get
            {
                return RC.GetStr("RES_TOK_7636");
            }
        }
    
        public static string RES_TOK_7637
        {
            get
            {
                return RC.GetStr("RES_TOK_7637");
            }
        }
    
        public static string RES_TOK_7638
        {
            get
            {
                return RC.GetStr("RES_TOK_7638");
            }
        }
    
        public static string RES_TOK_7639
        {
            get
            {
                return RC.GetStr("RES_TOK_7639");
            }
        }
    
        /// <summary>
        /// RES_TOK_764 follows 7639 and precedes 7640, which it prefixes.
        /// </summary>
        public static string RES_TOK_764
        {
            get
            {
                return RC.GetStr("RES_TOK_764");
            }
        }
    
        public static string RES_TOK_7640
        {
            get
            {
                return RC.GetStr("RES_TOK_7640");
            }
        }
    
        public static string RES_TOK_7641
        {
            get
            {
                return RC.GetStr("RES_TOK_7641");
            }
        }
    
        public static string RES_TOK_7642
        {
            get
            {
                return RC.GetStr("RES_TOK_7642");
            }
        }
    
        public static string RES_TOK_7643
        {
            get
            {
                return RC.GetStr("RES_TOK_7643");
            }
        }
    
        public static string RES_TOK_7644
        {
            get
            {
                return RC.GetStr("RES_TOK_7644");
            }
        }
    
        public static string RES_TOK_7645
        {
            get
            {
                return RC.GetStr("RES_TOK_7645");
            }
        }
    
        public static string RES_TOK_7646
        {
            get
            {
                return RC.GetStr("RES_TOK_7646");
            }
        }
    
        public static string RES_TOK_7647
        {
            get
            {
                return RC.GetStr("RES_TOK_7647");
            }
        }
    
        public static string RES_TOK_7648
        {
            get
            {
                return RC.GetStr("RES_TOK_7648");
            }
        }
    
        public static string RES_TOK_7649
        {
            get
            {
                return RC.GetStr("RES_TOK_7649");
            }
        }
    
        /// <summary>
        /// RES_TOK_765 falls between 7649 and 7650 under the same rule.
        /// </summary>
        public static string RES_TOK_765
        {
            get
            {
                return RC.GetStr("RES_TOK_765");
            }
        }
    
        public static string RES_TOK_7650
        {
            get
            {
                return RC.GetStr("RES_TOK_7650");
            }
        }
    
        public static string RES_TOK_7651
        {
            get
            {
                return RC.GetStr("RES_TOK_7651");
            }
        }
    
        public static string RES_TOK_7652
        {
            get
            {
                return RC.GetStr("RES_TOK_7652");
            }
        }
    
        public static string RES_TOK_7653
        {
            get
            {
                return RC.GetStr("RES_TOK_7653");
            }
        }
    
        public static string RES_TOK_7654
        {
            get
            {
                return RC.GetStr("RES_TOK_7654");
            }
        }
    
        public static string RES_TOK_7655
        {
            get
            {
                return RC.GetStr("RES_TOK_7655");
            }
        }
    
        public static string RES_TOK_7656
        {
            get
            {
                return RC.GetStr("RES_TOK_7656");
            }
        }
    
        public static string RES_TOK_7657
        {
            get
            {
                return RC.GetStr("RES_TOK_7657");
            }
        }
    
        public static string RES_TOK_7658
        {
            get
            {
                return RC.GetStr("RES_TOK_7658");
            }
        }
    
        public static string RES_TOK_7659
        {
            get
            {
                return RC.GetStr("RES_TOK_7659");
            }
        }
    
        /// <summary>
        /// RES_TOK_766 comes after 7659 and before 7660. A key added anywhere in 7660 to 7669 would
        /// go after this one.
        /// </summary>
        public static string RES_TOK_766
        {
            get
            {
                return RC.GetStr("RES_TOK_766");
            }
        }
    
        public static string RES_TOK_7660
        {
            get
            {
                return RC.GetStr("RES_TOK_7660");
            }
        }
    
        public static string RES_TOK_7661
        {
            get
            {
                return RC.GetStr("RES_TOK_7661");
            }
        }
    
        public static string RES_TOK_7662
        {
            get
            {
                return RC.GetStr("RES_TOK_7662");
            }
        }
    
        public static string RES_TOK_7663
        {
            get
            {
                return RC.GetStr("RES_TOK_7663");
            }
        }
    
        public static string RES_TOK_7664
        {
            get
            {
                return RC.GetStr("RES_TOK_7664");
            }
        }
    
        public static string RES_TOK_7665
        {
            get
            {
                return RC.GetStr("RES_TOK_7665");
            }
        }
    
        public static string RES_TOK_7666
        {
            get
            {
                return RC.GetStr("RES_TOK_7666");
            }
        }
    
        public static string RES_TOK_7667
        {
            get
            {
                return RC.GetStr("RES_TOK_7667");
            }
        }
    
        public static string RES_TOK_7668
        {
            get
            {
                return RC.GetStr("RES_TOK_7668");
            }
        }
    
        public static string RES_TOK_7669
        {
            get
            {
                return RC.GetStr("RES_TOK_7669");
            }
        }
    
        /// <summary>
        /// RES_TOK_767 sits between 7669 and 7670. "767" outranks "766x" at the third digit and is
        /// shorter than "7670".
        /// </summary>
        public static string RES_TOK_767
        {
            get
            {
                return RC.GetStr("RES_TOK_767");
            }
        }
    
        public static string RES_TOK_7670
        {
            get
            {
                return RC.GetStr("RES_TOK_7670");
            }
        }
    
        public static string RES_TOK_7671
        {
            get
            {
                return RC.GetStr("RES_TOK_7671");
            }
        }
    
        public static string RES_TOK_7672
        {
            get
            {
                return RC.GetStr("RES_TOK_7672");
            }
        }
    
        public static string RES_TOK_7673
        {
            get
            {
                return RC.GetStr("RES_TOK_7673");
            }
        }
    
        public static string RES_TOK_7674
        {
            get
            {
                return RC.GetStr("RES_TOK_7674");
            }
        }
    
        public static string RES_TOK_7675
        {
            get
            {
                return RC.GetStr("RES_TOK_7675");
            }
        }
    
        public static string RES_TOK_7676
        {
            get
            {
                return RC.GetStr("RES_TOK_7676");
            }
        }
    
        public static string RES_TOK_7677
        {
            get
            {
                return RC.GetStr("RES_TOK_7677");
            }
        }
    
        public static string RES_TOK_7678
        {
            get
            {
                return RC.GetStr("RES_TOK_7678");
            }
        }
    
        public static string RES_TOK_7679
        {
            get
            {
                return RC.GetStr("RES_TOK_7679");
            }
        }
    
        /// <summary>
        /// RES_TOK_768 follows 7679 and precedes 7680, matching the pattern of every other
        /// three-digit key here.
        /// </summary>
        public static string RES_TOK_768
        {
            get
            {
                return RC.GetStr("RES_TOK_768");
            }
        }
    
        public static string RES_TOK_7680
        {
            get
            {
                return RC.GetStr("RES_TOK_7680");
            }
        }
    
        public static string RES_TOK_7681
        {
            get
            {
                return RC.GetStr("RES_TOK_7681");
            }
        }
    
        public static string RES_TOK_7682
        {
            get
            {
                return RC.GetStr("RES_TOK_7682");
            }
        }
    
        public static string RES_TOK_7683
        {
            get
            {
                return RC.GetStr("RES_TOK_7683");
            }
        }
    
        public static string RES_TOK_7684
        {
            get
            {
                return RC.GetStr("RES_TOK_7684");
            }
        }
    
        public static string RES_TOK_7685
        {
            get
            {
                return RC.GetStr("RES_TOK_7685");
            }
        }
    
        public static string RES_TOK_7686
        {
            get
            {
                return RC.GetStr("RES_TOK_7686");
            }
        }
    
        public static string RES_TOK_7687
        {
            get
            {
                return RC.GetStr("RES_TOK_7687");
            }
        }
    
        public static string RES_TOK_7688
        {
            get
            {
                return RC.GetStr("RES_TOK_7688");
            }
        }
    
        public static string RES_TOK_7689
        {
            get
            {
                return RC.GetStr("RES_TOK_7689");
            }
        }
    
        /// <summary>
        /// RES_TOK_769 comes after 7689 and before 7690. The name after 7699 is the two-digit
        /// RES_TOK_77.
        /// </summary>
        public static string RES_TOK_769
        {
            get
            {
                return RC.GetStr("RES_TOK_769");
            }
        }
    
        public static string RES_TOK_7690
        {
            get
            {
                return RC.GetStr("RES_TOK_7690");
            }
        }
    
        public static string RES_TOK_7691
        {
            get
            {
                return RC.GetStr("RES_TOK_7691");
            }
        }
    
        public static string RES_TOK_7692
        {
            get
            {
                return RC.GetStr("RES_TOK_7692");
            }
        }
    
        public static string RES_TOK_7693
        {
            get
            {
                return RC.GetStr("RES_TOK_7693");
            }
        }
    
        public static string RES_TOK_7694
        {
            get
            {
                return RC.GetStr("RES_TOK_7694");
            }
        }
    
        public static string RES_TOK_7695
        {
            get
            {
                return RC.GetStr("RES_TOK_7695");
            }
        }
    
        public static string RES_TOK_7696
        {
            get
            {
                return RC.GetStr("RES_TOK_7696");
            }
        }
    
        public static string RES_TOK_7697
        {
            get
            {
                return RC.GetStr("RES_TOK_7697");
            }
        }
    
        public static string RES_TOK_7698
        {
            get
            {
                return RC.GetStr("RES_TOK_7698");
            }
        }
    
        public static string RES_TOK_7699
        {
            get
            {
                return RC.GetStr("RES_TOK_7699");
            }
        }
    
        /// <summary>
        /// RES_TOK_77 comes after 7699 because its second digit, 7, is greater than 6. It comes
        /// before RES_TOK_770, which starts with "77". This mirrors the placement of RES_TOK_76.
        /// </summary>
        public static string RES_TOK_77
        {
            get
            {
                return RC.GetStr("RES_TOK_77");
            }
        }
    
        /// <summary>
        /// RES_TOK_770 sits right after RES_TOK_77, which it extends, and before 7700, which
        /// extends it in turn.
        /// </summary>
        public static string RES_TOK_770
        {
            get
            {
                return RC.GetStr("RES_TOK_770");
            }
        }
    
        public static string RES_TOK_7700
        {
            get
            {
                return RC.GetStr("RES_TOK_7700");
            }
        }
    
        public static string RES_TOK_7701
        {
            get
            {
                return RC.GetStr("RES_TOK_7701");
            }
        }
    
        public static string RES_TOK_7702
        {
            get
            {
                return RC.GetStr("RES_TOK_7702");
            }
        }
    
        public static string RES_TOK_7703
        {
            get
            {
                return RC.GetStr("RES_TOK_7703");
            }
        }
    
        public static string RES_TOK_7704
        {
            get
            {
                return RC.GetStr("RES_TOK_7704");
            }
        }
    
        public static string RES_TOK_7705
        {
            get
            {
                return RC.GetStr("RES_TOK_7705");
            }
        }
    
        public static string RES_TOK_7706
        {
            get
            {
                return RC.GetStr("RES_TOK_7706");
            }
        }
    
        public static string RES_TOK_7707
        {
            get
            {
                return RC.GetStr("RES_TOK_7707");
            }
        }
    
        public static string RES_TOK_7708
        {
            get
            {
                return RC.GetStr("RES_TOK_7708");
            }
        }
    
        public static string RES_TOK_7709
        {
            get
            {
                return RC.GetStr("RES_TOK_7709");
            }
        }
    
        /// <summary>
        /// RES_TOK_771 falls between 7709 and 7710. At the third digit, '1' is greater than '0',
        /// and "771" prefixes "7710".
        /// </summary>
        public static string RES_TOK_771
        {
            get
            {
                return RC.GetStr("RES_TOK_771");
            }
        }
    
        public static string RES_TOK_7710
        {
            get
            {
                return RC.GetStr("RES_TOK_7710");
            }
        }
    
        public static string RES_TOK_7711
        {
            get
            {
                return RC.GetStr("RES_TOK_7711");
            }
        }
    
        public static string RES_TOK_7712
        {
            get
            {
                return RC.GetStr("RES_TOK_7712");
            }
        }
    
        public static string RES_TOK_7713
        {
            get
            {
                return RC.GetStr("RES_TOK_7713");
            }
        }
    
        public static string RES_TOK_7714
        {
            get
            {
                return RC.GetStr("RES_TOK_7714");
            }
        }
    
        public static string RES_TOK_7715
        {
            get
            {
                return RC.GetStr("RES_TOK_7715");
            }
        }
    
        public static string RES_TOK_7716
        {
            get
            {
                return RC.GetStr("RES_TOK_7716");
            }
        }
    
        public static string RES_TOK_7717
        {
            get
            {
                return RC.GetStr("RES_TOK_7717");
            }
        }
    
        public static string RES_TOK_7718
        {
            get
            {
                return RC.GetStr("RES_TOK_7718");
            }
        }
    
        public static string RES_TOK_7719
        {
            get
            {
                return RC.GetStr("RES_TOK_7719");
            }
        }
    
        /// <summary>
        /// RES_TOK_772 comes after 7719 and before 7720 under the same text comparison.
        /// </summary>
        public static string RES_TOK_772
        {
            get
            {
                return RC.GetStr("RES_TOK_772");
            }
        }
    
        public static string RES_TOK_7720
        {
            get
            {
                return RC.GetStr("RES_TOK_7720");
            }
        }
    
        public static string RES_TOK_7721
        {
            get
            {
                return RC.GetStr("RES_TOK_7721");
            }
        }
    
        public static string RES_TOK_7722
        {
            get
            {
                return RC.GetStr("RES_TOK_7722");
            }
        }
    
        public static string RES_TOK_7723
        {
            get
            {
                return RC.GetStr("RES_TOK_7723");
            }
        }
    
        public static string RES_TOK_7724
        {
            get
            {
                return RC.GetStr("RES_TOK_7724");
            }
        }
    
        public static string RES_TOK_7725
        {
            get
            {
                return RC.GetStr("RES_TOK_7725");
            }
        }
    
        public static string RES_TOK_7726
        {
            get
            {
                return RC.GetStr("RES_TOK_7726");
            }
        }
    
        public static string RES_TOK_7727
        {
            get
            {
                return RC.GetStr("RES_TOK_7727");
            }
        }
    
        public static string RES_TOK_7728
        {
            get
            {
                return RC.GetStr("RES_TOK_7728");
            }
        }
    
        public static string RES_TOK_7729
        {
            get
            {
                return RC.GetStr("RES_TOK_7729");
            }
        }
    
        /// <summary>
        /// RES_TOK_773 is placed between 7729 and 7730. "773" versus "7729" is decided by 3 against
        /// 2 at the third digit.
        /// </summary>
        public static string RES_TOK_773
        {
            get
            {
                return RC.GetStr("RES_TOK_773");
            }
        }
    
        public static string RES_TOK_7730
        {
            get
            {
                return RC.GetStr("RES_TOK_7730");
            }
        }
    
        public static string RES_TOK_7731
        {
            get
            {
                return RC.GetStr("RES_TOK_7731");
            }
        }
    
        public static string RES_TOK_7732
        {
            get
            {
                return RC.GetStr("RES_TOK_7732");
            }
        }
    
        public static string RES_TOK_7733
        {
            get
            {
                return RC.GetStr("RES_TOK_7733");
            }
        }
    
        public static string RES_TOK_7734
        {
            get
            {
                return RC.GetStr("RES_TOK_7734");
            }
        }
    
        public static string RES_TOK_7735
        {
            get
            {
                return RC.GetStr("RES_TOK_7735");
            }
        }
    
        public static string RES_TOK_7736
        {
            get
            {
                return RC.GetStr("RES_TOK_7736");
            }
        }
    
        public static string RES_TOK_7737
        {
            get
            {
                return RC.GetStr("RES_TOK_7737");
            }
        }
    
        public static string RES_TOK_7738
        {
            get
            {
                return RC.GetStr("RES_TOK_7738");
            }
        }
    
        public static string RES_TOK_7739
        {
            get
            {
                return RC.GetStr("RES_TOK_7739");
            }
        }
    
        /// <summary>
        /// RES_TOK_774 follows 7739 and precedes 7740, which it prefixes.
        /// </summary>
        public static string RES_TOK_774
        {
            get
            {
                return RC.GetStr("RES_TOK_774");
            }
        }
    
        public static string RES_TOK_7740
        {
            get
            {
                return RC.GetStr("RES_TOK_7740");
            }
        }
    
        public static string RES_TOK_7741
        {
            get
            {
                return RC.GetStr("RES_TOK_7741");
            }
        }
    
        public static string RES_TOK_7742
        {
            get
            {
                return RC.GetStr("RES_TOK_7742");
            }
        }
    
        public static string RES_TOK_7743
        {
            get
            {
                return RC.GetStr("RES_TOK_7743");
            }
        }
    
        public static string RES_TOK_7744
        {
            get
            {
                return RC.GetStr("RES_TOK_7744");
            }
        }
    
        public static string RES_TOK_7745
        {
            get
            {
                return RC.GetStr("RES_TOK_7745");
            }
        }
    
        public static string RES_TOK_7746
        {
            get
            {
                return RC.GetStr("RES_TOK_7746");
            }
        }
    
        public static string RES_TOK_7747
        {
            get
            {
                return RC.GetStr("RES_TOK_7747");
            }
        }
    
        public static string RES_TOK_7748
        {
            get
            {
                return RC.GetStr("RES_TOK_7748");
            }
        }
    
        public static string RES_TOK_7749
        {
            get
            {
                return RC.GetStr("RES_TOK_7749");
            }
        }
    
        /// <summary>
        /// RES_TOK_775 sits between 7749 and 7750. It is the three-digit key just before the last
        /// run of four-digit keys.
        /// </summary>
        public static string RES_TOK_775
        {
            get
            {
                return RC.GetStr("RES_TOK_775");
            }
        }
    
        public static string RES_TOK_7750
        {
            get
            {
                return RC.GetStr("RES_TOK_7750");
            }
        }
    
        public static string RES_TOK_7751
        {
            get
            {
                return RC.GetStr("RES_TOK_7751");
            }
        }
    
        public static string RES_TOK_7752
        {
            get
            {
                return RC.GetStr("RES_TOK_7752");
            }
        }
    
        public static string RES_TOK_7753
        {
            get
            {
                return RC.GetStr("RES_TOK_7753");
            }
        }
    
        public static string RES_TOK_7754
        {
            get
            {
                return RC.GetStr("RES_TOK_7754");
            }
        }
    
        public static string RES_TOK_7755
        {
            get
            {
                return RC.GetStr("RES_TOK_7755");
            }
        }
    
        public static string RES_TOK_7756
        {
            get
            {
                return RC.GetStr("RES_TOK_7756");
            }
        }
    
        public static string RES_TOK_7757
        {
            get
            {
                return RC.GetStr("RES_TOK_7757");
            }
        }
    
        public static string RES_TOK_7758
        {
            get
            {
                return RC.GetStr("RES_TOK_7758");
            }
        }
    
        public static string RES_TOK_7759
        {
            get
            {
                return RC.GetStr("RES_TOK_7759");
            }
        }
    
        /// <summary>
        /// RES_TOK_776 comes after 7759 and before 7760. "776" outranks "775x" at the third digit
        /// and is a prefix of "7760".
        /// </summary>
        public static string RES_TOK_776
        {
            get
            {
                return RC.GetStr("RES_TOK_776");
            }
        }
    
        public static string RES_TOK_7760
        {
            get
            {
                return RC.GetStr("RES_TOK_7760");
            }
        }
    
        public static string RES_TOK_7761
        {
            get
            {
                return RC.GetStr("RES_TOK_7761");
            }
        }
    
        /// <summary>
        /// RES_TOK_7762 is the highest four-digit key in this block. A key such as 7763 would sort
        /// after it. So would RES_TOK_777, because '7' is greater than '6' at the third digit.
        /// </summary>
        public static string RES_TOK_7762
        {
            get
            {
                return RC.GetStr("RES_TOK_7762");
            }
        }
    }
}
#pragma warning restore 1591
