/*
 * A static, read-only catalog of editor types is built on first use. It holds a built-in TextEdit
 * entry plus entries listed in an XML file in the system directory, and each listed entry is
 * accepted only if its repository item and properties can be created. Lookup is by editor name,
 * and creation loads the named assembly and instantiates the repository type by reflection. Images
 * come from the properties type's toolbox item bitmap or from a .bmp resource in the editor's
 * assembly. An entry that throws while its image is resolved is dropped.
 */
using System;
using System.Xml;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;
using System.Drawing.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Manager {
	using System.IO;
	/// <summary>
	/// Describes one catalog entry; its fields are internal and are filled in by
	/// PersistentManager's static constructor.
	/// </summary>
	public class PersistentManagerItem {
		internal Image image;
		internal string 
			assembly,
			repostoryName,
			persistentName,
			editorName;
		public Image Image { get { return image; }}
		public string Assembly { get { return assembly; }}
		public string RepositoryName { get { return repostoryName; }}
		public string PersistentName { get { return persistentName; }}
		public string EditorName { get { return editorName;	}}
		/// <summary>
		/// Returns null instead of throwing when the assembly cannot be loaded, the type is not
		/// found, creation fails, or the object is not a RepositoryItem.
		/// </summary>
		public RepositoryItem CreateRepositoryItem() {
			RepositoryItem ri = null;
			try {
				Assembly asm = System.Reflection.Assembly.Load(Assembly);
				if(asm != null)
					ri = System.Activator.CreateInstance(asm.GetType(RepositoryName)) as RepositoryItem;
			}
			catch { 
				ri = null;
			}
			return ri;
		}
		public XtraEditors.Persistent.PersistentBaseEdit CreatePersistent() {
			RepositoryItem ri = CreateRepositoryItem();
			// Each call creates a new repository item and hands back its Properties.
			if(ri != null) return ri.Properties;
			return null;
		}
	}
public class PersistentManager {
		static PersistentManagerItems items;
		/// <summary>
		/// Linear search with a case-sensitive string comparison; the first entry whose EditorName
		/// matches wins, and -1 means not found.
		/// </summary>
		public static int IndexOf(string name) {
			for(int i = 0; i < items.Count; i ++) {
				if(items[i].EditorName == name) return i;
			}
			return -1;
		}
		public static PersistentManagerItems Items { get { return items; }} 
		public static XtraEditors.Persistent.PersistentBaseEdit CreatePersistent(string name) { 
			int idx = IndexOf(name);
			if(idx == -1) return null;
			else return items[idx].CreatePersistent();
		}
		/// <summary>
		/// Runs once, before the first use of any static member, so items is never null afterwards.
		/// </summary>
		static PersistentManager(){
			XtraEditors.Persistent.PersistentBaseEdit pce = null;
			int i;
			PersistentManagerItem item = null;
			items = new PersistentManagerItems();
			item = new PersistentManagerItem();
			if(item != null) { 
				item.assembly = "DevExpress.XtraEditors";
				item.repostoryName = "DevExpress.XtraEditors.Repository.RepositoryItemTextEdit";
				item.image = null;
				item.editorName = "TextEdit";
				item.persistentName = "PersistentTextEdit";
				items.Add(item);
			}

			string pathToList = Environment.SystemDirectory + "\\DevExpress.XtraEditors.List.Xml";
			// If the file is missing or malformed, the exception ends the reading silently, and
			// any entries added before the error are kept.
			try {
				XmlTextReader r = new XmlTextReader(pathToList);
				r.XmlResolver = null;
				while(r.Read()){
					XmlNodeType nt = r.NodeType;
					// Only RepositoryItem elements with exactly two attributes count. The
					// attributes are read by position, the first as the assembly name and the
					// second as the type name.
					if(nt == XmlNodeType.Element && r.AttributeCount == 2 && r.Name == "RepositoryItem") {
						  item = new PersistentManagerItem();
						  item.assembly = r[0];
						  item.repostoryName = r[1];
						  item.image = null;
						  try{ 
							  // If creation returns null, reading ClassName throws, the catch sets
							  // item to null, and the entry is skipped.
							  pce = item.CreatePersistent();
							  item.editorName = pce.ClassName;
							  item.persistentName = pce.GetType().ToString();
						  }
						  catch {
							  item = null;
						  }
						  // An entry whose editor name is already present, including the built-in
						  // TextEdit, is skipped, so the first one wins.
						  if(item != null && IndexOf(item.EditorName) < 0)		
							  items.Add(item);
					}
				}
			}
			catch {
			}
			for(i = 0; i < items.Count; i ++) {
				try {
				pce = items[i].CreatePersistent();
				if(pce != null)  {
					// The bitmap comes from the toolbox item type named in a ToolboxItemAttribute;
					// if several such attributes yield an item, the last one wins.
					foreach(Attribute attr in pce.GetType().GetCustomAttributes(false)) { 
						if(attr == null) continue;
						if(attr is ToolboxItemAttribute) { 
							Type t = (attr as ToolboxItemAttribute).ToolboxItemType;
							if(t != null) {
								ToolboxItem item1 = System.Activator.CreateInstance(t) as ToolboxItem;
								if(item1 != null) items[i].image = (item1.Bitmap);
							}
						}
					}
					// Fallback: a manifest resource named after the editor's full type name plus
					// ".bmp", so an editor type A.B.C is looked up as "A.B.C.bmp".
					if(items[i].image == null) {
						BaseEdit be = pce.CreateEditor();
						Assembly asm = System.Reflection.Assembly.GetAssembly(be.GetType());
						if(asm != null) {
							string fname = be.GetType().ToString();
							Stream stream = asm.GetManifestResourceStream(fname + ".bmp");
							if(stream != null)
								items[i].image = Image.FromStream(stream);
						}
					}
				}
				}
				catch {
					// Any failure, such as CreateEditor or Image.FromStream throwing, drops the
					// entry; stepping i back keeps the loop on the entry that slides into this
					// slot.
					items.RemoveAt(i);
					i --;
				}
			}
			// Set only after all additions and removals above are done.
			items.ReadOnly = true;
		}
	}
}
