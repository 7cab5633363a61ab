/*
 * Turns a non-empty Hashtable property into designer code: for each kept entry it emits a call to
 * an add method on the property expression taken from the serialization context, and passes the
 * serialized key and value as arguments. Subclasses choose the method name and which entries to
 * skip. Deserialization always returns null.
 */
using System;
using System.Collections;
using System.CodeDom;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Reflection;
namespace DevExpress.Utils.Serializers {
	public class HashCodeDomSerializer : CodeDomSerializer {
		public override object Serialize(IDesignerSerializationManager manager, object value) {
			Hashtable ht = value as Hashtable;
			if(ht == null || ht.Count == 0) {
				return null;
			}
			// The current context object must describe the property being serialized; with no such
			// object there is no call target, so nothing is emitted.
			object currentValue = manager.Context.Current;
			if(currentValue == null) {
				return null;
			}
			CodeExpression targetExpression = null;
			if(currentValue is System.CodeDom.CodePropertyReferenceExpression) {
				targetExpression = currentValue as System.CodeDom.CodePropertyReferenceExpression;
			} else {
				// This context type is matched by its name alone, and its Expression property is
				// read through reflection.
				if(currentValue.GetType().Name == "CodeValueExpression") {
					targetExpression = currentValue.GetType().InvokeMember("Expression",
								BindingFlags.GetProperty, null, currentValue, null) as CodeExpression;
				}
			}
			if(targetExpression == null) {
				return null;
			}
			CodeStatementCollection statements = new CodeStatementCollection();
			CodeMethodReferenceExpression methodRef = new CodeMethodReferenceExpression(targetExpression, AddMethodName);
			foreach(DictionaryEntry entry in ht) {
				if(IsNeedSerializeEntry(value, entry)) {
					CodeMethodInvokeExpression invoke = new CodeMethodInvokeExpression();
					invoke.Method = methodRef;
					invoke.Parameters.Add(SerializeToExpression(manager, entry.Key));
					invoke.Parameters.Add(SerializeToExpression(manager, entry.Value));
					statements.Add(invoke);
				}
			}
			return statements;
		}
		public override object Deserialize(IDesignerSerializationManager manager, object codeObject) {
			return null;
		}
		protected virtual string AddMethodName { get { return "Add"; } }
		protected virtual bool IsNeedSerializeEntry(object value, DictionaryEntry entry) { return true; }
	}
	public sealed class ViewStylesCodeDomSerializer : HashCodeDomSerializer {
		protected override bool IsNeedSerializeEntry(object value, DictionaryEntry entry) {
			// Entries whose key equals their value are skipped; for example, a key A mapped to A
			// emits no AddReplace call.
			if(entry.Key != null && entry.Value != null && entry.Key.Equals(entry.Value)) return false;
			return true;
		}
		protected override string AddMethodName { get { return "AddReplace"; } }
	}
}
