using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the ventilation controller's table, edited by the GUI client and held in a V_HumidityCurveList_Adv.
	/// </summary>
	[Serializable()]
	public class V_HumidityCurve : V_Changed, ISerializable
	{
		[NonSerialized()]
		public IList m_list = null;

		public V_HumidityCurve()
		{
		}

		public V_HumidityCurve(SerializationInfo info, StreamingContext context)
		{
			storeCurrentValue(info, context);
			SerializationHelper.deserializeObject(info, this);
			restoreCurrentValue();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
