/*
 * Exposes report text entries as read-only static string properties on RS, one property per key.
 * Each getter passes a string literal matching its own property name to RC.GetStr and returns that
 * call's result unchanged, with no formatting, trimming or fallback added here. Nothing is stored
 * in these members, so every read makes a fresh call, and no getter depends on another, so there
 * is no call order to keep. The properties follow ordinal text order of their names rather than
 * numeric order, which is why shorter keys such as RES_TOK_249, RES_TOK_25 and RES_TOK_26 appear
 * among the four-digit ones.
 */
using Core.Sys;

namespace Core.Rpt.Res
{
    public static partial class RS
    {
        /// <summary>
        /// [NotNull] declares the returned string as non-null to callers and analyzers. The getter
        /// does no null check of its own, so that promise depends on what RC.GetStr returns for
        /// this key.
        /// </summary>
        [NotNull]
        public static string RES_TOK_2484
        {
            // The key is a literal and is not taken from the property name. Renaming the property
            // keeps the lookup on "RES_TOK_2484", and editing only the literal changes which entry
            // is read under the unchanged name. Every getter shown keeps the two identical, and a
            // new or edited entry needs the same match.
            get { return RC.GetStr("RES_TOK_2484"); }
        }

        [NotNull]
        public static string RES_TOK_2485
        {
            get { return RC.GetStr("RES_TOK_2485"); }
        }

        [NotNull]
        public static string RES_TOK_2486
        {
            get { return RC.GetStr("RES_TOK_2486"); }
        }

        [NotNull]
        public static string RES_TOK_2487
        {
            get { return RC.GetStr("RES_TOK_2487"); }
        }

        [NotNull]
        public static string RES_TOK_2488
        {
            get { return RC.GetStr("RES_TOK_2488"); }
        }

        [NotNull]
        public static string RES_TOK_2489
        {
            get { return RC.GetStr("RES_TOK_2489"); }
        }

        /// <summary>
        /// Ordinal placement: "RES_TOK_2489" and "RES_TOK_249" share "RES_TOK_24", and then '8'
        /// &lt; '9', so 2489 comes first. "RES_TOK_249" is a prefix of "RES_TOK_2490", and a prefix
        /// sorts before any longer name that extends it, so 249 lands directly between them.
        /// </summary>
        [NotNull]
        public static string RES_TOK_249
        {
            get { return RC.GetStr("RES_TOK_249"); }
        }

        [NotNull]
        public static string RES_TOK_2490
        {
            get { return RC.GetStr("RES_TOK_2490"); }
        }

        [NotNull]
        public static string RES_TOK_2491
        {
            get { return RC.GetStr("RES_TOK_2491"); }
        }

        [NotNull]
        public static string RES_TOK_2492
        {
            get { return RC.GetStr("RES_TOK_2492"); }
        }

        [NotNull]
        public static string RES_TOK_2493
        {
            get { return RC.GetStr("RES_TOK_2493"); }
        }

        [NotNull]
        public static string RES_TOK_2494
        {
            get { return RC.GetStr("RES_TOK_2494"); }
        }

        [NotNull]
        public static string RES_TOK_2495
        {
            get { return RC.GetStr("RES_TOK_2495"); }
        }

        [NotNull]
        public static string RES_TOK_2496
        {
            get { return RC.GetStr("RES_TOK_2496"); }
        }

        [NotNull]
        public static string RES_TOK_2497
        {
            get { return RC.GetStr("RES_TOK_2497"); }
        }

        [NotNull]
        public static string RES_TOK_2498
        {
            get { return RC.GetStr("RES_TOK_2498"); }
        }

        [NotNull]
        public static string RES_TOK_2499
        {
            get { return RC.GetStr("RES_TOK_2499"); }
        }

        /// <summary>
        /// Comparing "RES_TOK_2499" with "RES_TOK_25", the first differing characters after
        /// "RES_TOK_2" are '4' and '5'. Every 24-prefixed name therefore sorts ahead of 25,
        /// regardless of length.
        /// </summary>
        [NotNull]
        public static string RES_TOK_25
        {
            get { return RC.GetStr("RES_TOK_25"); }
        }

