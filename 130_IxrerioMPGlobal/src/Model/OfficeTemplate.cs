/*
 * Fills the selected Office templates with data from one estimate and hands back the resulting zip
 * bytes, either written to a stream or loaded into an XactZip. Both public methods share
 * GetReplacedTemplatesBytes, which opens the estimate under the given profile through the
 * inherited _state and then runs the replacer over key lists built from the selected templates.
 * Failures surface as exceptions, not through the callbacks, and both methods run synchronously
 * and call onComplete before returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.MP.Global.Model
{
	public class OfficeTemplate : OfficeTemplateBase
	{
		public override void GetReplacedTemplatesZipAndSaveAsync(string estimate, string profile, [NotNull] IEnumerable<TemplateItem> selectedTemplates, [NotNull] Stream stream, Action<bool> onComplete)
		{
			// An exception from here propagates before anything is written, before onComplete is
			// called and before the stream is closed.
			byte[] result = GetReplacedTemplatesBytes(estimate, profile, selectedTemplates);
			
			int count = result.Length;
			stream.Write(result, 0, count);
			
			if (onComplete != null)
			{
				onComplete(true);
			}
			
			stream.Close();
			stream.Dispose();
		}
		
		public override void GetReplacedTemplatesZipAsync(string estimate, string profile, IEnumerable<TemplateItem> selectedTemplates, Action<XactZip> onComplete)
		{
			byte[] result = GetReplacedTemplatesBytes(estimate, profile, selectedTemplates);
			string _;
			var xactZip = new XactZip();
			
			// The load message is discarded, so a failed load reaches the caller only as a null
			// zip.
			onComplete(xactZip.Load(result, out _) ? xactZip : null);
		}

		private byte[] GetReplacedTemplatesBytes(string estimate, string profile, IEnumerable<TemplateItem> selectedTemplates)
		{
			string text;
			IXm8Tables xm8Tables = _state.Xm8Tables;
			IEstimate estimate2 = xm8Tables.Estimate;
			var estData = new EstData(_state);
			
			// Loads the estimate into estData, which the replacer reads below; a false result
			// carries its reason in text.
			if (!estimate2.SelectDoc(profile, estimate, estData, true, out text))
			{
				throw new Exception(text);
			}
			
			List<ProfileDataKey> keyList;
			List<GlobalProfileDataKey> keyList2;
			GetKeyLists(selectedTemplates, out keyList, out keyList2);
			var templateCollectionReplacer = new TemplateCollectionReplacer(estData, xm8Tables.ProfileData, xm8Tables.GlobalProfileData);
			// The text variable carries out the replacement errors, so any non-empty value after this
			// call is treated as failure.
			byte[] result = templateCollectionReplacer.ReplaceCollection(keyList, keyList2, out text);
			
			if (!string.IsNullOrEmpty(text))
			{
				throw new Exception(text);
			}
			
			return result;
		}
		
		#region * Constructors *
		
		public OfficeTemplate() : base() { }
		
		#endregion
	}
}
