/*
 * Handles the equipment and lifecycle side of a component intake on one scale. It writes process
 * log events, builds IO messages that stop, hand over or deallocate running equipment when the
 * intake ends or switches to the next component, and provides the stop, resume, reset and
 * breakdown-recovery entry points. Equipment lists are gathered into IOMsg objects by
 * ComponentEquipment_BC and ScaleEquipment_BC, deduplicated by LogicalId, and passed to
 * ExecuteIOMsg or the allocation helper. The methods share m_param, m_scale, m_component,
 * m_allocatedMsg, m_freezeState, m_state and m_shouldBeRunning. resumeAfterBreakdown restores the
 * fields, including m_state, that resumeExecuting later switches on.
 */
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	/// <summary>
	/// Intakes a component to a scale.
	/// </summary>
	public partial class ComponentIntakeExec_BW : IAllocationObserver, IIOMessageObserver, ProgramLine_BW, IAlarmObserver, ISetPointObserver
	{
		/// <summary>
		/// Builds one LogEvent stamped with the current time, scale, weight and step, then sets its
		/// entry type and payload in two stages: first the caller enum is mapped to an int code,
		/// then the message kind and that code pick the entry type.
		/// </summary>
		private void logEvent( COMPONENT_INTAKE_OPERATION_MESSAGE message )
		{
			LogEvent newEvent = new LogEvent();
			newEvent.DatoTid = DateTime.Now;
			newEvent.LogGroup = LOGEVENT_LOG_GROUP.PROCESS;
			newEvent.ProgramProcessNo = m_param.ProgramProcessNumber;
			newEvent.ScaleActualWeight = m_scale.ActualContentKg;
			newEvent.ScaleNo = m_scale.Id;
			newEvent.StepNo = m_param.StepNumber;

			// Stays -1 for any CalledBy value not listed below, so no inner case matches and
			// LogEntryType keeps the value LogEvent was constructed with.
			int calledBy = -1;

			// RECIPE_EXECUTION and STEPCALLED map to the same code, so they log identical events.
			switch( m_param.CalledBy )
			{
				case INTAKE_COMPONENT_CALLED_BY.PROGRAM_EDITOR:
					calledBy = 6;
					break;
				case INTAKE_COMPONENT_CALLED_BY.RECIPE_EXECUTION:
					calledBy = 1;
					break;
				case INTAKE_COMPONENT_CALLED_BY.COMPONENT_INTAKE_SCREEN:
					calledBy = 20;
					break;
				case INTAKE_COMPONENT_CALLED_BY.SCALE_TRANSFER_SCREEN:
					calledBy = 21;
					break;
				case INTAKE_COMPONENT_CALLED_BY.MIXTURE_EXECUTION:
					calledBy = 42;
					break;
				case INTAKE_COMPONENT_CALLED_BY.MIXTURE_EDITOR:
					calledBy = 43;
					break;
				case INTAKE_COMPONENT_CALLED_BY.MAIN_FORM:
					calledBy = 26;
					break;
				case INTAKE_COMPONENT_CALLED_BY.STEPCALLED:
					calledBy = 1;
					break;
			}

			switch( message )
			{
				case COMPONENT_INTAKE_OPERATION_MESSAGE.STARTED:
					// Code 26 has no case here, so a MAIN_FORM start gets no entry type in this
					// branch, although it does for the finished and stopped messages.
					switch( calledBy )
					{
						case 1:
						case 42:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_JOB_START_EXECUTION;
							newEvent.Int1 = m_param.MixId;
							newEvent.Int2 = m_component.Id;
							// The persisted Double8 is truncated to an int when logged, e.g. 12.7
							// becomes 12.
							newEvent.Int3 = (int)m_freezeState.Double8;
							break;
						case 6:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_START_PROGRAM_EDITOR;
							newEvent.Int1 = m_component.Id;
							newEvent.Int2 = (int)m_freezeState.Double8;
							break;
						case 20:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_START_PROGRAM_EDITOR;
							newEvent.Int1 = m_component.Id;
							newEvent.Int2 = (int)m_freezeState.Double8;
							break;
						case 21:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_START_PROGRAM_EDITOR;
							newEvent.Int1 = m_component.Id;
							newEvent.Int2 = (int)m_freezeState.Double8;
							break;
					}
					break;
				case COMPONENT_INTAKE_OPERATION_MESSAGE.FINNISHED:
					switch( calledBy )
					{
						case 1:
						case 42:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_JOB_END_EXECUTION;
							newEvent.Int1 = m_param.MixId;
							newEvent.Int2 = m_component.Id;
							newEvent.Double1 = m_param.IntakeQuantity;
							// The finished event records the requested quantity together with the
							// after-flow kg configured for this component on this scale.
							newEvent.Double2 = ComponentEquipment_BC.Instance.getAfterFlowInKg(m_component.Id, m_scale.Id);
							break;
						case 6:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_END_PROGRAM_EDITOR;
							newEvent.Int1 = m_component.Id;
							newEvent.Double1 = m_param.IntakeQuantity;
							newEvent.Double2 = ComponentEquipment_BC.Instance.getAfterFlowInKg(m_component.Id, m_scale.Id);
							break;
						case 20:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_END_PROGRAM_EDITOR;
							newEvent.Int1 = m_component.Id;
							newEvent.Double1 = m_param.IntakeQuantity;
							newEvent.Double2 = ComponentEquipment_BC.Instance.getAfterFlowInKg(m_component.Id, m_scale.Id);
							break;
						case 21:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_END_COMP_INTAKE;
							newEvent.Int1 = m_component.Id;
							newEvent.Double1 = m_param.IntakeQuantity;
							newEvent.Double2 = ComponentEquipment_BC.Instance.getAfterFlowInKg(m_component.Id, m_scale.Id);
							break;
						case 26:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_END_PROGRAM_EDITOR;
							newEvent.Int1 = m_component.Id;
							newEvent.Double1 = m_param.IntakeQuantity;
							newEvent.Double2 = ComponentEquipment_BC.Instance.getAfterFlowInKg(m_component.Id, m_scale.Id);
							break;
					}
					break;
				case COMPONENT_INTAKE_OPERATION_MESSAGE.STOPPED:
					switch( calledBy )
					{
						case 1:
						case 42:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_JOB_ABORT_EXECUTION;
							newEvent.Int1 = m_param.MixId;
							newEvent.Int2 = m_component.Id;
							break;
						case 6:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_ABORT_PROGRAM_EDITOR;
							newEvent.Int1 = m_component.Id;
							break;
						case 20:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_ABORT_PROGRAM_EDITOR;
							newEvent.Int1 = m_component.Id;
							break;
						case 21:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_ABORT_PROGRAM_EDITOR;
							newEvent.Int1 = m_component.Id;
							break;
						case 26:
							newEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.INTAKE_COMP_ABORT_PROGRAM_EDITOR;
							newEvent.Int1 = m_component.Id;
							break;
					}
					break;
			}

			// Only events that received an entry type are written to the database.
			if( newEvent.LogEntryType != LOGEVENT_ENTRY_TYPE.NONE )
				LogEventHolder.Instance.insertLogEventDB( newEvent );
		}

		// (equipment allocation)
		private void stopAllRunningEquipment( bool stopMixturePrepComponentsRunning, bool leaveEquipmentRunningIfUsedByNextComponent )
		{
			// Set only when a next component exists and running equipment may be left on.
			Component newComponent = null;
			IODataMessage msg;

			// Gets a fresh id; in the hand-over branch this message is replaced by the one
			// setupNewAlternativeEquipment returns, which has its own id.
			IOMsg stopMsg = new IOMsg();
			stopMsg.Id = UniqueIdCreater.Instance.getUniqueId();

			// If the mill should be stopped we will have to look at all future usage of the mill
			if( this.m_param.NextComponent == 0 || leaveEquipmentRunningIfUsedByNextComponent == false || this.m_lastRegisteredHardAlarm != null ) // Stop all
			{
				// Stop-all path, taken when there is no next component, when the caller asks not
				// to keep equipment running, or when a hard alarm is registered: every running
				// mill, preparation, co-functioning and intake unit of the current component is
				// collected.
				ScaleEquipment_BC.Instance.addRunningMill( m_param.Started , m_scale.Id , m_component.Id , stopMsg );
				ComponentEquipment_BC.Instance.addRunningPreparationEquipment( m_component.Id , stopMsg );
				ComponentEquipment_BC.Instance.addRunningCoFunctioningEquipment( m_component.Id , m_scale.Id , stopMsg );
				ComponentEquipment_BC.Instance.addRunningIntakeEquipment( m_component.Id , stopMsg );

				// Sets every collected output to 0, which turns it off.
				while( ( msg = stopMsg.nextDataMessage() ) != null )
					msg.TheValue = 0;
			}
			else
			{
				//Only stop preparation equipment not used in the next component 
				newComponent = ( Component ) ComponentHolder.Instance.getComponent( this.m_param.NextComponent ).EntityObject;
				// The returned message holds only entries with TheValue 0, i.e. units of the
				// current component that the next component will not use.
				if( isPreparationEquipmentUsed( newComponent ) )
				{
					stopMsg = setupNewAlternativeEquipment( COFUNCTIONING_EQUIPMENT_FLAG.OK , m_component.Id , this.m_param.NextComponent , true );
				}
				else
				{
					stopMsg = setupNewAlternativeEquipment( COFUNCTIONING_EQUIPMENT_FLAG.NOT_USED , m_component.Id , this.m_param.NextComponent , true );
				}
			}

			// Mixture-level preparation equipment is added as stop entries only when requested;
			// otherwise it stays running.
			if( m_param.AreMultiplePreparationEquipmentStarted )
			{
				if( stopMixturePrepComponentsRunning )
				{
					while( ( msg = m_param.MultiplePreparationEquipment.nextDataMessage() ) != null )
					{
						msg.TheValue = 0;
						stopMsg.addDataMessage( msg );
					}
				}
				//else we keep the running preparation equipment
			}

			// Special for AbortMixture: remove LAN equipment
			System.Collections.ArrayList removeFromList = new ArrayList();
			// Entries on nodes below 1000 whose physical IO is allocated by another process
			// controller are dropped, so this machine does not switch off equipment that another
			// controller holds. Entries whose lookup fails, and nodes of 1000 or above, are kept.
			PhysicIO pio = null;
			Result result = null;
			foreach( IODataMessage dataMsg in stopMsg.MessagesAL )
			{
				if( dataMsg.Node < 1000 )
				{
					result = LogicalToPhysicalHolder.Instance.getPhysicIO( dataMsg.PhysicalId , dataMsg.Node , dataMsg.ExitType );
					if( result.Succeed )
					{
						pio = ( PhysicIO ) result.EntityObject;
						if( pio.IsAllocatedByPc > 0 && pio.IsAllocatedByPc != ProcessControllerHolder.Instance.ThisMachine.Id )
						{
							removeFromList.Add( dataMsg );
						}
					}
				}
			}
			// Entries are removed after the scan so the collection is not changed while it is
			// being enumerated.
			foreach( IODataMessage dataMsg in removeFromList )
			{
				stopMsg.MessagesAL.Remove( dataMsg );
			}

			// The filtered message is sent through the hard-alarm IO path.
			ExecuteIOMsg.Instance.executeHardAlarmIOMsg( stopMsg );
		}
		#region implements ProgramLine_BW

		/// <summary>
		///	<see cref="ProgramLine_BW.execute"/>
		/// </summary>
		void ProgramLine_BW.execute( ProgramLine programLine )
		{
		} // end method execute

		#endregion

		#region IAllocationObserver medlemmer

		/// <summary>
		/// The four allocation callbacks, like the IO and alarm callbacks that follow, are required
		/// by the observer interfaces and have empty bodies.
		/// </summary>
		public void deallocationFailed( int deallocationId )
		{
			//To our knowledge, there is no reason for a function implementation.
		}

		public void allocationFailed( int allocationId )
		{
			//To our knowledge, there is no reason for a function implementation.
		}

		public void deallocationDone( int deallocationId )
		{
			//To our knowledge, there is no reason for a function implementation.
		}

		public void allocationDone( int allocationId )
		{
			//To our knowledge, there is no reason for a function implementation.
		}

		#endregion

		#region IIOMessageObserver medlemmer

		public void logicalUnitChanged( IOMsg msg )
		{
			//To our knowledge, there is no reason for a function implementation.
		}

		public void IOActionPerformed( IOMsg msg )
		{
			//To our knowledge, there is no reason for a function implementation.
		}

		public void IOActionFailed( IOMsg msg )
		{
			//To our knowledge, there is no reason for a function implementation.
		}

		#endregion

		#region IAlarmObserver medlemmer

		public void softAlarmReset( SoftAlarm softAlarm )
		{
			// NOT USED
		}

		#endregion

		/// <summary>
		/// Returns an IO message for handing equipment over from fromComponentId to toComponentId:
		/// step 1 collects what the first component is running, step 2 what the second should run,
		/// and any running unit the second does not need is added with value 0.
		/// </summary>
		private IOMsg setupNewAlternativeEquipment( COFUNCTIONING_EQUIPMENT_FLAG newAtAlternativeFlag , int fromComponentId , int toComponentId , bool switchingToNextPrimaryComponent )
		{
			IODataMessage dataMessage;
			Hashtable htNewIOs = new Hashtable();
			IOMsg deallocMsg = new IOMsg(), allocMsg = new IOMsg(), removeDublets = new IOMsg();

			// Reset to false after every running entry, so one match does not mark later entries.
			bool dublet = false;

			//1
			ScaleEquipment_BC.Instance.addRunningMill( m_param.Started , m_scale.Id , fromComponentId , deallocMsg );
			ComponentEquipment_BC.Instance.addRunningPreparationEquipment( fromComponentId , deallocMsg );
			ComponentEquipment_BC.Instance.addRunningCoFunctioningEquipment( fromComponentId , m_scale.Id , deallocMsg );
			ComponentEquipment_BC.Instance.addRunningIntakeEquipment( fromComponentId , deallocMsg );

			//2
			if( newAtAlternativeFlag == COFUNCTIONING_EQUIPMENT_FLAG.OK )
			{
				// With flag OK the next component's intake equipment is not added; only the
				// NOT_USED branch adds it. Any other flag value leaves allocMsg empty, so every
				// running unit becomes a stop entry.
				ComponentEquipment_BC.Instance.addPreparationEquipmentWhichShouldBeRunning( toComponentId , allocMsg );
				ComponentEquipment_BC.Instance.addCoFunctioningEquipmentThatShouldBeRunning( toComponentId , m_scale.Id , newAtAlternativeFlag , allocMsg );
				ScaleEquipment_BC.Instance.addMillThatShouldBeRunning( m_param.Started , m_scale.Id , toComponentId , newAtAlternativeFlag , allocMsg );
			}
			else if( newAtAlternativeFlag == COFUNCTIONING_EQUIPMENT_FLAG.NOT_USED )
			{
				ComponentEquipment_BC.Instance.addPreparationEquipmentWhichShouldBeRunning( toComponentId , allocMsg );
				ComponentEquipment_BC.Instance.addCoFunctioningEquipmentThatShouldBeRunning( toComponentId , m_scale.Id , newAtAlternativeFlag , allocMsg );
				ScaleEquipment_BC.Instance.addMillThatShouldBeRunning( m_param.Started , m_scale.Id , toComponentId , newAtAlternativeFlag , allocMsg );
				ComponentEquipment_BC.Instance.addIntakeEquipmentThatShouldBeRunning( toComponentId , allocMsg );
			}

			// Indexes wanted units by LogicalId, keeping the first occurrence if the same id
			// appears twice.
			while( ( dataMessage = allocMsg.nextDataMessage() ) != null )
			{
				if( htNewIOs[dataMessage.LogicalId] == null )
				{
					htNewIOs.Add( dataMessage.LogicalId , dataMessage );
				}
			}

			// A running unit is kept running if the next component wants the same LogicalId, or
			// any wanted unit has the same Node and PhysicalId. Example: wanted ids 5 and 7,
			// running ids 5 and 9; 5 matches by id, and 9 is appended with value 0 unless it
			// shares node and physical id with 7.
			while( ( dataMessage = deallocMsg.nextDataMessage() ) != null )
			{
				if( htNewIOs[dataMessage.LogicalId] == null )
				{
					foreach( IODataMessage msgScan in htNewIOs.Values )
					{
						if( ( dataMessage.Node == msgScan.Node ) && ( dataMessage.PhysicalId == msgScan.PhysicalId ) )
						{
							dublet = true;
							break;
						}
					}
					if( dublet == false )
					{
						dataMessage.TheValue = 0;
						allocMsg.addDataMessage( dataMessage );
					}
					dublet = false;
				}
			}

			// allocMsg's cursor was used up by the first loop, so it is reset before being read
			// again.
			if( switchingToNextPrimaryComponent == true )
			{
				// Keeps only zero-valued entries: every appended stop entry plus any wanted entry
				// that already carries 0.
				allocMsg.reset();
				removeDublets.Id = UniqueIdCreater.Instance.getUniqueId();
				while( ( dataMessage = allocMsg.nextDataMessage() ) != null )
				{
					if( dataMessage.TheValue == 0 )
						removeDublets.addDataMessage( dataMessage );
				}
			}
			else
			{
				// The id assigned here is dropped because the variable is then replaced by
				// allocMsg, so the caller gets allocMsg with both wanted and stop entries and
				// allocMsg's own id.
				removeDublets.Id = UniqueIdCreater.Instance.getUniqueId();
				removeDublets = allocMsg;
			}

			return removeDublets;
		}

		/// <summary>
		/// Fills msg with everything componentId needs allocated, including mixture-level
		/// preparation equipment if started, and returns a deduplicated copy.
		/// </summary>
		private IOMsg createMsgForAllocatingEquipment( int componentId , int scaleId , IOMsg msg )
		{
			// The id goes on the input message; the copy that removeDublets returns is a new
			// IOMsg.
			msg.Id = UniqueIdCreater.Instance.getUniqueId();

			//add the multiple equipment is any
			if( m_param.AreMultiplePreparationEquipmentStarted )
			{
				IODataMessage dataMsg;
				while( ( dataMsg = m_param.MultiplePreparationEquipment.nextDataMessage() ) != null )
				{
					msg.addDataMessage( dataMsg );
				}
			}

			ComponentEquipment_BC.Instance.addPreparationEquipment( componentId , true , msg );
			ComponentEquipment_BC.Instance.addCoFunctioningEquipmentToBeAllocated( componentId , scaleId , msg );
			// The mill lookup uses m_scale.Id, not the scaleId argument.
			ScaleEquipment_BC.Instance.addMillToBeAllocated( m_scale.Id , msg, componentId );
			ComponentEquipment_BC.Instance.addIntakeEquipment( componentId , true , msg );

			// Deduplication is needed because the same unit can come from several equipment
			// categories, and callers index the result by LogicalId with Hashtable.Add.
			return removeDublets( msg );
		} // end method createMsgForAllocatingEquipment

		/// <summary>
		/// Copies entries in order, keeping the first one per LogicalId; ids 3, 4, 3 produce 3, 4.
		/// </summary>
		private IOMsg removeDublets( IOMsg msg )
		{
			IODataMessage dataMessage;
			IOMsg removedDublets = new IOMsg();
			Hashtable htIOs = new Hashtable();

			while( ( dataMessage = msg.nextDataMessage() ) != null )
			{
				if( htIOs.ContainsKey( dataMessage.LogicalId ) == false )
				{
					htIOs.Add( dataMessage.LogicalId , dataMessage );
					removedDublets.addDataMessage( dataMessage );
				}
			}
			return removedDublets;
		} // end method removeDublets

		/// <summary>
		/// Splits the equipment this intake holds in m_allocatedMsg into units to keep allocated
		/// for the next component and units to release, then notifies the GUI, logs the stop and
		/// deallocates. When m_allocatedMsg is null none of this happens.
		/// </summary>
		private void DeallocateBeforeSwitchingToNextComponent(bool shouldNextComponentEquipmentKeepRunning, int nextComponent)
		{
			try
			{
				IODataMessage dataMessage;
				IOMsg dealloc = new IOMsg();
				IOMsg okmsg = new IOMsg();

				if( m_allocatedMsg != null )
				{
					// Equipment used by next component should be deallocated and stopped if it isn't used by next comp.
					if( shouldNextComponentEquipmentKeepRunning && nextComponent != 0 )
					{
						// Its initial value is replaced by the deduplicated copy returned on the
						// next line.
						IOMsg msgIfEquipmentIsUsedByNextComponent = new IOMsg();

						// The following is the set of IO used and wanted by the next component.
						Hashtable htNextCompIO = new Hashtable();
						msgIfEquipmentIsUsedByNextComponent = createMsgForAllocatingEquipment( nextComponent , m_scale.Id , msgIfEquipmentIsUsedByNextComponent );
						while( ( dataMessage = msgIfEquipmentIsUsedByNextComponent.nextDataMessage() ) != null )
						{
							// Add throws on a repeated key; the deduplicated input keeps
							// LogicalIds unique.
							htNextCompIO.Add( dataMessage.LogicalId , dataMessage );
						}

						// This loop finds used equipment that is wanted by the next component.
						// (equipment used by the next component should not be deallocated or stopped)
						while( ( dataMessage = m_allocatedMsg.nextDataMessage() ) != null )
						{
							// Units the next component also wants are marked 1 and stay allocated;
							// every other unit is marked 0 and released.
							if( htNextCompIO[dataMessage.LogicalId] != null )
							{
								dataMessage.TheValue = 1;
								okmsg.addDataMessage( dataMessage );
							}
							else
							{
								dataMessage.TheValue = 0;
								dealloc.addDataMessage( dataMessage );
							}
						}
						// From here m_allocatedMsg holds only the kept units, so a later call
						// releases just those.
						m_allocatedMsg = okmsg;
					}
					else // Equipment should not be used by anyone else, so dealloc all
					{
						// No next component or no wish to keep equipment: every held unit is
						// marked 0 and released, and an empty message replaces m_allocatedMsg.
						dataMessage = m_allocatedMsg.nextDataMessage();
						while( dataMessage != null )
						{
							dataMessage.TheValue = 0;
							dealloc.addDataMessage( dataMessage );
							dataMessage = m_allocatedMsg.nextDataMessage();
						}
						m_allocatedMsg = new IOMsg();
					} // end if else

					// The GUI is told and the log records the stop before the units are
					// deallocated.
					informgui( COMPONENT_INTAKE_OPERATION_MESSAGE.STOPPED , false );
					this.logEvent( COMPONENT_INTAKE_OPERATION_MESSAGE.STOPPED );
					this.m_allocHelper.deallocateUnits( DetermineWhichToBeDeallocated( dealloc ) , ALLOCATED_BY.RECIPE_EXECUTION );
				}// end if
			} // end try
			catch( Exception ex )
			{
				// Any failure is logged, a system hard alarm is raised, and the suspended caller
				// is released with INTAKE_FAILED instead of the exception propagating.
				m_log.logALineToFile( "ERROR: DeallocateAndStopEquipment, " + ex.Message + ex.StackTrace , true );
				AlarmController.Instance.systemHardAlarm( createHardAlarmInstance( HARD_ALARM_TYPE.SYSTEM ,
					HARD_ALARM_DESCRIPTION.GENERAL_ALARM_ABORT , 0 , 0 , 0 , "" , HARD_ALARM_DESCRIPTION_ENUM.NONE ) );
				resumeTheSuspendedCaller( COMPONENT_INTAKE_EXCEPTIONS.INTAKE_FAILED , false );
			} // end try catch
		}

		/// <summary>
		/// Does nothing unless the intake should be running. A pause alarm while waiting, or while
		/// paused after intake, is not treated as a full stop.
		/// </summary>
		public void stopExecuting()
		{
			object syncLock = null;
			// check if stoping makes sense
			if( this.m_shouldBeRunning )
			{
				// Stops any pause between mill speed changes, whatever branch follows.
				stopPauseBetweenMillSpeedChange();
				// if afterIntake action depends on the reaching of the limit of flow AND 
				// the execution is paused AND the reach of limit has not yet been acted upon
				if( this.m_lastRegisteredHardAlarm != null && ( this.m_state == COMPONENTINTAKE.WAITING_ON_COMPLETE_REACTION || this.m_state == COMPONENTINTAKE.WAITING ) )
					if( this.m_lastRegisteredHardAlarm.AlarmType == HARD_ALARM_TYPE.PAUSE )
					{
						// The flag is checked and set under m_syncFlowTimer so only one path takes
						// the after-intake action; a repeated call skips the block. The flow is
						// treated as under the limit, the threshold event is dropped, and a pause
						// starts.
						lock( syncLock = this.m_syncFlowTimer )
							if( !this.m_AfterIntakeActionHasBeenTaken )
							{
								this.m_flowWasUnderLimit = true;
								this.m_AfterIntakeActionHasBeenTaken = true; // ensures exclusive execution (lock)
								ScaleEquipment_BC.Instance.resetEvent( this.m_scale.Id , this.m_curEventIdForThreshold );
								IOMessageHandler.Instance.unsubscribeEvent( this , this.m_curEventIdForThreshold ); //Unsubscribe for intake event for threshold
								this.stopPauseTimer();
								this.stopFlowMonitoring();
								this.startPause( false );
							} // end if
						// Returns whether or not the action ran, leaving m_shouldBeRunning true.
						return;
					}
				// Already paused after intake under a pause alarm: nothing to stop.
				if( this.m_lastRegisteredHardAlarm != null && this.m_state == COMPONENTINTAKE.PAUSED_AFTER_INTAKE && this.m_lastRegisteredHardAlarm.AlarmType == HARD_ALARM_TYPE.PAUSE )
					return;
				if( this.isMillUsedForThisComponentDuringIntakeAndPause() )
				{
					//Stops the "external" auto adjust intake timer
					ComponentIntake_BC.Instance.stopAdjustingIntakeRate( this.m_scale.Id , this.m_component.Id );
				}
				// Full stop: the running flag is cleared before timers and event subscriptions are
				// torn down.
				this.m_shouldBeRunning = false;

				this.stopFlowMonitoring();
				if( this.m_calcTimer != null )
				{
					this.m_calcTimer.Dispose();
					this.m_calcTimer = null;
				}
				ScaleEquipment_BC.Instance.resetEvent( this.m_scale.Id , this.m_curEventIdForThreshold );
				IOMessageHandler.Instance.unsubscribeEvent( this , this.m_curEventIdForThreshold ); //Unsubscribe for intake event for threshold
				// Releases the waiting caller with EXECUTION_STOPPED.
				resumeTheSuspendedCaller( COMPONENT_INTAKE_EXCEPTIONS.EXECUTION_STOPPED , false );
			} // end if (this.m_shouldBeRunning)
		} // end method stopExecuting

		/// <summary>
		/// Resumes with the current member values; no parameters are reapplied.
		/// </summary>
		public void resumeExecuting()
		{
			this.resumeExecuting( null );
		} // end method resumeExecuting

		/// <summary>
		/// Continues the intake from whatever m_state holds. It throws
		/// WaitForIntakeToFinishException while IsRunning is true, and does nothing but clear
		/// IsRunning when m_shouldBeRunning is already true.
		/// </summary>
		public void resumeExecuting( IntakeParam param )
		{
			// Records the calling thread before any branch runs.
			m_theCallersThread = Thread.CurrentThread;
			if( this.IsRunning == false )
			{
				try
				{
					if( this.m_shouldBeRunning == false )
					{
						this.m_shouldBeRunning = true;
						// With a null param the existing member values are used unchanged.
						if( param != null )
							this.initMemberVarsUsed( param );
						switch( this.m_state )
						{
							case COMPONENTINTAKE.RECIPE_EXECUTION:
							case COMPONENTINTAKE.COMPONENT_INTAKE_SCREEN:
							case COMPONENTINTAKE.SCALE_TRANSFER_SCREEN:
							case COMPONENTINTAKE.WAITING_FOR_INTAKE_BEFORE_MIX:
							case COMPONENTINTAKE.PROGRAM_EDITOR:
							case COMPONENTINTAKE.WAITING:
							case COMPONENTINTAKE.MIXTURE_EDITOR:
							case COMPONENTINTAKE.MAIN_FORM:
							case COMPONENTINTAKE.MIXTURE_EXECUTION:
								if( this.m_alternativeComponentUsed )
									this.restartIntakeWithAlternativeComponent();
								else
									this.restartIntake();
								break;
							case COMPONENTINTAKE.WAITING_ON_COMPLETE_REACTION:
								// Counts what was taken so far against the set point as the
								// current timed-intake amount, then restarts like the other states
								// above.
								this.m_currentAmountIntakenOnTimedIntake = this.m_actualAccordingToSetPoint;
								goto case COMPONENTINTAKE.RECIPE_EXECUTION;
							case COMPONENTINTAKE.PAUSED:
							case COMPONENTINTAKE.PAUSED_AFTER_INTAKE:
								// A paused intake restarts the external auto-adjust timer if the
								// mill is in use, restarts the pause and then blocks the calling
								// thread.
								if( this.isMillUsedForThisComponentDuringIntakeAndPause() )
								{
									ComponentIntake_BC.Instance.startAdjustingIntakeRate( this.m_scale.Id , this.m_component.Id ); //Starts the "external" auto adjust intake timer
								}
								this.m_mixesBatch = this.m_scale.ActualContentBatch;
								startPause( true ); // No param needed
								SuspendTheCallersThread();
								break;
							// Finished states (aborted, completed, stopped) refresh the batch and
							// finish the intake; states not listed do nothing.
							case COMPONENTINTAKE.ABORTED:
								this.m_mixesBatch = this.m_scale.ActualContentBatch;
								finishIntake();
								break;
							case COMPONENTINTAKE.COMPLETED:
								this.m_mixesBatch = this.m_scale.ActualContentBatch;
								finishIntake();
								break;
							case COMPONENTINTAKE.STOPPED:
								this.m_mixesBatch = this.m_scale.ActualContentBatch;
								finishIntake();
								break;
						} // end switch
					} // end if (m_shouldBeRunning == true)
					// Cleared on success and, in the catch block, on failure before the exception
					// is logged and rethrown.
					this.IsRunning = false;
				} // end try
				catch( Exception exception )
				{
					Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile( "Error at resumeexecuting: " + exception.Message + exception.StackTrace , false );
					this.IsRunning = false;
					throw exception;
				} // end try catch
			}
			else
			{
				// Raised when the intake is still running at the time of the call.
				throw new WaitForIntakeToFinishException( "Wait for intake to finish" , null );
			} // end if else
		} // end method resumeExecuting

		/// <summary>
		/// Ends the intake regardless of state: stops and releases all equipment, records any
		/// intake on the current batch, drops the threshold subscription and alarm, zeroes the
		/// persisted state and releases the caller. A failure skips the remaining steps.
		/// </summary>
		public void reset()
		{
			try
			{
				this.m_wasReset = true;
				this.m_shouldBeRunning = false;
				// true/false stops everything, including mixture-level preparation equipment,
				// instead of handing it to a next component.
				stopAllRunningEquipment( true , false );
				// Deallocates every unit this machine allocated for recipe execution.
				m_allocHelper.deallocateAll( ALLOCATED_BY.RECIPE_EXECUTION , ProcessControllerHolder.Instance.ThisMachine.Id );
				// Intake is registered only when a batch is present.
				if( this.m_mixesBatch != null )
				{
					registerIntake();
					finalRegisterIntake();
				}
				// Zero is treated as no threshold subscription.
				if( m_curEventIdForThreshold != 0 )
				{
					IOMessageHandler.Instance.unsubscribeEvent( this , this.m_curEventIdForThreshold ); //Unsubscribe for intake event for threshold
				}
				this.m_lastRegisteredHardAlarm = null;

				this.resetPersistentProgramLineState();

				// Releases the caller with EXECUTION_RESET; the two handlers below release it with
				// CANT_CONNECT_TO_SCALE or INTAKE_FAILED instead.
				resumeTheSuspendedCaller( COMPONENT_INTAKE_EXCEPTIONS.EXECUTION_RESET , false );
			} // end try
			catch( NoRemoteScaleException )
			{
				// The specific exception must be caught before the general Exception handler.
				resumeTheSuspendedCaller( COMPONENT_INTAKE_EXCEPTIONS.CANT_CONNECT_TO_SCALE , false );
			} // end try catch
			catch( Exception )
			{
				resumeTheSuspendedCaller( COMPONENT_INTAKE_EXCEPTIONS.INTAKE_FAILED , false );
			} // end try catch
		} // end method reset

		/// <summary>
		/// Zeroes the persisted program-line values and saves them, keeping only in Double3 the
		/// weight gained since Double1 was recorded.
		/// </summary>
		private void resetPersistentProgramLineState()
		{
			this.m_freezeState.Double2 = 0.0d;
			// Computed before Double1 is zeroed, with negative values clamped to 0: content 120 kg
			// and Double1 100 give 20, content 90 gives 0.
			this.m_freezeState.Double3 = this.m_scale.ActualContentKg - this.m_freezeState.Double1 > 0 ? this.m_scale.ActualContentKg - this.m_freezeState.Double1 : 0.0d;
			this.m_freezeState.Double4 = 0.0d;
			this.m_freezeState.Double1 = 0.0d;
			this.m_freezeState.Double5 = 0.0d;
			this.m_freezeState.Double6 = 0.0d;
			this.m_freezeState.Double7 = 0.0d;
			this.m_freezeState.Double8 = 0.0d;
			// Writes the updated state back through the holder.
			PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState( this.m_freezeState );
		}

		/// <summary>
		/// Restores intake member fields from a persisted program-line state, mapping each numbered
		/// slot to its field, and reloads the component and scale by id.
		/// </summary>
		public void resumeAfterBreakdown( PersistentProgramLineState oldstate )
		{
			m_log.logALineToFile( "Resume After breakdown" , false );
			try
			{
				// Int2 holds the component id and ScaleId the scale; both are looked up again.
				this.m_component = ( Component ) ComponentHolder.Instance.getComponent( oldstate.Int2 ).EntityObject;
				this.m_currentWeightBeforeIntake = oldstate.Double1;
				this.m_currentWeightBeforeAlternativeComponent = oldstate.Double2;
				this.m_actualAccordingToSetPoint = oldstate.Double3;
				this.m_alternativeComponentUsed = oldstate.Bool1;
				this.m_flowWasUnderLimit = oldstate.Bool3;
				this.m_intakeQuantity = oldstate.Double4;
				this.m_acceptableIntakeQuantity = oldstate.Double5;
				this.m_curentWeightBeforePause = oldstate.Double6;
				this.m_setPoint = oldstate.Double8;
				this.m_state = ( COMPONENTINTAKE ) oldstate.State;
				// Long1 is read as a tick count.
				this.m_started = new DateTime( oldstate.Long1 );
				this.m_scale = ( Scale ) ScaleHolder.Instance.getScale( oldstate.ScaleId ).EntityObject;
				this.m_mixesBatch = this.m_scale.ActualContentBatch;
				// The restored object becomes the live state, so later updates write back to it.
				this.m_freezeState = oldstate;
			} // end try
			catch( Exception exception )
			{
				m_log.logALineToFile( "resumeAfterBreakdown failed: " + exception.Message + exception.StackTrace , true );
				// Fields assigned before the failure stay set; the exception is rethrown with its
				// stack trace intact.
				throw;
			} // end catch
		} // end method resumeAfterBreakdown
	}
}