        /// <summary>
        /// "RES_TOK_25" is a prefix of "RES_TOK_250", which in turn is a prefix of "RES_TOK_2500".
        /// By the prefix-first rule the run is 25, 250, 2500, 2501, and so on.
        /// </summary>
        [NotNull]
        public static string RES_TOK_250
        {
            get { return RC.GetStr("RES_TOK_250"); }
        }

        [NotNull]
        public static string RES_TOK_2500
        {
            get { return RC.GetStr("RES_TOK_2500"); }
        }

        [NotNull]
        public static string RES_TOK_2501
        {
            get { return RC.GetStr("RES_TOK_2501"); }
        }

        [NotNull]
        public static string RES_TOK_2502
        {
            get { return RC.GetStr("RES_TOK_2502"); }
        }

        [NotNull]
        public static string RES_TOK_2503
        {
            get { return RC.GetStr("RES_TOK_2503"); }
        }

        [NotNull]
        public static string RES_TOK_2504
        {
            get { return RC.GetStr("RES_TOK_2504"); }
        }

        [NotNull]
        public static string RES_TOK_2505
        {
            get { return RC.GetStr("RES_TOK_2505"); }
        }

        [NotNull]
        public static string RES_TOK_2506
        {
            get { return RC.GetStr("RES_TOK_2506"); }
        }

        [NotNull]
        public static string RES_TOK_2507
        {
            get { return RC.GetStr("RES_TOK_2507"); }
        }

        [NotNull]
        public static string RES_TOK_2508
        {
            get { return RC.GetStr("RES_TOK_2508"); }
        }

        [NotNull]
        public static string RES_TOK_2509
        {
            get { return RC.GetStr("RES_TOK_2509"); }
        }

        /// <summary>
        /// "RES_TOK_2509" and "RES_TOK_251" first differ after "RES_TOK_25", where '0' &lt; '1'. So
        /// 251 follows the whole 250x run and comes before 2510, of which it is a prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_251
        {
            get { return RC.GetStr("RES_TOK_251"); }
        }

        [NotNull]
        public static string RES_TOK_2510
        {
            get { return RC.GetStr("RES_TOK_2510"); }
        }

        [NotNull]
        public static string RES_TOK_2511
        {
            get { return RC.GetStr("RES_TOK_2511"); }
        }

        [NotNull]
        public static string RES_TOK_2512
        {
            get { return RC.GetStr("RES_TOK_2512"); }
        }

        [NotNull]
        public static string RES_TOK_2513
        {
            get { return RC.GetStr("RES_TOK_2513"); }
        }

        [NotNull]
        public static string RES_TOK_2514
        {
            get { return RC.GetStr("RES_TOK_2514"); }
        }

        [NotNull]
        public static string RES_TOK_2515
        {
            get { return RC.GetStr("RES_TOK_2515"); }
        }

        [NotNull]
        public static string RES_TOK_2516
        {
            get { return RC.GetStr("RES_TOK_2516"); }
        }

        [NotNull]
        public static string RES_TOK_2517
        {
            get { return RC.GetStr("RES_TOK_2517"); }
        }

        [NotNull]
        public static string RES_TOK_2518
        {
            get { return RC.GetStr("RES_TOK_2518"); }
        }

        [NotNull]
        public static string RES_TOK_2519
        {
            get { return RC.GetStr("RES_TOK_2519"); }
        }

        /// <summary>
        /// The same rule places 252 after 2519: past "RES_TOK_25" the characters compare '1' &lt;
        /// '2'. After that, "RES_TOK_252" is a prefix of "RES_TOK_2520".
        /// </summary>
        [NotNull]
        public static string RES_TOK_252
        {
            get { return RC.GetStr("RES_TOK_252"); }
        }

