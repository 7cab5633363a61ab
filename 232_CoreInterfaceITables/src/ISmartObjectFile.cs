/*
 * Declares a per-instance table of SmartObjectFileRecord entries keyed by stamp plus extension,
 * with GetAll returning every record under one stamp as an array.
 */
using System;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    [VersionInfo("02.02.00")]
    public interface ISmartObjectFile : ICoreInstanceTable
    {
        #region detail methods
        Boolean Exists(String stamp, String ext);
        Boolean Add(SmartObjectFileRecord record);
        Boolean Get(String stamp, String extension, out SmartObjectFileRecord record);
        Boolean Update(String stamp, String extension, SmartObjectFileRecord record);
        Boolean Delete(String stamp, String extension);
        Boolean GetAll(String stamp, out SmartObjectFileRecord[] records);
        
        /// <summary>
        /// Only exists and get have async forms here.
        /// </summary>
        void ExistsAsync(String stamp, String extension, Action<Boolean> onComplete);
        void GetAsync(String stamp, String extension, Action<Boolean, SmartObjectFileRecord> onComplete);
        #endregion
    }
}
