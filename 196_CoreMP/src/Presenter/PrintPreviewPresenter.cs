/*
 * Hands a PDF stream to the view: ShowPDF passes it to the OnShowPDF callback if one is assigned
 * and otherwise does nothing.
 */
using System;
using System.IO;
using Core.MP.Model;
using Core.Sys;

namespace Core.MP.Presenter
{
    public class PrintPreviewPresenter : PresenterDialog<PrintPreviewModel>
    {
        public PrintPreviewPresenter(PrintPreviewModel model) : base(model)
        {
        }

        public void ShowPDF(Stream stream)
        {
            var handler = OnShowPDF;
            if (handler != null)
            {
                handler(stream);
            }
        }

        public Action<Stream> OnShowPDF;

        public override void Initialized()
        {
        }
    }
}
