/*
 * Manages the IMAGES element as an ordered list of image children. On top of the base
 * child-navigation calls it adds lookup by ID, positional insertion, removal, counting and ID
 * allocation. Traversal follows one pattern: GetFirst yields a fresh wrapper for the first child
 * and GetNext(ref) replaces it with the next, leaving null at the end, so loops use do/while. The
 * roof-image methods add a group and type filter to that walk, and removal goes through
 * GetMobileProjectExternalPath, which builds a path from the top-level project's info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Data;
using System.Collections;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;
using System.IO;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Data.ProjDoc
{
    public partial class ProjImagesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<ProjImageDoc>
    {
        public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMAGES");

        public ProjImagesDoc()
            : base(TAG_NAME)
        {
        }

        public ProjImagesDoc(XMLTag tag)
            : base(tag)
        {
        }

        public ProjImagesDoc([NotNull] ProjImagesDoc peer)
            : base(peer)
        {
        }

        public ProjImagesDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Allows the collection to sit under a parent with a tag other than IMAGES.
        /// </summary>
        public ProjImagesDoc([NotNull] XactDoc parent, XMLTag tagName)
            : base(parent, tagName)
        {
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public void Assign([NotNull] ProjImagesDoc peer)
        {
            base.Assign(peer);
        }

        public void Add([NotNull] ProjImageDoc imageDoc)
        {
            base.AppendChild(imageDoc);
        }

        /// <summary>
        /// Places the new image next to the one whose ID matches id: before it when insertBefore is
        /// true, otherwise after it.
        /// </summary>
        public void Insert([NotNull] ProjImageDoc imageDoc, int id, bool insertBefore)
        {
            ProjImageDoc foundImage;

            if (this.GetFromID(id, out foundImage))
            {
                if (insertBefore == true)
                {
                    base.AddChildBefore(foundImage, imageDoc);
                }
                else
                {
                    // GetNextChild moves foundImage onto its next sibling in place; inserting
                    // before that sibling puts the new image right after the matched one.
                    if (base.GetNextChild(foundImage, foundImage))
                    {
                        base.AddChildBefore(foundImage, imageDoc);
                    }
                    else
                    {
                        // The matched image is the last child, so appending is the same as
                        // inserting after it.
                        base.AppendChild(imageDoc);
                    }

                }
            }
            else
            {
                // The failed lookup left foundImage null, so a fresh wrapper is given to
                // GetFirstChild as the target to hold the first photo.
                foundImage = new ProjImageDoc();
                // With no ID match, insertBefore puts the image at the front of the list;
                // otherwise, or when the list is empty, it is appended at the end.
                if (insertBefore == true && base.GetFirstChild(foundImage))
                {
                    base.AddChildBefore(foundImage, imageDoc);
                }
                else
                {
                    base.AppendChild(imageDoc);
                }
            }

        }

        
        /// <summary>
        /// Does nothing when no image has the given ID.
        /// </summary>
        public void Remove(int id, string externalPath = null)
        {
            ProjImageDoc foundDoc;

            if (this.GetFromID(id, out foundDoc))
            {
                this.Remove(foundDoc, externalPath);
            }

        }

        public void Remove(ProjImageDoc doc, string externalPath = null)
        {

            // The derived path, which may be null, goes to the base RemoveChild together with the
            // child.
            string mobileProjectExternalPath = GetMobileProjectExternalPath( externalPath );
            base.RemoveChild(doc, mobileProjectExternalPath);
        }


        public void RemoveAll()
        {
            base.RemoveAllChildren();
        }

        /// <summary>
        /// Linear scan returning the first image whose ID matches; on a miss the walk ends with doc
        /// set to null by GetNext.
        /// </summary>
        public bool GetFromID(int id, [NotNull] out ProjImageDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.ID == id)
                    {
                        return true;
                    }

                } while (GetNext(ref doc));
            }

            return false;
        }

        /// <summary>
        /// Counts roof images that are not flagged ExcludeFromReports, using the same filter as
        /// GetFirstRoofImage and GetNextRoofImage.
        /// </summary>
        public int NumberOfRoofImagesAvailForReports([NotNull] List<int> aerialImageGroupIDs, bool includeOverheadImages)
        {
            int result = 0;

            ProjImageDoc projImageDoc;

            if (GetFirstRoofImage(aerialImageGroupIDs, includeOverheadImages, out projImageDoc))
            {
                do
                {
                    bool excludedFromReports = projImageDoc.ExcludeFromReports;

                    if (excludedFromReports != true)
                    {
                        result++;
                    }

                } while (GetNextRoofImage(aerialImageGroupIDs, includeOverheadImages, ref projImageDoc));
            }

            return result;
        }

        public string GetMobileProjectExternalPath(string externalPath)
        {
            // The parent wrapper is only used to test whether this collection is attached; a
            // detached collection always yields null.
            XactDoc parentDoc = new XactDoc();
            if (GetParent(parentDoc) == true)
            {
                ProjectDoc topDoc = new ProjectDoc();
                GetTopParent(topDoc);

                // An empty or missing mobile project path on the top-level project gives null;
                // otherwise it is combined under the passed path.
                if (string.IsNullOrEmpty(topDoc.Info.MobileProjectPath) == true)
                {
                    externalPath = null;
                }
                else
                {
                    externalPath = Path.Combine(externalPath, topDoc.Info.MobileProjectPath);
                }
            }
            else
            {
                externalPath = null;
            }

            return externalPath;
        }

        bool IsRoofImage([NotNull] ProjImageDoc projImageDoc, [NotNull] List<int> aerialImageGroupIDs, bool includeOverheadImages)
        {
            bool isRoofImage = false;

            // An image counts as a roof image only if its group ID is in the given list.
            if (aerialImageGroupIDs.Contains(projImageDoc.GroupID) == true)
            {
                isRoofImage = true;

                if (includeOverheadImages == false)
                {
                    // Include it UNLESS it has the type 'overhead'
                    string type = projImageDoc.Type.ToLower();
                    // Comparison is case-insensitive through lowercasing, so a type of "Overhead"
                    // is excluded when includeOverheadImages is false.
                    if (type.CompareTo("overhead") == 0)
                    {
                        isRoofImage = false;
                    }
                }

            }

            return isRoofImage;
        }

        /// <summary>
        /// Returns the first child that passes IsRoofImage; doc is null when none does.
        /// </summary>
        public bool GetFirstRoofImage([NotNull] List<int> aerialImageGroupIDs, bool includeOverheadImages, [CanBeNull] out ProjImageDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (IsRoofImage(doc, aerialImageGroupIDs, includeOverheadImages) == true)
                    {
                        return true;
                    }

                } while (GetNext(ref doc));
            }

            doc = null;

            return false;
        }

        /// <summary>
        /// Continues from doc, skipping images that fail the filter; at the end GetNext leaves doc
        /// null.
        /// </summary>
        public bool GetNextRoofImage([NotNull] List<int> aerialImageGroupIDs, bool includeOverheadImages, [CanBeNull] ref ProjImageDoc doc)
        {
            while (GetNext(ref doc))
            {
                if (IsRoofImage(doc, aerialImageGroupIDs, includeOverheadImages) == true)
                {
                    return true;
                }
            }

            return false;
        }

        public bool GetFirst([CanBeNull] out ProjImageDoc doc)
        {
            // A new wrapper per call means the returned doc does not share state with wrappers
            // held by earlier callers.
            ProjImageDoc newDoc = new ProjImageDoc();

            if (base.GetFirstChild(newDoc))
            {
                doc = newDoc;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Joins every image description in order with no separator, walking the list through the
        /// enumerator.
        /// </summary>
        public string Test()
        {
            string desc = "";

            foreach (ProjImageDoc imageDoc in this)
            {
                desc = desc + imageDoc.Desc;
            }

            return desc;
        }

        public bool GetNext([NotNull] ProjImageDoc doc, out ProjImageDoc nextDoc)
        {
            ProjImageDoc newDoc = new ProjImageDoc();

            if (base.GetNextChild(doc, newDoc))
            {
                nextDoc = newDoc;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Passes doc as the starting point and overwrites the same variable with the next image,
        /// or with null at the end.
        /// </summary>
        public bool GetNext([CanBeNull] ref ProjImageDoc doc)
        {
            return GetNext(doc, out doc);
        }

        public bool GetPrev([NotNull] ProjImageDoc doc, out ProjImageDoc prevDoc)
        {
            ProjImageDoc newDoc = new ProjImageDoc();
        
            if (base.GetPrevChild(doc, newDoc))
            {
                prevDoc = newDoc;
                return true;
            }

            prevDoc = null;
            return false;
        }


        /// <summary>
        /// Same in-place pattern as GetNext(ref), walking backwards.
        /// </summary>
        public bool GetPrev(ref ProjImageDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        public int GetPosition([NotNull] ProjImageDoc doc)
        {
            return base.GetChildPos(doc);
        }

        public int Count
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return base.GetChildCount();
            }
        }
    
        public int NextAvailID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Starting from zero makes an empty collection return 1.
                int newID = 0;

                ProjImageDoc projImageDoc = new ProjImageDoc();

                if (GetFirstChild(projImageDoc))
                {
                    do
                    {
                        int projID = projImageDoc.ID;

                        if (projID > newID)
                        {
                            newID = projID;
                        }

                    } while (base.GetNextChild(projImageDoc, projImageDoc));
                }

                // Gives one more than the highest ID, not the first gap: for IDs 3 and 7 the
                // result is 8 even though 1 is free.
                return (newID + 1);
            }
        }

        public IEnumerator GetEnumerator()
        {
            // Lets foreach walk the images through the same first/next navigation.
            return new XactDocGetFirstNextEnumerator<ProjImageDoc>(this);
        }

        public ProjImageDoc this[int n]
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                ProjImageDoc projImageDoc = new ProjImageDoc();

                if (GetNthChild(n, projImageDoc) == true)
                {
                    return projImageDoc;
                }

                // No child at position n gives null instead of an exception.
                return null;
            }
        }

    }


}
