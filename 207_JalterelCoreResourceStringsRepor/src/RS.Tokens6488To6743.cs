/*
 * Exposes a set of read-only static string properties on RS, and each getter passes its own name,
 * produced by nameof, to RC.GetStr and returns that call's result. No fields are declared, so
 * nothing is stored here and every read makes a new call. No setup or call order is required by
 * this code. Callers name these members as RS.<property> after importing
 * Jalterel.Core.ResourceStrings.Report, or they write the namespace in full.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        
        /// <summary>
        /// nameof(RES_TOK_6488) is resolved by the compiler to the constant string "RES_TOK_6488",
        /// so the key passed to RC.GetStr always matches the property's own name. Renaming the
        /// property renames the key along with it. Keep the identifier identical to the key
        /// RC.GetStr is expected to receive.
        /// </summary>
        public static string RES_TOK_6488
        {
            // There is no null check, fallback or try/catch around the call. A null, an empty
            // string or an exception from RC.GetStr reaches the caller unchanged.
            get { return RC.GetStr(nameof(RES_TOK_6488)); }
        }
        
        /// <summary>
        /// The getter has no logic beyond the forwarded call. Any cost, caching or failure seen
        /// when reading RES_TOK_6489 comes from RC.GetStr.
        /// </summary>
        public static string RES_TOK_6489
        {
            // nameof yields only the simple identifier, here "RES_TOK_6489". It includes neither
            // the class name RS nor the namespace, so a same-named property in another class would
            // pass exactly the same key.
            get { return RC.GetStr(nameof(RES_TOK_6489)); }
        }
        
        /// <summary>
        /// Properties are ordered by comparing names as text, not by numeric value. "RES_TOK_649"
        /// follows "RES_TOK_6489" because, after the shared "RES_TOK_64", '9' is greater than '8'.
        /// It comes before "RES_TOK_6490" because it is a prefix of that name. Insert new members
        /// by the same rule so neighbors stay easy to find.
        /// </summary>
        public static string RES_TOK_649
        {
            // The key here is "RES_TOK_649", which differs from "RES_TOK_6490" only by the final
            // character. Exact-string keys keep the two apart, so copying a neighbor's getter
            // needs care with the argument to nameof.
            get { return RC.GetStr(nameof(RES_TOK_649)); }
        }
        
        public static string RES_TOK_6490
        {
            get { return RC.GetStr(nameof(RES_TOK_6490)); }
        }
        
        public static string RES_TOK_6491
        {
            get { return RC.GetStr(nameof(RES_TOK_6491)); }
        }
        
        public static string RES_TOK_6492
        {
            get { return RC.GetStr(nameof(RES_TOK_6492)); }
        }
        
        public static string RES_TOK_6493
        {
            get { return RC.GetStr(nameof(RES_TOK_6493)); }
        }
        
        public static string RES_TOK_6494
        {
            get { return RC.GetStr(nameof(RES_TOK_6494)); }
        }
        
        public static string RES_TOK_6495
        {
            get { return RC.GetStr(nameof(RES_TOK_6495)); }
        }
        
        public static string RES_TOK_6496
        {
            get { return RC.GetStr(nameof(RES_TOK_6496)); }
        }
        
        public static string RES_TOK_6497
        {
            get { return RC.GetStr(nameof(RES_TOK_6497)); }
        }
        
        public static string RES_TOK_6498
        {
            get { return RC.GetStr(nameof(RES_TOK_6498)); }
        }
        
        public static string RES_TOK_6499
        {
            get { return RC.GetStr(nameof(RES_TOK_6499)); }
        }
        
        /// <summary>
        /// "RES_TOK_65" sorts after "RES_TOK_6499" because, after "RES_TOK_6", '5' is greater than
        /// '4'. It sorts before "RES_TOK_650" because it is a prefix of that name.
        /// </summary>
        public static string RES_TOK_65
        {
            // The argument to nameof must name this same property. If it named a neighbor, for
            // example RES_TOK_650, this property would silently return the neighbor's text, and
            // the compiler would not object because both identifiers exist.
            get { return RC.GetStr(nameof(RES_TOK_65)); }
        }
        
        /// <summary>
        /// "RES_TOK_650" is itself a prefix of "RES_TOK_6500", which is why it sits ahead of the
        /// whole 6500 to 6509 run.
        /// </summary>
        public static string RES_TOK_650
        {
            get { return RC.GetStr(nameof(RES_TOK_650)); }
        }
        
        public static string RES_TOK_6500
        {
            get { return RC.GetStr(nameof(RES_TOK_6500)); }
        }
        
        public static string RES_TOK_6501
        {
            get { return RC.GetStr(nameof(RES_TOK_6501)); }
        }
        
        public static string RES_TOK_6502
        {
            get { return RC.GetStr(nameof(RES_TOK_6502)); }
        }
        
        public static string RES_TOK_6503
        {
            get { return RC.GetStr(nameof(RES_TOK_6503)); }
        }
        
        public static string RES_TOK_6504
        {
            get { return RC.GetStr(nameof(RES_TOK_6504)); }
        }
        
        public static string RES_TOK_6505
        {
            get { return RC.GetStr(nameof(RES_TOK_6505)); }
        }
        
        public static string RES_TOK_6506
        {
            get { return RC.GetStr(nameof(RES_TOK_6506)); }
        }
        
        public static string RES_TOK_6507
        {
            get { return RC.GetStr(nameof(RES_TOK_6507)); }
        }
        
        public static string RES_TOK_6508
        {
            get { return RC.GetStr(nameof(RES_TOK_6508)); }
        }
        
        public static string RES_TOK_6509
        {
            get { return RC.GetStr(nameof(RES_TOK_6509)); }
        }
        
        /// <summary>
        /// "RES_TOK_651" lands between "RES_TOK_6509" and "RES_TOK_6510" under the same
        /// character-by-character rule: it is longer than "RES_TOK_65", and its last digit '1' is
        /// greater than the '0' in "RES_TOK_6509".
        /// </summary>
        public static string RES_TOK_651
        {
            get { return RC.GetStr(nameof(RES_TOK_651)); }
        }
        
        public static string RES_TOK_6510
        {
            get { return RC.GetStr(nameof(RES_TOK_6510)); }
        }
        
        public static string RES_TOK_6511
        {
            get { return RC.GetStr(nameof(RES_TOK_6511)); }
        }
        
        public static string RES_TOK_6512
        {
            get { return RC.GetStr(nameof(RES_TOK_6512)); }
        }
        
        public static string RES_TOK_6513
        {
            get { return RC.GetStr(nameof(RES_TOK_6513)); }
        }
        
        public static string RES_TOK_6514
        {
            get { return RC.GetStr(nameof(RES_TOK_6514)); }
        }
        
        public static string RES_TOK_6515
        {
            get { return RC.GetStr(nameof(RES_TOK_6515)); }
        }
        
        public static string RES_TOK_6516
        {
            get { return RC.GetStr(nameof(RES_TOK_6516)); }
        }
        
        public static string RES_TOK_6517
        {
            get { return RC.GetStr(nameof(RES_TOK_6517)); }
        }
        
        public static string RES_TOK_6518
        {
            get { return RC.GetStr(nameof(RES_TOK_6518)); }
        }
        
        public static string RES_TOK_6519
        {
            get { return RC.GetStr(nameof(RES_TOK_6519)); }
        }
        
        /// <summary>
        /// The three-digit names recur every ten four-digit names: 652 follows the 6510 to 6519
        /// block, because "RES_TOK_652" shares the prefix of 6520 to 6529 and is shorter.
        /// </summary>
        public static string RES_TOK_652
        {
            get { return RC.GetStr(nameof(RES_TOK_652)); }
        }
        
        public static string RES_TOK_6520
        {
            get { return RC.GetStr(nameof(RES_TOK_6520)); }
        }
        
        public static string RES_TOK_6521
        {
            get { return RC.GetStr(nameof(RES_TOK_6521)); }
        }
        
        public static string RES_TOK_6522
        {
            get { return RC.GetStr(nameof(RES_TOK_6522)); }
        }
        
        public static string RES_TOK_6523
        {
            get { return RC.GetStr(nameof(RES_TOK_6523)); }
        }
        
        public static string RES_TOK_6524
        {
            get { return RC.GetStr(nameof(RES_TOK_6524)); }
        }
        
        public static string RES_TOK_6525
        {
            get { return RC.GetStr(nameof(RES_TOK_6525)); }
        }
        
        public static string RES_TOK_6526
        {
            get { return RC.GetStr(nameof(RES_TOK_6526)); }
        }
        
        public static string RES_TOK_6527
        {
            get { return RC.GetStr(nameof(RES_TOK_6527)); }
        }
        
        public static string RES_TOK_6528
        {
            get { return RC.GetStr(nameof(RES_TOK_6528)); }
        }
        
        public static string RES_TOK_6529
        {
            get { return RC.GetStr(nameof(RES_TOK_6529)); }
        }
        
        public static string RES_TOK_653
        {
            get { return RC.GetStr(nameof(RES_TOK_653)); }
        }
        
        public static string RES_TOK_6530
        {
            get { return RC.GetStr(nameof(RES_TOK_6530)); }
        }
        
        public static string RES_TOK_6531
        {
            get { return RC.GetStr(nameof(RES_TOK_6531)); }
        }
        
        public static string RES_TOK_6532
        {
            get { return RC.GetStr(nameof(RES_TOK_6532)); }
        }
        
        public static string RES_TOK_6533
        {
            get { return RC.GetStr(nameof(RES_TOK_6533)); }
        }
        
        public static string RES_TOK_6534
        {
            get { return RC.GetStr(nameof(RES_TOK_6534)); }
        }
        
        public static string RES_TOK_6535
        {
            get { return RC.GetStr(nameof(RES_TOK_6535)); }
        }
        
        public static string RES_TOK_6536
        {
            get { return RC.GetStr(nameof(RES_TOK_6536)); }
        }
        
        public static string RES_TOK_6538
        {
            get { return RC.GetStr(nameof(RES_TOK_6538)); }
        }
        
        public static string RES_TOK_6539
        {
            get { return RC.GetStr(nameof(RES_TOK_6539)); }
        }
        
        public static string RES_TOK_654
        {
            get { return RC.GetStr(nameof(RES_TOK_654)); }
        }
        
        public static string RES_TOK_6540
        {
            get { return RC.GetStr(nameof(RES_TOK_6540)); }
        }
        
        public static string RES_TOK_6541
        {
            get { return RC.GetStr(nameof(RES_TOK_6541)); }
        }
        
        public static string RES_TOK_6542
        {
            get { return RC.GetStr(nameof(RES_TOK_6542)); }
        }
        
        public static string RES_TOK_6543
        {
            get { return RC.GetStr(nameof(RES_TOK_6543)); }
        }
        
        public static string RES_TOK_6544
        {
            get { return RC.GetStr(nameof(RES_TOK_6544)); }
        }
        
        public static string RES_TOK_6545
        {
            get { return RC.GetStr(nameof(RES_TOK_6545)); }
        }
        
        public static string RES_TOK_6546
        {
            get { return RC.GetStr(nameof(RES_TOK_6546)); }
        }
        
        public static string RES_TOK_6547
        {
            get { return RC.GetStr(nameof(RES_TOK_6547)); }
        }
        
        public static string RES_TOK_6548
        {
            get { return RC.GetStr(nameof(RES_TOK_6548)); }
        }
        
        public static string RES_TOK_6549
        {
            get { return RC.GetStr(nameof(RES_TOK_6549)); }
        }
        
        public static string RES_TOK_655
        {
            get { return RC.GetStr(nameof(RES_TOK_655)); }
        }
        
        public static string RES_TOK_6551
        {
            get { return RC.GetStr(nameof(RES_TOK_6551)); }
        }
        
        public static string RES_TOK_6552
        {
            get { return RC.GetStr(nameof(RES_TOK_6552)); }
        }
        
        public static string RES_TOK_6553
        {
            get { return RC.GetStr(nameof(RES_TOK_6553)); }
        }
        
        public static string RES_TOK_6554
        {
            get { return RC.GetStr(nameof(RES_TOK_6554)); }
        }
        
        public static string RES_TOK_6555
        {
            get { return RC.GetStr(nameof(RES_TOK_6555)); }
        }
        
        public static string RES_TOK_6556
        {
            get { return RC.GetStr(nameof(RES_TOK_6556)); }
        }
        
        public static string RES_TOK_6557
        {
            get { return RC.GetStr(nameof(RES_TOK_6557)); }
        }
        
        public static string RES_TOK_6558
        {
            get { return RC.GetStr(nameof(RES_TOK_6558)); }
        }
        
        public static string RES_TOK_6559
        {
            get { return RC.GetStr(nameof(RES_TOK_6559)); }
        }
        
        public static string RES_TOK_656
        {
            get { return RC.GetStr(nameof(RES_TOK_656)); }
        }
        
        /// <summary>
        /// To add a property, copy an existing one and change both the property name and the nameof
        /// argument to the new identifier. Place it by text order: a name such as RES_TOK_6560
        /// belongs after RES_TOK_656 and before RES_TOK_6561.
        /// </summary>
        public static string RES_TOK_6560
        {
            // The getter returns a string and has no setter, so callers cannot assign to
            // RES_TOK_6560. Its value can differ between reads only through what RC.GetStr
            // returns.
            get { return RC.GetStr(nameof(RES_TOK_6560)); }
        }
        
        public static string RES_TOK_6561
        {
            get { return RC.GetStr(nameof(RES_TOK_6561)); }
        }
        
        public static string RES_TOK_6562
        {
            get { return RC.GetStr(nameof(RES_TOK_6562)); }
        }
        
        public static string RES_TOK_6563
        {
            get { return RC.GetStr(nameof(RES_TOK_6563)); }
        }
        
        public static string RES_TOK_6564
        {
            get { return RC.GetStr(nameof(RES_TOK_6564)); }
        }
        
        public static string RES_TOK_6565
        {
            get { return RC.GetStr(nameof(RES_TOK_6565)); }
        }
        
        public static string RES_TOK_6566
        {
            get { return RC.GetStr(nameof(RES_TOK_6566)); }
        }
        
        public static string RES_TOK_6567
        {
            get { return RC.GetStr(nameof(RES_TOK_6567)); }
        }
        
        public static string RES_TOK_6568
        {
            get { return RC.GetStr(nameof(RES_TOK_6568)); }
        }
        
        public static string RES_TOK_6569
        {
            get { return RC.GetStr(nameof(RES_TOK_6569)); }
        }
        
        public static string RES_TOK_657
        {
            get { return RC.GetStr(nameof(RES_TOK_657)); }
        }
        
        public static string RES_TOK_6570
        {
            get { return RC.GetStr(nameof(RES_TOK_6570)); }
        }
        
        public static string RES_TOK_6571
        {
            get { return RC.GetStr(nameof(RES_TOK_6571)); }
        }
        
        public static string RES_TOK_6572
        {
            get { return RC.GetStr(nameof(RES_TOK_6572)); }
        }
        
        public static string RES_TOK_6573
        {
            get { return RC.GetStr(nameof(RES_TOK_6573)); }
        }
        
        public static string RES_TOK_6574
        {
            get { return RC.GetStr(nameof(RES_TOK_6574)); }
        }
        
        public static string RES_TOK_6575
        {
            get { return RC.GetStr(nameof(RES_TOK_6575)); }
        }
        
        public static string RES_TOK_6576
        {
            get { return RC.GetStr(nameof(RES_TOK_6576)); }
        }
        
        public static string RES_TOK_6577
        {
            get { return RC.GetStr(nameof(RES_TOK_6577)); }
        }
        
        public static string RES_TOK_6578
        {
            get { return RC.GetStr(nameof(RES_TOK_6578)); }
        }
        
        public static string RES_TOK_6579
        {
            get { return RC.GetStr(nameof(RES_TOK_6579)); }
        }
        
        public static string RES_TOK_658
        {
            get { return RC.GetStr(nameof(RES_TOK_658)); }
        }
        
        public static string RES_TOK_6580
        {
            get { return RC.GetStr(nameof(RES_TOK_6580)); }
        }
        
        public static string RES_TOK_6581
        {
            get { return RC.GetStr(nameof(RES_TOK_6581)); }
        }
        
        public static string RES_TOK_6582
        {
            get { return RC.GetStr(nameof(RES_TOK_6582)); }
        }
        
        public static string RES_TOK_6583
        {
            get { return RC.GetStr(nameof(RES_TOK_6583)); }
        }
        
        public static string RES_TOK_6584
        {
            get { return RC.GetStr(nameof(RES_TOK_6584)); }
        }
        
        public static string RES_TOK_6585
        {
            get { return RC.GetStr(nameof(RES_TOK_6585)); }
        }
        
        public static string RES_TOK_6586
        {
            get { return RC.GetStr(nameof(RES_TOK_6586)); }
        }
        
        public static string RES_TOK_6587
        {
            get { return RC.GetStr(nameof(RES_TOK_6587)); }
        }
        
        public static string RES_TOK_6588
        {
            get { return RC.GetStr(nameof(RES_TOK_6588)); }
        }
        
        public static string RES_TOK_6589
        {
            get { return RC.GetStr(nameof(RES_TOK_6589)); }
        }
        
        public static string RES_TOK_659
        {
            get { return RC.GetStr(nameof(RES_TOK_659)); }
        }
        
        public static string RES_TOK_6590
        {
            get { return RC.GetStr(nameof(RES_TOK_6590)); }
        }
        
        public static string RES_TOK_6591
        {
            get { return RC.GetStr(nameof(RES_TOK_6591)); }
        }
        
        public static string RES_TOK_6592
        {
            get { return RC.GetStr(nameof(RES_TOK_6592)); }
        }
        
        public static string RES_TOK_6593
        {
            get { return RC.GetStr(nameof(RES_TOK_6593)); }
        }
        
        public static string RES_TOK_6594
        {
            get { return RC.GetStr(nameof(RES_TOK_6594)); }
        }
        
        public static string RES_TOK_6595
        {
            get { return RC.GetStr(nameof(RES_TOK_6595)); }
        }
        
        public static string RES_TOK_6596
        {
            get { return RC.GetStr(nameof(RES_TOK_6596)); }
        }
        
        public static string RES_TOK_6597
        {
            get { return RC.GetStr(nameof(RES_TOK_6597)); }
        }
        
        public static string RES_TOK_6598
        {
            get { return RC.GetStr(nameof(RES_TOK_6598)); }
        }
        
        public static string RES_TOK_6599
        {
            get { return RC.GetStr(nameof(RES_TOK_6599)); }
        }
        
        /// <summary>
        /// "RES_TOK_66" follows "RES_TOK_6599" because, after "RES_TOK_6", '6' is greater than '5'.
        /// It opens the 66 group ahead of "RES_TOK_660".
        /// </summary>
        public static string RES_TOK_66
        {
            get { return RC.GetStr(nameof(RES_TOK_66)); }
        }
        
        /// <summary>
        /// "RES_TOK_660" sits after "RES_TOK_66", which is its prefix, and before "RES_TOK_6600",
        /// of which it is a prefix in turn.
        /// </summary>
        public static string RES_TOK_660
        {
            get { return RC.GetStr(nameof(RES_TOK_660)); }
        }
        
        public static string RES_TOK_6600
        {
            get { return RC.GetStr(nameof(RES_TOK_6600)); }
        }
        
        public static string RES_TOK_6601
        {
            get { return RC.GetStr(nameof(RES_TOK_6601)); }
        }
        
        public static string RES_TOK_6602
        {
            get { return RC.GetStr(nameof(RES_TOK_6602)); }
        }
        
        public static string RES_TOK_6603
        {
            get { return RC.GetStr(nameof(RES_TOK_6603)); }
        }
        
        public static string RES_TOK_6604
        {
            get { return RC.GetStr(nameof(RES_TOK_6604)); }
        }
        
        public static string RES_TOK_6605
        {
            get { return RC.GetStr(nameof(RES_TOK_6605)); }
        }
        
        public static string RES_TOK_6606
        {
            get { return RC.GetStr(nameof(RES_TOK_6606)); }
        }
        
        public static string RES_TOK_6607
        {
            get { return RC.GetStr(nameof(RES_TOK_6607)); }
        }
        
        public static string RES_TOK_6608
        {
            get { return RC.GetStr(nameof(RES_TOK_6608)); }
        }
        
        public static string RES_TOK_6609
        {
            get { return RC.GetStr(nameof(RES_TOK_6609)); }
        }
        
        public static string RES_TOK_661
        {
            get { return RC.GetStr(nameof(RES_TOK_661)); }
        }
        
        public static string RES_TOK_6610
        {
            get { return RC.GetStr(nameof(RES_TOK_6610)); }
        }
        
        public static string RES_TOK_6611
        {
            get { return RC.GetStr(nameof(RES_TOK_6611)); }
        }
        
        public static string RES_TOK_6612
        {
            get { return RC.GetStr(nameof(RES_TOK_6612)); }
        }
        
        public static string RES_TOK_6613
        {
            get { return RC.GetStr(nameof(RES_TOK_6613)); }
        }
        
        public static string RES_TOK_6614
        {
            get { return RC.GetStr(nameof(RES_TOK_6614)); }
        }
        
        public static string RES_TOK_6615
        {
            get { return RC.GetStr(nameof(RES_TOK_6615)); }
        }
        
        public static string RES_TOK_6616
        {
            get { return RC.GetStr(nameof(RES_TOK_6616)); }
        }
        
        public static string RES_TOK_6617
        {
            get { return RC.GetStr(nameof(RES_TOK_6617)); }
        }
        
        public static string RES_TOK_6618
        {
            get { return RC.GetStr(nameof(RES_TOK_6618)); }
        }
        
        public static string RES_TOK_6619
        {
            get { return RC.GetStr(nameof(RES_TOK_6619)); }
        }
        
        public static string RES_TOK_662
        {
            get { return RC.GetStr(nameof(RES_TOK_662)); }
        }
        
        public static string RES_TOK_6620
        {
            get { return RC.GetStr(nameof(RES_TOK_6620)); }
        }
        
        public static string RES_TOK_6621
        {
            get { return RC.GetStr(nameof(RES_TOK_6621)); }
        }
        
        public static string RES_TOK_6622
        {
            get { return RC.GetStr(nameof(RES_TOK_6622)); }
        }
        
        public static string RES_TOK_6623
        {
            get { return RC.GetStr(nameof(RES_TOK_6623)); }
        }
        
        public static string RES_TOK_6624
        {
            get { return RC.GetStr(nameof(RES_TOK_6624)); }
        }
        
        public static string RES_TOK_6625
        {
            get { return RC.GetStr(nameof(RES_TOK_6625)); }
        }
        
        public static string RES_TOK_6626
        {
            get { return RC.GetStr(nameof(RES_TOK_6626)); }
        }
        
        public static string RES_TOK_6627
        {
            get { return RC.GetStr(nameof(RES_TOK_6627)); }
        }
        
        public static string RES_TOK_6628
        {
            get { return RC.GetStr(nameof(RES_TOK_6628)); }
        }
        
        public static string RES_TOK_6629
        {
            get { return RC.GetStr(nameof(RES_TOK_6629)); }
        }
        
        public static string RES_TOK_663
        {
            get { return RC.GetStr(nameof(RES_TOK_663)); }
        }
        
        public static string RES_TOK_6630
        {
            get { return RC.GetStr(nameof(RES_TOK_6630)); }
        }
        
        public static string RES_TOK_6631
        {
            get { return RC.GetStr(nameof(RES_TOK_6631)); }
        }
        
        public static string RES_TOK_6632
        {
            get { return RC.GetStr(nameof(RES_TOK_6632)); }
        }
        
        public static string RES_TOK_6633
        {
            get { return RC.GetStr(nameof(RES_TOK_6633)); }
        }
        
        public static string RES_TOK_6634
        {
            get { return RC.GetStr(nameof(RES_TOK_6634)); }
        }
        
        public static string RES_TOK_6635
        {
            get { return RC.GetStr(nameof(RES_TOK_6635)); }
        }
        
        public static string RES_TOK_6636
        {
            get { return RC.GetStr(nameof(RES_TOK_6636)); }
        }
        
        public static string RES_TOK_6637
        {
            get { return RC.GetStr(nameof(RES_TOK_6637)); }
        }
        
        public static string RES_TOK_6638
        {
            get { return RC.GetStr(nameof(RES_TOK_6638)); }
        }
        
        public static string RES_TOK_6639
        {
            get { return RC.GetStr(nameof(RES_TOK_6639)); }
        }
        
        public static string RES_TOK_664
        {
            get { return RC.GetStr(nameof(RES_TOK_664)); }
        }
        
        public static string RES_TOK_6640
        {
            get { return RC.GetStr(nameof(RES_TOK_6640)); }
        }
        
        public static string RES_TOK_6641
        {
            get { return RC.GetStr(nameof(RES_TOK_6641)); }
        }
        
        public static string RES_TOK_6642
        {
            get { return RC.GetStr(nameof(RES_TOK_6642)); }
        }
        
        public static string RES_TOK_6643
        {
            get { return RC.GetStr(nameof(RES_TOK_6643)); }
        }
        
        public static string RES_TOK_6644
        {
            get { return RC.GetStr(nameof(RES_TOK_6644)); }
        }
        
        public static string RES_TOK_6645
        {
            get { return RC.GetStr(nameof(RES_TOK_6645)); }
        }
        
        public static string RES_TOK_6646
        {
            get { return RC.GetStr(nameof(RES_TOK_6646)); }
        }
        
        public static string RES_TOK_6647
        {
            get { return RC.GetStr(nameof(RES_TOK_6647)); }
        }
        
        public static string RES_TOK_6648
        {
            get { return RC.GetStr(nameof(RES_TOK_6648)); }
        }
        
        public static string RES_TOK_6649
        {
            get { return RC.GetStr(nameof(RES_TOK_6649)); }
        }
        
        /// <summary>
        /// Nothing is cached, so reading RES_TOK_665 inside a loop calls RC.GetStr once per
        /// iteration. Holding the result in a local gives one value for the whole operation.
        /// </summary>
        public static string RES_TOK_665
        {
            get { return RC.GetStr(nameof(RES_TOK_665)); }
        }
        
        public static string RES_TOK_6650
        {
            get { return RC.GetStr(nameof(RES_TOK_6650)); }
        }
        
        public static string RES_TOK_6651
        {
            get { return RC.GetStr(nameof(RES_TOK_6651)); }
        }
        
        public static string RES_TOK_6652
        {
            get { return RC.GetStr(nameof(RES_TOK_6652)); }
        }
        
        public static string RES_TOK_6653
        {
            get { return RC.GetStr(nameof(RES_TOK_6653)); }
        }
        
        public static string RES_TOK_6654
        {
            get { return RC.GetStr(nameof(RES_TOK_6654)); }
        }
        
        public static string RES_TOK_6655
        {
            get { return RC.GetStr(nameof(RES_TOK_6655)); }
        }
        
        public static string RES_TOK_6656
        {
            get { return RC.GetStr(nameof(RES_TOK_6656)); }
        }
        
        public static string RES_TOK_6657
        {
            get { return RC.GetStr(nameof(RES_TOK_6657)); }
        }
        
        public static string RES_TOK_6658
        {
            get { return RC.GetStr(nameof(RES_TOK_6658)); }
        }
        
        public static string RES_TOK_6659
        {
            get { return RC.GetStr(nameof(RES_TOK_6659)); }
        }
        
        public static string RES_TOK_666
        {
            get { return RC.GetStr(nameof(RES_TOK_666)); }
        }
        
        public static string RES_TOK_6660
        {
            get { return RC.GetStr(nameof(RES_TOK_6660)); }
        }
        
        public static string RES_TOK_6661
        {
            get { return RC.GetStr(nameof(RES_TOK_6661)); }
        }
        
        public static string RES_TOK_6662
        {
            get { return RC.GetStr(nameof(RES_TOK_6662)); }
        }
        
        public static string RES_TOK_6663
        {
            get { return RC.GetStr(nameof(RES_TOK_6663)); }
        }
        
        public static string RES_TOK_6664
        {
            get { return RC.GetStr(nameof(RES_TOK_6664)); }
        }
        
        public static string RES_TOK_6665
        {
            get { return RC.GetStr(nameof(RES_TOK_6665)); }
        }
        
        public static string RES_TOK_6666
        {
            get { return RC.GetStr(nameof(RES_TOK_6666)); }
        }
        
        public static string RES_TOK_6667
        {
            get { return RC.GetStr(nameof(RES_TOK_6667)); }
        }
        
        public static string RES_TOK_6668
        {
            get { return RC.GetStr(nameof(RES_TOK_6668)); }
        }
        
        public static string RES_TOK_6669
        {
            get { return RC.GetStr(nameof(RES_TOK_6669)); }
        }
        
        public static string RES_TOK_667
        {
            get { return RC.GetStr(nameof(RES_TOK_667)); }
        }
        
        public static string RES_TOK_6670
        {
            get { return RC.GetStr(nameof(RES_TOK_6670)); }
        }
        
        public static string RES_TOK_6671
        {
            get { return RC.GetStr(nameof(RES_TOK_6671)); }
        }
        
        public static string RES_TOK_6672
        {
            get { return RC.GetStr(nameof(RES_TOK_6672)); }
        }
        
        public static string RES_TOK_6673
        {
            get { return RC.GetStr(nameof(RES_TOK_6673)); }
        }
        
        public static string RES_TOK_6674
        {
            get { return RC.GetStr(nameof(RES_TOK_6674)); }
        }
        
        public static string RES_TOK_6675
        {
            get { return RC.GetStr(nameof(RES_TOK_6675)); }
        }
        
        public static string RES_TOK_6676
        {
            get { return RC.GetStr(nameof(RES_TOK_6676)); }
        }
        
        public static string RES_TOK_6677
        {
            get { return RC.GetStr(nameof(RES_TOK_6677)); }
        }
        
        public static string RES_TOK_6678
        {
            get { return RC.GetStr(nameof(RES_TOK_6678)); }
        }
        
        public static string RES_TOK_6679
        {
            get { return RC.GetStr(nameof(RES_TOK_6679)); }
        }
        
        public static string RES_TOK_668
        {
            get { return RC.GetStr(nameof(RES_TOK_668)); }
        }
        
        public static string RES_TOK_6680
        {
            get { return RC.GetStr(nameof(RES_TOK_6680)); }
        }
        
        public static string RES_TOK_6681
        {
            get { return RC.GetStr(nameof(RES_TOK_6681)); }
        }
        
        public static string RES_TOK_6682
        {
            get { return RC.GetStr(nameof(RES_TOK_6682)); }
        }
        
        public static string RES_TOK_6683
        {
            get { return RC.GetStr(nameof(RES_TOK_6683)); }
        }
        
        public static string RES_TOK_6684
        {
            get { return RC.GetStr(nameof(RES_TOK_6684)); }
        }
        
        public static string RES_TOK_6685
        {
            get { return RC.GetStr(nameof(RES_TOK_6685)); }
        }
        
        public static string RES_TOK_6686
        {
            get { return RC.GetStr(nameof(RES_TOK_6686)); }
        }
        
        public static string RES_TOK_6687
        {
            get { return RC.GetStr(nameof(RES_TOK_6687)); }
        }
        
        public static string RES_TOK_6688
        {
            get { return RC.GetStr(nameof(RES_TOK_6688)); }
        }
        
        public static string RES_TOK_6689
        {
            get { return RC.GetStr(nameof(RES_TOK_6689)); }
        }
        
        public static string RES_TOK_669
        {
            get { return RC.GetStr(nameof(RES_TOK_669)); }
        }
        
        public static string RES_TOK_6690
        {
            get { return RC.GetStr(nameof(RES_TOK_6690)); }
        }
        
        public static string RES_TOK_6691
        {
            get { return RC.GetStr(nameof(RES_TOK_6691)); }
        }
        
        public static string RES_TOK_6692
        {
            get { return RC.GetStr(nameof(RES_TOK_6692)); }
        }
        
        public static string RES_TOK_6693
        {
            get { return RC.GetStr(nameof(RES_TOK_6693)); }
        }
        
        public static string RES_TOK_6694
        {
            get { return RC.GetStr(nameof(RES_TOK_6694)); }
        }
        
        public static string RES_TOK_6695
        {
            get { return RC.GetStr(nameof(RES_TOK_6695)); }
        }
        
        public static string RES_TOK_6696
        {
            get { return RC.GetStr(nameof(RES_TOK_6696)); }
        }
        
        public static string RES_TOK_6697
        {
            get { return RC.GetStr(nameof(RES_TOK_6697)); }
        }
        
        public static string RES_TOK_6698
        {
            get { return RC.GetStr(nameof(RES_TOK_6698)); }
        }
        
        public static string RES_TOK_6699
        {
            get { return RC.GetStr(nameof(RES_TOK_6699)); }
        }
        
        /// <summary>
        /// "RES_TOK_67" follows "RES_TOK_6699" because '7' is greater than '6' after "RES_TOK_6".
        /// As with 65 and 66, it precedes the "RES_TOK_670" to "RES_TOK_6709" names that extend it.
        /// </summary>
        public static string RES_TOK_67
        {
            get { return RC.GetStr(nameof(RES_TOK_67)); }
        }
        
        /// <summary>
        /// "RES_TOK_670" precedes "RES_TOK_6700". Comparison stops at the end of the shorter name,
        /// and the shorter name sorts first.
        /// </summary>
        public static string RES_TOK_670
        {
            get { return RC.GetStr(nameof(RES_TOK_670)); }
        }
        
        public static string RES_TOK_6700
        {
            get { return RC.GetStr(nameof(RES_TOK_6700)); }
        }
        
        public static string RES_TOK_6701
        {
            get { return RC.GetStr(nameof(RES_TOK_6701)); }
        }
        
        public static string RES_TOK_6702
        {
            get { return RC.GetStr(nameof(RES_TOK_6702)); }
        }
        
        public static string RES_TOK_6703
        {
            get { return RC.GetStr(nameof(RES_TOK_6703)); }
        }
        
        public static string RES_TOK_6704
        {
            get { return RC.GetStr(nameof(RES_TOK_6704)); }
        }
        
        public static string RES_TOK_6705
        {
            get { return RC.GetStr(nameof(RES_TOK_6705)); }
        }
        
        public static string RES_TOK_6706
        {
            get { return RC.GetStr(nameof(RES_TOK_6706)); }
        }
        
        public static string RES_TOK_6707
        {
            get { return RC.GetStr(nameof(RES_TOK_6707)); }
        }
        
        public static string RES_TOK_6708
        {
            get { return RC.GetStr(nameof(RES_TOK_6708)); }
        }
        
        public static string RES_TOK_6709
        {
            get { return RC.GetStr(nameof(RES_TOK_6709)); }
        }
        
        public static string RES_TOK_671
        {
            get { return RC.GetStr(nameof(RES_TOK_671)); }
        }
        
        public static string RES_TOK_6710
        {
            get { return RC.GetStr(nameof(RES_TOK_6710)); }
        }
        
        public static string RES_TOK_6711
        {
            get { return RC.GetStr(nameof(RES_TOK_6711)); }
        }
        
        public static string RES_TOK_6712
        {
            get { return RC.GetStr(nameof(RES_TOK_6712)); }
        }
        
        public static string RES_TOK_6713
        {
            get { return RC.GetStr(nameof(RES_TOK_6713)); }
        }
        
        public static string RES_TOK_6714
        {
            get { return RC.GetStr(nameof(RES_TOK_6714)); }
        }
        
        public static string RES_TOK_6715
        {
            get { return RC.GetStr(nameof(RES_TOK_6715)); }
        }
        
        public static string RES_TOK_6716
        {
            get { return RC.GetStr(nameof(RES_TOK_6716)); }
        }
        
        public static string RES_TOK_6717
        {
            get { return RC.GetStr(nameof(RES_TOK_6717)); }
        }
        
        public static string RES_TOK_6718
        {
            get { return RC.GetStr(nameof(RES_TOK_6718)); }
        }
        
        public static string RES_TOK_6719
        {
            get { return RC.GetStr(nameof(RES_TOK_6719)); }
        }
        
        public static string RES_TOK_672
        {
            get { return RC.GetStr(nameof(RES_TOK_672)); }
        }
        
        public static string RES_TOK_6720
        {
            get { return RC.GetStr(nameof(RES_TOK_6720)); }
        }
        
        public static string RES_TOK_6721
        {
            get { return RC.GetStr(nameof(RES_TOK_6721)); }
        }
        
        public static string RES_TOK_6722
        {
            get { return RC.GetStr(nameof(RES_TOK_6722)); }
        }
        
        public static string RES_TOK_6723
        {
            get { return RC.GetStr(nameof(RES_TOK_6723)); }
        }
        
        public static string RES_TOK_6724
        {
            get { return RC.GetStr(nameof(RES_TOK_6724)); }
        }
        
        public static string RES_TOK_6725
        {
            get { return RC.GetStr(nameof(RES_TOK_6725)); }
        }
        
        public static string RES_TOK_6726
        {
            get { return RC.GetStr(nameof(RES_TOK_6726)); }
        }
        
        public static string RES_TOK_6727
        {
            get { return RC.GetStr(nameof(RES_TOK_6727)); }
        }
        
        public static string RES_TOK_6728
        {
            get { return RC.GetStr(nameof(RES_TOK_6728)); }
        }
        
        public static string RES_TOK_6729
        {
            get { return RC.GetStr(nameof(RES_TOK_6729)); }
        }
        
        public static string RES_TOK_673
        {
            get { return RC.GetStr(nameof(RES_TOK_673)); }
        }
        
        public static string RES_TOK_6730
        {
            get { return RC.GetStr(nameof(RES_TOK_6730)); }
        }
        
        public static string RES_TOK_6731
        {
            get { return RC.GetStr(nameof(RES_TOK_6731)); }
        }
        
        public static string RES_TOK_6732
        {
            get { return RC.GetStr(nameof(RES_TOK_6732)); }
        }
        
        public static string RES_TOK_6733
        {
            get { return RC.GetStr(nameof(RES_TOK_6733)); }
        }
        
        public static string RES_TOK_6734
        {
            get { return RC.GetStr(nameof(RES_TOK_6734)); }
        }
        
        public static string RES_TOK_6735
        {
            get { return RC.GetStr(nameof(RES_TOK_6735)); }
        }
        
        public static string RES_TOK_6736
        {
            get { return RC.GetStr(nameof(RES_TOK_6736)); }
        }
        
        public static string RES_TOK_6737
        {
            get { return RC.GetStr(nameof(RES_TOK_6737)); }
        }
        
        public static string RES_TOK_6738
        {
            get { return RC.GetStr(nameof(RES_TOK_6738)); }
        }
        
        public static string RES_TOK_6739
        {
            get { return RC.GetStr(nameof(RES_TOK_6739)); }
        }
        
        /// <summary>
        /// "RES_TOK_674" is the last three-digit name in this run, placed between "RES_TOK_6739"
        /// and "RES_TOK_6740" by text order.
        /// </summary>
        public static string RES_TOK_674
        {
            get { return RC.GetStr(nameof(RES_TOK_674)); }
        }
        
        public static string RES_TOK_6740
        {
            get { return RC.GetStr(nameof(RES_TOK_6740)); }
        }
        
        public static string RES_TOK_6741
        {
            get { return RC.GetStr(nameof(RES_TOK_6741)); }
        }
        
        public static string RES_TOK_6742
        {
            get { return RC.GetStr(nameof(RES_TOK_6742)); }
        }
        
        /// <summary>
        /// The last property follows the same pattern as the rest: a get-only static member whose
        /// key is the compile-time string "RES_TOK_6743", read as RS.RES_TOK_6743.
        /// </summary>
        public static string RES_TOK_6743
        {
            get { return RC.GetStr(nameof(RES_TOK_6743)); }
        }
    }
}
