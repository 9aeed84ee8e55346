/*
 * Holds one logged order record: PC, scale, silo and mix ids, an ordered amount, twelve analysis
 * values, a status, a priority and a second group of delivery fields. Every property except MixId
 * and MixName range-checks its value when written and again when read, throwing
 * DataValidatingException. Each setter except those of SiloId and Priority tells the owning list
 * through m_list, which must be a LogOrderList_Adv, which index changed. Constructors build a
 * record from typed values, from raw ticks and enum integers, or as a new order stamped with the
 * current time. Records compare by timestamp, clone re-validates every value, and serialization
 * goes through SerializationHelper.
 */
using System;
using System.Text;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// When an instance is used as IComparer, it orders records by DatoTid, and the instance's own
	/// fields play no part. Implementing ISerializable makes the formatter call GetObjectData and
	/// the (SerializationInfo, StreamingContext) constructor instead of copying fields directly.
	/// </summary>
	[ Serializable() ]
	public class LogOrder : IComparer, ISerializable
	{

		/// <summary>
		/// Numeric fields start at 0, which is inside every range below, so a record built by the
		/// parameterless constructor reads back without error for all numeric properties.
		/// </summary>
		private int id = 0;
		private int retAf = 0;
		/// <summary>
		/// Starts as DateTime's default of tick 0, that is 1 January of year 1 at 00:00. The
		/// tick-based constructor depends on this zero point.
		/// </summary>
		private DateTime datoTid;
		private int pcIdClient = 0;
		private int pcId = 0;
		private int scaleIdClient = 0;
		private int scaleId = 0;
		private int ifComponentId = 0;
		private int ifMixesId = 0;
        private int siloId = 0;
        /// <summary>
        /// status and orderType have no initializer, so they start at their enum's zero value. The
        /// Status and OrderType getters throw if zero is not a defined member.
        /// </summary>
        private LOG_ORDER_STATUS status;
        private String mixId = "0";					// Used to hold originator system mix recipe ID, as string because requirement of string ID's
        private String mixName = "";

        /// <summary>
        /// Unless a setter is used, these fields get their values from the constructors. The
        /// shorter new-order constructor passes zeros and DF_DELIVERY_FOR.PEN for all of them.
        /// </summary>
        private int deliveryPlantId = 0;
        private int mixtureId = 0;
        private int mixSiloId1 = 0;
        private int mixSiloId2 = 0;
        /// <summary>
        /// Each percentage is checked against 0 to 100 on its own, and nothing ties the two
        /// together. For example, 70 and 50 are both accepted.
        /// </summary>
        private double percentOfMixSilo1 = 0;
        private double percentOfMixSilo2 = 0;

		private int priority = 0;
		private double orderedAmount = 0;
		/// <summary>
		/// The twelve analysis values fall into three bands: Ana_v_1 and Ana_v_2 run up to
		/// 99999.99, Ana_v_3 to Ana_v_5 up to 99.9, and Ana_v_6 to Ana_v_12 up to 999.9.
		/// </summary>
		private double ana_v_1 = 0;
		private double ana_v_2 = 0;
		private double ana_v_3 = 0;
		private double ana_v_4 = 0;
		private double ana_v_5 = 0;
		private double ana_v_6 = 0;
		private double ana_v_7 = 0;
		private double ana_v_8 = 0;
		private double ana_v_9 = 0;
		private double ana_v_10 = 0;
		private double ana_v_11 = 0;
		private double ana_v_12 = 0;
        private DF_DELIVERY_FOR orderType;
        private int receiverId = 0;
        private double amount = 0;

        /// <summary>
        /// Never assigned in this class, so it is null unless outside code sets it. When it is
        /// non-null, setters report changes through it, and InvokeListChanged casts it to
        /// LogOrderList_Adv. NonSerialized keeps this back-reference out of default field
        /// serialization.
        /// </summary>
        [ NonSerialized ] internal IList m_list;

		/// <summary>
		/// Full constructor for a record with typed values. Every assignment goes through a
		/// property setter, so values are checked in the order written, and the first out-of-range
		/// value throws DataValidatingException and aborts construction. m_list is still null, so
		/// no list notices fire here.
		/// </summary>
		public LogOrder(int dbId, int dbRetAf, DateTime dbDatoTid, int dbPcIdClient, int dbPcId, int dbScaleIdClient, int dbScaleId,
			int dbIfComponentId, int dbIfMixesId, double dbOrderedAmount, double dbAna_v_1, double dbAna_v_2, double dbAna_v_3,
			double dbAna_v_4, double dbAna_v_5, double dbAna_v_6, double dbAna_v_7, double dbAna_v_8, double dbAna_v_9, double dbAna_v_10,
			double dbAna_v_11, double dbAna_v_12, LOG_ORDER_STATUS dbStatus, int siloId, int priority, String mixId, String mixName,
            int deliveryPlantId, int mixtureId, int mixSiloId1, int mixSiloId2, double percentOfMixSilo1, double percentOfMixSilo2,
            DF_DELIVERY_FOR orderType, int receiverId, double amount)
		{
			this.Id					= dbId;
			this.RetAf				= dbRetAf;
			DatoTid					= new DateTime();
			this.DatoTid			= dbDatoTid;
			this.PcIdClient			= dbPcIdClient;
			this.PcId				= dbPcId;
			this.ScaleIdClient		= dbScaleIdClient;
			this.ScaleId			= dbScaleId;
			this.IfComponentId		= dbIfComponentId;
			this.IfMixesId			= dbIfMixesId;
			this.OrderedAmount		= dbOrderedAmount;
			this.Ana_v_1			= dbAna_v_1;
			this.Ana_v_2			= dbAna_v_2;
			this.Ana_v_3			= dbAna_v_3;
			this.Ana_v_4			= dbAna_v_4;
			this.Ana_v_5			= dbAna_v_5;
			this.Ana_v_6			= dbAna_v_6;
			this.Ana_v_7			= dbAna_v_7;
			this.Ana_v_8			= dbAna_v_8;
			this.Ana_v_9			= dbAna_v_9;
			this.Ana_v_10			= dbAna_v_10;
			this.Ana_v_11			= dbAna_v_11;
			this.Ana_v_12			= dbAna_v_12;
			// The setter checks the value with Enum.IsDefined, so a status value with no declared
			// member is rejected even though the parameter is typed as the enum.
			this.Status				= dbStatus;
            this.SiloId				= siloId;
			this.Priority			= priority;
			this.MixId				= mixId;
			this.MixName			= mixName;

            DeliveryPlantId         = deliveryPlantId;
            MixtureId               = mixtureId;
            MixSiloId1              = mixSiloId1;
            MixSiloId2              = mixSiloId2;
            PercentOfMixSilo1       = percentOfMixSilo1;
            PercentOfMixSilo2       = percentOfMixSilo2;
            OrderType               = orderType;
            ReceiverId              = receiverId;
            Amount                  = amount;
		}

        /// <summary>
        /// Variant for raw stored columns. The timestamp arrives as a tick count, and status and
        /// order type arrive as plain integers that are cast to their enums.
        /// </summary>
        public LogOrder(int dbId, int dbRetAf, Int64 dbDatoTid, int dbPcIdClient, int dbPcId, int dbScaleIdClient, int dbScaleId,
			int dbIfComponentId, int dbIfMixesId, double dbOrderedAmount, double dbAna_v_1, double dbAna_v_2, double dbAna_v_3,
			double dbAna_v_4, double dbAna_v_5, double dbAna_v_6, double dbAna_v_7, double dbAna_v_8, double dbAna_v_9, double dbAna_v_10,
			double dbAna_v_11, double dbAna_v_12, int dbStatus, int siloId, int priority, String mixId, String mixName,
            int deliveryPlantId, int mixtureId, int mixSiloId1, int mixSiloId2, double percentOfMixSilo1, double percentOfMixSilo2,
            int orderType, int receiverId, double amount)
		{
			this.Id					= dbId;
			this.RetAf				= dbRetAf;
			// Setting DatoTid to default(DateTime) puts datoTid at tick 0, so AddTicks on the next
			// line measures from the start of the calendar. For example, dbDatoTid 864000000000,
			// one day of ticks, gives 2 January of year 1 at 00:00.
			DatoTid					= new DateTime();
			// AddTicks throws ArgumentOutOfRangeException if the result falls outside DateTime's
			// range, for example for a negative dbDatoTid.
			this.DatoTid			= datoTid.AddTicks(dbDatoTid);
			this.PcIdClient			= dbPcIdClient;
			this.PcId				= dbPcId;
			this.ScaleIdClient		= dbScaleIdClient;
			this.ScaleId			= dbScaleId;
			this.IfComponentId		= dbIfComponentId;
			this.IfMixesId			= dbIfMixesId;
			this.OrderedAmount		= dbOrderedAmount;
			this.Ana_v_1			= dbAna_v_1;
			this.Ana_v_2			= dbAna_v_2;
			this.Ana_v_3			= dbAna_v_3;
			this.Ana_v_4			= dbAna_v_4;
			this.Ana_v_5			= dbAna_v_5;
			this.Ana_v_6			= dbAna_v_6;
			this.Ana_v_7			= dbAna_v_7;
			this.Ana_v_8			= dbAna_v_8;
			this.Ana_v_9			= dbAna_v_9;
			this.Ana_v_10			= dbAna_v_10;
			this.Ana_v_11			= dbAna_v_11;
			this.Ana_v_12			= dbAna_v_12;
            // The cast accepts any int. The Status setter then throws DataValidatingException for
            // a number with no matching LOG_ORDER_STATUS member.
            this.Status             = (LOG_ORDER_STATUS)dbStatus;
            this.SiloId				= siloId;
			this.Priority			= priority;
			this.MixId				= mixId;
			this.MixName			= mixName;

            DeliveryPlantId         = deliveryPlantId;
            MixtureId               = mixtureId;
            MixSiloId1              = mixSiloId1;
            MixSiloId2              = mixSiloId2;
            PercentOfMixSilo1       = percentOfMixSilo1;
            PercentOfMixSilo2       = percentOfMixSilo2;
            // As with Status, the cast accepts any int, and the OrderType setter rejects values
            // with no DF_DELIVERY_FOR member.
            OrderType               = (DF_DELIVERY_FOR)orderType;			
            ReceiverId              = receiverId;
            Amount                  = amount;
		}

		/// <summary>
		/// Builds a new order that has no stored identity yet. Id and IfComponentId are not
		/// assigned and keep their initial 0, RetAf is set to 0, and the timestamp is taken from
		/// the clock.
		/// </summary>
		public LogOrder(int dbPcIdClient, int dbPcId, int dbScaleIdClient, int dbScaleId,
			int dbIfMixesId, double dbOrderedAmount, double dbAna_v_1, double dbAna_v_2, double dbAna_v_3,
			double dbAna_v_4, double dbAna_v_5, double dbAna_v_6, double dbAna_v_7, double dbAna_v_8, double dbAna_v_9, double dbAna_v_10,
			double dbAna_v_11, double dbAna_v_12, LOG_ORDER_STATUS dbStatus, int siloId, int priority, String mixId, String mixName,
            int deliveryPlantId, int mixtureId, int mixSiloId1, int mixSiloId2, double percentOfMixSilo1, double percentOfMixSilo2,
            DF_DELIVERY_FOR orderType, int receiverId, double amount)
		{
			this.RetAf				= 0;
			// DateTime.Now gives local time with tick precision. Compare later orders records by
			// exactly this tick count.
			this.DatoTid			= System.DateTime.Now;
			this.PcIdClient			= dbPcIdClient;
			this.PcId				= dbPcId;
			this.ScaleIdClient		= dbScaleIdClient;
			this.ScaleId			= dbScaleId;
			this.IfMixesId			= dbIfMixesId;
			this.OrderedAmount		= dbOrderedAmount;
			this.Ana_v_1			= dbAna_v_1;
			this.Ana_v_2			= dbAna_v_2;
			this.Ana_v_3			= dbAna_v_3;
			this.Ana_v_4			= dbAna_v_4;
			this.Ana_v_5			= dbAna_v_5;
			this.Ana_v_6			= dbAna_v_6;
			this.Ana_v_7			= dbAna_v_7;
			this.Ana_v_8			= dbAna_v_8;
			this.Ana_v_9			= dbAna_v_9;
			this.Ana_v_10			= dbAna_v_10;
			this.Ana_v_11			= dbAna_v_11;
			this.Ana_v_12			= dbAna_v_12;
			this.Status				= dbStatus;
            this.SiloId				= siloId;
			this.Priority			= priority;
			this.MixId				= mixId;
			this.MixName			= mixName;

            DeliveryPlantId         = deliveryPlantId;
            MixtureId               = mixtureId;
            MixSiloId1              = mixSiloId1;
            MixSiloId2              = mixSiloId2;
            PercentOfMixSilo1       = percentOfMixSilo1;
            PercentOfMixSilo2       = percentOfMixSilo2;
            OrderType               = orderType;		
            ReceiverId              = receiverId;
            Amount                  = amount;
		}

		/// <summary>
		/// Builds a new order like the constructor above, without the dry feeding part (delivery
		/// plant, mix silos, receiver and amount keep their defaults).
		/// </summary>
		public LogOrder(int dbPcIdClient, int dbPcId, int dbScaleIdClient, int dbScaleId,
			int dbIfMixesId, double dbOrderedAmount, double dbAna_v_1, double dbAna_v_2, double dbAna_v_3,
			double dbAna_v_4, double dbAna_v_5, double dbAna_v_6, double dbAna_v_7, double dbAna_v_8, double dbAna_v_9, double dbAna_v_10,
			double dbAna_v_11, double dbAna_v_12, LOG_ORDER_STATUS dbStatus, int siloId, int priority, String mixId, String mixName)
			: this(dbPcIdClient, dbPcId, dbScaleIdClient, dbScaleId, dbIfMixesId, dbOrderedAmount, dbAna_v_1, dbAna_v_2, dbAna_v_3,
				dbAna_v_4, dbAna_v_5, dbAna_v_6, dbAna_v_7, dbAna_v_8, dbAna_v_9, dbAna_v_10, dbAna_v_11, dbAna_v_12, dbStatus, siloId,
				priority, mixId, mixName, 0, 0, 0, 0, 0, 0, DF_DELIVERY_FOR.PEN, 0, 0)
		{
		}

		/// <summary>
		/// Leaves every field at its initializer or default: numbers 0, mixId "0", mixName empty,
		/// datoTid at tick 0, and both enums at their zero value. m_list stays null.
		/// </summary>
		public LogOrder()
		{
		}

		/// <summary>
		/// Id must be zero or more and has no upper limit. The setter checks before storing, so a
		/// rejected value leaves the old id in place.
		/// </summary>
		public int Id
		{
			get
			{
				// The getter repeats the setter's check, so a bad stored value surfaces as
				// DataValidatingException when read instead of being returned.
				if (id < 0)
					throw new DataValidatingException("\nId property less than 0.", "LogOrder_Id");

				return id;
			}
			set
			{
				if (value < 0)
					throw new DataValidatingException("\nId set value less than 0. Value was " + value + ".", "LogOrder_Id");

				id = value;
				// The notice is raised after the store, so a listener that reads the item sees the
				// new value. If the record is not in that list, IndexOf returns -1 and that index
				// is passed on.
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Same rule as Id: zero or more, no upper limit. The new-order constructor sets it to 0.
		/// </summary>
		public int RetAf
		{
			get
			{
				if (retAf < 0)
					throw new DataValidatingException("\nRetAf property less than 0.", "LogOrder_RetAf");

				return retAf;
			}
			set
			{
				if (value < 0)
					throw new DataValidatingException("\nRetAf set value less than 0. Value was " + value + ".", "LogOrder_RetAf");

				retAf = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// The stored DateTime keeps whatever Kind it was given. Compare uses only raw ticks, so
		/// local and UTC stamps are compared as if they were the same kind.
		/// </summary>
		public DateTime DatoTid
		{
			get
			{
				if ((0 > datoTid.Hour || datoTid.Hour > 23) || (0 > datoTid.Minute || datoTid.Minute > 59))
					throw new DataValidatingException("\nDatoTid property not a valid DateTime objekt.", "LogOrder_DatoTid");

				return datoTid;
			}
			set
			{
				if ((0 > value.Hour || value.Hour > 23) || (0 > value.Minute || value.Minute > 59))
					throw new DataValidatingException("\nDatoTid set value not a valid DateTime objekt.", "LogOrder_DatoTid");

				datoTid = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Both PC ids accept 0 to 199 inclusive: 199 passes and 200 throws.
		/// </summary>
		public int PcIdClient
		{
			get
			{
				if (0 > pcIdClient || pcIdClient > 199)
					throw new DataValidatingException("\nPcIdClient property not between 0 and 199.", "LogOrder_PcIdClient");

				return pcIdClient;
			}
			set
			{
				if (0 > value || value > 199)
					throw new DataValidatingException("\nPcIdClient set value not between 0 and 199. Value was " + value + ".", "LogOrder_PcIdClient");

				pcIdClient = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int PcId
		{
			get
			{
				if (0 > pcId || pcId > 199)
					throw new DataValidatingException("\nPcId property not between 0 and 199.", "LogOrder_PcId");

				return pcId;
			}
			set
			{
				if (0 > value || value > 199)
					throw new DataValidatingException("\nPcId set value not between 0 and 199. Value was " + value + ".", "LogOrder_PcId");
				pcId = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Range-checked to 0 to 199 like the PC ids, but its setter raises no list-change notice,
		/// so a bound list is not told when SiloId changes.
		/// </summary>
		public int SiloId
		{
			get
			{
				if (0 > siloId || siloId > 199)
					throw new DataValidatingException("\nSiloId property not between 0 and 199.", "LogOrder_SiloId");

				return siloId;
			}
			set
			{
				if (0 > value || value > 199)
					throw new DataValidatingException("\nSiloId set value not between 0 and 199. Value was " + value + ".", "LogOrder_SiloId");

				siloId = value;
			}
		}

		/// <summary>
		/// Priority accepts 0 to 300 inclusive. Like SiloId, it stores a new value without
		/// notifying a bound list.
		/// </summary>
		public int Priority
		{
			get
			{
				if (0 > priority || priority > 300)
					throw new DataValidatingException("\nPriority property not between 0 and 300.", "LogOrder_Priority");

				return priority;
			}
			set
			{
				if (0 > value || value > 300)
					throw new DataValidatingException("\nPriority set value not between 0 and 300. Value was " + value + ".", "LogOrder_Priority");

				priority = value;
			}
		}

		/// <summary>
		/// Both scale ids accept 0 to 5 inclusive, six values in all: 5 passes and 6 throws.
		/// </summary>
		public int ScaleIdClient
		{
			get
			{
				if (0 > scaleIdClient || scaleIdClient > 5)
					throw new DataValidatingException("\nScaleIdClient property not between 0 and 5.", "LogOrder_ScaleIdClient");

				return scaleIdClient;
			}
			set
			{
				if (0 > value || value > 5)
					throw new DataValidatingException("\nScaleIdClient set value not between 0 and 5. Value was " + value + ".", "LogOrder_ScaleIdClient");

				scaleIdClient = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int ScaleId
		{
			get
			{
				if (0 > scaleId || scaleId > 5)
					throw new DataValidatingException("\nScaleId property not between 0 and 5.", "LogOrder_ScaleId");

				return scaleId;
			}
			set
			{
				if (0 > value || value > 5)
					throw new DataValidatingException("\nScaleId set value not between 0 and 5. Value was " + value + ".", "LogOrder_ScaleId");

				scaleId = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Accepts 0 to 99. The new-order constructor never sets it, so those orders carry 0 until
		/// a setter is used.
		/// </summary>
		public int IfComponentId
		{
			get
			{
				if (0 > ifComponentId || ifComponentId > 99)
					throw new DataValidatingException("\nIfComponentId property not between 0 and 99.", "LogOrder_IfComponentId");

				return ifComponentId;
			}
			set
			{
				if (0 > value || value > 99)
					throw new DataValidatingException("\nIfComponentId set value not between 0 and 99. Value was " + value + ".", "LogOrder_IfComponentId");

				ifComponentId = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

        /// <summary>
        /// Bounded at 999999.99, a wider limit than OrderedAmount's 99999.9999. 999999.99 itself
        /// passes and 1000000 throws.
        /// </summary>
        public double Amount
        {
            get
            {
                if (0 > amount || amount > 999999.99)
                    throw new DataValidatingException("\nAmount property not between 0 and 999999.99.", "LogOrder_Amount");

                return amount;
            }
            set
            {
                if (0 > value || value > 999999.99)
                    throw new DataValidatingException("\nAmount set value not between 0 and 999999.99. Value was " + value + ".", "LogOrder_Amount");

                amount = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        /// <summary>
        /// Accepts 0 to 999 inclusive. The new-order overload without delivery fields passes 0.
        /// </summary>
        public int ReceiverId
        {
            get
            {
                if (0 > receiverId || receiverId > 999)
                    throw new DataValidatingException("\nReceiverId property not between 0 and 999.", "LogOrder_ReceiverId");

                return receiverId;
            }
            set
            {
                if (0 > value || value > 999)
                    throw new DataValidatingException("\nReceiverId set value not between 0 and 999. Value was " + value + ".", "LogOrder_ReceiverId");

                receiverId = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        /// <summary>
        /// Errors from both the getter and the setter carry the key LogOrder_Type, not
        /// LogOrder_OrderType, so code that matches on the key must use that string.
        /// </summary>
        public DF_DELIVERY_FOR OrderType
        {
            get
            {
                if (!Enum.IsDefined(typeof(DF_DELIVERY_FOR), orderType))
                    throw new DataValidatingException("\nType value not a valid enum. Value was " + orderType + ".", "LogOrder_Type");

                return orderType;
            }
            set
            {
                if (!Enum.IsDefined(typeof(DF_DELIVERY_FOR), value))
                    throw new DataValidatingException("\nType set value not a valid enum. Value was " + value + ".", "LogOrder_Type");

                orderType = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }


        /// <summary>
        /// Checks only the 0 to 100 range. Any relation to PercentOfMixSilo2 is left to callers.
        /// </summary>
        public double PercentOfMixSilo1
        {
            get
            {
                if (0 > percentOfMixSilo1 || percentOfMixSilo1 > 100)
                    throw new DataValidatingException("\nPercentOfMixSilo1 property not between 0 and 100.", "LogOrder_PercentOfMixSilo1");

                return percentOfMixSilo1;
            }
            set
            {
                if (0 > value || value > 100)
                    throw new DataValidatingException("\nPercentOfMixSilo1 set value not between 0 and 100. Value was " + value + ".", "LogOrder_PercentOfMixSilo1");

                percentOfMixSilo1 = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        /// <summary>
        /// Same 0 to 100 rule as PercentOfMixSilo1, checked on its own.
        /// </summary>
        public double PercentOfMixSilo2
        {
            get
            {
                if (0 > percentOfMixSilo2 || percentOfMixSilo2 > 100)
                    throw new DataValidatingException("\nPercentOfMixSilo2 property not between 0 and 100.", "LogOrder_PercentOfMixSilo2");

                return percentOfMixSilo2;
            }
            set
            {
                if (0 > value || value > 100)
                    throw new DataValidatingException("\nPercentOfMixSilo2 set value not between 0 and 100. Value was " + value + ".", "LogOrder_PercentOfMixSilo2");

                percentOfMixSilo2 = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        /// <summary>
        /// Both mix silo ids accept 0 to 99 inclusive, a narrower range than SiloId's 0 to 199.
        /// </summary>
        public int MixSiloId1
        {
            get
            {
                if (0 > mixSiloId1 || mixSiloId1 > 99)
                    throw new DataValidatingException("\nMixSiloId1 property not between 0 and 99.", "LogOrder_MixSiloId1");

                return mixSiloId1;
            }
            set
            {
                if (0 > value || value > 99)
                    throw new DataValidatingException("\nMixSiloId1 set value not between 0 and 99. Value was " + value + ".", "LogOrder_MixSiloId1");

                mixSiloId1 = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        public int MixSiloId2
        {
            get
            {
                if (0 > mixSiloId2 || mixSiloId2 > 99)
                    throw new DataValidatingException("\nMixSiloId2 property not between 0 and 99.", "LogOrder_MixSiloId2");

                return mixSiloId2;
            }
            set
            {
                if (0 > value || value > 99)
                    throw new DataValidatingException("\nMixSiloId2 set value not between 0 and 99. Value was " + value + ".", "LogOrder_MixSiloId2");

                mixSiloId2 = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        /// <summary>
        /// Accepts 0 to 99, the same range as the mix silo ids.
        /// </summary>
        public int MixtureId
        {
            get
            {
                if (0 > mixtureId || mixtureId > 99)
                    throw new DataValidatingException("\nMixtureId property not between 0 and 99.", "LogOrder_MixtureId");

                return mixtureId;
            }
            set
            {
                if (0 > value || value > 99)
                    throw new DataValidatingException("\nMixtureId set value not between 0 and 99. Value was " + value + ".", "LogOrder_MixtureId");

                mixtureId = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        /// <summary>
        /// Only 0, 1 and 2 are accepted; 3 throws.
        /// </summary>
        public int DeliveryPlantId
        {
            get
            {
                if (0 > deliveryPlantId || deliveryPlantId > 2)
                    throw new DataValidatingException("\nDeliveryPlantId property not between 0 and 2.", "LogOrder_DeliveryPlantId");

                return deliveryPlantId;
            }
            set
            {
                if (0 > value || value > 2)
                    throw new DataValidatingException("\nDeliveryPlantId set value not between 0 and 2. Value was " + value + ".", "LogOrder_DeliveryPlantId");

                deliveryPlantId = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        /// <summary>
        /// Only a lower bound of 0 applies; any non-negative int is accepted.
        /// </summary>
        public int IfMixesId
        {
            get
            {
                if (ifMixesId < 0)
                    throw new DataValidatingException("\nIfMixesId property less than 0.", "LogOrder_IfMixesId");

                return ifMixesId;
            }
            set
            {
                if (value < 0)
                    throw new DataValidatingException("\nIfMixesId set value less than 0. Value was " + value + ".", "LogOrder_IfMixesId");

                ifMixesId = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        /// <summary>
        /// No validation: any string, including null or non-numeric text, is stored and announced
        /// to a bound list.
        /// </summary>
        public String MixId
        {
            get
            {
                return mixId;
            }
            set
            {
                mixId = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

        /// <summary>
        /// Also unchecked. Neither MixName nor MixId appears in the ToString output.
        /// </summary>
        public String MixName
        {
            get
            {
                return mixName;
            }
            set
            {
                mixName = value;
                if (m_list != null)
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
            }
        }

		/// <summary>
		/// The message writes the limit with a comma decimal, but the comparison uses 99999.9999:
		/// 99999.9999 passes and 100000 throws.
		/// </summary>
		public double OrderedAmount
		{
			get
			{
				if (0 > orderedAmount || orderedAmount > 99999.9999)
					throw new DataValidatingException("\nOrderedAmount property not between 0 and 99.999,9999.", "LogOrder_OrderedAmount");

				return orderedAmount;
			}
			set
			{
				if (0 > value || value > 99999.9999)
					throw new DataValidatingException("\nOrderedAmount set value not between 0 and 99.999,9999. Value was " + value + ".", "LogOrder_OrderedAmount");

				orderedAmount = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Ana_v_1 and Ana_v_2 share the widest analysis bound, 99999.99.
		/// </summary>
		public double Ana_v_1
		{
			get
			{
				if (0 > ana_v_1 || ana_v_1 > 99999.99)
					throw new DataValidatingException("\nAna_v_1 property not between 0 and 99.999,99.", "LogOrder_Ana_v_1");

				return ana_v_1;
			}
			set
			{
				if (0 > value || value > 99999.99)
					throw new DataValidatingException("\nAna_v_1 set value not between 0 and 99.999,99. Value was " + value + ".", "LogOrder_Ana_v_1");

				ana_v_1 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double Ana_v_2
		{
			get
			{
				if (0 > ana_v_2 || ana_v_2 > 99999.99)
					throw new DataValidatingException("\nAna_v_2 property not between 0 and 99.999,99.", "LogOrder_Ana_v_2");

				return ana_v_2;
			}
			set
			{
				if (0 > value || value > 99999.99)
					throw new DataValidatingException("\nAna_v_2 set value not between 0 and 99.999,99. Value was " + value + ".", "LogOrder_Ana_v_2");

				ana_v_2 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Ana_v_3 to Ana_v_5 are bounded at 99.9: 99.9 passes and 99.95 throws.
		/// </summary>
		public double Ana_v_3
		{
			get
			{
				if (0 > ana_v_3 || ana_v_3 > 99.9)
					throw new DataValidatingException("\nAna_v_3 property not between 0 and 99,9.", "LogOrder_Ana_v_3");

				return ana_v_3;
			}
			set
			{
				if (0 > value || value > 99.9)
					throw new DataValidatingException("\nAna_v_3 set value not between 0 and 99,9. Value was " + value + ".", "LogOrder_Ana_v_3");

				ana_v_3 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double Ana_v_4
		{
			get
			{
				if (0 > ana_v_4 || ana_v_4 > 99.9)
					throw new DataValidatingException("\nAna_v_4 property not between 0 and 99,9.", "LogOrder_Ana_v_4");

				return ana_v_4;
			}
			set
			{
				if (0 > value || value > 99.9)
					throw new DataValidatingException("\nAna_v_4 set value not between 0 and 99,9. Value was " + value + ".", "LogOrder_Ana_v_4");

				ana_v_4 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double Ana_v_5
		{
			get
			{
				if (0 > ana_v_5 || ana_v_5 > 99.9)
					throw new DataValidatingException("\nAna_v_5 property not between 0 and 99,9.", "LogOrder_Ana_v_5");

				return ana_v_5;
			}
			set
			{
				if (0 > value || value > 99.9)
					throw new DataValidatingException("\nAna_v_5 set value not between 0 and 99,9. Value was " + value + ".", "LogOrder_Ana_v_5");

				ana_v_5 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Ana_v_6 to Ana_v_12 are bounded at 999.9: 999.9 passes and 1000 throws.
		/// </summary>
		public double Ana_v_6
		{
			get
			{
				if (0 > ana_v_6 || ana_v_6 > 999.9)
					throw new DataValidatingException("\nAna_v_6 property not between 0 and 999,9.", "LogOrder_Ana_v_6");

				return ana_v_6;
			}
			set
			{
				if (0 > value || value > 999.9)
					throw new DataValidatingException("\nAna_v_6 set value not between 0 and 999,9. Value was " + value + ".", "LogOrder_Ana_v_6");

				ana_v_6 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double Ana_v_7
		{
			get
			{
				if (0 > ana_v_7 || ana_v_7 > 999.9)
					throw new DataValidatingException("\nAna_v_7 property not between 0 and 999,9.", "LogOrder_Ana_v_7");

				return ana_v_7;
			}
			set
			{
				if (0 > value || value > 999.9)
					throw new DataValidatingException("\nAna_v_7 set value not between 0 and 999,9. Value was " + value + ".", "LogOrder_Ana_v_7");

				ana_v_7 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double Ana_v_8
		{
			get
			{
				if (0 > ana_v_8 || ana_v_8 > 999.9)
					throw new DataValidatingException("\nAna_v_8 property not between 0 and 999,9.", "LogOrder_Ana_v_8");

				return ana_v_8;
			}
			set
			{
				if (0 > value || value > 999.9)
					throw new DataValidatingException("\nAna_v_8 set value not between 0 and 999,9. Value was " + value + ".", "LogOrder_Ana_v_8");

				ana_v_8 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double Ana_v_9
		{
			get
			{
				if (0 > ana_v_9 || ana_v_9 > 999.9)
					throw new DataValidatingException("\nAna_v_9 property not between 0 and 999,9.", "LogOrder_Ana_v_9");

				return ana_v_9;
			}
			set
			{
				if (0 > value || value > 999.9)
					throw new DataValidatingException("\nAna_v_9 set value not between 0 and 999,9. Value was " + value + ".", "LogOrder_Ana_v_9");

				ana_v_9 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double Ana_v_10
		{
			get
			{
				if (0 > ana_v_10 || ana_v_10 > 999.9)
					throw new DataValidatingException("\nAna_v_10 property not between 0 and 999,9.", "LogOrder_Ana_v_10");

				return ana_v_10;
			}
			set
			{
				if (0 > value || value > 999.9)
					throw new DataValidatingException("\nAna_v_10 set value not between 0 and 999,9. Value was " + value + ".", "LogOrder_Ana_v_10");

				ana_v_10 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double Ana_v_11
		{
			get
			{
				if (0 > ana_v_11 || ana_v_11 > 999.9)
					throw new DataValidatingException("\nAna_v_11 property not between 0 and 999,9.", "LogOrder_Ana_v_11");

				return ana_v_11;
			}
			set
			{
				if (0 > value || value > 999.9)
					throw new DataValidatingException("\nAna_v_11 set value not between 0 and 999,9. Value was " + value + ".", "LogOrder_Ana_v_11");

				ana_v_11 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double Ana_v_12
		{
			get
			{
				if (0 > ana_v_12 || ana_v_12 > 999.9)
					throw new DataValidatingException("\nAna_v_12 property not between 0 and 999,9.", "LogOrder_Ana_v_12");

				return ana_v_12;
			}
			set
			{
				if (0 > value || value > 999.9)
					throw new DataValidatingException("\nAna_v_12 set value not between 0 and 999,9. Value was " + value + ".", "LogOrder_Ana_v_12");

				ana_v_12 = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// The check runs on both read and write, so a status that reached the field as an
		/// undefined integer cannot be returned.
		/// </summary>
		public LOG_ORDER_STATUS Status
		{
			get
			{
				if (!Enum.IsDefined(typeof(LOG_ORDER_STATUS), status))
					throw new DataValidatingException("\nStatus property not a valid enum.", "LogOrder_Status");

				return status;
			}
			set
			{
				if (!Enum.IsDefined(typeof(LOG_ORDER_STATUS), value))
					throw new DataValidatingException("\nStatus set value not a valid enum. Value was " + value + ".", "LogOrder_Status");

				status = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Sorts ascending by DatoTid ticks, so earlier stamps come first. For example, x at tick
		/// 100 and y at tick 200 gives -1, and equal stamps give 0. A non-LogOrder argument throws
		/// InvalidCastException, and null throws NullReferenceException.
		/// </summary>
		public int Compare(Object x, Object y)
		{
			// Convert.ToDateTime returns a DateTime argument unchanged, so the comparison rests on
			// the DatoTid getter, which runs its own check for each record.
			System.DateTime xDateTime = Convert.ToDateTime(((LogOrder)x).DatoTid);
			long xTicks = xDateTime.Ticks;

			return xTicks.CompareTo(Convert.ToDateTime(((LogOrder)y).DatoTid).Ticks);
		}

		/// <summary>
		/// Copies through the full typed constructor, so every value is read through its getter and
		/// checked again by its setter; an out-of-range value throws instead of being copied. The
		/// copy's m_list stays null, so it belongs to no list and its setters notify nobody. String
		/// fields share the same string instances.
		/// </summary>
		public LogOrder clone()
		{
			LogOrder dbClone = new LogOrder(
				this.Id,
				this.RetAf,
				this.DatoTid,
				this.PcIdClient,
				this.PcId,
				this.ScaleIdClient,
				this.ScaleId,
				this.IfComponentId,
				this.IfMixesId,
				this.OrderedAmount,
				this.Ana_v_1,
				this.Ana_v_2,
				this.Ana_v_3,
				this.Ana_v_4,
				this.Ana_v_5,
				this.Ana_v_6,
				this.Ana_v_7,
				this.Ana_v_8,
				this.Ana_v_9,
				this.Ana_v_10,
				this.Ana_v_11,
				this.Ana_v_12,
				this.Status,
				this.SiloId,
				this.Priority,
				this.MixId,
				this.MixName,
                this.DeliveryPlantId,
                this.MixtureId,
                this.MixSiloId1,
                this.MixSiloId2,
                this.PercentOfMixSilo1,
                this.PercentOfMixSilo2,
                this.OrderType,
                this.ReceiverId,
				this.Amount);

			return dbClone;
		}

		/// <summary>
		/// Reads each value through its getter, so an out-of-range field makes ToString throw
		/// DataValidatingException. DatoTid and the doubles are formatted with the current culture.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sbLogOrder = new StringBuilder("LogOrders values are: Id = ");

			sbLogOrder.Append(this.Id);
			sbLogOrder.Append(", RetAf = ");
			sbLogOrder.Append(this.RetAf);
			sbLogOrder.Append(", DatoTid = ");
			sbLogOrder.Append(this.DatoTid);
			sbLogOrder.Append(", PcIdClient = ");
			sbLogOrder.Append(this.PcIdClient);
			sbLogOrder.Append(", PcId = ");
			sbLogOrder.Append(this.PcId);
			sbLogOrder.Append(", ScaleIdClient = ");
			sbLogOrder.Append(this.ScaleIdClient);
			sbLogOrder.Append(", ScaleId = ");
			sbLogOrder.Append(this.ScaleId);
			sbLogOrder.Append(", IfComponentId = ");
			sbLogOrder.Append(this.IfComponentId);
			sbLogOrder.Append(", IfMixesId = ");
			sbLogOrder.Append(this.IfMixesId);
			sbLogOrder.Append(", OrderedAmount = ");
			sbLogOrder.Append(this.OrderedAmount);
			sbLogOrder.Append(", Ana_v_1 = ");
			sbLogOrder.Append(this.Ana_v_1);
			sbLogOrder.Append(", Ana_v_2 = ");
			sbLogOrder.Append(this.Ana_v_2);
			sbLogOrder.Append(", Ana_v_3 = ");
			sbLogOrder.Append(this.Ana_v_3);
			sbLogOrder.Append(", Ana_v_4 = ");
			sbLogOrder.Append(this.Ana_v_4);
			sbLogOrder.Append(", Ana_v_5 = ");
			sbLogOrder.Append(this.Ana_v_5);
			sbLogOrder.Append(", Ana_v_6 = ");
			sbLogOrder.Append(this.Ana_v_6);
			sbLogOrder.Append(", Ana_v_7 = ");
			sbLogOrder.Append(this.Ana_v_7);
			sbLogOrder.Append(", Ana_v_8 = ");
			sbLogOrder.Append(this.Ana_v_8);
			sbLogOrder.Append(", Ana_v_9 = ");
			sbLogOrder.Append(this.Ana_v_9);
			sbLogOrder.Append(", Ana_v_10 = ");
			sbLogOrder.Append(this.Ana_v_10);
			sbLogOrder.Append(", Ana_v_11 = ");
			sbLogOrder.Append(this.Ana_v_11);
			sbLogOrder.Append(", Ana_v_12 = ");
			sbLogOrder.Append(this.Ana_v_12);
			sbLogOrder.Append(", Status = ");
			sbLogOrder.Append(this.Status);
            sbLogOrder.Append(", SiloId = ");
			sbLogOrder.Append(this.SiloId);
			sbLogOrder.Append(", Priority = ");
			sbLogOrder.Append(this.Priority);
			sbLogOrder.Append(", DeliveryPlantId = ");
			sbLogOrder.Append(this.DeliveryPlantId);
			sbLogOrder.Append(", MixtureId = ");
			sbLogOrder.Append(this.MixtureId);
			sbLogOrder.Append(", MixSiloId1 = ");
			sbLogOrder.Append(this.MixSiloId1);
			sbLogOrder.Append(", MixSiloId2 = ");
			sbLogOrder.Append(this.MixSiloId2);
			sbLogOrder.Append(", PercentOfMixSilo1 = ");
			sbLogOrder.Append(this.PercentOfMixSilo1);
			sbLogOrder.Append(", PercentOfMixSilo2 = ");
			sbLogOrder.Append(this.PercentOfMixSilo2);
			sbLogOrder.Append(", OrderType = ");
			sbLogOrder.Append(this.OrderType);
			sbLogOrder.Append(", ReceiverId = ");
			sbLogOrder.Append(this.ReceiverId);
			sbLogOrder.Append(", Amount = ");
			sbLogOrder.Append(this.Amount);

			return sbLogOrder.ToString();
		}

		/// <summary>
		/// Forwards a change notice to the owning list. The cast requires m_list to be a
		/// LogOrderList_Adv, and any other IList makes it throw InvalidCastException. Being
		/// virtual, a subclass can override it to change or drop notices.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if (m_list != null)
				((LogOrderList_Adv)m_list).InvokeOnListChanged(e);
		}

		// Serialization functions.
		#region Serialization

		public LogOrder(SerializationInfo info, StreamingContext context)
		{
			// Fills this instance from serialized data by passing it to SerializationHelper.
			// m_list is not assigned here, so unless the helper sets it, a deserialized record
			// starts detached from any list.
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The formatter calls this because the class implements ISerializable. It writes the
			// record through SerializationHelper, the same helper the deserializing constructor
			// uses, so any change must keep the two in step.
			SerializationHelper.serializeObject(info, this);
		}

		#endregion Serialization

	} // end of class LogOrder

}
