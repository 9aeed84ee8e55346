using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// The central process should always have a version number
	/// describing compatibility with controller processes. The version number
	/// should be changed when memory is layouted or increased in the PDB (database).
	/// </summary>
	[Serializable]
	public class V_CenterVersion : ISerializable
	{
		/// <summary>
		/// Parts start as empty strings, so a default-built version has no null parts. The
		/// three-argument constructor stores whatever it is given, null included.
		/// </summary>
		private string software ="";
		private string communication ="";
		private string u8 ="";

		public string Software
		{
			get { return software; }
			set { software = value; }
		}
		public string Communication
		{
			get { return communication; }
			set { communication = value; }
		}
		public string U8
		{
			get { return u8; }
			set { u8 = value; }
		}

		public V_CenterVersion()
		{
		}

		public V_CenterVersion(string software, string communication, string u8)
		{
			this.software = software;
			this.communication = communication;
			this.u8 = u8;
		}

		/// <summary>
		/// Filled by SerializationHelper; keep this paired with GetObjectData below.
		/// </summary>
		public V_CenterVersion(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.deserializeObject(info, this);
		}
    
		public void GetObjectData (SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
