using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// The class storing information about a batch.
	/// </summary>
	[Serializable()]
	public class LogBatch : System.Runtime.Serialization.ISerializable
	{
		#region private members
		private int tid;
		private int retAf;
		private DateTime datoTid;
		private int transactionNo;
		private LOG_BATCH_TYPE type;
		private LOG_BATCH_STATUS status;
		private double actualAmount;
		/// <summary>
		/// The initializer runs in every constructor, including the deserializing one, so
		/// Description reads "" rather than null until a value is stored.
		/// </summary>
		private string description = "";
		private int fK_LogOrder_tID;
		private int fK_IfPen_ID;
		private int fK_IfPen_tID;
		private int fK_Scale_ID;
		private int fK_IfSilo_ID;
		private int fK_Batch_ID;
		private int fK_ToBatch_ID;
		private double calcFeedingAmount;
		private int batchPcid;
		#endregion
		#region Implementation of LogBatch
		/// <param name="dbTid">The tid from database</param>
		/// <param name="dbRetAf">Must be larger or equal to 0</param>
		/// <param name="dbDatoTid">Must be DateTime</param>
		/// <param name="dbTransactionNo">Must be larger or equal to 0</param>
		/// <param name="dbType">Must be a valid LOG_BATCH_TYPE</param>
		/// <param name="dbStatus">Must be valid LOG_BATCH_STATUS</param>
		/// <param name="dbActualAmount">Must be a value between -99.999.999,999 and 99.999.999,999</param>
		/// <param name="dbDescription">The description</param>
		/// <param name="dbFK_LogOrder_tID">Must be larger or equal to 0</param>
		/// <param name="dbFK_IfPen_ID">Must be between 0 and 999 </param>
		/// <param name="dbFK_IfPen_tID">Must be larger or equal to 0</param>
		/// <param name="dbFK_Scale_ID">Must be between 0 and 5</param>
		/// <param name="dbFK_IfSilo_ID">Must be between 0 and 199</param>
		/// <param name="dbFK_Batch_ID">Must be larger or equal to 0</param>
		/// <param name="dbFK_ToBatch_ID">Must be larger or equal to 0</param>
		/// <param name="dbCalcFeedingAmount">Must be larger or equal to -99.999,999 and smaller than 99.999,999 </param>
		/// <param name="dbBatchPcid">Must be between 0 and 199</param>
		public LogBatch
			(
			int dbTid, 
			int dbRetAf,
			DateTime dbDatoTid,
			int dbTransactionNo,
			LOG_BATCH_TYPE dbType,
			LOG_BATCH_STATUS dbStatus,
			double dbActualAmount,
			string dbDescription,
			int dbFK_LogOrder_tID,
			int dbFK_IfPen_ID,
			int dbFK_IfPen_tID,
			int dbFK_Scale_ID,
			int dbFK_IfSilo_ID,
			int dbFK_Batch_ID,
			int dbFK_ToBatch_ID,
			double dbCalcFeedingAmount,
			int dbBatchPcid)
		{
			// Values go through the validating setters in this order, so the first bad argument
			// throws DataValidatingException and no object is returned.
			Tid = dbTid;
			RetAf = dbRetAf;
			DatoTid =new DateTime();
			DatoTid = dbDatoTid;
			TransactionNo = dbTransactionNo;
			Type = dbType;
            Status = dbStatus;
			ActualAmount = dbActualAmount;
			// A null dbDescription throws NullReferenceException, since the setter calls Replace
			// on it.
			Description = dbDescription;
			FK_LogOrder_tID = dbFK_LogOrder_tID;
			FK_IfPen_ID = dbFK_IfPen_ID;
			fK_IfPen_tID = dbFK_IfPen_tID;
			FK_Scale_ID = dbFK_Scale_ID;
			FK_IfSilo_ID = dbFK_IfSilo_ID;
			FK_Batch_ID = dbFK_Batch_ID;
			FK_ToBatch_ID = dbFK_ToBatch_ID;
			CalcFeedingAmount = dbCalcFeedingAmount;
			BatchPcid = dbBatchPcid;
		}

		/// <param name="dbTid">The tid from database</param>
		/// <param name="dbRetAf">Must be larger or equal to 0</param>
		/// <param name="dbDatoTid">Date and time as ticks</param>
		/// <param name="dbTransactionNo">Must be larger or equal to 0</param>
		/// <param name="dbType">Must be a valid LOG_BATCH_TYPE</param>
		/// <param name="dbStatus">Must be valid LOG_BATCH_STATUS</param>
		/// <param name="dbActualAmount">Must be a value between -99.999.999,999 and 99.999.999,999</param>
		/// <param name="dbDescription">The description</param>
		/// <param name="dbFK_LogOrder_tID">Must be larger or equal to 0</param>
		/// <param name="dbFK_IfPen_ID">Must be between 0 and 999 </param>
		/// <param name="dbFK_IfPen_tID">Must be larger or equal to 0</param>
		/// <param name="dbFK_Scale_ID">Must be between 0 and 5</param>
		/// <param name="dbFK_IfSilo_ID">Must be between 0 and 199</param>
		/// <param name="dbFK_Batch_ID">Must be larger or equal to 0</param>
		/// <param name="dbFK_ToBatch_ID">Must be larger or equal to 0</param>
		/// <param name="dbCalcFeedingAmount">Must be larger or equal to -99.999,999 and smaller than 99.999,999 </param>
		/// <param name="dbBatchPcid">Must be between 0 and 199</param>
		public LogBatch
			(
			int dbTid, 
			int dbRetAf,
			long dbDatoTid,
			int dbTransactionNo,
			int dbType,
			int dbStatus,
			double dbActualAmount,
			string dbDescription,
			int dbFK_LogOrder_tID,
			int dbFK_IfPen_ID,
			int dbFK_IfPen_tID,
			int dbFK_Scale_ID,
			int dbFK_IfSilo_ID,
			int dbFK_Batch_ID,
			int dbFK_ToBatch_ID,
			double dbCalcFeedingAmount,
			int dbBatchPcid)
		{
			Tid = dbTid;
			RetAf = dbRetAf;
			DatoTid =new DateTime();
			// datoTid is still DateTime.MinValue at zero ticks, so the result is the DateTime
			// holding exactly dbDatoTid ticks. For example, 864000000000 ticks gives one day after
			// MinValue. A negative count, or one beyond DateTime.MaxValue, throws
			// ArgumentOutOfRangeException.
			DatoTid = datoTid.AddTicks(dbDatoTid);
			TransactionNo = dbTransactionNo;
			// These casts do not validate; undefined numbers are rejected by the Type and Status
			// setters.
			Type = (LOG_BATCH_TYPE)dbType;
            Status = (LOG_BATCH_STATUS)dbStatus;
			ActualAmount = dbActualAmount;
			Description = dbDescription;
			FK_LogOrder_tID = dbFK_LogOrder_tID;
			FK_IfPen_ID = dbFK_IfPen_ID;
			fK_IfPen_tID = dbFK_IfPen_tID;
			FK_Scale_ID = dbFK_Scale_ID;
			FK_IfSilo_ID = dbFK_IfSilo_ID;
			FK_Batch_ID = dbFK_Batch_ID;
			FK_ToBatch_ID = dbFK_ToBatch_ID;
			CalcFeedingAmount = dbCalcFeedingAmount;
			BatchPcid = dbBatchPcid;
		}
		/// <summary>
		/// Every number starts at 0, inside each range, and DatoTid starts at DateTime.MinValue.
		/// The enum fields also start at 0, so Type and Status throw on read unless 0 is a defined
		/// member.
		/// </summary>
		public LogBatch(){}
		#endregion
		
		#region Public properties
		/// <summary>
		/// The tid from database. Must be larger or equal to 0.
		/// </summary>
		public int Tid{
			get{
				// Getters repeat their setter's check, so a value that reached the field by
				// another path is reported on read rather than returned.
				if (tid<0)
					throw new DataValidatingException("\nTid property less than 0.","LogBatch_Tid");
				return tid;
			}
			set{
				if (value<0 )
					throw new DataValidatingException("\nTid set value less than 0. Value was "+value+".","LogBatch_Tid");
				tid=value;
			}
		}	
		/// <summary>
		/// RetAf. Must be larger or equal to 0.
		/// </summary>
		public int RetAf{
			get{
				if (retAf<0)
					throw new DataValidatingException("\nRetAf property less than 0.","LogBatch_RetAf");
				return retAf;
			}
			set{
				if (value<0 )
					throw new DataValidatingException("\nRetAf set value less than 0. Value was "+value+".","LogBatch_RetAf");
				retAf=value;
			}
		}		
		/// <summary>
		/// Date and time when database update occured.
		/// </summary>
		public DateTime DatoTid{
			get{
				if (0>datoTid.Hour || datoTid.Hour>23 || 0>datoTid.Minute || datoTid.Minute >59)
					throw new DataValidatingException("\nDatoTid property not a valid DateTime objekt.","LogBatch_DatoTid");
				return datoTid;
			}
			set{
				if (0>value.Hour || value.Hour>23 || 0>value.Minute || value.Minute >59)
					throw new DataValidatingException("\nDatoTid set value not a valid DateTime objekt. Value was "+value+".","LogBatch_DatoTid");
				datoTid=value;
			}
		}
		/// <summary>
		/// Transaction number. Should always be larger or equal to 0.
		/// </summary>
		public int TransactionNo{
			get{
				if (transactionNo<0)
					throw new DataValidatingException("\nTransactionNo property less than 0.","LogBatch_TransactionNo");
				return transactionNo;
			}
			set{
				if (value<0 )
					throw new DataValidatingException("\nTransactionNo set value less than 0. Value was "+value+".","LogBatch_TransactionNo");
				transactionNo=value;
			}
		}							
		/// <summary>
		/// Gets or sets Type. Type can only contain a LOG_BATCH_TYPE enum value
		/// </summary>
		public LOG_BATCH_TYPE Type {
			get{
				if (!Enum.IsDefined(typeof(LOG_BATCH_TYPE), type))
					throw new DataValidatingException("\nType property not a valid enum. ", "LogBatch_Type");
				return type;}
			set{
				if (!Enum.IsDefined(typeof(LOG_BATCH_TYPE), value))
					throw new DataValidatingException("\nType set value not a valid enum. Value was "+value+".", "LogBatch_Type");
				type = value;}				
		}	
		/// <summary>
		/// Gets or sets Status. Status can only contain a LOG_BATCH_STATUS enum value.
		/// </summary>
		public LOG_BATCH_STATUS Status {
			get{
				if (!Enum.IsDefined(typeof(LOG_BATCH_STATUS), status))
					throw new DataValidatingException("\nStatus property not a valid enum. ", "LogBatch_Status");
				return status;}
			set{
				if (!Enum.IsDefined(typeof(LOG_BATCH_STATUS), value))
					throw new DataValidatingException("\nStatus set value not a valid enum. Value was "+value+".", "LogBatch_Status");
				status = value;}				
		}	
		/// <summary>
		/// ActualAmount must be a value between -99.999.999,999 and 99.999.999,999
		/// </summary>
		public double ActualAmount {
			get{
				// Both bounds are inclusive. The limit 99999999.999 is what the messages write as
				// 99.999.999,999, with dots grouping thousands and a comma before the decimals.
				if (-99999999.999>actualAmount || actualAmount>99999999.999)
					throw new DataValidatingException("\nActualAmount property not between -99.999.999,999 and 99.999.999,999.","LogBatch_ActualAmount");
				return actualAmount;}
			set{
				if (-99999999.999>value || value>99999999.999)
					throw new DataValidatingException("\nActualAmount set value not between -99.999.999,999 and 99.999.999,999. Value was "+value+".","LogBatch_ActualAmount");
				actualAmount = value;}				
		}			
		/// <summary>
		/// Gets or sets Description. Single quotes are removed from the value.
		/// </summary>
		public string Description {
			get{
				return description;}
			set{
				// Removes every single quote, so "it's" becomes "its". A value passing through
				// this setter a second time, as in clone(), comes out unchanged.
				value = value.Replace("'","");	
				description = value;
			}				
		}		
		/// <summary>
		/// FK_LogOrder_tID. miust be larger or equal to 0.
		/// </summary>
		public int FK_LogOrder_tID{
			get{
				if (fK_LogOrder_tID<0)
					throw new DataValidatingException("\nFK_LogOrder_tID property less than 0.","LogBatch_FK_LogOrder_tID");
				return fK_LogOrder_tID;
			}
			set{
				if (value<0 )
					throw new DataValidatingException("\nFK_LogOrder_tID set value less than 0. Value was "+value+".","LogBatch_FK_LogOrder_tID");
				fK_LogOrder_tID=value;
			}
		}		
		/// <summary>
		/// FK_IfPen_ID. Must be between 0 and 999
		/// </summary>
		public int FK_IfPen_ID{
			get{
				if (0>fK_IfPen_ID || fK_IfPen_ID>999)
					throw new DataValidatingException("\nFK_IfPen_ID property not between 0 and 999.","LogBatch_FK_IfPen_ID");
				return fK_IfPen_ID;
			}
			set{
				if (0>value || value>999)
					throw new DataValidatingException("\nFK_IfPen_ID set value not between 0 and 999. Value was "+value+".","LogBatch_FK_IfPen_ID");
				fK_IfPen_ID=value;
			}
		}
		/// <summary>
		/// FK_IfPen_tID. Must be larger or equal to 0.
		/// </summary>
		public int FK_IfPen_tID{
			get{
				if (fK_IfPen_tID<0)
					throw new DataValidatingException("\nFK_IfPen_tID property less than 0.","LogBatch_FK_IfPen_tID");
				return fK_IfPen_tID;
			}
			set{
				if (value<0 )
					throw new DataValidatingException("\nFK_IfPen_tID set value less than 0. Value was "+value+".","LogBatch_FK_IfPen_tID");
				fK_IfPen_tID=value;
			}
		}		
		/// <summary>
		/// FK_Scale_ID. must be between 0 and 5.
		/// </summary>
		public int FK_Scale_ID{
			get{
				if (0>fK_Scale_ID || fK_Scale_ID>5)
					throw new DataValidatingException("\nFK_Scale_ID property not between 0 and 5.","LogBatch_FK_Scale_ID");
				return fK_Scale_ID;
			}
			set{
				if (0>value || value>5)
					throw new DataValidatingException("\nFK_Scale_ID set value not between 0 and 5. Value was "+value+".","LogBatch_FK_Scale_ID");
				fK_Scale_ID=value;
			}
		}
		/// <summary>
		/// FK_IfSilo_ID. must be between 0 and 199
		/// </summary>
		public int FK_IfSilo_ID{
			get{
				if (0>fK_IfSilo_ID || fK_IfSilo_ID>199)
					throw new DataValidatingException("\nFK_IfSilo_ID property not between 0 and 199.","LogBatch_FK_IfSilo_ID");
				return fK_IfSilo_ID;
			}
			set{
				if (0>value || value>199)
					throw new DataValidatingException("\nFK_IfSilo_ID set value not between 0 and 199. Value was "+value+".","LogBatch_FK_IfSilo_ID");
				fK_IfSilo_ID=value;
			}
		}
		/// <summary>
		/// FK_Batch_ID. Must be larger or equal to 0
		/// </summary>
		public int FK_Batch_ID{
			get{
				if (fK_Batch_ID<0)
					throw new DataValidatingException("\nFK_Batch_ID property less than 0.","LogBatch_FK_Batch_ID");
				return fK_Batch_ID;
			}
			set{
				if (value<0 )
					throw new DataValidatingException("\nFK_Batch_ID set value less than 0. Value was "+value+".","LogBatch_FK_Batch_ID");
				fK_Batch_ID=value;
			}
		}	
		/// <summary>
		/// FK_ToBatch_ID. Must be larger or equal to 0.
		/// </summary>
		public int FK_ToBatch_ID{
			get{
				if (fK_ToBatch_ID<0)
					throw new DataValidatingException("\nFK_ToBatch_ID property less than 0.","LogBatch_FK_ToBatch_ID");
				return fK_ToBatch_ID;
			}
			set{
				if (value<0 )
					throw new DataValidatingException("\nFK_ToBatch_ID set value less than 0. Value was "+value+".","LogBatch_FK_ToBatch_ID");
				fK_ToBatch_ID=value;
			}
		}		
		/// <summary>
		/// CalcFeedingAmount. Must be larger or equal to -99.999,999 and smaller than 99.999,999.
		/// </summary>
		public double CalcFeedingAmount {
			get{
				// Both bounds are inclusive, so -99999.999 and 99999.999 themselves are accepted.
				if (-99999.999>calcFeedingAmount || calcFeedingAmount>99999.999)
					throw new DataValidatingException("\nCalcFeedingAmount property not between -99.999,999 and 99.999,999.","LogBatch_CalcFeedingAmount");
				return calcFeedingAmount;}
			set{
				if (-99999.999>value || value>99999.999)
					throw new DataValidatingException("\nCalcFeedingAmount set value not between -99.999,999 and 99.999,999. Value was "+value+".","LogBatch_CalcFeedingAmount");
				calcFeedingAmount = value;}				
		}
		/// <summary>
		/// BatchPcid. Must be between 0 and 199
		/// </summary>
		public int BatchPcid{
			get{
				if (0>batchPcid || batchPcid>199)
					throw new DataValidatingException("\nBatchPcid property not between 0 and 199.","LogBatch_BatchPcid");
				return batchPcid;
			}
			set{
				if (0>value || value>199)
					throw new DataValidatingException("\nBatchPcid set value not between 0 and 199. Value was "+value+".","LogBatch_BatchPcid");
				batchPcid=value;
			}
		}
		#endregion

		#region Public functions
		public LogBatch clone()
		{
			// Reads through the getters and writes through the typed constructor's setters, so a
			// field holding an invalid value makes clone throw DataValidatingException. The
			// Description string is shared with the original; strings cannot be changed in place.
			LogBatch retLogBatch = new LogBatch(
				Tid, 
				RetAf, 
				DatoTid,
				TransactionNo,
				Type,
				Status,
				ActualAmount,
				Description,
				FK_LogOrder_tID,
				FK_IfPen_ID,
				FK_IfPen_tID,
				FK_Scale_ID,
				FK_IfSilo_ID,
				FK_Batch_ID,
				FK_ToBatch_ID,
				CalcFeedingAmount,
				BatchPcid
				);
			return		retLogBatch;
		}
		/// <summary>
		/// Compares two LogBatch objects by Tid
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public int Compare (Object x, Object y) 
		{
			// Orders ascending by Tid: the result is negative when x.Tid is smaller and 0 when the
			// two are equal, so Tids 3 and 7 give a negative result. Both arguments must be
			// LogBatch objects. Another type throws InvalidCastException and null throws
			// NullReferenceException.
			return Convert.ToInt32(((LogBatch)x).Tid).CompareTo(Convert.ToInt32(((LogBatch)y).Tid));
		}


		/// <summary>
		/// Constructor used when a class implementing ISerializable interface is deserialized.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public LogBatch(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {			
			// The field initializer for description has already run before this call.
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
