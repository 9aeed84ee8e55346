/*
 * Caches Reference and LogProgramProcess objects in Hashtables, each owned by a lazily created
 * singleton, and keeps those caches in step with the database and the GUI. Loading replaces a
 * whole table from LoadStatements. Changes go first to the database through the statement classes,
 * then onto the cached object, then to GuiHelperComponent. Most methods hold the lock on
 * DatabaseLock.Instance and call one another while holding it, which works because Monitor locks
 * are reentrant. Reference status changes are made on a clone, so the cached object is only
 * altered after the database update returns.
 */
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public class ReferenceHolder
	{
		#region Member Variables
		/// <summary>
		/// Created on the first read of Instance and kept for the life of the process.
		/// </summary>
		private static ReferenceHolder instance;
		
		private LoadStatements loadStatement = new LoadStatements();
		private InsertStatements insertStatement = new InsertStatements();
		private UpdateStatements updateStatement = new UpdateStatements();
		private DeleteStatements deleteStatement = new DeleteStatements();
		/// <summary>
		/// Keyed by reference id and filled wholesale by loadReference; entries are changed in
		/// place by updateReference and never added or removed singly.
		/// </summary>
		private Hashtable referencesHT = new Hashtable();
		#endregion
		
		#region Constructor
		private ReferenceHolder()
		{
		}
		#endregion
		
		#region Property accessor	
		
		public static ReferenceHolder Instance
		{
			get
			{
				if ( instance == null )
				{
					instance = new ReferenceHolder();
				}
				return instance;
			}
		}

		/// <summary>
		/// Reports whether a reference has been answered: IsSet is true only when the cached status
		/// is RESPONDED. Unlike the other readers, it reads the table without taking the database
		/// lock.
		/// </summary>
		public RemoteReference checkReference(int referenceId)
		{
			RemoteReference outRef = new RemoteReference();
			
			try
			{				
				outRef.Type = REMOTE_RETURN_TYPE.REMOTE_BIT;
				outRef.RefId = referenceId;

				// An id with no entry yields null here, so the Status read below throws, and that
				// exception reaches the caller through the rethrowing catch blocks.
				Reference aReferenceInstance = (Reference) referencesHT[referenceId];
				
				if(aReferenceInstance.Status == REFERENCE_STATUS.RESPONDED) 
				{
					outRef.IsSet = true;
				}
				else
				{
					outRef.IsSet = false;
				}
			}
			catch (DatabaseErrorException)
			{
				throw;
			}
			catch (Exception)
			{
				throw;
			} 
			return outRef;
		}

		/// <summary>
		/// Sets a reference back to OUTSTANDING through updateReference. Every failure, including a
		/// missing id or a failed update, ends in the catch below and returns false rather than
		/// throwing.
		/// </summary>
		public bool clearReference(int referenceId)
		{
			lock (DatabaseLock.Instance)
			{
			try
			{
				Reference referenceInstance = (Reference) referencesHT[referenceId];

				// The clone carries the new status to updateReference, which copies it onto the
				// cached object only after the database write succeeds.
				Reference newReferenceInstance = referenceInstance.clone();
				newReferenceInstance.Status = REFERENCE_STATUS.OUTSTANDING;

				if (!updateReference(new Result(newReferenceInstance)).Succeed)
				{
					throw new DatabaseErrorException("updateReference failed");
				}
}
			catch (Exception)
			{
				return false;
			}

			}
			
			return true;
		}
		
		/// <summary>
		/// Marks a reference RESPONDED and returns whether updateReference succeeded; a missing id
		/// makes clone throw, so the result is false.
		/// </summary>
		public bool setReference(int referenceId)
		{
			bool retValue = false;
			
			lock (DatabaseLock.Instance)
			{
				try
				{
					Reference referenceInstance = (Reference) referencesHT[referenceId];

					Reference newReferenceInstance = referenceInstance.clone();
					newReferenceInstance.Status = REFERENCE_STATUS.RESPONDED;

					retValue = Instance.updateReference(new Result(newReferenceInstance)).Succeed;
					// This line is written whenever updateReference returns, whether or not it
					// succeeded.
					LogToFile.Instance.logALineToFile("Reference (" + referenceId + ") set and saved to DB", true);
				}
				catch (Exception e)
				{
					System.Console.WriteLine(e.Message);
					System.Console.WriteLine(e.StackTrace);
					return false;
				}
			}
			
			return retValue;
		}

		/// <summary>
		/// Marks a reference RESPONDED and saves it together with a program line state in one
		/// update; false on a missing id, a failed update or any exception.
		/// </summary>
		public bool setReference(int referenceId, PersistentProgramLineState persistentProgramLineState)
		{
			lock (DatabaseLock.Instance)
			{
				try
				{
					Reference newReferenceInstance = ((Reference) referencesHT[referenceId]).clone();
					newReferenceInstance.Status = REFERENCE_STATUS.RESPONDED;

					if ( ! updateReference_PersistentProgramLineState(newReferenceInstance, persistentProgramLineState) )
						return false;
				}
				catch (Exception e)
				{
					System.Console.WriteLine(e.Message);
					System.Console.WriteLine(e.StackTrace);
					return false;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Returns the cached object itself rather than a copy, or null when the id is not in the
		/// table.
		/// </summary>
		public Reference getReference(int referenceId)
		{
			Reference referenceInstance = null;
			bool gotLock = false;
			
			try
			{
				System.Threading.Monitor.Enter(DatabaseLock.Instance, ref gotLock);
				referenceInstance = (Reference) referencesHT[referenceId];
			}
			finally
			{
				if (gotLock) System.Threading.Monitor.Exit(DatabaseLock.Instance);
			}
			
			return referenceInstance;
		}

		/// <summary>
		/// Sets every reference that is not already OUTSTANDING back to OUTSTANDING. A
		/// DatabaseErrorException is rethrown, while any other exception yields false. References
		/// updated before a failure keep their new status.
		/// </summary>
		public bool clearAllReferences()
		{
			lock (DatabaseLock.Instance)
			{
			try
			{
				IDictionaryEnumerator en = referencesHT.GetEnumerator();
				Reference referenceInstance;
  
				// Changing the status alters only the stored objects and adds or removes no keys,
				// so this Hashtable enumeration stays valid while updateReference runs.
				while (en.MoveNext())
				{
					referenceInstance = (Reference) en.Value;
					if ( referenceInstance.Status != REFERENCE_STATUS.OUTSTANDING )
					{
						Reference newReferenceInstance = referenceInstance.clone();
						newReferenceInstance.Status = REFERENCE_STATUS.OUTSTANDING;

						if ( ! updateReference(new Result(newReferenceInstance)).Succeed)
						{
							throw new DatabaseErrorException("updateReference failed");
						}
					}
				}
}
catch (DatabaseErrorException)
{
	throw;
}
			catch (Exception)
			{
				return false;
			}
			} // lock
			
			return true;
		}
		
		/// <summary>
		/// Returns all references ordered by key, for example keys 3, 1 and 2 come back as 1, 2 and
		/// 3. Any exception, such as keys that cannot be compared while sorting, gives a failed
		/// Result with DATABASE_ERROR.
		/// </summary>
		public Result getAllReference()
		{
			Result result = new Result();
			bool gotLock = false;
			
			try
			{
				System.Threading.Monitor.Enter(DatabaseLock.Instance, ref gotLock);
				ReferenceList_Adv referencesList = new ReferenceList_Adv();

				// The Hashtable's keys are not sorted, so we sort it ourselves
				//   before returning it back
				SortedList sortedList = new SortedList();
				IDictionaryEnumerator en = referencesHT.GetEnumerator();
				while (en.MoveNext())
				{
					sortedList.Add(en.Key, en.Value);
				}
				
				en = sortedList.GetEnumerator();
				while (en.MoveNext())
				{
					// Entries whose ReferenceNo is 0 are left out of the returned list.
					if (((Reference) en.Value).ReferenceNo != 0)
						referencesList.Add(((Reference) en.Value));
				}
				
				result.setResult(true, referencesList);
			}
			catch(Exception)
			{
				result.setResult(false, null);
				result.ErrorCode = ERROR_CODE.DATABASE_ERROR;
				return result;
			}
			finally
			{
				if (gotLock) System.Threading.Monitor.Exit(DatabaseLock.Instance);
			}
			return result;
		}
		
		
		// This should only be called through the ProgramLineLoader
		// AFTER the script table has been loaded.
		public bool loadReference()
		{
			bool gotLock = false;
			
			try
			{
				System.Threading.Monitor.Enter(DatabaseLock.Instance, ref gotLock);
				// Swaps in a new table, so objects returned earlier by getReference are no longer
				// the cached ones.
				referencesHT = loadStatement.loadAllReference();
			}
			catch (Exception )
			{
				return false;
			}
			finally
			{
				if (gotLock) System.Threading.Monitor.Exit(DatabaseLock.Instance);
			}
			
			return true;
		}
		
		/// <summary>
		/// Applies the Reference in inResult to the cached entry with the same ReferenceNo and
		/// returns inResult. On success its entity is the cached object. A failure gives
		/// REFERENCE_NOT_EXISTED when the entry is missing and DATABASE_UPDATE_ERROR when any step
		/// throws.
		/// </summary>
		public Result updateReference(Result inResult)
		{
			lock (DatabaseLock.Instance)
			{
				Reference oldReference = null;
				Reference newReference = (Reference) inResult.EntityObject;				
				
				// First, check if the reference in the update object is actually in our database.
				//   if it is not, return a failed result.
				oldReference = (Reference) referencesHT[newReference.ReferenceNo];
				if (oldReference == null)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.REFERENCE_NOT_EXISTED;
					return inResult;
				}
				
				// First, update into database
				//   secondly, update the cached reference
				//   thirdly, update the GUI
				try
				{
					newReference = updateStatement.updateReference(newReference);
					// The database's returned object is copied onto the cached instance, and the
					// table entry is not replaced, so code holding that instance sees the new
					// values.
					BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newReference, oldReference, "ReferenceNo");
					
					GuiHelperComponent.Instance.updateReference(oldReference);
				}
				catch (Exception )
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.DATABASE_UPDATE_ERROR;
					return inResult;
				}
				
				inResult.setResult(true, oldReference);
			}
			return inResult;
		}

		/// <summary>
		/// Sends a reference and a program line state to the database in one call. Each returned
		/// RelatedTable is then routed by its TableName: "Reference" updates the cached reference
		/// and the GUI, and "PersistentProgramLineState" replaces the entry in
		/// PersistentProgramLineStateHolder. Returns false when the reference is not cached or
		/// anything throws.
		/// </summary>
		public bool updateReference_PersistentProgramLineState(Reference newReference, PersistentProgramLineState newPersistentProgramLineState)
		{
			lock (DatabaseLock.Instance)
			{
				ArrayList returnArrayList = null;
				
				Reference oldReference = (Reference) referencesHT[newReference.ReferenceNo];
				if (oldReference == null)
				{
					return false;
				}
				
				try
				{
					returnArrayList = updateStatement.updateReference_PersistentProgramLineState(newReference, newPersistentProgramLineState);

					foreach (RelatedTable table in returnArrayList )
					{
						if ( table.TableName.Equals("Reference") )			// reference info
						{
							newReference = (Reference) table.ReturnObject;
							BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newReference, oldReference, "ReferenceNo");
							GuiHelperComponent.Instance.updateReference(newReference);
						}
						if ( table.TableName.Equals("PersistentProgramLineState") )	// persistent program line state info
							PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState((PersistentProgramLineState) table.ReturnObject);
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
			
			return true;
		}

		#endregion
	}
	
			
	/// <summary>
	/// Same singleton-and-cache pattern as ReferenceHolder, for LogProgramProcess entries keyed by
	/// Id. Each entry also carries a NextStartTime copied from its ProgramProcess in
	/// ProgramProcessHolder.
	/// </summary>
	public class LogProgramProcessHolder
	{
		#region Member Variables
		private static LogProgramProcessHolder instance;
		
		private LoadStatements loadStatement = new LoadStatements();
		private InsertStatements insertStatement = new InsertStatements();
		private UpdateStatements updateStatement = new UpdateStatements();
		private DeleteStatements deleteStatement = new DeleteStatements();
		private Hashtable logProgramProcessHT = new Hashtable();
		#endregion
		
		#region Constructor
		private LogProgramProcessHolder()
		{

		}
		#endregion
		
		#region Property accessor	
		
		public static LogProgramProcessHolder Instance
		{
			get
			{
				if ( instance == null )
				{
					instance = new LogProgramProcessHolder();
				}
				return instance;
			}
		}

		#region getProgramProcess
		/// <summary>
		/// A missing id gives a failed Result with no entity and no error code; an exception gives
		/// GENERAL_ERROR.
		/// </summary>
		public Result getLogProgramProcess(int logProgramProcessId)
		{
			lock (DatabaseLock.Instance)
			{
				Result result = new Result();
				LogProgramProcess logProgramProcessInstance;
				try
				{
					logProgramProcessInstance = (LogProgramProcess) logProgramProcessHT[logProgramProcessId];
					if (logProgramProcessInstance != null)
					{
						result.setResult(true, logProgramProcessInstance);
					}
					else
					{
						result.setResult(false, logProgramProcessInstance);
					}
				}
				catch (Exception)
				{
					result.setResult(false, null);
					result.ErrorCode = ERROR_CODE.GENERAL_ERROR;
					return result;
				}
				return result;
			}
		}
		#endregion
		#region getAllProgramProcesses
		/// <summary>
		/// Returns every entry sorted by key, with no entries filtered out, unlike getAllReference.
		/// </summary>
		public Result getAllLogProgramProcesses()
		{
			Result result = new Result();
			bool gotLock = false;
			
			try
			{
				System.Threading.Monitor.Enter(DatabaseLock.Instance, ref gotLock);
				LogProgramProcessList_Adv logProgramProcessList = new LogProgramProcessList_Adv();
				
				// The Hashtable's keys are not sorted, so we sort it ourselves
				//   before returning it back
				SortedList sortedList = new SortedList();
				IDictionaryEnumerator en = logProgramProcessHT.GetEnumerator();
				while (en.MoveNext())
				{
					sortedList.Add(en.Key, en.Value);
				}
				
				en = sortedList.GetEnumerator();
				while (en.MoveNext())
				{
					logProgramProcessList.Add(((LogProgramProcess) en.Value));
				}
				
				result.setResult(true, logProgramProcessList);
			}
			catch(Exception)
			{
				result.setResult(false, null);
				result.ErrorCode = ERROR_CODE.DATABASE_ERROR;
				return result;
			}
			finally
			{
				if (gotLock) System.Threading.Monitor.Exit(DatabaseLock.Instance);
			}
			return result;
		}
		#endregion

		/// <summary>
		/// Reloads the table and then fills each entry's NextStartTime from ProgramProcessHolder,
		/// so program processes must already be loaded there. If a lookup yields no ProgramProcess,
		/// the property read throws and the method returns false, with the new table already in
		/// place.
		/// </summary>
		public bool loadLogProgramProcesses()
		{
			lock (DatabaseLock.Instance)
			{
				try
				{
					logProgramProcessHT = loadStatement.loadAllLogProgramProcesses();

					IDictionaryEnumerator en = logProgramProcessHT.GetEnumerator();
					LogProgramProcess logProgramProcessInstance;
					ProgramProcess programProcessInstance;
					  
					while (en.MoveNext())
					{
						logProgramProcessInstance = (LogProgramProcess) en.Value;
						programProcessInstance = (ProgramProcess) ProgramProcessHolder.Instance.getProgramProcess(logProgramProcessInstance.ProgramProcessNo).EntityObject;
						logProgramProcessInstance.NextStartTime = programProcessInstance.StartTime;
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Rejects an entry whose Id is already cached with LOGPROGRAMPROCESS_EXISTED. Otherwise it
		/// inserts the entry into the database, fills Name and NextStartTime from its
		/// ProgramProcess, caches it and notifies the GUI. Any exception during these steps gives
		/// DATABASE_INSERT_ERROR.
		/// </summary>
		public Result insertLogProgramProcess(Result inResult)
		{
			lock (DatabaseLock.Instance)
			{
				LogProgramProcess newLogProgramProcess = (LogProgramProcess) inResult.EntityObject;
				LogProgramProcess existsLogProgramProcess = (LogProgramProcess) getLogProgramProcess(newLogProgramProcess.Id).EntityObject;

				if(existsLogProgramProcess != null)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.LOGPROGRAMPROCESS_EXISTED;
					return inResult;
				}

				
				try
				{
					// The cache key below is the Id of the object returned by the insert, not the
					// Id that was checked above.
					newLogProgramProcess = insertStatement.insertLogProgramProcess(newLogProgramProcess);
					
					ProgramProcess newProgramProcess = (ProgramProcess) ProgramProcessHolder.Instance.getProgramProcess(newLogProgramProcess.ProgramProcessNo).EntityObject;
					newLogProgramProcess.Name = newProgramProcess.Name;
					newLogProgramProcess.NextStartTime = newProgramProcess.StartTime;
					
					logProgramProcessHT.Add(newLogProgramProcess.Id, newLogProgramProcess);

				}
				catch (Exception)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.DATABASE_INSERT_ERROR;
					return inResult;
				}
				
				// The GUI is told about the new entry only once the database insert and the
				// caching have both succeeded.
				GuiHelperComponent.Instance.insertLogProgramProcesses(newLogProgramProcess);
				
				inResult.setResult(true, newLogProgramProcess);
			}
			
			return inResult;
		}
		
		/// <summary>
		/// Copies a program process's StartTime into the NextStartTime of every cached entry whose
		/// ProgramProcessNo matches it. Only the cache is changed; nothing is written to the
		/// database.
		/// </summary>
		public bool updateLogProgramProcessInHolder(ProgramProcess programProcess)
		{
			lock (DatabaseLock.Instance)
			{
				try
				{
					IDictionaryEnumerator en = logProgramProcessHT.GetEnumerator();
					LogProgramProcess logProgramProcessInstance;
	  
					while (en.MoveNext())
					{
						logProgramProcessInstance = (LogProgramProcess) en.Value;
						if ( logProgramProcessInstance.ProgramProcessNo.Equals(programProcess.ProgramProcessNumber) )
						{
							logProgramProcessInstance.NextStartTime = programProcess.StartTime;
						}
					}
				}
				catch (Exception )
				{
					return false;
				}
			}			
			return true;
		}

		/// <summary>
		/// Runs the database cleanup, then rebuilds the cache from the database and refreshes the
		/// GUI. It returns false, after logging the stack trace, if any of these steps throws.
		/// </summary>
		public bool cleanupLogProgramProcess()
		{
			lock (DatabaseLock.Instance)
			{
				LogToFile.Instance.logALineToFile("Start of cleanupLogProgramProcess-function.", false);
				try
				{
					deleteStatement.cleanupLogProgramProcess();
					// The table is emptied before the reload so that entries removed by the
					// cleanup disappear from the cache.
					logProgramProcessHT.Clear();
					loadLogProgramProcesses();
					GuiHelperComponent.Instance.cleanupLogProgramProcesses();
				}
				catch (Exception e)
				{
					LogToFile.Instance.logALineToFile(e.StackTrace, true);
					return false;
				}
			}
			
			return true;
		}
		#endregion
	}	
}
