/*
 * Models one location in the price-list tree and converts between two forms of it. The first form
 * is a tree path of node Names separated by backslashes, with an optional "|key" suffix for an
 * activity. The second form is a PL_DataPath from the data module. A static map links each
 * price-list name to its root tree node, and both constructors index that map directly, so
 * AddRootNode must run for the list first. The tree-path constructor resolves the nodes, then the
 * header chain, then the data path. The data-path constructor builds the tree path, then the nodes
 * and the chain. Every node that is visited must carry a ScreenType in Tag, or the unboxing casts
 * throw InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.PLData;

namespace Ixrerio.UI.PLControls
{
	public class PLPath
	{
		private readonly PL_Data2 _plDataMod;
		private readonly PLTreeNode _rootNode;
		private readonly ScreenType _scr;
		/// <summary>
		/// Static, so every instance shares it. It is keyed by price-list name, and ChangePLName
		/// re-keys an entry when a list is renamed.
		/// </summary>
		private static readonly Dictionary<string, PLTreeNode> _rootNodes = new Dictionary<string, PLTreeNode>();
		private string _treePath = "";
        private readonly List<PLTreeNode> _nodes = new List<PLTreeNode>();
        private string[] _hdrChain;
		private PL_DataPath _dataPath;

		public PLPath (PL_Data2 plDataMod, string tPath, ScreenType scr) {
			_plDataMod = plDataMod;
			_treePath = tPath;
			_scr = scr;
            // The indexer throws KeyNotFoundException if this price list was never registered with
            // AddRootNode.
            _rootNode = _rootNodes[_plDataMod.GetPL().Name];
			// The order matters: SetHdrChain reads _nodes, and SetDataPath reads both _nodes and
			// _hdrChain.
			SetNodes ();
			SetHdrChain ();
			SetDataPath ();
		}

		public PLPath (PL_Data2 plDataMod, PL_DataPath dPath, ScreenType scr) {
			_plDataMod = plDataMod;
			_dataPath = dPath;
			_scr = scr;
            _rootNode = _rootNodes[_plDataMod.GetPL().Name];
			// If dPath is null, SetTreePath leaves _treePath empty, so SetNodes adds no nodes and
			// Key or Text would then index an empty list.
			SetTreePath ();
			SetNodes ();
			SetHdrChain ();
		}

		public static void AddRootNode (string plName, PLTreeNode node) {
			_rootNodes [plName] = node;
		}

		public static void RemoveRootNode (string plName) {
			_rootNodes.Remove (plName);
		}

        public static void ChangePLName(string oldName, string newName) {
            // Throws KeyNotFoundException if oldName is absent, and overwrites any entry already
            // stored under newName.
            PLTreeNode tag = _rootNodes[oldName];
            _rootNodes.Remove(oldName);
            _rootNodes[newName] = tag;
        }

		public string Key {
			get {
			    // Returns the Name of the deepest resolved node, which is the activity key for
			    // activity paths.
			    return _nodes[_nodes.Count - 1].Name; 
			}
		}

		public string Text {
			get { 
			    return _nodes[_nodes.Count - 1].Text;
			}
		}

		public List<PLTreeNode> Nodes {
			get {
				if (_nodes == null || _nodes.Count == 0)
					return null;
				// A new list that holds the same node objects, so callers can change the list
				// without touching _nodes.
				var nodes = new List<PLTreeNode>(_nodes);
				return nodes;
			}
		}

		// Not cloned
        public List<PLTreeNode> TreeNodes {
            get {
                if (_nodes == null || _nodes.Count == 0)
                    return null;
                var nodes = new List<PLTreeNode>(_nodes);   // Not cloned
                // Walking backwards keeps RemoveAt from shifting entries that are still unvisited.
                // It drops detached nodes, such as those SetNodes creates when a segment matches
                // no existing node.
                for (int i = nodes.Count-1; i >= 0; --i)
                    if (nodes[i].TreeView == null)
                        nodes.RemoveAt(i);
                return nodes;
            }
        }

		// Parent Node associated with the Tree
		public PLTreeNode DestNode {
			get {
				// Returns the deepest resolved node that is attached to a TreeView, or null if
				// none is attached.
				for (int i=_nodes.Count-1; i>=0; --i) {
					var node = _nodes [i];
					if (node.TreeView != null)
						return node;
				}
				return null;
			}
		}

		public PLTreeNode RealItmNode {
			get {
				// Chooses the tag to look for from the screen type: Item and ItemActivity look for
				// Item, Header and HeaderActivity look for Header, and every other type looks for
				// TopItem. For an ItemActivity path whose nodes end with an item node and then an
				// activity node, this returns the item node.
				var tp = ScreenType.TopItem;
				if (_scr == ScreenType.Item || _scr == ScreenType.ItemActivity)
					tp = ScreenType.Item;
				else if (_scr == ScreenType.Header || _scr == ScreenType.HeaderActivity)
					tp = ScreenType.Header;
				for (int i=_nodes.Count-1; i>=0; --i) {
					var node = _nodes [i];
					if ((ScreenType) node.Tag == tp)
						return node;
				}
				return null;
			}
		}

		public string TreePath {
			get { 
				return _treePath;
			}
		}

		public PL_DataPath DataPath {
			get { 
				return _dataPath;
			}
		}

		public ScreenType ScrType {
			get{
				return _scr;
			}
		}

		public bool IsItmType {
			get {
				return (_scr == ScreenType.Item || _scr == ScreenType.ItemActivity);
			}
		}

		public bool IsHdrType {
			get {
				return (_scr == ScreenType.Header || _scr == ScreenType.HeaderActivity);
			}
		}

		public string Hdr {
			get {
				if (_scr == ScreenType.Header) {
					return this.Key;
				}
				if (_scr == ScreenType.HeaderActivity) {
                    // SetHdrChain leaves out the last node, so for a header activity this is the
                    // nearest enclosing header's Name. It throws if the chain is empty.
                    return _hdrChain[_hdrChain.Length - 1];
				}
				return "";
			}
		}

		public string DispHdr {
			get {
				if (_scr == ScreenType.Header) {
					return this.Text;
				}
				if (_scr == ScreenType.HeaderActivity) {
					PLTreeNode node = this.DestNode;
					// Climbs from the deepest attached node to the first ancestor tagged Header
					// and returns that node's display Text, not its Name.
					while (node != null && (ScreenType) node.Tag != ScreenType.Header)
						node = node.Parent as PLTreeNode;
					if (node != null)
						return node.Text;
				}
				return "";
			}
		}

		public string[] HdrChain {
			get { 
                return _hdrChain;
			}
		}

		public string[] ShortHdrChain {
			get {
                // Returns the chain without its last entry, so ["A","B"] becomes ["A"]. It returns
                // null rather than an empty array when the chain has one entry or none.
                if (this.HdrChain.Length > 1) {
                    int len = _hdrChain.Length - 1;
                    string[] strs = new string[len];
                    for (int i = 0; i < len; ++i)
                        strs[i] = _hdrChain[i];
					return strs;
				}
				return null;
			}
		}

		public object ScreenState {
			get;set;
		}

		public string ScreenName {
			get {
				string name = "";
				switch (this.ScrType) {
				case ScreenType.Header :
				case ScreenType.Item :
					name = PLCommon.GetScrName (this.ScrType) + " - " + this.Text;
					break;
				case ScreenType.ItemActivity :
				{
					string cat, sel;
					this.GetDispCatSel (out cat, out sel);
					// The category and selection come from the item node's display Text and are
					// rebuilt into a code, with the activity's Text appended after it.
					name = PLCommon.GetScrName (this.ScrType) + " - " + Core.Data.Item.BuildCode (cat, sel) + this.Text;
				}
					break;
				case ScreenType.HeaderActivity :
					name = PLCommon.GetScrName (this.ScrType) + " - " + this.DispHdr + this.Text;
					break;
				case ScreenType.None :
					break;
				default :
					name = PLCommon.GetScrName (this.ScrType);
					break;
				}
				return name;
			}
		}

		#region Private

		/// <summary>
		/// Cuts off any "|key" suffix, but only when the '|' is not the first character. It then
		/// splits on backslashes and keeps every segment that follows the first one equal to
		/// PLCommon.TopItemLabel. For R\&lt;top label&gt;\H1\H2|A the result is ["H1","H2"], or
		/// ["H1"] when incLast is false. If nothing follows that label and incLast is false,
		/// RemoveAt(-1) throws ArgumentOutOfRangeException.
		/// </summary>
		private static string[] GetHdrChain (string treePath, bool incLast) {
			bool started = false;
			var names = new List<string> ();
			int ix = treePath.IndexOf ('|');
			if (ix > 0)
				treePath = treePath.Substring (0, ix);
			int len = treePath.Length;
			for (int i=0; i<len;) {
				int nx = treePath.IndexOf ('\\', i);
				if (nx < 0)
					nx = len;
				var name = treePath.Substring (i, nx - i);
				if (started)
					names.Add (name);
				else if (name == PLCommon.TopItemLabel)
					started = true;
				i = nx + 1;
			}
			if (!incLast)
				names.RemoveAt (names.Count - 1);
			return names.ToArray ();
		}

		public static string[] GetHdrChain (string treePath) {
			return GetHdrChain (treePath, true);
		}

		public static string[] GetShortHdrChain (string treePath) {
			return GetHdrChain (treePath, false);
		}

		/// <summary>
		/// Splits on both '\' and '|' and keeps every segment, including the root and the activity
		/// key, so "R\T\H1|A" gives ["R","T","H1","A"]. Two separators in a row produce an empty
		/// entry, and a trailing separator adds nothing.
		/// </summary>
		public static string[] GetFullChain (string treePath) {
			int start = 0;
			var names = new List<string> ();
			while (start < treePath.Length) {
				int sx = treePath.IndexOf ('\\', start);
				int ix = treePath.IndexOf ('|', start);
				if (sx < 0)
					sx = treePath.Length;
				if (ix < 0)
					ix = treePath.Length;
				var nx = ix < sx ? ix : sx;
				names.Add (treePath.Substring (start, nx - start));
				start = nx + 1;
			}
			return names.ToArray ();
		}

		public static string GetTreePath (PL_Data2 dm, ScreenType scr) {
			PLTreeNode root = null;
			// Unlike the constructors, this uses TryGetValue and returns "" when the price list is
			// not registered.
			_rootNodes.TryGetValue (dm.GetPL ().Name, out root);
			if (root != null)
				return GetSubTreePath (root, scr);
			return "";
		}

		/// <summary>
		/// Searches depth first for the first descendant tagged scr and returns its Text-based
		/// FullPath, not the Name-based FullRealPath. It does not descend into TopItem subtrees,
		/// although the TopItem node itself can still match. It returns "" when nothing matches.
		/// </summary>
		public static string GetSubTreePath (PLTreeNode node, ScreenType scr) {
			for (int i = 0; i < node.Nodes.Count; ++i) {
				if ((ScreenType)node.Nodes [i].Tag == scr)
					return node.Nodes [i].FullPath;
				if ((ScreenType)node.Nodes [i].Tag != ScreenType.TopItem) {
					string path = GetSubTreePath ((PLTreeNode)node.Nodes [i], scr);
					if (path.Length > 0)
						return path;
				}
			}
			return "";
		}

		/// <summary>
		/// Resolves each path segment against the current sibling run by Name, starting with the
		/// root and its siblings, and then moves down to the first child. A segment that matches
		/// nothing gets a new detached node, tagged by PLCommon.GetScrType. That node has no
		/// children, so every later segment also gets a new node. Because '|' also counts as a
		/// separator, the activity key becomes the last node.
		/// </summary>
		private void SetNodes () {
            PLTreeNode node = _rootNode;
			int start = 0;
			while (start < _treePath.Length) {
				int sx = _treePath.IndexOf ('\\', start);
				int ix = _treePath.IndexOf ('|', start);
				if (sx < 0)
					sx = _treePath.Length;
				if (ix < 0)
					ix = _treePath.Length;
				var nx = ix < sx ? ix : sx;
				var name = _treePath.Substring (start, nx - start);
				while (node != null && node.Name != name)
					node = (PLTreeNode) node.NextNode;
				if (node == null) {
					node = new PLTreeNode (name);
                    node.Tag = PLCommon.GetScrType(name);
				}
				_nodes.Add (node);
				node = (PLTreeNode) node.FirstNode;
				start = nx + 1;
			}
		}

		private void SetHdrChain () {
			if (_nodes == null)
                return;
            var list = new List<string>();
            // The last node is left out, so a Header path's chain lists only its ancestor headers,
            // and SetDataPath passes the header's own name separately.
            var count = _nodes.Count - 1;
			for (int i = 0; i < count; ++i)
				if ((ScreenType)_nodes [i].Tag == ScreenType.Header)
                    list.Add(_nodes[i].Name);
            _hdrChain = list.ToArray();
		}

		private void SetDataPath () {
			_dataPath = null;
			// A handle of -1 means nothing was opened, and _dataPath stays null in that case and
			// for screen types not listed here.
			int handle = -1;
			switch (_scr) {
			case ScreenType.PLInfo :
			case ScreenType.TopItem :
				_dataPath = _plDataMod.GetPL ().GetDataPath ();
				break;
			case ScreenType.Header :
                _plDataMod.OpenHdr(out handle, null, _hdrChain, _nodes[_nodes.Count - 1].Name);
				if (handle != -1)
					_dataPath = _plDataMod.GetHdr (handle).GetDataPath ();
				break;
			case ScreenType.Item :
				string cat, sel;
				GetCatSel(out cat, out sel);
				_plDataMod.OpenItm (out handle, cat, sel);
				if (handle != -1)
					_dataPath = _plDataMod.GetItm (handle).GetDataPath ();
				break;
			case ScreenType.ItemActivity :
				GetCatSel(out cat, out sel);
				_plDataMod.OpenItmAct (out handle, null, cat, sel, _nodes[_nodes.Count - 1].Name);
				if (handle != -1)
					_dataPath = _plDataMod.GetItmAct (handle).GetDataPath ();
				break;
			case ScreenType.HeaderActivity :
                _plDataMod.OpenHdrAct(out handle, null, _hdrChain, _nodes[_nodes.Count - 1].Name);
				if (handle != -1)
					_dataPath = _plDataMod.GetHdrAct (handle).GetDataPath ();
				break;
			}
			// Every branch that opens something shares this one Close, which runs only when the
			// open succeeded.
			if (handle != -1)
				_plDataMod.Close (ref handle);
		}

		private void SetTreePath () {
			if (_dataPath == null)
				return;
			// Convert PL_DataPath to PLTreeViewPath
			PL_DataElement elem;
			// Copies the data path's elements into a list with PeekFirst and PeekNext so the
			// switch below can index them, including the last one.
			List<PL_DataElement> elems = new List<PL_DataElement> ();
			if (_dataPath.PeekFirst (out elem)) {
				elems.Add (elem);
				while (_dataPath.PeekNext (out elem))
					elems.Add (elem);
			}
			var indexItmAct = "";
            var node = _rootNode;
			PLTreeNode dest = null;
			switch (this._scr)
            {
			case ScreenType.HeaderActivity :
			case ScreenType.Header :
				// Walks down from the top item, following each Hdr element to the child header
				// with the same Name. Elements that match nothing are skipped, and node stays at
				// the root if no header matches.
				var itm = this.GetTopItmNode ();
				for (int i = 0; i < elems.Count; ++i) {
					elem = elems [i];
					if (elem.Type == PLDataType.Hdr) {
						for (int j=0; j<itm.Nodes.Count; ++j)
                            if (((PLTreeNode)itm.Nodes[j]).Name == elem.Key && (ScreenType)itm.Nodes[j].Tag == ScreenType.Header) {
								itm = (PLTreeNode) itm.Nodes [j];
								node = itm;
								break;
							}
					}
				}
				if (this._scr != ScreenType.Header)
					indexItmAct = "|" + elems [elems.Count - 1].Key;
				break;
			case ScreenType.Item :
			case ScreenType.ItemActivity :
				itm = this.GetTopItmNode ();
				for (int i = 0; i < elems.Count; ++i) {
					elem = elems [i];
					if (elem.Type == PLDataType.Hdr) {
						for (int j=0; j<itm.Nodes.Count; ++j)
                            if (((PLTreeNode)itm.Nodes[j]).Name == elem.Key && (ScreenType) itm.Nodes[j].Tag == ScreenType.Header) {
								itm = (PLTreeNode) itm.Nodes [j];
								break;
							}
					} else if (elem.Type == PLDataType.Itm) {
						for (int j=0; j<itm.Nodes.Count; ++j)
                            if (((PLTreeNode)itm.Nodes[j]).Name == elem.Key && (ScreenType)itm.Nodes[j].Tag == ScreenType.Item) {
                                // Item screens follow the headers to find the parent, and then
                                // only node moves to the matching Item child, so node stays at the
                                // root if no item matches.
                                node = (PLTreeNode)itm.Nodes[j];
								break;
							}
					}
				}
				if (this._scr != ScreenType.Item)
					indexItmAct = "|" + elems [elems.Count - 1].Key;
				break;
			case ScreenType.PLInfo :
			case ScreenType.BTax :
			case ScreenType.STax :
			case ScreenType.STaxList :
			case ScreenType.SptMat :
			case ScreenType.SptLab :
			case ScreenType.SptEqu :
			case ScreenType.CmpMat :
			case ScreenType.CmpLab :
			case ScreenType.CmpEqu :
            case ScreenType.Interim:
			case ScreenType.Cat :
			case ScreenType.AllItems :
			case ScreenType.TopItem :
			case ScreenType.LaborMinimums :
				// Other screens are found by tag under the root, and if no node carries that tag
				// the path falls back to the root.
				var t = PLCommon.GetNodeWithTag (node, this._scr);
				if (t != null)
                    node = (PLTreeNode)t;
				break;
			}
            // FullRealPath joins Names, so the resulting tree path can be parsed again by
            // SetNodes.
            _treePath = node.FullRealPath + indexItmAct;
		}

		/// <summary>
		/// Returns the first direct child of the root tagged TopItem, or null if there is none.
		/// </summary>
		public PLTreeNode GetTopItmNode () {
            PLTreeNode itm = null;
            for (int i = 0; i < _rootNode.Nodes.Count; ++i )
                if ((ScreenType)_rootNode.Nodes[i].Tag == ScreenType.TopItem)
                {
                    itm = (PLTreeNode)_rootNode.Nodes[i];
                    break;
                }
			return itm;
		}

		public bool GetCatSel (out string cat, out string sel) {
			cat = "";
			sel = "";
			string code = "";
			if (_nodes == null)
				return false;
            // The first node tagged Item supplies the code, which is its Name here, while
            // GetDispCatSel uses its Text.
            for (int i = 0; i < _nodes.Count; ++i)
                if ((ScreenType)_nodes[i].Tag == ScreenType.Item)
                {
                    code = _nodes[i].Name;
                    break;
                }
			// With no item node, this returns false and both outputs stay "".
			if (code.Length == 0)
				return false;
			Core.Data.Item.ExtractCodePieces (code, out cat, out sel);
			return true;
		}

		public bool GetDispCatSel (out string cat, out string sel) {
			cat = "";
			sel = "";
			string code = "";
			if (_nodes == null)
				return false;
			for (int i=0; i<_nodes.Count; ++i)
                if ((ScreenType)_nodes[i].Tag == ScreenType.Item)
                {
                    code = _nodes[i].Text;
					break;
				}
			if (code.Length == 0)
				return false;
			Core.Data.Item.ExtractCodePieces (code, out cat, out sel);
			return true;
		}

		public bool GetCat (out string cat) {
			string sel;
			return this.GetCatSel (out cat, out sel);
		}
		public bool GetSel (out string sel) {
			string cat;
            // True only when an item node exists and its selection part is not empty.
            if (GetCatSel(out cat, out sel) && sel.Length > 0)
				return true;
			return false;
		}
		#endregion
	}
}
