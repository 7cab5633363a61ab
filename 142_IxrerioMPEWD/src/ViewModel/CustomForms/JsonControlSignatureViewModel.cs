/*
 * Presents a signature control's answer, which the model stores as a byte array, as a list of
 * bytes for binding, and offers a command that clears the signature and then revalidates it.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
	public class JsonControlSignatureViewModel : JsonControlBaseViewModel
	{
		private readonly JsonControlSignatureModel _signatureModel;

		public JsonControlSignatureViewModel([NotNull]JsonControlSignatureModel model, JsonGroupViewModel parentGroup, EstData estData) : base(model, parentGroup, estData)
		{
			_signatureModel = model;
			ClearSignatureCommand = new RelayCommand(ClearSignature);
		}

		private void ClearSignature()
		{
			Answer = null;
			ValidateAnswer();
		}

		public RelayCommandBase ClearSignatureCommand { get; }

		/// <summary>
		/// Each get copies the model's array into a new list, so editing the returned list leaves
		/// the model unchanged. To change the model, assign Answer. Null passes through unchanged
		/// in both directions.
		/// </summary>
		public List<byte> Answer
		{
			get
			{
				var answer = _signatureModel.Answer;
				return answer?.ToList();
			}
			set { _signatureModel.Answer = value?.ToArray(); }
		}

		internal override void CallOnChangeForAnswer()
		{
			OnChange(nameof(Answer));
		}
	}
}
