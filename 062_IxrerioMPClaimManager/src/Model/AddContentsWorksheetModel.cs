/*
 * Carries the fields of one contents worksheet entry, with its costs and losses as doubles, flags
 * for auto-add and edit, and a nullable dialog result.
 */
using System;
using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class AddContentsWorksheetModel : IModel
    {
        private int _quantity;

        public bool AutoAdd { get; set; }

        public bool Edit { get; set; }

        [NotNull]
        public string Description { get; set; }

        public int Quantity
        {
            // Non-positive stored values read as 1, e.g. -2 gives 1, while 5 stays 5.
            get { return (_quantity <= 0) ? 1 : _quantity; }
            set { _quantity = value; }
        }

        public int Age { get; set; }

        public double ReplacementCost { get; set; }

        public double DepreciationAmount { get; set; }

        public double FloodLoss { get; set; }

        public double WindLoss { get; set; }

        public double LossOrDamage { get; set; }

        public Nullable<bool> DialogResult { get; set; }
    }
}
