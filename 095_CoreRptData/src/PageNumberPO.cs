/*
 * Builds the print object for a page-number field: the usual text print settings plus text placed
 * before and after the number, resolved for one culture when the object is loaded.
 */
using System.Collections.Generic;
using System.Drawing;
using Core.Sys;

namespace Core.Rpt.Data
    {
    //************************************************************************
    public class PageNumberPO : TextTokenPO
        {
        //********************************************************************
        private string _preSymbol = "";
        /// <summary>
        /// Both symbols default to empty, so an object made with the parameterless constructor
        /// prints no surrounding text.
        /// </summary>
        private string _postSymbol = "";

        //********************************************************************
        public PageNumberPO()
            {
            }

        //********************************************************************
        public PageNumberPO(TextToken t, List<Color> colorTable, List<Font> fontTable, string cultureName)
            {
            LoadFromPNToken(t, colorTable, fontTable, cultureName);
            }

        //********************************************************************
        public void LoadFromPNToken(TextToken t, List<Color> colorTable, List<Font> fontTable, string cultureName)
            {
            // The text settings are loaded first, then the symbols are fetched once for
            // cultureName. Changing the culture later does not update them; the object has to be
            // loaded again.
            LoadFromTextToken(t, colorTable, fontTable);
            _preSymbol = t.GetPreSymbol(cultureName);
            _postSymbol = t.GetPostSymbol(cultureName);
            }

        //********************************************************************
        public string PreSymbol
            {
            get
                {
                return _preSymbol;
                }
            set
                {
                _preSymbol = value;
                }
            }

        //********************************************************************
        public string PostSymbol
            {
            get
                {
                return _postSymbol;
                }
            set
                {
                _postSymbol = value;
                }
            }
        }
    }
