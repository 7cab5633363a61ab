/*
 * Pairs a form document with its settings. Both are set by the constructor and cannot change
 * afterwards.
 */
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.Forms
{
	public class FormOnEstimateBasicRecord : IFormOnEstimateBasicRecord
	{
		public FormOnEstimateBasicRecord( IFormDoc doc, IFormSettings settings )
		{
			Doc = doc;
			Settings = settings;
		}

		public IFormSettings Settings { get; }
		public IFormDoc Doc { get; }
	}
}
