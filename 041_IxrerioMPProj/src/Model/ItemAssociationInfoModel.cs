/*
 * Model types that pair a core state with the documents of one estimate item for item association
 * screens. The ED variant holds an EDPL and a transfer item document. The PT variant and the
 * window model hold estimate data and a project tracking item document, and the window model adds
 * a title and an accepted flag. ItemInfoRow presents an ItemInfo as a grid row whose properties
 * read and write straight through to it.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using System;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Model
{
	/// <summary>
	/// Base class for exposing ED/PT Estimate Item assoc.
	/// </summary>
	public abstract class ItemAssociationInfoModelBase : IModel
    {
        /// <summary>
        /// The constructors shown here set only CoreState, so ShowCodeUpgradeItems and RCVTotal
        /// keep false and zero until a caller sets them.
        /// </summary>
        public ICoreState CoreState { get; set; }
        public Boolean ShowCodeUpgradeItems { get; set; }
        public Double RCVTotal { get; set; }
    }

	/// <summary>
	/// Exposes EDPL/TransferItemDoc.
	/// </summary>
	public class ItemAssociationInfoModelED : ItemAssociationInfoModelBase
	{
		/// <summary>
		/// Constructor.
        /// </summary>
        public ItemAssociationInfoModelED(ICoreState coreState, EDPL edPL, TransferItemDoc trItem)
        {
            CoreState = coreState;
            EdPL = edPL;
            TrItem = trItem;
        }

		/// <summary>
		/// ED/PL
		/// </summary>
		public EDPL EdPL { get; set; }

		/// <summary>
		/// Transfer Type Item Document.
		/// </summary>
		public TransferItemDoc TrItem { get; set; }
	}

    public class ItemInfoRow : SmartListRow
    {
        private static readonly String[] _keyColumns = new String[] { "Cat", "Sel" };
        /// <summary>
        /// This is the row's only state, and every property reads or writes it directly.
        /// </summary>
        private ItemInfo _itemInfo;

        /// <summary>
        /// There is no null check, so a null ItemInfo makes every property access and GetColVal
        /// call throw.
        /// </summary>
        public ItemInfoRow(ItemInfo itemInfo)
        {
            _itemInfo = itemInfo;
        }

        public Int32 ID
        {
            get { return _itemInfo.ID; }
            set { _itemInfo.ID = value; }
        }

        public String Cat
        {
            get { return _itemInfo.Cat; }
            set { _itemInfo.Cat = value; }
        }

        public String Sel
        {
            get { return _itemInfo.Sel; }
            set { _itemInfo.Sel = value; }
        }

        public String Act
        {
            get { return _itemInfo.Act; }
            set { _itemInfo.Act = value; }
        }

        public String Description
        {
            get { return _itemInfo.Description; }
            set { _itemInfo.Description = value; }
        }

        public Double RCVAsDouble
        {
            get { return _itemInfo.RCVAsDouble; }
            set { _itemInfo.RCVAsDouble = value; }
        }

        /// <summary>
        /// RCV can only be read here, while RCVAsDouble can also be set.
        /// </summary>
        public String RCV
        {
            get { return _itemInfo.RCV; }
        }

        public override Object GetColVal(String columnName)
        {
            switch (columnName)
            {
                case "Cat":
                    return _itemInfo.Cat;
                case "Sel":
                    return _itemInfo.Sel;
                case "Act":
                    return _itemInfo.Act;
                case "Description":
                    return _itemInfo.Description;
                // The RCV column returns the numeric RCVAsDouble, not the RCV string property.
                case "RCV":
                    return _itemInfo.RCVAsDouble;
                default:
                    // ID is not a column, so asking for it or any other unlisted name throws
                    // ArgumentException.
                    throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            // Cat and Sel form the key, and every row shares the same static array.
            get { return _keyColumns; }
        }
    }

	/// <summary>
	/// Provides Exposes EstData/PTItemDoc.
	/// </summary>
	public class ItemAssociationInfoModelPT : ItemAssociationInfoModelBase
	{
		/// <summary>
		/// Constructor.
        /// </summary>
        public ItemAssociationInfoModelPT(ICoreState coreState, EstData estData, PTItemDoc ptItem)
        {
            CoreState = coreState;
            ED = estData;
            PTItem = ptItem;
        }

		/// <summary>
		/// Estimate Data.
		/// </summary>
		public EstData ED { get; set; }

		/// <summary>
		/// Project Tracking Estimate Item Document.
		/// </summary>
		public PTItemDoc PTItem { get; set; }
	}

	/// <summary>
	/// Exposes EstData/PTItemDoc.
	/// </summary>
	public class ItemAssocInfoWindowModel : IModel
	{
		/// <summary>
		/// Constructor.
		/// </summary>
        public ItemAssocInfoWindowModel(ICoreState coreState, EstData estData, PTItemDoc ptItemDoc)
        {
            // WindowTitle stays null and DialogAccepted stays false until something sets them.
            CoreState = coreState;
            ED = estData;
            PTItem = ptItemDoc;
        }

		/// <summary>
		/// Title of window description/user.
		/// </summary>
		public String WindowTitle { get; set; }

		/// <summary>
		/// Returns if item info was accepted to item assoc.
		/// </summary>
		public Boolean DialogAccepted { get; internal set; }

		/// <summary>
		/// Core state.
		/// </summary>
		public ICoreState CoreState { get; set; }

		/// <summary>
		/// EstData Document.
		/// </summary>
		public EstData ED { get; set; }

		/// <summary>
		/// PTItem Document.
		/// </summary>
		public PTItemDoc PTItem { get; set; }
	}
}
