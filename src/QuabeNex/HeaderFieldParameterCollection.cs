using System;
using System.Collections;

namespace QuabeNex
{
	/// <summary>
	/// Represents the collection of parameters within a parameterized header field.
	/// </summary>
	/// <remarks>
	/// This class represents the collection of parameters within a parameterized header field.
	/// Parameterized header fields look like this 
	/// This: "Content-type: text/html; charset=ISO-2022-JP". 
	/// "text/html" is the field value and "charset=ISO-2022-JP" is the field paramater.
	/// </remarks>
	public class HeaderFieldParameterCollection : System.Collections.IEnumerable
	{
		/// <summary>
		/// The collection stores nothing itself. Every member reads or writes the owner's
		/// Parameters table, so the owner passed to the constructor must not be null.
		/// </summary>
		ParametizedHeaderField parametizedHeaderField;	
	
		/// <summary>
		/// Creates a new instance of the HeaderFieldParameterCollection class.
		/// </summary>
		/// <param name="headerField">Owner parametized header field.</param>
		internal HeaderFieldParameterCollection(ParametizedHeaderField headerField)
		{
			this.parametizedHeaderField = headerField;
		}

		/// <summary>
		/// Adds new parameter to the collection.
		/// </summary>
		/// <param name="parameterName">Name of parameter.</param>
		/// <param name="parameterValue">Value of parameter.</param>
		public void Add(string parameterName, string parameterValue)
		{
			// Names are lower-cased in every member, so "Charset" and "charset" are the same key.
			parameterName = parameterName.ToLower();
					
			Hashtable parameters = parametizedHeaderField.Parameters;
			if(parameters.ContainsKey(parameterName) == false)
			{
				parameters.Add(parameterName, parameterValue);
				// The owner's field is rejoined from its Value and the updated table after each
				// change, so the header text follows the parameters.
				parametizedHeaderField.Join(parametizedHeaderField.Value, parameters);
			}		
			else
			{
				// An existing name is never overwritten here; change values through the indexer
				// setter instead.
				throw new Exception("Can't add '" + parametizedHeaderField.Name + 
					"' header field parameter '" + parameterName + 
					"' because it's already defined.");
			}				
		}

		/// <summary>
		/// Removes parameter from the collection.
		/// </summary>
		/// <param name="parameterName">Parameter name.</param>
		public void Remove(string parameterName)
		{
			// Removing a name that is not present does nothing and does not throw.
			parameterName = parameterName.ToLower();

			Hashtable parameters = parametizedHeaderField.Parameters;
			if(parameters.ContainsKey(parameterName) == true)
			{
				parameters.Remove(parameterName);
				parametizedHeaderField.Join(parametizedHeaderField.Value, parameters);
			}
		}

		/// <summary>
		/// Clears all parameters from collection.
		/// </summary>
		public void Clear()
		{
			Hashtable parameters = parametizedHeaderField.Parameters;
			parameters.Clear();
			parametizedHeaderField.Join(parametizedHeaderField.Value,parameters);
		}

		/// <summary>
		/// Determines if collection contains specified parameter.
		/// </summary>
		/// <param name="parameterName">Parameter name.</param>
		/// <returns>Returns true if parameter exists, otherwise false.</returns>
		public bool Contains(string parameterName)
		{
			parameterName = parameterName.ToLower();

			Hashtable parameters = parametizedHeaderField.Parameters;
			return parameters.ContainsKey(parameterName);
		}

		/// <summary>
		/// Implements IEnumerable interface.
		/// </summary>
		/// <returns>Returns enumerator that enumerates trough collection.</returns>
		public IEnumerator GetEnumerator()
		{
			Hashtable parameters = parametizedHeaderField.Parameters;
			
			// The enumerator walks a snapshot array of new HeaderFieldParameter objects in
			// Hashtable order, not insertion order. Edits to the collection during enumeration do
			// not show up, and the items are copies.
			HeaderFieldParameter[] parameterArray = new HeaderFieldParameter[parameters.Count];
			int i = 0;
			foreach(DictionaryEntry parameter in parameters)
			{
				parameterArray[i] = new HeaderFieldParameter(parameter.Key.ToString(),parameter.Value.ToString());
				i++;
			}

			return parameterArray.GetEnumerator();
		}

		/// <summary>
		/// Gets or sets parameter value. Throws an exception on get if parameter doesn't exist.
		/// Here is sample usage (assumes that message.ContentType holds "text/html; charset=ISO-8859-1"):
		/// <code>
		/// // get parameter value.
		/// string charset = message.ContentType.Parameters["charset"];
		/// // set parameter value.
		/// message.ContentType.Parameters["charset"] = "UTF-8";
		/// </code>
		/// </summary>
		/// <param name="parameterName">Parameter name.</param>
		/// <returns>Returns parameter value.</returns>
		public string this[string parameterName]
		{
			get
			{
				parameterName = parameterName.ToLower();

				Hashtable parameters = parametizedHeaderField.Parameters;
				if(parameters.ContainsKey(parameterName) == false)
				{
					throw new Exception("Parameter '" + parameterName + "' is not defined.");
				}
				else
				{
					return (string)parameters[parameterName];
				}
			}
			// Setting an undefined name is silently ignored; only Add creates new parameters.
			set
			{
				parameterName = parameterName.ToLower();

				Hashtable parameters = parametizedHeaderField.Parameters;
				if(parameters.ContainsKey(parameterName) == true)
				{
					parameters[parameterName] = value;
					parametizedHeaderField.Join(parametizedHeaderField.Value,parameters);
				}
			}
		}
		
		/// <summary>
		/// Gets parameter count.
		/// </summary>
		public int Count
		{
			get{ return parametizedHeaderField.Parameters.Count; }
		}
	}
}
