/*
 * Keeps the process controllers loaded through LoadStatements in one in-memory hashtable, and uses
 * a small XML file to find which of them is the local machine. loadProcessControllers must run
 * first: it fills the table and thisMachine, which the getters and both save methods then read.
 * Every public member except Instance takes a lock on DatabaseLock.Instance, so lookups, reloads
 * and XML writes run one at a time. The two save methods write a name into the XML file and copy
 * it onto thisMachine, keeping the file and the in-memory object in step.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public class ProcessControllerHolder  
	{

		#region "Private Variables"
		/// <summary>
		/// Single shared holder, created on the first read of Instance.
		/// </summary>
		private static ProcessControllerHolder instance = null;
		private ProcessController thisMachine = null;
		private LoadStatements loadStatement = new LoadStatements();
		private InsertStatements insertStatement = new InsertStatements();
		private UpdateStatements updateStatement = new UpdateStatements();
		private DeleteStatements deleteStatement = new DeleteStatements();
		/// <summary>
		/// Replaced as a whole by loadProcessControllers; lookups by controller id read it.
		/// </summary>
		private Hashtable processControllerHT = new Hashtable();
		/// <summary>
		/// A relative path, so it resolves against the process's current working directory.
		/// </summary>
		private string processControllerXmlFile = "ProcessController.xml";
		#endregion 


		#region "Private Constructor"
		private ProcessControllerHolder()
		{
		}
		#endregion 

      
		#region "Public Properties"
		public static ProcessControllerHolder Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new ProcessControllerHolder();
				}
				return instance;
			}
		}

		public ProcessController ThisMachine
		{
			get
			{
				lock(DatabaseLock.Instance)
				{
					return thisMachine;
				}
			}  
		} 

		public string ProcessControllerXmlFile
		{
			get
			{
				lock(DatabaseLock.Instance)
				{
					return this.processControllerXmlFile;
				}
			}  
		} 
		
		#endregion


		#region "Public Member Functions"
		public Result getProcessController(int processControllerId)
		{
			lock(DatabaseLock.Instance)
			{
				Result result = new Result();
				ProcessController processController = null;

				try 
				{
					// The Hashtable indexer returns null for a missing key, so an unknown id falls
					// through to a false result rather than throwing.
					processController = (ProcessController) processControllerHT[processControllerId];
					if (processController != null) 
					{
						result.setResult(true, processController);
						return result;
					}

					result.setResult(false, processController);
					return result;
				}
				catch (Exception ex) 
				{
					result.setResult(false, null);
					result.ErrorCode = default(ERROR_CODE);
					return result;
				}
					
			}//lock
		}//getProcessController


		public Result getAllProcessControllers()
		{
			lock (DatabaseLock.Instance)
			{
				Result result = new Result();
				ProcessControllerList processControllerList = new ProcessControllerList();

				// Copying into a SortedList orders the entries by key; for example, keys 3, 1, 2
				// come out as controllers 1, 2, 3.
				SortedList sortedHT = new SortedList();
				IDictionaryEnumerator enu;

				if (processControllerHT != null)
				{
					//Sort the hashtable
					enu = processControllerHT.GetEnumerator();
					try
					{
						while(enu.MoveNext())
						{
							sortedHT.Add(enu.Key, enu.Value);
						}
				
						enu = sortedHT.GetEnumerator();
					
						while(enu.MoveNext()) 
						{
							processControllerList.List.Add((ProcessController) enu.Value); 
						}
						result.setResult(true, processControllerList);
						return result;
					}
					catch (Exception ex)
					{
						result.setResult(false, null);
						result.ErrorCode = ERROR_CODE.DATABASE_EXCEPTION;
						return result;
					}
				}
				// Reached only when the table is null.
				result.setResult(false, null);
				return result;
			}//lock
		}//getAllProcessControllers

		public Boolean loadProcessControllers() 
		{
			lock (DatabaseLock.Instance) 
			{
				try  
				{
					// Replaces the whole table, so controllers no longer returned by the load
					// disappear from later lookups.
					this.processControllerHT = loadStatement.loadAllProcessControllers();

					//get the process controller (this machine)
					XmlDocument processControllerXmlDoc = new XmlDocument();
					// The file must contain a PCId element whose text is an integer; a missing
					// element or non-numeric text throws, and the method returns false.
					processControllerXmlDoc.Load(processControllerXmlFile);

					//Get information about this process controller.
					int processControllerId = Convert.ToInt32(processControllerXmlDoc.GetElementsByTagName("PCId").Item(0).InnerText);				

					//get this process controller
					thisMachine = (ProcessController) processControllerHT[processControllerId];
					// The id from the file must match a loaded controller; otherwise this machine
					// stays null and loading reports failure.
					if (thisMachine == null)  
					{
						return false;
					} 

					LogToFile.Instance.logALineToFile("ThisMachine: " + ThisMachine.Id, true);

					//Get the PCId name.
					try 
					{
						// PCIdName is optional: when it is absent, Item(0) yields null, the access
						// throws, and only a log line is written, so the name loaded with the
						// controller is kept.
						string PCIdName = processControllerXmlDoc.GetElementsByTagName("PCIdName").Item(0).InnerText; 
						thisMachine.Name = PCIdName;
					}
					catch (Exception ex) 
					{
						LogToFile.Instance.logALineToFile("NO PCID NAME FOUND", true);
					}

					//Get the farm name.
					try 
					{
						// FarmName is optional too, and its absence is ignored without a log line.
						string farmName = processControllerXmlDoc.GetElementsByTagName("FarmName").Item(0).InnerText; 
						thisMachine.FarmName = farmName;
					}
					catch (Exception ex) 
					{
					}
				}
				
				catch (Exception ex)  
				{
					return false;
				}
			}//lock
			return true;
		}//loadProcessControllers

		public void saveFarmName(string farmName) 
		{
			lock (DatabaseLock.Instance)
			{
				FileInfo processControllerXmlFileInfo = new FileInfo(processControllerXmlFile);
						
				try 
				{
					// The file is kept read-only between saves, so the attribute is cleared before
					// writing and set back to ReadOnly afterwards.
					processControllerXmlFileInfo.Attributes = FileAttributes.Normal;

					XmlDocument processControllerXmlDoc = new XmlDocument();
					processControllerXmlDoc.Load(processControllerXmlFile);

					XmlNodeList farmNameNodeList = processControllerXmlDoc.GetElementsByTagName("FarmName");
					XmlElement farmNameElement;

					// Updates the first existing FarmName element or, if there is none, appends a
					// new one under the PC root element.
					if (farmNameNodeList.Count > 0) 
					{
						farmNameNodeList.Item(0).InnerText = farmName;
					}
					else 
					{
						farmNameElement = processControllerXmlDoc.CreateElement("FarmName");
						farmNameElement.InnerText = farmName;
			
						processControllerXmlDoc["PC"].AppendChild(farmNameElement);
					}
  
					processControllerXmlDoc.Save(processControllerXmlFile);

					// Updated only after the file save succeeds, so a failed write leaves the
					// in-memory name unchanged.
					thisMachine.FarmName = farmName;
				} //try
				catch (Exception ex)
				{
					string exceptionMessage = ex.Message;
				}

				// Runs whether or not the save succeeded, restoring the read-only attribute.
				processControllerXmlFileInfo.Attributes = FileAttributes.ReadOnly;
			}//lock
		}//saveFarmName

		/// <summary>
		/// Same steps as saveFarmName, applied to the PCIdName element and thisMachine.Name.
		/// </summary>
		public void savePCIdName(string PCIdName)
		{
			lock (DatabaseLock.Instance)
			{
				FileInfo processControllerXmlFileInfo = new FileInfo(processControllerXmlFile);
						
				try 
				{
					processControllerXmlFileInfo.Attributes = FileAttributes.Normal;

					XmlDocument processControllerXmlDoc = new XmlDocument();
					processControllerXmlDoc.Load(processControllerXmlFile);

					XmlNodeList PCIdNameNodeList = processControllerXmlDoc.GetElementsByTagName("PCIdName");
					XmlElement PCIdNameElement;

					if (PCIdNameNodeList.Count > 0) 
					{
						PCIdNameNodeList.Item(0).InnerText = PCIdName;
					}
					else 
					{
						PCIdNameElement = processControllerXmlDoc.CreateElement("PCIdName");
						PCIdNameElement.InnerText = PCIdName;
			
						processControllerXmlDoc["PC"].AppendChild(PCIdNameElement);
					}

					processControllerXmlDoc.Save(processControllerXmlFile);

					thisMachine.Name = PCIdName;
				}//try
				catch (Exception ex)
				{
					string exceptionMessage = ex.Message;
				}

				processControllerXmlFileInfo.Attributes = FileAttributes.ReadOnly;
			}//lock
		}//savePCIdName

		#endregion
	}
}
