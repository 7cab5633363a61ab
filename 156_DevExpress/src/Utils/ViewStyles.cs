/*
 * A Hashtable of style names whose clone is a new ViewStyles holding the same keys and value
 * references, and whose AddReplace overwrites an existing key instead of throwing as Hashtable.Add
 * does on a duplicate.
 */
using System.Collections;
using System.ComponentModel.Design.Serialization;
using DevExpress.Utils.Serializers;

namespace DevExpress.Utils {
 [DesignerSerializer("DevExpress.Utils.Serializers.ViewStylesCodeDomSerializer, DevExpress.Utils", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
 public class ViewStyles : Hashtable {
  public override object Clone() {
   ViewStyles cl = new ViewStyles();
   foreach(DictionaryEntry e in this) cl.Add(e.Key, e.Value);
   return cl;
  }
  public virtual void AddReplace(object key, object value) {
   if(Contains(key)) Remove(key);
   base.Add(key, value); 
  }
 }
}
