/*
 * Describes an agitator through four LogicIO points: two digital speed outputs, a frequency output
 * and a fault input. Each point's LogicId must be 0 or lie between 10000 and 50000. The property
 * setters enforce this by throwing DataValidatingException. The getters run the same check but
 * only write the message to the console before returning the field. The constructor assigns
 * through the properties, so its arguments are validated too. getDigitalSpeed turns the middle and
 * low output states into an AgitatorSpeed, getAnalogSpeed reads the frequency output state, and
 * serialization goes through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]
    public class Agitator : ISerializable
    {
        /// <summary>
        /// Backing fields for the four I/O points; callers reach them through the validating
        /// properties, while getDigitalSpeed reads the two digital fields directly.
        /// </summary>
        private LogicIO logicIOSpeedMiddleOut;
	private LogicIO logicIOSpeedLowOut;
	private LogicIO logicIOSpeedFreqOut;
	private LogicIO logicIOFailIn;

        public Agitator()
        {
        }

        /// <summary>
        /// Each argument passes the property setter, so a LogicId such as 9999 makes the
        /// constructor throw. Null arguments are accepted and stored as null.
        /// </summary>
        public Agitator(LogicIO dbLogicIOSpeedMiddleOut, LogicIO dbLogicIOSpeedLowOut, LogicIO dbLogicIOSpeedFreqOut, LogicIO dbLogicIOFailIn)
	{
		LogicIOSpeedMiddleOut = dbLogicIOSpeedMiddleOut;
	LogicIOSpeedLowOut = dbLogicIOSpeedLowOut;
	LogicIOSpeedFreqOut = dbLogicIOSpeedFreqOut;
	LogicIOFailIn = dbLogicIOFailIn;
}
#region Getter / Setter

	#region LogicIOSpeedMiddleOut
	/// <summary>
	/// Getter and setter accept LogicId 0 and every value from 10000 to 50000 inclusive. The
	/// getter's exception is caught inside its own try block, so reading never throws for a bad
	/// range and still returns the stored object. The setter throws before assigning, so the
	/// previous value stays on rejection.
	/// </summary>
	public LogicIO LogicIOSpeedMiddleOut
	{
	  get 
	  {
		try{
		if(logicIOSpeedMiddleOut != null)
		{
		  if (!(10000 <= logicIOSpeedMiddleOut.LogicId && logicIOSpeedMiddleOut.LogicId <= 50000))
		  {
			  if(logicIOSpeedMiddleOut.LogicId != 0)
			  {
				throw new DataValidatingException("\nLogicIOSpeedMiddleOut´s LogicId property not 0 or between 10.000 and 50.000.", "Agitator_LogicIOSpeedMiddleOut");
                      	  }
		  }
		}
		}catch(Exception e)
		{
			Console.WriteLine(e.Message);
		}
		return logicIOSpeedMiddleOut;
	  }
	  set 
	  { if(value != null)
		{
		  if (!(10000 <= value.LogicId && value.LogicId <= 50000))
		  {
			  if(value.LogicId != 0)
			  {
				throw new DataValidatingException("\nLogicIOSpeedMiddleOut´s LogicId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Agitator_LogicIOSpeedMiddleOut");
                      	  }
		  }
		}
		logicIOSpeedMiddleOut = value;
	  }
	}
	#endregion

	#region LogicIOSpeedLowOut
	/// <summary>
	/// Same LogicId rule and getter/setter behaviour as LogicIOSpeedMiddleOut.
	/// </summary>
	public LogicIO LogicIOSpeedLowOut
	{
	  get 
	  {
		try{
		if(logicIOSpeedLowOut != null)
		{
		  if (!(10000 <= logicIOSpeedLowOut.LogicId && logicIOSpeedLowOut.LogicId <= 50000))
		  {
			  if(logicIOSpeedLowOut.LogicId != 0)
			  {
				throw new DataValidatingException("\nLogicIOSpeedLowOut´s LogicId property not 0 or between 10.000 and 50.000.", "Agitator_LogicIOSpeedLowOut");
                      	  }
		  }
		}
		}catch(Exception e)
		{
			Console.WriteLine(e.Message);
		}
		return logicIOSpeedLowOut;
	  }
	  set 
	  { if(value != null)
		{
		  if (!(10000 <= value.LogicId && value.LogicId <= 50000))
		  {
			  if(value.LogicId != 0)
			  {
				throw new DataValidatingException("\nLogicIOSpeedLowOut´s LogicId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Agitator_LogicIOSpeedLowOut");
                      	  }
		  }
		}
		logicIOSpeedLowOut = value;
	  }
	}
	#endregion

	#region LogicIOSpeedFreqOut
	/// <summary>
	/// Same LogicId rule as the other outputs; getAnalogSpeed reads this point's LogicState.
	/// </summary>
	public LogicIO LogicIOSpeedFreqOut
	{
	  get 
	  {
		try{
		if(logicIOSpeedFreqOut != null)
		{
		  if (!(10000 <= logicIOSpeedFreqOut.LogicId && logicIOSpeedFreqOut.LogicId <= 50000))
		  {
			  if(logicIOSpeedFreqOut.LogicId != 0)
			  {
				throw new DataValidatingException("\nLogicIOSpeedFreqOut´s LogicId property not 0 or between 10.000 and 50.000.", "Agitator_LogicIOSpeedFreqOut");
                      	  }
		  }
		}
		}catch(Exception e)
		{
			Console.WriteLine(e.Message);
		}
		return logicIOSpeedFreqOut;
	  }
	  set 
	  { if(value != null)
		{
		  if (!(10000 <= value.LogicId && value.LogicId <= 50000))
		  {
			  if(value.LogicId != 0)
			  {
				throw new DataValidatingException("\nLogicIOSpeedFreqOut´s LogicId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Agitator_LogicIOSpeedFreqOut");
                      	  }
		  }
		}
		logicIOSpeedFreqOut = value;
	  }
	}
	#endregion

	#region LogicIOFailIn
	/// <summary>
	/// Same LogicId rule as the outputs, applied to the fault input point.
	/// </summary>
	public LogicIO LogicIOFailIn
	{
	  get 
	  {
		try{
		if(logicIOFailIn != null)
		{
		  if (!(10000 <= logicIOFailIn.LogicId && logicIOFailIn.LogicId <= 50000))
		  {
			  if(logicIOFailIn.LogicId != 0)
			  {
				throw new DataValidatingException("\nLogicIOFailIn´s LogicId property not 0 or between 10.000 and 50.000.", "Agitator_LogicIOFailIn");
                      	  }
		  }
		}
		}catch(Exception e)
		{
			Console.WriteLine(e.Message);
		}
		return logicIOFailIn;
	  }
	  set 
	  { if(value != null)
		{
		  if (!(10000 <= value.LogicId && value.LogicId <= 50000))
		  {
			  if(value.LogicId != 0)
			  {
				throw new DataValidatingException("\nLogicIOFailIn´s LogicId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Agitator_LogicIOFailIn");
                      	  }
		  }
		}
		logicIOFailIn = value;
	  }
	}
	#endregion
#endregion

        

	/// <summary>
	/// Clones each non-null point with LogicIO.clone and keeps nulls as null. The new instance goes
	/// through the validating constructor again.
	/// </summary>
	public Agitator clone()
	{
		return new Agitator(
					LogicIOSpeedMiddleOut != null ? LogicIOSpeedMiddleOut.clone() : null, 
					LogicIOSpeedLowOut != null ? LogicIOSpeedLowOut.clone() : null, 
					LogicIOSpeedFreqOut != null ? LogicIOSpeedFreqOut.clone() : null, 
					LogicIOFailIn != null ? LogicIOFailIn.clone() : null
			);
	}

/// <summary>
/// Reads the middle and low outputs as two bits: 0/0 gives STOP, 0/1 LOW, 1/0 MIDDLE and 1/1 HIGH.
/// </summary>
public AgitatorSpeed getDigitalSpeed()
{
  try
  {
    if(logicIOSpeedMiddleOut.LogicState.Equals(0) && logicIOSpeedLowOut.LogicState.Equals(0))
      return (AgitatorSpeed.STOP);
    if(logicIOSpeedMiddleOut.LogicState.Equals(0) && logicIOSpeedLowOut.LogicState.Equals(1))
      return (AgitatorSpeed.LOW);
    if(logicIOSpeedMiddleOut.LogicState.Equals(1) && logicIOSpeedLowOut.LogicState.Equals(0))
      return (AgitatorSpeed.MIDDLE);
    if(logicIOSpeedMiddleOut.LogicState.Equals(1) && logicIOSpeedLowOut.LogicState.Equals(1))
      return (AgitatorSpeed.HIGH);
  }
  catch (Exception)
  {
    // A null middle or low field raises an exception here, and it is reported as STOP.
    return (AgitatorSpeed.STOP);
  }
  // Reached when a state is neither 0 nor 1, for example a LogicState of 2, which is also reported
  // as STOP.
  return (AgitatorSpeed.STOP);
}

/// <summary>
/// Returns the frequency output's LogicState as the analog speed, or 0 when the property is null
/// and the read throws.
/// </summary>
public int getAnalogSpeed()
{
   try
   {
     return (LogicIOSpeedFreqOut.LogicState);
   }
   catch (Exception) 
   {
      return (0);
   }

}

#region ISerializable Member

		/// <summary>
		/// Deserialization constructor; SerializationHelper fills this instance, bypassing the
		/// property setters' validation.
		/// </summary>
		public Agitator(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
    }
}
