/*
 * Caches lists of MacroSelectionItem under string keys; the protected constructor lets
 * serialization rebuild the dictionary.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;
using System.Runtime.Serialization;

namespace Ixrerio.Db.Tables {
	[Serializable]
	internal class MacroCache : Dictionary<string, List<MacroSelectionItem>> {
		public MacroCache ()
			: base() {
		}
		protected MacroCache (SerializationInfo info, StreamingContext context)
			: base (info, context) {
		}
	}
}
