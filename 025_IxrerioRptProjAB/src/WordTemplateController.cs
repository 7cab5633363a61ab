using System;
using System.IO;
using Core.Data;
using Word = Microsoft.Office.Interop.Word;
using Ixrerio.Busi;

namespace Ixrerio.Rpt.ProjAB
{
	public class WordTemplateController: IOfficeTemplateController
	{
		const string WORD_INSTRUCTIONS_TEMPLATE_NAME = "IXRERIO WORD MODULE.dot";

		Word.Application _wordApp;

		public event EventHandler AppClosed;

		public bool InsertTokenPlaceholder(string tokenName, out string reason)
		{
			reason = string.Empty;
			var result = false;

			try
			{
				_wordApp.Selection.TypeText(OfficeBusi.BuildTokenPlaceholder(tokenName));
				result = true;
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				reason = Ixrerio.Data.Res.RS.OFFICE_TOKEN_INSERTION_FAILURE;
			}

			return result;
		}

		/// <summary>
		/// Closing the last open document quits Word without saving and raises AppClosed.
		/// </summary>
		private void _wordApp_DocumentBeforeClose(Word.Document Doc, ref bool Cancel)
		{
			if (_wordApp.Documents.Count <= 1)
			{
				object Nil = false;
				object msoFalse = Word.WdOriginalFormat.wdOriginalDocumentFormat;
				object todo = false;
				_wordApp.Quit(ref Nil, ref msoFalse, ref todo);

				var del = AppClosed;
				if (del != null) del.Invoke(this, new EventArgs());
			}
		}

		private void _wordApp_DocumentOpen(Word.Document Doc)
		{
			ReplaceOldStyleTokens(Doc);
		}

		static void OpenInstructionsTemplate(Word.Application wordApp, object visible)
		{
			var path = Path.Combine(Paths.OfficeTemplatesPath, WORD_INSTRUCTIONS_TEMPLATE_NAME);

			object filename = path;
			object readOnly = true;
			object MissingObj = System.Reflection.Missing.Value;
			object Nil = false;

			if (File.Exists(filename as string))
			{
				try
				{
					wordApp.Documents.Open(ref filename, ref Nil, ref readOnly, ref Nil, ref MissingObj, ref MissingObj,
					                       ref MissingObj, ref MissingObj, ref MissingObj, ref MissingObj, ref MissingObj,
					                       ref visible, ref MissingObj, ref MissingObj, ref MissingObj, ref MissingObj);
				}
				catch (System.Runtime.InteropServices.COMException ex)
				{
					//We're finished here - but we need to do something with Err
					//At least log it...That will help us find issues late if any
					Log.WriteLog(string.Format("COM error {1} opening blank Word File: {0}", ex.Message, ex.ErrorCode));
				}
			}
			else
			{
				try
				{
					AddBlankDocument(wordApp, (bool)visible);
				}
				catch (System.Runtime.InteropServices.COMException ex)
				{
					//We're finished here - but we need to do something with Err
					//At least log it...That will help us find issues late if any
					Log.WriteLog(string.Format("COM error {1} opening blank Word File: {0}", ex.Message, ex.ErrorCode));
				}
			}
		}

		static void AddBlankDocument(Word.Application wordApp, bool visible)
		{
			object docType = "normal.dot";
			object newTemplate = false;
			object docTypeObj = 0;
			object visibleObj = visible;

			wordApp.Documents.Add(ref docType, ref newTemplate, ref docTypeObj, ref visibleObj);
		}

		/// <summary>
		/// Turns fields whose OLE class starts with an old data-server prefix into token
		/// placeholders. The placeholder is typed just before the field code, and then the field is
		/// removed.
		/// </summary>
		void ReplaceOldStyleTokens(Word.Document wordDoc)
		{
			var sel = _wordApp.Selection;

			var fieldCnt = wordDoc.Fields.Count;
			for (int i = 1; i <= fieldCnt; i++)
			{
				Word.Field fld = wordDoc.Fields[i];
				Word.OLEFormat olef = fld.OLEFormat;

				if (olef != null && olef.ClassType != null)
				{
					var fldClass = olef.ClassType;

					if (fldClass.StartsWith("Fendanex.DataServer") || fldClass.StartsWith("Ixrerio.DataServer"))
					{
						var tokenName = WordBusi.GetTokenNameFromFieldLabel(olef.Label);

						//Move the selection, insert a token placeholder string at that point, and delete the field preceding it
						sel.Start = fld.Code.Start - 1;
						string errorReason;
						if (InsertTokenPlaceholder(tokenName, out errorReason))
						{
							fld.Delete();
						}

						//Note: don't go forward from i now, since the fields count has decreased
						i = i - 1;
						fieldCnt = fieldCnt - 1;
					}
				}
			}

			//Put the selection back at the start
			sel.Start = 0;
			sel.End = 0;
		}
	}
}
