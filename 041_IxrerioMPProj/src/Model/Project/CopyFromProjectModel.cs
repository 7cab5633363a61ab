using Core.MP.Model;
using Core.Sys;

using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Project
{
    public class CopyFromProjectModel : IModel
    {
        #region Member Variables

        /// <summary>
        /// Indicates whether the project has existing line items.
        /// </summary>
        private bool _projectHasExistingLineItems = false;


        #endregion

        #region Accessors

        /// <summary>
        /// Gets the EDPL reference.
        /// </summary>
        public EDPL EDPL { get; private set; }

        /// <summary>
        /// Gets or sets whether the data should be added to the current EDPL.
        /// </summary>
        public bool Add { get; set; }

        /// <summary>
        /// The <see cref="Result"/> of the <see cref="System.Windows.Window"/> this model is governing.
        /// </summary>
        public Result DialogResult { get; internal set; }

        /// <summary>
        /// The <see cref="IXm8State"/> instance reference.
        /// </summary>
        [NotNull]
        internal IXm8State Xm8State { get; set; }

        /// <summary>
        /// Gets or sets the selected profile index.
        /// </summary>
        public int SelectedProfileIndex { get; set; }

        /// <summary>
        /// Set in the constructor from the project's line item count; true when the project already
        /// has at least one line item.
        /// </summary>
        public bool ProjectHasExistingLineItems
        {
            get
            {
                return this._projectHasExistingLineItems;
            }
            set
            {
                this._projectHasExistingLineItems = value;
            }
        }

        /// <summary>
        /// A reprice is needed only when one is both available and chosen.
        /// </summary>
        public bool NeedsReprice
        {
            get
            {
                return (this.Data.RepriceAvailable && this.Data.Reprice);
            }
        }
        
        /// <summary>
        /// Gets the <see cref="CopyFromProjData"/> instance.
        /// </summary>
        [NotNull]
        public CopyFromProjData Data { get; private set; }

        internal bool IsBusy { get; set; }

        internal string BusyContent { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Instantiates a new <see cref="CopyFromProjectModel"/>.
        /// </summary>
        /// <param name="edpl">The EDPL reference.</param>
        public CopyFromProjectModel([NotNull]EDPL edpl)
        {
            // Defaults to Cancel so closing the window without a choice is treated as a cancel.
            this.DialogResult = Result.Cancel;
            this.Xm8State = edpl.ED.Xm8State;
            this.EDPL = edpl;
            this.Data = new CopyFromProjData(edpl);
            this._projectHasExistingLineItems = edpl.ED.GetNumberOfLineItems() > 0;
        }
        #endregion
    }
}
