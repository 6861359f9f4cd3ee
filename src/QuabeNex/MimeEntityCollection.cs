using System.Collections;
using System.Collections.Generic;

namespace QuabeNex
{
	/// <summary>
	/// Represents the child entities (body parts) of a multipart MimeEntity.
	/// </summary>
	public class MimeEntityCollection : IEnumerable
	{
		List<MimeEntity> m_Entities = new List<MimeEntity>();

		/// <summary>
		/// Creates a new entity at the end of the collection.
		/// </summary>
		/// <returns>Returns the new entity.</returns>
		public MimeEntity Add()
		{
			MimeEntity entity = new MimeEntity();
			m_Entities.Add(entity);
			return entity;
		}

		/// <summary>
		/// Implements IEnumerable interface.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_Entities.GetEnumerator();
		}
	}
}
