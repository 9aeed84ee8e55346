/*
 * Pairs a PC id with its PCTYPE and hands serialization in both directions to SerializationHelper.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable()]
	public class Plant : System.Runtime.Serialization.ISerializable
	{
		private PCTYPE m_pcType;
		/// <summary>
		/// Starts at -1, so a Plant made with the parameterless constructor reports PCId -1 until
		/// it is set; the setters accept any value.
		/// </summary>
		private int m_PCId = -1;

		public Plant()
		{			
		}

		public Plant(int PCId, PCTYPE pcType)
		{
			this.PCId = PCId;
			PCType = pcType;
		}

		public int PCId
		{
			get
			{
				return m_PCId;
			}
			set
			{
				m_PCId = value;
			}
		}		
		
		public PCTYPE PCType
		{
			get
			{
				return m_pcType;
			}
			set
			{
				m_pcType = value;
			}
		}

		/// <summary>
		/// The runtime calls this when deserializing; SerializationHelper fills the fields from
		/// info.
		/// </summary>
		public Plant(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {			
			SerializationHelper.deserializeObject(info, this);
		}		
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {

			SerializationHelper.serializeObject(info, this);
		}
	}

}
