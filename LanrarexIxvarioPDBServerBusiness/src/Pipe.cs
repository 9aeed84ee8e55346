/*
 * Pipe is a settings record. It is filled either by the database constructor or by its setters,
 * copied by clone, and written and read through ISerializable, where both directions hand the
 * whole object to SerializationHelper. Apart from a cast to PIPE_IS_PRIMARY_OR_SECONDARY, no value
 * is checked or derived here. Every field except m_list is a value type or a string. The m_list
 * back-reference is the only state tied to a container; it is neither serialized nor carried into
 * a clone.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A feeding pipe of a liquid-feeding plant (table pipe): volumes of its flow, pipe and
	/// recirculation segments with the batch in each, its neighbours and pump settings. The pipe holder
	/// also keeps the levels of a dry-feed delivery plant (DF_*) and the augers (Auger_*) as Pipe
	/// objects, and fills the MixNo_* texts shown by the GUI.
	/// </summary>
	[Serializable()]
	public class Pipe : ISerializable
	{
		private int id;
		/// <summary>
		/// Starts as an empty string under every constructor, but the database constructor and the
		/// setter store whatever they are given, null included.
		/// </summary>
		private string name = "";
		private int lastPenId;
		/// <summary>
		/// Stays '\0' when the object comes from the parameterless constructor.
		/// </summary>
		private char signForCorrection;
		private double correctionOnFirstFeedValveKg;
		private double feedDistributionRate;
		private int openingPercentage;
		private double waterPerPen;
		private int lightTime;
		private int alarmLimit;
		/// <summary>
		/// The three volumes pair with the batch ids below: flow with fK_BatchFlow_ID,
		/// recirculation with fK_BatchRecirkulation_ID, and pipe with fK_BatchPipe_ID.
		/// </summary>
		private double flowVolume;
		private int fK_BatchFlow_ID;
		private double recirculationVolume;
		private int fK_BatchRecirkulation_ID;
		private double pipeVolume;
		private int fK_BatchPipe_ID;
		private int prevPipeId;
		private int nextPipeId;
		/// <summary>
		/// Stored as the enum but taken as an int by the database constructor.
		/// </summary>
		private PIPE_IS_PRIMARY_OR_SECONDARY isPrimarySecondaryPipe;
		private int secondaryPipeId;
		private int digitalFeedPumpSpeed;
		private int analogFeedPumpSpeed;
		private int pressureTestTimeInSec;
		private double maxLossByPressureTest;
		private int recirculationDigitalFeedPumpSpeed;
		private bool linkedPipe;
		private int changeFeedSpeedAtKgMissing;
		private int preSafetyMargin;
		private int postSafetyMargin;
		/// <summary>
		/// The three MixNo texts are not taken by any constructor, so they stay empty until set
		/// through their properties.
		/// </summary>
		private string mixNo_BatchFlow = "";
		private string mixNo_BatchPipe = "";
		private string mixNo_BatchRecirkulation = "";
		/// <summary>
		/// No constructor sets this or any of the DF_ and Auger_ fields below it, so they read 0
		/// until assigned.
		/// </summary>
		private int logicIOLightOut;
		private int dF_DeliveryPlantId;
		private int dF_DeliveryPlantLevelId;
		private int dF_PowerlineLengthInDiscs;
		private int dF_ReturnEntrancePosition;
		private int dF_FirstValveOnLevel;
		private int dF_LastValveOnLevel;
		private int auger_ActivateAugerDigitalOutLogicId;
		private int auger_AllocationDependence;

		/// <summary>
		/// Not serialized, so a deserialized Pipe comes back with null here. clone also clears it.
		/// </summary>
		[NonSerialized()]
		internal IList m_list;

		public Pipe()
		{
		}

		/// <summary>
		/// Twenty-nine positional arguments, many of the same type, so a swapped pair of ints or
		/// doubles still compiles. Callers must keep this exact order. MixNo texts, LogicIOLightOut
		/// and the DF_ and Auger_ values are not set here.
		/// </summary>
		public Pipe(int dbId, string dbName, int dbLastPenId, char dbSignForCorrection, double dbCorrectionOnFirstFeedValveKg, double dbFeedDistributionRate, int dbOpeningPercentage, double dbWaterPerPen, int dbLightTime, int dbAlarmLimit, double dbFlowVolume, int dbFK_BatchFlow_ID, double dbRecirculationVolume, int dbFK_BatchRecirkulation_ID, double dbPipeVolume, int dbFK_BatchPipe_ID, int dbPrevPipeId, int dbNextPipeId, int dbIsPrimarySecondaryPipe, int dbSecondaryPipeId, int dbDigitalFeedPumpSpeed, int dbAnalogFeedPumpSpeed, int dbPressureTestTimeInSec, double dbMaxLossByPressureTest, int dbRecirculationDigitalFeedPumpSpeed, bool dbLinkedPipe, int dbChangeFeedSpeedAtKgMissing, int dbPreSafetyMargin, int dbPostSafetyMargin)
		{
			id = dbId;
			name = dbName;
			lastPenId = dbLastPenId;
			signForCorrection = dbSignForCorrection;
			correctionOnFirstFeedValveKg = dbCorrectionOnFirstFeedValveKg;
			feedDistributionRate = dbFeedDistributionRate;
			openingPercentage = dbOpeningPercentage;
			waterPerPen = dbWaterPerPen;
			lightTime = dbLightTime;
			alarmLimit = dbAlarmLimit;
			flowVolume = dbFlowVolume;
			fK_BatchFlow_ID = dbFK_BatchFlow_ID;
			recirculationVolume = dbRecirculationVolume;
			fK_BatchRecirkulation_ID = dbFK_BatchRecirkulation_ID;
			pipeVolume = dbPipeVolume;
			fK_BatchPipe_ID = dbFK_BatchPipe_ID;
			prevPipeId = dbPrevPipeId;
			nextPipeId = dbNextPipeId;
			// An enum cast from int is not range-checked, so a value with no named member is
			// stored unchanged. For example, 7 becomes (PIPE_IS_PRIMARY_OR_SECONDARY)7.
			isPrimarySecondaryPipe = (PIPE_IS_PRIMARY_OR_SECONDARY)dbIsPrimarySecondaryPipe;
			secondaryPipeId = dbSecondaryPipeId;
			digitalFeedPumpSpeed = dbDigitalFeedPumpSpeed;
			analogFeedPumpSpeed = dbAnalogFeedPumpSpeed;
			pressureTestTimeInSec = dbPressureTestTimeInSec;
			maxLossByPressureTest = dbMaxLossByPressureTest;
			recirculationDigitalFeedPumpSpeed = dbRecirculationDigitalFeedPumpSpeed;
			linkedPipe = dbLinkedPipe;
			changeFeedSpeedAtKgMissing = dbChangeFeedSpeedAtKgMissing;
			preSafetyMargin = dbPreSafetyMargin;
			postSafetyMargin = dbPostSafetyMargin;
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public int LastPenId
		{
			get { return lastPenId; }
			set { lastPenId = value; }
		}

		public char SignForCorrection
		{
			get { return signForCorrection; }
			set { signForCorrection = value; }
		}

		public double CorrectionOnFirstFeedValveKg
		{
			get { return correctionOnFirstFeedValveKg; }
			set { correctionOnFirstFeedValveKg = value; }
		}

		public double FeedDistributionRate
		{
			get { return feedDistributionRate; }
			set { feedDistributionRate = value; }
		}

		public int OpeningPercentage
		{
			get { return openingPercentage; }
			set { openingPercentage = value; }
		}

		public double WaterPerPen
		{
			get { return waterPerPen; }
			set { waterPerPen = value; }
		}

		public int LightTime
		{
			get { return lightTime; }
			set { lightTime = value; }
		}

		public int AlarmLimit
		{
			get { return alarmLimit; }
			set { alarmLimit = value; }
		}

		public double FlowVolume
		{
			get { return flowVolume; }
			set { flowVolume = value; }
		}

		public int FK_BatchFlow_ID
		{
			get { return fK_BatchFlow_ID; }
			set { fK_BatchFlow_ID = value; }
		}

		public double RecirculationVolume
		{
			get { return recirculationVolume; }
			set { recirculationVolume = value; }
		}

		public int FK_BatchRecirkulation_ID
		{
			get { return fK_BatchRecirkulation_ID; }
			set { fK_BatchRecirkulation_ID = value; }
		}

		public double PipeVolume
		{
			get { return pipeVolume; }
			set { pipeVolume = value; }
		}

		public int FK_BatchPipe_ID
		{
			get { return fK_BatchPipe_ID; }
			set { fK_BatchPipe_ID = value; }
		}

		public int PrevPipeId
		{
			get { return prevPipeId; }
			set { prevPipeId = value; }
		}

		public int NextPipeId
		{
			get { return nextPipeId; }
			set { nextPipeId = value; }
		}

		public PIPE_IS_PRIMARY_OR_SECONDARY IsPrimarySecondaryPipe
		{
			get { return isPrimarySecondaryPipe; }
			set { isPrimarySecondaryPipe = value; }
		}

		public int SecondaryPipeId
		{
			get { return secondaryPipeId; }
			set { secondaryPipeId = value; }
		}

		public int DigitalFeedPumpSpeed
		{
			get { return digitalFeedPumpSpeed; }
			set { digitalFeedPumpSpeed = value; }
		}

		public int AnalogFeedPumpSpeed
		{
			get { return analogFeedPumpSpeed; }
			set { analogFeedPumpSpeed = value; }
		}

		public int PressureTestTimeInSec
		{
			get { return pressureTestTimeInSec; }
			set { pressureTestTimeInSec = value; }
		}

		public double MaxLossByPressureTest
		{
			get { return maxLossByPressureTest; }
			set { maxLossByPressureTest = value; }
		}

		public int RecirculationDigitalFeedPumpSpeed
		{
			get { return recirculationDigitalFeedPumpSpeed; }
			set { recirculationDigitalFeedPumpSpeed = value; }
		}

		public bool LinkedPipe
		{
			get { return linkedPipe; }
			set { linkedPipe = value; }
		}

		public int ChangeFeedSpeedAtKgMissing
		{
			get { return changeFeedSpeedAtKgMissing; }
			set { changeFeedSpeedAtKgMissing = value; }
		}

		public int PreSafetyMargin
		{
			get { return preSafetyMargin; }
			set { preSafetyMargin = value; }
		}

		public int PostSafetyMargin
		{
			get { return postSafetyMargin; }
			set { postSafetyMargin = value; }
		}

		public string MixNo_BatchFlow
		{
			get { return mixNo_BatchFlow; }
			set { mixNo_BatchFlow = value; }
		}

		public string MixNo_BatchPipe
		{
			get { return mixNo_BatchPipe; }
			set { mixNo_BatchPipe = value; }
		}

		public string MixNo_BatchRecirkulation
		{
			get { return mixNo_BatchRecirkulation; }
			set { mixNo_BatchRecirkulation = value; }
		}

		public int LogicIOLightOut
		{
			get { return logicIOLightOut; }
			set { logicIOLightOut = value; }
		}

		public int DF_DeliveryPlantId
		{
			get { return dF_DeliveryPlantId; }
			set { dF_DeliveryPlantId = value; }
		}

		public int DF_DeliveryPlantLevelId
		{
			get { return dF_DeliveryPlantLevelId; }
			set { dF_DeliveryPlantLevelId = value; }
		}

		public int DF_PowerlineLengthInDiscs
		{
			get { return dF_PowerlineLengthInDiscs; }
			set { dF_PowerlineLengthInDiscs = value; }
		}

		public int DF_ReturnEntrancePosition
		{
			get { return dF_ReturnEntrancePosition; }
			set { dF_ReturnEntrancePosition = value; }
		}

		public int DF_FirstValveOnLevel
		{
			get { return dF_FirstValveOnLevel; }
			set { dF_FirstValveOnLevel = value; }
		}

		public int DF_LastValveOnLevel
		{
			get { return dF_LastValveOnLevel; }
			set { dF_LastValveOnLevel = value; }
		}

		public int Auger_ActivateAugerDigitalOutLogicId
		{
			get { return auger_ActivateAugerDigitalOutLogicId; }
			set { auger_ActivateAugerDigitalOutLogicId = value; }
		}

		public int Auger_AllocationDependence
		{
			get { return auger_AllocationDependence; }
			set { auger_AllocationDependence = value; }
		}

		/// <summary>
		/// Returns a shallow copy of this instance: lists and referenced objects are shared.
		/// </summary>
		public Pipe clone()
		{
			Pipe copy = (Pipe)this.MemberwiseClone();
			// MemberwiseClone copies the m_list reference too. Clearing it keeps the copy from
			// claiming membership in the list that holds the original. With only value types and
			// strings left, no other field lets a change to the copy reach the original.
			copy.m_list = null;
			return copy;
		}

		/// <summary>
		/// The formatter calls this constructor instead of the parameterless one. Field
		/// initializers still run first, so the MixNo texts and name start as empty strings before
		/// SerializationHelper fills the object.
		/// </summary>
		public Pipe(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Pairs with the deserialization constructor above. A field added to Pipe has to be
		/// handled the same way on both sides.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
