/*
 * Extends a list of pages with the color and font tables shared by all of them. Print objects
 * store indexes into these tables, and GetColor and GetFont turn an index back into a value, with
 * a fallback when the index is out of range.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Core.Rpt.Data
    {
    //************************************************************************
    public class PageCollection : List<Page>
        {
        //********************************************************************
        private List<Color> _colorTbl = new List<Color>();
        private List<Font> _fontTbl= new List<Font>();

        //********************************************************************
        public List<Color> ColorTable
            {
            get
                {
                return _colorTbl;
                }
            set
                {
                _colorTbl = value;
                }
            }

        //********************************************************************
        public List<Font> FontTable
            {
            get
                {
                return _fontTbl;
                }
            set
                {
                _fontTbl = value;
                }
            }

        //********************************************************************
        public Color GetColor(int colorIdx)
            {
            // An index below zero or at or past the count returns White. With three colors, index
            // 3 gives White and index 2 gives the last entry.
            return (colorIdx >= _colorTbl.Count | colorIdx < 0) ? Color.White : _colorTbl[colorIdx];
            }

        //********************************************************************
        public Font GetFont(int fontIdx)
            {
            // An out-of-range index falls back to an 11-point Times New Roman font taken from
            // FontCache.
            if((fontIdx >= _fontTbl.Count | fontIdx < 0))
                return FontCache.GetFont("Times New Roman", 11.0f);
            return _fontTbl[fontIdx];
            }
        }
    }
