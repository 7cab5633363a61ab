/*
 * Builds JSON text by reflection over public properties and defines the feedback objects that are
 * serialized that way. GenerateJSONString walks an object's properties and sends enumerable values
 * to GenerateJSONArray. Other class values go back into GenerateJSONString with depth reduced by
 * one, and GenerateJSONElement writes each key and value. AddItemFeedback and ReplaceItemFeedback
 * expose item descriptions, source, search term and a timestamp as string properties for that
 * walk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;

namespace Ixrerio.Busi.EstimateData
{	
	public class JSONBuilder
	{
		public static object GenerateJSONString( object item, List<string> properties = null, int depth = Int32.MaxValue )
		{
			var sb = new StringBuilder();

			// A null item throws here, and a non-class item produces an empty string.
			var type = item.GetType();
			bool isFirst = true;
			if( type.IsClass )
			{
				sb.Append('{');

				var fields = type.GetProperties();

				foreach( var field in fields )
				{
					if( properties == null || properties.Contains(field.Name) )
					{
						if( !isFirst )
							sb.Append(',');

						// A null value is replaced by 0, which is neither enumerable nor a class,
						// so it falls to the last branch, where a null string is written as "".
						if( depth > 0 && (field.GetValue(item) ?? 0).GetType().GetMethod("GetEnumerator")!=null &&  field.PropertyType != typeof(string) )
							sb.Append( GenerateJSONElement( field.Name, GenerateJSONArray( (IEnumerable)field.GetValue(item), depth - 1 ), field.PropertyType ) );
						else if( depth > 0 && (field.GetValue(item) ?? 0).GetType().IsClass && field.PropertyType != typeof(string) )
						{
							List<string> newProps = null;
						
							// Dotted paths are passed down with the first segment removed, so the
							// filter ["Owner", "Owner.City"] keeps Owner and gives it the filter
							// ["City"]; Owner must itself be listed to be included.
							if( properties != null )
							{
								foreach( var prop in properties )
								{
									if( prop.Contains(field.Name+'.') )
									{
										if( newProps == null )
											newProps = new List<string>();
										newProps.Add(prop.Substring( prop.IndexOf( '.' ) + 1) );
									}
								}
							}

							sb.Append( GenerateJSONElement( field.Name, GenerateJSONString( field.GetValue(item), newProps, depth - 1 ), field.PropertyType ) );
						}
						else
						{
							// Leaf values other than bool are quoted as strings, so an int 5 is
							// written "5", and a class reached at depth 0 is written as its quoted
							// ToString.
							sb.Append( GenerateJSONElement( field.Name, field.GetValue(item), field.PropertyType == typeof(bool)?typeof(bool):typeof(string) ) );
						}

						
						
						isFirst = false;
					}
				}
				
				sb.Append('}');
			}

			return sb.ToString();
		}
	
		public static string GenerateJSONElement(string key, string value)
	    {
	        // Backslashes, double quotes, newlines, carriage returns and tabs are escaped.
	        return "\"" + key + "\":\"" + EscapeJSON(value) + '"';
	    }

		private static string EscapeJSON(string value)
		{
			return (value ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
		}

	    public static string GenerateJSONElement(String key, object value, Type elType)
	    {
			if(elType == typeof(string)) return GenerateJSONElement( key, (value??"").ToString() );
			if(elType == typeof(bool)) return GenerateJSONElement( key, (bool)value );
			// Other types are written unquoted, which is how already built object and array text
			// is inserted.
			return "\"" + key + "\":" + value;
	    }

		public static string GenerateJSONElement(string key, bool value)
	    {
	        // bool.ToString gives True or False, which are lowered here to JSON's true and false.
	        return "\"" + key + "\":" + value.ToString().ToLower();
	    }

	    public static object GenerateJSONArray( IEnumerable array, int depth = Int32.MaxValue )
		{
			var sb = new StringBuilder();
			sb.Append("[");

		    bool isFirst = true;
		    foreach( var el in array )
		    {
				if( !isFirst )
			        sb.Append(',');

			    // Class elements become objects. Strings, enums, dates and chars are quoted;
			    // other elements are written raw with their ToString, without quotes.
			    if( el.GetType().IsClass && !(el is string) && depth > 0 )
			        sb.Append( GenerateJSONString( el, depth: depth - 1 ) );
				else if( el.GetType().IsArray && depth > 0 )
					sb.Append( GenerateJSONArray( el as IEnumerable, depth - 1) );
				else if( el is string || el is Enum || el is DateTime || el is DateTimeOffset || el is char )
					sb.Append( "\"" + EscapeJSON( el.ToString() ) + "\"" );
			    else
			        sb.Append( el );

				isFirst = false;
		    }

			sb.Append("]");

		    return sb.ToString();
		}
	}

	public class AddItemFeedback
	{
		Busi.Transfer.TransferItemDoc _souce;
		string _term;

		public AddItemFeedback( Busi.Transfer.TransferItemDoc item, string term )
		{
			_souce = item;
			_term = term;
		}

		public string SourceOfItem
		{
			get
			{ return _souce.Source.ToString(); }
		}

		public string NewItemDesc
		{
			get
			{ return _souce.Desc; }
		}

		public string SearchTerm
		{
			get { return _term; }
		}

		public string Date
		{
			// The time is read when the property is read, so it records when the JSON is
			// generated.
			get
			{ return DateTime.UtcNow.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		}
	}

	public class ReplaceItemFeedback : AddItemFeedback
	{
		Busi.Transfer.TransferItemDoc _oldItem;

		public ReplaceItemFeedback( Busi.Transfer.TransferItemDoc newItem, Busi.Transfer.TransferItemDoc oldItem, string term ) : base( newItem, term )
		{
			_oldItem = oldItem;
		}
		public string OldItemDesc
		{
			get
			{ return _oldItem.Desc; }
		}
	}
}
