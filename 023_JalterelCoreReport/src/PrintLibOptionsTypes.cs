/*
 * Groups delegates that receive the IPrintLibOptions in use; only PrintToPrinterHandler returns a
 * value, a bool.
 */
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Report
{
    public static class PrintLibOptionsTypes
    {
        public delegate void PrintMessageHandler(string errorMessage, IPrintLibOptions options);
        public delegate void PrintViewerHandler(IPrintLibOptions options);
        public delegate bool PrintToPrinterHandler(IPrintLibOptions options);
    }
}
