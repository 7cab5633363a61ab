using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    /// <summary>
    /// Roof faces keyed by face ID, with a slope-and-area summary built from them.
    /// </summary>
    public class IAnnotationGroup
    {
        /// <summary>
        /// Built from Faces on the first GetSlopeArea call and never rebuilt, so faces added later
        /// are not counted, and maxColumns from later calls is ignored.
        /// </summary>
        private List<Tuple<double, double>> slopeAreas = null;

        public IAnnotationGroup()
        {
            Faces = new SortedDictionary<SktFaceID, RoofAnnotationFaceInfo>();
        }

        public SortedDictionary<SktFaceID, RoofAnnotationFaceInfo> Faces
        {
            get;
            private set;
        }

        /// <summary>
        /// The base version adds nothing and always returns false.
        /// </summary>
        public virtual bool AddFace(SktFaceID faceID, string faceName, double area, double squares, double slope, double[] boundsIn)
        {
            return false;
        }

        /// <summary>
        /// Get the slope/area or summary information.<br/>
        /// 
        /// returns false if
        /// (col > slopeAreas.Count) - 1
        /// or (row < 0 || row > 2)
        /// 
        /// col = 0...N    Maps to Slope and the maximum slope (where N is maxColumns- 2) 
        /// 
        /// row = 0        Slope
        /// row = 1        Area
        /// row = 2        Area / 100
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="maxColumns"></param>
        /// <param name="answer"></param>
        /// <returns></returns>
        public bool GetSlopeArea(int col, int row, int maxColumns, out double answer)
        {
            // Built before the row and column checks, so even a call with an invalid row fixes the
            // summary's layout.
            if (slopeAreas == null)
            {
                slopeAreas = GetGetSlopeAreaData(maxColumns);
            }

            answer = 0;

            if (row < 0 || row > 2)
            {
                return false;
            }

            if (col < 0 || col >= slopeAreas.Count)
            {
                return false;
            }

            switch (row)
            {
                case 0:
                    answer = slopeAreas[col].Item1;
                    break;
                case 1:
                    answer = slopeAreas[col].Item2;
                    break;
                case 2:
                    // For example, an area of 1250 gives 12.5 on row 2.
                    answer = slopeAreas[col].Item2 / 100;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Merges faces whose slopes round to the same whole number, sorts the groups by area from
        /// largest to smallest, keeps the first maxColumns - 1, and sums the rest into one final
        /// entry.
        /// </summary>
        private List<Tuple<double, double>> GetGetSlopeAreaData(int maxColumns)
        {
            //// Slope is not accurate enough with a double so we will round it and add the areas
            Dictionary<double, double> sa = new Dictionary<double, double>();
            foreach (var kvp in Faces)
            {
                double slope = kvp.Value.Slope;
                double area = kvp.Value.Area;
                AddSlopeArea(sa, slope, area);
            }

            //// Now we have a sloped area structure that we can easily convert to a list and then sort based on the area
            List<Tuple<double, double>> tupleList = new List<Tuple<double, double>>();
            foreach (var kvp in sa)
            {
                tupleList.Add(new Tuple<double, double>(kvp.Key, kvp.Value));
            }

            // Ties in area have no fixed order, because List.Sort is not stable.
            tupleList.Sort(CompareTupleItem2GreatestToLeast);

            //// Now we have a list that is sorted be greatest to least areas.
            List<Tuple<double, double>> answer = new List<Tuple<double, double>>();
            // With maxColumns of 1 or less nothing is kept here, so every group falls into the
            // "others" entry.
            for (int i = 0; i < (maxColumns - 1) && tupleList.Count > 0; i++) // We reserve the last one for a and we will fill it with the "others" tally
            {
                answer.Add(tupleList[0]);
                tupleList.RemoveAt(0);
            }

            //// Based on count, we may be done adding tuples
            if (tupleList.Count == 0)
            {
                return answer;
            }

            //// If there are more tuples that we need to fit in a cell, there won't be a slope in the other cell, instead we will use a double.NaN
            //// so if the slope for a given cell is double.Nan then you need to interpret it differently
            double others = 0;
            foreach (var tuple in tupleList)
            {
                others += tuple.Item2;
            }

            // A slope of NaN marks this entry as the total of the remaining groups. Example: areas
            // 500, 300, 200, 100 with maxColumns 3 give (slope, 500), (slope, 300), (NaN, 300).
            answer.Add(new Tuple<double, double>(double.NaN, others));

            return answer;
        }

        /// <summary>
        /// Add or aggregate the slope and area in the dictionary as the key and value respectively.
        /// Use ToString("F0") on the slope to get a cleaner, rounded, decimal
        /// to use as the key for the dictionary.  We are not able to use the
        /// double value as the key because the double value is too exact.
        /// </summary>
        /// <param name="slopeAreas"></param>
        /// <param name="slope"></param>
        /// <param name="area"></param>
        private static void AddSlopeArea(Dictionary<double, double> slopeAreas, double slope, double area)
        {
            // The round trip through "F0" rounds to a whole number, so slopes 5.49 and 5.2 share
            // the key 5. The format and parse both use the current culture.
            double key = double.Parse(slope.ToString("F0"));

            double existingArea;
            if (slopeAreas.TryGetValue(key, out existingArea))
            {
                slopeAreas[key] = existingArea + area;
            }
            else
            {
                slopeAreas[key] = area;
            }
        }

        private static int CompareTupleItem2GreatestToLeast(Tuple<double, double> a, Tuple<double, double> b)
        {
            // The arguments are reversed so the sort runs from largest to smallest area.
            return b.Item2.CompareTo(a.Item2);
        }
    }
}
