/*
 * Exposes a set of string resources as read-only static properties on the static class RS, one
 * property per resource key. Each getter passes a key literal to RC.GetStr and returns whatever
 * that call gives back, with no caching, checking or formatting in this file. The key literal
 * matches its property name, so the call RS.RES_TOK_2651 asks for the key "RES_TOK_2651". The
 * class keeps no fields and no shared state, so the properties can be read in any order. The
 * properties are in ordinal string order of their names, not numeric order, which is why short
 * names such as RES_TOK_27 sit among the four-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
   using Jalterel.Core.ResourceStrings;

   public static partial class RS
   {
      /// <summary>
      /// The first property shows the pattern every property here repeats: a get-only static
      /// property whose body is a single RC.GetStr call, so callers cannot assign through it.
      /// Adding a resource means copying this block and changing both the property name and the key
      /// literal together.
      /// </summary>
      public static string RES_TOK_264
      {
         get
         {
            // The key literal has to stay identical to the property name; renaming one without the
            // other makes the property read a different resource key without any compiler error.
            // No null or empty check follows, so a null or empty result from RC.GetStr reaches the
            // caller unchanged, and the call runs again on every read.
            return RC.GetStr("RES_TOK_264");
         }
      }

      /// <summary>
      /// In ordinal order "RES_TOK_2640" sorts directly after "RES_TOK_264", because the shorter
      /// name is a prefix of the longer one; the ten names ending 2640 to 2649 then follow before
      /// RES_TOK_265.
      /// </summary>
      public static string RES_TOK_2640
      {
         get
         {
            return RC.GetStr("RES_TOK_2640");
         }
      }

      public static string RES_TOK_2641
      {
         get
         {
            return RC.GetStr("RES_TOK_2641");
         }
      }

      public static string RES_TOK_2642
      {
         get
         {
            return RC.GetStr("RES_TOK_2642");
         }
      }

      public static string RES_TOK_2643
      {
         get
         {
            return RC.GetStr("RES_TOK_2643");
         }
      }

      public static string RES_TOK_2644
      {
         get
         {
            return RC.GetStr("RES_TOK_2644");
         }
      }

      public static string RES_TOK_2645
      {
         get
         {
            return RC.GetStr("RES_TOK_2645");
         }
      }

      public static string RES_TOK_2646
      {
         get
         {
            return RC.GetStr("RES_TOK_2646");
         }
      }

      public static string RES_TOK_2647
      {
         get
         {
            return RC.GetStr("RES_TOK_2647");
         }
      }

      public static string RES_TOK_2648
      {
         get
         {
            return RC.GetStr("RES_TOK_2648");
         }
      }

      public static string RES_TOK_2649
      {
         get
         {
            return RC.GetStr("RES_TOK_2649");
         }
      }

      /// <summary>
      /// RES_TOK_265 comes after RES_TOK_2649 because, comparing character by character, '5' in
      /// "265" beats '4' in "264" before the fourth digit is looked at; for the same reason
      /// RES_TOK_2650 to RES_TOK_2659 follow here.
      /// </summary>
      public static string RES_TOK_265
      {
         get
         {
            return RC.GetStr("RES_TOK_265");
         }
      }

      public static string RES_TOK_2650
      {
         get
         {
            return RC.GetStr("RES_TOK_2650");
         }
      }

      public static string RES_TOK_2651
      {
         get
         {
            return RC.GetStr("RES_TOK_2651");
         }
      }

      public static string RES_TOK_2652
      {
         get
         {
            return RC.GetStr("RES_TOK_2652");
         }
      }

      public static string RES_TOK_2653
      {
         get
         {
            return RC.GetStr("RES_TOK_2653");
         }
      }

      public static string RES_TOK_2654
      {
         get
         {
            return RC.GetStr("RES_TOK_2654");
         }
      }

      public static string RES_TOK_2655
      {
         get
         {
            return RC.GetStr("RES_TOK_2655");
         }
      }

      public static string RES_TOK_2656
      {
         get
         {
            return RC.GetStr("RES_TOK_2656");
         }
      }

      public static string RES_TOK_2657
      {
         get
         {
            return RC.GetStr("RES_TOK_2657");
         }
      }

      public static string RES_TOK_2658
      {
         get
         {
            return RC.GetStr("RES_TOK_2658");
         }
      }

      public static string RES_TOK_2659
      {
         get
         {
            return RC.GetStr("RES_TOK_2659");
         }
      }

      /// <summary>
      /// Same ordering step as above: "266" sorts after every "265x" name, and its own four-digit
      /// names come right after it.
      /// </summary>
      public static string RES_TOK_266
      {
         get
         {
            return RC.GetStr("RES_TOK_266");
         }
      }

      public static string RES_TOK_2660
      {
         get
         {
            return RC.GetStr("RES_TOK_2660");
         }
      }

      public static string RES_TOK_2661
      {
         get
         {
            return RC.GetStr("RES_TOK_2661");
         }
      }

      public static string RES_TOK_2662
      {
         get
         {
            return RC.GetStr("RES_TOK_2662");
         }
      }

      public static string RES_TOK_2663
      {
         get
         {
            return RC.GetStr("RES_TOK_2663");
         }
      }

      public static string RES_TOK_2664
      {
         get
         {
            return RC.GetStr("RES_TOK_2664");
         }
      }

      public static string RES_TOK_2665
      {
         get
         {
            return RC.GetStr("RES_TOK_2665");
         }
      }

      public static string RES_TOK_2666
      {
         get
         {
            return RC.GetStr("RES_TOK_2666");
         }
      }

      public static string RES_TOK_2667
      {
         get
         {
            return RC.GetStr("RES_TOK_2667");
         }
      }

      public static string RES_TOK_2668
      {
         get
         {
            return RC.GetStr("RES_TOK_2668");
         }
      }

      public static string RES_TOK_2669
      {
         get
         {
            return RC.GetStr("RES_TOK_2669");
         }
      }

      /// <summary>
      /// RES_TOK_267 opens the next group of eleven names, itself followed by RES_TOK_2670 through
      /// RES_TOK_2679.
      /// </summary>
      public static string RES_TOK_267
      {
         get
         {
            return RC.GetStr("RES_TOK_267");
         }
      }

      public static string RES_TOK_2670
      {
         get
         {
            return RC.GetStr("RES_TOK_2670");
         }
      }

      public static string RES_TOK_2671
      {
         get
         {
            return RC.GetStr("RES_TOK_2671");
         }
      }

      public static string RES_TOK_2672
      {
         get
         {
            return RC.GetStr("RES_TOK_2672");
         }
      }

      public static string RES_TOK_2673
      {
         get
         {
            return RC.GetStr("RES_TOK_2673");
         }
      }

      public static string RES_TOK_2674
      {
         get
         {
            return RC.GetStr("RES_TOK_2674");
         }
      }

      public static string RES_TOK_2675
      {
         get
         {
            return RC.GetStr("RES_TOK_2675");
         }
      }

      public static string RES_TOK_2676
      {
         get
         {
            return RC.GetStr("RES_TOK_2676");
         }
      }

      public static string RES_TOK_2677
      {
         get
         {
            return RC.GetStr("RES_TOK_2677");
         }
      }

      public static string RES_TOK_2678
      {
         get
         {
            return RC.GetStr("RES_TOK_2678");
         }
      }

      public static string RES_TOK_2679
      {
         get
         {
            return RC.GetStr("RES_TOK_2679");
         }
      }

      /// <summary>
      /// RES_TOK_268 follows RES_TOK_2679 by the same ordinal comparison on the third digit after
      /// the prefix.
      /// </summary>
      public static string RES_TOK_268
      {
         get
         {
            return RC.GetStr("RES_TOK_268");
         }
      }

      public static string RES_TOK_2680
      {
         get
         {
            return RC.GetStr("RES_TOK_2680");
         }
      }

      public static string RES_TOK_2681
      {
         get
         {
            return RC.GetStr("RES_TOK_2681");
         }
      }

      public static string RES_TOK_2682
      {
         get
         {
            return RC.GetStr("RES_TOK_2682");
         }
      }

      public static string RES_TOK_2683
      {
         get
         {
            return RC.GetStr("RES_TOK_2683");
         }
      }

      public static string RES_TOK_2684
      {
         get
         {
            return RC.GetStr("RES_TOK_2684");
         }
      }

      public static string RES_TOK_2685
      {
         get
         {
            return RC.GetStr("RES_TOK_2685");
         }
      }

      public static string RES_TOK_2686
      {
         get
         {
            return RC.GetStr("RES_TOK_2686");
         }
      }

      public static string RES_TOK_2687
      {
         get
         {
            return RC.GetStr("RES_TOK_2687");
         }
      }

      public static string RES_TOK_2688
      {
         get
         {
            return RC.GetStr("RES_TOK_2688");
         }
      }

      public static string RES_TOK_2689
      {
         get
         {
            return RC.GetStr("RES_TOK_2689");
         }
      }

      /// <summary>
      /// RES_TOK_269 opens the last "26" group; after RES_TOK_2699 the ordering moves on to names
      /// starting "27".
      /// </summary>
      public static string RES_TOK_269
      {
         get
         {
            return RC.GetStr("RES_TOK_269");
         }
      }

      public static string RES_TOK_2690
      {
         get
         {
            return RC.GetStr("RES_TOK_2690");
         }
      }

      public static string RES_TOK_2691
      {
         get
         {
            return RC.GetStr("RES_TOK_2691");
         }
      }

      public static string RES_TOK_2692
      {
         get
         {
            return RC.GetStr("RES_TOK_2692");
         }
      }

      public static string RES_TOK_2693
      {
         get
         {
            return RC.GetStr("RES_TOK_2693");
         }
      }

      public static string RES_TOK_2694
      {
         get
         {
            return RC.GetStr("RES_TOK_2694");
         }
      }

      public static string RES_TOK_2695
      {
         get
         {
            return RC.GetStr("RES_TOK_2695");
         }
      }

      public static string RES_TOK_2696
      {
         get
         {
            return RC.GetStr("RES_TOK_2696");
         }
      }

      public static string RES_TOK_2697
      {
         get
         {
            return RC.GetStr("RES_TOK_2697");
         }
      }

      public static string RES_TOK_2698
      {
         get
         {
            return RC.GetStr("RES_TOK_2698");
         }
      }

      public static string RES_TOK_2699
      {
         get
         {
            return RC.GetStr("RES_TOK_2699");
         }
      }

      /// <summary>
      /// RES_TOK_27 lands here, not near the start: comparing "RES_TOK_27" with "RES_TOK_2699", the
      /// character after "2" is '7' against '6', so it sorts after every "26..." name, and as a
      /// prefix it sorts before "RES_TOK_270".
      /// </summary>
      public static string RES_TOK_27
      {
         get
         {
            return RC.GetStr("RES_TOK_27");
         }
      }

      /// <summary>
      /// RES_TOK_270 follows RES_TOK_27 because the shorter prefix sorts first; the three-digit and
      /// four-digit "27" names then repeat the grouping used for the "26" names.
      /// </summary>
      public static string RES_TOK_270
      {
         get
         {
            return RC.GetStr("RES_TOK_270");
         }
      }

      public static string RES_TOK_2700
      {
         get
         {
            return RC.GetStr("RES_TOK_2700");
         }
      }

      public static string RES_TOK_2701
      {
         get
         {
            return RC.GetStr("RES_TOK_2701");
         }
      }

      public static string RES_TOK_2702
      {
         get
         {
            return RC.GetStr("RES_TOK_2702");
         }
      }

      public static string RES_TOK_2703
      {
         get
         {
            return RC.GetStr("RES_TOK_2703");
         }
      }

      public static string RES_TOK_2704
      {
         get
         {
            return RC.GetStr("RES_TOK_2704");
         }
      }

      public static string RES_TOK_2705
      {
         get
         {
            return RC.GetStr("RES_TOK_2705");
         }
      }

      public static string RES_TOK_2706
      {
         get
         {
            return RC.GetStr("RES_TOK_2706");
         }
      }

      public static string RES_TOK_2707
      {
         get
         {
            return RC.GetStr("RES_TOK_2707");
         }
      }

      public static string RES_TOK_2708
      {
         get
         {
            return RC.GetStr("RES_TOK_2708");
         }
      }

      public static string RES_TOK_2709
      {
         get
         {
            return RC.GetStr("RES_TOK_2709");
         }
      }

      /// <summary>
      /// RES_TOK_271 follows RES_TOK_2709, opening another group of eleven names.
      /// </summary>
      public static string RES_TOK_271
      {
         get
         {
            return RC.GetStr("RES_TOK_271");
         }
      }

      public static string RES_TOK_2710
      {
         get
         {
            return RC.GetStr("RES_TOK_2710");
         }
      }

      public static string RES_TOK_2711
      {
         get
         {
            return RC.GetStr("RES_TOK_2711");
         }
      }

      public static string RES_TOK_2712
      {
         get
         {
            return RC.GetStr("RES_TOK_2712");
         }
      }

      public static string RES_TOK_2713
      {
         get
         {
            return RC.GetStr("RES_TOK_2713");
         }
      }

      public static string RES_TOK_2714
      {
         get
         {
            return RC.GetStr("RES_TOK_2714");
         }
      }

      public static string RES_TOK_2715
      {
         get
         {
            return RC.GetStr("RES_TOK_2715");
         }
      }

      public static string RES_TOK_2716
      {
         get
         {
            return RC.GetStr("RES_TOK_2716");
         }
      }

      public static string RES_TOK_2717
      {
         get
         {
            return RC.GetStr("RES_TOK_2717");
         }
      }

      public static string RES_TOK_2718
      {
         get
         {
            return RC.GetStr("RES_TOK_2718");
         }
      }

      public static string RES_TOK_2719
      {
         get
         {
            return RC.GetStr("RES_TOK_2719");
         }
      }

      /// <summary>
      /// RES_TOK_272 follows RES_TOK_2719; its getter is built the same way, key literal equal to
      /// the property name.
      /// </summary>
      public static string RES_TOK_272
      {
         get
         {
            return RC.GetStr("RES_TOK_272");
         }
      }

      public static string RES_TOK_2720
      {
         get
         {
            return RC.GetStr("RES_TOK_2720");
         }
      }

      public static string RES_TOK_2721
      {
         get
         {
            return RC.GetStr("RES_TOK_2721");
         }
      }

      public static string RES_TOK_2722
      {
         get
         {
            return RC.GetStr("RES_TOK_2722");
         }
      }

      public static string RES_TOK_2723
      {
         get
         {
            return RC.GetStr("RES_TOK_2723");
         }
      }

      public static string RES_TOK_2724
      {
         get
         {
            return RC.GetStr("RES_TOK_2724");
         }
      }

      public static string RES_TOK_2725
      {
         get
         {
            return RC.GetStr("RES_TOK_2725");
         }
      }

      public static string RES_TOK_2726
      {
         get
         {
            return RC.GetStr("RES_TOK_2726");
         }
      }

      public static string RES_TOK_2727
      {
         get
         {
            return RC.GetStr("RES_TOK_2727");
         }
      }

      public static string RES_TOK_2728
      {
         get
         {
            return RC.GetStr("RES_TOK_2728");
         }
      }

      public static string RES_TOK_2729
      {
         get
         {
            return RC.GetStr("RES_TOK_2729");
         }
      }

      /// <summary>
      /// RES_TOK_273 opens the next group, followed by RES_TOK_2730 through RES_TOK_2739.
      /// </summary>
      public static string RES_TOK_273
      {
         get
         {
            return RC.GetStr("RES_TOK_273");
         }
      }

      public static string RES_TOK_2730
      {
         get
         {
            return RC.GetStr("RES_TOK_2730");
         }
      }

      public static string RES_TOK_2731
      {
         get
         {
            return RC.GetStr("RES_TOK_2731");
         }
      }

      public static string RES_TOK_2732
      {
         get
         {
            return RC.GetStr("RES_TOK_2732");
         }
      }

      public static string RES_TOK_2733
      {
         get
         {
            return RC.GetStr("RES_TOK_2733");
         }
      }

      public static string RES_TOK_2734
      {
         get
         {
            return RC.GetStr("RES_TOK_2734");
         }
      }

      public static string RES_TOK_2735
      {
         get
         {
            return RC.GetStr("RES_TOK_2735");
         }
      }

      public static string RES_TOK_2736
      {
         get
         {
            return RC.GetStr("RES_TOK_2736");
         }
      }

      public static string RES_TOK_2737
      {
         get
         {
            return RC.GetStr("RES_TOK_2737");
         }
      }

      public static string RES_TOK_2738
      {
         get
         {
            return RC.GetStr("RES_TOK_2738");
         }
      }

      public static string RES_TOK_2739
      {
         get
         {
            return RC.GetStr("RES_TOK_2739");
         }
      }

      /// <summary>
      /// RES_TOK_274 follows RES_TOK_2739 in ordinal order.
      /// </summary>
      public static string RES_TOK_274
      {
         get
         {
            return RC.GetStr("RES_TOK_274");
         }
      }

      public static string RES_TOK_2740
      {
         get
         {
            return RC.GetStr("RES_TOK_2740");
         }
      }

      public static string RES_TOK_2741
      {
         get
         {
            return RC.GetStr("RES_TOK_2741");
         }
      }

      public static string RES_TOK_2742
      {
         get
         {
            return RC.GetStr("RES_TOK_2742");
         }
      }

      public static string RES_TOK_2743
      {
         get
         {
            return RC.GetStr("RES_TOK_2743");
         }
      }

      public static string RES_TOK_2744
      {
         get
         {
            return RC.GetStr("RES_TOK_2744");
         }
      }

      public static string RES_TOK_2745
      {
         get
         {
            return RC.GetStr("RES_TOK_2745");
         }
      }

      public static string RES_TOK_2746
      {
         get
         {
            return RC.GetStr("RES_TOK_2746");
         }
      }

      public static string RES_TOK_2747
      {
         get
         {
            return RC.GetStr("RES_TOK_2747");
         }
      }

      public static string RES_TOK_2748
      {
         get
         {
            return RC.GetStr("RES_TOK_2748");
         }
      }

      public static string RES_TOK_2749
      {
         get
         {
            return RC.GetStr("RES_TOK_2749");
         }
      }

      /// <summary>
      /// RES_TOK_275 follows RES_TOK_2749; the key passed on is "RES_TOK_275", not a padded form of
      /// it.
      /// </summary>
      public static string RES_TOK_275
      {
         get
         {
            return RC.GetStr("RES_TOK_275");
         }
      }

      public static string RES_TOK_2750
      {
         get
         {
            return RC.GetStr("RES_TOK_2750");
         }
      }

      public static string RES_TOK_2751
      {
         get
         {
            return RC.GetStr("RES_TOK_2751");
         }
      }

      public static string RES_TOK_2752
      {
         get
         {
            return RC.GetStr("RES_TOK_2752");
         }
      }

      public static string RES_TOK_2753
      {
         get
         {
            return RC.GetStr("RES_TOK_2753");
         }
      }

      public static string RES_TOK_2754
      {
         get
         {
            return RC.GetStr("RES_TOK_2754");
         }
      }

      public static string RES_TOK_2755
      {
         get
         {
            return RC.GetStr("RES_TOK_2755");
         }
      }

      public static string RES_TOK_2756
      {
         get
         {
            return RC.GetStr("RES_TOK_2756");
         }
      }

      public static string RES_TOK_2757
      {
         get
         {
            return RC.GetStr("RES_TOK_2757");
         }
      }

      public static string RES_TOK_2758
      {
         get
         {
            return RC.GetStr("RES_TOK_2758");
         }
      }

      public static string RES_TOK_2759
      {
         get
         {
            return RC.GetStr("RES_TOK_2759");
         }
      }

      /// <summary>
      /// RES_TOK_276 opens the next group; as with the rest, each read makes a fresh RC.GetStr
      /// call.
      /// </summary>
      public static string RES_TOK_276
      {
         get
         {
            return RC.GetStr("RES_TOK_276");
         }
      }

      public static string RES_TOK_2760
      {
         get
         {
            return RC.GetStr("RES_TOK_2760");
         }
      }

      public static string RES_TOK_2761
      {
         get
         {
            return RC.GetStr("RES_TOK_2761");
         }
      }

      public static string RES_TOK_2762
      {
         get
         {
            return RC.GetStr("RES_TOK_2762");
         }
      }

      public static string RES_TOK_2763
      {
         get
         {
            return RC.GetStr("RES_TOK_2763");
         }
      }

      public static string RES_TOK_2764
      {
         get
         {
            return RC.GetStr("RES_TOK_2764");
         }
      }

      public static string RES_TOK_2765
      {
         get
         {
            return RC.GetStr("RES_TOK_2765");
         }
      }

      public static string RES_TOK_2766
      {
         get
         {
            return RC.GetStr("RES_TOK_2766");
         }
      }

      public static string RES_TOK_2767
      {
         get
         {
            return RC.GetStr("RES_TOK_2767");
         }
      }

      public static string RES_TOK_2768
      {
         get
         {
            return RC.GetStr("RES_TOK_2768");
         }
      }

      public static string RES_TOK_2769
      {
         get
         {
            return RC.GetStr("RES_TOK_2769");
         }
      }

      /// <summary>
      /// RES_TOK_277 follows RES_TOK_2769 in ordinal order.
      /// </summary>
      public static string RES_TOK_277
      {
         get
         {
            return RC.GetStr("RES_TOK_277");
         }
      }

      public static string RES_TOK_2770
      {
         get
         {
            return RC.GetStr("RES_TOK_2770");
         }
      }

      public static string RES_TOK_2771
      {
         get
         {
            return RC.GetStr("RES_TOK_2771");
         }
      }

      public static string RES_TOK_2772
      {
         get
         {
            return RC.GetStr("RES_TOK_2772");
         }
      }

      public static string RES_TOK_2773
      {
         get
         {
            return RC.GetStr("RES_TOK_2773");
         }
      }

      public static string RES_TOK_2774
      {
         get
         {
            return RC.GetStr("RES_TOK_2774");
         }
      }

      public static string RES_TOK_2775
      {
         get
         {
            return RC.GetStr("RES_TOK_2775");
         }
      }

      public static string RES_TOK_2776
      {
         get
         {
            return RC.GetStr("RES_TOK_2776");
         }
      }

      public static string RES_TOK_2777
      {
         get
         {
            return RC.GetStr("RES_TOK_2777");
         }
      }

      public static string RES_TOK_2778
      {
         get
         {
            return RC.GetStr("RES_TOK_2778");
         }
      }

      public static string RES_TOK_2779
      {
         get
         {
            return RC.GetStr("RES_TOK_2779");
         }
      }

      /// <summary>
      /// RES_TOK_278 follows RES_TOK_2779 in ordinal order.
      /// </summary>
      public static string RES_TOK_278
      {
         get
         {
            return RC.GetStr("RES_TOK_278");
         }
      }

      public static string RES_TOK_2780
      {
         get
         {
            return RC.GetStr("RES_TOK_2780");
         }
      }

      public static string RES_TOK_2781
      {
         get
         {
            return RC.GetStr("RES_TOK_2781");
         }
      }

      public static string RES_TOK_2782
      {
         get
         {
            return RC.GetStr("RES_TOK_2782");
         }
      }

      public static string RES_TOK_2783
      {
         get
         {
            return RC.GetStr("RES_TOK_2783");
         }
      }

      public static string RES_TOK_2784
      {
         get
         {
            return RC.GetStr("RES_TOK_2784");
         }
      }

      public static string RES_TOK_2785
      {
         get
         {
            return RC.GetStr("RES_TOK_2785");
         }
      }

      public static string RES_TOK_2786
      {
         get
         {
            return RC.GetStr("RES_TOK_2786");
         }
      }

      public static string RES_TOK_2787
      {
         get
         {
            return RC.GetStr("RES_TOK_2787");
         }
      }

      public static string RES_TOK_2788
      {
         get
         {
            return RC.GetStr("RES_TOK_2788");
         }
      }

      public static string RES_TOK_2789
      {
         get
         {
            return RC.GetStr("RES_TOK_2789");
         }
      }

      /// <summary>
      /// RES_TOK_279 opens the last "27" group, ending at RES_TOK_2799.
      /// </summary>
      public static string RES_TOK_279
      {
         get
         {
            return RC.GetStr("RES_TOK_279");
         }
      }

      public static string RES_TOK_2790
      {
         get
         {
            return RC.GetStr("RES_TOK_2790");
         }
      }

      public static string RES_TOK_2791
      {
         get
         {
            return RC.GetStr("RES_TOK_2791");
         }
      }

      public static string RES_TOK_2792
      {
         get
         {
            return RC.GetStr("RES_TOK_2792");
         }
      }

      public static string RES_TOK_2793
      {
         get
         {
            return RC.GetStr("RES_TOK_2793");
         }
      }

      public static string RES_TOK_2794
      {
         get
         {
            return RC.GetStr("RES_TOK_2794");
         }
      }

      public static string RES_TOK_2795
      {
         get
         {
            return RC.GetStr("RES_TOK_2795");
         }
      }

      public static string RES_TOK_2796
      {
         get
         {
            return RC.GetStr("RES_TOK_2796");
         }
      }

      public static string RES_TOK_2797
      {
         get
         {
            return RC.GetStr("RES_TOK_2797");
         }
      }

      public static string RES_TOK_2798
      {
         get
         {
            return RC.GetStr("RES_TOK_2798");
         }
      }

      public static string RES_TOK_2799
      {
         get
         {
            return RC.GetStr("RES_TOK_2799");
         }
      }

      /// <summary>
      /// RES_TOK_28 sorts after RES_TOK_2799 for the same reason RES_TOK_27 sorts after
      /// RES_TOK_2699: '8' beats '7' at the first differing character, and as a prefix it comes
      /// before RES_TOK_280.
      /// </summary>
      public static string RES_TOK_28
      {
         get
         {
            return RC.GetStr("RES_TOK_28");
         }
      }

      /// <summary>
      /// RES_TOK_280 begins the "28" groups, which follow the same eleven-name pattern through
      /// RES_TOK_289 and its four-digit names.
      /// </summary>
      public static string RES_TOK_280
      {
         get
         {
            return RC.GetStr("RES_TOK_280");
         }
      }

      public static string RES_TOK_2800
      {
         get
         {
            return RC.GetStr("RES_TOK_2800");
         }
      }

      public static string RES_TOK_2801
      {
         get
         {
            return RC.GetStr("RES_TOK_2801");
         }
      }

      public static string RES_TOK_2802
      {
         get
         {
            return RC.GetStr("RES_TOK_2802");
         }
      }

      public static string RES_TOK_2803
      {
         get
         {
            return RC.GetStr("RES_TOK_2803");
         }
      }

      public static string RES_TOK_2804
      {
         get
         {
            return RC.GetStr("RES_TOK_2804");
         }
      }

      public static string RES_TOK_2805
      {
         get
         {
            return RC.GetStr("RES_TOK_2805");
         }
      }

      public static string RES_TOK_2806
      {
         get
         {
            return RC.GetStr("RES_TOK_2806");
         }
      }

      public static string RES_TOK_2807
      {
         get
         {
            return RC.GetStr("RES_TOK_2807");
         }
      }

      public static string RES_TOK_2808
      {
         get
         {
            return RC.GetStr("RES_TOK_2808");
         }
      }

      public static string RES_TOK_2809
      {
         get
         {
            return RC.GetStr("RES_TOK_2809");
         }
      }

      /// <summary>
      /// RES_TOK_281 follows RES_TOK_2809 in ordinal order.
      /// </summary>
      public static string RES_TOK_281
      {
         get
         {
            return RC.GetStr("RES_TOK_281");
         }
      }

      public static string RES_TOK_2810
      {
         get
         {
            return RC.GetStr("RES_TOK_2810");
         }
      }

      public static string RES_TOK_2811
      {
         get
         {
            return RC.GetStr("RES_TOK_2811");
         }
      }

      public static string RES_TOK_2812
      {
         get
         {
            return RC.GetStr("RES_TOK_2812");
         }
      }

      public static string RES_TOK_2813
      {
         get
         {
            return RC.GetStr("RES_TOK_2813");
         }
      }

      public static string RES_TOK_2814
      {
         get
         {
            return RC.GetStr("RES_TOK_2814");
         }
      }

      public static string RES_TOK_2815
      {
         get
         {
            return RC.GetStr("RES_TOK_2815");
         }
      }

      public static string RES_TOK_2816
      {
         get
         {
            return RC.GetStr("RES_TOK_2816");
         }
      }

      public static string RES_TOK_2817
      {
         get
         {
            return RC.GetStr("RES_TOK_2817");
         }
      }

      public static string RES_TOK_2818
      {
         get
         {
            return RC.GetStr("RES_TOK_2818");
         }
      }

      public static string RES_TOK_2819
      {
         get
         {
            return RC.GetStr("RES_TOK_2819");
         }
      }

      /// <summary>
      /// RES_TOK_282 follows RES_TOK_2819 in ordinal order.
      /// </summary>
      public static string RES_TOK_282
      {
         get
         {
            return RC.GetStr("RES_TOK_282");
         }
      }

      public static string RES_TOK_2820
      {
         get
         {
            return RC.GetStr("RES_TOK_2820");
         }
      }

      public static string RES_TOK_2821
      {
         get
         {
            return RC.GetStr("RES_TOK_2821");
         }
      }

      public static string RES_TOK_2822
      {
         get
         {
            return RC.GetStr("RES_TOK_2822");
         }
      }

      public static string RES_TOK_2823
      {
         get
         {
            return RC.GetStr("RES_TOK_2823");
         }
      }

      public static string RES_TOK_2824
      {
         get
         {
            return RC.GetStr("RES_TOK_2824");
         }
      }

      public static string RES_TOK_2825
      {
         get
         {
            return RC.GetStr("RES_TOK_2825");
         }
      }

      public static string RES_TOK_2826
      {
         get
         {
            return RC.GetStr("RES_TOK_2826");
         }
      }

      public static string RES_TOK_2827
      {
         get
         {
            return RC.GetStr("RES_TOK_2827");
         }
      }

      public static string RES_TOK_2828
      {
         get
         {
            return RC.GetStr("RES_TOK_2828");
         }
      }

      public static string RES_TOK_2829
      {
         get
         {
            return RC.GetStr("RES_TOK_2829");
         }
      }

      /// <summary>
      /// RES_TOK_283 follows RES_TOK_2829 in ordinal order.
      /// </summary>
      public static string RES_TOK_283
      {
         get
         {
            return RC.GetStr("RES_TOK_283");
         }
      }

      public static string RES_TOK_2830
      {
         get
         {
            return RC.GetStr("RES_TOK_2830");
         }
      }

      public static string RES_TOK_2831
      {
         get
         {
            return RC.GetStr("RES_TOK_2831");
         }
      }

      public static string RES_TOK_2832
      {
         get
         {
            return RC.GetStr("RES_TOK_2832");
         }
      }

      public static string RES_TOK_2833
      {
         get
         {
            return RC.GetStr("RES_TOK_2833");
         }
      }

      public static string RES_TOK_2834
      {
         get
         {
            return RC.GetStr("RES_TOK_2834");
         }
      }

      public static string RES_TOK_2835
      {
         get
         {
            return RC.GetStr("RES_TOK_2835");
         }
      }

      public static string RES_TOK_2836
      {
         get
         {
            return RC.GetStr("RES_TOK_2836");
         }
      }

      public static string RES_TOK_2837
      {
         get
         {
            return RC.GetStr("RES_TOK_2837");
         }
      }

      public static string RES_TOK_2838
      {
         get
         {
            return RC.GetStr("RES_TOK_2838");
         }
      }

      public static string RES_TOK_2839
      {
         get
         {
            return RC.GetStr("RES_TOK_2839");
         }
      }

      /// <summary>
      /// RES_TOK_284 follows RES_TOK_2839 in ordinal order.
      /// </summary>
      public static string RES_TOK_284
      {
         get
         {
            return RC.GetStr("RES_TOK_284");
         }
      }

      public static string RES_TOK_2840
      {
         get
         {
            return RC.GetStr("RES_TOK_2840");
         }
      }

      public static string RES_TOK_2841
      {
         get
         {
            return RC.GetStr("RES_TOK_2841");
         }
      }

      public static string RES_TOK_2842
      {
         get
         {
            return RC.GetStr("RES_TOK_2842");
         }
      }

      public static string RES_TOK_2843
      {
         get
         {
            return RC.GetStr("RES_TOK_2843");
         }
      }

      public static string RES_TOK_2844
      {
         get
         {
            return RC.GetStr("RES_TOK_2844");
         }
      }

      public static string RES_TOK_2845
      {
         get
         {
            return RC.GetStr("RES_TOK_2845");
         }
      }

      public static string RES_TOK_2846
      {
         get
         {
            return RC.GetStr("RES_TOK_2846");
         }
      }

      public static string RES_TOK_2847
      {
         get
         {
            return RC.GetStr("RES_TOK_2847");
         }
      }

      public static string RES_TOK_2848
      {
         get
         {
            return RC.GetStr("RES_TOK_2848");
         }
      }

      public static string RES_TOK_2849
      {
         get
         {
            return RC.GetStr("RES_TOK_2849");
         }
      }

      /// <summary>
      /// RES_TOK_285 follows RES_TOK_2849 in ordinal order.
      /// </summary>
      public static string RES_TOK_285
      {
         get
         {
            return RC.GetStr("RES_TOK_285");
         }
      }

      public static string RES_TOK_2850
      {
         get
         {
            return RC.GetStr("RES_TOK_2850");
         }
      }

      public static string RES_TOK_2851
      {
         get
         {
            return RC.GetStr("RES_TOK_2851");
         }
      }

      public static string RES_TOK_2852
      {
         get
         {
            return RC.GetStr("RES_TOK_2852");
         }
      }

      public static string RES_TOK_2853
      {
         get
         {
            return RC.GetStr("RES_TOK_2853");
         }
      }

      public static string RES_TOK_2854
      {
         get
         {
            return RC.GetStr("RES_TOK_2854");
         }
      }

      public static string RES_TOK_2855
      {
         get
         {
            return RC.GetStr("RES_TOK_2855");
         }
      }

      public static string RES_TOK_2856
      {
         get
         {
            return RC.GetStr("RES_TOK_2856");
         }
      }

      public static string RES_TOK_2857
      {
         get
         {
            return RC.GetStr("RES_TOK_2857");
         }
      }

      public static string RES_TOK_2858
      {
         get
         {
            return RC.GetStr("RES_TOK_2858");
         }
      }

      public static string RES_TOK_2859
      {
         get
         {
            return RC.GetStr("RES_TOK_2859");
         }
      }

      /// <summary>
      /// RES_TOK_286 follows RES_TOK_2859 in ordinal order.
      /// </summary>
      public static string RES_TOK_286
      {
         get
         {
            return RC.GetStr("RES_TOK_286");
         }
      }

      public static string RES_TOK_2860
      {
         get
         {
            return RC.GetStr("RES_TOK_2860");
         }
      }

      public static string RES_TOK_2861
      {
         get
         {
            return RC.GetStr("RES_TOK_2861");
         }
      }

      public static string RES_TOK_2862
      {
         get
         {
            return RC.GetStr("RES_TOK_2862");
         }
      }

      public static string RES_TOK_2863
      {
         get
         {
            return RC.GetStr("RES_TOK_2863");
         }
      }

      public static string RES_TOK_2864
      {
         get
         {
            return RC.GetStr("RES_TOK_2864");
         }
      }

      public static string RES_TOK_2865
      {
         get
         {
            return RC.GetStr("RES_TOK_2865");
         }
      }

      public static string RES_TOK_2866
      {
         get
         {
            return RC.GetStr("RES_TOK_2866");
         }
      }

      public static string RES_TOK_2867
      {
         get
         {
            return RC.GetStr("RES_TOK_2867");
         }
      }

      public static string RES_TOK_2868
      {
         get
         {
            return RC.GetStr("RES_TOK_2868");
         }
      }

      public static string RES_TOK_2869
      {
         get
         {
            return RC.GetStr("RES_TOK_2869");
         }
      }

      /// <summary>
      /// RES_TOK_287 follows RES_TOK_2869 in ordinal order.
      /// </summary>
      public static string RES_TOK_287
      {
         get
         {
            return RC.GetStr("RES_TOK_287");
         }
      }

      public static string RES_TOK_2870
      {
         get
         {
            return RC.GetStr("RES_TOK_2870");
         }
      }

      public static string RES_TOK_2871
      {
         get
         {
            return RC.GetStr("RES_TOK_2871");
         }
      }

      public static string RES_TOK_2872
      {
         get
         {
            return RC.GetStr("RES_TOK_2872");
         }
      }

      public static string RES_TOK_2873
      {
         get
         {
            return RC.GetStr("RES_TOK_2873");
         }
      }

      public static string RES_TOK_2874
      {
         get
         {
            return RC.GetStr("RES_TOK_2874");
         }
      }

      public static string RES_TOK_2875
      {
         get
         {
            return RC.GetStr("RES_TOK_2875");
         }
      }

      public static string RES_TOK_2876
      {
         get
         {
            return RC.GetStr("RES_TOK_2876");
         }
      }

      public static string RES_TOK_2877
      {
         get
         {
            return RC.GetStr("RES_TOK_2877");
         }
      }

      public static string RES_TOK_2878
      {
         get
         {
            return RC.GetStr("RES_TOK_2878");
         }
      }

      public static string RES_TOK_2879
      {
         get
         {
            return RC.GetStr("RES_TOK_2879");
         }
      }

      /// <summary>
      /// RES_TOK_288 follows RES_TOK_2879 in ordinal order.
      /// </summary>
      public static string RES_TOK_288
      {
         get
         {
            return RC.GetStr("RES_TOK_288");
         }
      }

      public static string RES_TOK_2880
      {
         get
         {
            return RC.GetStr("RES_TOK_2880");
         }
      }

      public static string RES_TOK_2881
      {
         get
         {
            return RC.GetStr("RES_TOK_2881");
         }
      }

      public static string RES_TOK_2882
      {
         get
         {
            return RC.GetStr("RES_TOK_2882");
         }
      }

      public static string RES_TOK_2883
      {
         get
         {
            return RC.GetStr("RES_TOK_2883");
         }
      }

      public static string RES_TOK_2884
      {
         get
         {
            return RC.GetStr("RES_TOK_2884");
         }
      }

      public static string RES_TOK_2885
      {
         get
         {
            return RC.GetStr("RES_TOK_2885");
         }
      }

      public static string RES_TOK_2886
      {
         get
         {
            return RC.GetStr("RES_TOK_2886");
         }
      }

      public static string RES_TOK_2887
      {
         get
         {
            return RC.GetStr("RES_TOK_2887");
         }
      }

      public static string RES_TOK_2888
      {
         get
         {
            return RC.GetStr("RES_TOK_2888");
         }
      }

      public static string RES_TOK_2889
      {
         get
         {
            return RC.GetStr("RES_TOK_2889");
         }
      }

      /// <summary>
      /// RES_TOK_289 opens the final group, which stops at RES_TOK_2894 rather than running to
      /// RES_TOK_2899.
      /// </summary>
      public static string RES_TOK_289
      {
         get
         {
            return RC.GetStr("RES_TOK_289");
         }
      }

      public static string RES_TOK_2890
      {
         get
         {
            return RC.GetStr("RES_TOK_2890");
         }
      }

      public static string RES_TOK_2891
      {
         get
         {
            return RC.GetStr("RES_TOK_2891");
         }
      }

      public static string RES_TOK_2892
      {
         get
         {
            return RC.GetStr("RES_TOK_2892");
         }
      }

      public static string RES_TOK_2893
      {
         get
         {
            return RC.GetStr("RES_TOK_2893");
         }
      }

      /// <summary>
      /// RES_TOK_2894 is the last name here in ordinal order; a new key that sorts after it, such
      /// as RES_TOK_2895, would go below this block to keep the ordering.
      /// </summary>
      public static string RES_TOK_2894
      {
         get
         {
            return RC.GetStr("RES_TOK_2894");
         }
      }
   }
}
