/*
 * Exposes a run of string values as read-only static properties on RS, each getter passing its own
 * property name as a key to RC.GetStr and returning that result unchanged. Nothing is stored here:
 * there is no field, no cache and no setter, so every read is a fresh lookup, and the only call
 * order that matters is whatever RC itself needs before GetStr works. The 201 properties cover the
 * four-digit keys RES_TOK_3579 through RES_TOK_3759, the three-digit keys RES_TOK_358 through
 * RES_TOK_375, and RES_TOK_36 and RES_TOK_37. They are arranged in ordinal string order of their
 * keys, not numeric order.
 */
using System;
using Core.Sys;

namespace Core.Rpt.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The key literal inside each getter must match the property name character for character,
        /// because RC.GetStr sees only the literal. If the literal were mistyped, for example
        /// "RES_TOK_3597" inside RES_TOK_3579, the compiler would accept it and callers would get
        /// the text of another key, or whatever RC.GetStr gives for an unknown one, with nothing in
        /// this code to flag it.
        /// </summary>
        [NotNull]
        public static String RES_TOK_3579
        {
            // No backing field holds the result, so reading RS.RES_TOK_3579 twice calls RC.GetStr
            // twice. A caller that reads the same property inside a tight loop pays for a lookup
            // on every pass and can keep the string in a local if that matters.
            get { return RC.GetStr("RES_TOK_3579"); }
        }

        /// <summary>
        /// RES_TOK_358 sits between 3579 and 3580 because the keys are sorted as strings. Comparing
        /// "3579" with "358", the first two characters match and then '7' is less than '8', so 3579
        /// comes first even though it is numerically larger.
        /// </summary>
        [NotNull]
        public static String RES_TOK_358
        {
            // The getter has no try or catch, so any exception raised inside RC.GetStr reaches the
            // caller of the property unchanged. A failing lookup therefore surfaces at the point
            // where the text is first read, not when RS is loaded.
            get { return RC.GetStr("RES_TOK_358"); }
        }

        /// <summary>
        /// "358" is a prefix of "3580", and in ordinal order a shorter string that is a prefix of a
        /// longer one sorts first. That is why the four-digit run picks up again at 3580 right
        /// after 358.
        /// </summary>
        [NotNull]
        public static String RES_TOK_3580
        {
            get { return RC.GetStr("RES_TOK_3580"); }
        }

        /// <summary>
        /// String here is System.String, the same type the lowercase string keyword names, so the
        /// two spellings are interchangeable. The capitalised form compiles only because of the
        /// using System directive at the top.
        /// </summary>
        [NotNull]
        public static String RES_TOK_3581
        {
            get { return RC.GetStr("RES_TOK_3581"); }
        }

        [NotNull]
        public static String RES_TOK_3582
        {
            // Each getter reads no static field of RS and writes nothing, so concurrent reads from
            // several threads share no state in this class. Whether the lookup itself is safe to
            // run concurrently depends only on RC.GetStr.
            get { return RC.GetStr("RES_TOK_3582"); }
        }

        [NotNull]
        public static String RES_TOK_3583
        {
            get { return RC.GetStr("RES_TOK_3583"); }
        }

        [NotNull]
        public static String RES_TOK_3584
        {
            get { return RC.GetStr("RES_TOK_3584"); }
        }

        [NotNull]
        public static String RES_TOK_3585
        {
            get { return RC.GetStr("RES_TOK_3585"); }
        }

        /// <summary>
        /// The [NotNull] mark states that callers may treat the result as non-null. Nothing in the
        /// getter checks or replaces the value, so that promise holds only as far as RC.GetStr
        /// keeps it.
        /// </summary>
        [NotNull]
        public static String RES_TOK_3586
        {
            get { return RC.GetStr("RES_TOK_3586"); }
        }

        [NotNull]
        public static String RES_TOK_3587
        {
            get { return RC.GetStr("RES_TOK_3587"); }
        }

        [NotNull]
        public static String RES_TOK_3588
        {
            get { return RC.GetStr("RES_TOK_3588"); }
        }

        [NotNull]
        public static String RES_TOK_3589
        {
            get { return RC.GetStr("RES_TOK_3589"); }
        }

        /// <summary>
        /// RES_TOK_359 follows 3589 and precedes 3590 for the same two string-order reasons. "3589"
        /// against "359" differs first at the third character, '8' before '9'. "359" is then a
        /// prefix of "3590", so it comes first.
        /// </summary>
        [NotNull]
        public static String RES_TOK_359
        {
            get { return RC.GetStr("RES_TOK_359"); }
        }

        [NotNull]
        public static String RES_TOK_3590
        {
            // Callers bind to the property name at compile time, so renaming RES_TOK_3590 breaks
            // every caller at build time. Changing only the literal changes which entry is
            // fetched, and callers keep compiling.
            get { return RC.GetStr("RES_TOK_3590"); }
        }

        [NotNull]
        public static String RES_TOK_3591
        {
            get { return RC.GetStr("RES_TOK_3591"); }
        }

        [NotNull]
        public static String RES_TOK_3592
        {
            get { return RC.GetStr("RES_TOK_3592"); }
        }

        [NotNull]
        public static String RES_TOK_3593
        {
            get { return RC.GetStr("RES_TOK_3593"); }
        }

        [NotNull]
        public static String RES_TOK_3594
        {
            get { return RC.GetStr("RES_TOK_3594"); }
        }

        [NotNull]
        public static String RES_TOK_3595
        {
            get { return RC.GetStr("RES_TOK_3595"); }
        }

        [NotNull]
        public static String RES_TOK_3596
        {
            get { return RC.GetStr("RES_TOK_3596"); }
        }

        [NotNull]
        public static String RES_TOK_3597
        {
            get { return RC.GetStr("RES_TOK_3597"); }
        }

        [NotNull]
        public static String RES_TOK_3598
        {
            get { return RC.GetStr("RES_TOK_3598"); }
        }

        [NotNull]
        public static String RES_TOK_3599
        {
            get { return RC.GetStr("RES_TOK_3599"); }
        }

        /// <summary>
        /// RES_TOK_36 follows RES_TOK_3599 because "3599" and "36" differ first at the second
        /// character, where '5' sorts before '6'. The two-digit key therefore closes out every key
        /// that begins with 35 and opens the block of keys that begin with 36.
        /// </summary>
        [NotNull]
        public static String RES_TOK_36
        {
            get { return RC.GetStr("RES_TOK_36"); }
        }

        /// <summary>
        /// RES_TOK_360 comes straight after RES_TOK_36 because "36" is a prefix of "360".
        /// RES_TOK_3600 then follows 360 by the same prefix rule.
        /// </summary>
        [NotNull]
        public static String RES_TOK_360
        {
            get { return RC.GetStr("RES_TOK_360"); }
        }

        [NotNull]
        public static String RES_TOK_3600
        {
            // From here the four-digit keys 3600 to 3609 run in plain numeric order, since strings
            // of equal length made only of digits sort ordinally the same way their numbers do.
            get { return RC.GetStr("RES_TOK_3600"); }
        }

        [NotNull]
        public static String RES_TOK_3601
        {
            get { return RC.GetStr("RES_TOK_3601"); }
        }

        [NotNull]
        public static String RES_TOK_3602
        {
            get { return RC.GetStr("RES_TOK_3602"); }
        }

        [NotNull]
        public static String RES_TOK_3603
        {
            get { return RC.GetStr("RES_TOK_3603"); }
        }

        [NotNull]
        public static String RES_TOK_3604
        {
            get { return RC.GetStr("RES_TOK_3604"); }
        }

        [NotNull]
        public static String RES_TOK_3605
        {
            get { return RC.GetStr("RES_TOK_3605"); }
        }

        [NotNull]
        public static String RES_TOK_3606
        {
            get { return RC.GetStr("RES_TOK_3606"); }
        }

        [NotNull]
        public static String RES_TOK_3607
        {
            get { return RC.GetStr("RES_TOK_3607"); }
        }

        [NotNull]
        public static String RES_TOK_3608
        {
            get { return RC.GetStr("RES_TOK_3608"); }
        }

        [NotNull]
        public static String RES_TOK_3609
        {
            get { return RC.GetStr("RES_TOK_3609"); }
        }

        /// <summary>
        /// Each three-digit key 36d is placed directly after 36(d-1)9. Here "3609" against "361"
        /// differs at the third character, '0' before '1', so RES_TOK_361 follows 3609 and comes
        /// before 3610.
        /// </summary>
        [NotNull]
        public static String RES_TOK_361
        {
            get { return RC.GetStr("RES_TOK_361"); }
        }

        [NotNull]
        public static String RES_TOK_3610
        {
            get { return RC.GetStr("RES_TOK_3610"); }
        }

        [NotNull]
        public static String RES_TOK_3611
        {
            get { return RC.GetStr("RES_TOK_3611"); }
        }

        [NotNull]
        public static String RES_TOK_3612
        {
            get { return RC.GetStr("RES_TOK_3612"); }
        }

        [NotNull]
        public static String RES_TOK_3613
        {
            get { return RC.GetStr("RES_TOK_3613"); }
        }

        [NotNull]
        public static String RES_TOK_3614
        {
            get { return RC.GetStr("RES_TOK_3614"); }
        }

        [NotNull]
        public static String RES_TOK_3615
        {
            get { return RC.GetStr("RES_TOK_3615"); }
        }

        [NotNull]
        public static String RES_TOK_3616
        {
            get { return RC.GetStr("RES_TOK_3616"); }
        }

        [NotNull]
        public static String RES_TOK_3617
        {
            get { return RC.GetStr("RES_TOK_3617"); }
        }

        [NotNull]
        public static String RES_TOK_3618
        {
            get { return RC.GetStr("RES_TOK_3618"); }
        }

        [NotNull]
        public static String RES_TOK_3619
        {
            get { return RC.GetStr("RES_TOK_3619"); }
        }

        /// <summary>
        /// Same placement rule as RES_TOK_361: "3619" sorts before "362" because '1' precedes '2'
        /// at the third character, so RES_TOK_362 separates the 361x keys from the 362x keys.
        /// </summary>
        [NotNull]
        public static String RES_TOK_362
        {
            get { return RC.GetStr("RES_TOK_362"); }
        }

        [NotNull]
        public static String RES_TOK_3620
        {
            get { return RC.GetStr("RES_TOK_3620"); }
        }

        [NotNull]
        public static String RES_TOK_3621
        {
            get { return RC.GetStr("RES_TOK_3621"); }
        }

        [NotNull]
        public static String RES_TOK_3622
        {
            get { return RC.GetStr("RES_TOK_3622"); }
        }

        [NotNull]
        public static String RES_TOK_3623
        {
            get { return RC.GetStr("RES_TOK_3623"); }
        }

        [NotNull]
        public static String RES_TOK_3624
        {
            get { return RC.GetStr("RES_TOK_3624"); }
        }

        [NotNull]
        public static String RES_TOK_3625
        {
            get { return RC.GetStr("RES_TOK_3625"); }
        }

        [NotNull]
        public static String RES_TOK_3626
        {
            get { return RC.GetStr("RES_TOK_3626"); }
        }

        [NotNull]
        public static String RES_TOK_3627
        {
            get { return RC.GetStr("RES_TOK_3627"); }
        }

        [NotNull]
        public static String RES_TOK_3628
        {
            get { return RC.GetStr("RES_TOK_3628"); }
        }

        [NotNull]
        public static String RES_TOK_3629
        {
            get { return RC.GetStr("RES_TOK_3629"); }
        }

        [NotNull]
        public static String RES_TOK_363
        {
            // Like every getter here, this one passes a compile-time constant key, so the lookup
            // key cannot vary at run time. Any variation in the returned text comes from RC alone.
            get { return RC.GetStr("RES_TOK_363"); }
        }

        [NotNull]
        public static String RES_TOK_3630
        {
            get { return RC.GetStr("RES_TOK_3630"); }
        }

        [NotNull]
        public static String RES_TOK_3631
        {
            get { return RC.GetStr("RES_TOK_3631"); }
        }

        [NotNull]
        public static String RES_TOK_3632
        {
            get { return RC.GetStr("RES_TOK_3632"); }
        }

        [NotNull]
        public static String RES_TOK_3633
        {
            get { return RC.GetStr("RES_TOK_3633"); }
        }

        [NotNull]
        public static String RES_TOK_3634
        {
            get { return RC.GetStr("RES_TOK_3634"); }
        }

        [NotNull]
        public static String RES_TOK_3635
        {
            get { return RC.GetStr("RES_TOK_3635"); }
        }

        [NotNull]
        public static String RES_TOK_3636
        {
            get { return RC.GetStr("RES_TOK_3636"); }
        }

        [NotNull]
        public static String RES_TOK_3637
        {
            get { return RC.GetStr("RES_TOK_3637"); }
        }

        [NotNull]
        public static String RES_TOK_3638
        {
            get { return RC.GetStr("RES_TOK_3638"); }
        }

        [NotNull]
        public static String RES_TOK_3639
        {
            get { return RC.GetStr("RES_TOK_3639"); }
        }

        [NotNull]
        public static String RES_TOK_364
        {
            get { return RC.GetStr("RES_TOK_364"); }
        }

        [NotNull]
        public static String RES_TOK_3640
        {
            get { return RC.GetStr("RES_TOK_3640"); }
        }

        [NotNull]
        public static String RES_TOK_3641
        {
            get { return RC.GetStr("RES_TOK_3641"); }
        }

        [NotNull]
        public static String RES_TOK_3642
        {
            get { return RC.GetStr("RES_TOK_3642"); }
        }

        [NotNull]
        public static String RES_TOK_3643
        {
            get { return RC.GetStr("RES_TOK_3643"); }
        }

        [NotNull]
        public static String RES_TOK_3644
        {
            get { return RC.GetStr("RES_TOK_3644"); }
        }

        [NotNull]
        public static String RES_TOK_3645
        {
            get { return RC.GetStr("RES_TOK_3645"); }
        }

        [NotNull]
        public static String RES_TOK_3646
        {
            get { return RC.GetStr("RES_TOK_3646"); }
        }

        [NotNull]
        public static String RES_TOK_3647
        {
            get { return RC.GetStr("RES_TOK_3647"); }
        }

        [NotNull]
        public static String RES_TOK_3648
        {
            get { return RC.GetStr("RES_TOK_3648"); }
        }

        [NotNull]
        public static String RES_TOK_3649
        {
            get { return RC.GetStr("RES_TOK_3649"); }
        }

        /// <summary>
        /// RES_TOK_365 follows 3649 and heads the 365x block. This pattern is what a maintainer
        /// must follow when adding a key in this range, for example a new three-digit key would go
        /// immediately before its four-digit siblings.
        /// </summary>
        [NotNull]
        public static String RES_TOK_365
        {
            get { return RC.GetStr("RES_TOK_365"); }
        }

        [NotNull]
        public static String RES_TOK_3650
        {
            get { return RC.GetStr("RES_TOK_3650"); }
        }

        [NotNull]
        public static String RES_TOK_3651
        {
            get { return RC.GetStr("RES_TOK_3651"); }
        }

        [NotNull]
        public static String RES_TOK_3652
        {
            get { return RC.GetStr("RES_TOK_3652"); }
        }

        [NotNull]
        public static String RES_TOK_3653
        {
            get { return RC.GetStr("RES_TOK_3653"); }
        }

        [NotNull]
        public static String RES_TOK_3654
        {
            get { return RC.GetStr("RES_TOK_3654"); }
        }

        [NotNull]
        public static String RES_TOK_3655
        {
            get { return RC.GetStr("RES_TOK_3655"); }
        }

        [NotNull]
        public static String RES_TOK_3656
        {
            get { return RC.GetStr("RES_TOK_3656"); }
        }

        [NotNull]
        public static String RES_TOK_3657
        {
            get { return RC.GetStr("RES_TOK_3657"); }
        }

        [NotNull]
        public static String RES_TOK_3658
        {
            get { return RC.GetStr("RES_TOK_3658"); }
        }

        [NotNull]
        public static String RES_TOK_3659
        {
            get { return RC.GetStr("RES_TOK_3659"); }
        }

        [NotNull]
        public static String RES_TOK_366
        {
            get { return RC.GetStr("RES_TOK_366"); }
        }

        [NotNull]
        public static String RES_TOK_3660
        {
            get { return RC.GetStr("RES_TOK_3660"); }
        }

        [NotNull]
        public static String RES_TOK_3661
        {
            get { return RC.GetStr("RES_TOK_3661"); }
        }

        [NotNull]
        public static String RES_TOK_3662
        {
            get { return RC.GetStr("RES_TOK_3662"); }
        }

        [NotNull]
        public static String RES_TOK_3663
        {
            get { return RC.GetStr("RES_TOK_3663"); }
        }

        [NotNull]
        public static String RES_TOK_3664
        {
            get { return RC.GetStr("RES_TOK_3664"); }
        }

        [NotNull]
        public static String RES_TOK_3665
        {
            get { return RC.GetStr("RES_TOK_3665"); }
        }

        [NotNull]
        public static String RES_TOK_3666
        {
            get { return RC.GetStr("RES_TOK_3666"); }
        }

        [NotNull]
        public static String RES_TOK_3667
        {
            // Getters have no side effects in this class, so reading a property such as
            // RES_TOK_3667 only to test whether RC knows the key leaves nothing changed here. The
            // outcome for an unknown key rests entirely on RC.GetStr.
            get { return RC.GetStr("RES_TOK_3667"); }
        }

        [NotNull]
        public static String RES_TOK_3668
        {
            get { return RC.GetStr("RES_TOK_3668"); }
        }

        [NotNull]
        public static String RES_TOK_3669
        {
            get { return RC.GetStr("RES_TOK_3669"); }
        }

        [NotNull]
        public static String RES_TOK_367
        {
            get { return RC.GetStr("RES_TOK_367"); }
        }

        [NotNull]
        public static String RES_TOK_3670
        {
            get { return RC.GetStr("RES_TOK_3670"); }
        }

        [NotNull]
        public static String RES_TOK_3671
        {
            get { return RC.GetStr("RES_TOK_3671"); }
        }

        [NotNull]
        public static String RES_TOK_3672
        {
            get { return RC.GetStr("RES_TOK_3672"); }
        }

        [NotNull]
        public static String RES_TOK_3673
        {
            get { return RC.GetStr("RES_TOK_3673"); }
        }

        [NotNull]
        public static String RES_TOK_3674
        {
            get { return RC.GetStr("RES_TOK_3674"); }
        }

        [NotNull]
        public static String RES_TOK_3675
        {
            get { return RC.GetStr("RES_TOK_3675"); }
        }

        [NotNull]
        public static String RES_TOK_3676
        {
            get { return RC.GetStr("RES_TOK_3676"); }
        }

        [NotNull]
        public static String RES_TOK_3677
        {
            get { return RC.GetStr("RES_TOK_3677"); }
        }

        [NotNull]
        public static String RES_TOK_3678
        {
            get { return RC.GetStr("RES_TOK_3678"); }
        }

        [NotNull]
        public static String RES_TOK_3679
        {
            get { return RC.GetStr("RES_TOK_3679"); }
        }

        [NotNull]
        public static String RES_TOK_368
        {
            get { return RC.GetStr("RES_TOK_368"); }
        }

        [NotNull]
        public static String RES_TOK_3680
        {
            get { return RC.GetStr("RES_TOK_3680"); }
        }

        [NotNull]
        public static String RES_TOK_3681
        {
            get { return RC.GetStr("RES_TOK_3681"); }
        }

        [NotNull]
        public static String RES_TOK_3682
        {
            get { return RC.GetStr("RES_TOK_3682"); }
        }

        [NotNull]
        public static String RES_TOK_3683
        {
            get { return RC.GetStr("RES_TOK_3683"); }
        }

        [NotNull]
        public static String RES_TOK_3684
        {
            get { return RC.GetStr("RES_TOK_3684"); }
        }

        [NotNull]
        public static String RES_TOK_3685
        {
            get { return RC.GetStr("RES_TOK_3685"); }
        }

        [NotNull]
        public static String RES_TOK_3686
        {
            get { return RC.GetStr("RES_TOK_3686"); }
        }

        [NotNull]
        public static String RES_TOK_3687
        {
            get { return RC.GetStr("RES_TOK_3687"); }
        }

        [NotNull]
        public static String RES_TOK_3688
        {
            get { return RC.GetStr("RES_TOK_3688"); }
        }

        [NotNull]
        public static String RES_TOK_3689
        {
            get { return RC.GetStr("RES_TOK_3689"); }
        }

        /// <summary>
        /// RES_TOK_369 follows 3689 because '8' sorts before '9' at the third character, and it
        /// precedes 3690 by the prefix rule. This is the last three-digit key that begins with 36.
        /// </summary>
        [NotNull]
        public static String RES_TOK_369
        {
            get { return RC.GetStr("RES_TOK_369"); }
        }

        [NotNull]
        public static String RES_TOK_3690
        {
            get { return RC.GetStr("RES_TOK_3690"); }
        }

        [NotNull]
        public static String RES_TOK_3691
        {
            get { return RC.GetStr("RES_TOK_3691"); }
        }

        [NotNull]
        public static String RES_TOK_3692
        {
            get { return RC.GetStr("RES_TOK_3692"); }
        }

        [NotNull]
        public static String RES_TOK_3693
        {
            get { return RC.GetStr("RES_TOK_3693"); }
        }

        [NotNull]
        public static String RES_TOK_3694
        {
            get { return RC.GetStr("RES_TOK_3694"); }
        }

        [NotNull]
        public static String RES_TOK_3695
        {
            get { return RC.GetStr("RES_TOK_3695"); }
        }

        [NotNull]
        public static String RES_TOK_3696
        {
            get { return RC.GetStr("RES_TOK_3696"); }
        }

        [NotNull]
        public static String RES_TOK_3697
        {
            get { return RC.GetStr("RES_TOK_3697"); }
        }

        [NotNull]
        public static String RES_TOK_3698
        {
            get { return RC.GetStr("RES_TOK_3698"); }
        }

        [NotNull]
        public static String RES_TOK_3699
        {
            get { return RC.GetStr("RES_TOK_3699"); }
        }

        /// <summary>
        /// RES_TOK_37 follows RES_TOK_3699 because "3699" and "37" differ at the second character,
        /// '6' before '7'. Just as RES_TOK_36 did for the 36 keys, this two-digit key marks the
        /// start of all keys beginning with 37.
        /// </summary>
        [NotNull]
        public static String RES_TOK_37
        {
            get { return RC.GetStr("RES_TOK_37"); }
        }

        /// <summary>
        /// RES_TOK_370 sits between 37 and 3700 by the prefix rule. "37" is a prefix of "370",
        /// which in turn is a prefix of "3700".
        /// </summary>
        [NotNull]
        public static String RES_TOK_370
        {
            get { return RC.GetStr("RES_TOK_370"); }
        }

        [NotNull]
        public static String RES_TOK_3700
        {
            get { return RC.GetStr("RES_TOK_3700"); }
        }

        [NotNull]
        public static String RES_TOK_3701
        {
            get { return RC.GetStr("RES_TOK_3701"); }
        }

        [NotNull]
        public static String RES_TOK_3702
        {
            get { return RC.GetStr("RES_TOK_3702"); }
        }

        [NotNull]
        public static String RES_TOK_3703
        {
            get { return RC.GetStr("RES_TOK_3703"); }
        }

        [NotNull]
        public static String RES_TOK_3704
        {
            get { return RC.GetStr("RES_TOK_3704"); }
        }

        [NotNull]
        public static String RES_TOK_3705
        {
            get { return RC.GetStr("RES_TOK_3705"); }
        }

        [NotNull]
        public static String RES_TOK_3706
        {
            get { return RC.GetStr("RES_TOK_3706"); }
        }

        [NotNull]
        public static String RES_TOK_3707
        {
            get { return RC.GetStr("RES_TOK_3707"); }
        }

        [NotNull]
        public static String RES_TOK_3708
        {
            get { return RC.GetStr("RES_TOK_3708"); }
        }

        [NotNull]
        public static String RES_TOK_3709
        {
            get { return RC.GetStr("RES_TOK_3709"); }
        }

        /// <summary>
        /// RES_TOK_371 follows 3709 because '0' sorts before '1' at the third character, the same
        /// step seen at RES_TOK_361, now in the 37 block.
        /// </summary>
        [NotNull]
        public static String RES_TOK_371
        {
            get { return RC.GetStr("RES_TOK_371"); }
        }

        [NotNull]
        public static String RES_TOK_3710
        {
            get { return RC.GetStr("RES_TOK_3710"); }
        }

        [NotNull]
        public static String RES_TOK_3711
        {
            get { return RC.GetStr("RES_TOK_3711"); }
        }

        [NotNull]
        public static String RES_TOK_3712
        {
            get { return RC.GetStr("RES_TOK_3712"); }
        }

        [NotNull]
        public static String RES_TOK_3713
        {
            get { return RC.GetStr("RES_TOK_3713"); }
        }

        [NotNull]
        public static String RES_TOK_3714
        {
            get { return RC.GetStr("RES_TOK_3714"); }
        }

        [NotNull]
        public static String RES_TOK_3715
        {
            get { return RC.GetStr("RES_TOK_3715"); }
        }

        [NotNull]
        public static String RES_TOK_3716
        {
            get { return RC.GetStr("RES_TOK_3716"); }
        }

        [NotNull]
        public static String RES_TOK_3717
        {
            get { return RC.GetStr("RES_TOK_3717"); }
        }

        [NotNull]
        public static String RES_TOK_3718
        {
            get { return RC.GetStr("RES_TOK_3718"); }
        }

        [NotNull]
        public static String RES_TOK_3719
        {
            get { return RC.GetStr("RES_TOK_3719"); }
        }

        [NotNull]
        public static String RES_TOK_372
        {
            get { return RC.GetStr("RES_TOK_372"); }
        }

        [NotNull]
        public static String RES_TOK_3720
        {
            // The property is static on a static class, so callers write RS.RES_TOK_3720 with no
            // instance. There is no constructor in this class that must run first.
            get { return RC.GetStr("RES_TOK_3720"); }
        }

        [NotNull]
        public static String RES_TOK_3721
        {
            get { return RC.GetStr("RES_TOK_3721"); }
        }

        [NotNull]
        public static String RES_TOK_3722
        {
            get { return RC.GetStr("RES_TOK_3722"); }
        }

        [NotNull]
        public static String RES_TOK_3723
        {
            get { return RC.GetStr("RES_TOK_3723"); }
        }

        [NotNull]
        public static String RES_TOK_3724
        {
            get { return RC.GetStr("RES_TOK_3724"); }
        }

        [NotNull]
        public static String RES_TOK_3725
        {
            get { return RC.GetStr("RES_TOK_3725"); }
        }

        [NotNull]
        public static String RES_TOK_3726
        {
            get { return RC.GetStr("RES_TOK_3726"); }
        }

        [NotNull]
        public static String RES_TOK_3727
        {
            get { return RC.GetStr("RES_TOK_3727"); }
        }

        [NotNull]
        public static String RES_TOK_3728
        {
            get { return RC.GetStr("RES_TOK_3728"); }
        }

        [NotNull]
        public static String RES_TOK_3729
        {
            get { return RC.GetStr("RES_TOK_3729"); }
        }

        /// <summary>
        /// RES_TOK_373 splits the 372x keys from the 373x keys. "3729" sorts before "373" because
        /// '2' precedes '3' at the third character.
        /// </summary>
        [NotNull]
        public static String RES_TOK_373
        {
            get { return RC.GetStr("RES_TOK_373"); }
        }

        [NotNull]
        public static String RES_TOK_3730
        {
            get { return RC.GetStr("RES_TOK_3730"); }
        }

        [NotNull]
        public static String RES_TOK_3731
        {
            get { return RC.GetStr("RES_TOK_3731"); }
        }

        [NotNull]
        public static String RES_TOK_3732
        {
            get { return RC.GetStr("RES_TOK_3732"); }
        }

        [NotNull]
        public static String RES_TOK_3733
        {
            get { return RC.GetStr("RES_TOK_3733"); }
        }

        [NotNull]
        public static String RES_TOK_3734
        {
            get { return RC.GetStr("RES_TOK_3734"); }
        }

        [NotNull]
        public static String RES_TOK_3735
        {
            get { return RC.GetStr("RES_TOK_3735"); }
        }

        [NotNull]
        public static String RES_TOK_3736
        {
            get { return RC.GetStr("RES_TOK_3736"); }
        }

        [NotNull]
        public static String RES_TOK_3737
        {
            get { return RC.GetStr("RES_TOK_3737"); }
        }

        [NotNull]
        public static String RES_TOK_3738
        {
            get { return RC.GetStr("RES_TOK_3738"); }
        }

        [NotNull]
        public static String RES_TOK_3739
        {
            get { return RC.GetStr("RES_TOK_3739"); }
        }

        /// <summary>
        /// RES_TOK_374 follows 3739 and heads the 374x block under the same third-character
        /// comparison, '3' before '4'.
        /// </summary>
        [NotNull]
        public static String RES_TOK_374
        {
            get { return RC.GetStr("RES_TOK_374"); }
        }

        [NotNull]
        public static String RES_TOK_3740
        {
            get { return RC.GetStr("RES_TOK_3740"); }
        }

        [NotNull]
        public static String RES_TOK_3741
        {
            get { return RC.GetStr("RES_TOK_3741"); }
        }

        [NotNull]
        public static String RES_TOK_3742
        {
            get { return RC.GetStr("RES_TOK_3742"); }
        }

        [NotNull]
        public static String RES_TOK_3743
        {
            get { return RC.GetStr("RES_TOK_3743"); }
        }

        [NotNull]
        public static String RES_TOK_3744
        {
            get { return RC.GetStr("RES_TOK_3744"); }
        }

        [NotNull]
        public static String RES_TOK_3745
        {
            get { return RC.GetStr("RES_TOK_3745"); }
        }

        [NotNull]
        public static String RES_TOK_3746
        {
            get { return RC.GetStr("RES_TOK_3746"); }
        }

        [NotNull]
        public static String RES_TOK_3747
        {
            get { return RC.GetStr("RES_TOK_3747"); }
        }

        [NotNull]
        public static String RES_TOK_3748
        {
            get { return RC.GetStr("RES_TOK_3748"); }
        }

        [NotNull]
        public static String RES_TOK_3749
        {
            get { return RC.GetStr("RES_TOK_3749"); }
        }

        /// <summary>
        /// RES_TOK_375 is the last three-digit key covered here. It follows 3749 since '4' sorts
        /// before '5' at the third character, and the final run 3750 to 3759 follows it by the
        /// prefix rule.
        /// </summary>
        [NotNull]
        public static String RES_TOK_375
        {
            get { return RC.GetStr("RES_TOK_375"); }
        }

        [NotNull]
        public static String RES_TOK_3750
        {
            get { return RC.GetStr("RES_TOK_3750"); }
        }

        [NotNull]
        public static String RES_TOK_3751
        {
            get { return RC.GetStr("RES_TOK_3751"); }
        }

        [NotNull]
        public static String RES_TOK_3752
        {
            get { return RC.GetStr("RES_TOK_3752"); }
        }

        [NotNull]
        public static String RES_TOK_3753
        {
            get { return RC.GetStr("RES_TOK_3753"); }
        }

        [NotNull]
        public static String RES_TOK_3754
        {
            get { return RC.GetStr("RES_TOK_3754"); }
        }

        [NotNull]
        public static String RES_TOK_3755
        {
            get { return RC.GetStr("RES_TOK_3755"); }
        }

        [NotNull]
        public static String RES_TOK_3756
        {
            get { return RC.GetStr("RES_TOK_3756"); }
        }

        [NotNull]
        public static String RES_TOK_3757
        {
            get { return RC.GetStr("RES_TOK_3757"); }
        }

        [NotNull]
        public static String RES_TOK_3758
        {
            get { return RC.GetStr("RES_TOK_3758"); }
        }

        /// <summary>
        /// RES_TOK_3759 is the highest key covered. Continuing the same order, a key 376 would come
        /// after it, since "3759" and "376" differ at the third character where '5' precedes '6',
        /// and 3760 would then follow 376 as its prefix extension.
        /// </summary>
        [NotNull]
        public static String RES_TOK_3759
        {
            // The final getter behaves like every other one: a single call to RC.GetStr with its
            // own name as the key, no stored value and no null check, and any exception from RC
            // passes through to the caller.
            get { return RC.GetStr("RES_TOK_3759"); }
        }
    }
}
