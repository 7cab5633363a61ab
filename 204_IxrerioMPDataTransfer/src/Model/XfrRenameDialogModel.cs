/*
 * Prepares what a rename dialog shows and reads back when a transferred item needs a new name.
 * Initialize records the data type and database state, then passes the item and default names to
 * SetAttributes. SetAttributes derives the input mask, the window title and the starting text from
 * the type's data group. For process activities only the name part is edited: the code part is
 * kept aside, and NewName joins it back onto the trimmed user text.
 */
using System;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class XfrRenameDialogModel : IModel
    {
        /// <summary>
        /// Code part split off a process activity item name in Initialize. It stays null when the
        /// split fails or for other types, and NewName then combines with an empty string.
        /// </summary>
        [CanBeNull]
        private String _staticPortion; // i.e., "original portion"

        /// <summary>
        /// Item type that we are exporting.
        /// </summary>
        [NotNull]
        internal XfrDataType Type { get; set; }

        /// <summary>
        /// Get the IXRERIO database that the name is being generated for.  This is needed to assist in generating
        /// the correct mask, etc.
        /// </summary>
        [NotNull]
        internal IXm8State Xm8State { get; set; }

        [NotNull]
        internal string WindowTitle { get; set; }

        [NotNull]
        internal string NewNameText { get; set; }
        [NotNull]
        internal string NewNameMask { get; set; }
        /// <summary>
        /// Cleared by Initialize and set by SetAttributes only when the data group matches none of
        /// its cases.
        /// </summary>
        [CanBeNull]
        internal String ErrorMessage { get; set; }
        /// <summary>
        /// Set to true only in Initialize, for types other than process activity, when valuation
        /// modules are available and the item name ends in 'V'. SetAttributes later uses it to pick
        /// the project code mask.
        /// </summary>
        internal bool IsValuation { get; set; }

        [NotNull]
        public string NewName
        {
            // Trims the edited text. For a process activity the trimmed name is joined to the
            // stored code part by CombineProcessActivityCode; other types return the trimmed text
            // as is.
            get {
                var trimmed = NewNameText.Trim();

                switch (Type)
                {
                    case XfrDataType.ProcessActivity:
                        trimmed = XfrData.CombineProcessActivityCode(_staticPortion ?? String.Empty, trimmed);
                        break;
                    default:
                        break;
                }

                return trimmed ?? String.Empty;
            }
        }

        public void Initialize(
            [NotNull] XfrDataType type,
            [CanBeNull] String itemName,
            [CanBeNull] String defaultName,
            [NotNull] IXm8State xm8State)
        {
            // Reset first so an error from an earlier call does not carry over into this one.
            ErrorMessage = null;
            Type = type;
            Xm8State = xm8State;
            string codePart, namePart, errorMsg;

            switch (type)
            {
                case XfrDataType.ProcessActivity:
                    // When the item name splits, the code part is kept for NewName and only the
                    // name part is shown for editing. If the split fails, itemName stays whole and
                    // no code part is stored.
                    if (XfrData.SplitProcessActivityCode(itemName, out codePart, out namePart, out errorMsg))
                    {
                        _staticPortion = codePart;
                        itemName = namePart;
                    }

                    // The default name is reduced to its name part too, but its code part is
                    // dropped; only the item's code is rejoined later.
                    if (XfrData.SplitProcessActivityCode(defaultName, out codePart, out namePart, out errorMsg))
                    {
                        defaultName = namePart;
                    }
                    break;

                default:
                    // If the name ends in V then we are dealing with the valuations project.
                    if (Xm8State.IsAvailable(AvailableEnum.ValuationModules) && !String.IsNullOrEmpty(itemName) && (itemName[itemName.Length - 1] == 'V')) {
                        IsValuation = true;
                    }
                    break;
            }
            // Runs after Type and Xm8State are assigned because SetAttributes reads them.
            SetAttributes(itemName, defaultName);
        }

        internal void SetAttributes([CanBeNull] string itemName, [CanBeNull] string defaultName)
        {
            XfrDataGroupEnum groupType = XfrData.GetDataGroup(Type);

            int keyLen;
            bool keyIsSigned;
            bool nameIsSigned;
            XfrEngine.GetCodeProperties(groupType, out keyLen, out keyIsSigned, out nameIsSigned);

            // We use the tag "x" intead of "s" as the default because we do not want
            // default names to be signed
            NewNameMask = String.Format("{0}{1}", keyLen, nameIsSigned?(keyIsSigned?"c":"x"):(keyIsSigned?"C":"X"));

            string name = string.Empty;
            switch(groupType) {
                case XfrDataGroupEnum.Project: // Must be the valuation project since the RENAME operation doesn't apply to IXRERIO projects.
                    // Project groups replace the length-based mask with the project code mask,
                    // chosen from IsValuation and whether valuation modules are available.
                    NewNameMask = ProjectUtils.GetProjCodeMask(IsValuation, Xm8State.IsAvailable(AvailableEnum.ValuationModules));
                    name = RS.DATA_XFER_REN_PROJECT;
                    break;
                case XfrDataGroupEnum.ArchivedProject: // Must be the valuation project since the RENAME operation doesn't apply to IXRERIO projects.
                    NewNameMask = ProjectUtils.GetProjCodeMask(IsValuation, Xm8State.IsAvailable(AvailableEnum.ValuationModules));
                    name = RS.DATA_XFER_REN_ARCHIVED_PROJECT;
                    break;
                case XfrDataGroupEnum.PL:
                    name = RS.DATA_XFER_REN_PL;
                    break;
                case XfrDataGroupEnum.ArchivedPriceList:
                    name = RS.DATA_XFER_REN_ARCHIVED_PRICELIST;
                    break;
                case XfrDataGroupEnum.CompanyHeader:
                    name = RS.DATA_XFER_REN_COMP_HEADER;
                    break;
                case XfrDataGroupEnum.ReportTemplate:
                    name = RS.DATA_XFER_REN_TEMPLATE;
                    break;
                case XfrDataGroupEnum.ReportDefinition:
                    name = RS.DATA_XFER_REN_DEFINITION;
                    break;
                case XfrDataGroupEnum.WorkOrder:
                    name = RS.DATA_XFER_REN_WORKORDER;
                    break;
                case XfrDataGroupEnum.Macro:
                    name = RS.DATA_XFER_REN_MACRO;
                    break;
                case XfrDataGroupEnum.ModelOpenStatement:
                    name = RS.DATA_XFER_REN_MOD_STATE;
                    break;
                case XfrDataGroupEnum.PLFilter:
                    name = RS.DATA_XFER_REN_PL_FILTER;
                    break;
                case XfrDataGroupEnum.ProcessActivity:
                    name = RS.DATA_XFER_REN_PROCESS_ACTIVITY;
                    break;
                case XfrDataGroupEnum.ClaimRep:
                    name = RS.DATA_XFER_REN_CLAIMREP;
                    break;
                case XfrDataGroupEnum.Contact:
                    name = RS.DATA_XFER_REN_CONTACT;
                    break;
                case XfrDataGroupEnum.Reference:
                    name = RS.DATA_XFER_REN_REFERENCE;
                    break;
                case XfrDataGroupEnum.Agency:
                    name = RS.DATA_XFER_REN_AGENCY;
                    break;
                case XfrDataGroupEnum.Company:
                    name = RS.DATA_XFER_REN_COMPANY;
                    break;
                case XfrDataGroupEnum.Contractor:
                    name = RS.DATA_XFER_REN_CONTRACTOR;
                    break;
                case XfrDataGroupEnum.SketchTemplate:
                    name = RS.SKETCH_TEMPLATE;
                    break;
                case XfrDataGroupEnum.NoteTemplate:
                    name = RS.DATA_XFER_REN_NOTE_TEMPLATE;
                    break;
                case XfrDataGroupEnum.ProjMgmtTemplate:
                    name = RS.DATA_XFER_REN_PROJ_MGMT_TEMPLATE;
                    break;
                case XfrDataGroupEnum.ProjMgmtResource:
                    name = RS.DATA_XFER_REN_PROJ_MGMT_RESOURCE;
                    break;
                case XfrDataGroupEnum.ProjMgmtSchedule:
                    name = RS.DATA_XFER_REN_PROJ_MGMT_SCHEDULE; // Note that we don't have a similar name for tasks.
                    break;
                default:
                    // An unmatched group leaves name empty, so the title becomes a space followed
                    // by the item name.
                    ErrorMessage = RS.DATA_XFER_TYPE_NOT_AVAIL;
                    break;
            }
            // The title is the group's resource text, a space and the item name as passed in,
            // which for a process activity is only its name part.
            WindowTitle = name + " " + itemName;
            // A null default name starts the edit text empty, keeping NewNameText non-null for the
            // Trim call in NewName.
            NewNameText = defaultName ?? "";
        }
    }
}
