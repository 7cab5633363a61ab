using System;
using System.Collections.Generic;
using Core.Sys.NoRes;
using Core.Sys.Zip;

namespace Core.Sys.XactDocs
{
    /// <summary>
    /// Keeps ExtFileDoc children in ascending order of the part of their ID after the file prefix,
    /// with at most one child per ID.
    /// </summary>
    internal sealed class ExtFilesDoc : XactDoc
    {
        private long _lastID;

        public ExtFilesDoc() : base(DOC_TAG_EXT_FILES) { }
        public ExtFilesDoc([NotNull] ExtFilesDoc peer) : base(peer) { }

        protected override ScaledXML.XMLTag EleTag => DOC_TAG_EXT_FILES;

        // add an external file doc, keeping the children sorted by ID
        public void Add([NotNull] ExtFileDoc extFileDoc)
        {
            // create a doc that is reusable in the loop so that it doesn't need to be reallocated
            var reuseDoc = new ExtFileDoc();

            // get the length of the ID prefix so in substringing it doesn't have to be recalculated each time
            var prefixLength = DOC_NAME_EXT_FILE_PREFIX.Length;

            // Only the part after the prefix is compared, so the prefix must be the same for every
            // child ID.
            var descriptionString = extFileDoc.ID.Substring(prefixLength);

            // start from the last child and walk backwards
            if (GetLastChild(reuseDoc))
            {
                // loop through all children until the child is before the doc being added
                do
                {
                    // reuseDoc is moved in place by GetPrevChild, so this re-reads the ID of the
                    // child currently visited.
                    var curDescString = reuseDoc.ID.Substring(prefixLength);

                    // if the ID already exists, replace it with the new doc
                    if (CompareIDStrings(curDescString, descriptionString) == 0)
                    {
                        // The new doc goes in before the old one is removed, so it keeps the old
                        // child's position in the order.
                        AddChildBefore(reuseDoc, extFileDoc);
                        RemoveChild(reuseDoc, null);
                        return;
                    }

                    // if the ID is not going to match any available, insert it at the current
                    if (CompareIDStrings(curDescString, descriptionString) == -1)
                    {
                        // Walking back from the end, the first child that sorts lower marks the
                        // slot, and the new doc goes right after it.
                        AddChildAfter(reuseDoc, extFileDoc);
                        return;
                    }
                } while (GetPrevChild(reuseDoc, reuseDoc));
            }

            // doc is first or there are no current children so insert it as the first child
            AddChildAtFront(extFileDoc);
        }

        /// <summary>
        /// Both arguments go straight to RemoveChild, which acts on the doc's place in the children
        /// and on the external path.
        /// </summary>
        public void Remove(ExtFileDoc doc, string externalPath)
        {
            RemoveChild(doc, externalPath);
        }

        // get a doc by its ID
        public bool Get(string id, [NotNull] ExtFileDoc doc)
        {
            return GetDocFromID(id, doc);
        }

        // get the nth doc in the documents children
        public bool Get(int n, [NotNull] ExtFileDoc doc)
        {
            return GetNthChild(n, doc);
        }

        // get the first child
        public bool GetFirst([NotNull] ExtFileDoc doc)
        {
            return GetFirstChild(doc);
        }

        // get the first child
        public bool GetFirst(out ExtFileDoc doc)
        {
            // When no first child exists, the out value is null, not an empty doc.
            doc = new ExtFileDoc();
            if (!GetFirst(doc))
            {
                doc = null;
                return false;
            }
            return true;
        }

        // get the next child
        public bool GetNext([NotNull] ExtFileDoc doc, [NotNull] ExtFileDoc nextDoc)
        {
            return GetNextChild(doc, nextDoc);
        }

        // get the next child
        public bool GetNext([NotNull] ExtFileDoc doc, out ExtFileDoc nextDoc)
        {
            var newDoc = new ExtFileDoc();
            var gotNext = GetNext(doc, newDoc);
            nextDoc = gotNext ? newDoc : null;
            return gotNext;
        }

        // get the number of child docs
        public int GetCount()
        {
            return GetChildCount();
        }

        /// <summary>
        /// Gives a prefixed numeric ID that no current child has, starting from a time-based
        /// seconds value.
        /// </summary>
        [NotNull]
        public string GetNextAvailID()
        {
            string newID;

            // After the first call, IDs count up from the last one given out, so repeated calls
            // within the same second still differ.
            if (_lastID > 0)
                _lastID++;
            else
                _lastID = new XWDateTime(true).GetNumSeconds();

            var doc = new ExtFileDoc();

            // Steps up by one until the ID is free, for example prefix+1000 and prefix+1001 taken
            // gives prefix+1002.
            for (;;)
            {
                newID = DOC_NAME_EXT_FILE_PREFIX;
                newID += _lastID;
                if (Get(newID, doc))
                {
                    // this name is being used, keep looking
                    _lastID++;
                    continue;
                }

                break;
            }

            return newID;
        }

