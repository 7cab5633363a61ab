using System.Collections.Generic;
using System.Windows;
using Core.MP.ViewModel;
using Jalterel.Core.Project.Report;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.Print.Presenter {
    /// <summary>
    /// One tab of the print form, exposing its buttons, its print type and its print and upload
    /// actions.
    /// </summary>
    public interface IPrintPresenter {
        /// <summary>
        /// The buttons displayed on the tab.
        /// </summary>
        ButtonListModel TabButtonList { get; }
        /// <summary>
        /// Where the buttons for the tab are to be displayed
        /// </summary>
        HorizontalAlignment TabButtonAlignment { get; }
        /// <summary>
        /// Name displayed on the navigation menu item for this tab
        /// </summary>
        string Name { get; }

        /// <summary>
        /// List of buttons not to display, for the Doc Prs to control.
        /// </summary>
        List<PrintFormPresenter.PrintButtons> HiddenPrintButtons { get; }

        /// <summary>
        /// Type used by PARSECMD to control printing
        /// </summary>
        PrintControl PrintType { get; }

        /// <summary>
        /// Defines if this is the selected item within the parent form
        /// </summary>
        bool IsSelected { get; set; }
        /// <summary>
        /// Setup the buttons for the page
        /// </summary>
        /// <returns></returns>
        ButtonListModel SetupButtons();
        /// <summary>
        /// Given a print format, display a print dialog to print
        /// </summary>
        /// <param name="format">print format</param>
        /// <returns>true if printed, false if could not print</returns>
        bool OnPrint(PrintFormat format);
        /// <summary>
        /// Called when the user clicks the Upload Button
        /// </summary>
        void OnUpload();
        /// <summary>
        /// Refresh 
        /// </summary>
		void Refresh();

		/// <summary>
		/// Checks all buttons for enabled/disabled status
		/// </summary>
        void SetPrintButtonsEnabled();
		}
    }
