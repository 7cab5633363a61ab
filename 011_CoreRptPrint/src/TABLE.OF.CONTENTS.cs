/*
 * Lays out table-of-contents entries as text and line tokens on pages held in a PageCollection,
 * with two columns per page. GetAllTableOfContents collects the entries from a section tree, and
 * the constructor fixes the page size and the shared color and font tables. CreateTableContents
 * must then be called to fill Pages. GetRecordInfo splits each entry record into price list, code
 * and description, and each page gets a title, a rule, a dated footer and a page marker made of
 * repeated letters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Core.Rpt.Data;
using Core.Sys;
using Core.Data;
using Core.Rpt.Res;
using Core.Data.Res;

namespace Core.Rpt.Print {
    public class TableOfContents {
        /// <summary>
        /// Each column places the description, code and page number from left to right; the second
        /// set of offsets sits about four units to the right of the first.
        /// </summary>
        private const float DESC_1_LEFT = 0.395F;
        private const float CAT_1_LEFT = 3.125F;
        private const float PAGE_1_LEFT = 3.625F;
        private const float DESC_2_LEFT = 4.325F;
        private const float CAT_2_LEFT = 7.125F;
        private const float PAGE_2_LEFT = 7.625F;
        private const float FOOTER_PN_LEFT = 7.5415F;
        private const float FOOTER_HEIGHT = 0.5273F;
        private const float DESC_WIDTH = 2.593F;
        private const float CAT_OR_PAGE_WIDTH = 0.5F;
        private const float LINE_LEFT = 4.225F;
        private const float TOK_HEIGHT = 0.166F;


        private static Font HEADER_FONT = FontCache.GetFont( "Times New Roman" , 36F , FontStyle.Bold );
        private static Font CONTENTS_FONT = FontCache.GetFont( "Times New Roman" , 9.0F );
        private static Font CONTENTS_FONT_BOLD = FontCache.GetFont( "Times New Roman" , 9.0F , FontStyle.Bold );

        private float _pageHeight;
        private float _pageWidth;
        private float _footerTop;
        private List<TableContentsEntryStruct> _contents = new List<TableContentsEntryStruct>();
        private PageCollection _pages = new PageCollection();
        public TableOfContents( List<TableContentsEntryStruct> contents , float pageHeight , float pageWidth , List<Color> colorTable , List<Font> fontTable ) {
            _contents = contents;
            _pageHeight = pageHeight;
            // Entries must end above the footer band, so the usable height shrinks by
            // FOOTER_HEIGHT and the footer starts where that height ends; for a page height of 11
            // the footer top is 10.4727.
            _pageHeight -= FOOTER_HEIGHT;
            _footerTop = _pageHeight;
            _pageWidth = pageWidth;
            _pages.ColorTable = colorTable;
            _pages.FontTable = fontTable;          
        }


        public void CreateTableContents( String cultureName ) {
            Page pg = new Page();

            float top = 0;
            float desc_left = DESC_1_LEFT;
            float cat_left = CAT_1_LEFT;
            float page_left = PAGE_1_LEFT;
            bool usingSecondColumn = false;

            // Black and the three fonts are added to the shared tables only when absent, so
            // repeated calls do not duplicate them.
            if( !_pages.ColorTable.Contains( Color.Black ) ) {
                _pages.ColorTable.Add( Color.Black );
            }

            List<Font> fonts = _pages.FontTable;
            if( fonts.Contains( HEADER_FONT ) == false ) {
                fonts.Add( HEADER_FONT );
            }
            if( fonts.Contains( CONTENTS_FONT ) == false ) {
                fonts.Add( CONTENTS_FONT );
            }
            if( fonts.Contains( CONTENTS_FONT_BOLD ) == false ) {
                fonts.Add( CONTENTS_FONT_BOLD );
            }

            for( int i = 0 ; i < _contents.Count ; i++ ) {
                TableContentsEntryStruct tc = _contents[i];

                String code , description , priceList;
                // Parsed before the new-page check because the footer of a new page uses the price
                // list of the entry that opens the page.
                GetRecordInfo( tc._record , out priceList , out code , out description );

                //Are we on new page?
                if( pg.NumTokens == 0 ) {

                    //Create Top Tcontets Title Toknes
                    TextToken t = CreateTextToken( 0.55F , 0.25F , 0.6162F , _pageWidth - 0.5F , Core.Data.Res.RS.REP_PRINT_TOC , WrapStyle.Chop , HEADER_FONT , TextAlign.Left );
                    LineToken ln = CreateLineToken( LineDirection.Horizontal , 0.005F , 0.005F , 7.73F , DESC_1_LEFT , 1.08F );
                    pg.AddToken( t , "", _pages.ColorTable , _pages.FontTable , cultureName );
                    pg.AddToken( ln , "", _pages.ColorTable , _pages.FontTable , cultureName );

                    //Create Bottom Totken P.N Record - Page Number
                    t = CreateTextToken( _footerTop +0.135F , FOOTER_PN_LEFT - 4.083F , 0F , 4.083F , "" , WrapStyle.Chop , CONTENTS_FONT , TextAlign.Center );
                    // With a price list the footer reads the list name, a dash and a long-form
                    // date; without one it shows only a short slash-separated date, both formatted
                    // for cultureName.
                    if( priceList.Length > 0 ) {
                        t.CurrentValue = priceList + " - " +
                        PrintHelper.GetDateString( DateTime.Now , DateFormat.TEXT_MONTH_DD_YYYY , cultureName );
                    }
                    else {
                        t.CurrentValue = PrintHelper.GetDateString( DateTime.Now , DateFormat.MM_DD_YY_SLASH_SEPERATED , cultureName );
                    }
                    pg.AddToken( t , "" , _pages.ColorTable , _pages.FontTable , cultureName );

                    t = CreateTextToken( _footerTop +0.135F , FOOTER_PN_LEFT , 0F , 0.5100F , "" , WrapStyle.Chop , CONTENTS_FONT_BOLD , TextAlign.Center );
                    // The page marker is the letter i repeated once for each finished page plus
                    // one: the first page shows i, the third iii and the fourth iiii.
                    int tempPageCount = _pages.Count + 1;
                    for( int a = 0 ; a < tempPageCount ; a++ ) {
                        t.CurrentValue += "i";
                    }
                    pg.AddToken( t , "" , _pages.ColorTable , _pages.FontTable , cultureName );
                    top = 1.24F;
                }

                // Each row advances TOK_HEIGHT plus 0.1, so with a usable height of 10.4727 the
                // rows start at 1.24, 1.506 and so on; 35 fit in a column before the check trips
                // at top 10.55.
                if( top + TOK_HEIGHT > _pageHeight ) {
                    if( usingSecondColumn ) {
                        desc_left = DESC_1_LEFT;
                        cat_left = CAT_1_LEFT;
                        page_left = PAGE_1_LEFT;
                        usingSecondColumn = false;
                        _pages.Add( pg );
                        pg = new Page();
                        // When the second column is full, the page is closed and i is stepped
                        // back, so the same entry is retried on a fresh page that first gets its
                        // header and footer.
                        i--;
                        continue;
                    }
                    else {
                        desc_left = DESC_2_LEFT;
                        cat_left = CAT_2_LEFT;
                        page_left = PAGE_2_LEFT;
                        usingSecondColumn = true;

                        top = 1.24F;
                        // Switching to the second column restarts at the first row and draws a
                        // vertical divider at LINE_LEFT, starting at 1.175 with a length of the
                        // usable height minus 1.24.
                        LineToken ln0 = CreateLineToken( LineDirection.Vertical , 0.005F , _pageHeight - top , 0.005F , LINE_LEFT , 1.175F );
                        pg.AddToken( ln0 , "" , _pages.ColorTable , _pages.FontTable , cultureName );
                    }
                }

                TextToken t0 = CreateContentEntryToken( top , desc_left , DESC_WIDTH , description , TextAlign.Right );
                TextToken t1 = CreateContentEntryToken( top , cat_left , CAT_OR_PAGE_WIDTH , code , TextAlign.Right );
                TextToken t2 = CreateContentEntryToken( top , page_left , CAT_OR_PAGE_WIDTH , tc._pageNumber.ToString() , TextAlign.Center );

                top += TOK_HEIGHT + 0.1F;
                pg.AddToken( t0 , "" , _pages.ColorTable , _pages.FontTable , cultureName );
                pg.AddToken( t1 , "" , _pages.ColorTable , _pages.FontTable , cultureName );
                pg.AddToken( t2 , "" , _pages.ColorTable , _pages.FontTable , cultureName );
            }

            // An empty contents list yields no pages; otherwise the last, partly filled page is
            // kept.
            if( pg.NumTokens > 0 )
                _pages.Add( pg );
        }

        [NotNull]
        private static TextToken CreateContentEntryToken( float top , float left , float width , [NotNull] String value , TextAlign align ) {
            return CreateTextToken( top , left , TOK_HEIGHT , width , value , WrapStyle.Chop , CONTENTS_FONT , align );
        }
        [NotNull]
        private static TextToken CreateTextToken( float top , float left , float height , float width , [NotNull] String value ,
                                                   WrapStyle wrap , [NotNull] Font font , TextAlign align ) {
            TextToken t = new TextToken();
            t.Top = top;
            t.Left = left;
            // A height of zero leaves the token's own height untouched; the footer tokens pass
            // zero.
            if( height > 0 )
                t.Height = height;
            t.Width = width;
            t.CurrentValue = value;
            t.WrappingStyle = wrap;
            t.Font = font;
            t.Alignment = align;
            return t;
        }
        [NotNull]
        private static LineToken CreateLineToken( LineDirection direction , float lHeight , float height , float width , float left , float top ) {
            LineToken token = new LineToken();
            token.Direction = direction;
            token.LineHeight = lHeight;
            token.Height = height;
            token.Width = width;
            token.Left = left;
            token.Top = top;

            return token;
        }

        /// <summary>
        /// Expects the price list, code and description separated by bars, and everything after the
        /// second bar, further bars included, is the description. Without a first bar all three
        /// come back empty, and without a second bar only the price list is kept. For PL1|A10|SITE
        /// WORK the result is PL1, A10 and Site Work.
        /// </summary>
        private static void GetRecordInfo( string record , out String priceList , out String code , out String description ) {
            int i = record.IndexOf( '|' );
            if( i > -1 )
                priceList = record.Substring( 0 , i );
            else {
                priceList = "";
                code = "";
                description = "";
                return;
            }
            i++;
            int j = record.IndexOf( '|' , i );
            if( j > -1 )
                code = record.Substring( i , j - i );
            else {
                code = "";
                description = "";
                return;
            }
            j++;
            description = record.Substring( j , record.Length - j );

            // Descriptions other than the two resource strings are lowercased and then title-cased
            // with the current thread culture, not with the cultureName used for the page.
            if( description != Core.Rpt.Res.RS.RES_TOK_9716 && description != Core.Rpt.Res.RS.RES_TOK_2175 )
                description = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase( description.ToLower() );
        }

        /// <summary>
        /// Walks the section tree depth first and lists a section's own entry before those of its
        /// descendants. An entry is taken only from sections flagged TableContent with a non-empty
        /// entry, and every entry gets page number 0. Only Section children are followed.
        /// </summary>
        public static List<TableContentsEntryStruct> GetAllTableOfContents( Section s ) {
            List<TableContentsEntryStruct> ret = new List<TableContentsEntryStruct>();

            if( s.TableContent && s.ContentsEntry.Length > 0 ) {
                ret.Add( new TableContentsEntryStruct( s.ContentsEntry , 0 ) );
            }

            foreach( TokenBase tok in s.Children ) {
                Section section = tok as Section;
                if( section != null )
                    ret.AddRange( GetAllTableOfContents( section ) );
            }

            return ret;
        }

        public PageCollection Pages {
            get {
                return _pages;
            }
        }
    }
}
