using Jalterel.Core.Project.Busi.Transfer;
using Core.Sys;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;

namespace Ixrerio.Busi.Transfer
{
    /// <summary>
    /// doc that holds info about supporting events
    /// that can happen when a price is setup
    /// - it is kept sorted by code
    /// and can be retrieved with the Get methods
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class TransferSupportingEventListDoc<T> : XactDoc where T : TransferSupportingEventDoc, new()
    {
        //************************************************************************
        // constructors and destructor
        //************************************************************************
        protected TransferSupportingEventListDoc( XMLTag tag ) : base( tag )
        {
        }

        public TransferSupportingEventListDoc( TransferSupportingEventListDoc<T> peer ) : base( peer )
        {
        }

        public TransferSupportingEventListDoc( XactDoc parent, XMLTag tag ) : base( parent, tag )
        {
        }

        //************************************************************************
        // public methods
        //************************************************************************

        // assignment
        public void Assign( TransferSupportingEventListDoc<T> peer )
        {
            base.Assign( peer );
        }

        //add a doc to the event list
        public int Add( T newDoc )
        {
            var thisDoc = new T();
            var newDocCode = newDoc.Code;
            // The same T instance is reused as a cursor while walking the children.
            if( GetFirstChild( thisDoc ) ) {
                do {
                    //detect a match
                    //      if code matches then need to compare all attributes
                    //          except ID which will obviously differ.
                    //      if its a match return the ID match since
                    //      that price is already on the transfer doc
                    //      so we just reference that
                    int code = string.CompareOrdinal( thisDoc.Code, newDocCode );
                    if( code == 0 ) {
                        // The ID is zeroed on a clone so the comparison ignores it while the
                        // stored child keeps its own ID.
                        var thisDocNoId = thisDoc.Clone(); 
                        thisDocNoId.ID = 0;
                        //compare with ID set equal so we don't compare
                        //attributes which obviously will differ
                        if( newDoc.Equals( thisDocNoId ) ) {
                            return thisDoc.ID;
                        }
                                                
                    } else if( code > 0 ) {
                        //detect if the incoming property is so greater than
                        //the one check to know if a compare is even worth it.
                        //this is if they are sorted by code being that first
                        //key in the hierarchy to sort by.
                        //then add new comp before this one...
                        int newId = ( (TransferContainerDoc)(object)this.CustomData ).GetNextID();
                        newDoc.ID = newId;
                        AddChildBefore( thisDoc, newDoc );
                        return newId;
                    }
                } while( GetNextChild( thisDoc, thisDoc ) );
            }

            //didnt find it so we can add sequentially
            //set next sequence number and add doc to end of list
            {
                // Reached when the list is empty or every code is smaller or equal, so appending
                // keeps the order.
                int newId = ( (TransferContainerDoc)(object)this.CustomData ).GetNextID();
                newDoc.ID = newId;                
                //append the doc no matter what 
                AppendChild( newDoc );
                return newId;
            }
        }
                       
        //add a doc to the event list
        protected int AddAtEnd( T newDoc )
        {
            int newId = ( (TransferContainerDoc)(object)this.CustomData ).GetNextID();
            newDoc.ID = newId;
            //append the doc no matter what 
            AppendChild( newDoc );
            return newId;
        }

        //get a price from this event list
        internal bool Get( string code, out T doc )
        {
            doc = new T();
            if( GetFirstChild( doc ) ) {
                do {
                    int codeDiff = string.CompareOrdinal( doc.Code, code );

                    //return doc with a match
                    if( codeDiff == 0 ) {
                        return true;
                        
                        //assume sorted by code for quick return
                        //when were past anything thats possible to find
                    } else if( codeDiff > 0 ) {
                        doc = null;
                        return false;
                    }
                } while( GetNextChild( doc, doc ) );
            }
            return false;
        }

        // get the nth child
        public bool Get( int n, T doc )
        {
            return GetNthChild( n, doc );
        }

        public bool GetFirst( T doc )
        {
            return GetFirstChild( doc );
        }

        public bool GetNext( T doc, T nextDoc )
        {
            return GetNextChild( doc, nextDoc );
        }

        public bool GetNext( T doc )
        {
            return GetNextChild( doc, doc );
        }

        public bool GetPrev( T doc, T prevDoc )
        {
            return GetPrevChild( doc, prevDoc );
        }

        public bool GetPrev( T doc )
        {
            return GetPrevChild( doc, doc );
        }
    }
}
