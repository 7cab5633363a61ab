/*
 * Fixes WindowBase's type arguments to the contact info presenter and model as one named class.
 */
namespace Ixrerio.UI.Contact
{
    using Core.MP.Model;
    using Ixrerio.MP.Contact.Presenter;
    using Core.UI;
    using Ixrerio.MP.Contact.Model;

    public class ContactInfoViewWrapper : WindowBase<ContactInfoPresenter, ContactInfoModel>
    {
    }
}
