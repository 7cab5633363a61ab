/*
 * Runs printing and print preview through an assembly loaded by name at run time, reaching its
 * types only through reflection. The static constructor tries the load once and records whether
 * printing is available. CreatePS creates one shared printing system object the first time it is
 * needed. CreateLink builds a new link on each call, binds it to that system and the printable,
 * and builds its document. ShowPreview shows that link's preview, while Print prints through the
 * shared printing system once a link has built the document.
 */
namespace DevExpress.XtraPrinting {
    using System;
    using System.Reflection;

    public class PrintHelper {
        static bool isPrintingAvailable;
        static Assembly printingAssembly;
        static object ps;
        static PrintHelper() {
            try {
                // Any load failure leaves printingAssembly null, which makes IsPrintingAvailable
                // false for the whole process.
                printingAssembly  = Assembly.Load("DevExpress.XtraPrinting");
            } catch {
                printingAssembly = null;
            }
            isPrintingAvailable = printingAssembly != null;
        }
        public static bool IsPrintingAvailable { get { return isPrintingAvailable; } }
        protected static void CreatePS() {
            if(printingAssembly == null) return;
            // The printing system is created once and reused by every later link.
            if(ps != null) return;

            ps = printingAssembly.CreateInstance("DevExpress.XtraPrinting.PrintingSystem");
        }
        protected static object CreateLink(IPrintable printable) {
            if(printable == null) return null;
            
            CreatePS();
            // Assembly.CreateInstance returns null when the type is not found, and that null
            // passes on to the callers.
            if(ps == null) return null;

            object link = printingAssembly.CreateInstance("DevExpress.XtraPrinting.PrintableComponentLink");
            if(link == null) return null;

            Type type = link.GetType();

            // Sets the printing system and the component first, then calls CreateDocument, which
            // builds the document from them.
            type.InvokeMember("PrintingSystem", BindingFlags.SetProperty, null, link, new object[]{ps});
            type.InvokeMember("Component", BindingFlags.SetProperty, null, link, new object[]{printable});
            type.InvokeMember("CreateDocument", BindingFlags.InvokeMethod, null, link, null);

            return link;
        }
        public static void ShowPreview(IPrintable printable) {
            object link = CreateLink(printable);
            if(link != null) 
                link.GetType().InvokeMember("ShowPreview", BindingFlags.InvokeMethod, null, link, null);
        }
        public static void Print(IPrintable printable) {
            if(CreateLink(printable) == null) return;
            // ps is not null here, because CreateLink returns null whenever ps is null.
            ps.GetType().InvokeMember("Print", BindingFlags.InvokeMethod, null, ps, null);
        }
    }
}