        [NotNull]
        public static string RES_TOK_2520
        {
            get { return RC.GetStr("RES_TOK_2520"); }
        }

        [NotNull]
        public static string RES_TOK_2521
        {
            get { return RC.GetStr("RES_TOK_2521"); }
        }

        [NotNull]
        public static string RES_TOK_2522
        {
            get { return RC.GetStr("RES_TOK_2522"); }
        }

        [NotNull]
        public static string RES_TOK_2523
        {
            get { return RC.GetStr("RES_TOK_2523"); }
        }

        [NotNull]
        public static string RES_TOK_2524
        {
            get { return RC.GetStr("RES_TOK_2524"); }
        }

        [NotNull]
        public static string RES_TOK_2525
        {
            get { return RC.GetStr("RES_TOK_2525"); }
        }

        [NotNull]
        public static string RES_TOK_2526
        {
            get { return RC.GetStr("RES_TOK_2526"); }
        }

        [NotNull]
        public static string RES_TOK_2527
        {
            get { return RC.GetStr("RES_TOK_2527"); }
        }

        [NotNull]
        public static string RES_TOK_2528
        {
            get { return RC.GetStr("RES_TOK_2528"); }
        }

        [NotNull]
        public static string RES_TOK_2529
        {
            get { return RC.GetStr("RES_TOK_2529"); }
        }

        /// <summary>
        /// 253 follows 2529 ('2' &lt; '3' after "RES_TOK_25") and precedes 2530, of which it is a
        /// prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_253
        {
            get { return RC.GetStr("RES_TOK_253"); }
        }

        [NotNull]
        public static string RES_TOK_2530
        {
            get { return RC.GetStr("RES_TOK_2530"); }
        }

        [NotNull]
        public static string RES_TOK_2531
        {
            get { return RC.GetStr("RES_TOK_2531"); }
        }

        [NotNull]
        public static string RES_TOK_2532
        {
            get { return RC.GetStr("RES_TOK_2532"); }
        }

        [NotNull]
        public static string RES_TOK_2533
        {
            get { return RC.GetStr("RES_TOK_2533"); }
        }

        [NotNull]
        public static string RES_TOK_2534
        {
            get { return RC.GetStr("RES_TOK_2534"); }
        }

        [NotNull]
        public static string RES_TOK_2535
        {
            get { return RC.GetStr("RES_TOK_2535"); }
        }

        [NotNull]
        public static string RES_TOK_2536
        {
            get { return RC.GetStr("RES_TOK_2536"); }
        }

        [NotNull]
        public static string RES_TOK_2537
        {
            get { return RC.GetStr("RES_TOK_2537"); }
        }

        [NotNull]
        public static string RES_TOK_2538
        {
            get { return RC.GetStr("RES_TOK_2538"); }
        }

        [NotNull]
        public static string RES_TOK_2539
        {
            get { return RC.GetStr("RES_TOK_2539"); }
        }

        /// <summary>
        /// 254 sits between 2539 and 2540: '3' &lt; '4' decides the first comparison, and the
        /// prefix rule decides the second.
        /// </summary>
        [NotNull]
        public static string RES_TOK_254
        {
            get { return RC.GetStr("RES_TOK_254"); }
        }

        [NotNull]
        public static string RES_TOK_2540
        {
            get { return RC.GetStr("RES_TOK_2540"); }
        }

        [NotNull]
        public static string RES_TOK_2541
        {
            get { return RC.GetStr("RES_TOK_2541"); }
        }

        [NotNull]
        public static string RES_TOK_2542
        {
            get { return RC.GetStr("RES_TOK_2542"); }
        }

        [NotNull]
        public static string RES_TOK_2543
        {
            get { return RC.GetStr("RES_TOK_2543"); }
        }

        [NotNull]
        public static string RES_TOK_2544
        {
            get { return RC.GetStr("RES_TOK_2544"); }
        }

        [NotNull]
        public static string RES_TOK_2545
        {
            get { return RC.GetStr("RES_TOK_2545"); }
        }

