namespace QuabeNex
{
	/// <summary>
	/// Reperesents header field parameter.
	/// </summary>
	/// <remarks>
	/// This class represents one header field parameter. For example in this "Content-type: text/html; charset=ISO-2022-JP"
	/// expression "charset" is parameter name and "ISO-2022-JP" is parameter value.
	/// </remarks>
	public class HeaderFieldParameter
	{
		/// <summary>
		/// The name and value are set only in the constructor and are read-only afterwards. The
		/// collection's enumerator builds these with lower-cased names.
		/// </summary>
		string m_Name = "";
		string m_Value = "";		
		
		
		/// <summary>
		/// Creates a new instance of the HeaderFieldParameter class.
		/// </summary>
		/// <param name="parameterName">Parameter name.</param>
		/// <param name="parameterValue">Parameter value.</param>
		public HeaderFieldParameter(string parameterName,string parameterValue)
		{
			this.m_Name = parameterName;
			this.m_Value = parameterValue;
		}


		// PROPERTIES -------------------------

		/// <summary>
		/// Gets parameter name.
		/// </summary>
		public string Name
		{
			get{ return this.m_Name; }
		}
        
		/// <summary>
		/// Gets parameter value.
		/// </summary>
		public string Value
		{
			get{ return this.m_Value; }
		}
	}
}
