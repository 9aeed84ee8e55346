using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class V_ExtraSystem : V_Changed, ISerializable
	{
		private DateTime from;
		private DateTime to;
		private short on;		
		private short off;

		[NonSerialized]
		public IList m_list;
		
		/// <summary>
		/// From this time this system should run.
		/// </summary>
		public System.DateTime From
		{
			get
			{
				return from;
			} set {
				from = value;
				Changed = true;
			}
		}

		/// <summary>
		/// To this time this system should run.
		/// </summary>
		public System.DateTime To
		{
			get
			{
				return to;
			} set {
				to = value;
				Changed = true;
			}

		}

		/// <summary>
		/// The number of secunds this system should be open for.
		/// </summary>
		public short On
		{
			get
			{
				return on;
			} set {
				on = value;
				Changed = true;
			}
		}

		/// <summary>
		/// The number of secunds this system should be closed for.
		/// </summary>
		public short Off
		{
			get
			{
				return off;
			} set {
				off = value;
				Changed = true;
			}

		}

		public V_ExtraSystem()
		{
		}

		#region serialization methods

		public V_ExtraSystem(SerializationInfo info, StreamingContext context)
		{
			storeCurrentValue(info, context);
			SerializationHelper.deserializeObject(info, this); 
			restoreCurrentValue();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion 

		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if (m_list != null)
				((V_ExtraSystemList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}
