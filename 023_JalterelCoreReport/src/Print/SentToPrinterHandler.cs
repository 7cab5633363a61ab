/*
 * Callback that receives a list of file names as strings.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Report.Print
{
    public delegate void SentToPrinterHandler(List<string> fileNames);
}
