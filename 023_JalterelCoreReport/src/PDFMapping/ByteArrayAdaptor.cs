/*
 * Lets templates read the "ToString" property of a byte array as Base64 text. Any other object or
 * property name goes to the default StringTemplate property lookup.
 */
using System;

namespace Jalterel.Core.Report.PDFMapping {
    public class ByteArrayAdaptor : Antlr4.StringTemplate.Misc.ObjectModelAdaptor {
        public override object GetProperty(Antlr4.StringTemplate.Interpreter interpreter, Antlr4.StringTemplate.TemplateFrame frame, object o, object property, string propertyName) {
            byte[] bytes;
            if ((bytes = o as byte[]) != null && propertyName == "ToString")
                return Convert.ToBase64String(bytes);
            return base.GetProperty(interpreter, frame, o, property, propertyName);
        }

    }
}
