/*
 * XML-backed configuration documents. The service-manager config keeps its scalar settings as
 * attributes, read and written through tag constants. It also holds a child collection of
 * auto-start process entries, each with a relative path, arguments and an instance count. The
 * config creates that collection on first access with itself as parent, and forgets it when its
 * sub-elements are destroyed. The collection walks its children with GetFirst and GetNext or
 * GetPrev, each of which fills a fresh entry object.
 */
using Core.Sys;

namespace Core.Data
{
	public class ServiceManagerConfigDoc : XactDocContained
	{
		public ServiceManagerConfigDoc() : base(TAG_ID) { }
		public ServiceManagerConfigDoc(ServiceManagerConfigDoc peer) : base(peer) { }

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SERVICE_MANAGER_CONFIG_DOC");
		private static readonly XMLTag	ATTR_CURRENT_REVISION	= XMLTagStrings.GetTag("currentRevision");
		private static readonly XMLTag ATTR_MONITOR_PATH = XMLTagStrings.GetTag("monitorPath");
		private static readonly XMLTag ATTR_RESTART_APP_POOL = XMLTagStrings.GetTag("restartAppPool");
		private static readonly XMLTag ATTR_NEEDS_NEW_BUILD = XMLTagStrings.GetTag("needsNewBuild");
        private static readonly XMLTag ATTR_REPOSITORY_URL = XMLTagStrings.GetTag("reposUrl");

		protected override XMLTag EleTag { get { return TAG_ID; } }

		[NotNull]
		public AutoStartProcessesDoc AutoStartProcesses
		{
			get
			{
				// The collection is created on first read with this document as its parent, then
				// cached until DestroySubElements clears it.
				if (_processesDoc == null)
					 _processesDoc = new AutoStartProcessesDoc(this);
				return _processesDoc;
			}
			// The setter copies the given collection into the existing child through Assign
			// instead of replacing the reference. Going through the getter makes sure that child
			// exists first.
			set { AutoStartProcesses.Assign(value); }
		}

		public int CurrentRevision
		{
			get { return ReadInt(ATTR_CURRENT_REVISION); }
			set { Write(ATTR_CURRENT_REVISION, value); }
		}

		protected override void DestroySubElements()
		{
			// Clearing the cache makes the next AutoStartProcesses read build a new wrapper.
			_processesDoc = null;
		}

		public string RestartAppPool
		{
			get { return ReadString(ATTR_RESTART_APP_POOL); }
			set { Write(ATTR_RESTART_APP_POOL, value); }
		}

		public bool NeedsNewBuild
		{
			get { return ReadBool(ATTR_NEEDS_NEW_BUILD); }
			set { Write(ATTR_NEEDS_NEW_BUILD, value); }
		}

		public string MonitorPath
		{
			get { return ReadString(ATTR_MONITOR_PATH); }
			set { Write(ATTR_MONITOR_PATH, value); }
		}

        public string RepositoryURL
        {
            get { return ReadString(ATTR_REPOSITORY_URL); }
            set { Write(ATTR_REPOSITORY_URL, value); }
        }

		public void Assign(ServiceManagerConfigDoc peer)
		{
			base.Assign(peer);
		}

		private AutoStartProcessesDoc _processesDoc;
	}

	public class AutoStartProcessesDoc : XactDoc
	{
		internal static readonly XMLTag TAG_ID	= XMLTagStrings.GetTag("AUTO_START_PROCS_DOC");

		public AutoStartProcessesDoc() : base(TAG_ID) { }
		public AutoStartProcessesDoc(AutoStartProcessesDoc peer) : base(peer) { }

		public AutoStartProcessesDoc(XactDoc parent) : base(parent, TAG_ID) { }

		public void Add(AutoStartProcessDoc processDoc)
		{
			AppendChild(processDoc);
		}

		public void Remove(AutoStartProcessDoc processDoc)
		{
			RemoveChild(processDoc, null);
		}

		public bool GetFirst(out AutoStartProcessDoc doc)
		{
			// Each call makes a fresh entry for the base navigation to fill; when there is no
			// child, the out value is null.
			var doc1 = new AutoStartProcessDoc();
			if (GetFirstChild(doc1))
			{
				doc = doc1;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext(AutoStartProcessDoc doc, out AutoStartProcessDoc nextDoc)
		{
			var doc1 = new AutoStartProcessDoc();
			if (GetNextChild(doc,doc1))
			{
				nextDoc = doc1;
				return true;
			}
			nextDoc = null;
			return false;
		}

		public bool GetNext(ref AutoStartProcessDoc doc)
		{
			// Passing doc both in and out lets a loop step a single variable, as in for (ok =
			// GetFirst(out d); ok; ok = GetNext(ref d)). After the last child, doc becomes null.
			return GetNext(doc, out doc);
		}

		public bool GetPrev(AutoStartProcessDoc doc, out AutoStartProcessDoc prevDoc)
		{
			var doc1 = new AutoStartProcessDoc();
			if (GetPrevChild(doc, doc1))
			{
				prevDoc = doc1;
				return true;
			}
			prevDoc = null;
			return false;
		}

		public bool GetPrev(ref AutoStartProcessDoc doc)
		{
			// This steps in place the same way as GetNext(ref), but moves backwards; before the
			// first child, doc becomes null.
			return GetPrev(doc, out doc);
		}

		protected override XMLTag EleTag { get { return TAG_ID; } }

		public int Count
		{
			get { return GetChildCount(); }
		}
	}

	public class AutoStartProcessDoc : XactDoc
	{
		internal static readonly XMLTag TAG_ID		= XMLTagStrings.GetTag("AUTO_START_PROC_DOC");
		internal static readonly XMLTag ATTR_PATH	= XMLTagStrings.GetTag("path");
		internal static readonly XMLTag ATTR_ARGUMENTS = XMLTagStrings.GetTag("arguments");
		internal static readonly XMLTag ATTR_NUM_INSTANCES = XMLTagStrings.GetTag("numInstances");

		public AutoStartProcessDoc() : base(TAG_ID) { }
		public AutoStartProcessDoc(AutoStartProcessDoc peer) : base(peer) { }

		public AutoStartProcessDoc(XactDoc parent) : base(parent, TAG_ID) { }

		public void Assign(AutoStartProcessDoc peer)
		{
			base.Assign(peer);
		}

		protected override XMLTag EleTag { get { return TAG_ID; } }

		public string RelativeProcessPath
		{
			get
			{
				return ReadString(ATTR_PATH);
			}
			set
			{
				Write(ATTR_PATH, value);
			}
		}

		public string ProcessArguments
		{
			get
			{
				return ReadString(ATTR_ARGUMENTS);
			}
			set
			{
				Write(ATTR_ARGUMENTS, value);
			}
		}

		public int NumberOfInstances
		{
			get
			{
				return ReadInt(ATTR_NUM_INSTANCES);
			}
			set
			{
				Write(ATTR_NUM_INSTANCES, value);
			}
		}
	}
}
