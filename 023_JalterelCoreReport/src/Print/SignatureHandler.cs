/*
 * Callback taking two untyped arguments, frmPreview and projAB.
 */
namespace Jalterel.Core.Report.Print
{
    public delegate void SignatureHandler(object frmPreview, object projAB);
}
