/*
 * Builds the ordered list of template types a user may pick for one definition document type. The
 * five-argument overload holds all the logic, and the four-argument overload forwards to it. Each
 * document type first adds its open-only templates when isOpen is true, then adds the report
 * templates it lists whether open or closed. Some entries also depend on canModifyPermanent, on
 * the RESET_WORLD availability override, or on other availability checks against the passed state.
 * Import and export come last, and only for a non-empty, open selection where canModifyPermanent
 * is true.
 */
#region Includes

using Core.Data;
using Ixrerio.Interface.ITables;

#endregion
namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Utility class for various reporting functionality
    /// </summary>
    public class TemplateInfo
    {
        #region Static Methods

        /// <summary>
        /// Loads the template selection for the specified def doc type
        /// </summary>
        /// <param name="defDocType">Document type to load templates for</param>
        /// <param name="isOpen">Determines whether to load open or closed templates</param>
        /// <param name="canModifyPermanent">Determines whether user can add or edit to the permanent library</param>
        /// <param name="xm8State">Ixrerio state</param>
        /// <returns>Template type array</returns>
        public static TemplateTypeEnum[] LoadTemplateSelection(
            DefinitionTypeEnum defDocType, 
            bool isOpen,
            bool canModifyPermanent,
            IXm8State xm8State)
        {
            // Passes allowEstimateInValuation as false, so a project selection leaves out the
            // schedule-of-value and change-order templates, and a valuation selection leaves out
            // the trade templates and the project report.
            return LoadTemplateSelection(defDocType, isOpen, canModifyPermanent, false, xm8State);
        }

        /// <summary>
        /// Loads the template selection for the specified def doc type
        /// </summary>
        /// <param name="defDocType">Document type to load templates for</param>
        /// <param name="isOpen">Determines whether to load open or closed templates</param>
        /// <param name="canModifyPermanent">Determines whether user can add or edit to the permanent library</param>
        /// <param name="allowEstimateInValuation">allows estimates templates in valuations</param>
        /// <param name="xm8State">Ixrerio state</param>
        /// <returns>Template type array</returns>
        public static TemplateTypeEnum[] LoadTemplateSelection(
            DefinitionTypeEnum defDocType, 
            bool isOpen,
            bool canModifyPermanent,
            bool allowEstimateInValuation,
            IXm8State xm8State)
        {
            // Items are returned in the order they are added here, so inserting an entry moves
            // every later entry down one position in the returned array.
            System.Collections.Generic.List<TemplateTypeEnum> items = new System.Collections.Generic.List<TemplateTypeEnum>();

            //This overrides the permanent
            bool modPerm = xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.RESET_WORLD) ? true : canModifyPermanent;

            switch (defDocType)
            {
                case DefinitionTypeEnum.PROJECT:
                    if (isOpen)
                    {
                        //Show Project templates
                        items.Add(TemplateTypeEnum.PROJECT_SHEET);
                        items.Add(TemplateTypeEnum.PROJECT_SHEET_ADDITION);

                        //Show Page Templates
                        if (canModifyPermanent || xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.TOT_RPT_PAGE))
                        {
                            items.Add(TemplateTypeEnum.PAGE_HEADER);

                            // Uses modPerm, not canModifyPermanent, so RESET_WORLD also unlocks
                            // the footer. For example, with canModifyPermanent false and
                            // TOT_RPT_PAGE available, the list gets the header and footer if
                            // RESET_WORLD is available, and only the header if it is not.
                            if (modPerm)
                            {
                                items.Add(TemplateTypeEnum.PAGE_FOOTER);
                            }
                        }

                        //Show Image Templates
                        if (canModifyPermanent || xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.TOT_RPT_IMAGE))
                        {
                            items.Add(TemplateTypeEnum.PROJECT_IMAGE_HEADER);
                            items.Add(TemplateTypeEnum.PROJECT_IMAGE_FOOTER);
                        }

                        //Show Trade Templates
                        items.Add(TemplateTypeEnum.TRADE_HEADER);
                        // The trade footer and the trade header addition follow the same modPerm
                        // rule as the page footer, while the trade header just above is listed for
                        // every open project.
                        if (modPerm)
                        {
                            items.Add(TemplateTypeEnum.TRADE_FOOTER);
                            items.Add(TemplateTypeEnum.TRADE_HEADER_ADDITION);
                        }

                        items.Add(TemplateTypeEnum.LINE_ITEM_HEADER);
                        items.Add(TemplateTypeEnum.LINE_ITEM_HEADER_ADDITION);

                        items.Add(TemplateTypeEnum.AREA_HEADER);
                        items.Add(TemplateTypeEnum.AREA_HEADER_ADDITION);

                        items.Add(TemplateTypeEnum.MINMAX_HEADER);
                        items.Add(TemplateTypeEnum.MINMAX_FOOTER);
                        items.Add(TemplateTypeEnum.MINMAX_HEADER_ADDITION);

                        // Checks canModifyPermanent alone, so RESET_WORLD does not unlock this
                        // report the way it unlocks the footers.
                        if (canModifyPermanent)
                        {
                            items.Add(TemplateTypeEnum.GENERAL_REQ_REPORT);
                        }

                        // Either permanent edit rights or the CNT_DRAW_EXPORT_TEMP availability is
                        // enough to list the contract draws export.
                        if (canModifyPermanent || xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.CNT_DRAW_EXPORT_TEMP))
                            items.Add(TemplateTypeEnum.CONTRACT_DRAWS_EXPORT);

                        // When estimates are allowed in valuations, an open project also offers
                        // the same six header and footer templates that an open valuation lists.
                        if (allowEstimateInValuation)
                        {
                            // Add valuation specific
                            items.Add(TemplateTypeEnum.SCHED_OF_VALUE_HEAD);
                            items.Add(TemplateTypeEnum.SCHED_OF_VALUE_FOOT);
                            items.Add(TemplateTypeEnum.SCHED_OF_VALUE_GROUP_HEAD);
                            items.Add(TemplateTypeEnum.SCHED_OF_VALUE_GROUP_FOOT);
                            items.Add(TemplateTypeEnum.CHANGE_ORDER_HEAD);
                            items.Add(TemplateTypeEnum.CHANGE_ORDER_FOOT);
                        }

                        items.Add(TemplateTypeEnum.SIGNATURE_BLOCK);
                    }

                    // From here to the break, entries are added whether the project is open or
                    // closed, so a closed project still gets these three reports and the advanced
                    // report.
                    items.Add(TemplateTypeEnum.STD_PROJECT_REPORT);
                    items.Add(TemplateTypeEnum.PROJECT_REPORT);
                    items.Add(TemplateTypeEnum.PROJECT_TEMPLATE);

                    if (canModifyPermanent)
                        items.Add(TemplateTypeEnum.STD_GENERAL_REQ_REPORT);

                    // Add advanced
                    items.Add(TemplateTypeEnum.ADVANCED_REPORT);

                    break;
                // Mirrors the project case: when estimates are allowed, an open valuation also
                // gets the trade header, and the trade footer still needs modPerm.
                case DefinitionTypeEnum.Valuation:
                    if (isOpen)
                    {
                        items.Add(TemplateTypeEnum.SCHED_OF_VALUE_HEAD);
                        items.Add(TemplateTypeEnum.SCHED_OF_VALUE_FOOT);
                        items.Add(TemplateTypeEnum.SCHED_OF_VALUE_GROUP_HEAD);
                        items.Add(TemplateTypeEnum.SCHED_OF_VALUE_GROUP_FOOT);
                        items.Add(TemplateTypeEnum.CHANGE_ORDER_HEAD);
                        items.Add(TemplateTypeEnum.CHANGE_ORDER_FOOT);

                        if (allowEstimateInValuation)
                        {
                            items.Add(TemplateTypeEnum.TRADE_HEADER);
                            if (modPerm)
                                items.Add(TemplateTypeEnum.TRADE_FOOTER);
                        }
                    }
                    // These six reports are listed for valuations whether open or closed.
                    items.Add(TemplateTypeEnum.SCHED_OF_VALUE_REPORT);
                    items.Add(TemplateTypeEnum.SCHED_OF_VALUE_GROUP_REPORT);
                    items.Add(TemplateTypeEnum.CHANGE_ORDER_REPORT);
                    items.Add(TemplateTypeEnum.INVOICE_REPORT);
                    items.Add(TemplateTypeEnum.CONTRACTOR_PAYMENT_REPORT);
                    items.Add(TemplateTypeEnum.RELEASE_WAIVER_REPORT);
                    // Adds the project report to valuations only when estimate templates are
                    // allowed there, matching the project case above.
                    if (allowEstimateInValuation)
                        items.Add(TemplateTypeEnum.PROJECT_REPORT);
                    break;
                // This case and the ones after it up to general requirements follow one pattern:
                // one or two templates only when open, plus one report that is always listed.
                case DefinitionTypeEnum.Estimate:
                    if (isOpen)
                    {
                        items.Add(TemplateTypeEnum.STD_ESTIMATE_REPORT);
                    }
                    items.Add(TemplateTypeEnum.ESTIMATE_REPORT);
                    break;
                case DefinitionTypeEnum.MATERIAL:
                    if (isOpen)
                    {
                        items.Add(TemplateTypeEnum.MATERIAL_REPORT);
                    }
                    items.Add(TemplateTypeEnum.STD_MATERIAL_REPORT);
                    break;
                case DefinitionTypeEnum.LABOR:
                    if (isOpen)
                    {
                        items.Add(TemplateTypeEnum.LABOR_REPORT);
                    }
                    items.Add(TemplateTypeEnum.STD_LABOR_REPORT);
                    break;
                case DefinitionTypeEnum.PRODUCTION:
                    if (isOpen)
                    {
                        items.Add(TemplateTypeEnum.PRODUCTION_REPORT);
                        items.Add(TemplateTypeEnum.PRODUCTION_HEADER);
                    }
                    items.Add(TemplateTypeEnum.STD_PRODUCTION_REPORT);
                    break;
                case DefinitionTypeEnum.COST:
                    if (isOpen)
                    {
                        items.Add(TemplateTypeEnum.COST_REPORT);
                    }
                    items.Add(TemplateTypeEnum.STD_COST_REPORT);
                    break;
                case DefinitionTypeEnum.GENERAL_REQ:
                    if (isOpen)
                    {
                        items.Add(TemplateTypeEnum.GENERAL_REQ_REPORT);
                    }
                    items.Add(TemplateTypeEnum.STD_GENERAL_REQ_REPORT);
                    break;
                // CREDIT adds nothing. Any document type without a case here also adds nothing, so
                // the method returns an empty array for it.
                case DefinitionTypeEnum.CREDIT:
                    break;
            }

            // The count check keeps import and export off empty lists. For example, CREDIT with
            // isOpen and canModifyPermanent both true still returns an empty array.
            if (items.Count > 0)
            {
                if (isOpen)
                {
                    // Unlike the footer checks, this uses canModifyPermanent alone, so RESET_WORLD
                    // never adds import or export.
                    if (canModifyPermanent)
                    {
                        items.Add(TemplateTypeEnum.IMPORT);
                        items.Add(TemplateTypeEnum.EXPORT);
                    }
                }
            }

            // Returns a new array built from the list, so changing it does not affect any later
            // call.
            return items.ToArray();
        }

        #endregion
    }
}
