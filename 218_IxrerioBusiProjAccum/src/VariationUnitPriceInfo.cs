/*
 * Holds a unit price split into its parts: labor base, markup and burden, contractor- and
 * non-contractor-supplied material, equipment, market conditions and homeowner adjustments. Only
 * the eight parts are stored. Labor, Material and SoftCosts are recomputed by Calculate on each
 * read, so they cannot be set and always match the current parts.
 */
using Core.Sys;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Encapsulate all the information about unit price.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VariationUnitPriceInfo
    {
        private double _labBase;
        private double _labMarkup;
        private double _labBurden;
        private double _matCS;
        private double _matNCS;
        private double _eqp;
        private double _mkt;
        private double _homeAdj;

        public VariationUnitPriceInfo() {
        }

        /// <summary>
        /// Copies all eight stored doubles, so later changes to either object do not reach the
        /// other; a null peer throws NullReferenceException.
        /// </summary>
        public VariationUnitPriceInfo([NotNull] VariationUnitPriceInfo peer) {
            _labBase = peer._labBase;
            _labMarkup = peer._labMarkup;
            _labBurden = peer._labBurden;
            _matCS = peer._matCS;
            _matNCS = peer._matNCS;
            _eqp = peer._eqp;
            _mkt = peer._mkt;
            _homeAdj = peer._homeAdj;
        }

        /// <summary>
        /// Built from the three labor parts only; equipment and soft costs stay outside it.
        /// </summary>
        public double Labor {
            get { return Calculate.Lab(LaborBase, LaborMarkup, LaborBurden); }
        }

        public double LaborBase {
            get { return _labBase; }
            set { _labBase = value; }
        }

        public double LaborMarkup {
            get { return _labMarkup; }
            set { _labMarkup = value; }
        }

        public double LaborBurden {
            get { return _labBurden; }
            set { _labBurden = value; }
        }

        /// <summary>
        /// Combines the contractor-supplied and non-contractor-supplied parts, each of which stays
        /// separately settable.
        /// </summary>
        public double Material {
            get { return Calculate.Mat(ContractorSuppliedMaterial, NonContractorSuppliedMaterial); }
        }

        public double ContractorSuppliedMaterial {
            get { return _matCS; }
            set { _matCS = value; }
        }

        public double NonContractorSuppliedMaterial {
            get { return _matNCS; }
            set { _matNCS = value; }
        }

        public double Equipment {
            get { return _eqp; }
            set { _eqp = value; }
        }

        /// <summary>
        /// Combines only market conditions and homeowner adjustments; equipment is not part of it.
        /// </summary>
        public double SoftCosts {
            get { return Calculate.SC(MarketConditions, HomeOwnerAdjustments); }
        }

        public double MarketConditions {
            get { return _mkt; }
            set { _mkt = value; }
        }

        public double HomeOwnerAdjustments {
            get { return _homeAdj; }
            set { _homeAdj = value; }
        }
    }
}
