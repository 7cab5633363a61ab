/*
 * Records billable estimate operations as billing records. Each public add-style method may first
 * change the estimate table. It then calls AddTransaction, which builds a transaction document
 * through a CreateTransactionDelegate, serializes it with XactDoc.Save and stores it as an unsent
 * BillingDataRecord, returning the record code. AddEstimateTransactionToOtherDoc then appends that
 * code to the estimate's ProjectOtherDoc. CheckForDuplicateAerialTransaction and
 * UpdateTransactionsForEstimate later find the estimate's transactions through
 * otherDoc.EstimateTransactions. An empty code is the failure signal between these steps.
 */
using System;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Country = Core.Data.Country;

namespace Ixrerio.Busi.EstimateData
{
    public class TransactionalEstimateAdmin
    {
        public static bool AddEstimateWithTransaction(EstData estData)
        {
            if (estData == null)
            {
                return false;
            }
            var xm8State = estData.Xm8State;
            // The estimate row is added first, so when this Add returns false no billing record is
            // created.
            if (!xm8State.Xm8Tables.Estimate.Add(xm8State, estData))
            {
                return false;
            }
            // If this code is empty, the linking step returns false, but the estimate row added
            // above stays in the table.
            var guid = AddTransaction(xm8State, estData, EstimateTransactionalBillingDoc.CreateEstimateAddTransaction);

            return AddEstimateTransactionToOtherDoc(xm8State, estData, guid);
        }

        public static bool DeleteEstimateWithTransaction(IXm8State state, string profile, string projCode)
        {
            if ((state == null) || (state.Xm8Tables == null) || (state.Xm8Tables.Estimate == null))
            {
                return false;
            }
            var estimateTable = state.Xm8Tables.Estimate;
            string memo;
            // The document is read before the row is deleted because the delete transaction is
            // built from this copy.
            var deletedDoc = new EstimateDoc();
            if (!estimateTable.SelectDoc(profile, projCode, deletedDoc, true, out memo))
            {
                return false;
            }

            if (!estimateTable.Delete(profile, projCode))
            {
                return false;
            }

            // Success here needs only a non-empty billing code; unlike the add paths, the code is
            // not linked to an other doc.
            return (!string.IsNullOrEmpty(AddTransaction(state, deletedDoc, EstimateTransactionalBillingDoc.CreateEstimateDeleteTransaction)));
        }

        public static bool DuplicateEstimateWithTransaction(EstData estData, string oldProfile, string oldProjCode)
        {
            if (estData == null)
            {
                return false;
            }
            var xm8State = estData.Xm8State;
            if (!xm8State.Xm8Tables.Estimate.Add(xm8State, estData))
            {
                return false;
            }
            // The lambda fits the five-argument delegate shape and captures oldProfile and
            // oldProjCode for the duplicate transaction.
            var guid = AddTransaction(xm8State, estData,
                    (instance, code, xid, environment, doc) => EstimateTransactionalBillingDoc.CreateEstimateDuplicateTransaction(
                    instance, code, xid, environment, doc, oldProfile, oldProjCode));

            return AddEstimateTransactionToOtherDoc(xm8State, estData, guid);
        }

        public static bool AddReportTransaction(EstData estData)
        {
            if (estData == null)
            {
                return false;
            }
            var state = estData.Xm8State;

            // Reports leave the estimate table unchanged; only a billing record and its link are
            // written.
            var guid = AddTransaction(state, estData, EstimateTransactionalBillingDoc.CreateReportTransaction);

            return AddEstimateTransactionToOtherDoc(state, estData, guid);
        }

        public static bool AddAerialImageTransactionUsingAddress(EstData estData)
        {
            if (estData == null)
            {
                return false;
            }
            var state = estData.Xm8State;

            // When a matching aerial transaction is already linked, this returns true without
            // creating a second billing record.
            if (CheckForDuplicateAerialTransaction(estData, true))
            {
                return true;
            }

            var guid = AddTransaction(state, estData, AerialTransactionalBillingDoc.CreateAerialTransactionUsingAddress);

            return AddEstimateTransactionToOtherDoc(state, estData, guid);
        }

