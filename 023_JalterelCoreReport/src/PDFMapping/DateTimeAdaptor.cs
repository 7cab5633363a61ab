/*
 * Adds four template properties to DateTime values: short date, short time, and AM/PM flags. The
 * AM/PM answers come from DateTimeExt. Any other value or property name goes to the default
 * lookup.
 */
using System;
using Jalterel.Core.Project.AnswerBase;

namespace Jalterel.Core.Report.PDFMapping {
    public class DateTimeAdaptor : Antlr4.StringTemplate.Misc.ObjectModelAdaptor {
        public DateTimeAdaptor() : base() {

        }
        public override object GetProperty(Antlr4.StringTemplate.Interpreter interpreter, Antlr4.StringTemplate.TemplateFrame frame, object o, object property, string propertyName) {

            DateTime? obj;
            // `o as DateTime?` has a value only when `o` is a boxed DateTime, so null and other
            // types skip straight to the base lookup.
            if ((obj = o as DateTime?).HasValue) {
                var d = obj.Value;
                if (propertyName == "ToShortDateString") {
                    // An unset DateTime (default, year 1 midnight) prints as an empty string
                    // rather than as a real-looking date. The time branch below does the same.
                    return d != default(DateTime) ? d.ToShortDateString() : "";
                } else if (propertyName == "ToShortTimeString") {
                    return d != default(DateTime) ? d.ToShortTimeString() : "";
                } else if (propertyName == "AM" || propertyName == "IsAM") {
                    return DateTimeExt.AM(d);
                } else if (propertyName == "PM" || propertyName == "IsPM") {
                    return DateTimeExt.PM(d);
                }
            }
            return base.GetProperty(interpreter, frame, o, property, propertyName);
        }
    }
}
