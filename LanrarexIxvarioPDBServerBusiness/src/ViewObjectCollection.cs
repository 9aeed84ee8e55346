/*
 * An entry with no data fields of its own, only the m_list back-reference. [NonSerialized] keeps
 * m_list out of the stream, so a deserialized entry starts unlinked.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// An entry of a ViewObjectCollectionList_Adv.
	/// </summary>
	[Serializable()]
	public class ViewObjectCollection : ISerializable
	{

		[NonSerialized()]
		internal IList m_list;

		public ViewObjectCollection()
		{
		}

		public ViewObjectCollection(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
