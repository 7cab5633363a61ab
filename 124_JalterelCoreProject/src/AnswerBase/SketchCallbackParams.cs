/*
 * Carries the parameters of a sketch print callback and round-trips them through a '|'-delimited
 * string. The string has eleven fields in fixed order: height, width, doc index, image type, page
 * index, item ID, struct ID, flags, second estimate as 1 or 0, level ID and roof group ID. One
 * constructor parses such a string and the other takes the values directly. ConvertToString writes
 * the current values back out in the same order.
 */
#region Using Statements

using System;

#endregion // Using Statements

namespace Jalterel.Core.Project.AnswerBase
{
    public class SketchCallbackParams
    {
        private const char DELIMINATOR = '|';

        private double _recHeight;
        private double _recWidth;
        private int _docIdx;
        private int _imageType;
        private int _pageIdx;
        private long _itemID;
        private long _structID;
        private uint _sketchFlags;
        private bool _secondEstimate;

        public SketchCallbackParams(string scpString)
        {
            PopulateFromString(scpString);
        }

        /// <summary>
        /// Height comes before width here, and the second-estimate flag sits between the flags and
        /// the level ID, the same order as the string.
        /// </summary>
        public SketchCallbackParams(
            double rh,
            double rw,
            int di,
            int it,
            int pi,
            long ii,
            long si,
            uint sf,
            bool se,
            long li,
            long rgi)
        {
            RecHeight = rh;
            RecWidth = rw;
            DocIdx = di;
            ImageType = it;
            PageIdx = pi;
            ItemID = ii;
            StructID = si;
            LevelID = li;
            RoofGroupID = rgi;
            SketchFlags = sf;
            SecondEstimate = se;
        }

        public long LevelID { get; set; }
        public long RoofGroupID { get; set; }

        public double RecHeight
        {
            get
            {
                return _recHeight;
            }
            set
            {
                _recHeight = value;
            }
        }

        public double RecWidth
        {
            get
            {
                return _recWidth;
            }
            set
            {
                _recWidth = value;
            }
        }

        public int DocIdx
        {
            get
            {
                return _docIdx;
            }
            set
            {
                _docIdx = value;
            }
        }

        public int ImageType
        {
            get
            {
                return _imageType;
            }
            set
            {
                _imageType = value;
            }
        }

        public int PageIdx
        {
            get
            {
                return _pageIdx;
            }
            set
            {
                _pageIdx = value;
            }
        }

        public long ItemID
        {
            get
            {
                return _itemID;
            }
            set
            {
                _itemID = value;
            }
        }

        public long StructID
        {
            get
            {
                return _structID;
            }
            set
            {
                _structID = value;
            }
        }

        public uint SketchFlags
        {
            get
            {
                return _sketchFlags;
            }
            set
            {
                _sketchFlags = value;
            }
        }

        public bool SecondEstimate
        {
            get
            {
                return _secondEstimate;
            }
            set
            {
                _secondEstimate = value;
            }
        }

        public string ConvertToString()
        {
            return ConvertToString(
                RecHeight,
                RecWidth,
                DocIdx,
                ImageType,
                PageIdx,
                ItemID,
                StructID,
                SketchFlags,
                SecondEstimate,
                LevelID,
                RoofGroupID);
        }

        /// <summary>
        /// Turns the bool into 1 or 0, which PopulateFromString reads back as true only for 1.
        /// </summary>
        public static string ConvertToString(
            double rh,
            double rw,
            int di,
            int it,
            int pi,
            long ii,
            long si,
            uint sf,
            bool se,
            long li,
            long rgi)
        {
            return ConvertToString(rh, rw, di, it, pi, ii, si, sf, se ? 1 : 0, li, rgi);
        }

        public static string ConvertToString(
            double rh,
            double rw,
            int di,
            int it,
            int pi,
            long ii,
            long si,
            uint sf,
            int se,
            long li,
            long rgi)
        {
            // Index 0 is the delimiter and values start at 1; e.g. 100, 50, 2, 368, -1, 5, -1, 0,
            // false, 5, -1 gives "100|50|2|368|-1|5|-1|0|0|5|-1". Doubles are formatted with the
            // current culture, and double.TryParse reads them back with the same culture.
            string str = string.Format(
                "{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}{8}{0}{9}{0}{10}{0}{11}",
                DELIMINATOR,
                rh,
                rw,
                di,
                it,
                pi,
                ii,
                si,
                sf,
                se,
                li,
                rgi);

            return str;
        }

        // Note: This version IGNORES any parts that don't fit the available data.
        public void PopulateFromString(string scpString)
        {
            string[] tempArray;
            // Split always returns at least one element and never null entries, so the length
            // checks are what stop the parse; a null input string throws here.
            tempArray = scpString.Split(DELIMINATOR);

            int curIdx = 0;
            if (tempArray[curIdx] != null)
            {
                // The first five fields use TryParse, so text that does not parse sets the field
                // to 0 and the index still advances.
                double.TryParse(tempArray[curIdx++], out _recHeight);
            }
            if (tempArray.Length > curIdx && tempArray[curIdx] != null)
            {
                double.TryParse(tempArray[curIdx++], out _recWidth);
            }
            if (tempArray.Length > curIdx && tempArray[curIdx] != null)
            {
                int.TryParse(tempArray[curIdx++], out _docIdx);
            }
            if (tempArray.Length > curIdx && tempArray[curIdx] != null)
            {
                int.TryParse(tempArray[curIdx++], out _imageType);
            }
            if (tempArray.Length > curIdx && tempArray[curIdx] != null)
            {
                int.TryParse(tempArray[curIdx++], out _pageIdx);
            }
            if (tempArray.Length > curIdx && tempArray[curIdx] != null)
            {
                // From here on Convert is used, so an empty or non-numeric field throws a
                // FormatException instead of becoming 0.
                ItemID = Convert.ToInt64(tempArray[curIdx++]);
            }
            if (tempArray.Length > curIdx && tempArray[curIdx] != null)
            {
                StructID = Convert.ToInt64(tempArray[curIdx++]);
            }
            if (tempArray.Length > curIdx && tempArray[curIdx] != null)
            {
                SketchFlags = Convert.ToUInt32(tempArray[curIdx++]);
            }
            if (tempArray.Length > curIdx && tempArray[curIdx] != null)
            {
                // Only the integer 1 yields true; 0 or any other number yields false.
                SecondEstimate = (Convert.ToInt32(tempArray[curIdx++]) == 1);
            }
            if (tempArray.Length > curIdx && tempArray[curIdx] != null)
            {
                LevelID = Convert.ToInt64(tempArray[curIdx++]);
            }
            if (tempArray.Length > curIdx && tempArray[curIdx] != null)
            {
                // Fields missing from a short string keep their current values; through the string
                // constructor that means 0 or false, e.g. a nine-field string leaves LevelID and
                // RoofGroupID at 0.
                RoofGroupID = Convert.ToInt64(tempArray[curIdx]);
            }
        }
    }
}