        /// <summary>
        /// Tries the requested ID first and steps upward from its number when it is taken.
        /// </summary>
        [NotNull]
        public string GetNextAvailID(string requestedID)
        {
            string newID;

            long id;
            // An ID without the prefix or without a whole number after it falls back to the
            // current seconds value.
            if (!requestedID.StartsWith(DOC_NAME_EXT_FILE_PREFIX) || !long.TryParse(requestedID.Substring(DOC_NAME_EXT_FILE_PREFIX.Length), out id))
                id = new XWDateTime(true).GetNumSeconds();
            
            var doc = new ExtFileDoc();

            for (;;)
            {
                newID = DOC_NAME_EXT_FILE_PREFIX;
                newID += id;
                if (Get(newID, doc))
                {
                    // this name is being used, keep looking
                    id++;
                    continue;
                }

                break;
            }

            return newID;
        }

        /// <summary>
        /// Gives an ID that is free in both lists, so a file can be carried from one list into the
        /// other without a clash.
        /// </summary>
        [NotNull]
        public static string GetNextAvailIDNotFoundInBoth([NotNull] ExtFilesDoc extFiles1, [NotNull] ExtFilesDoc extFiles2)
        {
            var id = new XWDateTime(true).GetNumSeconds();

            var doc = new ExtFileDoc();

            for (;;)
            {
                var newID = $"{DOC_NAME_EXT_FILE_PREFIX}{id}";
                if (extFiles1.Get(newID, doc) || extFiles2.Get(newID, doc))
                {
                    // this name is being used, keep looking
                    id++;
                    continue;
                }

                return newID;
            }
        }

        public void SetArchiveForAllExtFiles(bool set)
        {
            var doc = new ExtFileDoc();

            if (GetFirst(doc))
            {
                do
                {
                    // doc is reused as the cursor for GetNext, so each step changes the child in
                    // place.
                    doc.Archived = set;
                }
                while (GetNext(doc, doc));
            }
        }

        public void SetArchiveForAllExtFilesBefore(XWDateTime dt)
        {
            var doc = new ExtFileDoc();

            if (GetFirst(doc))
            {
                do
                {
                    // Files whose time is not after dt are archived, so a file whose time equals
                    // dt is archived too.
                    if (!XactZip.IsTimeAfter(doc.FileName, dt))
                        doc.Archived = true;
                }
                while (GetNext(doc, doc));
            }
        }

        /// <summary>
        /// Names are matched against FileName by default, or against the ID when isID is set. A
        /// null list leaves every flag as it is.
        /// </summary>
        public void SetArchived(List<string> extFiles, bool isID = false)
        {
            if (extFiles == null)
                return;

            var doc = new ExtFileDoc();

            if (GetFirst(doc))
            {
                do
                {
                    if (extFiles.Contains(isID ? doc.ID : doc.FileName))
                        doc.Archived = true;
                }
                while (GetNext(doc, doc));
            }
        }

        /// <summary>
        /// Matches entries the same way as SetArchived but clears the flag. A null list does
        /// nothing.
        /// </summary>
        public void UnsetArchived(List<string> extFiles, bool isID = false)
        {
            if (extFiles == null)
                return;

            var doc = new ExtFileDoc();

            if (GetFirst(doc))
            {
                do
                {
                    if (extFiles.Contains(isID ? doc.ID : doc.FileName))
                        doc.Archived = false;
                }
                while (GetNext(doc, doc));
            }
        }

        public List<string> GetAllArchived()
        {
            // loop through and return all of the archived external files
            var extFileNames = new List<string>();

            var doc = new ExtFileDoc();

            if (GetFirst(doc))
            {
                do
                {
                    if (doc.Archived)
                        extFileNames.Add(doc.FileName);
                }
                while (GetNext(doc, doc));
            }

            return extFileNames;
        }

        public List<string> GetAllExtFiles()
        {
            // loop through and return all of the external files
            var extFileNames = new List<string>();

            var doc = new ExtFileDoc();

            if (GetFirst(doc))
            {
                do
                {
                    extFileNames.Add(doc.FileName);
                }
                while (GetNext(doc, doc));
            }

            return extFileNames;
        }

        /// <summary>
        /// Each enumeration starts again from the first child through GetFirst and GetNext.
        /// </summary>
        public IEnumerable<ExtFileDoc> ExtFileDocs => new DocEnumerator<ExtFileDoc>(GetFirst, GetNext);
    }
}
