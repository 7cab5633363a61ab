/*
 * Describes one node in a tree of searchable controls: each node's Path joins its parent's path
 * and its own id, and SetSearchDoc turns the node's title and description keys, path and resource
 * descriptions into one SearchPathDoc added to a shared collection.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Ixrerio.Data;

namespace Ixrerio.MP.ControlCenter.Model
{
    public class NotifyControlInfo
    {
        private string _path;
        private List<string> _resourceDescriptions;

        public string ParentPath { get; set; }

        public int PathId { get; private set; }

        public string Path
        {
            get
            {
                if (string.IsNullOrEmpty(_path))
                {
                    // For example, parent "3|7" and id 12 give "3|7|12". The result is cached on
                    // first read, so later changes to ParentPath do not alter it.
                    _path = string.IsNullOrEmpty(ParentPath) ? PathId.ToString() : ParentPath + "|" + PathId;
                }
                return _path;
            }
        }

        public List<string> ResourceDescriptions => _resourceDescriptions ?? (_resourceDescriptions = new List<string>());

        public string SearchDescriptionKey { get; set; }

        public string SearchTitleKey { get; set; }

        public NotifyControlInfo(string parentPath, int id)
        {
            ParentPath = parentPath;
            
            PathId = id;
        }
        
        public void SetSearchDoc([NotNull] SearchPathsDoc searchPathsDoc)
        {
            var doc = new SearchPathDoc { Title = SearchTitleKey, Desc = SearchDescriptionKey, Path = Path };
            doc.AddSearchableResKeys(ResourceDescriptions);

            searchPathsDoc.Add(doc);
        }
    }
}
