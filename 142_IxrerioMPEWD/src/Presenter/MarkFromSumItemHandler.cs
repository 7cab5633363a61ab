/*
 * Delegate type passing a sender with a category and a selector.
 */
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.MP.EWD.Presenter
{
    public delegate void MarkFromSumItemHandler(object sender, CategoryInfo Cat, SelectorInfo Sel);
}
