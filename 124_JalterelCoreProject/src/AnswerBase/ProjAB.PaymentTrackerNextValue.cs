/*
 * Answers payment-tracker questions by walking a chain of ABPair filter nodes, where each node's
 * question ID picks the next method and its answer supplies a key such as a coverage, header,
 * item, activity, payment or loss-of-use type. When the chain ends, the method reached resolves
 * this.QuestionID, writes the result into this._answer and returns an ABStatus. The GetValue
 * methods compute a single value. The GetNextValue methods return one element per call of an
 * enumeration indexed by this._abEnum.ItemNum, keeping a cursor in this._abEnum.LastAnswer between
 * calls. NotHandled means the chain shape did not match, while NotFound usually means a missing
 * record or an exhausted enumeration.
 */
using System.Linq;
using System.Collections;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using System;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Collections;
using System.Collections.Generic;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.PaymentTracker;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB
    {

        #region PaymentTracker

        /// <summary>
        /// Resolves loss-of-use values for one payment, consuming LOU_COV_TYPE and EXPENSE_TYPE
        /// nodes recursively and carrying the chosen types down. For example, a chain of
        /// LOU_COV_TYPE answering 2 and then EXPENSE_TYPE answering 1 recurses twice and reaches
        /// the end with covType 2 and expType 1.
        /// </summary>
        ABStatus GetValueFromPaymentTrackerPaymentLossOfUse(
                            ABPair filter,
                            IPTPaymentDoc payment,
                            LossOfUseCoverageType? covType,
                            LossOfUseExpenseType? expType)
        {
            // Each recursive call receives the node it just consumed, so filter.Next moves one
            // step along the chain per call.
            ABPair next = filter.Next;
            if (next == null)
            {
                //We go this far because one of our values fits at the deepest level.
                PTLossOfUseInfo lossOfUse = new PTLossOfUseInfo(PayTrackInfo, payment);
                //Get the value we need
                switch (QuestionID)
                {
                    case ABID.AMOUNT:
                        this._answer = lossOfUse.GetAmountToPay(covType, expType);
                        return ABStatus.OK;
                    case ABID.PAID_TO_DATE:
                        this._answer = lossOfUse.GetPaidToDate(covType, expType);
                        return ABStatus.OK;
                    case ABID.TOTAL:
                        this._answer = lossOfUse.GetTotalPaid(covType, expType);
                        return ABStatus.OK;
                    case ABID.NAME:
                        // The expense type is checked first, so when both types are set the name
                        // returned is the expense name.
                        if (expType.HasValue == true)
                        {
                            //Return back the type of expense loss of use it is
                            this._answer = PaymentTrackerDocExtensions.GetLossOfUseExpenseTypeName(expType.Value);
                            return ABStatus.OK;
                        }
                        else if (covType.HasValue == true)
                        {
                            //Return back the type of coverage loss of use it is.
                            //BUILDING SPECIFIC, CONTENT SPECIFIC, ADDL LIVING SPECIFIC
                            this._answer = PaymentTrackerDocExtensions.GetLossOfUseCoverageTypeName(covType.Value);
                            return ABStatus.OK;
                        }
                        // With neither type selected there is no name to give.
                        return ABStatus.NotHandled;
                    default:
                        //Keep going.
                        return ABStatus.NotHandled;
                }
            }
            //Check for a new value that matches:
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.LOU_COV_TYPE:
                    // A new coverage type clears any earlier expense type by passing null, because
                    // an expense type is only meaningful under the coverage it followed.
                    covType = (LossOfUseCoverageType)next.Answer.GetInt(); //Set the new value
                    return this.GetValueFromPaymentTrackerPaymentLossOfUse(next, payment, covType, null);
                case ABID.EXPENSE_TYPE:
                    //Set the new value
                    expType = (LossOfUseExpenseType)next.Answer.GetInt();
                    // An expense type keeps the coverage type already chosen, so both filters
                    // apply together.
                    return this.GetValueFromPaymentTrackerPaymentLossOfUse(next, payment, covType, expType);
                default:
                    break;
            }
            return ABStatus.NotHandled; //Didn't match one of the preceding values.
        }
        /// <summary>
        /// Reads a field of one payment-reference group, addressed by the payment's position and
        /// the group's position within that payment.
        /// </summary>
        ABStatus GetValueFromPaymentTrackerPaymentRef(
                                ABPair filter,
                                int paymentNum,
                                int paymentRefNum)
        {
            if (filter.Next != null) { return ABStatus.NotHandled; }//We need to be the last one in this chain.
            IPTPaymentDoc payment;
            // GetNth reports failure instead of throwing, so a bad payment number becomes
            // NotFound.
            if (this._estData.Estimate.PaymentTracker.Payments.GetNth(paymentNum, out payment) == false) { return ABStatus.NotFound; }//Invalid payment number.
            // ElementAtOrDefault gives null for an index outside the list, including a negative
            // one, which the next check turns into NotFound.
            IPTPaymentRefDoc pmtGroup = payment.PTPaymentRefs.Items.ElementAtOrDefault(paymentRefNum);
            if (pmtGroup == null) { return ABStatus.NotFound; }//Can't find group
            switch ((ABID)this.QuestionID)
            {
                case ABID.AMOUNT:
                    this._answer = pmtGroup.Amount;
                    return ABStatus.OK;
                case ABID.PT_ID:
                    this._answer = pmtGroup.refID;
                    return ABStatus.OK;
                default:
                    break;
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Answers loss-of-use totals across the given coverages, or descends into a single
        /// coverage type when the chain continues.
        /// </summary>
        ABStatus GetValueFromPaymentTrackerLossOfUse(ABPair filter, CoverageIDList covIDList)
        {
            ABPair next = filter.Next;
            if (next == null)
            {
                //We are at the last check in answer, lets find our data.
                if ((ABID)this.QuestionID == ABID.AMOUNT)
                {
                    //We only have one amount to lookup and that is the total loss of use.
                    this._answer = this.PayTrackInfo.PaymentTracker.GetTotalLossOfUsePayments(this._estData.Estimate, covIDList);
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.LOU_COV_TYPE:
                    LossOfUseCoverageType covType = (LossOfUseCoverageType)next.Answer.GetInt();
                    // The coverage list is passed down so the coverage-level amount is limited to
                    // the same coverages.
                    return this.GetValueFromPaymentTrackerLossOfUseCov(next, covIDList, covType);
                default:
                    break;
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Answers the name or total of one loss-of-use coverage type, or descends to an expense
        /// type under it.
        /// </summary>
        ABStatus GetValueFromPaymentTrackerLossOfUseCov(ABPair filter, CoverageIDList covIDList, LossOfUseCoverageType covType)
        {
            ABPair next = filter.Next;
            if (next == null)
            {
                //We are at the last check in answer, lets find our data.
                switch ((ABID)this.QuestionID)
                {
                    case ABID.NAME:
                        //Return back the type of coverage loss of use it is.
                        //BUILDING SPECIFIC, CONTENT SPECIFIC, ADDL LIVING SPECIFIC
                        this._answer = PaymentTrackerDocExtensions.GetLossOfUseCoverageTypeName(covType);
                        return ABStatus.OK;
                    case ABID.AMOUNT:
                        //Return back the amount of the specific coverage loss of use.
                        this._answer = this.PayTrackInfo.PaymentTracker.GetTotalLossOfUsePayments(this._estData.Estimate, covIDList, covType);
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.EXPENSE_TYPE:
                    LossOfUseExpenseType expType = (LossOfUseExpenseType)next.Answer.GetInt();
                    // The coverage list is not forwarded, so the expense level filters only by
                    // coverage and expense type.
                    return this.GetValueFromPaymentTrackerLossOfUseExpense(next, covType, expType);
                default:
                    break;
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Answers the name or paid-to-date amount of one expense type under one coverage type; it
        /// only answers as the last node in the chain.
        /// </summary>
        ABStatus GetValueFromPaymentTrackerLossOfUseExpense(ABPair filter, LossOfUseCoverageType covType, LossOfUseExpenseType expType)
        {
            if (filter.Next != null) { return ABStatus.NotHandled; }//No more filter levels to process. We need to be at the last level.
            //We are at the last check in answer, lets find our data.
            switch ((ABID)this.QuestionID)
            {
                case ABID.NAME:
                    //Return back the type of expense loss of use it is
                    this._answer = PaymentTrackerDocExtensions.GetLossOfUseExpenseTypeName(expType);
                    return ABStatus.OK;
                case ABID.AMOUNT:
                    // Unlike the payment-level variant, this info object is built without a
                    // payment, so the paid-to-date figure is drawn from the tracker info as a
                    // whole.
                    PTLossOfUseInfo ptLoU = new PTLossOfUseInfo(this.PayTrackInfo);
                    double result = ptLoU.GetPaidToDate(covType, expType);
                    this._answer = result;
                    //Return the amount from the lookup.
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }
        /// <summary>
        /// Entry point for enumerating within a payment tracker document; it is also re-entered
        /// from a payment's snapshot, which makes pt either the live tracker or a snapshot.
        /// </summary>
        ABStatus GetNextValueFromPaymentTracker(ABPair filter, IPaymentTrackerDoc pt)
        {
            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)this.QuestionID)
                {
                    case ABID.COV_INFO:
                        // The coverage that was found is remembered so that a later chain can
                        // refer to it with the answer "C".
                        ABStatus covStatus = this.GetNextCoverageID();
                        // The cast holds only because GetNextCoverageID has put an integer
                        // coverage ID into _answer when it returns OK.
                        if (covStatus == ABStatus.OK) { this._estData.CurrentPaymentTrackerCov = (int)this._answer; }
                        return covStatus;
                    case ABID.HEADER:
                        //Move onto the next header that matches our criteria.
                        //Skip anything that has a header that was deleted.
                        return this.GetNextValueFromPaymentTrackerWorksheet(filter, pt, this.TokenSerializer.FilteredCoverageIDList, false);
                    default:
                        return ABStatus.NotHandled;
                }
            }
            int covID;
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.COV_INFO:
                    // A string answer of "C", compared without regard to case, means the coverage
                    // stored earlier; any other answer is read as a numeric coverage ID.
                    if (next.Answer.Answer is string && String.Compare(next.Answer.GetString(), "C", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        covID = this._estData.CurrentPaymentTrackerCov;
                    }
                    else
                    {
                        covID = next.Answer.GetInt();
                    }
                    // A negative coverage ID falls through to NotHandled.
                    if (covID >= 0)
                    {
                        //Save off the payments enumeration number
                        int paymentEnum = this._estData.CurrentPaymentTrackerPayment;
                        this._estData.CurrentPaymentTrackerCov = covID;
                        // The payment enumeration number is read before the coverage is stored and
                        // written back after, so it keeps its value across that assignment.
                        this._estData.CurrentPaymentTrackerPayment = paymentEnum;

                        return this.GetNextValueFromPaymentTrackerCov(next, covID, pt);
                    }
                    break;
                case ABID.PAYMENTS:
                    return this.GetNextValueFromPaymentTrackerPayments(next);
                case ABID.HEADER:
                    // Passing filter rather than next means the worksheet method takes this HEADER
                    // node as its own next node and reads the header ID from it.
                    return this.GetNextValueFromPaymentTrackerWorksheet(filter, pt, this.TokenSerializer.FilteredCoverageIDList, false);
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Narrows the enumeration to one coverage and chooses between all worksheet entries and
        /// only those with receipts.
        /// </summary>
        ABStatus GetNextValueFromPaymentTrackerCov(ABPair filter, int cov, IPaymentTrackerDoc pt)
        {
            ABPair next = filter.Next;
            // A coverage node alone answers nothing; a WORKSHEET or RECEIPTS node must follow.
            if (next == null) { return ABStatus.NotHandled; }
            CoverageIDList covList = new CoverageIDList() { cov };
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.WORKSHEET:
                    return this.GetNextValueFromPaymentTrackerWorksheet(next, pt, covList, false);
                case ABID.RECEIPTS:
                    // RECEIPTS reuses the worksheet walk with mustHaveReceipt set, so only entries
                    // with receipts are visited.
                    return this.GetNextValueFromPaymentTrackerWorksheet(next, pt, covList, true);
                default:
                    return ABStatus.NotHandled;
            }
        }
        /// <summary>
        /// Enumerates the non-empty headers of the worksheet for the given coverages, or descends
        /// to a single header when the chain names one.
        /// </summary>
        ABStatus GetNextValueFromPaymentTrackerWorksheet(ABPair filter, IPaymentTrackerDoc pt, CoverageIDList covIDList, bool mustHaveReceipt)
        {
            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)this.QuestionID)
                {
                    case ABID.HEADER:
                        //Move onto the next header that matches our criteria.
                        //Skip anything that has a header that was deleted.
                        IPTWorksheetDoc worksheet = pt.Worksheet;
                        // On the first call (ItemNum 0) an enumerator over the matching headers is
                        // created and kept in LastAnswer. Later calls must reuse the same _abEnum
                        // and go in order, or the cast below has no enumerator to work with.
                        if (this._abEnum.ItemNum == 0) { this._abEnum.LastAnswer = worksheet.GetNonEmpty(covIDList, null, mustHaveReceipt, true).GetEnumerator(); }
                        // Each call advances the kept enumerator by one, so the sequence ends with
                        // NotFound once every header has been returned.
                        if (((IEnumerator<IPTHeaderDoc>)this._abEnum.LastAnswer).MoveNext() == false) { return ABStatus.NotFound; }
                        int headerID = ((IEnumerator<IPTHeaderDoc>)this._abEnum.LastAnswer).Current.ID;
                        this._answer = headerID;
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.HEADER:
                    int headerID = next.Answer.GetInt();
                    return this.GetNextValueFromPaymentTrackerHeader(next, headerID, covIDList, mustHaveReceipt);
                default:
                    break;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumerates the non-empty items under one header, or descends to a single item when the
        /// chain names one.
        /// </summary>
        ABStatus GetNextValueFromPaymentTrackerHeader(ABPair filter, int headerID, CoverageIDList covIDList, bool mustHaveReceipt)
        {
            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)this.QuestionID)
                {
                    case ABID.ITEM:
                        //Move onto the next item that matches our criteria.
                        //Skip anything that has an item that was deleted.
                        IPTHeaderDoc header;
                        // A header ID that no longer resolves ends the enumeration with NotFound.
                        if (this._estData.Estimate.Get(headerID, out header) == false) { return ABStatus.NotFound; }
                        int itemID;
                        IPTItemDoc item;
                        if (this._abEnum.ItemNum == 0)
                        {
                            // The category filter is null when all categories are accumulated and
                            // the marked categories otherwise, so unmarked categories are skipped
                            // unless all are wanted.
                            if (header.GetFirstNonEmpty(out item, covIDList, AccumSettings.AllCategories ? null : AccumSettings.MarkedCats, mustHaveReceipt, true) == false) { return ABStatus.NotFound; }
                            itemID = item.ID;
                        }
                        else
                        {
                            //We already are past the first item on the list.
                            itemID = (int)this._abEnum.LastAnswer;
                            if (this._estData.Estimate.Get(itemID, out item) == false) { return ABStatus.CantFindPrevious; }//Something is really wrong here.
                            // The previous item is looked up again and advanced by reference, so
                            // the walk continues from wherever the last returned item sits in the
                            // header.
                            if (header.GetNextNonEmpty(ref item, covIDList, AccumSettings.AllCategories ? null : AccumSettings.MarkedCats, mustHaveReceipt, true) == false) { return ABStatus.NotFound; }//No more items to process on this header
                            itemID = item.ID;
                        }
                        //Store the last found item id.
                        this._abEnum.LastAnswer = itemID;
                        this._answer = itemID;
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.ITEM:
                    int itemID = next.Answer.GetInt();
                    return this.GetNextValueFromPaymentTrackerItem(next, itemID, mustHaveReceipt);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Enumerates the non-empty activities of one item, or descends to the receipts of one
        /// activity when the chain continues.
        /// </summary>
        ABStatus GetNextValueFromPaymentTrackerItem(ABPair filter, int itemID, bool mustHaveReceipt)
        {
            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)this.QuestionID)
                {
                    case ABID.ACT:
                        //Move onto the next item that matches our criteria.
                        //Skip anything that has an item that was deleted.
                        IPTItemDoc item;
                        if (this._estData.Estimate.Get(itemID, out item) == false) { return ABStatus.NotFound; }
                        int actID;
                        IPTItemActDoc act;
                        // The cursor works the same way as in the header walk: the first non-empty
                        // activity on ItemNum 0, and after that the successor of the activity ID
                        // kept in LastAnswer.
                        if (this._abEnum.ItemNum == 0)
                        {
                            if (item.GetFirstNonEmpty(out act, mustHaveReceipt) == false) { return ABStatus.NotFound; }
                            actID = act.ID;
                        }
                        else
                        {
                            //We already are past the first item on the list.
                            actID = (int)this._abEnum.LastAnswer;
                            // CantFindPrevious separates a cursor that no longer resolves from an
                            // enumeration that has simply run out.
                            if (this._estData.Estimate.Get(actID, out act) == false) { return ABStatus.CantFindPrevious; }//Something is really wrong here.
                            if (item.GetNextNonEmpty(ref act, mustHaveReceipt) == false) { return ABStatus.NotFound; }//No more items to process on this item
                            actID = act.ID;
                        }
                        //Store the last found item id.
                        this._abEnum.LastAnswer = actID;
                        this._answer = actID;
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            // Unlike the other levels, this switch looks two pairs ahead: next holds the activity
            // ID and next.Next must be the RECEIPTS question.
            if (next.Next == null) { return ABStatus.NotHandled; }
            switch ((ABID)next.Next.Question.QuestionID)
            {
                case ABID.RECEIPTS:
                    // The activity node itself is passed, so the receipts method steps over the
                    // RECEIPTS node that follows it.
                    int actID = next.Answer.GetInt();
                    return this.GetNextValueFromPaymentTrackerReceiptsItemAct(next, actID);
                default:
                    break;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumerates receipt positions for one item activity; filter is the activity node and the
        /// node after it must be the last one in the chain.
        /// </summary>
        ABStatus GetNextValueFromPaymentTrackerReceiptsItemAct(ABPair filter, int itemActID)
        {
            ABPair next = filter.Next;
            if (next == null) { return ABStatus.NotHandled; }
            next = next.Next;
            if (next != null) { return ABStatus.NotHandled; }
            switch ((ABID)this.QuestionID)
            {
                case ABID.RECEIPT:
                    IPTItemActDoc act;
                    if (this._estData.Estimate.Get(itemActID, out act) == false) { return ABStatus.NotFound; }
                    IPTReceiptsDoc receipts = act.Receipts;
                    // ItemNum is returned directly as the receipt index. For example, with three
                    // receipts, indexes 0, 1 and 2 return OK and 3 returns NotFound.
                    if (this._abEnum.ItemNum >= receipts.Items.Count) { return ABStatus.NotFound; }//Out of range
                    this._answer = this._abEnum.ItemNum;
                    return ABStatus.OK;
                default:
                    break;
            }
            return ABStatus.NotHandled; ;
        }
        /// <summary>
        /// Enumerates payment positions or descends to one payment or to loss-of-use across
        /// payments.
        /// </summary>
        ABStatus GetNextValueFromPaymentTrackerPayments(ABPair filter)
        {
            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)this.QuestionID)
                {
                    case ABID.PAYMENT:
                        // The answer is a zero-based position within the payments list, in the
                        // form that GetNth takes elsewhere in this class.
                        int paymentNum = this._abEnum.ItemNum;
                        if (paymentNum >= this._estData.Estimate.PaymentTracker.Payments.Items.Count) { return ABStatus.NotFound; }//Out of range
                        this._answer = paymentNum;
                        return ABStatus.OK;
                    default:
                        // Any other final question gives NotFound here rather than NotHandled.
                        return ABStatus.NotFound;
                }
            }
            int payNum;
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.PAYMENT:
                    // When the payment number cannot be read from the node, the answer is reported
                    // as invalid instead of being searched for.
                    if (this.GetPaymentNum(next, out payNum) == false)
                    { return ABStatus.InvalidAnswer; }
                    return this.GetNextValueFromPaymentTrackerPayment(next, payNum);
                case ABID.LOSS_OF_USE:
                    return this.GetNextValueFromPaymentTrackerLossOfUse(next);
                default:
                    break;
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Enumerates the distributions, references or group receipts of one payment by position,
        /// or continues into that payment's tracker snapshot or into loss-of-use.
        /// </summary>
        ABStatus GetNextValueFromPaymentTrackerPayment(ABPair filter, int paymentNum)
        {
            ABPair next = filter.Next;
            //Try to get the payment first.
            IPTPaymentDoc payment;
            // The payment is looked up before the chain is inspected, so an invalid number gives
            // NotFound whatever follows.
            if (this._estData.Estimate.PaymentTracker.Payments.GetNth(paymentNum, out payment) == false) { return ABStatus.NotFound; }

            int v2;
            if (next == null)
            {
                v2 = this._abEnum.ItemNum;
                switch ((ABID)this.QuestionID)
                {
                    case ABID.PAYMENT_DIST:
                        if (v2 >= payment.PTPaymentDists.Items.Count) { return ABStatus.NotFound; }//Out of range
                        this._answer = v2;
                        return ABStatus.OK;
                    case ABID.PAYMENT_REF:
                        if (v2 >= payment.PTPaymentRefs.Items.Count) { return ABStatus.NotFound; }//Out of range
                        this._answer = v2;
                        return ABStatus.OK;
                    case ABID.GROUP_RECEIPT:
                        PTPaymentGrpReceipts grpPmtReceipts;
                        // Group receipts are built by a separate lookup, and the index is accepted
                        // only when that lookup succeeds and ItemNum is below its count.
                        if (this.GetPTPmtGrpReceipts(paymentNum, out grpPmtReceipts) == true && v2 < grpPmtReceipts.Count)
                        {
                            this._answer = v2;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                    default:
                        return ABStatus.NotFound;
                }
            }
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.PAYMENT_TRACKER:
                    // Re-enters the top-level tracker walk with this payment's snapshot, so
                    // coverages, worksheets and headers below it are read from that snapshot.
                    return this.GetNextValueFromPaymentTracker(next, payment.PaymentTrackerSnapShot);
                case ABID.LOSS_OF_USE:
                    return this.GetNextValueFromPaymentTrackerLossOfUse(next);
                default:
                    break;
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Enumerates loss-of-use coverage types by position, or descends to expense types when a
        /// coverage-type node follows.
        /// </summary>
        ABStatus GetNextValueFromPaymentTrackerLossOfUse(ABPair filter)
        {
            //Check for a new value that matches:
            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)this.QuestionID)
                {
                    case ABID.LOU_COV_TYPE:
                        // The bound is the number of members the enum declares. The answer is the
                        // index ItemNum itself, not a value read from the enum.
                        int covTypeTotal = Enum.GetValues(typeof(LossOfUseCoverageType)).Length; //Total number of coverage types
                        if (this._abEnum.ItemNum >= covTypeTotal) { return ABStatus.NotFound; } //We are done.
                        this._answer = this._abEnum.ItemNum; //Return back the current cov type.
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotFound;
                }
            }
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.LOU_COV_TYPE:
                    return this.GetNextValueFromPaymentTrackerLossOfUseCov(next);
                default:
                    break;
            }
            return ABStatus.NotHandled; //Didn't match one of the preceding values.
        }
        /// <summary>
        /// Enumerates loss-of-use expense types by position; it answers only when the coverage-type
        /// node is the last one in the chain.
        /// </summary>
        ABStatus GetNextValueFromPaymentTrackerLossOfUseCov(ABPair filter)
        {
            // A deeper chain gives NotFound here rather than NotHandled.
            if (filter.Next != null) { return ABStatus.NotFound; }
            switch ((ABID)this.QuestionID)
            {
                case ABID.EXPENSE_TYPE:
                    int expTypeTotal = Enum.GetValues(typeof(LossOfUseExpenseType)).Length; //Total number of expense types
                    if (this._abEnum.ItemNum >= expTypeTotal) { return ABStatus.NotFound; } //We are done.
                    this._answer = this._abEnum.ItemNum; //Return back the current expense type.
                    return ABStatus.OK;
                default:
                    return ABStatus.NotFound;
            }
        }
        #endregion

    }
}
