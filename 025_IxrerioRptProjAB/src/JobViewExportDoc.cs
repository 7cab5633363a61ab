/*
 * Root JOBVIEW_EXPORT document. It has plain attributes for the data path, existing customer and
 * job IDs and permits, plus six lazily created children: new customer, new job, sales taxes, two
 * add-ons and items. Each child getter builds and caches its wrapper on first read, with this
 * document as parent. Each setter ignores null and otherwise copies the value into that child
 * through Assign, so the cached reference never changes. JobViewData fills this document and calls
 * Save to get the XML bytes.
 */
#region Using Directives
using Core.Sys;

#endregion

namespace Ixrerio.Rpt.ProjAB
{

    public class JobViewExportDoc : XactDoc
    {
        /// <summary>
        /// The constructor writes this as the xmlns attribute, so every saved document declares it
        /// as the default namespace.
        /// </summary>
        internal const string NAMESPACE = "http://vendor.example/" + "jobview_export.xsd";

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("JOBVIEW_EXPORT");

        private static readonly XMLTag ATTR_DATA_PATH = XMLTagStrings.GetTag("dataPath");
        private static readonly XMLTag ATTR_EXIST_CUSTOMER_ID = XMLTagStrings.GetTag("existCustomerID");
        private static readonly XMLTag ATTR_EXIST_JOB_ID = XMLTagStrings.GetTag("existJobID");
        private static readonly XMLTag ATTR_PERMITS = XMLTagStrings.GetTag("permits");
        private static readonly XMLTag ATTR_XMLNS = XMLTagStrings.GetTag("xmlns");

        private JVCustomerDoc _newCustomerDoc;
        private JVJobDoc _newJobDoc;
        private JVSalesTaxesDoc _taxesDoc;

        private JVAddonDoc _addon1;
        private JVAddonDoc _addon2;
        private JVItemsDoc _items;

        /// <summary>
        /// The namespace is written at construction, before any other attribute is set.
        /// </summary>
        public JobViewExportDoc() : base(TAG_NAME)
        {
            Write(ATTR_XMLNS, NAMESPACE);
        }

        public string DataPath
        {
            get
            {
                return ReadString(ATTR_DATA_PATH);
            }
            set
            {
                Write(ATTR_DATA_PATH, value);
            }
        }

        /// <summary>
        /// JobViewData sets this only when the customer already exists; otherwise it fills
        /// NewCustomer instead.
        /// </summary>
        public string ExistingCustomerID
        {
            get
            {
                return ReadString(ATTR_EXIST_CUSTOMER_ID);
            }
            set
            {
                Write(ATTR_EXIST_CUSTOMER_ID, value);
            }
        }

        /// <summary>
        /// Same pattern as ExistingCustomerID: JobViewData writes either this or NewJob, never
        /// both.
        /// </summary>
        public string ExistingJobID
        {
            get
            {
                return ReadString(ATTR_EXIST_JOB_ID);
            }
            set
            {
                Write(ATTR_EXIST_JOB_ID, value);
            }
        }

        /// <summary>
        /// Written unrounded from the report's permit-and-fee total.
        /// </summary>
        public double Permits
        {
            get
            {
                return ReadDouble(ATTR_PERMITS);
            }
            set
            {
                Write(ATTR_PERMITS, value);
            }
        }

        /// <summary>
        /// The first read creates the wrapper with this document as its parent; later reads return
        /// the same object.
        /// </summary>
        public JVCustomerDoc NewCustomer
        {
            get
            {
                if (_newCustomerDoc == null)
                {
                    _newCustomerDoc = new JVCustomerDoc(this);
                }
                return _newCustomerDoc;
            }
            set
            {
                if (value != null)
                {
                    NewCustomer.Assign(value);
                }
            }
        }

        public JVJobDoc NewJob
        {
            get
            {
                if (_newJobDoc == null)
                {
                    _newJobDoc = new JVJobDoc(this);
                }
                return _newJobDoc;
            }
            set
            {
                if (value != null)
                {
                    NewJob.Assign(value);
                }
            }
        }

        public JVSalesTaxesDoc SalesTaxes
        {
            get
            {
                if (_taxesDoc == null)
                {
                    _taxesDoc = new JVSalesTaxesDoc(this);
                }
                return _taxesDoc;
            }
            set
            {
                if (value != null)
                {
                    SalesTaxes.Assign(value);
                }
            }
        }

        /// <summary>
        /// Both add-ons share JVAddonDoc and differ only in the tag name passed here.
        /// </summary>
        public JVAddonDoc Addon1
        {
            get
            {
                if (_addon1 == null)
                {
                    _addon1 = new JVAddonDoc(this, JVAddonDoc.TAG_NAME_ADDON1);
                }
                return _addon1;
            }
            set
            {
                if (value != null)
                {
                    Addon1.Assign(value);
                }
            }
        }

        public JVAddonDoc Addon2
        {
            get
            {
                if (_addon2 == null)
                {
                    _addon2 = new JVAddonDoc(this, JVAddonDoc.TAG_NAME_ADDON2);
                }
                return _addon2;
            }
            set
            {
                if (value != null)
                {
                    Addon2.Assign(value);
                }
            }
        }

        /// <summary>
        /// The item list that JVItemsDoc.Add merges into. JobViewData writes the category lines
        /// first, then the labor hours, then the bid-sheet credit line.
        /// </summary>
        public JVItemsDoc Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new JVItemsDoc(this);
                }
                return _items;
            }
            set
            {
                if (value != null)
                {
                    Items.Assign(value);
                }
            }
        }

        /// <summary>
        /// Clears every cached child wrapper so later getter calls recreate them against this
        /// document.
        /// </summary>
        protected override void DestroySubElements()
        {
            _newCustomerDoc = null;
            _newJobDoc = null;
            _taxesDoc = null;
            _addon1 = null;
            _addon2 = null;
            _items = null;
        }
    }
}
