/*
 * Closes the generic WindowBase over PrintFormPresenter and PrintFormModel as one class.
 */
using Core.UI;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
  public class PrintFormViewWindowWrapper : WindowBase<PrintFormPresenter, PrintFormModel>{}
}
