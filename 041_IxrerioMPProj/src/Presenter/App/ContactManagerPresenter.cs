/*
 * Binds a ContactManagerModel to the base Presenter and adds no behaviour of its own. The
 * constructor only hands the model to the base, and the Initialized override does nothing.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using static Core.MP.Model.SmartListModel;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Model;
using GalaSoft.MvvmLight.Command;
using Ixrerio.Busi.ProjMan;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.MP.XactNet;
using Ixrerio.Data.Contact;

namespace Ixrerio.MP.Proj.Presenter.App
{
    public class ContactManagerPresenter : Core.Sys.Presenter<ContactManagerModel>
    {
        public ContactManagerPresenter(ContactManagerModel model)
            : base(model)
        {

        }
        public override void Initialized()
        {
        }
    }
}
