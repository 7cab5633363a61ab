/*
 * Holds the state object and the selected project passed in at construction for the template
 * documents list. Both are read-only and visible only inside the assembly.
 */
using Core.MP.Model;
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Print.Model {
public class TemplateDocumentsModel : SmartListModel {
    #region Properties

    internal IXm8State State { get; private set; }

    internal ProjectData SelectedProjectData { get; private set; }
    #endregion

    public TemplateDocumentsModel(IXm8State state, ProjectData selectedProjectData) {
        State = state;
        SelectedProjectData = selectedProjectData;
        }

    }
}
