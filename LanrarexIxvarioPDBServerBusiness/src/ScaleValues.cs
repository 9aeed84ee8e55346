/*
 * Holds one timestamped pH reading for a scale. The scale id is limited to 1..5 and the pH value
 * to 0..15. Both limits are checked in setter and getter, and violations throw
 * DataValidatingException. Serialization goes through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Beschreibung für ScaleValues.
	/// </summary>
	[Serializable()]
	public class ScaleValues : ISerializable
	{
		/// <summary>
		/// Leaves scaleId at 0, which is outside 1..5. Reading ScaleId or calling clone therefore
		/// throws until ScaleId has been set.
		/// </summary>
		public ScaleValues()
		{	
		}

		public ScaleValues(int scaleId, DateTime time, double phValue)
		{
			ScaleId = scaleId;
			Time = time;
			PhValue = phValue;
		}

		private int scaleId;
		// According to DB interface ScaleId is not nullable;
		public int ScaleId
		{
			get
			{
				// Accepts 1 through 5 inclusive; both 0 and 6 throw.
				if(scaleId >5 || scaleId < 1)
					throw new DataValidatingException("\nScaleId property not 0 or between 1 and 5.", "ScaleValues_ScaleId");
				
				return scaleId;
			}
			set
			{
				if(value >5 || value < 1)
					throw new DataValidatingException(
						"\nScaleId set value not 0 or between 1 and 5. Value was " + 
						value + "."
						, "ScaleValues_ScaleId");
				
				scaleId = value;
			}
		}
		private DateTime time;
		public DateTime Time
		{
			get
			{
				// validation of DateTime isn't possible, because is's never can be null;
				return time;
			}
			set
			{
				// validation of DateTime isn't possible, because is's never can be null;
				time = value;
			}
		}
		private double phValue = 0;
		public double PhValue
		{
			get
			{
				// The bounds are inclusive: 0.0 and 15.0 pass, while 15.01 throws.
				if(phValue >15 || phValue < 0)
					throw new DataValidatingException("\nPhValue property not 0 or between 0 and 15."
						, "ScaleValues_PhValue");
				
				return phValue;
			}
			set
			{
				if(value >15 || value < 0)
					throw new DataValidatingException(
						"\nPhValue set value not 0 or between 0 and 15. Value was " + 
						value + "."
						, "ScaleValues_PhValue");
				
				phValue = value;
			}
		}

		/// <summary>
		/// The copy goes through the checking getters and the three-argument constructor, so an
		/// invalid field makes clone throw.
		/// </summary>
		public ScaleValues clone()
		{
			return new ScaleValues(ScaleId, Time, PhValue);
		}

		
		public ScaleValues(SerializationInfo info, StreamingContext context) 
			: this()
		{
			SerializationHelper.deserializeObject(info, this);
		}
		
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}	
	}
}
