/*
 * Declares what a tab of the custom documents area offers its host: which of the two tabs it is, a
 * selected-row count with a change event, button setup and hiding, refresh, printing in a chosen
 * format, and detaching its events. GetSelectedFileNames returns a success flag alongside the
 * names.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Core.MP;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys.Windows;
using Jalterel.Core.Report;
using Jalterel.Core.Project.Report;
using Ixrerio.MP.Global;
using Ixrerio.MP.Print;
using Ixrerio.MP.Print.Model;
using System;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.MP.Print.Presenter {
    public enum CustomDocumentsTab { TemplateDocuments, AttachedDocuments }

    public interface ICustomDocumentsTabPresenter : INavigationMenuBarItem, INotifyPropertyChanged {
        CustomDocumentsTab Tab { get; }
        event Action<int> SelectedRowsChanged;
        List<PrintFormPresenter.PrintButtons> HiddenButtons { get; set; }
        void Refresh();
        void SetUpButtonList(ButtonListModel buttonList);
        Boolean GetSelectedFileNames(out string[] fileName);
        void DetachEvents();
        Int32 SelectedRowCount { get; }
        void OnPrint(PrintFormat format);
        }
    }
