/*
 * Gives checks, reads, adds, deletes and renames on the instance-data table reached through an
 * IXm8State, each scoped to one InstanceDataType. Instance 0 is treated as the user's own instance
 * and keyed with the user's Xid; any other instance is keyed with Xid 0. Renaming reads an entry,
 * adds it back under a newly generated code and then deletes the old code, with dereference
 * exclusions held on both codes for the whole swap.
 */
using System;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Xm8Operations
{
    public class Xm8InstanceDataTableOperations : IXm8InstanceDataTableOperations
    {
        private IXm8State _xm8State;
        private const int SharedXid = 0;

        public int InstanceId { get; set; }
        /// <summary>
        /// Returns the same constant 0 as SharedXid, so every user-scoped call works on instance 0.
        /// </summary>
        public int UserInstanceId => SharedXid;
        public long Xid { get; set; }
        public string UserCode { get; set; }
        public InstanceDataType Type { get; set; }

        public Xm8InstanceDataTableOperations(IXm8State xm8State) 
        { 
            Initialize(xm8State);
            // InspectionData is the type used when the caller does not choose one.
            Type = InstanceDataType.InspectionData;
        }
        public Xm8InstanceDataTableOperations(IXm8State xm8State, InstanceDataType type)
        {
            Initialize(xm8State);
            Type = type;
        }

        private void Initialize(IXm8State xm8State)
        {
            _xm8State = xm8State;
            // Instance, Xid and UserCode are copied once at construction; later changes on the
            // state object are not picked up.
            InstanceId = _xm8State.Instance;
            Xid = _xm8State.UserRecord.Xid;
            UserCode = _xm8State.UserCode;
        }

        public bool InstanceDataExists(int instance, string code)
        {
            var filter = new InstanceDataFilter(instance, GetXid(instance), true, Type, code);

            InstanceDataKey key;

            // The matched key is discarded; only whether a best match exists is returned.
            return _xm8State.CoreTables.InstanceData.BestMatchExists(filter, out key);
        }

        public bool UserInstanceDataExists(string code)
        {
            return InstanceDataExists(UserInstanceId, code);
        }

        public InstanceDataData GetInstanceData(int instance, string code)
        {
            InstanceDataData data;

            var key = new InstanceDataKey(instance, GetXid(instance), Type, code);

            // The return value of Get is ignored, so the caller gets only what the out parameter
            // holds, which RenameUserInstanceData treats as missing when null.
            _xm8State.CoreTables.InstanceData.Get(key, out data);

            return data;
        }

        public InstanceDataData GetUserInstanceData(string name)
        {
            return GetInstanceData(UserInstanceId, name);
        }

        private long GetXid(int instance)
        {
            // Example: with a user Xid of 77, GetXid(0) returns 77 while GetXid(5) returns 0.
            if (instance == UserInstanceId)
                return Xid;

            return SharedXid;
        }


        public bool DeleteUserInstanceData(string code)
        {
            var filter = new InstanceDataFilter(UserInstanceId, Xid, true, Type, code);

            bool result = _xm8State.CoreTables.InstanceData.Delete(filter);

            return result;
        }

        public bool AddUserInstanceData(InstanceDataData data)
        {
            try
            {
                // Any exception thrown by Add is swallowed and reported as false, the same as a
                // refused add.
                bool result = _xm8State.CoreTables.InstanceData.Add(data);

                return result;
            }
            catch
            {
                return false;
            }
        }

        public string RenameUserInstanceData(string oldCode)
        {
            //get the old structure
            var oldData = GetUserInstanceData(oldCode);

            if (oldData == null)
                return null;

            // add the new
            var extensions = _xm8State.CoreTables.InstanceData.Extensions;

            try
            {
                // The new code is written onto the object just read, so the add below inserts a
                // copy under the new code.
                oldData.Code = GenerateUniqueCode(oldCode);

                extensions?.AddExclusion(oldData.Code); //disable dereference checks so the old name won't be wiped out during unused dereference checks

                extensions?.AddExclusion(oldCode); //disable dereference checks so the old name won't be wiped out during unused dereference checks                

                // On a failed add the old entry is left in place and null is returned; the finally
                // block still removes both exclusions.
                if (!AddUserInstanceData(oldData))
                    return null;

                // remove the old
                DeleteUserInstanceData(oldCode);
            }
            finally
            {
                // Runs on every exit from the try; oldData.Code already holds the new code here.
                extensions?.RemoveExclusion(oldData.Code);

                extensions?.RemoveExclusion(oldCode);                
            }

            return oldData.Code;
        }

        public string GenerateUniqueCode(string oldName)
        {
            int length = GetCodeLength();
            string name;
            bool exists;
            do
            {
                // MakeUnique is handed a predicate that calls a code free when no user entry has
                // it; the result is checked again and the loop retries until it is unused.
                name = Uniquify.MakeUnique(oldName, length, 
                    statementName => !UserInstanceDataExists(statementName));

                exists = UserInstanceDataExists(name);

            } while (exists);

            return name;
        }

        private int GetCodeLength()
        {
            var type = Type;

            // Type is read but the length is 32 for every type.
            return 32; 
        }

    }
}
