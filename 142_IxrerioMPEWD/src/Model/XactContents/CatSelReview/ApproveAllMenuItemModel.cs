/*
 * An empty model with no state, used as the menu item presenter's model type.
 */
#region

using Core.Sys;

#endregion

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview
{
    public class ApproveAllMenuItemModel : IModel {
    }
}
