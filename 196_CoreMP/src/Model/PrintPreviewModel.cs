/*
 * Empty model that carries no state and just implements IModel.
 */
using Core.Sys;

namespace Core.MP.Model
{
    public class PrintPreviewModel : IModel
    {
    }
}
