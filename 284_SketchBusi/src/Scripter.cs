/*
 * Holds the tables a script compile is checked against, which are legal master object types,
 * master data templates and master associations, all looked up by upper-cased names. It also runs
 * the compile that fills the shared Global, Filters, Output and Functions objects. Compile adds
 * the current engine version to the defines and hands this instance and those four objects to a
 * new ScripterCompiler. It then copies back the script version, the minimum engine version and
 * both potential display-text sets. Only Compile sets those display-text properties, so the
 * GetPotential...DisplayTexts methods need Compile to have run first. The static pair turns choice
 * lists into a "NAME:desc;" string and parses it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Sketch.Busi
{
	public class Scripter
	{
		public int ScriptVersion { get; private set; }
		public int MinEngineVersion { get; private set; }
		public int CurrentEngineVersion { get; set; }
		public bool SyntaxCheckOnCompile { get; set; }

		/// <summary>
		/// Types are stored upper-cased so lookups ignore case, and adding the same type again has
		/// no effect.
		/// </summary>
		readonly HashSet<string> _masterTypes = new HashSet<string>();
		/// <summary>
		/// Created on the first SetMasterAssociation call, so GetMasterAssociations returns null
		/// until then.
		/// </summary>
		Dictionary<string, long> _associations;
		readonly ScripterDataTemplate _masterDataTemplate = new ScripterDataTemplate();

		public ScripterPotentialDisplayTexts PotentialQuestionDisplayTexts { get; private set; }
		public ScripterPotentialDisplayTexts PotentialDropDownDisplayTexts { get; private set; }

		internal ScripterCompilerGlobal Global { get; } = new ScripterCompilerGlobal();

		internal ScripterCompilerFilters Filters { get; } = new ScripterCompilerFilters();

		internal ScripterCompilerOutput Output { get; } = new ScripterCompilerOutput();

		internal ScripterCompilerFunctions Functions { get; } = new ScripterCompilerFunctions();


		public void AddMasterObjectType(string type)
		{
			_masterTypes.Add(type.ToUpper());
		}

		public bool MasterObjectTypeIsLegal(string type)
		{
			return _masterTypes.Contains(type.ToUpper());
		}

		internal ICollection<string> GetMasterObjectTypes()
		{
			return _masterTypes;
		}

		public void AddMasterDataTemplate(string type, ICollection<string> keyElementTypes, ICollection<string> nonKeyElementTypes)
		{
			_masterDataTemplate.Add(type, keyElementTypes, nonKeyElementTypes);
		}

		internal bool MasterDataTypeIsLegal(string dataType)
		{
			return _masterDataTemplate.ContainsKey(dataType.ToUpper());
		}

		internal bool MasterDataElementTypeIsLegal(string dataType, string elementType)
		{
			// An unknown data type gives false rather than throwing.
			if (!_masterDataTemplate.TryGetValue(dataType.ToUpper(), out ScripterDataTemplateAllowedTags tags))
			{
				return false;
			}

			elementType = elementType.ToUpper();
			// An element is legal if it is either a key or a non-key element of that data type.
			return tags.Keys.Contains(elementType) || tags.NonKeys.Contains(elementType);
		}

		internal ICollection<string> GetKeyElementTypes(string dataType)
		{
			// Gives null, not an empty collection, for an unknown data type.
			return _masterDataTemplate.TryGetValue(dataType.ToUpper(), out ScripterDataTemplateAllowedTags tags)
				? tags.Keys
				: null;
		}

		public void SetMasterAssociation(long parentID, string relationship)
		{
			if (_associations == null)
			{
				_associations = new Dictionary<string, long>();
			}

			// Dictionary.Add throws ArgumentException if the same relationship, in any letter
			// case, is set twice.
			_associations.Add(relationship.ToUpper(), parentID);
		}

		internal long GetMasterAssociatedParent(string relationship)
		{
			if (_associations == null)
			{
				return -1;
			}

			return _associations.TryGetValue(relationship.ToUpper(), out long id) ? id : -1;
		}

		internal Dictionary<string, long> GetMasterAssociations()
		{
			return _associations;
		}

		public ICollection<string> GetPotentialQuestionDisplayTexts(string culture = "")
		{
			return PotentialQuestionDisplayTexts.GetPotentialDisplayTexts(culture);
		}

		public ICollection<string> GetPotentialDropDownDisplayTexts(string culture = "")
		{
			return PotentialDropDownDisplayTexts.GetPotentialDisplayTexts(culture);
		}

		/// <summary>
		/// Walks only filters whose applies-to cache matches any of the given types, or every
		/// filter when types is null. The result is the deepest question nesting minus one. For
		/// example, a filter holding a question that holds another question gives a depth of 2 and
		/// returns 1. A filter with no questions gives 0 and returns -1.
		/// </summary>
		public int GetHighestPotentialIndentLevel(ICollection<string> types = null)
		{
			var depth = 0;
			foreach (var filter in Filters)
			{
				if (filter == null)
				{
					continue;
				}
				
				if (types == null || filter.AnyInAppliesToCache(types))
				{
					var thisDepth = WalkChildrenForQuestionDepth(filter);
					if (thisDepth > depth)
					{
						depth = thisDepth;
					}
				}
			}

			return depth - 1;
		}

		/// <summary>
		/// Counts only ScripterCompilerQuestion levels along the deepest branch. Other objects pass
		/// through without adding depth, and null children are skipped.
		/// </summary>
		int WalkChildrenForQuestionDepth(ScripterCompilerObject compilerObj)
		{
			int num = compilerObj.NumChildren;
			int depth = 0;

			for (int i = 0; i < num; i++)
			{
				ScripterCompilerObject obj = compilerObj.GetNthObject(i);
				if (obj == null)
				{
					continue;
				}
				
				int thisDepth;
				if (obj is ScripterCompilerQuestion)
				{
					thisDepth = WalkChildrenForQuestionDepth(obj) + 1;
				}
				else
				{
					thisDepth = WalkChildrenForQuestionDepth(obj);
				}

				if (thisDepth > depth)
				{
					depth = thisDepth;
				}
			}

			return depth;
		}

		public ScripterErrors Compile(string source, Stream stream, Dictionary<string, object> defines = null)
		{
			ScripterErrors errs;
			// Disposing the StreamReader also closes the caller's stream.
			using (var reader = new StreamReader(stream))
			{
				if (defines == null)
				{
					defines = new Dictionary<string, object>();
				}
				// This writes into the caller's dictionary. If that dictionary already holds
				// ENGINEVERSION, for example when one dictionary is reused for a second Compile,
				// the call throws ArgumentException.
				defines.Add("ENGINEVERSION", CurrentEngineVersion);
				var compiler = new ScripterCompiler(this, defines);
				compiler.Compile(source, reader, out errs, Global, Filters, Output, Functions);
				ScriptVersion = compiler.ScriptVersion;
				MinEngineVersion = compiler.MinEngineVersion;
				PotentialQuestionDisplayTexts = compiler.PotentialQuestionDisplayTexts;
				PotentialDropDownDisplayTexts = compiler.PotentialDropDownDisplayTexts;
			}
			return errs;
		}

		/// <summary>
		/// Fails on a null tuple, or on a null name or description, or on any name, description or
		/// default that contains ';' or ':'. On failure serializedString stays empty. Names and the
		/// default are upper-cased but descriptions are not. For example,
		/// [("a","Apple"),("b","Banana")] with default "b" gives "A:Apple;B:Banana;B".
		/// </summary>
		public static bool SerializeChoices(List<Tuple<string, string>> nameDescPairs, string defaultChoice, out string serializedString)
		{
			serializedString = "";
			var sb = new StringBuilder();

			foreach (var tuple in nameDescPairs)
			{
				if (tuple == null)
				{
					return false;
				}

				string name = tuple.Item1;
				string desc = tuple.Item2;

				if (name == null || name.Contains(ChoicesSep) || name.Contains(ChoiceNameAndDescSplit))
				{
					return false;
				}

				if (desc == null || desc.Contains(ChoicesSep) || desc.Contains(ChoiceNameAndDescSplit))
				{
					return false;
				}

				sb.Append(name.ToUpper());
				sb.Append(ChoiceNameAndDescSplit);
				sb.Append(desc);
				sb.Append(ChoicesSep);
			}

			if (defaultChoice != null)
			{
				if (defaultChoice.Contains(ChoicesSep) || defaultChoice.Contains(ChoiceNameAndDescSplit))
				{
					return false;
				}

				sb.Append(defaultChoice.ToUpper());
			}

			serializedString = sb.ToString();

			return true;
		}

		internal static bool DeserializeChoices(string serializedString, out List<Tuple<string, string>> nameDescPairs, out string defaultChoice)
		{
			nameDescPairs = new List<Tuple<string, string>>();
			defaultChoice = null;

			// "A:Apple;B:Banana;B" splits into three tokens, where every token but the last is a
			// pair and the last is the default. With no default the string ends in ';', so the
			// last token is empty and defaultChoice stays null.
			var tokens = serializedString.Split(new[] { ChoicesSep });

			for (int i = 0; i < tokens.Length - 1; i++)
			{
				var pair = tokens[i].Split(new[] { ChoiceNameAndDescSplit });

				// A token with no ':' or with more than one ':' fails the parse, and any pairs
				// parsed before it stay in the list.
				if (pair.Length != 2)
				{
					return false;
				}

				nameDescPairs.Add(new Tuple<string, string>(pair[0], pair[1]));
			}

			string lastToken = tokens[tokens.Length - 1];
			if (!string.IsNullOrEmpty(lastToken))
			{
				defaultChoice = lastToken;
			}
			return true;
		}

		const char ChoicesSep = ';';
		const char ChoiceNameAndDescSplit = ':';
	}
}
