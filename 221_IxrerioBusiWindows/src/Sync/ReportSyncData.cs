/*
 * Holds the state that one ReportSync run passes between its steps: the local template maps for
 * each instance and merged, the server map, the per-instance delete sets, the download set and the
 * two zips to import. Each getter creates an empty collection or zip on first read, so readers
 * never get null. Assigning null through a setter makes the next read create a fresh empty one.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys.Zip;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.Busi.Windows.Sync
{
	public class ReportSyncData
	{
		#region Data Members
		private Dictionary<string, ReportTemplateDocSyncItem> _baseInstanceMap;
		private Dictionary<string, ReportTemplateDocSyncItem> _instanceSpecificMap;
		/// <summary>
		/// The merge of the two maps above, exposed as LocalReportsMap.
		/// </summary>
		private Dictionary<string, ReportTemplateDocSyncItem> _mergedLocalMap;
		private Dictionary<string, ReportTemplateData> _serverReportsMap;
		private HashSet<string> _baseInstanceDeleteTemplates;
		private HashSet<string> _instanceSpecificDeleteTemplates;
		/// <summary>
		/// Names to download; its contents become the name list of the download request.
		/// </summary>
		private HashSet<string> _syncTemplates;
		/// <summary>
		/// Set by ProcessImportBytes; before that, the getter returns a new empty zip.
		/// </summary>
		private XactZip _rptTmpsImportZip;
		private XactZip _rptTmpDocsImportZip;
		#endregion

		#region Properties
		public Dictionary<string, ReportTemplateDocSyncItem> BaseInstanceMap
		{
			get { return _baseInstanceMap ?? (_baseInstanceMap = new Dictionary<string, ReportTemplateDocSyncItem>()); }
			set { _baseInstanceMap = value; }
		}

		public Dictionary<string, ReportTemplateDocSyncItem> InstanceSpecificMap
		{
			get { return _instanceSpecificMap ?? (_instanceSpecificMap = new Dictionary<string, ReportTemplateDocSyncItem>()); }
			set { _instanceSpecificMap = value; }
		}

		public Dictionary<string, ReportTemplateDocSyncItem> LocalReportsMap
		{
			get { return _mergedLocalMap ?? (_mergedLocalMap = new Dictionary<string, ReportTemplateDocSyncItem>()); }
			set { _mergedLocalMap = value; }
		}

		public Dictionary<string, ReportTemplateData> ServerReportsMap
		{
			get { return _serverReportsMap ?? (_serverReportsMap = new Dictionary<string, ReportTemplateData>()); }
			set { _serverReportsMap = value; }
		}

		public HashSet<string> BaseInstanceDeleteTemplates
		{
			get { return _baseInstanceDeleteTemplates ?? (_baseInstanceDeleteTemplates = new HashSet<string>()); }
			set { _baseInstanceDeleteTemplates = value; }
		}

		public HashSet<string> InstanceSpecificDeleteTemplates
		{
			get { return _instanceSpecificDeleteTemplates ?? (_instanceSpecificDeleteTemplates = new HashSet<string>()); }
			set { _instanceSpecificDeleteTemplates = value; }
		}

		public HashSet<string> SyncTemplates
		{
			get { return _syncTemplates ?? (_syncTemplates = new HashSet<string>()); }
			set { _syncTemplates = value; }
		}

		public XactZip RptTmpsImportZip
		{
			get { return _rptTmpsImportZip ?? (_rptTmpsImportZip = new XactZip()); }
			set { _rptTmpsImportZip = value; }
		}

		public XactZip RptTmpDocsImportZip
		{
			get { return _rptTmpDocsImportZip ?? (_rptTmpDocsImportZip = new XactZip()); }
			set { _rptTmpDocsImportZip = value; }
		}
		#endregion
	}
}
