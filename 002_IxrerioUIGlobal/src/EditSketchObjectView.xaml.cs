/*
 * Fixes the generic window base to EditSketchObjectPresenter and EditSketchObjectModel, with no
 * members of its own.
 */
using Core.Data;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.UI.Global
{
    public class EditSketchObjectWrapper : WindowBase<EditSketchObjectPresenter, EditSketchObjectModel> { }
}
