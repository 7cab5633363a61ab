/*
 * Attribute that can be put on any code element to attach a member name, which is readable through
 * MemberName.
 */
using System;
using System.Linq;

namespace DevExpress.Utils.Help {
    [AttributeUsage(AttributeTargets.All)]
    public class DXHelpAttribute : Attribute {
        string memberName;
        public DXHelpAttribute(string memberName) {
            this.memberName = memberName;
        }
        public string MemberName {
            get { return memberName; }
        }
    }
}
