/*
 * Tracks which estimate actions are running, as a static list of entries that each hold a list
 * type, an estimate key and an action type. Add records an entry unless a matching one exists,
 * Remove drops the first match, and IsInProgress reports whether any match exists. All three use
 * the same lock and the same matching rule in ArePropertiesEqualTo, where a query with Any matches
 * every action type for that list type and estimate.
 */
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Interface.ITables;

namespace Shared.Data
{
    public static class ProjectsInProgress
    {
        public enum ProjectActionTypeEnum
        {
            DownloadEstimateImages,
            UploadEstimate,
            Any,
            DownloadEstimateVideoThumbnails,
            // Named by 275 (EldeRex), which no version of the enum held; added at the end, no number moved.
            ProjectDelete,
        }

        private class ProjectInProgress
        {
            private SelectedListTypeIndex _listType;
            private EstimatePrimaryKey _estKey;
            private ProjectActionTypeEnum _actionType;

            public ProjectInProgress(SelectedListTypeIndex listType, EstimatePrimaryKey estKey, ProjectActionTypeEnum actionType)
            {
                _listType = listType;
                _estKey = estKey;
                _actionType = actionType;
            }

            public bool ArePropertiesEqualTo(SelectedListTypeIndex listType, EstimatePrimaryKey estKey, ProjectActionTypeEnum actionType)
            {
                // Keys are equal when CompareEstKeys returns 0. An entry stored with a null or
                // empty key matches no query.
                var match = (_listType == listType && !_estKey.IsNullOrEmpty() && _estKey.CompareEstKeys(estKey) == 0);
                // Any acts as a wildcard only on the query side. An entry stored with action Any
                // is matched by an Any query, but not by a query for UploadEstimate.
                if (actionType == ProjectActionTypeEnum.Any)
                {
                    return match;
                }
                
                return match && (_actionType == actionType);
            }

        }
        private static List<ProjectInProgress> _projs = new List<ProjectInProgress>();
        private static object _sysObj = new object();

        public static void Add(SelectedListTypeIndex listType, EstimatePrimaryKey estKey, ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate)
        {
            // This runs under _sysObj, as Remove does, so Add and Remove never touch the list at
            // the same time.
            lock (_sysObj)
            {
                // Called with Any, Add returns without adding if the estimate has an entry of any
                // action type in that list.
                var inProgressItem = _projs.Where(proj => proj.ArePropertiesEqualTo(listType, estKey, type)).FirstOrDefault();
                if (inProgressItem != null) 
                {
                    return;
                }

                _projs.Add(new ProjectInProgress(listType, estKey, type));
            }
        }

        public static void Remove(SelectedListTypeIndex listType, EstimatePrimaryKey estKey, ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate)
        {
            lock (_sysObj)
            {
                // With Any, only the first matching entry is removed, so an estimate that has both
                // an upload and an image download entry keeps one of them.
                var inProgressItem = _projs.Where(proj => proj.ArePropertiesEqualTo(listType, estKey, type)).FirstOrDefault();
                if (inProgressItem != null)
                {
                    _projs.Remove(inProgressItem);
                }
            }
        }

        public static bool IsInProgress(SelectedListTypeIndex listType, EstimatePrimaryKey estKey, ProjectActionTypeEnum type = ProjectActionTypeEnum.UploadEstimate)
        {
            // Iterates under the lock, so a concurrent Add or Remove cannot change the list
            // during enumeration.
            lock (_sysObj)
            {
                foreach (var proj in _projs)
                {
                    if (proj != null && proj.ArePropertiesEqualTo(listType, estKey, type))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
