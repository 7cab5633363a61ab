/*
 * Keeps the shared state, the layout and the Jalterel UI document for a project center view, plus
 * a settable OriginalLayout string. It can also raise a PropertyChanged action carrying a property
 * name.
 */
namespace Ixrerio.MP.Proj.Model.App
{
    using System;
    using Core.Sys;
    using Ixrerio.Data;
    using Ixrerio.Interface.ITables;

    public class ProjectCenterModel : IModel
    {
        public ProjectCenterModel(IXm8State xm8State, IXm8Layout xm8Layout, JalterelUIDoc jalterelUiDoc)
        {
            _xm8State = xm8State;
            _xm8Layout = xm8Layout;
            _jalterelUiDoc = jalterelUiDoc;
        }

        /// <summary>
        /// A plain Action taking the property name rather than INotifyPropertyChanged, so
        /// subscribers receive no sender.
        /// </summary>
        internal event Action<string> PropertyChanged;

        //============
        // Properties
        //============

        private readonly IXm8State _xm8State;
        private readonly IXm8Layout _xm8Layout;

        internal IXm8Layout Xm8Layout
        {
            get { return _xm8Layout; }
        }

        internal String OriginalLayout { get; set; }



        private readonly JalterelUIDoc _jalterelUiDoc;

        internal JalterelUIDoc UIDoc
        {
            get { return _jalterelUiDoc; }
        }

        internal IXm8State Xm8State
        {
            get { return _xm8State; }
        }

        /// <summary>
        /// The event is copied to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a null invocation.
        /// </summary>
        private void OnChange(string propName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(propName);
        }
    }
}
