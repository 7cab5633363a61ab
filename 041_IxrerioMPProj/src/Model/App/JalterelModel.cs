/*
 * Holds the shared state and the Jalterel UI document for the main application model. It creates
 * its own Xm8Layout from them, so layout changes write into the same document that this model
 * exposes. It also reports whether Word and Excel are installed.
 */
namespace Ixrerio.MP.Proj.Model.App
{
    using Ixrerio.Interface.ITables;
    using Core.Sys;
    using Presenter.App;
    using Ixrerio.Data;


    /// <summary>
    ///Defines Jalterel Model Class
    /// </summary>
    public class JalterelModel : IModel, IControlCenter
    {
        private readonly IXm8State _xm8State;
        private readonly JalterelUIDoc _jalterelUiDoc;
        private readonly Xm8Layout _xm8Layout;

        /// <summary>
        /// Both flags start true and are exposed only through getters.
        /// </summary>
        private bool _wordIsInstalled = true;
        private bool _excelIsInstalled = true;

        //============
        // Constructor
        //============

        public JalterelModel(IXm8State xm8State, JalterelUIDoc jalterelUiDoc)
        {
            _xm8State = xm8State;
            _jalterelUiDoc = jalterelUiDoc;
            // The layout receives the same state and document instances, so its setters update the
            // document returned by JalterelUIDoc.
            _xm8Layout = new Xm8Layout(_xm8State, jalterelUiDoc);
        }

        //============
        // Properties
        //============
        internal JalterelUIDoc JalterelUIDoc
        {
            get { return _jalterelUiDoc; }
        }

        internal Xm8Layout Xm8Layout
        {
            get { return _xm8Layout; }
        }

        internal IXm8State Xm8State
        {
            get { return _xm8State; }
        }

        internal bool WordIsInstalled
        {
            get { return _wordIsInstalled; }
        }

        internal bool ExcelIsInstalled
        {
            get { return _excelIsInstalled; }
        }
    }
}