        [NotNull]
        public static string RES_TOK_2546
        {
            get { return RC.GetStr("RES_TOK_2546"); }
        }

        [NotNull]
        public static string RES_TOK_2547
        {
            get { return RC.GetStr("RES_TOK_2547"); }
        }

        [NotNull]
        public static string RES_TOK_2548
        {
            get { return RC.GetStr("RES_TOK_2548"); }
        }

        [NotNull]
        public static string RES_TOK_2549
        {
            get { return RC.GetStr("RES_TOK_2549"); }
        }

        /// <summary>
        /// 255 follows 2549 and precedes 2550. A maintainer looking for a three-digit key should
        /// search in this interleaved position rather than near the file's top.
        /// </summary>
        [NotNull]
        public static string RES_TOK_255
        {
            get { return RC.GetStr("RES_TOK_255"); }
        }

        [NotNull]
        public static string RES_TOK_2550
        {
            get { return RC.GetStr("RES_TOK_2550"); }
        }

        [NotNull]
        public static string RES_TOK_2551
        {
            get { return RC.GetStr("RES_TOK_2551"); }
        }

        [NotNull]
        public static string RES_TOK_2552
        {
            get { return RC.GetStr("RES_TOK_2552"); }
        }

        [NotNull]
        public static string RES_TOK_2553
        {
            get { return RC.GetStr("RES_TOK_2553"); }
        }

        [NotNull]
        public static string RES_TOK_2554
        {
            get { return RC.GetStr("RES_TOK_2554"); }
        }

        [NotNull]
        public static string RES_TOK_2555
        {
            get { return RC.GetStr("RES_TOK_2555"); }
        }

        [NotNull]
        public static string RES_TOK_2556
        {
            get { return RC.GetStr("RES_TOK_2556"); }
        }

        [NotNull]
        public static string RES_TOK_2557
        {
            get { return RC.GetStr("RES_TOK_2557"); }
        }

        [NotNull]
        public static string RES_TOK_2558
        {
            get { return RC.GetStr("RES_TOK_2558"); }
        }

        [NotNull]
        public static string RES_TOK_2559
        {
            get { return RC.GetStr("RES_TOK_2559"); }
        }

        /// <summary>
        /// 256 is placed after 2559 because '5' &lt; '6' after "RES_TOK_25". It comes before 2560
        /// because it is that name's prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_256
        {
            get { return RC.GetStr("RES_TOK_256"); }
        }

        [NotNull]
        public static string RES_TOK_2560
        {
            get { return RC.GetStr("RES_TOK_2560"); }
        }

        [NotNull]
        public static string RES_TOK_2561
        {
            get { return RC.GetStr("RES_TOK_2561"); }
        }

        [NotNull]
        public static string RES_TOK_2562
        {
            get { return RC.GetStr("RES_TOK_2562"); }
        }

        [NotNull]
        public static string RES_TOK_2563
        {
            get { return RC.GetStr("RES_TOK_2563"); }
        }

        [NotNull]
        public static string RES_TOK_2564
        {
            get { return RC.GetStr("RES_TOK_2564"); }
        }

        [NotNull]
        public static string RES_TOK_2565
        {
            get { return RC.GetStr("RES_TOK_2565"); }
        }

        [NotNull]
        public static string RES_TOK_2566
        {
            get { return RC.GetStr("RES_TOK_2566"); }
        }

        [NotNull]
        public static string RES_TOK_2567
        {
            get { return RC.GetStr("RES_TOK_2567"); }
        }

        [NotNull]
        public static string RES_TOK_2568
        {
            get { return RC.GetStr("RES_TOK_2568"); }
        }

        [NotNull]
        public static string RES_TOK_2569
        {
            get { return RC.GetStr("RES_TOK_2569"); }
        }

        /// <summary>
        /// 257 falls between 2569 and 2570 by the same two comparisons used for 256.
        /// </summary>
        [NotNull]
        public static string RES_TOK_257
        {
            get { return RC.GetStr("RES_TOK_257"); }
        }

