/*
 * Carries the fields of the add-building dialog, with DialogResult left null until it is set.
 */
using System;
using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class AddBuildingModel : IModel
    {
        private int _quantity;

        public bool AddingNew { get; set; }

        public string Description { get; set; }

        public int Quantity
        {
            // Any stored value of zero or below reads back as 1, e.g. setting 0 or -3 yields 1,
            // while the raw value is kept unchanged in _quantity.
            get { return (_quantity <= 0) ? 1 : _quantity; }
            set { _quantity = value; }
        }

        public double FullRepairCost { get; set; }

        public double DepreciationAmount { get; set; }

        public double FloodLoss { get; set; }

        public double WindLoss { get; set; }

        public Nullable<bool> DialogResult { get; set; }
    }
}
