using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Base of the ventilation (V_*) entities: Changed tells that a value was edited and must be
	/// sent to the ventilation controller. The setters of the derived classes set it. While an
	/// object is deserialized, its setters run too; a derived deserialization constructor therefore
	/// calls storeCurrentValue before filling the fields and restoreCurrentValue after, so the
	/// object keeps the Changed value it was sent with.
	/// </summary>
	[Serializable()]
	public class V_Changed
	{
		private bool changed;

		[NonSerialized()]
		private bool storedChanged;

		public bool Changed
		{
			get { return changed; }
			set { changed = value; }
		}

		/// <summary>
		/// Keeps the Changed value held in the serialized data (false if it holds none).
		/// </summary>
		protected void storeCurrentValue(SerializationInfo info, StreamingContext context)
		{
			storedChanged = false;
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "Changed" && entry.Value is bool)
				{
					storedChanged = (bool)entry.Value;
				}
			}
		}

		/// <summary>
		/// Puts back the Changed value kept by storeCurrentValue.
		/// </summary>
		protected void restoreCurrentValue()
		{
			changed = storedChanged;
		}
	}
}