        public static bool AddAerialImageTransactionUsingCoordinates(EstData estData, double latitude, double longitude)
        {
            if (estData == null)
            {
                return false;
            }
            var state = estData.Xm8State;

            if (CheckForDuplicateAerialTransaction(estData, false, latitude, longitude))
            {
                return true;
            }

            // The lambda captures latitude and longitude so the coordinate factory fits the
            // delegate signature.
            var guid = AddTransaction(state, estData,
                (instance, code, xid, environment, doc) =>
                AerialTransactionalBillingDoc.CreateAerialTransactionUsingCoordinates(instance, code, xid, environment, doc, latitude, longitude));

            return AddEstimateTransactionToOtherDoc(state, estData, guid);
        }

        private static bool AddEstimateTransactionToOtherDoc(IXm8State state, EstimateDoc estimateDoc, string guid)
        {
            if (string.IsNullOrEmpty(guid))
            {
                return false;
            }

            // Get other doc
            var profile = estimateDoc.Info.ProfileCode;
            var projCode = estimateDoc.Info.ProjCode;

            var estimateTable = state.Xm8Tables.Estimate;
            ProjectOtherDoc otherDoc;
            // A failed select aborts. A successful select that yields null starts a new
            // ProjectOtherDoc, so the first transaction creates the other doc.
            if (!estimateTable.SelectOtherDoc(profile, projCode, out otherDoc))
            {
                return false;
            }

            if (otherDoc == null)
            {
                otherDoc = new ProjectOtherDoc();
            }

            // Add transaction to other doc
            otherDoc.AddEstimateTransaction(guid);

            // Update other doc
            return estimateTable.UpdateOtherDoc(profile, projCode, otherDoc);
        }

        /// <summary>
        /// Takes state and document directly instead of EstData, and performs no null checks before
        /// building the transaction.
        /// </summary>
        public static bool AddAssignmentCreatedTransaction(IXm8State state, EstimateDoc estimateDoc)
        {
            var guid = AddTransaction(state, estimateDoc, EstimateTransactionalBillingDoc.CreateEstimateAddTransaction);

            return AddEstimateTransactionToOtherDoc(state, estimateDoc, guid);
        }

