/*
 * ScripterRuntimeObject holds one object's runtime state. This covers its upper-cased type,
 * selection flags, associations to parent IDs, groups of auto-select IDs, the IDs shown with it
 * and its external variables. Most of its answer methods pass straight through to a
 * ScripterRunTimeAnswers store. The copy constructor copies the answers but shares the association
 * dictionary, the auto-select list and the variables with its peer by reference. Changes made to
 * those existing collections through one copy therefore show on the other. ScripterRuntimeObjects
 * is a collection keyed by ID, and its copy constructor clones each non-null object together with
 * its answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sketch.Busi
{
	public class ScripterRuntimeObject
	{
		public long ID { get; }
		public string Type { get; internal set; }
		public bool Selected { get; set; }
		public bool NoReset { get; set; }
		public bool HasAttentionAnswer { get; internal set; }
		public RemapObsoleteVariablesDelegate RemapObsoleteVariables { get; set; }
		public string ExternalSerializedData { get; set; }

		internal ScripterData ScripterData { get; set; }

		/// <summary>
		/// Created on the first SetAssociation call, so GetAssociations returns null until then.
		/// </summary>
		Dictionary<string, long> _associations;
		/// <summary>
		/// Each inner list is one group added by a SetAutoSelectIDs call.
		/// </summary>
		List<List<long>> _autoSelect;
		List<long> _shownWithOtherIDs;
		readonly ScripterRunTimeAnswers _runTimeAnswers = new ScripterRunTimeAnswers();
		ScripterVariableCollection _objectVars;

		public ScripterRuntimeObject(long id, string type)
		{
			ID = id;
			Type = type.ToUpper();
		}

		internal ScripterRuntimeObject(ScripterRuntimeObject peer, bool includeAnswers = true)
		{
			ID = peer.ID;
			Selected = peer.Selected;
			NoReset = peer.NoReset;
			HasAttentionAnswer = peer.HasAttentionAnswer;
			Type = peer.Type;
			_objectVars = peer._objectVars;
			_associations = peer._associations;
			_autoSelect = peer._autoSelect;
			_shownWithOtherIDs = peer._shownWithOtherIDs;
			ExternalSerializedData = peer.ExternalSerializedData;
			ScripterData = peer.ScripterData;
			RemapObsoleteVariables = peer.RemapObsoleteVariables;

			// When answers are excluded, the copy keeps the empty store created by the field
			// initializer.
			if (includeAnswers)
			{
				_runTimeAnswers = new ScripterRunTimeAnswers(peer._runTimeAnswers);
			}
		}

		public void SetAssociation(long parentID, string relationship)
		{
			if (_associations == null)
			{
				_associations = new Dictionary<string, long>();
			}

			string cased = relationship.ToUpper();
			// Removing before adding lets a relationship be replaced.
			// Scripter.SetMasterAssociation instead throws on a repeat.
			_associations.Remove(cased);
			_associations.Add(cased, parentID);
		}

		public void RemoveAssociation(string relationship)
		{
			_associations?.Remove(relationship.ToUpper());
		}

		public long GetAssociatedParent(string relationship)
		{
			if (_associations == null)
			{
				return -1;
			}

			return _associations.TryGetValue(relationship.ToUpper(), out long id) ? id : -1;
		}

		internal Dictionary<string, long> GetAssociations()
		{
			return _associations;
		}

		public void SetAutoSelectIDs(List<long> objectIDs)
		{
			if (_autoSelect == null)
			{
				_autoSelect = new List<List<long>>();
			}

			// The caller's list is stored as given, so later edits to it by the caller show up
			// here.
			_autoSelect.Add(objectIDs);
		}

		public void SetAutoSelectIDs(long objectID)
		{
			SetAutoSelectIDs(new List<long> { objectID });
		}

		public void ClearAutoSelectIDs()
		{
			_autoSelect?.Clear();
		}

		internal List<List<long>> GetAutoSelectIDs()
		{
			return _autoSelect;
		}

		public void SetShownWithOtherIDs(List<long> alsoShown)
		{
			// A copy is taken, so later edits to the caller's list don't show up here.
			_shownWithOtherIDs = new List<long>(alsoShown);
		}

		public List<long> GetShownWithOtherIDs()
		{
			return _shownWithOtherIDs;
		}

		public void AddOrChangeDropDownAnswer(string questionName, string newValue, bool fromDefault = false)
		{
			_runTimeAnswers.AddOrChangeDropDownAnswer(questionName, newValue, fromDefault);
		}

		public void AddOrChangeNumericAnswer(string questionName, double newValue, bool fromDefault = false)
		{
			_runTimeAnswers.AddOrChangeNumericAnswer(questionName, newValue, fromDefault);
		}

		internal void AddOrChangeAnswerFromScriptSetCommand(string questionName, string newValue)
		{
			_runTimeAnswers.AddOrChangeAnswerFromScriptSetCommand(questionName, newValue);
		}

		public void ConfirmAnswer(string questionName)
		{
			_runTimeAnswers.ConfirmAnswer(questionName);
		}

		public void SetUnknown(string questionName)
		{
			_runTimeAnswers.SetUnknown(questionName);
		}

		public bool TryGetAnswer(string questionName, out ScripterRunTimeAnswer ans)
		{
			return _runTimeAnswers.TryGetAnswer(questionName, out ans);
		}

		public string Serialize()
		{
			return _runTimeAnswers.Serialize();
		}

		public void Deserialize(string serializedAnswers)
		{
			_runTimeAnswers.Deserialize(serializedAnswers);
		}

		public static string AddOrReplaceAnswerInSerializedString(string serializedAnswers, string questionName, string answer)
		{
			return ScripterRunTimeAnswers.AddOrReplaceAnswerInSerializedString(serializedAnswers, questionName, answer);
		}

		internal void FlagAsSeen(string questionName)
		{
			_runTimeAnswers.FlagAsSeen(questionName);
		}

		internal void FlagAllAsUnseen()
		{
			_runTimeAnswers.FlagAllAsUnseen();
		}

		internal List<string> GetObsoleteAnswers()
		{
			return _runTimeAnswers.GetObsoleteAnswers();
		}

		internal List<ScripterRunTimeAnswer> GetAllAnswers()
		{
			return _runTimeAnswers.GetAllAnswers();
		}

		public ScripterVariableCollection ExternalVars
		{
			// Creates an empty collection on first read. Setting null makes the next read create a
			// fresh one.
			get => _objectVars ?? (_objectVars = new ScripterVariableCollection());
			set => _objectVars = value;
		}

		public bool IsType(string typeName)
		{
			// The comparison ignores case, so it still matches when ChangeType has stored a type
			// that is not upper-cased.
			return string.Compare(Type, typeName, StringComparison.OrdinalIgnoreCase) == 0;
		}
	}

	internal class ScripterRuntimeObjects : IEnumerable<ScripterRuntimeObject>
	{
		readonly Dictionary<long, ScripterRuntimeObject> _objects = new Dictionary<long, ScripterRuntimeObject>();

		public ScripterRuntimeObjects()
		{
		}

		public ScripterRuntimeObjects(ScripterRuntimeObjects peer)
		{
			foreach (var kvp in peer._objects)
			{
				if (kvp.Value != null)
				{
					Add(kvp.Key, new ScripterRuntimeObject(kvp.Value));
				}
			}
		}

		public void Add(long objID, ScripterRuntimeObject scripterRuntimeObj)
		{
			// Dictionary.Add throws ArgumentException on a duplicate ID.
			_objects.Add(objID, scripterRuntimeObj);
		}

		public bool ObjectExists(long objID)
		{
			return _objects.ContainsKey(objID);
		}

		public bool TryGetObject(long objID, out ScripterRuntimeObject runTimeObj)
		{
			return _objects.TryGetValue(objID, out runTimeObj);
		}

		public void Remove(long objID)
		{
			_objects.Remove(objID);
		}

		/// <summary>
		/// An unknown ID is ignored, and newType is stored as given without upper-casing.
		/// </summary>
		public void ChangeType(long objID, string newType)
		{
			if (_objects.TryGetValue(objID, out ScripterRuntimeObject runtimeObj))
			{
				runtimeObj.Type = newType;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<ScripterRuntimeObject> GetEnumerator()
		{
			return _objects.Values.GetEnumerator();
		}
	}
}
