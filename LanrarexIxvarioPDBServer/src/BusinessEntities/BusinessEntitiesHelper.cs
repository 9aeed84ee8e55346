/*
 * Copies public property values from one entity object onto another by reflection, so a cached
 * instance can take new values while everything that holds a reference to it sees the change. Both
 * overloads skip GridId and the named properties, log any exception before rethrowing it, and
 * return the same target object they were given.
 */
using System;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for BusinessEntitiesHelper.
	/// </summary>
	public class BusinessEntitiesHelper
	{
		/// <summary>
		/// Created lazily on the first read of Instance and reused after that; the constructor
		/// stays public, so other instances can still be made directly.
		/// </summary>
		static BusinessEntitiesHelper instance ;
		public BusinessEntitiesHelper()
		{
		}
		public static BusinessEntitiesHelper Instance 
		{
			get 
			{
				if(instance == null)
				{
					instance = new BusinessEntitiesHelper() ;
				}
				return instance ;
			}
		}

		/// <summary>
		/// Values are assigned as they are, so reference-type properties end up shared by both
		/// objects. Each value is read with the target's PropertyInfo, so the source must expose
		/// the same properties, which holds when it is of the same or a derived type.
		/// </summary>
		public object copyPropertiesOnEntityObject(object oldObj, object newObj, string dontCopyProperty)
		{
			object returnObj = null;
			try
			{
				System.Reflection.PropertyInfo[] propertyInfoList = oldObj.GetType().GetProperties();
				System.Reflection.PropertyInfo[] newPropertyInfoList = newObj.GetType().GetProperties();
				foreach(System.Reflection.PropertyInfo newPropertyInfo  in newPropertyInfoList)
				{
					// The name match is case-sensitive, and a null dontCopyProperty excludes
					// nothing besides GridId.
					if(!(newPropertyInfo.Name.Equals(dontCopyProperty)) && (newPropertyInfo.Name != "GridId"))
					{
						newObj.GetType().InvokeMember(newPropertyInfo.Name,System.Reflection.BindingFlags.SetProperty,null,newObj,new object[]{newPropertyInfo.GetValue(oldObj, null)});
					}
				}
				returnObj = newObj;
			}
			catch(Exception ex)
			{
				LogToFile.Instance.logALineToFile("exception in copyPropertiesOnEntityObject "+ ex.Message + " "+ ex.StackTrace, true);
				throw;
			}
			return returnObj ;
		}
		public object copyPropertiesOnEntityObject(object oldObj, object newObj, string dontCopyProperty1, string dontCopyProperty2)
		{
			// Entering the monitor on the singleton serializes concurrent calls of this overload
			// only; the finally block releases it even when the exception is rethrown.
			System.Threading.Monitor.Enter(this) ;
			object returnObj = null;
			try
			{
				System.Reflection.PropertyInfo[] propertyInfoList = oldObj.GetType().GetProperties();
				System.Reflection.PropertyInfo[] newPropertyInfoList = newObj.GetType().GetProperties();
				int i = 0;
				foreach(System.Reflection.PropertyInfo newPropertyInfo  in newPropertyInfoList)
				{	
					if(!(newPropertyInfo.Name == (dontCopyProperty1)) && !(newPropertyInfo.Name == (dontCopyProperty2)) && !(newPropertyInfo.Name == "GridId") ) 
					{
						// Hashtable and ArrayList properties are not reassigned. The target's
						// existing collection is cleared and refilled with the source's entries,
						// so the target keeps its own collection instance while the elements are
						// shared, and a null collection on either side throws.
						if(newPropertyInfo.PropertyType.FullName == "System.Collections.Hashtable")
						{
							// The source property is taken at the same array position i, so both
							// objects need the same type for positions to match.
							Hashtable newHT =(Hashtable)newPropertyInfoList[i].GetValue(newObj, null);
							Hashtable oldHT =(Hashtable)propertyInfoList[i].GetValue(oldObj, null);
							newHT.Clear();
							foreach(DictionaryEntry de in oldHT)
							{
								newHT[de.Key] = de.Value ;
								System.Reflection.PropertyInfo[] ppi = de.Value.GetType().GetProperties();
							}
						}
						else if(newPropertyInfo.PropertyType.FullName == "System.Collections.ArrayList")
						{
							ArrayList newHT =(ArrayList)newPropertyInfoList[i].GetValue(newObj, null);
							ArrayList oldHT =(ArrayList)propertyInfoList[i].GetValue(oldObj, null);
							newHT.Clear();
							foreach(object de in oldHT)
							{
								newHT.Add(de) ;
							}
						}
						else
						{
							newObj.GetType().InvokeMember(newPropertyInfo.Name,System.Reflection.BindingFlags.SetProperty,null,newObj,new object[]{newPropertyInfo.GetValue(oldObj, null)});
						}
					}
					// i also advances for skipped properties, which keeps it equal to the current
					// position in both arrays.
					i++;
				}
				returnObj = newObj;
			}
			catch(Exception ex)
			{
				LogToFile.Instance.logALineToFile("exception in copyPropertiesOnEntityObject "+ ex.Message + " "+ ex.StackTrace, true);
				throw;
			}
			finally
			{
				System.Threading.Monitor.Exit(this) ;
			}
			return returnObj ;
		}
	

	}
}