        [NotNull]
        public static string RES_TOK_2570
        {
            get { return RC.GetStr("RES_TOK_2570"); }
        }

        [NotNull]
        public static string RES_TOK_2571
        {
            get { return RC.GetStr("RES_TOK_2571"); }
        }

        [NotNull]
        public static string RES_TOK_2572
        {
            get { return RC.GetStr("RES_TOK_2572"); }
        }

        [NotNull]
        public static string RES_TOK_2573
        {
            get { return RC.GetStr("RES_TOK_2573"); }
        }

        [NotNull]
        public static string RES_TOK_2574
        {
            get { return RC.GetStr("RES_TOK_2574"); }
        }

        [NotNull]
        public static string RES_TOK_2575
        {
            get { return RC.GetStr("RES_TOK_2575"); }
        }

        [NotNull]
        public static string RES_TOK_2576
        {
            get { return RC.GetStr("RES_TOK_2576"); }
        }

        [NotNull]
        public static string RES_TOK_2577
        {
            get { return RC.GetStr("RES_TOK_2577"); }
        }

        [NotNull]
        public static string RES_TOK_2578
        {
            get { return RC.GetStr("RES_TOK_2578"); }
        }

        [NotNull]
        public static string RES_TOK_2579
        {
            get { return RC.GetStr("RES_TOK_2579"); }
        }

        /// <summary>
        /// 258 follows 2579 ('7' &lt; '8') and leads the 258x run as its prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_258
        {
            get { return RC.GetStr("RES_TOK_258"); }
        }

        [NotNull]
        public static string RES_TOK_2580
        {
            get { return RC.GetStr("RES_TOK_2580"); }
        }

        [NotNull]
        public static string RES_TOK_2581
        {
            get { return RC.GetStr("RES_TOK_2581"); }
        }

        [NotNull]
        public static string RES_TOK_2582
        {
            get { return RC.GetStr("RES_TOK_2582"); }
        }

        [NotNull]
        public static string RES_TOK_2583
        {
            get { return RC.GetStr("RES_TOK_2583"); }
        }

        [NotNull]
        public static string RES_TOK_2584
        {
            get { return RC.GetStr("RES_TOK_2584"); }
        }

        [NotNull]
        public static string RES_TOK_2585
        {
            get { return RC.GetStr("RES_TOK_2585"); }
        }

        [NotNull]
        public static string RES_TOK_2586
        {
            get { return RC.GetStr("RES_TOK_2586"); }
        }

        [NotNull]
        public static string RES_TOK_2587
        {
            get { return RC.GetStr("RES_TOK_2587"); }
        }

        [NotNull]
        public static string RES_TOK_2588
        {
            get { return RC.GetStr("RES_TOK_2588"); }
        }

        [NotNull]
        public static string RES_TOK_2589
        {
            get { return RC.GetStr("RES_TOK_2589"); }
        }

        /// <summary>
        /// 259 closes the 25-prefixed three-digit names. It follows 2589 and precedes 2590.
        /// </summary>
        [NotNull]
        public static string RES_TOK_259
        {
            get { return RC.GetStr("RES_TOK_259"); }
        }

        [NotNull]
        public static string RES_TOK_2590
        {
            get { return RC.GetStr("RES_TOK_2590"); }
        }

        [NotNull]
        public static string RES_TOK_2591
        {
            get { return RC.GetStr("RES_TOK_2591"); }
        }

        [NotNull]
        public static string RES_TOK_2592
        {
            get { return RC.GetStr("RES_TOK_2592"); }
        }

        [NotNull]
        public static string RES_TOK_2593
        {
            get { return RC.GetStr("RES_TOK_2593"); }
        }

        [NotNull]
        public static string RES_TOK_2594
        {
            get { return RC.GetStr("RES_TOK_2594"); }
        }

        [NotNull]
        public static string RES_TOK_2595
        {
            get { return RC.GetStr("RES_TOK_2595"); }
        }

