using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project.Forms.Old;

namespace Ixrerio.Data.Forms
{
	/// <summary>
	/// This class is a encapsulates an EstPath that is associated with an question, its display
	/// type in UI, and it specifies parameters for when loading from the ESt's XML doc or
	/// saving to it.
	/// </summary>
	public class EstPath
	{
		public string Path { get; set; }
		public EstDataType Type { get; set; }
		
		/// <summary>
		/// Specifies an alternate value to return in the event the path can't right now find the value due to
		/// underlying structure being missing.
		/// </summary>
		public string ReturnValueWhenNull { get; set; }

		/// <summary>
		/// Creates a new EstPath to be used by question.
		/// </summary>
		/// <param name="path">String path given to the EstPathInterface functions to locate the given data i.e. SumDoc.Ins.Limits."Limit1".amt</param>
		/// <param name="type">The data type of the data located by the path</param>
		/// <param name="returnValueWhenNull">Specifies an alternate value to return when unable to find the value for any reason</param>
		public EstPath( string path, EstDataType type, string returnValueWhenNull = null )
		{
			Path = path;
			Type = type;
			ReturnValueWhenNull = returnValueWhenNull;
		}
	}

	/// <summary>
	/// Set of functions that allow un-typed setting of values into an Jalterel Estimate.  This interface
	/// is abstracted from the estimate so that unit tests can easily be created.
	/// </summary>
	public static class EstPathInterface
	{
		/// <summary>
		/// Given an Estimate's XML doc, this sets a value into the doc at the given location specified with estPath.
		/// </summary>
		/// <param name="doc">Estimate's XML doc root.</param>
		/// <param name="estPath">Path to the desired attribute.</param>
		/// <param name="valueToSet">Value to set.</param>
		/// <param name="questionType">Question's QuestionType i.e. escFormatText</param>
		/// <param name="writeDatesDirectly">Use dates in UTC time and not converted to local time.</param>
		/// <param name="answerHasIndependentEstPath">Bool indicating whether or not answer has independent Est path.</param>
		public static void SetValueInDoc( Document doc, string estPath, string valueToSet, QuestionType questionType, bool writeDatesDirectly = false,
										bool answerHasIndependentEstPath = false )
		{
			string attributeToWrite;
			bool attribute;
			// Passing true makes the walk append any missing element along the path, so element is
			// never null here when the path has at least one segment before the attribute.
			var element = ParseEstPath( doc, estPath, out attributeToWrite, out attribute, true );
			if ( attribute )
			{
				switch ( questionType )
				{
					case QuestionType.String:
					case QuestionType.Currency:
					case QuestionType.Int:
					case QuestionType.Double:
					case QuestionType.escDirectionalNumber:
					case QuestionType.Select:
					case QuestionType.escListText:
						element.WriteAttribute( XMLTagStrings.GetTag( attributeToWrite ), valueToSet );
						break;
					case QuestionType.Bool:
					case QuestionType.RadioButtonSingleSelect:
					case QuestionType.escRadioGroupText:
						// With an independent path the answer is stored as a bool, so any text
						// that is not "true" or "false" is written as false; otherwise the raw
						// answer text is written.
						if ( answerHasIndependentEstPath ) 
						{
							bool answerValue;
							bool.TryParse( valueToSet, out answerValue );
							element.WriteAttribute( XMLTagStrings.GetTag( attributeToWrite ), answerValue );
						}
						else
							element.WriteAttribute( XMLTagStrings.GetTag( attributeToWrite ), valueToSet );
						break;
					case QuestionType.Checkbox:
					case QuestionType.escCheckboxText:
					{
						bool tempValue;
						// TryParse leaves tempValue false on unparseable, null or empty input, so
						// a checkbox with no answer is stored as false.
						bool.TryParse( valueToSet, out tempValue );
						element.WriteAttribute( XMLTagStrings.GetTag( attributeToWrite ), tempValue );
						break;
					}
					case QuestionType.escDateEstTime:
					{
						DateTime dateTime;
						// A failed parse leaves DateTime.MinValue, which is still written rather
						// than skipped.
						DateTime.TryParse( valueToSet, out dateTime );
						if ( writeDatesDirectly )
						{
							element.WriteAttributeDirect( XMLTagStrings.GetTag( attributeToWrite ), new XWDateTime( dateTime, SaveFormat.DateTime ) );
							// Returns instead of breaking; the effect is the same because nothing
							// follows the switch.
							return;
						}

						element.WriteAttribute( XMLTagStrings.GetTag( attributeToWrite ), new XWDateTime( dateTime, SaveFormat.DateTime ) );
						break;
					}
					case QuestionType.Date:
					case QuestionType.DateTime:
					{
						DateTime dateTime;
						DateTime.TryParse( valueToSet, out dateTime );
						if ( writeDatesDirectly )
						{
							element.WriteAttributeDirect( XMLTagStrings.GetTag( attributeToWrite ), new XWDateTime( dateTime, SaveFormat.DateTime ) );
							return;
						}
						element.WriteDateAttribute( XMLTagStrings.GetTag( attributeToWrite ), new XWDateTime( dateTime, SaveFormat.DateTime ) );
						break;
					}

					default:
						element.WriteAttribute( XMLTagStrings.GetTag( attributeToWrite ), valueToSet );
						break;
				}
			}
			else
				element.SetCDataValue( valueToSet != null ? valueToSet : string.Empty );
		}

