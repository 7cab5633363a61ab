/*
 * Supplies fixed pick lists of framing sizes and thicknesses. Each size is held as a Double on a
 * scale of 127 per inch. Every public property hands one private array to GetCollectionFromValues.
 * That method pairs each value with display text in inches or millimetres and wraps the list as
 * read-only. A new list is built on every property read, so callers never share or alter the
 * arrays.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula {
   public static class FormulaStaticSizeCollections {
      /// <summary>
      /// All sizes use 127 units per inch. GetStandardString therefore divides by 127 for inches,
      /// and GetMetricString divides by 5, because 127 / 25.4 mm per inch = 5 units per mm.
      /// </summary>
      private const Double _twoInchesInSketchUnits = 2 * 127;
      private const Double _fourInchesInSketchUnits = 4 * 127;
      private const Double _sixInchesInSketchUnits = 6 * 127;
      private const Double _eightInchesInSketchUnits = 8 * 127;
      private const Double _tenInchesInSketchUnits = 10 * 127;
      private const Double _twelveInchesInSketchUnits = 12 * 127;
      private const Double _sixteenInchesInSketchUnits = 16 * 127;
      /// <summary>
      /// 19.2 inches gives 2438.4 units, the only value that is not whole. It shows as 19.2" in the
      /// standard list and, since 2438.4 / 5 = 487.68, as 488 mm in the metric one.
      /// </summary>
      private const Double _nineteenInchesInSketchUnits = 19.2 * 127;
      private const Double _twentyFourInchesInSketchUnits = 24 * 127;

      /// <summary>
      /// Rafter, joist and stud centers hold the same four values but are separate arrays, so
      /// editing one list leaves the others unchanged. The order here is the order the caller gets.
      /// </summary>
      [NotNull]
      private static readonly Double[] _rafterCenters = new[] {
                                                                 _twelveInchesInSketchUnits,
                                                                 _sixteenInchesInSketchUnits,
                                                                 _nineteenInchesInSketchUnits,
                                                                 _twentyFourInchesInSketchUnits
                                                              };

      /// <summary>
      /// Rafter, joist and header widths likewise hold the same five values, 4 to 12 inches, in
      /// separate arrays.
      /// </summary>
      [NotNull]
      private static readonly Double[] _rafterWidths = new[] {
                                                                _fourInchesInSketchUnits,
                                                                _sixInchesInSketchUnits,
                                                                _eightInchesInSketchUnits,
                                                                _tenInchesInSketchUnits,
                                                                _twelveInchesInSketchUnits
                                                             };

      [NotNull]
      private static readonly Double[] _joistCenters = new[] {
                                                                _twelveInchesInSketchUnits, 
                                                                _sixteenInchesInSketchUnits, 
                                                                _nineteenInchesInSketchUnits, 
                                                                _twentyFourInchesInSketchUnits
                                                             };

      [NotNull]
      private static readonly Double[] _joistWidths = new[] {
                                                               _fourInchesInSketchUnits, 
                                                               _sixInchesInSketchUnits, 
                                                               _eightInchesInSketchUnits, 
                                                               _tenInchesInSketchUnits, 
                                                               _twelveInchesInSketchUnits
                                                            };

      /// <summary>
      /// The metric list shows these thicknesses as 152, 203, 254 and 305 mm, from 762, 1016, 1270
      /// and 1524 divided by 5 and rounded.
      /// </summary>
      [NotNull]
      private static readonly Double[] _thicknesses = new[] {
                                                               _sixInchesInSketchUnits, 
                                                               _eightInchesInSketchUnits, 
                                                               _tenInchesInSketchUnits,
                                                               _twelveInchesInSketchUnits
                                                            };

      [NotNull]
      private static readonly Double[] _studCenters = new[] {
                                                               _twelveInchesInSketchUnits, 
                                                               _sixteenInchesInSketchUnits, 
                                                               _nineteenInchesInSketchUnits, 
                                                               _twentyFourInchesInSketchUnits
                                                            };

      /// <summary>
      /// Stud widths start at 2 inches. _studWidths4 below is the same list without that first
      /// entry.
      /// </summary>
      [NotNull]
      private static readonly Double[] _studWidths = new[] {
                                                              _twoInchesInSketchUnits, 
                                                              _fourInchesInSketchUnits, 
                                                              _sixInchesInSketchUnits,
                                                              _eightInchesInSketchUnits,
                                                              _tenInchesInSketchUnits
                                                           };

      [NotNull]
      private static readonly Double[] _studWidths4 = new[] {
                                                               _fourInchesInSketchUnits, 
                                                               _sixInchesInSketchUnits, 
                                                               _eightInchesInSketchUnits,
                                                               _tenInchesInSketchUnits
                                                            };

      [NotNull]
      private static readonly Double[] _headerWidths = new[] {
                                                               _fourInchesInSketchUnits, 
                                                               _sixInchesInSketchUnits, 
                                                               _eightInchesInSketchUnits,
                                                               _tenInchesInSketchUnits,
                                                               _twelveInchesInSketchUnits
                                                            };

      /// <summary>
      /// Header thicknesses of 2, 4 and 6 inches show as 51, 102 and 152 mm, since 254 / 5 = 50.8
      /// and 508 / 5 = 101.6 round to the nearest whole number.
      /// </summary>
      [NotNull]
      private static readonly Double[] _headerThicknesses = new[] {
                                                                     _twoInchesInSketchUnits, 
                                                                     _fourInchesInSketchUnits, 
                                                                     _sixInchesInSketchUnits
                                                                  };
      /// <summary>
      /// Each Standard/Metric pair reads the same array and differs only in the isMetric flag. Both
      /// lists therefore carry identical values in the same order and differ only in their keys.
      /// </summary>
      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> StandardRafterCenters {
         get {
            return GetCollectionFromValues(_rafterCenters, false);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> MetricRafterCenters {
         get {
            return GetCollectionFromValues(_rafterCenters, true);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> StandardRafterWidths {
         get {
            return GetCollectionFromValues(_rafterWidths, false);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> MetricRafterWidths {
         get {
            return GetCollectionFromValues(_rafterWidths, true);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> StandardJoistCenters {
         get {
            return GetCollectionFromValues(_joistCenters, false);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> MetricJoistCenters {
         get {
            return GetCollectionFromValues(_joistCenters, true);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> StandardJoistWidths {
         get {
            return GetCollectionFromValues(_joistWidths, false);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> MetricJoistWidths {
         get {
            return GetCollectionFromValues(_joistWidths, true);
         }
      }

      /// <summary>
      /// Each access calls GetCollectionFromValues again and allocates a fresh list, so a caller
      /// that reads a property repeatedly can keep the result instead.
      /// </summary>
      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> StandardStudCenters {
         get {
            return GetCollectionFromValues(_studCenters, false);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> MetricStudCenters {
         get {
            return GetCollectionFromValues(_studCenters, true);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> StandardThicknesses {
         get {
            return GetCollectionFromValues(_thicknesses, false);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> MetricThicknesses {
         get {
            return GetCollectionFromValues(_thicknesses, true);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> StandardStudWidths {
         get {
            return GetCollectionFromValues(_studWidths, false);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> MetricStudWidths {
         get {
            return GetCollectionFromValues(_studWidths, true);
         }
      }

      /// <summary>
      /// The 4 variant drops the 2-inch entry, so its lists have four items against five for
      /// StudWidths.
      /// </summary>
      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> StandardStudWidths4 {
         get {
            return GetCollectionFromValues(_studWidths4, false);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> MetricStudWidths4 {
         get {
            return GetCollectionFromValues(_studWidths4, true);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> StandardHeaderWidths {
         get {
            return GetCollectionFromValues(_headerWidths, false);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> MetricHeaderWidths {
         get {
            return GetCollectionFromValues(_headerWidths, true);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> StandardHeaderThicknesses {
         get {
            return GetCollectionFromValues(_headerThicknesses, false);
         }
      }

      [NotNull]
      public static IEnumerable<KeyValuePair<String, Double>> MetricHeaderThicknesses {
         get {
            return GetCollectionFromValues(_headerThicknesses, true);
         }
      }

      [NotNull]
      private static IEnumerable<KeyValuePair<String, Double>> GetCollectionFromValues([NotNull] Double[] values, Boolean isMetric) {
         var collection = new List<KeyValuePair<String, Double>>();

         // Keys are not checked for uniqueness. Each array holds distinct sizes, so their display
         // texts differ as well.
         foreach (var value in values) {
            var keyValuePair = value;
            var displayText = !isMetric ? GetStandardString(keyValuePair) ?? String.Empty : GetMetricString(keyValuePair);
            collection.Add(new KeyValuePair<String, Double>(displayText, keyValuePair));
         }

         // Wrapping the list in ReadOnlyCollection stops callers from adding, removing or
         // replacing entries through the returned reference. The wrapped list is not kept anywhere
         // else.
         return new ReadOnlyCollection<KeyValuePair<String, Double>>(collection);
      }

      /// <summary>
      /// Divides by 5 units per millimetre and formats with "0", which rounds to a whole number.
      /// Example: 16 inches is 2032 / 5 = 406.4, shown as 406 mm.
      /// </summary>
      [NotNull]
      private static String GetMetricString(Double value) {
         // Millimeters.
         return ((value/5).ToString("0") + " mm") ?? String.Empty;
      }

      /// <summary>
      /// Divides by 127 and formats with "0.#", so whole inches show without a decimal, as 16", and
      /// 19.2 keeps one digit. The decimal separator follows the current culture.
      /// </summary>
      [NotNull]
      private static String GetStandardString(Double value) {
         return ((value/127).ToString("0.#") + "\"");
      }
   }
}
