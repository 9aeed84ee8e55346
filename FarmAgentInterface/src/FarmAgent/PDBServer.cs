using System;
using FarmAgentInterface;

namespace FarmAgent
{
    /// <summary>
    /// Denna class beskriver egenskaperna hos en PDB-nod
    /// </summary>
    [Serializable]
    public class PDBServer
    {
        /// <summary>
        /// IP adress
        /// </summary>
        private string ip;
        /// <summary>
        /// Port
        /// </summary>
        private int port;
        /// <summary>
        /// PC-namn
        /// </summary>
        private string hostname;
        /// <summary>
        /// Anläggningens namn
        /// </summary>
        private string farmName;
        /// <summary>
        /// Kept as a plain object because the connect calls pass it through untyped; the interface
        /// describes it as a parameter hashtable or a hostname.
        /// </summary>
        private object type;
        /// <summary>
        /// PDB-nodens ID
        /// </summary>
        private int id;
        /// <summary>
        /// anger om pdbservern körs lokalt eller på det centrala lagret
        /// </summary>
        private bool localPdb = true;
        /// <summary>
        /// anger om detta PDB server, på anrledning av att det kommer gamla timestamps, ska ignoreras i inmatning o dylikt
        /// </summary>
        private bool ghost;
        /// <summary>
        /// indikerar huruvida det pågår larm på pdbnoden eller ej
        /// </summary>
        private PDB_ALARM_STATUS alarmStatus;
        /// <summary>
        /// indikerar huruvida pdb-nodens farmAgent är frånkopplad, dvs ej kan nås
        /// </summary>
        private bool disconnected;
        /// <summary>
        /// används för att spara hur länge en server varit uppkopplad
        /// </summary>
        private long connectedAtTime;
        /// <summary>
        /// används för att spara hur länge en server varit frånkopplad
        /// </summary>
        private long disconnectedAtTime;
        /// <summary>
        /// tidpunkt då servern senast svarede på heartbeat
        /// </summary>
        private long recievedAtTime;
        /// <summary>
        /// Unlike the connected, disconnected and received timestamps, this holds a duration and is
        /// only changed through its setter.
        /// </summary>
        private long timeConnected;
        /// <summary>
        /// används för kommunikation med .NET remoting
        /// </summary>
        private string key;
        /// <summary>
        /// Anger om observatören kan skicka SMS till sig.
        /// </summary>
        private bool hasSmsGateway = false;
        /// <summary>
        /// Anger vilken typ av (not) server detta är
        /// </summary>
        private SERVER_TYPE serverType;
        /// <summary>
        /// FarmId eftersom vi nu tar en array med nodid:n i farmIds och endast FarmAgenten anger farmId för alla nodernas skull,
        /// kan man tycka att det är irrelevant. Men är bra att ha dock.
        /// </summary>
        private int farmId = 0;
        /// <summary>
        /// Additionellt att för sändning ange att denna/dessa node/noder ska hanteras, skickas med nu &lt;<i>int</i>&gt;
        /// </summary>
        private System.Collections.ArrayList farmIds = null;
        /// <summary>
        /// Starts as an empty string rather than null, so readers get a string even when no PC name
        /// was ever set.
        /// </summary>
        private string pcName = "";


        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="type"></param>
        /// <param name="hostname"></param>
        /// <param name="farmName"></param>
        /// <param name="id"></param>
        /// <param name="connectedAtTime"></param>
        public PDBServer(string ip, int port, object type, string hostname, string farmName, int id, long connectedAtTime, SERVER_TYPE serverType)
        {
            // Fields not taken here keep their initial values: LocalPdb true, Ghost and
            // Disconnected false, AlarmStatus NONE, FarmId 0, FarmIds null, HasSmsGateway false.
            this.ip = ip;
            this.port = port;
            this.hostname = hostname;
            this.type = type;
            this.id = id;
            this.farmName = farmName;
            // A fresh GUID per instance is the remoting key, so two objects built from the same
            // address and id still get different keys; the key has no setter and stays fixed for
            // the object's lifetime.
            System.Guid g = System.Guid.NewGuid();
            this.key = g.ToString();
            // Only the connected time is set here; the disconnected and received times stay 0
            // until assigned.
            this.connectedAtTime = connectedAtTime;
            this.serverType = serverType;
        }

        public string Ip
        {
            get
            {
                return ip;
            }
            set
            {
                ip = value;
            }
        }

        public int Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }

        public int FarmId
        {
            get
            {
                return farmId;
            }
            set
            {
                farmId = value;
            }
        }

        /// <summary>
        /// Null unless a caller assigns a list; entries are expected to be int node ids, and
        /// readers must handle null.
        /// </summary>
        public System.Collections.ArrayList FarmIds
        {
            get
            {
                return farmIds;
            }
            set
            {
                farmIds = value;
            }
        }

        /// <summary>
        /// Stored and returned as given, with no type check, so callers must know what kind of
        /// object they put in.
        /// </summary>
        public object Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public string Hostname
        {
            get
            {
                return hostname;
            }
            set
            {
                hostname = value;
            }
        }

        public string FarmName
        {
            get
            {
                return farmName;
            }
            set
            {
                farmName = value;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public bool LocalPdb
        {
            get
            {
                return localPdb;
            }
            set
            {
                localPdb = value;
            }
        }

        /// <summary>
        /// A ghost node stays in the list but is skipped in input handling because its timestamps
        /// are old.
        /// </summary>
        public bool Ghost
        {
            get
            {
                return ghost;
            }
            set
            {
                ghost = value;
            }
        }

        public PDB_ALARM_STATUS AlarmStatus
        {
            get
            {
                return alarmStatus;
            }
            set
            {
                alarmStatus = value;
            }
        }

        public bool Disconnected
        {
            get
            {
                return disconnected;
            }
            set
            {
                disconnected = value;
            }
        }

        public long ConnectedAtTime
        {
            get
            {
                return connectedAtTime;
            }
            set
            {
                connectedAtTime = value;
            }
        }

        public long DisconnectedAtTime
        {
            get
            {
                return disconnectedAtTime;
            }
            set
            {
                disconnectedAtTime = value;
            }
        }

        public long RecievedAtTime
        {
            get
            {
                return recievedAtTime;
            }
            set
            {
                recievedAtTime = value;
            }
        }
        public long TimeConnected
        {
            get
            {
                return timeConnected;
            }
            set
            {
                timeConnected = value;
            }
        }

        /// <summary>
        /// Read only; the value comes from the GUID made in the constructor.
        /// </summary>
        public string Key
        {
            get
            {
                return key;
            }
        }

        public bool HasSmsGateway
        {
            get
            {
                return hasSmsGateway;
            }
            set
            {
                this.hasSmsGateway = value;
            }
        }

        /// <summary>
        /// True for exactly one server type; PDB, overview, import/export and non-server nodes all
        /// give false.
        /// </summary>
        public bool IsFarmDatabase
        {
            get
            {
                return (this.serverType == SERVER_TYPE.FARM_DATABASE);
            }
        }

        public SERVER_TYPE ServerType
        {
            get
            {
                return serverType;
            }
            set
            {
                serverType = value;
            }
        }

        public string PcName
        {
            get
            {
                return pcName;
            }
            set
            {
                pcName = value;
            }
        }


    }
}
