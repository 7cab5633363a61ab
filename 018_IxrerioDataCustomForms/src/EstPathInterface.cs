/*
 * Reads and writes answer values in a scaled XML document through dot-separated paths such as
 * "CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@postal". ParseEstPath walks every segment
 * but the last, starting from the document's head element and optionally creating missing
 * elements. It returns the element reached together with the final segment's name. SetValueInDoc
 * and GetValueFromDoc treat a final segment starting with "@" as an attribute converted by
 * question type, and any other final segment as a child element whose CDATA holds the value. A
 * step segment may carry "?type" to pick a child by its type attribute and "!attr=value" to pick a
 * sibling by attribute.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.CustomForms
{
	public static class EstPathInterface
	{
		public static void SetValueInDoc(Document doc, string estPath, string valueToSet, QuestionType questionType, bool writeDatesDirectly, bool answerHasIndependentEstPath)
		{
			string lastProperty;
			bool isAttribute;
			// Passing true lets the walk create missing elements, so a write to a new path builds
			// it, while reads pass nothing and get null instead.
			var answerElement = ParseEstPath(doc, estPath, out lastProperty, out isAttribute, true);

			if (isAttribute)
			{
				switch (questionType)
				{
					case QuestionType.String:
					case QuestionType.Int:
					case QuestionType.Double:
					case QuestionType.Currency:
					case QuestionType.Percent:
					case QuestionType.MultiLineString:
					case QuestionType.Measurement:
						//Since all string types are just attributes, we treat all attributes as strings
						answerElement.WriteAttribute(XMLTagStrings.GetTag(lastProperty), valueToSet);
						break;

					case QuestionType.Bool:
					case QuestionType.Select:
					case QuestionType.RadioButtonSingleSelect:
						// With its own path the attribute is a true/false flag: "True" writes
						// true, while text bool.TryParse rejects, such as "yes", writes false.
						// Otherwise the attribute holds the selected option's text as given.
						if (answerHasIndependentEstPath)
						{
							bool boolValueToSet;
							bool.TryParse(valueToSet, out boolValueToSet);
							answerElement.WriteAttribute(XMLTagStrings.GetTag(lastProperty), boolValueToSet);
						}
						else
						{
							answerElement.WriteAttribute(XMLTagStrings.GetTag(lastProperty), valueToSet);
						}
						break;

					case QuestionType.MultipleSelect:
					case QuestionType.Checkbox:
					{
						// Checked state is always stored as a bool, and text that does not parse
						// becomes false.
						bool checkedValueToSet;
						bool.TryParse(valueToSet, out checkedValueToSet);
						answerElement.WriteAttribute(XMLTagStrings.GetTag(lastProperty), checkedValueToSet);
					}

						break;

					case QuestionType.DateTime:
					{
						DateTime dateTimeValueToSet;
						// A string DateTime.TryParse rejects leaves the default DateTime.MinValue,
						// and that value is still written.
						DateTime.TryParse(valueToSet, out dateTimeValueToSet);
						// writeDatesDirectly picks WriteAttributeDirect; otherwise date-and-time
						// goes through WriteAttribute while Date and DateMonth below go through
						// WriteDateAttribute.
						if (writeDatesDirectly)
							answerElement.WriteAttributeDirect(XMLTagStrings.GetTag(lastProperty), new XWDateTime(dateTimeValueToSet, SaveFormat.Date));
						else
							answerElement.WriteAttribute(XMLTagStrings.GetTag(lastProperty), new XWDateTime(dateTimeValueToSet, SaveFormat.Date));
					}
						break;

					case QuestionType.Date:
					case QuestionType.DateMonth:
					{
						DateTime dateValueToSet;
						DateTime.TryParse(valueToSet, out dateValueToSet);
						if (writeDatesDirectly)
							answerElement.WriteAttributeDirect(XMLTagStrings.GetTag(lastProperty), new XWDateTime(dateValueToSet, SaveFormat.Date));
						else
							answerElement.WriteDateAttribute(XMLTagStrings.GetTag(lastProperty), new XWDateTime(dateValueToSet, SaveFormat.Date));
					}
						break;

					// Question types not listed above, such as Expression or Image, are stored as
					// plain text.
					default:
						answerElement.WriteAttribute(XMLTagStrings.GetTag(lastProperty), valueToSet);
						break;
				}
			}
			else
			{
				SetCDataValue(doc, valueToSet, lastProperty, answerElement);
			}
		}

		public static string GetValueFromDoc(Document doc, string pathToFind, QuestionType questionType, bool answerHasIndependentEstPath)
		{
			string lastProperty;
			bool isAttribute;
			var answerElement = ParseEstPath(doc, pathToFind, out lastProperty, out isAttribute);

			// A null element means some step or filter did not match, so the read yields an empty
			// string rather than failing.
			if (answerElement != null)
			{
				if (isAttribute)
				{
					switch (questionType)
					{
						case QuestionType.String:
						case QuestionType.Int:
						case QuestionType.Double:
						case QuestionType.Currency:
						case QuestionType.Percent:
						case QuestionType.MultiLineString:
						case QuestionType.Measurement:
							return answerElement.GetStringAttribute(XMLTagStrings.GetTag(lastProperty));

						case QuestionType.Bool:
						case QuestionType.Select:
						case QuestionType.RadioButtonSingleSelect:
							// A value on its own path comes back as "True" or "False" from
							// bool.ToString, otherwise as the stored option text.
							return answerHasIndependentEstPath ? answerElement.GetBoolAttribute(XMLTagStrings.GetTag(lastProperty)).ToString() : answerElement.GetStringAttribute(XMLTagStrings.GetTag(lastProperty));
						case QuestionType.MultipleSelect:
						case QuestionType.Checkbox:
							return answerElement.GetBoolAttribute(XMLTagStrings.GetTag(lastProperty)).ToString();
						// Dates come back as the stored attribute text with no conversion.
						case QuestionType.Date:
						case QuestionType.DateTime:
						case QuestionType.DateMonth:
							return answerElement.GetStringAttribute(XMLTagStrings.GetTag(lastProperty));
						case QuestionType.Expression:
						case QuestionType.Image:
						case QuestionType.Signature:
						case QuestionType.Label:
							return answerElement.GetStringAttribute(XMLTagStrings.GetTag(lastProperty));

						default:
							throw new ArgumentOutOfRangeException();
					}
				}

				return ReadCData(lastProperty, answerElement);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Never creates anything: for a multi-segment path this is the element holding the final
		/// segment, for a one-segment path the head's child it names, or null when the walk fails.
		/// </summary>
		public static Element GetElementFromDoc(Document doc, string pathToFind)
		{
			string lastProperty;
			bool isAttribute;
			return ParseEstPath(doc, pathToFind, out lastProperty, out isAttribute);
		}

		private static Element ParseEstPath(Document doc, string pathToFind, out string property, out bool isAttribute, bool createElementsIfNecessary = false)
		{
			property = null;
			isAttribute = false;

			var elements = pathToFind.Split('.');

			var currentElement = doc.HeadElement;

			// A one-segment path has no steps, so the loop below does not run; the head's child
			// with that tag becomes the result and the same segment is also returned as the
			// property.
			if (elements.Length == 1)
			{
				currentElement = currentElement.FindChildElement(XMLTagStrings.GetTag(elements[0]), string.Empty);
				// Only a plain tag name is created; "@", "?" and "!" segments name no element.
				if (currentElement == null && createElementsIfNecessary && elements[0].IndexOfAny(new[] { '@', '?', '!' }) < 0)
				{
					var newHeadChild = doc.CreateElement(XMLTagStrings.GetTag(elements[0]));
					doc.HeadElement.AppendChild(newHeadChild);
					currentElement = newHeadChild;
				}
			}

			// Every segment except the last is a step down the tree; the last one is handled after
			// the loop.
			for (var i = 0; i < elements.Length - 1; ++i)
			{
				var currentProperty = elements[i];
				string filterAttribute = null;
				string attributeValue = null;

				// The type is split off before the filter, so a filter must come first:
				// "ADDRESS!kind=home?Property" gives tag ADDRESS, filter kind=home and type
				// Property, while "ADDRESS?Property!kind=home" leaves all of "Property!kind=home"
				// as the type.
				var type = ParseTypeExpression(ref currentProperty);

				if (currentProperty.Contains("!"))
				{
					var splitExpression = currentProperty.Split('!');
					currentProperty = splitExpression[0];
					var splitAttribute = splitExpression[1].Split('=');
					filterAttribute = splitAttribute[0];
					attributeValue = splitAttribute[1];
				}

				if (currentElement == null)
					continue;

				// Only the first child with this tag and type is taken; the filter below then
				// moves along its siblings.
				var nextElement = currentElement.FindChildElement(XMLTagStrings.GetTag(currentProperty), type);

				if (nextElement == null)
				{
					if (createElementsIfNecessary)
					{
						var newElement = doc.CreateElement(XMLTagStrings.GetTag(currentProperty));
						// It carries the type and the filter attribute, so the same path finds it
						// on the next call.
						if (!string.IsNullOrEmpty(type))
							newElement.SetAttributeValue(ATTR_TYPE, type);
						if (!string.IsNullOrEmpty(filterAttribute))
							newElement.SetAttributeValue(XMLTagStrings.GetTag(filterAttribute), attributeValue);
						currentElement.AppendChild(newElement);
						// The new element is used directly rather than searched for again.
						nextElement = newElement;
					}
					else
						return null;
				}

				currentElement = nextElement;

				// if searching for child element using attributes, find siblings
				if (filterAttribute != null && attributeValue != null)
				{
					// Starting at that child, each following sibling is tested in turn for
					// filterAttribute equal to attributeValue, without checking its tag. When none
					// matches, null is returned even while creating, since creation only happens
					// when no child with the tag exists.
					var foundAttribute = false;

					do
					{
						var attributes = currentElement.GetAttributes(filterAttribute);

						foreach (var attributePair in attributes)
						{
							if (attributePair.Value == attributeValue)
								foundAttribute = true;
						}

						// go to next sibling if didn't find attribute on current element
						if (!foundAttribute)
							currentElement = currentElement.NextSib;
					} while (currentElement != null && !foundAttribute);

					// after checking all siblings
					if (!foundAttribute)
						return null;
				}
			}

			// "@postal" becomes property "postal" with isAttribute true, while a segment such as
			// "NOTE?x" stays whole and its type is split later by ReadCData or SetCDataValue.
			property = elements[elements.Length - 1];
			isAttribute = false;

			if (property.StartsWith("@"))
			{
				property = property.Substring(1);
				isAttribute = true;
			}
			return currentElement;
		}

		/// <summary>
		/// Splits "ADDRESS?Property" into currentProperty "ADDRESS" and returned type "Property";
		/// without "?" the property is unchanged and null is returned. Only the text between the
		/// first and second "?" is kept as the type.
		/// </summary>
		internal static string ParseTypeExpression(ref string currentProperty)
		{
			string type = null;

			//now check for property type
			if (currentProperty.Contains("?"))
			{
				var splitExpression = currentProperty.Split('?');
				currentProperty = splitExpression[0];
				type = splitExpression[1];
			}

			return type;
		}

		/// <summary>
		/// Returns the Value of the first child with the tag and type, or an empty string when
		/// there is none, so a missing value reads as empty.
		/// </summary>
		private static string ReadCData(string property, Element xmlElement)
		{
			var type = ParseTypeExpression(ref property);

			var result = xmlElement.FindChildElement(XMLTagStrings.GetTag(property), type);

			if (result != null)
				return result.Value;
			return String.Empty;
		}

		private static void SetCDataValue(Document doc, string valueToSet, string property, Element xmlElement)
		{
			var type = ParseTypeExpression(ref property);

			var result = xmlElement.FindChildElement(XMLTagStrings.GetTag(property), type);

			// The element is created only when no direct child matches, so an existing
			// match is overwritten, not duplicated.
			if (result == null)
			{
				var newElement = doc.CreateElement(XMLTagStrings.GetTag(property));
				if (!string.IsNullOrEmpty(type))
					newElement.SetAttributeValue(ATTR_TYPE, type);
				xmlElement.AppendChild(newElement);
				result = newElement;
			}
			result.SetCDataValue(valueToSet);
		}

		/// <summary>
		/// Shared tag for the "type" attribute set on elements created by ParseEstPath and
		/// SetCDataValue.
		/// </summary>
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
	}
}
