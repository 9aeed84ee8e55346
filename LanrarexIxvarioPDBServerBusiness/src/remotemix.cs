using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	///<summary>
	///The RemoteMix class is implemented and can be sent back to client when doing .Net Remoting.
	///</summary>

	[Serializable()]
	public class RemoteMix : PCComObj, System.Runtime.Serialization.ISerializable
	{
		#region private members
		/// <summary>
		/// Constructors fill either Mix1 and Mix2 or ListOfMixesHT and leave the other side null,
		/// so readers must expect null in either.
		/// </summary>
		private Mixes mix1, mix2;
		private System.Collections.Hashtable listOfMixesHT;
		#endregion
		#region Public members
		public Mixes Mix1
		{
			get
			{
				return mix1;
			}
			set
			{
				mix1 = value;
			}
		}

		public Mixes Mix2
		{
			get
			{
				return mix2;
			}
			set
			{
				mix2 = value;
			}
		}

		public System.Collections.Hashtable ListOfMixesHT
		{
			get
			{
				return listOfMixesHT;
			}
			set
			{
				listOfMixesHT = value;
			}
		}

		#endregion

		#region Constructor		
		/// <summary>
		/// Each constructor except the deserializing one sets Type to REMOTE_MIX.
		/// </summary>
		public RemoteMix() {
			listOfMixesHT = null;
			mix1 = null;
			mix2 = null;
			
			this.Type = REMOTE_RETURN_TYPE.REMOTE_MIX;
		}
		/// <summary>
		/// Construtor with parameters
		/// </summary>
		/// <param name="mix1">Mixes object</param>
		/// <param name="mix2">Mixes object</param>
		public RemoteMix(Mixes mix1, Mixes mix2) 
		{
			this.listOfMixesHT = null;
			this.mix1 = mix1;
			this.mix2 = mix2;
			
			this.Type = REMOTE_RETURN_TYPE.REMOTE_MIX;
		}		

		public RemoteMix(System.Collections.Hashtable listOfMixesHT) 
		{
			// Stores the caller's Hashtable itself, not a copy, so later changes made by the
			// caller show here.
			this.listOfMixesHT = listOfMixesHT;
			mix1 = null;
			mix2 = null;
			
			this.Type = REMOTE_RETURN_TYPE.REMOTE_MIX;
		}
		#endregion
		#region Serialziable
		/// <summary>
		/// Constructor used when a class implementing ISerializable interface is deserialized.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public RemoteMix(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {			
			// Unlike the other constructors, this one does not assign Type itself.
			SerializationHelper.deserializeObject(info, this);
		}				
		/// <summary>
		/// Implementation of the ISerializeble interface. 
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {

			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
