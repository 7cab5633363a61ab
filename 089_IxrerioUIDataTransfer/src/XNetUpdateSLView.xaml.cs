/*
 * A WPF window that hosts a smart list and gives its presenter view services: reading the selected
 * rows, sorting inventory records, showing an info form and asking a two-step confirmation.
 * OnInitialize first initializes the smart list with the presenter's list presenter, then
 * subscribes the handlers to presenter events. OnClosing unsubscribes them before the base closing
 * logic runs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MessageBox = Core.UI.MessageBoxOld;
using CM = Core.MP.Model;
using Core.Data;
using Core.UI;
using Core.UI.Extended;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Presenter.DataTransfer;
using Ixrerio.MP.DataTransfer.Model;
using Core.Interface.ITables;

namespace Ixrerio.UI.DataTransfer
{
	/// <summary>
	/// Interaction logic for XNetUpdateSLView.xaml
	/// </summary>
    public class XNetUpdateSLWrapper : Core.UI.WindowBase<XNetUpdateSLPresenter, XNetUpdateSLModel>
    {}
	public partial class XNetUpdateSLView : XNetUpdateSLWrapper
	{   
        #region Constructors

        public XNetUpdateSLView()
		{
			InitializeComponent();
		}

        #endregion // Constructors

        #region Methods

        protected override void OnInitialize(XNetUpdateSLPresenter presenter)
        {
            base.OnInitialize(presenter);
            
            // Initialize the SmartList view
            _smartList.Initialize(_presenter.SLPresenter);
            
            // Link up dependency invocations
            _presenter.ShowInfoFormView += ShowInfoFormView;
            _presenter.GetSelectedSLRows += GetSelectedSLRows;
            _presenter.SortedConsecutiveRecs += SortedConsecutiveRecs;
            _presenter.ShowRTFMessage += ShowRTFMessage;
        }

        /// <summary>
        /// Delegates to XactNetConnect.SortedConsecutiveRecs and returns its return value. The list
        /// filled through the out parameter is discarded. The method is static because it uses no
        /// window state.
        /// </summary>
        static Core.Sys.SysSortedList<int, InventoryRecord> SortedConsecutiveRecs(InventoryRecord[] inventoryRecords)
        {
            Core.Sys.SysSortedList<int, InventoryRecord> consecutiveRecs;
            return XactNetConnect.SortedConsecutiveRecs(inventoryRecords, out consecutiveRecs);
        }

        List<SmartListRow> GetSelectedSLRows()
        {
            return _smartList.GetSelectedRows();
        }

        /// <summary>
        /// Shows the info form modally with this window as owner, so the call blocks until the form
        /// is closed.
        /// </summary>
        void ShowInfoFormView(InfoFormPresenter IFPres)
        {
            InfoFormView infoFormView = new InfoFormView();
            infoFormView.Initialize(IFPres);
            infoFormView.Owner = this;
            infoFormView.ShowDialog();
        }

        /// <summary>
        /// Returns true only when the user answers Yes to the rich-text warning and then Yes to a
        /// follow-up question. The wording of that question depends on noApprovedProfiles and
        /// includes appStr.
        /// </summary>
        bool ShowRTFMessage(string message, string question, CM.DefaultButton defaultButton, CM.MessageIcon icon, string appStr, bool noApprovedProfiles)
        {
            bool retVal = false;
            using (RtfMessageBox venderBox = new RtfMessageBox())
            {
                // Only DefaultButton.Button1 maps to Button1; any other value becomes Button2.
                // Likewise, any icon other than Error is shown as Warning.
                venderBox.Initialize(RS.SERVICE_PACK_WARNING_TITLE,
									 message,
									 question,
									 defaultButton == CM.DefaultButton.Button1 ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2,
									 icon == CM.MessageIcon.Error ? MessageBoxIcon.Error : MessageBoxIcon.Warning);

                // Continue unless the user cancels
                retVal = venderBox.ShowDialog(this) == System.Windows.Forms.DialogResult.Yes;
            }

            // The follow-up question is asked only after a Yes. Any other first answer returns
            // false without asking it.
            if (retVal)
            {
                if (noApprovedProfiles)
                {
                    retVal = MessageBox.YesNoQuestion(this,
                                                      RS.SERVICE_PACK_WARNING_NO_PROFILES_CONFIRMATION(appStr),
                                                      MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes;
                }
                else
                {
                    retVal = MessageBox.YesNoQuestion(this,
                                                      RS.SERVICE_PACK_WARNING_SOME_PROFILES_CONFIRMATION(appStr),
                                                      MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes;

                }
            }

            return retVal;
        }

        /// <summary>
        /// Removing the handlers stops the presenter from calling back into a closed window and
        /// drops its references to this view's methods.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Unlink dependency invocations on close
            _presenter.ShowInfoFormView -= ShowInfoFormView;
            _presenter.GetSelectedSLRows -= GetSelectedSLRows;
            _presenter.SortedConsecutiveRecs -= SortedConsecutiveRecs;
            _presenter.ShowRTFMessage -= ShowRTFMessage;

            base.OnClosing(e);
        }

        #endregion // Methods
	}
}
