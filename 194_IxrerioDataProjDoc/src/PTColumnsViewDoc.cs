/*
 * Keeps a list of column view elements and finds them by field name. The public lookups share one
 * private search, and only the create-if-necessary variant adds to the list.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public partial class PTColumnsViewDoc : XactDocContainer<PTColumnViewDoc>
	{
		public PTColumnsViewDoc() : base(TAG_NAME)
		{
		}


        public PTColumnsViewDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PTColumnsViewDoc"); 


        /// <summary>
        /// Uses the non-creating search, so asking never adds an element.
        /// </summary>
        public bool ContainsField(string fieldName)
        {
            return(GetByField(fieldName, false) != null);
        }

    
        public PTColumnViewDoc GetByField(string fieldName)
        {
            return GetByField(fieldName,false);
        }


        public PTColumnViewDoc GetByFieldCreateIfNecessary(string fieldName)
        {
            return GetByField(fieldName, true);
        }


        private PTColumnViewDoc GetByField(string fieldName, bool create)
        {
            // Items are compared in enumeration order with case-sensitive string equality, and the
            // first match wins if several share a field name.
            foreach(PTColumnViewDoc v in this)
                if(v.FieldName == fieldName)
                    return(v);

            if(create)
            {
                PTColumnViewDoc v = new PTColumnViewDoc();
                // The field name is set before Add, so later lookups find the new element. For
                // example, two calls with "Cost" on an empty list add one element and return it
                // both times.
                v.FieldName = fieldName;
                Add(v);
                return v;
            }
            else
                return null;

        }


        /// <summary>
        /// The parameter type limits peers to this container type.
        /// </summary>
        public void Assign(PTColumnsViewDoc peer)
        {
            base.Assign(peer);
        }
	}
}
