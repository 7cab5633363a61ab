/*
 * Builds billing transaction documents for adding or deleting a user. Each factory creates a
 * document and lets the base class fill in the transaction type, keycode and the creator's id. It
 * then copies the user's code, login and id, along with the given user count, into tagged values.
 * Each property reads and writes its value through the base class under one of the four tags
 * declared at the top.
 */
using Core.Sys;
using System;

namespace Core.Data
{
    public class UserTransactionalBillingDoc : TransactionalBillingDoc
    {
        /// <summary>
        /// Tags under which the user fields are stored, looked up once when the type is first used.
        /// </summary>
        private static readonly XMLTag ATTR_USERCODE = XMLTagStrings.GetTag("userCode");
        private static readonly XMLTag ATTR_USER_COUNT = XMLTagStrings.GetTag("userCount");
        private static readonly XMLTag ATTR_XID = XMLTagStrings.GetTag("xid");
        private static readonly XMLTag ATTR_XID_LOGIN = XMLTagStrings.GetTag("xidlogin");

        public static TransactionalBillingDoc CreateUserAddTransaction(string keycode, long createdByXid, UserDoc user, int newUserCount)
        {
            UserTransactionalBillingDoc doc = new UserTransactionalBillingDoc();
            doc.FillBaseTransactionDetails(TransactionType.UserAdd, keycode, createdByXid);
            doc.FillUserTransactionDetails(user, newUserCount);
            return doc;
        }

        public static TransactionalBillingDoc CreateUserDeleteTransaction(string keycode, long createdByXid, UserDoc user, int newUserCount)
        {
            UserTransactionalBillingDoc doc = new UserTransactionalBillingDoc();
            doc.FillBaseTransactionDetails(TransactionType.UserDelete, keycode, createdByXid);
            doc.FillUserTransactionDetails(user, newUserCount);
            return doc;
        }

        /// <summary>
        /// user must not be null; newUserCount is stored as given, with no check against the
        /// transaction type.
        /// </summary>
        private void FillUserTransactionDetails(UserDoc user, int newUserCount)
        {
            this.UserCode = user.UserID;
            this.UserXidLogin = user.XidLogin;
            this.UserXid = user.Xid;
            this.UserCountAfterTransaction = newUserCount;
        }

        /// <summary>
        /// The SchemaMethod attribute on the getter declares this value as an optional string
        /// element with a maximum length of 8.
        /// </summary>
        public string UserCode
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, MaxLength = 8, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_USERCODE); }
            set { Write(ATTR_USERCODE, value); }
        }

        public int UserCountAfterTransaction
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional)]
            get { return ReadInt(ATTR_USER_COUNT); }
            set { Write(ATTR_USER_COUNT, value); }
        }

        public long UserXid
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_long, Use = SchemaUsage.optional)]
            get { return ReadInt(ATTR_XID); }
            set { this.Write(ATTR_XID, value); }
        }

        public string UserXidLogin
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, MaxLength = 80, Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_XID_LOGIN); }
            set { Write(ATTR_XID_LOGIN, value); }
        }
    }
}