        [NotNull]
        public static string RES_TOK_2596
        {
            get { return RC.GetStr("RES_TOK_2596"); }
        }

        [NotNull]
        public static string RES_TOK_2597
        {
            get { return RC.GetStr("RES_TOK_2597"); }
        }

        [NotNull]
        public static string RES_TOK_2598
        {
            get { return RC.GetStr("RES_TOK_2598"); }
        }

        [NotNull]
        public static string RES_TOK_2599
        {
            get { return RC.GetStr("RES_TOK_2599"); }
        }

        /// <summary>
        /// "RES_TOK_2599" and "RES_TOK_26" differ after "RES_TOK_2" at '5' versus '6'. So 26 comes
        /// only after every 25-prefixed name, even though its number is far smaller.
        /// </summary>
        [NotNull]
        public static string RES_TOK_26
        {
            get { return RC.GetStr("RES_TOK_26"); }
        }

        /// <summary>
        /// "RES_TOK_26" is a prefix of "RES_TOK_260", which is a prefix of "RES_TOK_2600", giving
        /// the order 26, 260, 2600.
        /// </summary>
        [NotNull]
        public static string RES_TOK_260
        {
            get { return RC.GetStr("RES_TOK_260"); }
        }

        [NotNull]
        public static string RES_TOK_2600
        {
            get { return RC.GetStr("RES_TOK_2600"); }
        }

        [NotNull]
        public static string RES_TOK_2601
        {
            get { return RC.GetStr("RES_TOK_2601"); }
        }

        [NotNull]
        public static string RES_TOK_2602
        {
            get { return RC.GetStr("RES_TOK_2602"); }
        }

        [NotNull]
        public static string RES_TOK_2603
        {
            get { return RC.GetStr("RES_TOK_2603"); }
        }

        [NotNull]
        public static string RES_TOK_2604
        {
            get { return RC.GetStr("RES_TOK_2604"); }
        }

        [NotNull]
        public static string RES_TOK_2605
        {
            get { return RC.GetStr("RES_TOK_2605"); }
        }

        [NotNull]
        public static string RES_TOK_2606
        {
            get { return RC.GetStr("RES_TOK_2606"); }
        }

        [NotNull]
        public static string RES_TOK_2607
        {
            get { return RC.GetStr("RES_TOK_2607"); }
        }

        [NotNull]
        public static string RES_TOK_2608
        {
            get { return RC.GetStr("RES_TOK_2608"); }
        }

        [NotNull]
        public static string RES_TOK_2609
        {
            get { return RC.GetStr("RES_TOK_2609"); }
        }

        /// <summary>
        /// 261 comes after 2609, since '0' &lt; '1' after "RES_TOK_26", and before 2610, its
        /// extension.
        /// </summary>
        [NotNull]
        public static string RES_TOK_261
        {
            get { return RC.GetStr("RES_TOK_261"); }
        }

        [NotNull]
        public static string RES_TOK_2610
        {
            get { return RC.GetStr("RES_TOK_2610"); }
        }

        [NotNull]
        public static string RES_TOK_2611
        {
            get { return RC.GetStr("RES_TOK_2611"); }
        }

        [NotNull]
        public static string RES_TOK_2612
        {
            get { return RC.GetStr("RES_TOK_2612"); }
        }

        [NotNull]
        public static string RES_TOK_2613
        {
            get { return RC.GetStr("RES_TOK_2613"); }
        }

        [NotNull]
        public static string RES_TOK_2614
        {
            get { return RC.GetStr("RES_TOK_2614"); }
        }

        [NotNull]
        public static string RES_TOK_2615
        {
            get { return RC.GetStr("RES_TOK_2615"); }
        }

        [NotNull]
        public static string RES_TOK_2616
        {
            get { return RC.GetStr("RES_TOK_2616"); }
        }

        [NotNull]
        public static string RES_TOK_2617
        {
            get { return RC.GetStr("RES_TOK_2617"); }
        }

