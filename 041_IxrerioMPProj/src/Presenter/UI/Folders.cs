/*
 * Holds the top-level folders of a tree in an observable collection that is created in the
 * constructor.
 */
using System.Collections.ObjectModel;

namespace Ixrerio.MP.Proj.Presenter.UI
{
    public class Folders
    {
        public Folders()
        {
            RootDirectory = new ObservableCollection<Folder>();
        }

        public ObservableCollection<Folder> RootDirectory { get; private set; }
    }
}
