/*
 * Applies an ItemHeiarchyException to an item hierarchy document by building a new
 * IHMainReferenceDoc2 instead of editing the original. GetMergeData returns the original when
 * there are no exceptions. Otherwise ProcessDoc groups the new-header entries by parent into the
 * static _newHeaders map and then walks the top-level children. Headers are rebuilt by
 * ProcessHeaderDoc, which drops hidden child headers and appends new ones, and images are kept
 * unless a hide entry names them. ProcessHeaderDoc reads _newHeaders, so it depends on ProcessDoc
 * having refilled that map first.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Busi
{
    public static class IHExceptionMerge
    {
        /// <summary>
        /// Maps a parent code to the new headers added under it; it is replaced on every ProcessDoc
        /// call, so it holds only the latest merge's entries.
        /// </summary>
        static Dictionary<string, List<IHNewHeaderDoc>> _newHeaders;

        public static IHMainReferenceDoc2 GetMergeData(IHMainReferenceDoc2 originalDoc, ItemHeiarchyException exceptions)
        {
            IHExceptionBaseDoc exceptionDoc = null;
            // A null exception set, or one whose document has no entries, yields the original
            // object itself rather than a merged one.
            if(exceptions == null ||!exceptions.TheDoc.GetFirst(out exceptionDoc)) return originalDoc;

            return ProcessDoc(originalDoc, exceptions);
        }

        static IHMainReferenceDoc2 ProcessDoc(IHMainReferenceDoc2 originalDoc, ItemHeiarchyException exceptions)
        {
            var merged = new IHMainReferenceDoc2();

            _newHeaders = new Dictionary<string, List<IHNewHeaderDoc>>();
            var list = exceptions.GetNewHeaderDocs();
            foreach (var header in list)
            {
                if (!_newHeaders.ContainsKey(header.Parent))
                    _newHeaders.Add(header.Parent, new List<IHNewHeaderDoc>());

                _newHeaders[header.Parent].Add(header);
            }

            IHBaseDoc doc;
            if (originalDoc.GetFirst(out doc))
            {
                do
                {
                    if (doc is IHHeaderDoc)
                        merged.Attach(ProcessHeaderDoc((IHHeaderDoc)doc, exceptions));

                    // Only header and image children are carried over; children of any other type
                    // are left out of the merged document.
                    if (doc is IHImageDoc && !CheckIfImageHidden((IHImageDoc)doc, exceptions))
                        merged.Attach(doc);

                } while (originalDoc.GetNext(ref doc));
            }

            return merged;
        }

        static IHBaseDoc ProcessHeaderDoc(IHHeaderDoc headerDoc, ItemHeiarchyException exceptions)
        {
            IHHeaderDoc merged = new IHHeaderDoc();
            merged.Description = headerDoc.Description;
            merged.DisplayString = headerDoc.DisplayString;

            IHBaseDoc doc;
            if (headerDoc.GetFirst(out doc))
            {
                do
                {
                    // Only header children survive. Both this header's description and the child's
                    // are trimmed before comparison, so a hide entry with parent "A" and code "B"
                    // removes a child " B " under header "A ". Children are attached as they are,
                    // so hide and add rules reach only the direct children of top-level headers.
                    if (doc is IHHeaderDoc && !CheckIfHeaderHidden((IHHeaderDoc)doc, headerDoc.Description.Trim(), exceptions))
                       merged.Attach(doc);
                } while (headerDoc.GetNext(ref doc));
            }

            // New headers take their Code as Description. The map key is the entry's Parent as
            // given, matched against this header's trimmed description.
            if (_newHeaders.ContainsKey(headerDoc.Description.Trim()))
            {
                List<IHNewHeaderDoc> headerList = _newHeaders[headerDoc.Description.Trim()];
                foreach (var header in headerList)
                {
                    IHHeaderDoc newHeader = new IHHeaderDoc();
                    newHeader.Description = header.Code;
                    newHeader.DisplayString = header.DisplayString;
                    merged.Attach(newHeader);
                }

            }

            return merged;
        }

        static bool CheckIfHeaderHidden(IHHeaderDoc iHHeaderDoc, string parent, ItemHeiarchyException exceptions)
        {
            var hiddenList = exceptions.GetHeaderHideDocs();

            var code = iHHeaderDoc.Description.Trim();
            foreach (var hidden in hiddenList)
            {
                if (hidden.Parent == parent && hidden.HeaderCode == code)
                    return true;
            }
            return false;
        }

        static bool CheckIfImageHidden(IHImageDoc iHImageDoc, ItemHeiarchyException exceptions)
        {
            var hiddenList = exceptions.GetImageHideDocs();

            foreach (var hide in hiddenList)
            {
                // Unlike the header check, the image description is compared untrimmed and must
                // equal the hide value exactly.
                if (hide.Value == iHImageDoc.Description)
                    return true;
            }
            return false;
        }
    }
}
