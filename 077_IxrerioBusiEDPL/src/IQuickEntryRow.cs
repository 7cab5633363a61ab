/*
 * Describes one quick-entry line item row as properties, and inherits INotifyPropertyChanged
 * through IQuickEntryRowBase so views can observe changes. Most members here are get-only. Only
 * IsBold, IsUnderline, IsSelected, UseDummy and ReportedCost have setters, and
 * SetAssociationReplacesIDs is the only method declared on this interface.
 */
namespace Ixrerio.Busi.EDPL {
  using System;
  using Ixrerio.Data;
  using Ixrerio.Data.ProjPLShared;
  using Core.Sys;
  using System.Collections.ObjectModel;
  using Ixrerio.Busi.EstimateData;


  public interface IQuickEntryRow : IQuickEntryRowBase {

    bool IsSummary { get; }
    bool IsReadOnly { get; }

    bool IsBold { get; set; }
    bool IsUnderline { get; set; }
    bool IsSelected { get; set; }

    int ID { get; }
    int DisplayID { get; }
    int NoteCount { get; }
    ObservableCollection<QuickEntryNote> NotesCollection { get; }

    DateTime ? Date { get; }
    bool UseDummy { get; set; }

    CategoryInfo Category { get; }
    SelectorInfo Selector { get; }

    /// <summary>
    /// Choice lists come as an ObservableCollection paired with the chosen entry: activities here,
    /// and coverage and labor minimum below.
    /// </summary>
    LegalActivity SelectedActivity { get; }
    ObservableCollection<LegalActivity> ActivityCollection { get; }

    string Description { get; }
    string RefreshImageSource { get; }

    double Age { get; } 
    string Use { get; }

    /// <summary>
    /// Coverage, labor minimum, PWI and depreciation each have a matching enabled flag.
    /// </summary>
    ObservableCollection<CoverageDataRow> CoverageCollection { get; }
    CoverageDataRow Coverage { get; }
    bool IsCoverageEnabled { get; }

    double UnitPrice { get; }
    bool IsUnitPriceModified { get; }
    string Calc { get; }

    bool IsStrikeOut { get; }
    double ItemTotal { get; }
    double RealItemTotal { get; }
    double ReportedCost { get; set; }

    double LifeExpectancy { get; }
    double SalesTax { get; }

    /// <summary>
    /// RCV is exposed as a string, while ACV is a double.
    /// </summary>
    string RCV { get; }
    double ACV { get; }

    bool CanSalvage { get; }
    double Salvage { get; }

    bool PWI { get; }
    bool IsPWIEnabled { get; }

    double Tax { get; }
    string Associations { get; }
    /// <summary>
    /// This setter-style method takes an IDRefList of replaced IDs, while Associations itself is
    /// get-only.
    /// </summary>
    void SetAssociationReplacesIDs(IDRefList replacesIDs);
    ObservableCollection<LaborMinimumOptionRow> LaborMinimumOptions { get; }
    LaborMinimumOptionRow LaborMinimum { get; }
    bool IsLaborMinimumEnabled { get; }
    double Quantity { get; }
    bool IsMarkedForReplacement { get; }
    string Depreciation { get; }
    bool IsDepreciationEnabled { get; }
    bool IsGreen { get; }
    bool IsCreditItem { get; }

    string Owner { get; }
    string User { get; }
    bool IsTaxIncluded { get; }
    bool IsHighlighted { get; }
    bool IsUpgrade { get; }
    bool DoesItemAccumulateInInitialSettlement { get; }

  }
}
