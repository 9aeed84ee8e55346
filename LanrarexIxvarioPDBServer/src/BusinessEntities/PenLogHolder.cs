using System;
using System.Collections;

using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
   /// <summary>
   /// This class holds all PenLogs
   /// This class is a singleton.
   /// </summary>
   public class PenLogHolder
   {
      /// <summary>The static instance reference</summary>
      static PenLogHolder instance = null;
      private LoadStatements loadStatement = new LoadStatements();
      private InsertStatements insertStatement = new InsertStatements();
      private UpdateStatements updateStatement = new UpdateStatements();
      private DeleteStatements deleteStatement = new DeleteStatements();

      /// <summary>Hashtable to hold PenLogs</summary>
      private Hashtable penLogHT = new Hashtable();


      /// <summary>Private Constructor</summary>
      private PenLogHolder()
      {
      }


      /// <summary>
      /// Returns an initialized instance of PenLogHolder
      /// </summary>
      public static PenLogHolder Instance
      {
         get
         {
            if (instance == null)
            {
               instance = new PenLogHolder();
            }
            return instance;
         }
      }


  
    
      /// <summary>
      /// Method to get PenLogs between the Datetimes
      /// </summary>
      /// <param name="fromDate">The startdate</param>
      /// <param name="toDate">The enddate</param>
      /// <returns>The Result of the operation</returns>
      public Result FDB_getPenLogs(DateTime fromDate, DateTime toDate)
      {

			// Both bounds are inclusive. The result is a new Hashtable keyed by Tid that refers to
			// the same PenLog objects as the cache.
			lock (DatabaseLock.Instance)
			{
				Result tmpResult = new Result();
				Hashtable tmpHT = new Hashtable();

				try
				{
					foreach (DictionaryEntry hashEntry in this.penLogHT)
					{
						PenLog tmpPenLog = (PenLog)hashEntry.Value;

						// Only ticks are compared, so DateTimeKind is ignored on both sides.
						if (tmpPenLog.TimeStamp_DateTime.Ticks >= fromDate.Ticks)
						{
							if (tmpPenLog.TimeStamp_DateTime.Ticks <= toDate.Ticks)
							{
								tmpHT.Add(tmpPenLog.Tid, tmpPenLog);
							}
						}
					}

					tmpResult.setResult(true, tmpHT);
				}
				catch (Exception)
				{

					tmpResult.setResult(false, null);
					tmpResult.ErrorCode = ERROR_CODE.FAILED_TO_READ;
					return tmpResult;
				}
				return tmpResult;
			}
      }
 
      /// <summary>
      /// Load all PenLogs to memory from DB.
      /// <returns>True or False</returns>
      /// </summary>

      public bool loadPenLogs()
      {

			lock (DatabaseLock.Instance)
			{
				try
				{
					this.penLogHT = this.loadStatement.loadAllPenLogs();
				}
				catch (Exception)
				{
					return false;
				}
			}
			return true;
      }
    
      /// <summary>
      /// Inserts a new PenLog
      /// </summary>
      /// <param name="newPenLog">The new PenLog</param>
      /// <returns>True or False</returns>
      /// 
      public bool insertPenLog(PenLog newPenLog)
      {

			lock (DatabaseLock.Instance)
			{
				LogToFile.Instance.logALineToFile("Start of insertPenLog-function. " + newPenLog.ToString(), false);

				try
				{
					// The string is parsed before the insert, so a malformed TimeStamp throws
					// before anything reaches the database.
					newPenLog.TimeStamp_DateTime = createDateTimeObject(newPenLog.TimeStamp);

					newPenLog = this.insertStatement.insertPenLog(newPenLog);
					// Add throws on a Tid already present. In that case false is returned,
					// although the database insert has already happened.
					this.penLogHT.Add(newPenLog.Tid, newPenLog);
				}
				catch (Exception e)
				{
					LogToFile.Instance.logALineToFile(e.ToString(), true);
					return false;
				}
			}
			return true;
      }
      /// <summary>
      /// Deletes all PenLogs in the DB and in the Hashtable
      /// </summary>
      /// <returns>True or False</returns>
      /// 
      public bool cleanupPenLog()
		{
			// loadPenLogs takes the same lock again on this thread. Monitor locks are re-entrant,
			// so this does not block.
			lock (DatabaseLock.Instance)
			{
				LogToFile.Instance.logALineToFile("Start of cleanupPenLog-function.", false);

				try
				{
					// The steps run in order: delete in the database, empty the cache, then
					// reload. After that the cache holds whatever rows the cleanup left.
					this.deleteStatement.cleanupPenLogs();
					this.penLogHT.Clear();
					if (!this.loadPenLogs())
					{
						return false;
					}
				}
				catch (Exception e)
				{
					LogToFile.Instance.logALineToFile(e.StackTrace, true);
					return false;
				}
			}
			return true;
      }

      /// <summary>
      /// Help method to create a DateTime object from a string representing a date/time
      /// </summary>
      /// <param name="dateString">The input string</param>
      /// <returns>A DateTime object</returns>
      /// 
		public DateTime createDateTimeObject(string dateString)
		{
			try
			{
				// The expected layout is positions 0-3 year, 4-5 month, 6-7 day, 9-10 hour, 11-12
				// minute and 13-14 second. The character at 8 is never read.
				if (dateString.Length != 15)
				{
					throw new Exception("TimeStamp did not have the correct format");
				}

				int year = Convert.ToInt32(dateString.Substring(0, 4));
				int month = Convert.ToInt32(dateString.Substring(4, 2));
				int day = Convert.ToInt32(dateString.Substring(6, 2));

				int hour = Convert.ToInt32(dateString.Substring(9, 2));
				int min = Convert.ToInt32(dateString.Substring(11, 2));
				int sec = Convert.ToInt32(dateString.Substring(13, 2));


				// The result has DateTimeKind Unspecified. Out-of-range parts, such as month 13,
				// throw here and are rewrapped below.
				return new DateTime(year, month, day, hour, min, sec);
			}
			catch (Exception e)
			{
				// Every failure, including a wrong length, is rethrown as a plain Exception with
				// the inner message and stack trace in its text.
				throw new Exception("Could not create DateTime object. " + e.Message + e.StackTrace);
			}
		}

   }
}
