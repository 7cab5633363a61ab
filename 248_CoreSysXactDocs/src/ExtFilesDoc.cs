/*
 * Keeps an ordered collection of external-file child docs whose IDs are "EXT" followed by a
 * number. Add keeps the children sorted by the part after the prefix, and reads, counts and
 * iteration go straight to the base child-navigation calls. The three ID generators each build
 * "EXT" plus a starting number and step by one until Get finds no child with that ID. The starting
 * number is a seconds count from a local-time XWDateTime, a remembered counter, or a number the
 * caller requests.
 */
using System;
using System.Collections.Generic;

namespace Core.Sys.XactDocs
{
    internal sealed class ExtFilesDoc : XactDoc
    {
        /// <summary>
        /// Numeric part of the ID last returned by GetNextAvailID(). It is zero until the first
        /// call, and any value of zero or below makes the next call reseed from the clock.
        /// </summary>
        private long _lastID;

        public ExtFilesDoc() : base(DOC_TAG_EXT_FILES)
        {
        }

        public ExtFilesDoc(ExtFilesDoc peer) : base(peer)
        {
        }
        protected override XMLTag EleTag => DOC_TAG_EXT_FILES;


        /// <summary>
        /// Walks from the last child toward the first and compares only the text after the first
        /// three characters, so an ID shorter than three characters makes Substring throw. A child
        /// with an equal ID is replaced when replaceIfExists is set; otherwise nothing changes and
        /// false is returned. Otherwise the new doc goes right after the first child, counting from
        /// the end, whose ID compares as -1, or at the front when none does.
        /// </summary>
        public bool Add(ExtFileDoc extFileDoc, bool replaceIfExists = true)
        {
            int skip = "EXT".Length;
            var tmp = new ExtFileDoc();
            string newID = extFileDoc.ID.Substring(skip);
            if (GetLastChild(tmp))
            {
                // the docs are sorted in id prefix order (EXT)
                do
                {
                    string thisID = tmp.ID.Substring(skip);
                    if (CompareIDStrings(thisID, newID) == 0)
                    {
                        if (replaceIfExists)
                        {
                            // The new doc is inserted before the match and the match is then
                            // removed, so the replacement keeps the same position.
                            AddChildBefore(tmp, extFileDoc);
                            RemoveChild(tmp);
                            return true;
                        }
                        return false;
                    }

                    // Only a result of exactly -1 stops the walk; any other non-zero result moves
                    // on to the previous child.
                    if (CompareIDStrings(thisID, newID) == -1)
                    {
                        AddChildAfter(tmp, extFileDoc);
                        return true;
                    }

                } while (GetPrevChild(tmp, tmp));
            }
            AddChildAtFront(extFileDoc);
            return true;
        }

        public void Remove(ExtFileDoc doc, string externalPath)
        {
            RemoveChild(doc, externalPath);
        }

        public bool Get(string id, ExtFileDoc doc) => GetDocFromID(id, doc);
        public bool Get(int n, ExtFileDoc doc) => GetNthChild(n, doc);

        public bool GetFirst(ExtFileDoc doc) => GetFirstChild(doc);
        public bool GetFirst(out ExtFileDoc doc)
        {
            doc = new ExtFileDoc();
            if (!GetFirst(doc))
            {
                doc = null;
                return false;
            }
            return true;
        }


        public bool GetNext(ExtFileDoc doc, ExtFileDoc nextDoc) => GetNextChild(doc, nextDoc);
        public bool GetNext(ExtFileDoc doc, out ExtFileDoc nextDoc)
        {
            var fTmp = new ExtFileDoc();
            bool result = GetNext(doc, fTmp);
            nextDoc = result ? fTmp : null;
            return result;
        }


        public int GetCount() => GetChildCount();


        /// <summary>
        /// Example: seeded at 1000 while EXT1000 exists, the loop returns EXT1001 and leaves
        /// _lastID at 1001, so the next call starts probing at 1002.
        /// </summary>
        public string GetNextAvailID()
        {
            if (this._lastID > 0L)
                ++_lastID;
            else
                this._lastID = new XWDateTime(/*doLocalTime:*/ true).GetNumSeconds();
            ExtFileDoc extDoc = new ExtFileDoc();
            string newID;
            for (; ; )
            {
                newID = "EXT";
                newID += this._lastID.ToString();
                if (this.Get(newID, extDoc))
                    ++_lastID;
                else
                    break;
            }
            return newID;
        }

        /// <summary>
        /// Starts from the number after "EXT" when requestedID has that prefix and the rest parses
        /// as a long, and from the clock otherwise. _lastID is neither read nor changed. Example:
        /// EXT42 while EXT42 is taken returns EXT43.
        /// </summary>
        public string GetNextAvailID(string requestedID)
        {
            if (!requestedID.StartsWith("EXT") || !long.TryParse(requestedID.Substring("EXT".Length), out long num))
                num = new XWDateTime(/*doLocalTime:*/ true).GetNumSeconds();
            ExtFileDoc extDoc = new ExtFileDoc();
            string newID;
            for (; ; )
            {
                newID = "EXT";
                newID += num.ToString();
                if (this.Get(newID, extDoc))
                    ++num;
                else
                    break;
            }
            return newID;
        }

        /// <summary>
        /// Uses the same clock-seeded probe, but skips any number that either collection already
        /// holds, so the result is new to both.
        /// </summary>
        public static string GetNextAvailIDNotFoundInBoth(ExtFilesDoc extFiles1, ExtFilesDoc extFiles2)
        {
            ExtFileDoc extDoc = new ExtFileDoc();
            var num = new XWDateTime(/*doLocalTime:*/ true).GetNumSeconds();
            string newID;
            for (; ; )
            {
                newID = "EXT";
                newID += num.ToString();
                if (extFiles1.Get(newID, extDoc) || extFiles2.Get(newID, extDoc))
                    ++num;
                else
                    break;
            }
            return newID;
        }

        // Needed before each save to make sure the correct docs are in the archive
        public void SetArchiveForAllExtFiles(bool set)
        {
            // One instance serves as both the current and the next doc, so the walk refills it
            // with each following child.
            ExtFileDoc extFileDoc = new ExtFileDoc();
            if (GetFirst(extFileDoc))
            {
                do
                {
                    extFileDoc.Archived = set;
                } while (GetNext(extFileDoc, extFileDoc));
            }
        }

        public IEnumerable<ExtFileDoc> ExtFileDocs => new DocEnumerator<ExtFileDoc>(GetFirst, GetNext);
    }
}
