/*
 * Extends the base import-options presenter for a collaboration import. It sets the title, exposes
 * two label strings for binding (one formatted with the item count given at construction), and
 * offers an import-later command.
 */
using Core.Sys.Windows;
using Ixrerio.MP.Proj.Model;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.Presenter
{
    public class CollaborationImportOptionsPresenter : ImportOptionsPresenter
    {
        private readonly int _numberOfItems;

        public RelayCommand ImportLaterCommand { get; private set; }

        public CollaborationImportOptionsPresenter(ImportOptionsModel model, int helpId, int numberOfItems)
            : base(model, helpId)
        {
            Title = RS.CONTENTS_COLLABORATION;
            _numberOfItems = numberOfItems;
            // Starts as false; ImportLaterCommand only calls CloseWindow and does not change it
            // here.
            DialogResult = false;
            ImportLaterCommand = new RelayCommand(CloseWindow);
        }

        public string ImportLater
        {
            get
            {
                return RS.IMPORT_LATER;
            }
        }

        public string CollaborationInventoryReceived
        {
            get
            {
                return RS.COLLAB_INVENTORY_RECEIVED_TITLE(_numberOfItems);
            }
        }
    }
}
