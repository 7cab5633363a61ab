using System;

namespace Ixrerio.Data
{
    using Core.Data;
	using Core.Sys;
    /// <summary>
    /// AvailableResources XML container
    /// </summary>
    public class SchedulableResourcesDoc : XactDocContainer<SchedulableResourceDoc>
    {
        /// <summary>
		/// Create AvailableResources.
		/// </summary>
		public SchedulableResourcesDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
        /// <param name="peer"></param>
        public SchedulableResourcesDoc([NotNull] SchedulableResourcesDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Create AvailableResources container inside of parent XML structure.
		/// </summary>
        /// <param name="parent"></param>
        public SchedulableResourcesDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

        /// <summary>
        /// Flag for showing or hiding "Do not show in" section in available resources dialog 
        /// </summary>
        public bool DoNotShow
        {
            get { return ReadBool(ATTR_DO_NOT_SHOW); }
            set { Write(ATTR_DO_NOT_SHOW, value); }
        }

        /// <summary>
        /// Add new child doc to container (AvailableResource)
        /// </summary>
        /// <param name="childDoc"></param>
        public void Add([NotNull] SchedulableResourceDoc childDoc)
        {
            AppendChild(childDoc);
        }

        /// <summary>
        /// Does required tag exist in our XML container
        /// </summary>
        /// <param name="tagName">Field name to search for</param>
        /// <param name="tagValue">Value to search for</param>
        /// <param name="tagType">Tag type to search for</param>
        /// <returns>true if there is a match, false otherwise.</returns>
        public bool Exist([NotNull] string tagName, string tagValue, int tagType)
        {
            // The int tagType is cast to TagTypeEnum without a check before the key is composed.
            return ExistByKey(SchedulableResourceDoc.ComposeKey((TagTypeEnum)tagType, tagName, tagValue));
        }

        /// <summary>
        /// Does required key exist in our XML container
        /// </summary>
        /// <param name="key">String representation of tag we are looking for: Key = TagType.XMLName.XMLValue</param>
        /// <returns>true if container has required tag type, false otherwise</returns>
        public bool ExistByKey(string key)
        {			
			SchedulableResourceDoc sdoc;
            if (GetFirst(out sdoc))
            {
                do
                {
					// Keys are compared with CompareKeys rather than with ==, so whatever equality
					// rules that method applies are used here.
					int cmpResult = SchedulableResourceDoc.CompareKeys(sdoc.GetKey(), key);
					if (cmpResult == 0)
						return true;
                }
                while (GetNext(ref sdoc));			
			}			
            return false;
        }

        /// <summary>
        /// Get document with required tag value
        /// </summary>
        /// <param name="tagName">Field name to search for</param>
        /// <param name="tagValue">Value to search for</param>
        /// <param name="tagType">Type of tag for comparison</param>
        /// <param name="doc">Document that has required tag.</param>
        /// <returns></returns>
        public bool Get([NotNull] string tagName, string tagValue, int tagType, out SchedulableResourceDoc doc)
        {
            // On a false result, doc is whatever the scan last left in it, not necessarily null.
            return GetByKey(SchedulableResourceDoc.ComposeKey((TagTypeEnum)tagType, tagName, tagValue), out doc);
        }

        /// <summary>
        /// Get AvailableResource with required tag value
        /// </summary>
        /// <param name="key">String representation of tag we are looking for: Key = TagType.XMLName.XMLValue</param>
        /// <param name="doc">Tag Document</param>
        /// <returns>true if found</returns>
        public bool GetByKey(string key, out SchedulableResourceDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
					int cmpResult = SchedulableResourceDoc.CompareKeys(doc.GetKey(), key);
					if (cmpResult == 0)
						return true;
                }
                while (GetNext(ref doc));
            }
            return false;
        }

        /// <summary>
        /// Update document in XML tree.
        /// </summary>
        /// <param name="sdoc">Document with required index that needs to replace existed document.</param>
        /// <returns>true if succesful</returns>
        public bool Update([NotNull] SchedulableResourceDoc sdoc)
        {
            int index = 0;
            bool found = false;
            // The key is read once, before the scan, because the match is found by key alone.
            string key = sdoc.GetKey();

            SchedulableResourceDoc existingDoc;
            if (GetFirst(out existingDoc))
            {
                do
                {
					int cmpResult = SchedulableResourceDoc.CompareKeys(existingDoc.GetKey(), key);
                    // Found a resource that the passed in doc has a matching key to, so remove it.
					if (cmpResult == 0)
					{
						found = true;
						Remove(existingDoc);
						break;
					}
                    // The index counts the docs before the match. After the match is removed, the
                    // child at that index is the old next sibling, and the new doc goes before it
                    // so the original position is kept.
                    index++;
                }
                while (GetNext(ref existingDoc));
            }

            // Already removed old matching doc, so lets see if we found one
            // and insert it in the proper spot, otherwise append it.
            if (found == true && GetNthChild(index, existingDoc))
                AddChildBefore(existingDoc, sdoc);
            else
                Add(sdoc);

            return true;
        }

        /// <summary>
        /// Get resource by ID value
        /// </summary>
        /// <param name="id">Resource value to search for</param>
        /// <returns>Required resource, or null if not found</returns>
        public SchedulableResourceDoc GetResourceById(long id)
        {
            SchedulableResourceDoc doc;

            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.ID == id)
                        return doc;
                }
                while (GetNext(ref doc));
            }
            return null;
        }

        /// <summary>
        /// Get the matching Resource doc object for the given Tag document
        /// </summary>
        /// <param name="tagDoc">Document to search for.</param>
        /// <returns>Required resource, or new doc object if not found</returns>
        public SchedulableResourceDoc GetResourceByTagDoc(TagDoc tagDoc)
        {
            // A null tagDoc or an empty tag value skips the search and yields a new empty doc.
            if ((null != tagDoc) && (null != tagDoc.Tag.GetValue()) &&
                 0 != tagDoc.Tag.GetValue().ToString().Length)
            {
                SchedulableResourceDoc doc;
                if (GetFirst(out doc))
                {
                    do
                    {
                        Tag searchTag = tagDoc.Tag;
                        Tag resTag = doc.TagInfo.Tag;
                        // Matching ignores case for name and value, but the tag type must be
                        // equal. The result is never null, and a new unattached doc means no
                        // match.
                        if ((searchTag.Name.ToUpper() == resTag.Name.ToUpper()) &&
                            (searchTag.Type == resTag.Type) &&
                            (searchTag.TagStringValue.ToUpper() == resTag.TagStringValue.ToUpper()) )
                        {
                            return doc;
                        }
                    }
                    while (GetNext(ref doc));
                }
            }

            return new SchedulableResourceDoc();
        }

        // FIELDS

        // Private class-local attrs and values
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("AVAILABLE_RESOURCES");
        static readonly XMLTag ATTR_DO_NOT_SHOW = XMLTagStrings.GetTag("doNotShow");
    } // SchedulableResourcesDoc class
} // namespace 
