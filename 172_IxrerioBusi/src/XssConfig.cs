/*
 * Holds the xssBucket attribute of an XSSCONFIG element as a string property that reads and writes
 * the attribute directly. XCTransferDoc creates it lazily through its XssConfig property, passing
 * itself as the parent.
 */
using System;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Busi
{
    public partial class XssConfig : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XSSCONFIG");
        private static readonly XMLTag ATTR_BUCKET = XMLTagStrings.GetTag("xssBucket");


        public XssConfig() : base(TAG_ID)
        {
        }

        public XssConfig([NotNullAttribute]XssConfig peer) : base(peer)
        {
        }

        public XssConfig([NotNullAttribute]XactDoc parent) : base(parent, TAG_ID)
        {
        }

        public String XssBucket
        {
            get
            {
                return this.ReadString(ATTR_BUCKET);
            }
            set
            {
                this.Write(ATTR_BUCKET, value);
            }
        }
    }
}
