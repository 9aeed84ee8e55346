/*
 * Holds one client's login: username and password, plus user id, login type, login time and a GUI
 * id that callers fill in afterwards. Serialization in both directions is handed to
 * SerializationHelper through the ISerializable constructor and GetObjectData.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class ClientLogin : ISerializable
	{
		//private fields  
		private string username;
		private string password;
		/// <summary>
		/// Starts at -1 rather than 0, and neither public constructor changes it, so it stays -1
		/// until a caller sets UserId.
		/// </summary>
		private int userId= -1	;
		private LOGIN_TYPE login_type;
		private DateTime loginTime;
		private int uniqueGuiId;
		
	

		public ClientLogin()
		{}
		public	ClientLogin(string username, string password)
		{
		
			this.username = username;
			this.password = password;

		}

		#region Class properties

		/// <summary>
		///  Login Username
		/// </summary>
		public string Username
		{
			get
			{
				return username;
			}
			set 
			{
				username = value;
			}
		}


		/// <summary>
		///  Login password
		/// </summary>
		public string Password
		{
			get
			{
				return password;
			}
			set 
			{
				password =  value;
			}
		}

		/// <summary>
		///  System user  Id
		/// </summary>
		public int UserId
		{
			get
			{
				return userId;
			}
			set 
			{
				userId =  value;
			}
		}

		/// <summary>
		///  Login Type   
		/// </summary>
		public LOGIN_TYPE Login_type
		{
			get
			{
				return login_type;
			}
			set 
			{
				login_type =  value;
			}
		}
		/// <summary>
		///  Login TIME   
		/// </summary>
		public DateTime LoginTime
		{
			get
			{
				return loginTime;
			}
			set 
			{
				loginTime =  value;
			}
		}

		public int UniqueGuiId
		{
			get{return uniqueGuiId;}
			set{uniqueGuiId = value;}
		}


		#endregion



		#region Custom serializer


		/// <summary>
		/// Because the class implements ISerializable, the runtime calls this constructor when
		/// deserializing; SerializationHelper fills this instance from info, so what it reads has
		/// to match what GetObjectData writes.
		/// </summary>
		public ClientLogin(SerializationInfo info,  StreamingContext context)
		{
			SerializationHelper.deserializeObject(info ,this);
		}


		public void GetObjectData(SerializationInfo info,  StreamingContext context)
		{
			SerializationHelper.serializeObject(info,this);
		}
		#endregion
	}
}
