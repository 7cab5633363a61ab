/*
 * Keeps a static stack of detached document copies, newest at index 0. PushDoc copies a document
 * with its ids kept into a new ObjectsManager, disconnects that copy's host and trims the oldest
 * entries beyond SKT_CLIPBOARD_MAX_STACK + 1, so up to six are held. GetDoc returns a further
 * temporary copy with new ids, remapped through the fixup when given, so the stored copy itself is
 * not returned.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	public static class ClipBoard
	{
		public const int SKT_CLIPBOARD_MAX_STACK = 5;
		private static readonly Bases _stack = new Bases();   

		public static int Count => _stack.Count;

		public static Document GetDoc(ObjectsManager man, int index = 0, Fixup<SktID> pFixup = null)
		{
			if (_stack.Count == 0) return null;
			var localdoc = (Document)_stack[index];
			if (localdoc == null) { return null; }
			Base pTemp = man.CreateTempObject<Document>(localdoc.SketchType);
			pTemp.CopyFromWithNewIDs(localdoc, pFixup);
			if (pFixup != null) pTemp.FixupIDs(pFixup);
			return (Document)pTemp;
		}

		public static void PopDoc() 
		{
			if (_stack.Count > 0)
			{
				_stack.RemoveAt(0);
			}
		}

		public static bool PushDoc(Document pDoc)
		{
			var man = new ObjectsManager(pDoc.Manager);
			Document pDup = man.CreateTempObject<Document>(pDoc.SketchType );
			pDup.CopyFromKeepIDs(pDoc);
			pDup.Manager.DisconnectHost();
			_stack.Insert(0, pDup);
			//Trim the deque
			while (_stack.Count > SKT_CLIPBOARD_MAX_STACK + 1)
			{
				_stack.RemoveAt(_stack.Count - 1);
			}
			return true;
		}

		public static void Clear() 
		{
			_stack.Clear();
		}


		public static bool IsEmpty()
		{
			return _stack.Count == 0;
		}
	}
}