		/// <summary>
		/// Given an Estimate's XML doc, this will pull the string representation of the data requested by the given EstPath.
		/// </summary>
		/// <param name="doc">Estimate's XML doc root</param>
		/// <param name="pathToFind">Path to the data in the XML doc.</param>
		/// <param name="questionType">The type of question being requested.  Needed so we see if there are any conversions between the storage of the located estimates data and the string version needed.</param>
		/// <param name="answerHasIndependentEstPath">Bool indicating whether or not answer has independent Est path.</param>
		/// <returns>String value of data pulled from the estimate.</returns>
		public static string GetValueFromDoc( Document doc, string pathToFind, QuestionType questionType = QuestionType.String, bool answerHasIndependentEstPath = false )
		{
			string attributeName;
			bool attribute;
			// No creation flag, so reading never changes the document; a missing element yields an
			// empty string below.
			var element = ParseEstPath( doc, pathToFind, out attributeName, out attribute );
			
			if ( element != null )
			{
				if ( attribute )
				{
					switch ( questionType )
					{
						case QuestionType.String:
						case QuestionType.Currency:
						case QuestionType.Int:
						case QuestionType.Double:
						case QuestionType.escDirectionalNumber:
						case QuestionType.Select:
						case QuestionType.escListText:
							return element.GetStringAttribute( XMLTagStrings.GetTag( attributeName ) );
							
						case QuestionType.Bool:
						case QuestionType.RadioButtonSingleSelect:
						case QuestionType.escRadioGroupText:
							// Must mirror SetValueInDoc: bool storage only when the answer has an
							// independent path.
							return answerHasIndependentEstPath 
								? element.GetBoolAttribute( XMLTagStrings.GetTag( attributeName ) ).ToString() 
								: element.GetStringAttribute( XMLTagStrings.GetTag( attributeName ) );
								
						case QuestionType.Checkbox:
						case QuestionType.escCheckboxText:
							return element.GetBoolAttribute( XMLTagStrings.GetTag( attributeName ) ).ToString();
						case QuestionType.Date:
						case QuestionType.DateTime:
						case QuestionType.escDateEstTime:
							return element.GetStringAttribute( XMLTagStrings.GetTag( attributeName ) );
							
						case QuestionType.Image:
						case QuestionType.MultiLineString:
						case QuestionType.Signature:
						case QuestionType.escDataExamination:
							return element.GetStringAttribute( XMLTagStrings.GetTag( attributeName ) );
						default:
							// Unlike SetValueInDoc, which falls back to a plain string write, an
							// unlisted question type throws here.
							throw new ArgumentOutOfRangeException();
					}
				}

				return element.Value != null ? element.Value : string.Empty;
			}
			return string.Empty;
		}

