using System;
using System.Diagnostics;
using System.IO.Abstractions;
using System.Threading;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Documents
{
	[DebuggerDisplay("{Element.Description}")]
    public class DocumentDownloadMeta
    {
        /// <summary>
        /// Captured at construction and used in the saved file name.
        /// </summary>
        public DateTime Date { get; private set; }
        public DocumentListElement Element;
        public string ProjectGUID;
        public string ProjectCode;
        public string ProfileCode;
        public string CultureCode;
        public IFileSystem FileSystem;       // Dependency injection - can be fake (for unit test), or RealFileSystem
        public string BasePath;
        public string FilePath;
        public CancellationTokenSource CancellationTokenSource { get; private set; }

        public DocumentDownloadMeta()
        {
            Date = DateTime.Now;
            CancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Null-safe: two nulls are equal, and null never equals an instance.
        /// </summary>
        public static bool operator==(DocumentDownloadMeta lhs, DocumentDownloadMeta rhs)
        {
            if (lhs is null)
            {
                return rhs is null;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator!=(DocumentDownloadMeta lhs, DocumentDownloadMeta rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DocumentDownloadMeta);
        }

        public bool Equals(DocumentDownloadMeta obj)
        {
            if (obj is null)
            {
                return false;
            }

            // Optimization for a common success case.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Properties don't really tell us anything about the 'uniqueness' of this downloadable document, but only thing we have to work with at the time of writing
            return ProjectCode == obj.ProjectCode 
                && ProfileCode == obj.ProfileCode 
                && CultureCode == obj.CultureCode 
                && BasePath == obj.BasePath
                && Element == obj.Element;
        }

        /// <summary>
        /// Reference-based hash disagrees with field-based Equals; equal metas can hash apart in
        /// dictionaries or hash sets.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
