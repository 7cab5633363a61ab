/*
 * Serializes style tables to designer code through AddReplace calls; for a ViewStyleHashtable,
 * each entry is written only if the table reports that its style needs serializing, and for other
 * values every entry is written.
 */
using System.Collections;
using System.ComponentModel.Design.Serialization;
using DevExpress.Utils.Serializers;

namespace DevExpress.Utils {
 public sealed class ViewStyleCodeDomSerializer : HashCodeDomSerializer {

  protected override bool IsNeedSerializeEntry(object value, DictionaryEntry entry) {
   ViewStyleHashtable styles = value as ViewStyleHashtable;
   if(styles == null) return true;
   return styles.RaiseIsNeedSerializeStyle(entry.Value as ViewStyle);
  }
  protected override string AddMethodName { get { return "AddReplace"; } }
 }
}
