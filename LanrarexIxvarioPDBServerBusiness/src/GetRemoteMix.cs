/*
 * A serializable PCParam request of type GET_REMOTE_MIX. It carries either two mix numbers or a
 * Hashtable of mixes, and the part that is not used stays null or 0. Every public constructor sets
 * Type, and serialization in both directions goes through SerializationHelper.
 */
using System;

using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for GetRemoteMix.
	/// </summary>
	[Serializable] public class GetRemoteMix: PCParam, ISerializable
	{
		private int mix1 = 0;
		private int mix2 = 0;
		private System.Collections.Hashtable listOfMixesHT;


		#region Get-Set Properties
		public int Mix1
		{
			get{return this.mix1;}
			set{this.mix1 = value;}
		}

		public int Mix2
		{
			get{return this.mix2;}
			set{this.mix2 = value;}
		}


		public System.Collections.Hashtable ListOfMixesHT
		{
			get{return this.listOfMixesHT;}
			set{this.listOfMixesHT = value;}
		}
		#endregion Get-Set Properties


		/// <summary>
		/// This form carries the two mix numbers, and ListOfMixesHT stays null.
		/// </summary>
		public GetRemoteMix(int mix1, int mix2)
		{
			this.ListOfMixesHT = null;

			this.mix1 = mix1;
			this.mix2 = mix2;

			this.Type = REMOTE_PARAM.GET_REMOTE_MIX;
		}


		/// <summary>
		/// This form carries the table, and Mix1 and Mix2 are reset to 0, the same as in the empty
		/// form below.
		/// </summary>
		public GetRemoteMix(System.Collections.Hashtable listOfMixesHT)
		{
			this.ListOfMixesHT = listOfMixesHT;

			this.mix1 = 0;
			this.mix2 = 0;

			this.Type = REMOTE_PARAM.GET_REMOTE_MIX;
		}


		public GetRemoteMix()
		{
			this.ListOfMixesHT = null;

			this.mix1 = 0;
			this.mix2 = 0;

			this.Type = REMOTE_PARAM.GET_REMOTE_MIX;
		}

		/// <summary>
		/// Type is not assigned here; the state comes only from what SerializationHelper reads out
		/// of info.
		/// </summary>
		public GetRemoteMix(SerializationInfo info, StreamingContext context)
		{			
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			SerializationHelper.serializeObject(info, this);
		}
	}
}