        [NotNull]
        public static string RES_TOK_2618
        {
            get { return RC.GetStr("RES_TOK_2618"); }
        }

        [NotNull]
        public static string RES_TOK_2619
        {
            get { return RC.GetStr("RES_TOK_2619"); }
        }

        /// <summary>
        /// 262 follows 2619 and precedes 2620. This is the same two-step comparison as the other
        /// three-digit keys in the 26 range.
        /// </summary>
        [NotNull]
        public static string RES_TOK_262
        {
            get { return RC.GetStr("RES_TOK_262"); }
        }

        [NotNull]
        public static string RES_TOK_2620
        {
            get { return RC.GetStr("RES_TOK_2620"); }
        }

        [NotNull]
        public static string RES_TOK_2621
        {
            get { return RC.GetStr("RES_TOK_2621"); }
        }

        [NotNull]
        public static string RES_TOK_2622
        {
            get { return RC.GetStr("RES_TOK_2622"); }
        }

        [NotNull]
        public static string RES_TOK_2623
        {
            get { return RC.GetStr("RES_TOK_2623"); }
        }

        [NotNull]
        public static string RES_TOK_2624
        {
            get { return RC.GetStr("RES_TOK_2624"); }
        }

        [NotNull]
        public static string RES_TOK_2625
        {
            get { return RC.GetStr("RES_TOK_2625"); }
        }

        [NotNull]
        public static string RES_TOK_2627
        {
            get { return RC.GetStr("RES_TOK_2627"); }
        }

        [NotNull]
        public static string RES_TOK_2628
        {
            get { return RC.GetStr("RES_TOK_2628"); }
        }

        [NotNull]
        public static string RES_TOK_2629
        {
            get { return RC.GetStr("RES_TOK_2629"); }
        }

        /// <summary>
        /// 263 is placed after 2629 ('2' &lt; '3' after "RES_TOK_26") and before 2630.
        /// </summary>
        [NotNull]
        public static string RES_TOK_263
        {
            get { return RC.GetStr("RES_TOK_263"); }
        }

        [NotNull]
        public static string RES_TOK_2630
        {
            get { return RC.GetStr("RES_TOK_2630"); }
        }

        [NotNull]
        public static string RES_TOK_2631
        {
            get { return RC.GetStr("RES_TOK_2631"); }
        }

        [NotNull]
        public static string RES_TOK_2632
        {
            get { return RC.GetStr("RES_TOK_2632"); }
        }

        [NotNull]
        public static string RES_TOK_2633
        {
            get { return RC.GetStr("RES_TOK_2633"); }
        }

        [NotNull]
        public static string RES_TOK_2634
        {
            get { return RC.GetStr("RES_TOK_2634"); }
        }

        [NotNull]
        public static string RES_TOK_2635
        {
            get { return RC.GetStr("RES_TOK_2635"); }
        }

        [NotNull]
        public static string RES_TOK_2636
        {
            get { return RC.GetStr("RES_TOK_2636"); }
        }

        [NotNull]
        public static string RES_TOK_2637
        {
            get { return RC.GetStr("RES_TOK_2637"); }
        }

        [NotNull]
        public static string RES_TOK_2638
        {
            get { return RC.GetStr("RES_TOK_2638"); }
        }

        [NotNull]
        public static string RES_TOK_2639
        {
            get { return RC.GetStr("RES_TOK_2639"); }
        }

        /// <summary>
        /// 264 sits between 2639 and 2640. Moving it elsewhere changes no behaviour, since each
        /// property is independent, but it breaks the ordinal layout readers rely on to find
        /// entries.
        /// </summary>
        [NotNull]
        public static string RES_TOK_264
        {
            get { return RC.GetStr("RES_TOK_264"); }
        }

        [NotNull]
        public static string RES_TOK_2640
        {
            get { return RC.GetStr("RES_TOK_2640"); }
        }

