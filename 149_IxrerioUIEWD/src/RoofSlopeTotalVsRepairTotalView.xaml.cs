using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Jalterel.Core.Pricelist;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.SolveLioRoofRepair;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Global;


namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for RoofSlopeTotalVsRepairTotalView.xaml
    /// </summary>
    public partial class RoofSlopeTotalVsRepairTotalView
    {
        private readonly EDPL _edpl;
        public IEnumerable<RoofRepairParams> Data
        {
            get
            {
                // Any missing EDPL or price list yields null, which leaves the grid empty; the
                // estimate's labor efficiency type selects which repair parameters are listed.
                // 172 takes Jalterel's labor efficiency (same numbers) and translator, which it does not read; no
                // translator of this tree implements Jalterel's ITranslator.
                return _edpl?.PL?.GetRoofRepairParams((Jalterel.Core.Pricelist.LaborEfficienciesType)((ProjectDoc)_edpl.ED.EstimateDoc).Prm.LaborEfficienciesTypeValue, _edpl.Translator as Jalterel.Core.Pricelist.ITranslator);
            }
        }
        public RoofSlopeTotalVsRepairTotalView(EDPL edpl)
        {
            InitializeComponent();
            _edpl = edpl;
            // The window binds to itself so the grid can read Data.
            DataContext = this;
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
