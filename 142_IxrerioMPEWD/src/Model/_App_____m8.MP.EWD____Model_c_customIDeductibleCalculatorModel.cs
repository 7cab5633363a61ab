/*
 * Declares the deductible calculator state: estimate data, deductible, policy and credit amounts
 * as doubles, and choices with a selected index. It also declares calls for the post-close update
 * and for deciding whether available credit shows.
 */
using Core.Sys.Windows;
using System.Collections.ObjectModel;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.Model
{
    public interface IDeductibleCalculatorModel :IModel
    {
        EstData ED { get; }
        double DeductibleValue { get; set; }
        double PolicyDeductibleValue { get; set; }
        double AvailableDeductibleCreditValue { get; }
        double DeductibleCreditValue { get; set; }
        ObservableCollection<DeductibleChoice> DeductibleChoices { get; set; }
        int DeductibleChoicesSelectedIndex { get; set; }

        void UpdateAfterDeductibleCalculatorCloses();
        bool ShouldShowAvailableDeductibleCredit();
    }
}
