/*
 * Holds the text prefixes used for report line actions, each defaulting to a resource string, plus
 * a split flag and the current vendor invoice ID. The copy constructor and Assign copy the seven
 * prefixes and the split flag. They do not copy the vendor invoice ID, so a copy starts with ""
 * and Assign leaves the target's own value in place.
 */
#region Using Statements

using System;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;

#endregion

namespace Jalterel.Core.Project.AnswerBase
{
    public class Settings
    {
        private bool _splitR_R = false;

        private String _prefixReplace = RS.ACT_REPLACE;
        private String _prefixRemove = RS.ACT_REMOVE;
        private String _prefixReset = RS.PRAB_DETACH_RESET;
        private String _prefixR_R = RS.PRAB_RR;
        private String _prefixRepair = RS.ACT_REPAIR;
        private String _prefixMaterialOnly = RS.ACT_MAT_ONLY;
        private String _prefixInstallOnly = RS.ACT_INST_ONLY;

        /// <summary>
        /// Left out of Assign, so it is never carried over by copying.
        /// </summary>
        private string _currVendorInvoiceID = "";

        public Settings()
        {
        }

        /// <summary>
        /// Starts from the field defaults and then overwrites all of them except the vendor invoice
        /// ID.
        /// </summary>
        public Settings(Settings peer)
        {
            Assign(peer);
        }

        /// <summary>
        /// The reference check skips self-assignment; a null peer throws when its first field is
        /// read.
        /// </summary>
        public void Assign ( Settings peer)
        {
            if (this != peer)
            {
                _prefixReplace = peer._prefixReplace;
                _prefixRemove = peer._prefixRemove;
                _prefixReset = peer._prefixReset;
                _prefixR_R = peer._prefixR_R;
                _prefixRepair = peer._prefixRepair;
                _prefixMaterialOnly = peer._prefixMaterialOnly;
                _prefixInstallOnly = peer._prefixInstallOnly;
                _splitR_R = peer._splitR_R;
            }
        }

        public String PrefixReplace
        {
            get
            {
                return _prefixReplace;
            }
            set
            {
                _prefixReplace = value;
            }
        }

        public String PrefixRemove
        {
            get
            {
                return _prefixRemove;
            }
            set
            {
                _prefixRemove = value;
            }
        }

        public String PrefixReset
        {
            get
            {
                return _prefixReset;
            }
            set
            {
                _prefixReset = value;
            }
        }

        public String PrefixR_R
        {
            get
            {
                return _prefixR_R;
            }
            set
            {
                _prefixR_R = value;
            }
        }

        public String PrefixRepair
        {
            get
            {
                return _prefixRepair;
            }
            set
            {
                _prefixRepair = value;
            }
        }

        public String PrefixMaterialOnly
        {
            get
            {
                return _prefixMaterialOnly;
            }
            set
            {
                _prefixMaterialOnly = value;
            }
        }

        public String PrefixInstallOnly
        {
            get
            {
                return _prefixInstallOnly;
            }
            set
            {
                _prefixInstallOnly = value;
            }
        }

        /// <summary>
        /// Plain flag; nothing in this class reads it beyond copying it in Assign.
        /// </summary>
        public bool SplitR_R
        {
            get
            {
                return _splitR_R;
            }
            set
            {
                _splitR_R = value;
            }
        }

        public string CurrentVendorInvoiceID
        {
            get { return _currVendorInvoiceID; }
            set { _currVendorInvoiceID = value; }
        }
    }
}
