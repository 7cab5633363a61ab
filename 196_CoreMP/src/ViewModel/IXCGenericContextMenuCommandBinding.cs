/*
 * Commands for a list's generic context menu: print, preview, Excel export, select all, item count
 * and layout reset, plus a reset flag and a string-message callback.
 */
using System;
using System.Windows.Input;


namespace Core.MP.ViewModel
{
    public interface IXCGenericContextMenuCommandBinding
    {
        ICommand ToPrinterCommand { get; }
        ICommand ToPrintPreviewerCommand { get; }
        ICommand ToExcelCommand { get; }
        ICommand SelectAllCommand { get; }
        ICommand ItemCountCommand { get; }
        ICommand ResetSLCommand { get; }
        bool LayoutNeedsReset { get; set; }
        Action<string> MessageBox { get; set; }
    }
}
