/*
 * Serves a fixed, in-memory catalogue of JSON custom form templates in place of a real store.
 * GetCustomFormJsonRecordById finds a metadata entry by exact Id, copies its names into a new
 * record, picks the settings object, gets the JSON text through GetJsonDocById and then
 * deserializes that text into a template. GetSelectionItems projects the same metadata list into
 * selection items, but only for the "FD" profile. The three static fields are shared by every
 * call: allMetadata drives both lookups, and the two settings objects are handed out on records.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.CustomForms.Json;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Busi.EstimateData
{
	public static partial class RemoveMe_CustomFormsCacheStub
	{
		/// <summary>
		/// With Ignore, JSON properties that have no matching member on JsonFormTemplate are
		/// skipped during deserialization instead of raising an error.
		/// </summary>
		private static readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings
		{
			MissingMemberHandling = MissingMemberHandling.Ignore
		};

		/// <summary>
		/// Default settings attached to every record built by GetCustomFormJsonRecordById, allowing
		/// one form (MaxAllowed = 1).
		/// </summary>
		private static CustomFormSettings settings = new CustomFormSettings
		{
			CanPrint = true,
			CanUpload = true,
			MaxAllowed = 1
		};

		/// <summary>
		/// Alternate settings that allow up to four forms, used only for the record whose template
		/// id equals formId2.
		/// </summary>
		private static CustomFormSettings settings2 = new CustomFormSettings
		{
			CanPrint = true,
			CanUpload = true,
			MaxAllowed = 4
		};

		/// <summary>
		/// The catalogue behind both public methods. Each entry uses the same value for Id and
		/// ActiveVersionId. List order becomes the order of the selection items, and on duplicate
		/// Ids the first match wins in the lookup.
		/// </summary>
		private static List<JsonFormMetaData> allMetadata = new List<JsonFormMetaData>
		{
			new JsonFormMetaData
			{
				// This entry's Id is resolved by GetJsonDocById like every other. Any id that
				// matches no case there gets _jsonForm0.
				ActiveVersionId="JSON_TEST_BadJson",
				Id="JSON_TEST_BadJson",
				Name=new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Bad Data" }
					}
				},
				Description=new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Bad Data Description" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c0ee004fafbca0001ebb0ab",
				Id = "5c0ee004fafbca0001ebb0ab",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Question/Expression" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Question/Expression - Uses new Header Control" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c0ee333fafbca0001ebb0ad",
				Id = "5c0ee333fafbca0001ebb0ad",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Image Attach and Languages in English" },
						{ "es-MX", "JSON Test Image Attach and Languages in Spanish" },
						{ "fr-CA", "JSON Test Image Attach and Languages in French" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "In English: Allows for testing the Attach Image control and verify it handles changing languages appropriately" },
						{ "es-MX", "In Spanish: Allows for testing the Attach Image control and verify it handles changing languages appropriately" },
						{ "fr-CA", "In French: Allows for testing the Attach Image control and verify it handles changing languages appropriately" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c0ee29dd3cec50001a4d161",
				Id = "5c0ee29dd3cec50001a4d161",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Calculation Expressions" },
						{ "es-MX", "JSON Test Calculation Expressions Spanish" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "Tests calculation expressions" },
						{ "es-MX", "Tests calculation expressions Spanish" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c0ee5d9fafbca0001ebb0b1",
				Id = "5c0ee5d9fafbca0001ebb0b1",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Duplicate Section" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Duplicate Section" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c0eee31fafbca0001ebb0b7",
				Id = "5c0eee31fafbca0001ebb0b7",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Load Test and Show/Hide Action" },
						{ "es-MX", "JSON Load Test and Show/Hide Action in Spanish" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Load Test and Show/Hide Action" },
						{ "es-MX", "JSON Load Test and Show/Hide Action in Spanish" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c0eec32d3cec50001a4d163",
				Id = "5c0eec32d3cec50001a4d163",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Required Questions" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Required Questions" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c0ee6aefafbca0001ebb0b3",
				Id = "5c0ee6aefafbca0001ebb0b3",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Selection Options" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Selection Options: This has null for the Name property on options with isSelection or isOther to match how formbuilder will pass these moving forward (11/12/2018)" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c1f122d30138a000145725e",
				Id = "5c1f122d30138a000145725e",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Binding to Estimate Data - With selection questions" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "USE ONLY IN FEMA FLOOD PROJECT: Tests Binding to Estimate Data (as far as we are able with the tokens defined).\nSome information must be entered using the Preliminary Xml Custom Form" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c1f122d30138a000145aaaa",
				Id = "5c1f122d30138a000145aaaa",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test Date Simple" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "USE ONLY IN FEMA FLOOD PROJECT" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c1f122d30138a000145aaab",
				Id = "5c1f122d30138a000145aaab",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test TextBox only" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "Has multiple sections and one or more textboxes in each section" }
					}
				}
			},
			new JsonFormMetaData
			{
				ActiveVersionId = "5c5381e3abeb840001c84556",
				Id = "5c5381e3abeb840001c84556",
				Name = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "JSON Test: Torsarix Roof Assessment - Hail and Wind Damage" }
					}
				},
				Description = new TranslatableText
				{
					Translations = new Dictionary<string, string>
					{
						{ "en-US", "Field roof claim assessment form" }
					}
				}
			}
		};

		/// <summary>
		/// Returns null when no metadata entry has this template id. Otherwise it returns a record
		/// whose Template is filled only if the JSON text deserializes.
		/// </summary>
		public static CustomFormJsonRecord GetCustomFormJsonRecordById(string versionId, string formTemplateId)
		{
			// Ids are compared with ordinal string equality, so case matters. A null or unknown id
			// matches nothing and leads to the null return below.
			var md = allMetadata.FirstOrDefault(m => m.Id == formTemplateId);
			if (md == null)
			{
				return null;
			}

			// TemplateId and VersionId both take the metadata Id. JsonDoc is fetched before
			// deserialization because the try block below parses that stored text.
			var record = new CustomFormJsonRecord
			{
				TemplateId = md.Id,
				VersionId = md.Id,
				Name = md.Name,
				Description = md.Description,
				PublishedOn = new XWDateTime(true),
				Settings = settings,
				JsonDoc = GetJsonDocById(md.Id),
				Metadata = md
			};

			// The formId2 override runs after the initializer, so that one record ends up with
			// settings2 (MaxAllowed 4) instead of the default.
			if (formTemplateId == formId2)
			{
				record.Settings = settings2;
			}
			try
			{
				// Deserialization runs last, so every other field is already set even if this line
				// throws.
				record.Template = JsonConvert.DeserializeObject<JsonFormTemplate>(record.JsonDoc, serializerSettings);
				return record;
			}
			catch (System.Exception e)
			{
				// On a parse failure the exception is logged and the record is still returned with
				// Template left unset. Callers must therefore check Template rather than rely on a
				// null record.
				Log.LogException(e);
				return record;
			}
		}

		/// <summary>
		/// Maps a template id to its JSON text. An id with no matching case falls through to
		/// _jsonForm0.
		/// </summary>
		private static string GetJsonDocById(string id)
		{
			switch (id)
			{
				case formId1:
					return _jsonForm1;
				case formId2:
					return _jsonForm2;
				case formId3:
					return _jsonForm3;
				case formId4:
					return _jsonForm4;
				case formId5:
					return _jsonForm5;
				case formId6:
					return _jsonForm6;
				case formId7:
					return _jsonForm7;
				case formId8:
					return _jsonForm8;
				case formId9:
					return _jsonForm9;
				case formId10:
					return _jsonForm10;
				case formId11:
					return _jsonForm11;
				default:
					return _jsonForm0;
			}
		}

		public static List<CustomFormJsonSelectionItem> GetSelectionItems(string profile)
		{
			// The match is exact and case-sensitive. Any other profile, including null, gets a new
			// empty list.
			if (profile != "FD")
			{
				return new List<CustomFormJsonSelectionItem>();
			}

			// One item per metadata entry, in catalogue order. Items carry only the catalogue
			// fields, not Settings, JsonDoc or a parsed Template.
			return allMetadata.Select(metadata => new CustomFormJsonSelectionItem
			{
				TemplateId = metadata.Id,
				VersionId = metadata.Id,
				Name = metadata.Name,
				Description = metadata.Description,
				PublishedOn = new XWDateTime(true),
				Metadata = metadata
			}).ToList();
		}
	}
}