		/// <summary>
		/// Given an Estimate's XML doc, this will find the element corresponding to the given path and return it.
		/// </summary>
		/// <param name="doc">Estimate's XML doc root</param>
		/// <param name="pathToFind">Path to the element in the XML doc.</param>
		/// <returns>The element requested.</returns>
		public static Element GetElementFromDoc( Document doc, string pathToFind )
		{
			string attributeName;
			bool attribute;
			return ParseEstPath( doc, pathToFind, out attributeName, out attribute );
		}

		private static Element ParseEstPath( Document doc, string pathToFind, out string attributeName, out bool isAttribute, bool createElementsIfNecessary = false )
		{
			attributeName = null;
			isAttribute = false;

			var properties = pathToFind.Split( new[] { '.' } );
			var currentElement = doc.HeadElement;
			for ( var i = 0; i < properties.Length; ++i )
			{
				var currentProperty = properties[ i ];
				// An '@' segment anywhere but last is not treated as an attribute and is looked up
				// as a tag.
				if ( ( i == properties.Length - 1 ) && currentProperty.StartsWith( "@" ) )
				{
					// just the attribute name in last node w/ '@' prefix
					attributeName = currentProperty.Substring( 1 ); // lose the '@'
					isAttribute = true;
					break; // don't process w/ other tag types
				}
				// The type suffix is removed before the where suffix, so "?type" must come after
				// any "!tag=value", as in "Name!id=1?x".
				var type = ParseTypeExpression( ref currentProperty );
				var where = ParseWhereExpression( ref currentProperty );

				// each node traversed to arrive at xml element is the xmltag that comprises the description of the node
				var tag = XMLTagStrings.GetTag( currentProperty );
				var foundElement = currentElement.FindChildElement( tag, type );

				if ( where != null )
				{
					var whereTag = where.Value.Key;
					var whereValue = where.Value.Value;

					// Scans forward from the first match through its following siblings, so an
					// element with the wanted attribute value that lies before the first tag match
					// is never found.
					while ( foundElement != null )
					{
						if ( foundElement.Tag == tag && foundElement.GetAttributeValue( whereTag ) == whereValue )
							break;

						foundElement = foundElement.NextSib;
					}
				}

				if ( foundElement == null && createElementsIfNecessary )
				{
					foundElement = CreateNewElement( doc, currentProperty, type, where );
					// A created element is appended as the last child and carries the type and
					// where attributes, so the same path finds it on the next call.
					currentElement.AppendChild( foundElement );
				}

				currentElement = foundElement;
				// Stops at the first missing segment, returning null when not creating.
				if ( currentElement == null )
					break;
			}

			return currentElement;
		}

		internal static string ParseTypeExpression( ref string currentProperty )
		{
			string type = null;
			if ( currentProperty.Contains( "?" ) )
			{
				// Only the text on either side of the first '?' is kept; anything after a second
				// '?' is dropped.
				var splitted = currentProperty.Split( '?' );
				currentProperty = splitted[ 0 ];
				type = splitted[ 1 ];
			}

			return type;
		}

		private static KeyValuePair<XMLTag, string>? ParseWhereExpression( ref string currentProperty )
		{
			if ( !currentProperty.Contains( "!" ) )
				return null;

			var whereParts = currentProperty.Split( '!' );
			currentProperty = whereParts[ 0 ];

			// A where part without '=' has no second item, so indexing [1] throws
			// IndexOutOfRangeException.
			whereParts = whereParts[ 1 ].Split( '=' );
			var id = whereParts[ 0 ];
			var value = whereParts[ 1 ] != null ? whereParts[ 1 ] : string.Empty;
			
			// An empty tag name such as "Name!=x" disables the filter, though the '!' part is
			// still stripped from the property.
			if ( string.IsNullOrEmpty( id ) )
				return null;

			return new KeyValuePair<XMLTag, string>( XMLTagStrings.GetTag( id ), value );
		}

		private static Element CreateNewElement( Document document, string property, string type, KeyValuePair<XMLTag, string>? @where )
		{
			var newElement = document.CreateElement( XMLTagStrings.GetTag( property ) );
			if ( !string.IsNullOrEmpty( type ) )
				newElement.SetAttributeValue( ATTR_TYPE, type );

			if ( where != null )
				newElement.SetAttributeValue( where.Value.Key, where.Value.Value );

			return newElement;
		}

		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag( "type" );
	}
}
