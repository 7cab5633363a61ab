using Sketch;
using Sketch.Sys;
using System.Collections.Generic;

namespace Sketch.Sys
{
    /// <summary>
    /// A list of intervals kept in order along the segment, where neighbours share endpoints.
    /// </summary>
    public class TIntervals : List<TInterval>
    {
        public TIntervals() : base() { }

        public bool IsAllOff()
        {
            foreach (TInterval interval in this) if (interval.On) return false;
            return true;//no on interval was found
        }

        /// <summary>
        /// Shared endpoints belong to both neighbours, so a boundary between an on and an off
        /// interval reads as visible.
        /// </summary>
        public bool GetBoolByTvalue(double t)
        {
            foreach (TInterval ti in this)
            {
                if (ti.IsInInterval(t))
                {
                    if (ti.On) return true;
                }

            }
            return false;
        }
        public LineSegs GetLineSegsByBool(LineSeg line, bool on)
        {
            LineSegs v = new LineSegs();
            foreach (TInterval tinterval in this)
            {
                if (tinterval.On == on)
                {
                    PointD s = line.GetPointByT(tinterval.Start);//unfortunately this will only work with line
                    PointD e = line.GetPointByT(tinterval.End);
                    LineSeg lineSeg = new LineSeg(s, e);
                    v.Add(lineSeg);
                }
            }
            return v;
        }
        /// <summary>
        /// Only off intervals change the list once it holds something, and each on interval it
        /// overlaps becomes off over the overlap.
        /// </summary>
        public void AddAndCombine(TInterval interval)
        {

            // The first interval is stored as given, on or off, and sets the range the later ones
            // are clipped to.
            if (Count == 0)
            {
                Add(interval);
                return;//things get confusing below on this case because of Count-1
            }

            if (interval.On) return;//original and combined only has off segments.
            if (interval.Start == interval.End) return;//if it is a point we don't need to remove anything

            //now deal with the interval itself
            for (int i = 0; i < Count; i++)
            {
                TInterval aFromOriginal = this[i];
                // Off intervals are skipped, so hiding an already hidden stretch changes nothing.
                if (aFromOriginal.On && !interval.DoesNotOverlap(aFromOriginal))//if the original from the current index is an On interval (not a hit) and the params input does overlap 
                {//if interval is fully covering the on interval 
                    if (interval.Start <= aFromOriginal.Start && interval.End >= aFromOriginal.End)
                        Replace(i, new TInterval[] { new TInterval(false, aFromOriginal.Start, aFromOriginal.End) });
                    //else if interval is covering the start of the on interval
                    else if (interval.Start <= aFromOriginal.Start && interval.End < aFromOriginal.End)
                    {
                        Replace(i, new TInterval[] {
                            new TInterval(false, aFromOriginal.Start, interval.End),
                            new TInterval(true, interval.End, aFromOriginal.End)
                        });
                        // Skips the on remainder just inserted, which ends beyond the hidden range
                        // and so cannot be split further.
                        i++;//move to be next so the next replace starts at the next index.
                    }
                    //else if interval is covering the middle of the on interval
                    else if (interval.Start > aFromOriginal.Start && interval.End < aFromOriginal.End)
                    {
                        TInterval on1 = new TInterval(true, aFromOriginal.Start, interval.Start);
                        TInterval off = new TInterval(false, interval.Start, interval.End);
                        TInterval on2 = new TInterval(true, interval.End, aFromOriginal.End);
                        // Example: on [0,10] hidden by [3,5] becomes on [0,3], off [3,5], on
                        // [5,10].
                        Replace(i, new TInterval[] { on1, off, on2 });
                        // Steps past the off piece and the second on piece.
                        i += 2;
                    }
                    //else if interval is covering the end of the on interval
                    else if (interval.Start > aFromOriginal.Start && interval.End >= aFromOriginal.End)
                    {
                        Replace(i, new TInterval[] {
                            new TInterval(true, aFromOriginal.Start, interval.Start),
                            new TInterval(false, interval.Start, aFromOriginal.End)
                        });
                        i++;//move to be next so the next replace starts at the next index.
                    }
                }
            }
            Combine();
        }
        /// <summary>
        /// Inserting from last to first at the same index leaves the pieces in their given order.
        /// </summary>
        private void Replace(int index, params TInterval[] with)
        {

            RemoveAt(index);
            for (int i = with.Length - 1; i >= 0; i--)
                Insert(index, with[i]);
        }
        /// <summary>
        /// Merges neighbours with the same flag, keeping the first Start and the second End, so no
        /// two neighbours share a flag.
        /// </summary>
        private void Combine()
        {
            //loop from back to front
            for (int i = Count - 1; i > 0; i--)
            {
                //if two sibling intervals have the same On value
                if (this[i].On == this[i - 1].On)
                {
                    bool setOn = this[i].On;
                    double setEnd = this[i].End;
                    double setStart = this[i - 1].Start;
                    RemoveAt(i);
                    RemoveAt(i - 1);
                    Insert(i - 1, new TInterval(setOn, setStart, setEnd));
                }
            }
        }
    }
}
