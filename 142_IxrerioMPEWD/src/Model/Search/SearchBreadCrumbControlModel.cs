using Core.Data.Search;
using Core.Sys;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Ixrerio.MP.EWD.Model.Search
{
    /// <summary>
    /// Holds the breadcrumb trail in order and returns display copies through Path.
    /// </summary>
    public class SearchBreadCrumbControlModel : IModel
    {
        private ObservableCollection<Link> _links;
        public Action<string> PropertyChanged;
        
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.DependencyProperty.Register(System.String,System.Type,System.Type)", Justification = "No localization needed for dependency property")]
        public SearchBreadCrumbControlModel(bool isReadOnly)
        {
            _links = new ObservableCollection<Link>();
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Returns new copies on every read, so changes to the returned links never reach the
        /// model. Only the last link is disabled and has no separator; for three links the flags
        /// are T,T,F.
        /// </summary>
        public ObservableCollection<Link> Path
        {
            get
            {
                var path = new ObservableCollection<Link>();

                var pathCount = _links.Count;
                for (int index = 0; index < pathCount; index++)
                {
                    var currentLink = _links[index];
                    path.Add(new Link(currentLink)
                    {
                        Separator = !(index + 1 == pathCount),
                        Enabled = (index != (pathCount - 1)),
                    });
                }
                return path;
            }
        }

        /// <summary>
        /// Is Read Only
        /// </summary>
        public bool IsReadOnly { get; set; }

        public void SetPath(Link[] path)
        {
            _links.Clear();
            foreach (var link in path)
            {
                _links.Add(link);
            }
        }

        /// <summary>
        /// Adding an id already in the trail cuts back to that link and drops everything after it,
        /// so A,B,C plus B gives A,B. A new id is appended.
        /// </summary>
        public void AddLink(Link linkToAdd)
        {
            // Set this bool variable to false -- This bool variable
            // will be set to true if there has been a link that matches the
            // id of linkToAdd
            bool replicateLink = false;

            // Loop over all existing links in the model
            var linkCount = _links.Count;
            for (int index = 0; index < linkCount; index++)
            {
                // check existing links against the 
                // new link to see if there's a match
                if (_links[index].Id == linkToAdd.Id)
                {
                    replicateLink = true;
                }

                // if things match, remove all links that are ahead
                // of the one that had a match a reset replicate variable
                // then get out of there
                if (replicateLink)
                {
                    // Always removes the element just after the match, so each pass drops the next
                    // trailing link until the match is last.
                    for (int removeIndex = index; removeIndex < (linkCount - 1); removeIndex++)
                    {
                        _links.Remove(_links[index + 1]);
                    }
                    break;
                }
            }

            // Just add it if there wasn't a replication
            if (!replicateLink)
                _links.Add(linkToAdd);
        }

        private void OnChange(string propName)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(propName);
            }
        }
    }
}
