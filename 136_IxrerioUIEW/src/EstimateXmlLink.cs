/*
 * Builds a tab-strip link that saves the estimate to a temporary .xml file and opens it with the
 * shell's default program for that extension.
 */
using System.IO;

using Core.Sys.Windows;
using Core.UI;
using System.Diagnostics;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.EW
{
	public class EstimateXmlLink
	{
		public static TabStripLink MakeLink(EstimateDoc estimateDoc)
		{
			return new TabStripLink
			{
				Text = "view estimate xml",
				Command = new RelayCommand(() => ViewXml(estimateDoc))
			};
		}
		
		private static void ViewXml(EstimateDoc estimateDoc)
		{
			// GetTempFileName creates an empty .tmp file, and changing the extension yields a
			// different path, so the .tmp file remains on disk.
			var xmlPath = Path.ChangeExtension(Path.GetTempFileName(), "xml");
			estimateDoc.Save(xmlPath, false);
			Process.Start(xmlPath);
		}
	}
}
