using System;
using System.Collections;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Reflection;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for SerializationHelper.
	/// </summary>
	public class SerializationHelper
	{
		private static SerializationHelper instance=null; //for singleton pattern
		private static int serializeObjectCount=0; //counts the object that has been serializeed
		private static int serializePropertyCount=0; //counts the properties that has been serialized
		private static Hashtable typeList=new Hashtable(); //used for performance improvement to store types
		
		private SerializationHelper()
		{
		}

		public static int SerializeObjectCount()
		{
			return serializeObjectCount;
		}

		public static int SerializePropertyCount()
		{
			return serializePropertyCount;
		}
		/// <summary>
		/// Gets single instance of the SerializationHelper (singleton pattern) 
		/// </summary>
		public static SerializationHelper Instance
		{
			get 
			{
				if (instance==null)
				{
					instance = new SerializationHelper();
				}

				return instance;
			}
		}

		/// <summary>
		/// Deserialize property values from an SerializationInfo object to an object
		/// </summary>
		/// <param name="info">The serialization info object that holds the values for the object to be deserialized with (optimally gotten from a deserialization constructor)</param>
		/// <param name="curObject">The current object</param>
		public static void deserializeObject(SerializationInfo info, object curObject)
		{
			try
			{
				Type curType=(Type)typeList[info.FullTypeName];
				if (curType==null)
				{
					curType =curObject.GetType();
					typeList[info.FullTypeName]=curType;
				}
				foreach (SerializationEntry serEntry in info)
				{
					PropertyInfo propInfo=curType.GetProperty(serEntry.Name);
					if (propInfo!=null && propInfo.CanWrite)
					{
						propInfo.SetValue(curObject, serEntry.Value, null); 
					}
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(string.Concat(curObject.GetType()," : ",ex.Message,"\n",ex.StackTrace));
				throw;
			}
		}

		/// <summary>
		/// Serializes properties of an object into a SerializationInfo object. (for serialization of objects that needs custom treatment)
		/// </summary>
		/// <param name="info">SerializationInfo object holding the serialized object (optimally gotton from an GetObjectData)</param>
		/// <param name="curObject">The object to be serialized</param>
		public static void serializeObject(SerializationInfo info, object curObject)
		{
			try
			{
				serializeObjectCount++;
				Type curType=(Type)typeList[info.FullTypeName];
				if (curType==null)
				{
					curType =curObject.GetType();
					typeList[info.FullTypeName]=curType;
				}

				PropertyInfo[] props = curType.GetProperties();
				
				object tmpValue=null;
				
				foreach(PropertyInfo propInfo in props)
				{
					tmpValue=propInfo.GetValue(curObject, null); 

					if (tmpValue !=null)
					{
						serializePropertyCount++;
						info.AddValue(propInfo.Name, tmpValue, propInfo.PropertyType);
					}
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(string.Concat(curObject.GetType()," : ",ex.Message,"\n",ex.StackTrace));
				throw;
			}
		}
	}
}
