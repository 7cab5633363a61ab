/*
 * Declares the contract for a per-instance security master store keyed by application and profile,
 * holding each entry either as a raw byte array or as a SecurityMasterDoc. Reads and writes come
 * in both forms, so a caller picks the overload matching the shape it holds. The nullability
 * annotations mark which profiles and outputs may be null.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    [VersionInfo("05.00.00")]
    public interface ISecurityMaster : ICoreInstanceTable
    {
        Boolean Exists(ApplicationEnum app, [CanBeNull] String profile);
        Boolean Get(ApplicationEnum app, [NotNull] String profile, [CanBeNull] out Byte[] bytes);
        Boolean Get(ApplicationEnum app, [NotNull] String profile, [CanBeNull] out SecurityMasterDoc doc);
        Boolean GetAll(ApplicationEnum app, [CanBeNull] out List<Byte[]> byteArrays);
        Boolean GetAll(ApplicationEnum app, [NotNull] out List<SecurityMasterDoc> docs);
        List<SecurityMasterSelectionItem> GetSelectionItems(ApplicationEnum app, [CanBeNull] String profile);
        Boolean Add(ApplicationEnum app, [NotNull] String profile, [NotNull] Byte[] bytes);
        Boolean Add([NotNull] SecurityMasterDoc doc);
        Boolean Update(ApplicationEnum app, [NotNull] String profile, [NotNull] Byte[] bytes);
        Boolean Update(ApplicationEnum app, [NotNull] String profile, [NotNull] SecurityMasterDoc doc);
        Boolean Delete(ApplicationEnum app, [CanBeNull] String profile);
        /// <summary>
        /// Both async members work only with the byte form and need a non-null callback.
        /// </summary>
        void GetAllAsync(ApplicationEnum app, [NotNull] Action<Boolean, List<Byte[]>> onComplete);
        void AddOrUpdateAsync(ApplicationEnum app, [NotNull] String profile, [NotNull] Byte[] bytes, [NotNull] Action<Boolean> onComplete);
    }
}
