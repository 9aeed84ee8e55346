/*
 * Keeps an in-memory cache of mixes keyed by mix id, together with their MixesConsistOf entries
 * (component and amount per mix), and derives each mix's weighted analysis values from the batches
 * of its components. It also writes edits to the database and passes them on to the GUI and
 * subscribed clients. Every public method locks DatabaseLock.Instance, so cache reads and writes
 * are serialized with other code using that lock. loadMixesConsistOfs has to run before loadMixes,
 * which attaches the entries to their mixes and recalculates each one. Updates change the cached
 * objects in place by copying returned rows onto them, so references handed out earlier see the
 * new values.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for MixesHolder.
	/// </summary>
	public class MixesHolder
	{
		static MixesHolder instance ;
		private LoadStatements loadStatement = new LoadStatements();
		private InsertStatements insertStatement = new InsertStatements();
		private UpdateStatements updateStatement = new UpdateStatements();
		private DeleteStatements deleteStatement = new DeleteStatements();
		/// <summary>
		/// Mix id to Mixes; each Mixes holds its own MixesConsistOfHT keyed by component id.
		/// </summary>
		private Hashtable mixesHT = new Hashtable() ;
		/// <summary>
		/// Flat table of every MixesConsistOf as loaded; loadMixes distributes its entries into the
		/// per-mix tables.
		/// </summary>
		private Hashtable mixesConsistOfHT = new Hashtable() ;
		private MixesHolder()
		{
		}
		public static MixesHolder Instance
		{
			get 
			{
				if(instance == null)
				{
					instance = new MixesHolder() ;
				}
				return instance ;
			}
		}

		/// <summary>
		/// A missing id gives Succeed false with a null entity, because the Hashtable indexer
		/// returns null for absent keys instead of throwing.
		/// </summary>
		public Result getMixes(int mixesId)
		{
			Result result = new Result() ;
			lock(DatabaseLock.Instance)
			{
				try
				{
					Mixes mixes = (Mixes)mixesHT[mixesId] ;
					if(mixes != null)
					{
						result.setResult(true, mixes) ;
					}
					else
					{
						result.setResult(false, mixes) ;
					}
				}
				catch(Exception ex)
				{
					result.setResult(false, null) ;
					result.ErrorCode = ERROR_CODE.ARGUMENT_NOT_INITIALIZED;
					return result ;
				}	
			}
			return result ;
		}

		/// <summary>
		/// Copying through a SortedList returns the mixes in ascending key order, which the
		/// Hashtable enumeration does not give. The list holds the cached objects themselves, not
		/// copies.
		/// </summary>
		public Result getAllMixes()
		{
			Result result = new Result() ;
			lock(DatabaseLock.Instance)
			{
				MixesList mixesList = new MixesList() ;
				SortedList sl = new SortedList() ;
				try
				{
					IDictionaryEnumerator _enumerator =  mixesHT.GetEnumerator() ;
					while(_enumerator.MoveNext())
					{
						sl.Add(_enumerator.Key, _enumerator.Value);
					}	 
					_enumerator = sl.GetEnumerator() ;
					while(_enumerator.MoveNext())
					{
						mixesList.List.Add((Mixes)_enumerator.Value) ;
					}	 
					result.setResult(true, mixesList) ;
				}
				catch(Exception ex)
				{
					result.setResult(false, null) ;
					result.ErrorCode = ERROR_CODE.NOT_ABLE_TO_EXECUTE_SQL_STATEMENT;
					return result ;
				}
				
			}
			return result ;
		}
		
		/// <summary>
		/// Returns the live cache table itself, so callers see later changes and enumerate it
		/// outside the lock.
		/// </summary>
		public Result getAllMixesHT()
		{
			Result result = new Result() ;
			lock(DatabaseLock.Instance)
			{
				try
				{
					result.setResult(true, mixesHT) ;
				}
				catch(Exception ex)
				{
					result.setResult(false, null) ;
					result.ErrorCode = ERROR_CODE.NOT_ABLE_TO_EXECUTE_SQL_STATEMENT;
					return result ;
				}	
			}
			return result ;
		}

		/// <summary>
		/// Builds (id as string, name) pairs for selection lists and leaves out the mix with MixId
		/// 0. The nested lock taken by getAllMixes is re-entrant for the same thread.
		/// </summary>
		public Result getAllMixesDefinitions()
		{
			Result result = new Result() ;
			lock(DatabaseLock.Instance)
			{
				ArrayList newList = new ArrayList() ;
				try
				{
					MixesList mixesList = (MixesList)getAllMixes().EntityObject ;
					foreach(Mixes mixes in mixesList.List)
					{
						if(mixes.MixId != 0)
						{
							newList.Add(new DictionaryEntry(mixes.MixId.ToString(), mixes.Name)) ;
						}
					}
				}
				catch(Exception ex)
				{
					result.setResult(false, null) ;
					result.ErrorCode = ERROR_CODE.NOT_ABLE_TO_EXECUTE_SQL_STATEMENT;
					return result ;
				}
				result.setResult(true, newList) ;
			}
			return result ;
		}

		/// <summary>
		/// Both date bounds are inclusive, compared by ticks. The result holds clones whose
		/// ingredient tables are emptied, so only the mix-level fields are returned.
		/// </summary>
		public Result FDB_getMixes(DateTime fromDate, DateTime toDate)
		{
			Result result = new Result() ;
			lock(DatabaseLock.Instance)
			{
				Hashtable newSet = new Hashtable();
				
				try
				{
					IDictionaryEnumerator _enumerator =  mixesHT.GetEnumerator() ;
					Mixes mixes;
					Mixes newMixes;
					while(_enumerator.MoveNext())
					{
						mixes = (Mixes)_enumerator.Value; 
						if(mixes.DatoTid.Ticks >= fromDate.Ticks)
						{
							if(mixes.DatoTid.Ticks <= toDate.Ticks)
							{
								newMixes = mixes.clone();
								newMixes.MixesConsistOfHT.Clear();
								newSet.Add(newMixes.MixId, newMixes);
							}
						}
					}
					result.setResult(true, newSet) ;
				}
				catch(Exception ex)
				{
					result.setResult(false, null) ;
					result.ErrorCode = ERROR_CODE.DATE_INPUT_NOT_OK;
					return result ;
				}
			}
			return result ;
		}
		
		/// <summary>
		/// Same inclusive tick range as FDB_getMixes, but it returns the cached MixesConsistOf
		/// objects themselves, keyed by their Id.
		/// </summary>
		public Result FDB_getMixesConsistOfs(DateTime fromDate, DateTime toDate)
		{
			Result result = new Result() ;
			lock(DatabaseLock.Instance)
			{
				Hashtable newSet = new Hashtable();
				
				try
				{
					IDictionaryEnumerator _enumerator =  mixesConsistOfHT.GetEnumerator() ;
					MixesConsistOf mixesConsistOf;
					while(_enumerator.MoveNext())
					{
						mixesConsistOf = (MixesConsistOf)_enumerator.Value; 
						if(mixesConsistOf.DatoTid.Ticks >= fromDate.Ticks)
						{
							if(mixesConsistOf.DatoTid.Ticks <= toDate.Ticks)
							{
								newSet.Add(mixesConsistOf.Id, mixesConsistOf );
							}
						}
					}
					result.setResult(true, newSet) ;
				}
				catch(Exception ex)
				{
					result.setResult(false, null) ;
					result.ErrorCode = ERROR_CODE.DATE_INPUT_NOT_OK;
					return result ;
				}
			}
			return result ;
		}
		
		public bool loadMixes()
		{
			lock(DatabaseLock.Instance)
			{
				Mixes mixes = null;
				MixesConsistOf mixesConsistOf = null ;
				try
				{
					// Replaces the whole mix table, so any per-mix ingredient tables built earlier
					// are dropped along with the old objects.
					mixesHT = loadStatement.loadAllMixes() ;
					IDictionaryEnumerator _enumerator =  mixesConsistOfHT.GetEnumerator() ;
					while(_enumerator.MoveNext())
					{
						mixesConsistOf = (MixesConsistOf)_enumerator.Value ;
						// Each entry is attached to the mix named by its FK_Mixes_ID. Entries of
						// mix 0 are not attached, and a component that appears twice in one mix
						// makes Add throw, so loadMixes returns false.
						mixes = (Mixes)mixesHT[mixesConsistOf.FK_Mixes_ID] ;
						if(mixes.MixId != 0)
						{
							Component component = (Component)ComponentHolder.Instance.getComponent(mixesConsistOf.FK_Component_ID).EntityObject;
							// string.Concat turns the component's Color into a string and gives an
							// empty string when it is null.
							mixesConsistOf.ColorComponent = string.Concat(component.Color);
							mixesConsistOf.ComponentName = component.Name ;
							mixes.MixesConsistOfHT.Add(mixesConsistOf.FK_Component_ID, mixesConsistOf) ;
						}
					}
					_enumerator =  mixesHT.GetEnumerator() ;
					while(_enumerator.MoveNext())
					{
						mixes = (Mixes)_enumerator.Value ;
						// calledDuringLoad is true here, so batches are read straight from the
						// silos instead of through checkComponent.
						mixes = (Mixes)calculateMixesAttributes(mixes.MixId, true).EntityObject ;
					}
				}
				catch(Exception ex)
				{
					return false ;
				}	
			}
			return true ;
		}

		public bool loadMixesConsistOfs()
		{
			lock(DatabaseLock.Instance)
			{
				try
				{
					mixesConsistOfHT = loadStatement.loadAllMixesConsistOfs() ;
				}
				catch(Exception ex)
				{
					return false ;
				}	
			}
			return true ;
		}
		
		/// <summary>
		/// Looks up the cached entry by mix id and component id. It carries that entry's display
		/// fields over to the incoming object, then copies the incoming values onto the cached
		/// entry, so the entry keeps its identity. A missing mix or entry surfaces as an exception
		/// and gives false.
		/// </summary>
		public bool replaceMixesConsistOf(MixesConsistOf newMixesConsistOf)
		{
			lock(DatabaseLock.Instance)
			{
				Mixes ingredient ;
				MixesConsistOf mixesConsistOf ;
				try
				{
					ingredient = (Mixes)mixesHT[newMixesConsistOf.FK_Mixes_ID] ;
					mixesConsistOf =  (MixesConsistOf)ingredient.MixesConsistOfHT[newMixesConsistOf.FK_Component_ID] ;
					newMixesConsistOf.ColorComponent = mixesConsistOf.ColorComponent;
					newMixesConsistOf.ComponentName = mixesConsistOf.ComponentName ;
					BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newMixesConsistOf, mixesConsistOf, "FK_Component_ID") ;
				}
				catch(Exception ex)
				{
					return false ;
				}	
			}

			return true ;
		}
		
		/// <summary>
		/// Computes amount-weighted averages of the current batch values over the mix's ingredients
		/// with a positive amount. For example, ingredient A (60 kg, dry matter 80) and ingredient
		/// B (40 kg, dry matter 90) give 80 after A and then (80·60 + 90·40)/100 = 84 after B. The
		/// result is written onto the cached mix, which is also the returned entity.
		/// </summary>
		private Result calculateMixesAttributes(int mixesId, bool calledDuringLoad)
		{
			Result result = new Result() ;
			lock(DatabaseLock.Instance)
			{
				Mixes mixes = null ;
				Mixes newMixes = null;

				mixes = ((Mixes)mixesHT[mixesId]) ;
				if(mixes == null)
				{
					result.setResult(false, null) ;
					result.ErrorCode = ERROR_CODE.HASHTABLE_ELEMENT_NULL;
					return result;
				}
				newMixes = mixes.clone();
				double drymatterPercent     = 0 ;
				double pricePerKg			= 0 ;
				double energy1PerKg        = 0 ;
				double energy2PerKg        = 0 ;
				double rawproteinPercent   = 0 ;
				double oldDrymatterPercent				= 0 ;
				double oldPricePerKg        = 0 ;
				double oldEnergy1PerKg     = 0 ;
				double oldEnergy2PerKg     = 0 ;
				double oldRawproteinPercent= 0 ;
				double total = 0 ;
				double oldTotal = 0 ;
				Batch batch = null ;

				try
				{
					IDictionaryEnumerator _enumerator = newMixes.MixesConsistOfHT.GetEnumerator() ;
					while(_enumerator.MoveNext())
					{
						MixesConsistOf mixesConsistOf = (MixesConsistOf)_enumerator.Value ;
						// Ingredients with zero or negative amount take no part and do not add to
						// total, so total cannot be zero when it is used as a divisor.
						if(mixesConsistOf.ComponentAmount <= 0)
						{
							continue ;
						}
						// During load, the component's first silo batch is used, and a silo
						// without batches leaves batch null. Otherwise the batch is taken from the
						// Result that checkComponent returns.
						if(calledDuringLoad)
						{
							Component component = (Component)ComponentHolder.Instance.getComponent(mixesConsistOf.FK_Component_ID).EntityObject;
							Silo silo = (Silo)SiloHolder.Instance.getSilo(component.FK_Silo_ID).EntityObject ;
							batch = null ;
							if(silo.BatchAL.Count >0)
							{
								batch = (Batch)silo.BatchAL[0];
							}
						}
						else
						{
							batch = (Batch)ComponentHolder.Instance.checkComponent(mixesConsistOf.FK_Component_ID).EntityObject ;
						}
						// An ingredient with no batch is skipped entirely, so its amount is not
						// counted in any average.
						if(batch != null)
						{
							total += mixesConsistOf.ComponentAmount ;

							// Each running average is rescaled by the previous total before the
							// new ingredient is added, which gives the same result in any
							// enumeration order of the Hashtable.
							drymatterPercent     = ((oldDrymatterPercent    *oldTotal) + (batch.Ana_v_3*mixesConsistOf.ComponentAmount ))/(total) ;
							oldDrymatterPercent  = drymatterPercent;

							pricePerKg			= ((oldPricePerKg*oldTotal)	+ (batch.Price*mixesConsistOf.ComponentAmount ))/(total) ;
							oldPricePerKg		= pricePerKg;

							energy1PerKg        = ((oldEnergy1PerKg*oldTotal)     + (batch.Ana_v_1*mixesConsistOf.ComponentAmount ))/(total) ;
							oldEnergy1PerKg     = energy1PerKg;

							energy2PerKg        = ((oldEnergy2PerKg*oldTotal)     + (batch.Ana_v_2*mixesConsistOf.ComponentAmount ))/(total) ;
							oldEnergy2PerKg     = energy2PerKg;

							rawproteinPercent   = ((oldRawproteinPercent*oldTotal)+ (batch.Ana_v_4*mixesConsistOf.ComponentAmount))/(total);
							oldRawproteinPercent= rawproteinPercent;

							oldTotal = total ;
						}
					}
				}
				catch(Exception ex)
				{
					result.setResult(false, null) ;
					result.ErrorCode = ERROR_CODE.FORMULA_ERROR;
					return result ;
				}
				newMixes.DrymatterPercent   = drymatterPercent ;
				newMixes.PricePerKg			= pricePerKg ;
				newMixes.Energy1PerKg		= energy1PerKg ;
				newMixes.Energy2PerKg		= energy2PerKg ;
				// When an energy value or the dry matter is zero, the matching ratio is not
				// assigned and keeps the value the clone brought over.
				if(energy1PerKg !=0) newMixes.PricePerEnergy1	= pricePerKg/energy1PerKg ;
				if(energy2PerKg !=0) newMixes.PricePerEnergy2	= pricePerKg/energy2PerKg ;
				newMixes.RawproteinPercent	= rawproteinPercent ;
				// Converts raw protein to an 86 % dry-matter basis, for example 17 % protein at 85
				// % dry matter gives 17·100/85·0.86 = 17.2.
				if(drymatterPercent !=0) newMixes.ProteinPercentAt86PercentDrymatter = rawproteinPercent*100/drymatterPercent * 0.86 ;
				// Pointing the clone at the cached ingredient table makes the following copy
				// assign that same table back, so the cached mix keeps its own table instance.
				newMixes.MixesConsistOfHT = mixes.MixesConsistOfHT ;
				BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newMixes, mixes, "MixId") ;
				result.setResult(true, mixes) ;
			}
			return result ;
		}

		/// <summary>
		/// Finds the component fed by the batch's silo and recalculates every mix that uses it with
		/// a positive amount, then pushes each recalculated mix to the GUI. Without such a
		/// component it returns false before touching any mix.
		/// </summary>
		public bool updateMixesAnalysisValues(Batch batch)
		{
			lock(DatabaseLock.Instance)
			{
				Component component = null ;
				component = (Component)ComponentHolder.Instance.getComponentBySiloId(batch.SiloId).EntityObject ;

				if(component == null)
				{
					return false ;
				}
				try
				{
					IDictionaryEnumerator _enumerator =  mixesHT.GetEnumerator() ;
					while(_enumerator.MoveNext())
					{
						Mixes mixes = (Mixes)_enumerator.Value ;
						IDictionaryEnumerator _enumeratorIngredients = mixes.MixesConsistOfHT.GetEnumerator() ;
						while(_enumeratorIngredients.MoveNext())
						{
							MixesConsistOf mixesConsistOf = (MixesConsistOf)_enumeratorIngredients.Value ;
							if(mixesConsistOf.FK_Component_ID == component.Id && mixesConsistOf.ComponentAmount > 0)
							{
								{
									mixes = (Mixes)calculateMixesAttributes(mixes.MixId, false).EntityObject; 
									GuiHelperComponent.Instance.updateMixesConsistOf(mixes) ;
									// One recalculation covers all ingredients of the mix, so
									// scanning the rest of its entries is not needed.
									break ;
								}
							}
						}
					}
				}
				catch(Exception ex)
				{
					return false ;
				}
			}
			return true ;
		}

		/// <summary>
		/// Each ingredient is changed on a clone with both last-intake weights set to zero, and the
		/// clone is persisted. The object returned by the update is copied back onto the cached
		/// entry, so the cache matches the database before the mix is recalculated and sent to
		/// subscribers.
		/// </summary>
		public bool resetLasteIntake(int mixId)
		{
			lock(DatabaseLock.Instance)
			{
				try
				{
					Mixes mixes = (Mixes)mixesHT[mixId] ;
					IDictionaryEnumerator _enumerator =  mixes.MixesConsistOfHT.GetEnumerator() ;
					while(_enumerator.MoveNext())
					{
						MixesConsistOf mixesConsistOf = (MixesConsistOf)_enumerator.Value ;

						MixesConsistOf newMixesConsistOf  = mixesConsistOf.clone() ;	
						newMixesConsistOf.LastIntakeCalculatedKg = 0 ;
						newMixesConsistOf.LastIntakeActualKg = 0 ;
						newMixesConsistOf = updateStatement.updateMixesConsistOf(newMixesConsistOf) ;
						BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newMixesConsistOf, mixesConsistOf, "FK_Component_ID") ;
					}
					mixes = (Mixes)calculateMixesAttributes(mixes.MixId,false).EntityObject ;
					ClientServiceAgent.Instance.updateEntitySubscribers(EntityType.MIXES, mixes, Status.CHANGED) ;
				}
				catch(Exception ex)
				{
					return false ;
				}
			}
			return true ;
		}

		/// <summary>
		/// inResult carries the incoming MixesConsistOf and comes back with either the recalculated
		/// cached mix or an error code. A missing mix or entry is reported without any database
		/// write.
		/// </summary>
		public Result updateMixesConsistOf(Result inResult)
		{
			lock(DatabaseLock.Instance)
			{
				MixesConsistOf newMixesConsistOf = null ;
				MixesConsistOf oldMixesConsistOf = (MixesConsistOf)inResult.EntityObject ;
				newMixesConsistOf = oldMixesConsistOf ;
				Mixes mixes = null ;
				mixes = (Mixes)mixesHT[newMixesConsistOf.FK_Mixes_ID] ;
				if(mixes == null)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.MIXES_NOT_FOUND;
					return inResult ;
				}
				oldMixesConsistOf = (MixesConsistOf)mixes.MixesConsistOfHT[newMixesConsistOf.FK_Component_ID] ;
				if(oldMixesConsistOf == null)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.HASHTABLE_ELEMENT_NULL;
					return inResult ;
				}
				LogEvent logEvent = null ;
				// A log event is generated only for a known user, meaning a non-null Login whose
				// UserId is not -1.
				if(inResult.Login != null && inResult.Login.UserId != -1)
				{
					logEvent = LogEventHolder.Instance.generateLogEvent(oldMixesConsistOf, newMixesConsistOf, inResult.Login.UserId) ;
				}

				ArrayList al = null ;
				try
				{
					al = updateStatement.updateMixesConsistOf(newMixesConsistOf,logEvent) ;
					foreach(RelatedTable relatedTable in al)
					{

						// The stored row is copied onto the cached entry while keeping its display
						// fields, which the row is not relied on to carry.
						if(relatedTable.TableName.Equals("MixesConsistOf"))
						{
							newMixesConsistOf = ((MixesConsistOf)relatedTable.ReturnObject) ;
							newMixesConsistOf.ColorComponent = oldMixesConsistOf.ColorComponent;
							newMixesConsistOf.ComponentName = oldMixesConsistOf.ComponentName ;
							BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newMixesConsistOf, oldMixesConsistOf, "FK_Component_ID") ;
						}
						if(relatedTable.TableName.Equals("LogEvent"))
						{
							if((LogEvent)relatedTable.ReturnObject != null)
							{
								LogEventHolder.Instance.addNewLogEvent((LogEvent)relatedTable.ReturnObject);
								GuiHelperComponent.Instance.insertLogEvent((LogEvent)relatedTable.ReturnObject) ;
							}
						}
					}
					mixes = (Mixes)calculateMixesAttributes(mixes.MixId,false).EntityObject ;
					// Calls with a valid user login use updateEntitySubscribers, and all other
					// calls use the variant that includes the caller.
					if(inResult.Login != null && inResult.Login.UserId > -1)
					{
						ClientServiceAgent.Instance.updateEntitySubscribers(EntityType.MIXES, mixes, Status.CHANGED) ;
					}
					else
					{
						ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.MIXES, mixes, Status.CHANGED) ;
					}
				}
				catch(Exception ex)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.MIXES_CONSIST_OF_NOT_UPDATED;
					return inResult ;
				}
				inResult.setResult(true, mixes );
			}
		
			return inResult ;
		}

		/// <summary>
		/// Updates each ingredient in turn and then the mix. It stops at the first failure, and
		/// updates already made stay in place.
		/// </summary>
		public bool updateMixes_MixesConsistOf(Mixes newMixes)
		{
			Result result = new Result() ;
			result.Login = new ClientLogin();
			lock(DatabaseLock.Instance)
			{
				IDictionaryEnumerator _iceEnumerator = newMixes.MixesConsistOfHT.GetEnumerator() ;
				while(_iceEnumerator.MoveNext())
				{
					MixesConsistOf mixesConsistOf ;
					mixesConsistOf = (MixesConsistOf)_iceEnumerator.Value ;
					// The Succeed flag set here is overwritten by updateMixesConsistOf, which only
					// reads the entity and the login.
					result.setResult(false, mixesConsistOf);

					result = updateMixesConsistOf(result) ;
					if(!result.Succeed) 
					{
						return false;
					}
				}
				result.setResult(false, newMixes ) ;
				result.Login = new ClientLogin();
				result = updateMixes(result) ;
				if(!result.Succeed)
				{
					return false;
				}
			}
			return true ;
		}
		/// <summary>
		/// Login must not be null here, since its UserId is read without a check.
		/// </summary>
		public Result updateMixes(Result inResult)
		{
			lock(DatabaseLock.Instance)
			{
				Mixes oldMixes = null ;
				Mixes newMixes = (Mixes)inResult.EntityObject ;
				oldMixes = (Mixes) mixesHT[newMixes.MixId] ;
				if(oldMixes == null)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.HASHTABLE_ELEMENT_NULL;
					return inResult ;
				}
				
				LogEvent logEvent = null ;
				if(inResult.Login.UserId != -1)
				{
					logEvent = LogEventHolder.Instance.generateLogEvent(oldMixes, newMixes, inResult.Login.UserId) ;
				}

				ArrayList newMixesConsistOfs = new ArrayList() ;
				// When protein regulation changes, each raw-protein ingredient with a positive
				// amount is rescaled on a clone by (100 − new)/(100 − old). For example, 50 kg at
				// old 20 and new 10 gives 50·90/80 = 56.25 kg.
				if(oldMixes.ProteinRegulation != newMixes.ProteinRegulation)
				{
					IDictionaryEnumerator _enumerator = oldMixes.MixesConsistOfHT.GetEnumerator();
					while(_enumerator.MoveNext())
					{
						MixesConsistOf mixesConsistOf = (MixesConsistOf)_enumerator.Value;
						if(mixesConsistOf.ComponentAmount > 0)
						{
							Component component = (Component)ComponentHolder.Instance.getComponent(mixesConsistOf.FK_Component_ID).EntityObject;
							if(component.ComponentType == COMPONENT_TYPE.RAWPROTEIN)
							{
								mixesConsistOf = mixesConsistOf.clone() ;
								mixesConsistOf.ComponentAmount 
									=  (mixesConsistOf.ComponentAmount*(100-newMixes.ProteinRegulation)/(100-oldMixes.ProteinRegulation));
								newMixesConsistOfs.Add(mixesConsistOf) ;
							}
						}
					}
				}
				ArrayList al = null ;
				try
				{
					// The mix row, the rescaled ingredients and the log event are handed to a
					// single update call, and each returned table is then applied to the cache.
					al = updateStatement.updateMixes_MixesConsistOf(newMixes, newMixesConsistOfs, logEvent) ;
					foreach(RelatedTable relatedTable in al)
					{

						if(relatedTable.TableName.Equals("Mixes"))
						{
							newMixes = ((Mixes)relatedTable.ReturnObject) ;
							// The ingredient table and the derived values are taken from the
							// cached mix, so the copy below keeps them rather than taking the
							// returned object's values; the derived values are recalculated at the
							// end.
							newMixes.MixesConsistOfHT = oldMixes.MixesConsistOfHT ;
							newMixes.DrymatterPercent = oldMixes.DrymatterPercent;
							newMixes.PricePerKg = oldMixes.PricePerKg;
							newMixes.Energy1PerKg = oldMixes.Energy1PerKg;
							newMixes.Energy2PerKg = oldMixes.Energy2PerKg ;
							newMixes.PricePerEnergy1 = oldMixes.PricePerEnergy1 ;
							newMixes.PricePerEnergy2 = oldMixes.PricePerEnergy2;
							newMixes.RawproteinPercent = oldMixes.RawproteinPercent ;
							newMixes.ProteinPercentAt86PercentDrymatter = oldMixes.ProteinPercentAt86PercentDrymatter ;
							BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newMixes, oldMixes, "MixId") ;
						}
						if(relatedTable.TableName.Equals("MixesConsistOf"))
						{
							foreach(MixesConsistOf mixesConsistOf in (ArrayList)relatedTable.ReturnObject)
							{
								replaceMixesConsistOf(mixesConsistOf) ;
							}
						}
						if(relatedTable.TableName.Equals("LogEvent"))
						{
							if((LogEvent)relatedTable.ReturnObject != null)
							{
								LogEventHolder.Instance.addNewLogEvent((LogEvent)relatedTable.ReturnObject);
								GuiHelperComponent.Instance.insertLogEvent((LogEvent)relatedTable.ReturnObject) ;
							}
						}
					}
				}
				catch(Exception ex)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.MIXES_CONSIST_OF_NOT_UPDATED;
					return inResult ;
				}	

				oldMixes = (Mixes)calculateMixesAttributes(oldMixes.MixId,false).EntityObject ;
				// Calls without a user (UserId -1) also push the recalculated mix straight to the
				// GUI.
				if(inResult.Login.UserId == -1)
				{
					GuiHelperComponent.Instance.updateMixesConsistOf(oldMixes) ;
				}
				inResult.setResult(true, oldMixes);
			}
			return inResult ;
		}
	}
}
