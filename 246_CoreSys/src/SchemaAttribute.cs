/*
 * Declares two repeatable marker attributes that attach schema-generation settings to types and to
 * methods or constructors. Type-level settings cover exclusion, containers, choice, recursion,
 * name overrides and documentation. Method-level settings cover occurrence, data and schema type,
 * usage, defaults, length, range, pattern and review. Every property is write-only, so values can
 * be given where the attribute is applied but cannot be read back through the properties.
 */
using System;
using Core.Sys.NoRes;

namespace Core.Sys
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
	public sealed class SchemaElementAttribute : System.Attribute
	{
		string _asContainerInSchemaFor;
		string _choice;
		bool _excludeFromSchema;
		bool _recursiveDefinition;
		string _schemaNameOverride;
		string _documentation;

		public string AsContainerInSchemaFor { set { _asContainerInSchemaFor = value; } }
		/// <summary>
		/// CanBeNull marks a null choice as an accepted value.
		/// </summary>
		[CanBeNull]
		public string Choice { set { _choice = value; } }
		public bool ExcludeFromSchema { set { _excludeFromSchema = value; } }
		public bool RecursiveDefinition { set { _recursiveDefinition = value; } }
		public string SchemaNameOverride { set { _schemaNameOverride = value; } }
		public string Documentation { set { _documentation = value; } }
	}

	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true)]
	public sealed class SchemaMethodAttribute : System.Attribute
	{
		bool _excludeFromSchema;
		bool _skip;
		Recurrance _recurrance;
		TypeOfData _typoOfData;
		SchemaType _schemaType;
		SchemaUsage _use;
		/// <summary>
		/// Settings typed as object accept any constant that an attribute argument allows, such as
		/// a number, string, enum or type, so one property can hold values of different kinds.
		/// </summary>
		object _default;
		bool _requiresReview;
		string _schemaNameOverride;
		object _maxLength;
		object _maxInclusive;
		object _pattern;
		object _documentation;
		object _allowNeg;
		
		public bool ExcludeFromSchema { set { _excludeFromSchema = value; } }
		public bool Skip { set { _skip = value; } }
		public Recurrance Recurrance { set { _recurrance = value; } }
		public TypeOfData TypeOfData { set { _typoOfData = value; } }
		public SchemaType SchemaType { set { _schemaType = value; } }
		public SchemaUsage Use { set { _use = value; } }
		public object Default { set { _default = value; } }
		public bool RequiresReview { set { _requiresReview = value; } }
		public string SchemaNameOverride { set { _schemaNameOverride = value; } }
		public object MaxLength { set { _maxLength = value; } }
		public object MaxInclusive { set { _maxInclusive = value; } }
		public object Pattern { set { _pattern = value; } }
		public object Documentation { set { _documentation = value; } }
		public object AllowNeg { set { _allowNeg = value; } }
	}
}
