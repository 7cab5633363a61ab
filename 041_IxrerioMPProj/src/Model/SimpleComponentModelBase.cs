/*
 * Shared base for component models. Code, description, unit, unit price and the taxable flag can
 * be set only by derived classes, which fill them from their documents. The dialog-accepted flag
 * stays publicly settable.
 */
using Core.Sys;

namespace Ixrerio.MP.Proj.Model
{
    public abstract class SimpleComponentModelBase : IModel
    {
        // ReSharper disable UnusedAutoPropertyAccessor.Local
        public bool DialogAccepted { get; set; }
        // ReSharper restore UnusedAutoPropertyAccessor.Local
        public string Code { get; protected set; }

        public string Description { get; protected set; }

        public double UnitPrice { get; protected set; }

        public string Unit { get; protected set; }

        public bool Taxable { get; protected set; }
    }
}