        /// <summary>
        /// Returns the new billing record's code. It returns an empty string when the delegate is
        /// null, when XactDoc.Save fails or when the billing table rejects the record.
        /// </summary>
        private static string AddTransaction(IXm8State state, EstimateDoc estimateDoc, CreateTransactionDelegate createTransaction)
        {
            if (createTransaction == null)
            {
                return string.Empty;
            }
            string keyCode;
            // The "CD Key" value from the User section of xcentral.ini is passed to the factory as
            // keyCode.
            state.CoreTables.IniFile.Get("xcentral.ini", "User", "CD Key", out keyCode);

            string environment;
            IniFileRecord.GetXactNetEnvironment(state.CoreTables, out environment);

            var xid = state.UserRecord.Xid;

            // Create transaction
            var addressTransaction = createTransaction(state.Instance, keyCode, xid, environment, estimateDoc);

            // Add billing record
            byte[] bytes;
            if (XactDoc.Save(addressTransaction, out bytes))
            {
                // Guid format "N" gives 32 hex digits without hyphens. Sent starts false for every
                // new record.
                var record = new BillingDataRecord
                {
                    Code = Guid.NewGuid().ToString("N"),
                    Bytes = bytes,
                    Sent = false
                };
                if (state.CoreTables.BillingData.Add(record))
                {
                    return record.Code;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The latitude and longitude defaults of 0.0 only matter in the coordinate comparison
        /// branch.
        /// </summary>
        private static bool CheckForDuplicateAerialTransaction(EstData estData, bool usingAddress, double latitude = 0.0, double longitude = 0.0)
        {
            var state = estData.Xm8State;

            AddressDoc addressDoc;
            // The Property address is read here and used only by the address comparison below.
            estData.Client.Addresses.Get("Property", out addressDoc);

            ProjectOtherDoc otherDoc;
            if (state.Xm8Tables.Estimate.SelectOtherDoc(estData.Info.ProfileCode, estData.Info.ProjCode, out otherDoc)
                && otherDoc != null
                && state.CoreTables.BillingData.Get(otherDoc.EstimateTransactions, out var transactions)
                && transactions.Any(i =>
                {
                    var transaction = new AerialTransactionalBillingDoc();
                    // Records that fail to load, or whose type is not ImageService, never count as
                    // duplicates.
                    if (!transaction.Load(i.Bytes, true)
                        || transaction.TransactionType != TransactionType.ImageService)
                    {
                        return false;
                    }

                    // Address fields are compared only when the caller and the stored transaction
                    // both use an address; State is matched against addressDoc.City and the
                    // country by name. Otherwise coordinates are compared: with usingAddress true
                    // and a coordinate-based stored transaction, its latitude and longitude are
                    // checked against the defaults 0.0 and 0.0.
                    return (usingAddress && transaction.UsesAddress)
                        ? (transaction.Street == addressDoc.Street && transaction.Postal == addressDoc.Postal
                            && transaction.State == addressDoc.City && transaction.Country == Country.GetName(addressDoc.Country))
                        : (SysMath.CompareDoubles(transaction.Latitude, latitude) == 0
                            && SysMath.CompareDoubles(transaction.Longitude, longitude) == 0);
                }))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rewrites the billing records linked to this estimate using current estimate data. It
        /// returns quietly when there is no other doc or the billing lookup fails.
        /// </summary>
        public static void UpdateTransactionsForEstimate(EstData estData)
        {
            var estimateTable = estData.Xm8State.Xm8Tables.Estimate;
            var billingDataTable = estData.Xm8State.CoreTables.BillingData;

            ProjectOtherDoc otherDoc;
            if (!estimateTable.SelectOtherDoc(estData.Info.ProfileCode, estData.Info.ProjCode, out otherDoc))
            {
                return;
            }

            if ((otherDoc == null) || (!billingDataTable.Get(otherDoc.EstimateTransactions, out var transactions)))
            {
                return;
            }

            // Update all estimate Add and/or Update transactions.
            foreach (var transaction in transactions)
            {
                var transactionDoc = new TransactionalBillingDoc();
                if (!transactionDoc.Load(transaction.Bytes, true))
                {
                    continue;
                }

                // Only these five transaction types are refreshed; records of any other type are
                // left as stored.
                switch (TransactionalBillingDoc.GetTransactionType(transactionDoc))
                {
                    case TransactionType.Address:
                    case TransactionType.ImageService:
                    case TransactionType.EstimateAdd:
                    case TransactionType.EstimateDuplicate:
                    case TransactionType.Report:
                        break;
                    default:
                        continue;
                }

                // A fresh document copies the stored transaction's reference data, then
                // UpdateTransaction applies the current estimate to it.
                var newDoc = new EstimateTransactionalBillingDoc();
                newDoc.CloneReferenceFrom(transactionDoc);
                newDoc.UpdateTransaction(estData);

                if (!XactDoc.Save(newDoc, out var bytes) || (bytes == null))
                {
                    continue;
                }

                // The record is written back under its existing Code, so the links in the other
                // doc stay valid.
                transaction.Bytes = bytes;
                billingDataTable.Update(transaction.Code, transaction);
            }
        }

        #region Nested type: CreateTransactionDelegate

        /// <summary>
        /// AddTransaction supplies every argument except the extra values that the wrapping lambdas
        /// capture.
        /// </summary>
        private delegate TransactionalBillingDoc CreateTransactionDelegate(int instance, string keyCode, long xid, string xnEnvironment, EstimateDoc estimateDoc);

        #endregion
    }
}
