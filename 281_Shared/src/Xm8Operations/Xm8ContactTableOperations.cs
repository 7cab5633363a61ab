/*
 * Reads, adds, deletes and renames contact records in the contact table held by the shared state
 * object. Every key and filter is scoped to instance 0 and the current user's Xid. Lookups build a
 * ContactKey, while deletes and existence checks build a ContactFilter from the same values.
 * Renaming chains the other methods: it fetches the record, picks a free code, adds the record
 * under that code and then deletes the old one. Both codes are registered as exclusions on the
 * table's extensions while this happens.
 */
namespace Shared.Xm8Operations
{
    using System;

    using Core.Interface.ITables;
    using Core.Interface.IDatabase;
    using Core.Sys;

    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.NetworkingModels;
    using Ixrerio.Interface.ITables;

    public class Xm8ContactTableOperations : global::Xm8Operations.IXm8ContactTableOperations
    {
        private readonly IXm8State _xm8State;
        /// <summary>
        /// Upper length passed to Uniquify.MakeUnique when deriving a replacement code.
        /// </summary>
        private const int MaxCodeLength = 15;

        public int InstanceId => _xm8State.Instance;

        /// <summary>
        /// Always 0, so keys, filters and requests built here use instance 0, not InstanceId.
        /// </summary>
        public int UserInstanceId => 0;

        public long Xid => _xm8State.UserRecord.Xid;

        public ContactBaseTypeEnum DocType { get; set; }

        public string UserCode => _xm8State.UserCode;

        public Xm8ContactTableOperations(IXm8State xm8State)
        {
            _xm8State = xm8State;
            DocType = ContactBaseTypeEnum.UserCeiling;
        }

        public Xm8ContactTableOperations(IXm8State xm8State, ContactBaseTypeEnum docType)
        {
            _xm8State = xm8State;
            DocType = docType;
        }

        /// <summary>
        /// Any exception from the table add is swallowed and reported as false.
        /// </summary>
        public bool AddUserContact(ContactDocData data)
        {
            try
            {
                _xm8State.Xm8Tables.Contact.Add(data);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool DeleteContact(string code,
            ContactBaseTypeEnum type)
        {
            var filter = new ContactFilter(UserInstanceId, Xid, false, type, code);
            return _xm8State.Xm8Tables.Contact.Delete(filter);
        }

        public string RenameContact(string oldCode,
            ContactBaseTypeEnum type)
        {
            var docData = GetContactData(oldCode, type);
            if (docData == null) return null;
            var exclusions = _xm8State.Xm8Tables.Contact.Extensions;

            try
            {
                // The record gets the new code and is added before the old code is deleted, so the
                // contact always exists under one code or the other. A failed add returns null and
                // leaves the old record in place.
                docData.Code = GenerateUniqueCode(oldCode, type);

                exclusions?.AddExclusion(docData.Code);
                exclusions?.AddExclusion(oldCode);

                if (!AddUserContact(docData)) return null;

                DeleteContact(oldCode, type);

                return docData.Code;
            }
            finally
            {
                // Runs on every exit, including the null return after a failed add, so both
                // exclusions are released.
                exclusions?.RemoveExclusion(docData.Code);
                exclusions?.RemoveExclusion(oldCode);
            }
        }

        public ContactDocData GetContactData(string code,
            ContactBaseTypeEnum type)
        {
            var key = new ContactKey(UserInstanceId, Xid, type, code);
            _xm8State.Xm8Tables.Contact.Get(key, out var docData);

            return docData;
        }

        public ContactRequest GetContactRequest(string code,
            ContactBaseTypeEnum docType)
        {
            var docData = GetContactData(code, docType);
            if (docData != null)
            {
                var contactRequest = new ContactRequest
                {
                    Code = docData.Code,
                    Company = docData.Company,
                    DocBytes = docData.DocBytes,
                    DocType = (int)docData.DocType,
                    IntanceId = UserInstanceId,
                    Name = docData.Name,
                    Phone = docData.Phone,
                    Position = docData.Position,
                    Type = (int)docData.Type,
                    XactNetAddress = docData.XactNetAddress,
                    Xid = docData.Xid
                };
                return contactRequest;
            }

            return null;
        }

        public bool ContactExists(string code, ContactBaseTypeEnum type)
        {
            var filter = new ContactFilter(UserInstanceId, Xid, false, type, code);
            // Asking for at most one match is enough to tell whether any exists.
            return _xm8State.Xm8Tables.Contact.Count(filter, 1) > 0;
        }

        public string GenerateUniqueCode(string oldCode, ContactBaseTypeEnum type)
        {
            string code;
            bool exists;

            do
            {
                // The predicate accepts a candidate only when no contact of this type has that
                // code. The loop checks the result again and retries while it is taken.
                code = Uniquify.MakeUnique(oldCode, MaxCodeLength, contactCode => !ContactExists(contactCode, type));
                exists = ContactExists(code, type);
            }
            while (exists);

            return code;
        }
    }


}
