/*
 * Holds one template's name and description as a list row. Each setter calls OnChange with its
 * column constant only when the value differs, and GetColVal maps the same constants back to the
 * properties. Name and description form the key columns, and Equals and GetHashCode compare that
 * same pair, so rows with matching keys count as equal.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
	/// <summary>One row of the templates list.</summary>
	public class TemplatesRow : SmartListRow, IEquatable<TemplatesRow>
	{
		public const string TEMPLATES_NAME_COL = "Name";
		public const string TEMPLATES_DESC_COL = "Description";
		/// <summary>
		/// One shared array is returned by ColumnKeys on every call.
		/// </summary>
		private static readonly string[] _keyColumns = new[] {TEMPLATES_NAME_COL, TEMPLATES_DESC_COL};
		[CanBeNull] private string _templateName;
		[NotNull] private string _description;

		/// <summary>ctor.</summary>
		public TemplatesRow ([CanBeNull] string name, [NotNull] string desc)
		{
			_templateName = name;
			_description = desc;
		}

		/// <summary>Create an empty instance.</summary>
		public static TemplatesRow CreateEmptyInstance ()
		{
			return new TemplatesRow ("", "");
		}

		/// <summary>Name of the template.</summary>
		/// <seealso cref="SmartListRow.OnChange"/>
		[DataMember]
		[NotNull]
		public string Name
		{
			get { return _templateName ?? ""; }
			set
			{
				// String inequality compares contents, so assigning an equal string raises no
				// change notification.
				if (value != _templateName)
				{
					_templateName = value;
					OnChange (TEMPLATES_NAME_COL);
				}
			}
		}

		/// <summary>Description of the template.</summary>
		[DataMember]
		[NotNull]
		public string Description
		{
			get { return _description; }
			set
			{
				if (value != _description)
				{
					_description = value;
					OnChange (TEMPLATES_DESC_COL);
				}
			}
		}

		/// <summary>Enable rows to be selectable.</summary>
		public override object GetColVal (string columnName)
		{
			switch (columnName)
			{
				case TEMPLATES_NAME_COL:
					return Name;

				case TEMPLATES_DESC_COL:
					return Description;

				default:
					throw new ArgumentException (string.Format ("Invalid column name: {0}", columnName), "columnName");
			}
		}

		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}

		/// <summary>.NET boilerplate.</summary>
		public override bool Equals ([NotNull] object obj)
		{
			return Equals (obj as TemplatesRow);
		}

		/// <summary>.NET boilerplate.</summary>
		public bool Equals ([NotNull] TemplatesRow other)
		{
			if (ReferenceEquals (null, other))
			{
				return false;
			}

			if (ReferenceEquals (this, other))
			{
				return true;
			}

			// Compares the raw field, so a null name and an empty name differ here even though
			// Name reads both as empty.
			return other._templateName == _templateName && other.Description == Description;
		}

		/// <summary>Hack to make this a good SmartList row.</summary>
		public override int GetHashCode ()
		{
			// A null name gives hash 0, which stays consistent with Equals since two null-named
			// rows can only be equal if their descriptions also match.
			if (_templateName == null || Description == null)
			{
				return 0;
			}

			// XOR of the two hashes is 0 whenever name and description are the same string.
			return _templateName.GetHashCode () ^ Description.GetHashCode ();
		}
	}
}
