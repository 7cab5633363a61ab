/*
 * Holds the shared state, the layout and the Jalterel UI document for a control center view. All
 * three are fixed at construction and are readable only inside the assembly.
 */
namespace Ixrerio.MP.Proj.Model.App
{
    using Core.Sys;
    using Ixrerio.Data;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Defines Control Center Model Class
    /// </summary>
    public class ControlCenterModel : IModel
    {
        public ControlCenterModel(IXm8State xm8State, IXm8Layout xm8Layout, JalterelUIDoc uiDoc)
        {
            this.Xm8State = xm8State;
            Xm8Layout = xm8Layout;
            UIDoc = uiDoc;
        }


        //============
        // Properties
        //============

        internal JalterelUIDoc UIDoc { get; private set; }

        internal IXm8Layout Xm8Layout { get; private set; }

        internal IXm8State Xm8State { get; private set; }
    }
}
