/*
 * Holds one farm row: address strings plus FarmDbIp and FarmDbPort, set by the positional
 * constructor or restored through SerializationHelper. No string field has an initializer, so
 * after the parameterless constructor every string is null rather than empty. The class has no
 * clone method.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A farm (table farmlist): address data and where its farm database is reached.
	/// </summary>
	[Serializable()]
	public class FarmList : ISerializable
	{
		private int id;
		private string name;
		private string addr;
		private string zip;
		private string city;
		private string tlf;
		private string fax;
		private string seNo;
		private string chrNo;
		private string giro;
		/// <summary>
		/// Port and address together name the farm database endpoint; a default-constructed
		/// instance holds 0 and null.
		/// </summary>
		private int farmDbPort;
		private string farmDbIp;

		public FarmList()
		{
		}

		/// <summary>
		/// Ten of the twelve arguments are strings, so a swapped pair compiles and fills the wrong
		/// fields.
		/// </summary>
		public FarmList(int dbId, string dbName, string dbAddr, string dbZip, string dbCity, string dbTlf, string dbFax, string dbSeNo, string dbChrNo, string dbGiro, int dbFarmDbPort, string dbFarmDbIp)
		{
			id = dbId;
			name = dbName;
			addr = dbAddr;
			zip = dbZip;
			city = dbCity;
			tlf = dbTlf;
			fax = dbFax;
			seNo = dbSeNo;
			chrNo = dbChrNo;
			giro = dbGiro;
			farmDbPort = dbFarmDbPort;
			farmDbIp = dbFarmDbIp;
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

		public string Addr
		{
			get { return addr; }
			set { addr = value; }
		}

		public string Zip
		{
			get { return zip; }
			set { zip = value; }
		}

		public string City
		{
			get { return city; }
			set { city = value; }
		}

		public string Tlf
		{
			get { return tlf; }
			set { tlf = value; }
		}

		public string Fax
		{
			get { return fax; }
			set { fax = value; }
		}

		public string SeNo
		{
			get { return seNo; }
			set { seNo = value; }
		}

		public string ChrNo
		{
			get { return chrNo; }
			set { chrNo = value; }
		}

		public string Giro
		{
			get { return giro; }
			set { giro = value; }
		}

		public int FarmDbPort
		{
			get { return farmDbPort; }
			set { farmDbPort = value; }
		}

		public string FarmDbIp
		{
			get { return farmDbIp; }
			set { farmDbIp = value; }
		}

		public FarmList(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
