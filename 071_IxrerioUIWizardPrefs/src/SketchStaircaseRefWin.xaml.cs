using System;
using System.Windows;
using Sketch.Interface;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;

using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.WizardPrefs
{
    using System.Collections.Generic;    

    /// <summary>
    /// This class is a wrapper for a ixrerio ui control class that is used in sketch
    /// </summary>
    /// <seealso cref="Core.UI.UIWindowBase" />
    public class SketchStaircaseRefWinWrapper : WindowBase<StaircasePropertyRefWinPresenter, StaircasePropertyRefWinModel>
    {
        /// <summary>
        /// Constructor for the wrapper class
        /// </summary>
        public SketchStaircaseRefWinWrapper()
        {
        }
    }

    /// <summary>
    /// Partial class of the reference window, inherited from <see cref="IStaircaseRefWin"/>
    /// </summary>
    /// <seealso cref="Ixrerio.UI.WizardPrefs.SketchStaircaseRefWinWrapper" />
    /// <seealso cref="Sketch.Interface.IStaircaseRefWin" />
    /// <seealso cref="System.IDisposable" />
    /// <seealso cref="System.Windows.Markup.IComponentConnector" />
    public partial class SketchStaircaseRefWin : SketchStaircaseRefWinWrapper, IStaircaseRefWin, IDisposable
    {
        /// <summary>
        /// This is set by InitializePresenter, and SetupGridForSketch reads its Edpl, EstData and
        /// Xm8state. Because of that, InitializePresenter has to be called first.
        /// </summary>
        private StaircasePropertyRefWinPresenter    _refPresenter;        

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public SketchStaircaseRefWin()
        {
            this.InitializeComponent();

            this.Closed += this.Form_Closed;        

        }

        public void InitializePresenter(StaircasePropertyRefWinPresenter presenter)
        {
            // The result starts as false so that closing the window any way other than OK counts
            // as cancel.
            this.DlgResult  = false;
            _refPresenter   = presenter;
            DataContext     = presenter;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize (this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.Disposed)
            {             
                // Only a flag is set here, and repeated calls do nothing more.
                this.Disposed = true;
            }       
        }

        protected bool Disposed { get; private set;}

        /// <summary>
        /// This is called by sketch<br/>
        /// Every WPF "value" need to be set after Manager.ShowRefWindow() call in sketch
        /// </summary>
        /// /// <param name="opts">
        /// staircase lamellas options
        /// </param>
        /// <param name="isStairCase">
        /// if the sender is staircase or not
        /// </param>
        /// <param name="isStairRail">
        /// if the sender is railing or not
        /// </param>
        public void SetupGridForSketch([NotNull] IStaircaseConstrOpts opts, bool isStairCase, bool isStairRail)
        {
            // Throws an InvalidCastException if opts is not a SketchOpts. The dictionary supplies
            // the starting values for the new model.
            Dictionary<string, object> Opts = new Dictionary<string, object>();            
            ((SketchOpts)opts).GetAll(Opts);
            SketchStaircaseOptsCtrlModel model = new SketchStaircaseOptsCtrlModel();
            model.Initialize(this._refPresenter.Edpl, this._refPresenter.EstData.Info.ProfileCode, Opts, _refPresenter.Xm8state);
            SketchStaircaseOptsCtrlPresenter pres = new SketchStaircaseOptsCtrlPresenter(model);
            // Marks the presenter as belonging to this pop-up before the control is initialized
            // with it.
            pres.SetIsRefWin(true);
            this.sketchStaircaseOptsCtrlNew1.Initialize(pres);
            // Exterior and rail flags are set before the options object is created and before the
            // fields are filled, because SetFields reads them.
            this.sketchStaircaseOptsCtrlNew1.FromSketchSetExteriorStaircase (opts.Exterior);
            this.sketchStaircaseOptsCtrlNew1.FromSketchSetIsStairRail (isStairRail);
            this.sketchStaircaseOptsCtrlNew1.FromSketchCreateOptsObject();

            //Hide tab before setting fields to prevent 'Reset fields' condition in event handler            
            this.sketchStaircaseOptsCtrlNew1.FromSketchHideTab(isStairCase);
            
            //Hides help descriptions because not all properties are filled for Sketch
            this.sketchStaircaseOptsCtrlNew1.FromSketchHideHelpDescriptions();

            // This has to come after the tab is hidden and the options object is created. See the
            // comments above.
            this.sketchStaircaseOptsCtrlNew1.SetFields(opts);

            //The Following lines are to change the windows' height and the ok/cancel buttons' position depending on which 
            //controls are being shown
            if (isStairCase)
            {
                this.Height = 350;
                this.MaxHeight = 350;

                var margin      = this._okBtn.Margin;
                this._okBtn.Margin = new Thickness(margin.Left, 274, margin.Right, margin.Bottom);

                margin = this._cancelBtn.Margin;
                this._cancelBtn.Margin = new Thickness(margin.Left, 274, margin.Right, margin.Bottom);                
            }
            else
            {
                // These values repeat the XAML defaults, so a reused window gets its full height
                // back.
                this.Height = 424;
                this.MaxHeight = 424;

                var margin = this._okBtn.Margin;
                this._okBtn.Margin=new Thickness(margin.Left, 354, margin.Right, margin.Bottom);

                margin = this._cancelBtn.Margin;
                this._cancelBtn.Margin = new Thickness(margin.Left, 354, margin.Right, margin.Bottom);                
            }
        }

        /// <summary>
        /// Show the form 
        /// This method is implementation from <see cref="IStaircaseRefWin"/>
        /// </summary>
        public void ShowThisDialog()
        {
            this.Show();
        }

        /// <summary>
        /// This method is implementation from <see cref="IStaircaseRefWin"/>
        /// </summary>
        /// <param name="parent">Object contains parent window</param>
        public void SetParentWindow(object parent)
        {
            if (parent is Core.UI.ControlBase)
            {
                this.SetOwnerControl((Core.UI.ControlBase)parent);
            }
        }

        /// <summary>
        /// This method is implementation from <see cref="IStaircaseRefWin"/>
        /// Returns the boundary of ReferenceWindow and it's controls
        /// </summary>
        public SketchRect GetRefWinBounds()
        {
            // Always returns an empty rectangle.
            return new SketchRect();
        }

        /// <summary>
        /// This method is implementation from <see cref="IStaircaseRefWin"/>
        /// Returns the boundary of ReferenceWindow
        /// </summary>
        public SketchRect GetBounds()
        {
            // Always returns an empty rectangle.
            return new SketchRect();
        }

        /// <summary>
        /// This property is implementation from <see cref="IStaircaseRefWin"/>
        /// Returns an object representing the currently set properties (opts)
        /// </summary>
        /// <returns>The current opts object properties</returns>
        public IStaircaseConstrOpts GetProperties
        {
            get
            {
                // Returns the presenter's options object, including after Cancel. Callers check
                // DlgResult to tell the two cases apart.
                return this.sketchStaircaseOptsCtrlNew1.GetOpts();
            }
        }

        /// <summary>
        /// Property that represents the dialog result of opening this window.
        /// </summary>
        public bool DlgResult { get; set; }

        /// <summary>
        /// Event that represents when the window is closed.
        /// </summary>
        public event EventHandler WindowClosed;

        /// <summary>
        /// Event handler for when the OK button has been clicked.
        /// </summary>
        private void OKBtn_Clicked(object sender, RoutedEventArgs e)
        {
            // DlgResult is set before Close so that WindowClosed handlers can read it.
            this.DlgResult = true;
            this.Close();
        }

        /// <summary>
        /// Event handler for when the Cancel button has been clicked.
        /// </summary>
        private void CancelBtn_Clicked(object sender, RoutedEventArgs e)
        {
            this.DlgResult = false;
            this.Close();
        }

        /// <summary>
        /// Method that is called when the window is closed.
        /// </summary>
        private void Form_Closed(object sender, EventArgs e)
        {           
            // Closes the inner control's reference window along with this window, so it is not
            // left open with no parent.
            this.sketchStaircaseOptsCtrlNew1.CloseRefWindow();

            //Call the closed event.
            if (this.WindowClosed != null)
            {
                this.WindowClosed(sender, e);
            }
        }
    }
}
