/*
 * Builds a single-column smart list of codes for picking one from a list of PCA selection items.
 * The constructor sets the state and type, adds the column, fixes the policy label, fills one row
 * per item, preselects the row whose key equals defPos, and removes the copy, cut, paste and
 * duplicate menu entries and the open and view buttons. EBRCBItemRow supplies each row's single
 * Code value and uses that same column as its key.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// SmartList of selectable codes
    /// </summary>
    public class EBRCBDocSLModel : SmartListModel
    {
        public EBRCBDocSLModel(string defPos, SLFlags flags, string policyType, PCATypeEnum pcaType, [NotNull]IList<PCASelectionItem> selectionItems, [NotNull]IXm8State xm8State)
            : base(SmartListIDEnum.StateNotSavedID)
        {
            // Must be assigned before CreateColumns, which reads Xm8State to choose the column
            // header.
            Xm8State = xm8State;
            // Must be assigned before SetPolicyString, which switches on PCAType rather than on
            // its argument.
            PCAType = pcaType;

            Flags = flags;

            CreateColumns();

            SetPolicyString(policyType);
            ListData = PopulateListData(selectionItems);
            // A key is one object array per row, matching the single entry in EBRCBItemRow's key
            // columns, so defPos picks the row whose Code equals it.
            SelectedKeys = new List<object[]>(){ new Object[]{defPos} };

            RemoveOptions(new List<ContextMenuController>() { CopyMni, 
                                                              CutMni, 
                                                              PasteMni,
                                                              DuplicateMni});

            RemoveButtons(new List<ButtonController>() { OpenButton, ViewButton });
        }

        private void CreateColumns()
        {
            // When PCA is available, the code column takes the type-of-estimate header instead of
            // the plain code header.
            string codeColString = Xm8State.IsAvailable(AvailableEnum.PCA) ? RS.SYSINFO_TYPE_OF_EST_COLUMN : RS.SYSINFO_CODE_COLUMN;
            ColumnsList.Add(new SmartListColumn(EBRCBItemRow.CODE_COL, codeColString, typeof(string), true, false, false, true, true, true)
            {
                Width = 150
            });
        }

        /// <summary>
        /// Keeps the input order and makes one row per item. Repeated codes become separate rows.
        /// </summary>
        private static BatchObservableCollection<SmartListRow> PopulateListData(IList<PCASelectionItem> selectionItems)
        {
            var listData = new BatchObservableCollection<SmartListRow>();
            foreach (PCASelectionItem selItem in selectionItems)
            {
                var row = new EBRCBItemRow(selItem.Code);
                listData.Add(row);
            }

            return listData;
        }

        private void SetPolicyString(string policyType)
        {
            // The three PCA types get fixed labels. Only other types use the policyType passed in.
            switch (PCAType)
            {
                case PCATypeEnum.Fraud:
                    PolicyString = "Fraud Language";
                    break;

                case PCATypeEnum.SDCP:
                    PolicyString = "SDCP";
                    break;

                case PCATypeEnum.PolicyType:
                    PolicyString = "Policy Type";
                    break;

                default:
                    PolicyString = policyType;
                    break;
            }
        }

        internal IXm8State Xm8State { get; private set; }
        public PCATypeEnum PCAType { get; private set; }
        public string PolicyString { get; private set; }

        /// <summary>
        /// Not set anywhere in this class. It stays false until other code sets it.
        /// </summary>
        public bool DialogAccepted { get; internal set; }
    }

    /// <summary>
    /// A row of relevant data to display in a row of EBRCBDocSLView
    /// </summary>
    public class EBRCBItemRow : SmartListRow
    {
        public const string CODE_COL = "Code";
        
        private string _code;
        private static readonly string[] _keyColumns = new string[] { CODE_COL };
        
        public EBRCBItemRow(string code) 
        {
            _code = code;
        }

        public string Code
        {
            get { return _code; }
            set 
            { 
                // Raises the change notification only when the code actually differs, so assigning
                // the same value stays silent.
                if (value != _code)
                {
                    _code = value;
                    OnChange(CODE_COL); 
                }
            }
        }

        /// <summary>
        /// Get a specific column value.
        /// </summary>
        /// <param name="columnName">The name of the column.</param>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL:
                    return Code;                    
                default:
                    // Code is the only column. Any other name throws ArgumentException, naming the
                    // parameter.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            // Every row returns the same shared static array, which holds only the code column.
            get { return _keyColumns; }
        }
    }


}
