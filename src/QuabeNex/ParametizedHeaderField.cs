using System.Collections;

namespace QuabeNex
{
	/// <summary>
	/// Represents a header field with parameters, like "Content-Type: text/html; charset=utf-8".
	/// </summary>
	public class ParametizedHeaderField
	{
		string m_Name = "";
		string m_Value = "";
		string m_HeaderText = "";
		Hashtable m_Parameters = new Hashtable();

		/// <summary>
		/// Creates a new instance of the ParametizedHeaderField class.
		/// </summary>
		/// <param name="name">Header field name.</param>
		/// <param name="value">Header field value, without parameters.</param>
		public ParametizedHeaderField(string name,string value)
		{
			m_Name = name;
			Join(value,m_Parameters);
		}

		/// <summary>
		/// Sets the value and the parameters and rebuilds the header text from them.
		/// </summary>
		internal void Join(string value,Hashtable parameters)
		{
			m_Value = value;
			m_Parameters = parameters;
			string text = m_Name + ": " + value;
			foreach(DictionaryEntry parameter in parameters)
			{
				text += ";\r\n\t" + parameter.Key + "=" + TextUtils.QuoteText(parameter.Value.ToString());
			}
			m_HeaderText = text;
		}

		/// <summary>
		/// Gets the header field name.
		/// </summary>
		public string Name
		{
			get{ return m_Name; }
		}

		/// <summary>
		/// Gets the header field value, without parameters.
		/// </summary>
		public string Value
		{
			get{ return m_Value; }
		}

		/// <summary>
		/// Gets the parameters, keyed by lower-case name.
		/// </summary>
		internal Hashtable Parameters
		{
			get{ return m_Parameters; }
		}

		/// <summary>
		/// Gets the parameter collection.
		/// </summary>
		public HeaderFieldParameterCollection ParametersCollection
		{
			get{ return new HeaderFieldParameterCollection(this); }
		}

		/// <summary>
		/// Gets the whole header field text.
		/// </summary>
		public string HeaderText
		{
			get{ return m_HeaderText; }
		}
	}
}
