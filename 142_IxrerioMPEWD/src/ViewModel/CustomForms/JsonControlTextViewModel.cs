/*
 * Passes a text control's Answer straight through to its model and exposes whether the field is
 * multi-line; change notices for Answer go out through CallOnChangeForAnswer.
 */
using Core.Sys.NoRes;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
	public class JsonControlTextViewModel : JsonControlBaseViewModel
	{
		private readonly JsonControlTextModel _textModel;

		public JsonControlTextViewModel([NotNull]JsonControlTextModel model, JsonGroupViewModel parentGroup, EstData estData) : base(model, parentGroup, estData)
		{
			_textModel = model;
		}

		public string Answer
		{
			get { return _textModel.Answer; }
			set
			{
				// Ordinal string comparison, so the model is written only when the text actually
				// differs.
				if (_textModel.Answer != value)
				{
					_textModel.Answer = value;
				}
			}
		}

		public bool IsMultiLine => _textModel.IsMultiLine;

		internal override void CallOnChangeForAnswer()
		{
			OnChange(nameof(Answer));
		}
	}
}
