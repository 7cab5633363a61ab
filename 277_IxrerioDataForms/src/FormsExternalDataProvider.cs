/*
 * Answers a form's requests for external data tokens by reading values out of the estimate
 * document. GetResponseFromData maps a token to an estimate path and reads the value as a string.
 * The typed getters then turn that string into a double, bool, date or plain string, or report why
 * they could not. The document is fetched through the supplied delegate on every lookup, so each
 * call sees the estimate as it is at that moment.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Claims.Services.FormBuilder.Data.Enums;
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using VALDANOR.Forms.Busi;
using VALDANOR.Forms.Busi.ExternalData;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.Busi.FormActions.Models;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Forms.Old;

namespace Ixrerio.Data.Forms
{
	public class FormsExternalDataProvider : IExternalFormDataProvider
	{
		/// <summary>
		/// Stored dates are parsed with en-US conventions rather than the current culture.
		/// </summary>
		static readonly System.Globalization.CultureInfo _dateStorageCulture = 
			new CultureInfo("en-US");
		
		private readonly Func<XactDoc> _getEstimateXactDoc;

		public FormsExternalDataProvider(Func<XactDoc> getEstimateXactDoc)
		{
			_getEstimateXactDoc = getEstimateXactDoc;
		}

		public ExternalDataResponse GetDouble(string token)
		{
			ExternalDataResponse response = GetResponseFromData(token, QuestionType.Double);

			if (response.Result == ExternalDataResult.CalculationTokenNotRecognized)
			{
				return response;
			}

			// A Nil result that carries a ReturnValueWhenNull fallback is not returned here. The
			// fallback is parsed below, and the Result stays Nil.
			if (response.Result == ExternalDataResult.Nil
				&& response.StringValue == null)
			{
				return new ExternalDataResponse { Result = ExternalDataResult.Nil };
			}

			double value;
			// Parsing uses the invariant culture and allows thousands separators, so "1,234.5"
			// yields 1234.5.
			if (!Double.TryParse(response.StringValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
			{
				return new ExternalDataResponse { Result = ExternalDataResult.InvalidData };
			}
			else
			{
				return new ExternalDataResponse { Result = response.Result, DoubleValue = value };
			}
		}

		public ExternalDataResponse GetString(string token)
		{
			ExternalDataResponse response = GetResponseFromData(token, QuestionType.String);

			// Any non-Success result, including Nil with its fallback string, is passed through
			// unchanged.
			if (response.Result != ExternalDataResult.Success)
			{
				return response;
			}
			else
			{
				return new ExternalDataResponse { Result = response.Result, StringValue = response.StringValue };
			}
		}

		public ExternalDataResponse GetBool(string token)
		{
			ExternalDataResponse response = GetResponseFromData(token, QuestionType.Bool);

			if (response.Result == ExternalDataResult.CalculationTokenNotRecognized)
			{
				return response;
			}

			if (response.Result == ExternalDataResult.Nil
				&& response.StringValue == null)
			{
				return new ExternalDataResponse { Result = ExternalDataResult.Nil };
			}

			// Only the exact strings "1" and "0" are accepted; "true" or "yes" gives InvalidData.
			if (response.StringValue != "1" && response.StringValue != "0")
			{
				return new ExternalDataResponse { Result = ExternalDataResult.InvalidData };
			}
			else
			{
				return new ExternalDataResponse { Result = response.Result, BoolValue = response.StringValue == "1" };
			}
		}

		public ExternalDataResponse GetDate(string token, FormatType format, string timeZone)
		{
			ExternalDataResponse response = GetResponseFromData(token, QuestionType.Date);

			if (response.Result == ExternalDataResult.CalculationTokenNotRecognized)
			{
				return response;
			}

			if (response.Result == ExternalDataResult.Nil
				&& response.StringValue == null)
			{
				return new ExternalDataResponse { Result = ExternalDataResult.Nil };
			}

			DateTime value;
			if (!DateTime.TryParse(response.StringValue, _dateStorageCulture, DateTimeStyles.None, out value))
			{
				return new ExternalDataResponse { Result = ExternalDataResult.InvalidData };
			}

			if (format == FormatType.Epoch)
			{
				// For Epoch the value is always converted to UTC. An Unspecified kind is treated
				// as local time by ToUniversalTime.
				return new ExternalDataResponse { Result = response.Result, DateTimeValue = value.ToUniversalTime() };
			}
			else
			{
				// Local values become UTC and are then shifted into the requested display time
				// zone. Unspecified values skip both steps and are taken as already in display
				// time.
				if (value.Kind == DateTimeKind.Local)
				{
					value = value.ToUniversalTime();
				}

				if (value.Kind == DateTimeKind.Utc)
				{
					value = DateHelpers.ConvertUTCToDisplay(value, timeZone).Value;
				}

				DateTime formattedValue = DateHelpers.GetFormattedDateOnlyValue(value, format);
				return new ExternalDataResponse { Result = response.Result, DateTimeValue = formattedValue };
			}
		}

		private ExternalDataResponse GetResponseFromData(string token, QuestionType questionType)
		{
			if (!EstDataPath.PathByTokenLookup.ContainsKey(token))
			{
				return new ExternalDataResponse { Result = ExternalDataResult.CalculationTokenNotRecognized };
			}

			EstPath pathSpec = EstDataPath.PathByTokenLookup[token];		
			string value = null;

			var doc = _getEstimateXactDoc.Invoke().GetDOM();
			// A null DOM is treated like an empty value, so the token resolves to Nil with the
			// path's fallback.
			value = doc != null ? EstPathInterface.GetValueFromDoc(doc, pathSpec.Path, questionType, false) : null;

			if (string.IsNullOrEmpty(value))
			{
				return new ExternalDataResponse { Result = ExternalDataResult.Nil, StringValue = pathSpec.ReturnValueWhenNull };
			}
			else
			{
				return new ExternalDataResponse { Result = ExternalDataResult.Success, StringValue = value };
			}
		}
	}
	
}
