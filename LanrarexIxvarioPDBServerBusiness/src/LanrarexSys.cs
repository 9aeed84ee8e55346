/*
 * Holds system settings: a GUI debug flag, automatic and manual backup paths, a midnight-backup
 * flag, how many days backups are kept, multi-file flags, the last automatic and manual backup
 * times, and a four-part database version. Each numeric property checks its range in both setter
 * and getter and throws DataValidatingException carrying a message and a key naming the property.
 * The full constructor and clone route every value through these properties, so building or
 * copying an instance fails on out-of-range data. Last-backup times travel as tick counts, and
 * serialization is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable()]
	public class LanrarexSys : ISerializable
	{
		private int guiDebug ;
		/// <summary>
		/// Both paths start empty rather than null, so a default-constructed instance returns a
		/// string from either getter.
		/// </summary>
		private string dbBackupPathAuto="";
		private string dbBackupPathManuel="";
		private int dbBackupAtMidnight;
		private int dbNumberOfDayToStoreBackup;
		private int dbBackupMultiFilesManual = 1; //default value
		/// <summary>
		/// Like the manual flag, this starts at 1, so a fresh instance reports 1 here while the
		/// other 0-to-1 flags report 0.
		/// </summary>
		private int dbBackupMultiFilesAuto = 1;//default value
		private DateTime dbLastBackupAuto = new DateTime (1900, 1, 1);
		private DateTime dbLastBackupManual = new DateTime (1900, 1, 1);
		private int  dbMajorVersion;
		private int  dbMinorVersion;
		private int  dbBuildNumber;
		private int  dbRevision;


        public LanrarexSys(int DBguiDebug, string DBBackupPathAuto,
            string DBBackupPathManual,
			 int DBBackupAtMidnight, 
			 int DBNumberOfDayToStoreBackup,
             int DBBackupMultiFilesManual,
             int DBBackupMultiFilesAuto,
			  long DBLastBackupAuto,
			  long DBLastBackupManual,
			 int DBMajorVersion, 
			 int DBMinorVersion,
             int DBBuildNumber,
             int DBRevision)
		{
			// Assigning through the properties range-checks each argument; the first bad one
			// throws DataValidatingException and no instance is returned.
			GuiDebug = DBguiDebug;
			DbBackupPathAuto = DBBackupPathAuto;
			DbBackupPathManual = DBBackupPathManual;
			DbBackupAtMidnight = DBBackupAtMidnight;
			DbNumberOfDayToStoreBackup = DBNumberOfDayToStoreBackup;
            this.DBBackupMultiFilesManual = DBBackupMultiFilesManual; 
            this.DBBackupMultiFilesAuto = DBBackupMultiFilesAuto; 
			// The tick count is added to a zero DateTime, so 0 ticks gives DateTime.MinValue; the
			// Ticks that clone passes in rebuild the same instant, with Kind Unspecified.
			DbLastBackupAuto = new DateTime();
			DbLastBackupAuto = DbLastBackupAuto.AddTicks(DBLastBackupAuto);
			DbLastBackupManual = new DateTime();
			DbLastBackupManual = DbLastBackupManual.AddTicks(DBLastBackupManual);
			//Version
			DbMajorVersion = DBMajorVersion;
			DbMinorVersion = DBMinorVersion;
            DbBuildNumber = DBBuildNumber;
            DbRevision = DBRevision;
			
		}

		/// <summary>
		/// Ints left at 0 and the multi-file flags at 1 all lie inside their ranges, so every
		/// getter succeeds on a default instance.
		/// </summary>
		public LanrarexSys()
		{
		}

		#region Class properties
		public int GuiDebug
		{
			get
			{
				// The getter repeats the setter's check, so a value that reached the field without
				// passing the setter still fails when read.
				if (0 > guiDebug || guiDebug > 1)
				{
					throw new DataValidatingException("\nGuiDebug set value not between 0 and 1.", "LanrarexSys_GuiDebug");
				}
				return guiDebug;
			}
			set
			{
				if (0 > value || value > 1 )
				{
					// Only 0 and 1 are accepted; setting 2 throws with "Value was 2." appended,
					// which the getter's message does not include.
					throw new DataValidatingException("\nGuiDebug set value not between 0 and 1. Value was " + value + ".", "LanrarexSys_GuiDebug");
				}
				guiDebug = value;
			}
		}
		public string DbBackupPathAuto
		{
			get
			{
				return dbBackupPathAuto;
			}
			set
			{
				// Single quotes are removed before storing, so "C:\it's" is kept as "C:\its"; a
				// null value throws NullReferenceException from Replace.
				value = value.Replace("'", "");
				dbBackupPathAuto = value;
			}
		}
		public string DbBackupPathManual
		{
			get
			{
				return dbBackupPathManuel;
			}
			set
			{
				// Same quote stripping as DbBackupPathAuto; note the backing field is spelled
				// dbBackupPathManuel.
				value = value.Replace("'", "");
				dbBackupPathManuel = value;
			}
		}
		public int DbBackupAtMidnight
		{
			get
			{
				if (0 > dbBackupAtMidnight || dbBackupAtMidnight > 1)
				{
					throw new DataValidatingException("\nDbBackupAtMidnight set value not between 0 and 1.", "LanrarexSys_DbBackupAtMidnight");
				}
				return dbBackupAtMidnight;
			}
			set
			{
				if (0 > value || value > 1 )
				{
					throw new DataValidatingException("\nDbBackupAtMidnight set value not between 0 and 1. Value was " + value + ".", "LanrarexSys_DbBackupAtMidnight");
				}
				dbBackupAtMidnight = value;
			}
		}
        public int DBBackupMultiFilesManual       
		{
			get
			{
                if (0 > dbBackupMultiFilesManual || dbBackupMultiFilesManual > 1)
				{
					throw new DataValidatingException("\nDBBackupMultiFilesManual set value not between 0 and 1.", "LanrarexSys_DBBackupMultiFilesManual");
				}
                return dbBackupMultiFilesManual;
			}
			set
			{
				if (0 > value || value > 1 )
				{
					throw new DataValidatingException("\ndbBackupMultiFilesManual set value not between 0 and 1. Value was " + value + ".", "LanrarexSys_dbBackupMultiFilesManual");
				}
                dbBackupMultiFilesManual = value;
			}
		}
        public int DBBackupMultiFilesAuto
        {
            get
            {
                if (0 > dbBackupMultiFilesAuto || dbBackupMultiFilesAuto > 1)
                {
                    throw new DataValidatingException("\nDBBackupMultiFilesAuto set value not between 0 and 1.", "LanrarexSys_DBBackupMultiFilesAuto");
                }
                return dbBackupMultiFilesAuto;
            }
            set
            {
                if (0 > value || value > 1)
                {
                    throw new DataValidatingException("\ndbBackupMultiFilesAuto set value not between 0 and 1. Value was " + value + ".", "LanrarexSys_dbBackupMultiFilesAuto");
                }
                dbBackupMultiFilesAuto = value;
            }
        }
		public int  DbNumberOfDayToStoreBackup
		{
			get
			{
				if (0 > dbNumberOfDayToStoreBackup || dbNumberOfDayToStoreBackup > 30)
				{
					throw new DataValidatingException("\nDbNumberOfDayToStoreBackup set value not between 0 and 30.", "LanrarexSys_DbNumberOfDayToStoreBackup");
				}
				return dbNumberOfDayToStoreBackup;
			}
			set
			{
				// Retention runs from 0 to 30 inclusive: 30 is stored, while 31 or -1 throws.
				if (0 > value || value > 30 )
				{
					throw new DataValidatingException("\nDbNumberOfDayToStoreBackup set value not between 0 and 30. Value was " + value + ".", "LanrarexSys_DbNumberOfDayToStoreBackup");
				}
				dbNumberOfDayToStoreBackup = value;
			}
		}
		public DateTime  DbLastBackupAuto
		{
			get
			{
				if (0 > dbLastBackupAuto.Hour || dbLastBackupAuto.Hour > 23 || 0 > dbLastBackupAuto.Minute || dbLastBackupAuto.Minute > 59)
				{
					throw new DataValidatingException("\ndbLastBackupAuto property not a valid DateTime objekt.", "LanrarexSys_DbLastBackupAuto");
				}
				return dbLastBackupAuto;
			}
			set
			{
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59 )
				{
					throw new DataValidatingException("\ndbLastBackupAuto set value not a valid DateTime objekt.", "LanrarexSys_DbLastBackupAuto");
				}
				dbLastBackupAuto = value;
			}
		}
		public DateTime  DbLastBackupManual
		{
			get
			{
				if (0 > dbLastBackupManual.Hour || dbLastBackupManual.Hour > 23 || 0 > dbLastBackupManual.Minute || dbLastBackupManual.Minute > 59)
				{
					throw new DataValidatingException("\nLanrarexSys_DbLastBackupManuel property not a valid DateTime objekt.", "LanrarexSys_DbLastBackupManuel");
				}
				return dbLastBackupManual;
			}
			set
			{
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59 )
				{
					throw new DataValidatingException("\nLanrarexSys_DbLastBackupManuel set value not a valid DateTime objekt.", "LanrarexSys_DbLastBackupManuel");
				}
				dbLastBackupManual = value;
			}
		}
		public int  DbMajorVersion
		{
			get
			{
				if (0 > dbMajorVersion || dbMajorVersion > 999)
				{
					throw new DataValidatingException("\nDbMajorVersion set value not between 0 and 999.", "LanrarexSys_DbMajorVersion");
				}
				return dbMajorVersion;
			}
			set
			{
				// Each of the four version parts (major, minor, build, revision) uses the same 0
				// to 999 range, so 1000 in any part throws.
				if (0 > value || value > 999 )
				{
					throw new DataValidatingException("\nDbMajorVersion set value not between 0 and 999. Value was " + value + ".", "LanrarexSys_DbMajorVersion");
				}
				dbMajorVersion = value;
			}
		}
		public int  DbMinorVersion
		{
			get
			{
				if (0 > dbMinorVersion || dbMinorVersion > 999)
				{
					throw new DataValidatingException("\nDbMinorVersion set value not between 0 and 999.", "LanrarexSys_DbMinorVersion");
				}
				return dbMinorVersion;
			}
			set
			{
				if (0 > value || value > 999 )
				{
					throw new DataValidatingException("\nDbMinorVersion set value not between 0 and 999. Value was " + value + ".", "LanrarexSys_DbMinorVersion");
				}
				dbMinorVersion = value;
			}
		}
		public int  DbBuildNumber
		{
			get
			{
				if (0 > dbBuildNumber || dbBuildNumber > 999)
				{
					throw new DataValidatingException("\nDbBuildNumber set value not between 0 and 999.", "LanrarexSys_DbBuildNumber");
				}
				return dbBuildNumber;
			}
			set
			{
				if (0 > value || value > 999 )
				{
					throw new DataValidatingException("\nDbBuildNumber set value not between 0 and 999. Value was " + value + ".", "LanrarexSys_DbBuildNumber");
				}
				dbBuildNumber = value;
			}
		}
        public int DbRevision
        {
            get
            {
                if (0 > dbRevision || dbRevision > 999)
                {
                    throw new DataValidatingException("\nDbRevision set value not between 0 and 999.", "LanrarexSys_DbRevision");
                }
                return dbRevision;
            }
            set
            {
                if (0 > value || value > 999)
                {
                    throw new DataValidatingException("\nDbRevision set value not between 0 and 999. Value was " + value + ".", "LanrarexSys_DbRevision");
                }
                dbRevision = value;
            }
        }
		#endregion

		#region Clone method
		/// <summary>
		/// Reading through the getters runs every range check on the source, and the constructor
		/// checks each value again on the copy, so an invalid field makes clone throw instead of
		/// copying it.
		/// </summary>
		public LanrarexSys clone()
		{
			return new LanrarexSys(this.GuiDebug, this.DbBackupPathAuto,
				this.DbBackupPathManual, this.DbBackupAtMidnight, this.DbNumberOfDayToStoreBackup, 
                this.DBBackupMultiFilesManual, this.DBBackupMultiFilesAuto,
				this.DbLastBackupAuto.Ticks, this.DbLastBackupManual.Ticks, 
				this.DbMajorVersion, this.DbMinorVersion,
                this.DbBuildNumber, this.DbRevision);
		}
		#endregion
		
		#region Custom serializer
		/// <summary>
		/// C# field initializers run before this constructor body, so the empty paths, multi-file
		/// defaults of 1 and last-backup defaults are in place before SerializationHelper fills the
		/// fields from info.
		/// </summary>
		public LanrarexSys (SerializationInfo info,  
			StreamingContext context)
		{
			SerializationHelper.deserializeObject(info ,this);
		}

		public void GetObjectData(SerializationInfo info,  
			StreamingContext context)
		{
			SerializationHelper.serializeObject(info,this);
		}
		#endregion		
	}
}
