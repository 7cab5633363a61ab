using System;
using System.Drawing.Printing;

using iTextSharp.text;
using iTextSharp.text.pdf;

using Core.Rpt.Data;
using Core.Sys.Drawing;
using Core.Win32;

namespace Core.Rpt.Print {
    /// <summary>
    /// Unprintable margins of a printer page, in inches.
    /// </summary>
    public struct InchMargins {
        public float left;
        public float right;
        public float top;
        public float bottom;

        public InchMargins( float l, float r, float t, float b ) {
            left = l;
            right = r;
            top = t;
            bottom = b;
        }
    }
    /// <summary>
    /// Reads device capabilities from a printer device context through GetDeviceCaps; the hdc must
    /// be a valid device context for the whole call.
    /// </summary>
    public class PrinterCapabilities {
        /// <summary>
        /// GetDeviceCaps index values for the Win32 GDI queries below.
        /// </summary>
        private const int HORZRES = 8;
        private const int VERTRES = 10;
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;
        private const int PHYSICALWIDTH = 110;
        private const int PHYSICALHEIGHT = 111;
        private const int PHYSICALOFFSETX = 112;
        private const int PHYSICALOFFSETY = 113;

        public static int GetDPIx( IntPtr hdc ) {
            return Gdi32.GetDeviceCaps( hdc , LOGPIXELSX );
        }
        public static int GetDPIy( IntPtr hdc ) {
            return Gdi32.GetDeviceCaps( hdc , LOGPIXELSY );
        }
        public static int GetMarginLeft( IntPtr hdc ) {
            return Gdi32.GetDeviceCaps( hdc , PHYSICALOFFSETX );
        }
        public static int GetMarginTop( IntPtr hdc ) {
            return Gdi32.GetDeviceCaps( hdc , PHYSICALOFFSETY );
        }
        public static int GetPrintAreaVertical( IntPtr hdc ) {
            return Gdi32.GetDeviceCaps( hdc , VERTRES );
        }
        public static int GetPrintAreaHorizontal( IntPtr hdc ) {
            return Gdi32.GetDeviceCaps( hdc , HORZRES );
        }
        public static int GetPhysicalWidth( IntPtr hdc ) {
            return Gdi32.GetDeviceCaps( hdc , PHYSICALWIDTH );
        }
        public static int GetPhysicalHeight( IntPtr hdc ) {
            return Gdi32.GetDeviceCaps( hdc , PHYSICALHEIGHT );
        }
        /// <summary>
        /// Top margin is the physical offset in dots divided by vertical dots per inch, e.g. 60
        /// dots at 300 dpi gives 0.2 inches.
        /// </summary>
        public static float TopUnprintableMargin( IntPtr hdc ) {
            float marginInDevice = GetMarginTop( hdc );
            float dpi = Convert.ToSingle( GetDPIy( hdc ) );
            // convert device units (dots) to logical units (inches)
            float marginInLogical = marginInDevice / dpi;
            // A negative result is replaced by a fixed 0.2 inch margin.
            if( marginInLogical < 0.0F ) {
                marginInLogical = 0.2F; // if for some reason we get negative,
                // then the printer is reporting it can print outside of margins
            }
            return marginInLogical;
        }
        public static float LeftUnprintableMargin( IntPtr hdc ) {
            float marginInDevice = GetMarginLeft( hdc );
            float dpi = Convert.ToSingle( GetDPIx( hdc ) );
            // convert device units (dots) to logical units (inches)
            float marginInLogical = marginInDevice / dpi;
            if( marginInLogical < 0.0F ) {
                marginInLogical = 0.2F; // if for some reason we get negative,
                // then the printer is reporting it can print outside of margins
            }
            return marginInLogical;
        }
        /// <summary>
        /// Right margin is physical width minus printable width minus the left offset, e.g. 2550 -
        /// 2400 - 60 = 90 dots, which is 0.3 inches at 300 dpi.
        /// </summary>
        public static float RightUnprintableMargin( IntPtr hdc ) {
            // See http://www.microsoft.com/msdownload/ddk/winddk_docs.exe
            // the HORZRES and VERTRES are the printable area.
            // So to get unprintable areas it's Physical minus Printable.
            float unprintableMarginInDevice = checked( GetPhysicalWidth( hdc ) - GetPrintAreaHorizontal( hdc ) - GetMarginLeft( hdc ) );
            float dpi = Convert.ToSingle( GetDPIx( hdc ) );
            // convert device units (dots) to logical units (inches)
            float marginInLogical = unprintableMarginInDevice / dpi;
            if( marginInLogical < 0.0F ) {
                marginInLogical = 0.2F; // if for some reason we get negative,
                // then the printer is reporting it can print outside of margins
            }
            return marginInLogical;
        }
        /// <summary>
        /// Bottom margin uses the same subtraction as the right margin, with height, vertical
        /// resolution and the top offset.
        /// </summary>
        public static float BottomUnprintableMargin( IntPtr hdc ) {
            // See http://www.microsoft.com/msdownload/ddk/winddk_docs.exe
            // the HORZRES and VERTRES are the printable area.
            // So to get unprintable areas it's Physical minus Printable.
            float unprintableMarginInDevice = checked( GetPhysicalHeight( hdc ) - GetPrintAreaVertical( hdc ) - GetMarginTop( hdc ) );
            float dpi = Convert.ToSingle( GetDPIy( hdc ) );
            // convert device units (dots) to logical units (inches)
            float marginInLogical = unprintableMarginInDevice / dpi;
            if( marginInLogical < 0.0F ) {
                marginInLogical = 0.2F; // if for some reason we get negative,
                // then the printer is reporting it can print outside of margins
            }
            return marginInLogical;
        }

        /// <summary>
        /// Each margin queries the device separately; the result is in InchMargins order left,
        /// right, top, bottom.
        /// </summary>
        public static InchMargins GetUnprintableMargins( IntPtr hdc ) {
            return new InchMargins( LeftUnprintableMargin( hdc ) , RightUnprintableMargin( hdc ) , TopUnprintableMargin( hdc ) , BottomUnprintableMargin( hdc ) );

        }

    }
}