        [NotNull]
        public static string RES_TOK_2641
        {
            get { return RC.GetStr("RES_TOK_2641"); }
        }

        [NotNull]
        public static string RES_TOK_2642
        {
            get { return RC.GetStr("RES_TOK_2642"); }
        }

        [NotNull]
        public static string RES_TOK_2643
        {
            get { return RC.GetStr("RES_TOK_2643"); }
        }

        [NotNull]
        public static string RES_TOK_2644
        {
            get { return RC.GetStr("RES_TOK_2644"); }
        }

        [NotNull]
        public static string RES_TOK_2645
        {
            get { return RC.GetStr("RES_TOK_2645"); }
        }

        [NotNull]
        public static string RES_TOK_2646
        {
            get { return RC.GetStr("RES_TOK_2646"); }
        }

        [NotNull]
        public static string RES_TOK_2647
        {
            get { return RC.GetStr("RES_TOK_2647"); }
        }

        [NotNull]
        public static string RES_TOK_2648
        {
            get { return RC.GetStr("RES_TOK_2648"); }
        }

        [NotNull]
        public static string RES_TOK_2649
        {
            get { return RC.GetStr("RES_TOK_2649"); }
        }

        /// <summary>
        /// 265 follows 2649 and precedes 2650 under the ordinal rule.
        /// </summary>
        [NotNull]
        public static string RES_TOK_265
        {
            get { return RC.GetStr("RES_TOK_265"); }
        }

        [NotNull]
        public static string RES_TOK_2650
        {
            get { return RC.GetStr("RES_TOK_2650"); }
        }

        [NotNull]
        public static string RES_TOK_2651
        {
            get { return RC.GetStr("RES_TOK_2651"); }
        }

        [NotNull]
        public static string RES_TOK_2652
        {
            get { return RC.GetStr("RES_TOK_2652"); }
        }

        [NotNull]
        public static string RES_TOK_2653
        {
            get { return RC.GetStr("RES_TOK_2653"); }
        }

        [NotNull]
        public static string RES_TOK_2654
        {
            get { return RC.GetStr("RES_TOK_2654"); }
        }

        [NotNull]
        public static string RES_TOK_2655
        {
            get { return RC.GetStr("RES_TOK_2655"); }
        }

        [NotNull]
        public static string RES_TOK_2656
        {
            get { return RC.GetStr("RES_TOK_2656"); }
        }

        [NotNull]
        public static string RES_TOK_2657
        {
            get { return RC.GetStr("RES_TOK_2657"); }
        }

        [NotNull]
        public static string RES_TOK_2658
        {
            get { return RC.GetStr("RES_TOK_2658"); }
        }

        [NotNull]
        public static string RES_TOK_2659
        {
            get { return RC.GetStr("RES_TOK_2659"); }
        }

        /// <summary>
        /// 266 follows 2659 ('5' &lt; '6' after "RES_TOK_26") and precedes 2660, of which it is a
        /// prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_266
        {
            get { return RC.GetStr("RES_TOK_266"); }
        }

        [NotNull]
        public static string RES_TOK_2660
        {
            get { return RC.GetStr("RES_TOK_2660"); }
        }

        [NotNull]
        public static string RES_TOK_2661
        {
            get { return RC.GetStr("RES_TOK_2661"); }
        }

        [NotNull]
        public static string RES_TOK_2662
        {
            get { return RC.GetStr("RES_TOK_2662"); }
        }

        [NotNull]
        public static string RES_TOK_2663
        {
            get { return RC.GetStr("RES_TOK_2663"); }
        }

        [NotNull]
        public static string RES_TOK_2664
        {
            get { return RC.GetStr("RES_TOK_2664"); }
        }

        /// <summary>
        /// This is the last property in this declaration and uses the same pattern. A further name
        /// such as "RES_TOK_2666" would sort after it, since the names first differ at the final
        /// character, '5' &lt; '6'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_2665
        {
            get { return RC.GetStr("RES_TOK_2665"); }
        }
    }
}
