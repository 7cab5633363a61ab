/*
 * Holds the shared state, the layout and the Jalterel UI document for a dashboard view, all fixed
 * at construction. It also carries an OriginalLayout string that other code in the assembly can
 * set.
 */
namespace Ixrerio.MP.Proj.Model.App
{
    using Core.Sys;
    using Ixrerio.Data;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Defines Dashboard Model Class
    /// </summary>
    public class DashboardModel : IModel
    {
        public DashboardModel(IXm8State xm8State, IXm8Layout xm8Layout, JalterelUIDoc uiDoc)
        {
            Xm8State = xm8State;
            this.Xm8Layout = xm8Layout;
            UIDoc = uiDoc;
        }
        /// <summary>
        /// Unlike the three references below, this value can be reassigned at any time after
        /// construction.
        /// </summary>
        internal string OriginalLayout { get; set; }

        //============
        // Properties
        //============

        internal JalterelUIDoc UIDoc { get; private set; }

        internal IXm8Layout Xm8Layout { get; private set; }

        internal IXm8State Xm8State { get; private set; }
    }
}
