using System;
using System.Collections;
using System.Runtime.Serialization;

/// <summary>
/// Section Business Entity.
/// Represents a pigs section on the farm.
/// All has to be defined manually because the Section is located in different tables.


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	#region ENUMS
	// SECTION STATUS CODES
	//0 = Der er ikke informeret om en start.
	//1 = Start funktion valgt fra panel.
	//2 = Ved Stop funktion går sektion i vente efter målestationen, dvs. igangværende dobbeltventil tømmes ud før der går i vente.
	//3 = Ved valg af start funktion på en sektion der følger efter en sektion i vente, for sektionen ud i venteposition, og erstatter denne.
	//4 = En pause udløses ved opstart af følgende sektion. Opstart kan være når sektionen som er i Start går i vente, eller når en sektion der ikke følger efter starter.
	//5 = Sektion igangværende.
	//6 = Sektion færdig, sektiondata flyttes til historiske data.
	//7 = Sektion afbrydes, sektion data nulstilles.
	//8 = Produktion er stoppet pga. tryk på nødstop knappen.
	//9 = Produktion er på pause. 
	//10 = Udfodring afbrydes.

	public enum SECTION_STATUS
	{
		READY = 0,
		CHOOSEN = 1,
		WAITING_AFTER_MEASUREMENT_STATION = 2,
		REMOVE_FROM_STARTQUEUE = 3,
		PAUZE_NEXT_SEKTION = 4,
		IN_PROGRESS = 5,
		FINISHED = 6,
		UNLOAD = 7,
		PRODUCTION_EMERGENCY_STOP = 8,
		PRODUCTION_PAUSE = 9,
		UNLOAD_INTERRUPTED = 10,
	}

	//SUMMATION UNIT CODES:
	//0 = "KG"
	//1 = "Stk"
	//2 = "Stand"
#if SECTION_SUMMATION_UNIT_OF_SECTION // another enum of this name in SECTION_SUMMATION_UNIT.cs is built: the kernel uses its names
	public enum SECTION_SUMMATION_UNIT
	{
		KG = 0,
		Stk = 1,
		Stand = 2,
	}
#endif

	#endregion


	/// <summary>
	/// Section
	/// Represents a row in the database table Section, which is a data table. In addition, this instances are 
	/// used in the collection System.Collections.Hashtable, which is part of the data table. 
	/// In addition the business entity consist of other business entities.
	/// </summary>
	[Serializable]
	public class Section : ISerializable
	{
		//Native Database Section variables - start.
		private int tid;
		private int recStatus;
		private int prevtID;
		private int nexttID;
		private int oprAf;
		private DateTime oprDatoTid;
		private int retAf;
		private DateTime retDatoTid;
		private int id;
		//Native Database Section variables - end.

		//Native Database SectionType variables - start.
		private string name="";
		private double sumAmount;
		private double sumDrymatter;
		private double sumEnergy1;
		private double sumEnergy2;
		private double sumCost;
		private double minKg;
		private double maxKg;
		private SECTION_SUMMATION_UNIT summationUnit;
		private int pauseTimeBetweenPens;
		private double sumWater;
		private double dailyWater;
		private int color;
		private double sumRawProtein;
		private double sumPhosphorus;
		//Native Database SectionType variables - end.

		//Concrete variables - start.
		private Hashtable pensHT;
		private Hashtable componentPerSectionHT;
		//Concrete variables - end.

		//Native Database SectionRecipeData variables - start.
		private int day;
		private double weight;
		private int big;
		private int small;
		private int recipeId;
		private int curveId;
		private int groupId;
		private char deviationSign='!'; //'!'(default), '+' or '-'.
		private int deviationDays;
		private int deviationPct;
		private int penDays;
		private double fixAmount;
		private double sumWeight;
		private int sumBig;
		private int sumSmall;
		private double sumNitrogen;
		private double feedingAmount;
		private double pctOfMaxDayAmount;
		private int valveStatus;
		private int outletId;
		private SECTION_STATUS sectionStatus;
		private int mixtureSiloId;
		private double actualTempMax;
		private int actualTempMaxAd;
		private int actualTempNullAd;
		private int tempBalancing;
		private int waterPulsePerLiter;
		private int waterBalancing;
		private int tempAdSignal;
		private double currentTemp;
		private int waterAdCounter;
		private double currentWaterUsage;
		private int logicIOWaterCounter;
		private int logicIOSectionTemperature;
		private int lightTime;
		private int distanceInDiscsToOverflowSensor;
		//Native Database SectionRecipeData variables - end.


		#region CONSTRUCTERS

		/// <summary>
		/// Section prepared for use with database connection, 
		/// therefore enum parameters are converted to ints.
		/// </summary>
		public Section(int dbTid, int dbRecStatus, int dbPrevtID, int dbNexttID,
		int dbOprAf, long dbOprDatoTid, int dbRetAf, long dbRetDatoTid, int dbId, 
		string dbName, double dbSumAmount, double dbSumDrymatter,  double dbSumEnergy1, 
		double dbSumEnergy2, double dbSumCost, double dbMinKg,double dbMaxKg,	
		int dbSummationUnit, int dbPauseTimeBetweenPens, 
		double dbSumWater, double dbDailyWater, int dbColor,
		double dbSumRawProtein, double dbSumPhosphorus,
		double actualTempMax, int actualTempMaxAd, int actualTempNullAd, int tempBalancing,
		int waterPulsePerLiter, int waterBalancing, double currentWaterUsage,int outletId,
		int sectionstatus, int mixtureSiloId, int valveStatus, int small, int big, double fixAmount,
		int days, double weight,  int recipeId, int curveId, int lightTime, int distanceInDiscsToOverflowSensor)
		{
			Tid=dbTid;
			this.RecStatus=dbRecStatus;
			PrevtID=dbPrevtID;
			NexttID=dbNexttID;
			OprAf=dbOprAf;
			OprDatoTid=new DateTime();
			// The database stores the time as a tick count. Adding it to the default DateTime
			// (tick 0, midnight of 1 January, year 1) gives back the stored moment. For example, 0
			// ticks gives 0001-01-01 00:00.
			OprDatoTid=oprDatoTid.AddTicks(dbOprDatoTid);
			RetAf=dbRetAf;
			RetDatoTid=new DateTime();
			// Rebuilt from ticks in the same way as OprDatoTid.
			RetDatoTid=retDatoTid.AddTicks(dbRetDatoTid);
			Id=dbId;
			Name=dbName;
			SumAmount=dbSumAmount;
			SumDrymatter=dbSumDrymatter;
			SumEnergy1=dbSumEnergy1;
			SumEnergy2=dbSumEnergy2;
			SumRawProtein=dbSumRawProtein;
			SumPhosphorus=dbSumPhosphorus;
			SumCost=dbSumCost;
			MinKg=dbMinKg;
			MaxKg=dbMaxKg;
			// The int is cast without a check here. The SummationUnit setter then rejects any
			// value that is not defined in SECTION_SUMMATION_UNIT.
			SummationUnit=(SECTION_SUMMATION_UNIT)dbSummationUnit;
			PauseTimeBetweenPens=dbPauseTimeBetweenPens;
			SumWater=dbSumWater;
			DailyWater=dbDailyWater;
			Color=dbColor;
			ActualTempMax=actualTempMax;
			ActualTempMaxAd=actualTempMaxAd;
			ActualTempNullAd=actualTempNullAd;
			TempBalancing=tempBalancing;
			WaterPulsePerLiter=waterPulsePerLiter;
			WaterBalancing=waterBalancing;
			CurrentWaterUsage=currentWaterUsage;
			OutletId=outletId;
			// Assigned to the field directly, so no enum check runs while the object is built. An
			// undefined status code only throws later, when SectionStatus is read.
			this.sectionStatus=(SECTION_STATUS)sectionstatus;
			MixtureSiloId=mixtureSiloId;
			// Assigned to the field directly, so the FEEDINGVALVE_STATUS check is only enforced when
			// ValveStatus is read.
			this.valveStatus=valveStatus;
			Small=small;
			Big=big;
			FixAmount=fixAmount;
			Day=days;
			Weight=weight;
			RecipeId=recipeId;
			CurveId=curveId;
			// Assigned to the field directly, so the 0..999 range is only enforced when LightTime
			// is read.
			this.lightTime = lightTime;
			DistanceInDiscsToOverflowSensor = distanceInDiscsToOverflowSensor;
		
			// Both tables start empty. clone() and the callers add pens and components afterwards.
			PensHT = new Hashtable();
			ComponentPerSectionHT = new Hashtable();
		}

		/// <summary>
		/// Overload used by clone(). It takes typed enums and DateTimes and covers every recipe and
		/// sensor field, including the ones the database overload does not take.
		/// </summary>
		public Section(int dbTid, int dbRecStatus, int dbPrevtID, int dbNexttID,
			int dbOprAf, DateTime dbOprDatoTid, int dbRetAf, DateTime dbRetDatoTid, 
			int dbId, string dbName, double dbSumAmount, double dbSumDrymatter,  
			double dbSumEnergy1, double dbSumEnergy2, 
			double dbSumRawProtein, double dbSumPhosphorus,
			double dbSumCost, double dbMinKg,double dbMaxKg,	
			SECTION_SUMMATION_UNIT dbSummationUnit, int dbPauseTimeBetweenPens, 
			double dbSumWater, double dbDailyWater, int dbColor, int dbDay, 
			double dbWeight, int dbBig, int dbSmall, int dbRecipeId, int dbCurveId,
			int dbGroupId, char dbDeviationSign, int dbDeviationDays,
			int dbDeviationPct, int dbPenDays, double dbFixAmount, double dbSumWeight,
			int dbSumBig, int dbSumSmall, double dbSumNitrogen, double dbFeedingAmount,
			double dbPctOfMaxDayAmount, int dbValveStatus, int dbLogicIOWaterCounter,
			int dbLogicIOSectionTemperature, int tempAdSignal, double currentTemp, int waterAdCounter,
			double currentWaterUsage,double actualTempMax, int actualTempMaxAd, int actualTempNullAd, 
			int tempBalancing, int waterPulsePerLiter, int waterBalancing, int outletId, SECTION_STATUS sectionStatus, int mixtureSiloId,
			int lightTime, int distanceInDiscsToOverflowSensor)
		{
			//Native Database SectionType variables.
			Tid=dbTid;
			this.RecStatus=dbRecStatus;
			PrevtID=dbPrevtID;
			NexttID=dbNexttID;
			OprAf=dbOprAf;
			OprDatoTid=new DateTime();
			OprDatoTid=dbOprDatoTid;
			RetAf=dbRetAf;
			RetDatoTid=new DateTime();
			RetDatoTid=dbRetDatoTid;
			Id=dbId;
			Name=dbName;
			SumAmount=dbSumAmount;
			SumDrymatter=dbSumDrymatter;
			SumEnergy1=dbSumEnergy1;
			SumEnergy2=dbSumEnergy2;
			SumRawProtein=dbSumRawProtein;
			SumPhosphorus=dbSumPhosphorus;
			SumCost=dbSumCost;
			MinKg=dbMinKg;
			MaxKg=dbMaxKg;
			SummationUnit=dbSummationUnit;
			PauseTimeBetweenPens=dbPauseTimeBetweenPens;
			SumWater=dbSumWater;
			DailyWater=dbDailyWater;
			Color=dbColor;
			//End.

			//Concrete variables.
			PensHT = new Hashtable();
			ComponentPerSectionHT = new Hashtable();
			//End.


			//Native Database SectionRecipeData.
			Day=dbDay;
			Weight=dbWeight;
			Big=dbBig;
			Small=dbSmall;
			RecipeId=dbRecipeId;
			CurveId=dbCurveId;
			GroupId=dbGroupId;
			DeviationSign=dbDeviationSign;
			DeviationDays=dbDeviationDays;
			DeviationPct=dbDeviationPct;
			PenDays=dbPenDays;
			FixAmount=dbFixAmount;
			SumWeight=dbSumWeight;
			SumBig=dbSumBig;
			SumSmall=dbSumSmall;
			// Assigned to the field directly, so the SumNitrogen range check is skipped here and
			// applies only when the value is read.
			sumNitrogen=dbSumNitrogen;
			FeedingAmount=dbFeedingAmount;
			PctOfMaxDayAmount=dbPctOfMaxDayAmount;
			ValveStatus=dbValveStatus;
			LogicIOWaterCounter=dbLogicIOWaterCounter;
			LogicIOSectionTemperature=dbLogicIOSectionTemperature;
			TempAdSignal=tempAdSignal;
			CurrentTemp=currentTemp;
			WaterAdCounter=waterAdCounter;
			CurrentWaterUsage=currentWaterUsage;
			ActualTempMax=actualTempMax;
			ActualTempMaxAd=actualTempMaxAd;
			ActualTempNullAd=actualTempNullAd;
			TempBalancing=tempBalancing;
			WaterPulsePerLiter=waterPulsePerLiter;
			WaterBalancing=waterBalancing;
			OutletId=outletId;
			this.sectionStatus=sectionStatus;
			MixtureSiloId=mixtureSiloId;
			this.lightTime = lightTime;
			DistanceInDiscsToOverflowSensor = distanceInDiscsToOverflowSensor;
		}
	
		
		
		//serializable reader.
		public Section(SerializationInfo info, StreamingContext context)
		{
			// All fields are filled by SerializationHelper. Values read this way pass no setter
			// check, so out-of-range data only shows up when a getter is called.
			SerializationHelper.deserializeObject(info,this);
		}

		//serializable writer.
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info,this);
		}


		/// <summary>
		/// The parameterless constructor leaves every scalar at its default, with DeviationSign '!'
		/// and Name empty. Only the two tables are created.
		/// </summary>
		public Section()
		{
			PensHT = new Hashtable();
			ComponentPerSectionHT = new Hashtable();
		}

		#endregion


		#region ACCESORS

		/// <summary>
		/// Each validated property checks in both directions. The setter rejects bad input, and the
		/// getter throws again if the field was filled another way, for example by deserialization
		/// or by a constructor that writes the field directly.
		/// </summary>
		public int Tid
		{
			get {
				if(tid< 0)
				{ throw new DataValidatingException("\nTid property less than 0.", "Section_Tid");}
				return tid;
			}
			set {
				if(value< 0)
				{ throw new DataValidatingException("\nTid set value less than 0. Value was " + value + ".", "Section_Tid");}
				tid=value; }
		}

		/// <summary>
		/// 0 = NOT PROCESSED.
		/// 1 = PROCESSED.
		/// 2 = ERROR FROM PROCESS.
		/// </summary>
		public int RecStatus
		{
			get {
				// Only 0, 1 and 2 are accepted.
				if((0 > recStatus)||(recStatus > 2))
				{ throw new DataValidatingException("\nRecStatus property not between 0 and 2.", "Section_RecStatus");}
				return recStatus;
			}
			set {
				if((0 > value)||(value > 2))
				{ throw new DataValidatingException("\nRecStatus set value not between 0 and 2. Value was " + value+ ".", "Section_RecStatus");}
				recStatus = value; }
		}

		/// <summary>
		/// Reference to Tid i same table.
		/// </summary>
		public int PrevtID
		{
			get {
				if(prevtID < 0)
				{ throw new DataValidatingException("\nPrevtID property less than 0.", "Section_PrevtID");}
				return prevtID;
			}
			set {
				if(value < 0)
				{ throw new DataValidatingException("\nPrevtID set value less than 0. Value was " + value + ".", "Section_PrevtID");}
				prevtID = value; }
		}

		/// <summary>
		/// Reference to Tid i same table.
		/// </summary>
		public int NexttID
		{
			get {
				if(nexttID < 0)
				{ throw new DataValidatingException("\nNexttID property less than 0.", "Section_NexttID");}
				return nexttID;
			}
			set {
				if(value < 0)
				{ throw new DataValidatingException("\nNexttID set value less than 0. Value was " + value + ".", "Section_NexttID");}
				nexttID = value; }
		}

		/// <summary>
		/// Reference to programs operator number.
		/// </summary>
		public int OprAf
		{
			get {
				if(oprAf < 0)
				{ throw new DataValidatingException("\nOprAf property less than 0.", "Section_OprAf");}
				return oprAf;
			}
			set {
				if(value < 0)
				{ throw new DataValidatingException("\nOprAf set value less than 0. Value was " + value + ".", "Section_OprAf");}
				oprAf = value; }
		}

		/// <summary>
		/// Time and Date for this register.
		/// </summary>
		public DateTime OprDatoTid
		{
			get {	
				// Hour and Minute of a DateTime always lie in 0..23 and 0..59, so any DateTime
				// value passes this check.
				if((0 > oprDatoTid.Hour)||(oprDatoTid.Hour > 23)||(0 > oprDatoTid.Minute)||(oprDatoTid.Minute > 59))
				{ throw new DataValidatingException("\nOprDatoTid property not a valid DateTime objekt.", "Section_OprDatoTid");}
				return oprDatoTid;
			}
			set {
				if((0 > value.Hour)||(value.Hour > 23)||(0 > value.Minute)||(value.Minute > 59))
				{ throw new DataValidatingException("\nOprDatoTid set value not a valid DateTime objekt.", "Section_OprDatoTid");}
				oprDatoTid = value; }
		}

		/// <summary>
		/// Reference to programs operator number.
		/// </summary>
		public int RetAf
		{
			get {
				if(retAf < 0)
				{ throw new DataValidatingException("\nRetAf property less than 0.", "Section_RetAf");}
				return retAf;
			}
			set {
				if(value < 0)
				{ throw new DataValidatingException("\nRetAf set value less than 0. Value was " + value + ".", "Section_RetAf");}
				retAf = value; }
		}

		/// <summary>
		/// Time and Date for this register.
		/// </summary>
		public DateTime RetDatoTid
		{
			get {	
				if((0 > retDatoTid.Hour)||(retDatoTid.Hour > 23)||(0 > retDatoTid.Minute)||(retDatoTid.Minute > 59))
				{ throw new DataValidatingException("\nRetDatoTid property not a valid DateTime objekt.", "Section_RetDatoTid");}
				return retDatoTid;
			}
			set {
				if((0 > value.Hour)||(value.Hour > 23)||(0 > value.Minute)||(value.Minute > 59))
				{ throw new DataValidatingException("\nRetDatoTid set value not a valid DateTime objekt.", "Section_RetDatoTid");}
				retDatoTid = value; }
		}

		/// <summary>
		/// Physical identification based upon duplex-valve 1.
		/// </summary>
		public int Id
		{
			get {
				// Id is limited to two digits, 0..99.
				if((0 > id)||(id > 99))
				{ throw new DataValidatingException("\nId property not between 0 and 99.", "Section_Id");}
				return id;
			}
			set {
				if((0 > value)||(value > 99))
				{ throw new DataValidatingException("\nId set value not between 0 and 99. Value was " + value + ".", "Section_Id");}
				id = value; }
		}

		/// <summary>
		/// A id for a user-definable naming of section. 
		/// </summary>
		public String Name
		{
			get {
				return name; }

			// A null value is not accepted, because Replace is called on it. For example, "Pig's
			// pen" is stored as "Pigs pen".
			set {
				//Apostrophes are removed, because else there would be a syntax problem in saving to database, and
				//log files.
				value=value.Replace("'",""); 
				name = value; }
		}

		/// <summary>
		/// The sum amount is the sum of all the calculated amounts. The sum amount is being stored in database 
		/// for each secttion register. A register will be added per every unfinished section in the queue.
		/// </summary>
		public double SumAmount
		{
			get {
				if((0 > sumAmount)||(sumAmount > 99999999.999))
				{ throw new DataValidatingException("\nSumAmount property not between 0 and 99.999.999,999.", "Section_SumAmount");}
				return sumAmount;
			}
			// The sum setters clamp instead of throwing. For example, -5 is stored as 0 and
			// 123456789 is stored as 99999999.999. The getter can then only throw for a value that
			// bypassed this setter.
			set {
				if(value < 0)
				{
					sumAmount = 0;
				}
				else
					if(value > 99999999.999)
					{
						sumAmount = 99999999.999;
					}
					else
					{
						sumAmount = value; 
					}
			}
		}

		/// <summary>
		/// The sum of drymatter is the sum of all the amounts of the Drymatter for each finished pens.
		/// </summary>
		public double SumDrymatter
		{
			get {
				if((0 > sumDrymatter)||(sumDrymatter > 99999999.999))
				{ throw new DataValidatingException("\nSumDrymatter property not between 0 and 99.999.999,999.", "Section_SumDrymatter");}
				return sumDrymatter;
			}
			set {
				if(value < 0)
				{
					sumDrymatter = 0;
				}
				else
					if(value > 99999999.999)
					{
						sumDrymatter = 99999999.999;
					}
					else
					{
						sumDrymatter = value; 
					}
			}
		}

		/// <summary>
		/// The sum of energy1 is the sum of all the amounts of the energy1 for each finished pens.
		/// </summary>
		public double SumEnergy1
		{
			get {
				if((0 > sumEnergy1)||(sumEnergy1 > 99999999.999))
				{ throw new DataValidatingException("\nSumEnergy1 property not between 0 and 99.999.999,999.", "Section_SumEnergy1");}
				return sumEnergy1;
			}
			set {
				if(value < 0)
				{
					sumEnergy1 = 0;
				}
				else
					if(value > 99999999.999)
					{
						sumEnergy1 = 99999999.999;
					}
					else
					{
						sumEnergy1 = value; 
					}
			}
		}

		/// <summary>
		/// The sum of energy2 is the sum of all the amounts of the energy2 for each finished pens.
		/// </summary>
		public double SumEnergy2
		{
			get {
				if((0 > sumEnergy2)||(sumEnergy2 > 99999999.999))
				{ throw new DataValidatingException("\nSumEnergy2 property not between 0 and 99.999.999,999.", "Section_SumEnergy2");}
				return sumEnergy2;
			}
			set {
				if(value < 0)
				{
					sumEnergy2 = 0;
				}
				else
					if(value > 99999999.999)
					{
						sumEnergy2 = 99999999.999;
					}
					else
					{
						sumEnergy2 = value; 
					}
			}
		}

		/// <summary>
		/// SumRawProtein
		/// 
		/// The sum of SumRawProtein is the sum of all the amounts of the SumRawProtein for each finished pens.
		/// </summary>
		public double SumRawProtein
		{
			get {
				if((0 > sumRawProtein)||(sumRawProtein > 99999999.999))
				{ throw new DataValidatingException("\nSumRawProtein property not between 0 and 99.999.999,999.", "Section_SumRawProtein");}
				return sumRawProtein;
			}
			set {
				if(value < 0)
				{
					sumRawProtein = 0;
				}
				else
					if(value > 99999999.999)
					{
						sumRawProtein = 99999999.999;
					}
					else
					{
						sumRawProtein = value; 
					}
			}
		}

		/// <summary>
		/// SumPhosphorus
		/// 
		/// The sum of SumPhosphorus is the sum of all the amounts of the SumPhosphorus for each finished pens.
		/// </summary>
		public double SumPhosphorus
		{
			get {
				if((0 > sumPhosphorus)||(sumPhosphorus > 99999999.999))
				{ throw new DataValidatingException("\nSumPhosphorus property not between 0 and 99.999.999,999.", "Section_SumPhosphorus");}
				return sumPhosphorus;
			}
			set {
				if(value < 0)
				{
					sumPhosphorus = 0;
				}
				else
					if(value > 99999999.999)
				{	
					sumPhosphorus = 99999999.999;
				}
				else
				{
					sumPhosphorus = value; 
				}
			}
		}


		/// <summary>
		/// The sum Cost is the sum of all sectionRecepieData's Cost. The property is used 
		/// in the end-user interface to view the sum of Cost.
		/// </summary>
		public double SumCost
		{
			get {
				if((0 > sumCost)||(sumCost > 99999999.999))
				{ throw new DataValidatingException("\nSumCost property not between 0 and 99.999.999,999.", "Section_SumCost");}
				return sumCost;
			}
			set {
				if(value < 0)
				{
					sumCost = 0;
				}
				else
					if(value > 99999999.999)
					{
						sumCost = 99999999.999;
					}
					else
					{
						sumCost = value; 
					}
			}
		}

		public double MinKg
		{
			get {
				if((0 > minKg)||(minKg > 999.999))
				{ throw new DataValidatingException("\nMinKg property not between 0 and 999,999.", "Section_MinKg");}
				return minKg;
			}
			set {
				// MinKg and MaxKg have different upper bounds (999.999 and 9999.999) and throw
				// rather than clamp.
				if((0 > value)||(value > 999.999))
				{ throw new DataValidatingException("\nMinKg set value not between 0 and 999,999. Value was " + value + ".", "Section_MinKg");}
				minKg = value; }
		}

		public double MaxKg
		{
			get {
				if((0 > maxKg)||(maxKg > 9999.999))
				{ throw new DataValidatingException("\nMaxKg property not between 0 and 9999,999.", "Section_MaxKg");}
				return maxKg;
			}
			set {
				if((0 > value)||(value > 9999.999))
				{ throw new DataValidatingException("\nMaxKg set value not between 0 and 9999,999. Value was " + value + ".", "Section_MaxKg");}
				maxKg = value; }
		}

		/// <summary>
		/// The corresponding unit to the sum calcuations displayed/registered in database:
		/// Unit of payment; KG, piece, pen.
		/// </summary>
		public SECTION_SUMMATION_UNIT SummationUnit
		{
			get {
				if(!Enum.IsDefined(typeof(SECTION_SUMMATION_UNIT),summationUnit))
				{ throw new DataValidatingException("\nSummationUnit property not a valid enum.", "Section_SummationUnit");}
				return summationUnit;
			}
			set {
				if(!Enum.IsDefined(typeof(SECTION_SUMMATION_UNIT),value))
				{ throw new DataValidatingException("\nSummationUnit set value not a valid enum. Value was " + value + ".", "Section_SummationUnit");}
				summationUnit = value; }
		}

		public int PauseTimeBetweenPens
		{
			get {
				if((0 > pauseTimeBetweenPens)||(pauseTimeBetweenPens > 99))
				{ throw new DataValidatingException("\nPauseTimeBetweenPens property not between 0 and 99.", "Section_PauseTimeBetweenPens");}
				return pauseTimeBetweenPens;
			}
			set {
				if((0 > value)||(value > 99))
				{ throw new DataValidatingException("\nPauseTimeBetweenPens set value not between 0 and 99. Value was " + value + ".", "Section_PauseTimeBetweenPens");}
				pauseTimeBetweenPens = value; }
		}

		public double SumWater
		{
			get {
				if((0 > sumWater)||(sumWater > 99999999.999))
				{ throw new DataValidatingException("\nSumWater property not between 0 and 99.999.999,999.", "Section_SumWater");}
				return sumWater;
			}
			set {
				if(value < 0)
				{
					sumWater = 0;
				}
				else
					if(value > 99999999.999)
				{
					sumWater = 99999999.999;
				}
				else
				{
					sumWater = value;
				}
			}
		}

		/// <summary>
		/// DailyWater - not being saved i db.
		/// </summary>
		public double DailyWater
		{
			get {
				if((0 > dailyWater)||(dailyWater > 99999.999))
				{ throw new DataValidatingException("\nDailyWater property not between 0 and 99.999,999.", "Section_DailyWater");}
				return dailyWater;
			}
			set {
				if(value < 0)
				{
					dailyWater = 0;
				}
				else
					if(value > 99999.999)
				{
					dailyWater = 99999.999;
				}
				else
				{
					dailyWater = value;
				}
			}
		}

		/// <summary>
		/// Color
		/// </summary>
		public int Color{ 
			get { return color; } 
			set { color = value; } 
		}

		/// <summary>
		/// PensHT
		/// </summary>
		public Hashtable PensHT{ 
			get { return pensHT; } 
			set { pensHT = value; } 
		}

		/// <summary>
		/// ComponentPerSectionHT
		/// </summary>
		public Hashtable ComponentPerSectionHT{ 
			get { return componentPerSectionHT; } 
			set { componentPerSectionHT = value; } 
		}

		public int Day
		{
			get {
				// The recipe fields from here on also accept -1, one below the 0 named in the
				// messages. For example, Day = -1 passes and Day = -2 throws.
				if((-1 > day)||(day > 999))
				{ throw new DataValidatingException("\nDay property not between 0 and 999.", "Section_Day");}
				return day;
			}
			set {
				if((-1 > value)||(value > 999))
				{ throw new DataValidatingException("\nDay set value not between 0 and 999. Value was " + value + ".", "Section_Day");}
				day = value; }
		}

		public double Weight
		{
			get {
				if((-1 > weight)||(weight > 999.9))
				{ throw new DataValidatingException("\nWeight property not between 0 and 999,9.", "Section_Weight");}
				return weight;
			}
			set {
				if((-1 > value)||(value > 999.9))
				{ throw new DataValidatingException("\nWeight set value not between 0 and 999,9. Value was " + value+ ".", "Section_Weight");}
				weight = value; }
		}

		public int Big
		{
			get {	
				if((-1 > big)||(big > 9))
				{ throw new DataValidatingException("\nBig property not between 0 and 9.", "Section_Big");}
				return big;
			}
			set {
				if((-1 > value)||(value > 9))
				{ throw new DataValidatingException("\nBig set value not between 0 and 9. Value was " + value + ".", "Section_Big");}
				big = value; }
		}

		public int Small
		{
			get {	
				if((-1 > small)||(small > 9999))
				{ throw new DataValidatingException("\nSmall property not between 0 and 9999.", "Section_Small");}
				return small;
			}
			set {
				if((-1 > value)||(value > 9999))
				{ throw new DataValidatingException("\nSmall set value not between 0 and 9999. Value was " + value + ".", "Section_Small");}
				small = value; }
		}

		public int RecipeId
		{
			get {	
				if((-1 > recipeId)||(recipeId > 50))
				{ throw new DataValidatingException("\nRecipeId property not between 0 and 50.", "Section_RecipeId");}
				return recipeId;
			}
			set {
				if((-1 > value)||(value > 50))
				{ throw new DataValidatingException("\nRecipeId set value not between 0 and 50. Value was " + value + ".", "Section_RecipeId");}
				recipeId = value; }
		}

		public int CurveId
		{
			get {	
				if((-1 > curveId)||(curveId > 40))
				{ throw new DataValidatingException("\nCurveId property not between 0 and 40.", "Section_CurveId");}
				return curveId;
			}
			set {
				if((-1 > value)||(value > 40))
				{ throw new DataValidatingException("\nCurveId set value not between 0 and 40. Value was " + value + ".", "Section_CurveId");}
				curveId = value; }
		}

		public int GroupId
		{
			get {	
				// GroupId has no upper bound. Any value from -1 upward is accepted.
				if(groupId < -1)
				{ throw new DataValidatingException("\nGroupId property less than -1.", "Section_GroupId");}
				return groupId;
			}
			set 
			{
				if(value < -1)
				{ throw new DataValidatingException("\nGroupId property less than -1.", "Section_GroupId");}
				groupId = value; 
			}
		}

		public char DeviationSign
		{
			get {
				// Only '!', '+' and '-' are valid. '!' is the field's initial value.
				switch(this.deviationSign)
				{
					case '!': return deviationSign;
					case '+': return deviationSign;
					case '-': return deviationSign;
					default: throw new DataValidatingException("\nDeviationSign property not a '!','+' or a '-'.", "Section_DeviationSign");
				}
			}
			set {
				switch(value)
				{
					case '!': 
						deviationSign = value; break;
					case '+': 
						deviationSign = value; break;
					case '-': 
						deviationSign = value; break;
					default: throw new DataValidatingException("\nDeviationSign set value not a '!','+' or a '-'. Value was " + value + ".", "Section_DeviationSign");
				}
			}
		}

		public int DeviationDays
		{
			get {
				if((-1> deviationDays)||(deviationDays > 9))
				{ throw new DataValidatingException("\nDeviationDays property not between 0 and 9.", "Section_DeviationDays");}
				return deviationDays;
			}
			set {
				if((-1 > value)||(value > 9))
				{ throw new DataValidatingException("\nDeviationDays set value not between 0 and 9. Value was " + value + ".", "Section_DeviationDays");}
				deviationDays = value; }
		}

		public int DeviationPct
		{
			get {
				if((-1 > deviationPct)||(deviationPct > 99))
				{ throw new DataValidatingException("\nDeviationPct property not between 0 and 99.", "Section_DeviationPct");}
				return deviationPct;
			}
			set {
				if((-1 > value)||(value > 99))
				{ throw new DataValidatingException("\nDeviationPct set value not between 0 and 99. Value was " + value + ".", "Section_DeviationPct");}
				deviationPct = value; }
		}

		public int PenDays
		{
			get {
				if((-1 > penDays)||(penDays > 999))
				{ throw new DataValidatingException("\nPenDays property not between 0 and 999.", "Section_PenDays");}
				return penDays;
			}
			set {
				if((-1 > value)||(value > 999))
				{ throw new DataValidatingException("\nPenDays set value not between 0 and 999. Value was " + value + ".", "Section_PenDays");}
				penDays = value; }
		}

		public double FixAmount
		{
			get {
				if((-1 > fixAmount)||(fixAmount > 999.99))
				{ throw new DataValidatingException("\nFixAmount property not between 0 and 999,99.", "Section_FixAmount");}
				return fixAmount;
			}
			set {
				if((-1 > value)||(value > 999.99))
				{ throw new DataValidatingException("\nFixAmount set value not between 0 and 999,99. Value was " + value + ".", "Section_FixAmount");}
				fixAmount = value; }
		}

		public double SumWeight
		{
			get {
				if((0 > sumWeight)||(sumWeight > 999999.9))
				{ throw new DataValidatingException("\nSumWeight property not between 0 and 999.999,9.", "Section_SumWeight");}
				return sumWeight;
			}
			set {
				// SumWeight, SumBig, SumSmall, SumNitrogen and FeedingAmount throw on out-of-range
				// input, unlike the clamping sums above.
				if((0 > value)||(value > 999999.9))
				{ throw new DataValidatingException("\nSumWeight set value not between 0 and 999.999,9. Value was " + value + ".", "Section_SumWeight");}
				sumWeight = value; }
		}

		public int SumBig
		{
			get {
				if((0 > sumBig)||(sumBig > 9999 ))
				{ throw new DataValidatingException("\nSumBig property not between 0 and 9.999.", "Section_SumBig");}
				return sumBig;
			}
			set {
				if((0 > value)||(value > 9999))
				{ throw new DataValidatingException("\nSumBig set value not between 0 and 9.999. Value was " + value + ".", "Section_SumBig");}
				sumBig = value; }
		}

		public int SumSmall
		{
			get {
				if((0 > sumSmall)||(sumSmall > 99999))
				{ throw new DataValidatingException("\nSumSmall property not between 0 and 99.999.", "Section_SumSmall");}
				return sumSmall;
			}
			set {
				if((0 > value)||(value > 99999))
				{ throw new DataValidatingException("\nSumSmall set value not between 0 and 99.999. Value was " + value + ".", "Section_SumSmall");}
				sumSmall = value; }
		}

		public double SumNitrogen
		{
			get {
				if((0 > sumNitrogen)||(sumNitrogen > 99999999.999))
				{ throw new DataValidatingException("\nSumNitrogen property not between 0 and 99.999.999,999.", "Section_SumNitrogen");}
				return sumNitrogen;
			}
			set {
				if((0 > value)||(value > 99999999.999))
				{ throw new DataValidatingException("\nSumNitrogen set value not between 0 and 99.999.999,999. Value was " + value + ".", "Section_SumNitrogen");}
				sumNitrogen = value; }
		}

		public double FeedingAmount
		{
			get {
				if((0 > feedingAmount)||(feedingAmount > 999999.9))
				{ throw new DataValidatingException("\nFeedingAmount property not between 0 and 999.999,9.", "Section_FeedingAmount");}
				return feedingAmount;
			}
			set {
				if((0 > value)||(value > 999999.9))
				{ throw new DataValidatingException("\nFeedingAmount set value not between 0 and 999.999,9. Value was " + value + ".", "Section_FeedingAmount");}
				feedingAmount = value; }
		}

		public double PctOfMaxDayAmount
		{
			get {
				if((-1 > pctOfMaxDayAmount)||(pctOfMaxDayAmount > 999.9))
				{ throw new DataValidatingException("\nPctOfMaxDayAmount property not between 0 and 999,9.", "Section_PctOfMaxDayAmount");}
				return pctOfMaxDayAmount;
			}
			set {
				if((-1 > value)||(value > 999.9))
				{ throw new DataValidatingException("\nPctOfMaxDayAmount set value not between 0 and 999,9. Value was " + value + ".", "Section_PctOfMaxDayAmount");}
				pctOfMaxDayAmount = value; }
		}

		public int ValveStatus
		{
			get {
				if(!Enum.IsDefined(typeof(FEEDINGVALVE_STATUS), valveStatus))
				{ throw new DataValidatingException("\nValveStatus property not a FEEDINGVALVE_STATUS.", "Section_ValveStatus");}
				return valveStatus;
			}
			set {
				if(!Enum.IsDefined(typeof(FEEDINGVALVE_STATUS), value))
				{ throw new DataValidatingException("\nValveStatus set value not a FEEDINGVALVE_STATUS. Value was " + value + ".", "Section_ValveStatus");}
				valveStatus = value; }
		}

		/// <summary>
		/// LogicIo Water Counter.
		/// </summary>
		public int LogicIOWaterCounter
		{
			get {
				// A value is valid if it is exactly 0 or lies in 10000..50000. For example, 0 and
				// 25000 pass, while 9999 and 50001 throw.
				if((10000 > logicIOWaterCounter)||(logicIOWaterCounter > 50000))
				{ if (logicIOWaterCounter != 0)
					throw new DataValidatingException("\nLogicIOWaterCounter property not 0 or between 10.000 and 50.000.", "Section_LogicIOWaterCounter");}
				return logicIOWaterCounter;
			}
			set {
				if((10000 > value)||(value > 50000))
				{ if (value != 0)
					  throw new DataValidatingException("\nLogicIOWaterCounter set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Section_LogicIOWaterCounter");}
				logicIOWaterCounter = value; }
		}

		/// <summary>
		/// LogicIo Temperature.
		/// </summary>
		public int LogicIOSectionTemperature
		{
			get {
				// Same rule as LogicIOWaterCounter: 0 or 10000..50000.
				if((10000 > logicIOSectionTemperature)||(logicIOSectionTemperature > 50000))
				{ if (logicIOSectionTemperature != 0)
						throw new DataValidatingException("\nLogicIOSectionTemperature property not 0 or between 10.000 and 50.000.", "Section_LogicIOSectionTemperature");}
				return logicIOSectionTemperature;
			}
			set {
				if((10000 > value)||(value > 50000))
				{ if (value != 0)
						throw new DataValidatingException("\nLogicIOSectionTemperature set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Section_LogicIOSectionTemperature");}
				logicIOSectionTemperature = value; }
		}

		public double ActualTempMax
		{
			get {
				// The temperatures use a signed range of -50..100.
				if((-50 > actualTempMax)||(actualTempMax > 100))
				{ throw new DataValidatingException("\nActualTempMax property not between -50 and 100.", "Section_ActualTempMax");}
				return actualTempMax;
			}
			set {
				if((-50 > value )||(value  > 100))
				{ throw new DataValidatingException("\nActualTempMax set value not between -50 and 100. Value was " + value  + ".", "Section_ActualTempMax");}
				actualTempMax  = value; }
		}

		public int ActualTempMaxAd
		{
			get {
				// The A/D readings accept 0..65536 inclusive.
				if((0 > actualTempMaxAd)||(actualTempMaxAd > 65536))
				{ throw new DataValidatingException("\nActualTempMaxAd property not between 0 and 65536.", "Section_ActualTempMaxAd");}
				return actualTempMaxAd;
			}
			set {
				if((0 > value )||(value  > 65536))
				{ throw new DataValidatingException("\nActualTempMaxAd set value not between 0 and 65536. Value was " + value  + ".", "Section_ActualTempMaxAd");}
				actualTempMaxAd  = value; }
		}

		public int ActualTempNullAd
		{
			get {
				if((0 > actualTempNullAd)||(actualTempNullAd > 65536))
				{ throw new DataValidatingException("\nActualTempNullAd property not between 0 and 65536.", "Section_ActualTempNullAd");}
				return actualTempNullAd;
			}
			set {
				if((0 > value )||(value  > 65536))
				{ throw new DataValidatingException("\nActualTempNullAd set value not between 0 and 65536. Value was " + value  + ".", "Section_ActualTempNullAd");}
				actualTempNullAd  = value; }
		}

		public int TempBalancing
		{
			get {
				if((0 > tempBalancing)||(tempBalancing > 255))
				{ throw new DataValidatingException("\nTempBalancing property not between 0 and 255.", "Section_TempBalancing");}
				return tempBalancing;
			}
			set {
				if((0 > value )||(value  > 255))
				{ throw new DataValidatingException("\nTempBalancing set value not between 0 and 255. Value was " + value  + ".", "Section_TempBalancing");}
				tempBalancing  = value; }
		}

		public int WaterPulsePerLiter
		{
			get {
				if((0 > waterPulsePerLiter)||(waterPulsePerLiter > 1000))
				{ throw new DataValidatingException("\nWaterPulsePerLiter property not between 0 and 1000.", "Section_WaterPulsePerLiter");}
				return waterPulsePerLiter;
			}
			set {
				if((0 > value )||(value  > 1000))
				{ throw new DataValidatingException("\nWaterPulsePerLiter set value not between 0 and 1000. Value was " + value  + ".", "Section_WaterPulsePerLiter");}
				waterPulsePerLiter  = value; }
		}

		public int WaterBalancing
		{
			get {
				if((0 > waterBalancing)||(waterBalancing > 255))
				{ throw new DataValidatingException("\nWaterBalancing property not between 0 and 255.", "Section_WaterBalancing");}
				return waterBalancing;
			}
			set {
				if((0 > value )||(value  > 255))
				{ throw new DataValidatingException("\nWaterBalancing set value not between 0 and 255. Value was " + value  + ".", "Section_WaterBalancing");}
				waterBalancing  = value; }
		}

		public int TempAdSignal
		{
			get {
				if((0 > tempAdSignal)||(tempAdSignal > 65536))
				{ throw new DataValidatingException("\nTempAdSignal property not between 0 and 65536.", "Section_TempAdSignal");}
				return tempAdSignal;
			}
			set {
				if((0 > value )||(value > 65536))
				{ throw new DataValidatingException("\nTempAdSignal set value not between 0 and 65536. Value was " + value + ".", "Section_TempAdSignal");}
				tempAdSignal = value; }
		}

		public double CurrentTemp
		{
			get {
				if((-50 > currentTemp)||(currentTemp > 100))
				{ throw new DataValidatingException("\nCurrentTemp property not between -50.0 and 100.0.", "Section_CurrentTemp");}
				return currentTemp;
			}
			set {
				if((-50 > value )||(value  > 100))
				{ throw new DataValidatingException("\nCurrentTemp set value not between -50.0 and 100.0. Value was " + value + ".", "Section_CurrentTemp");}
				currentTemp = value; }
		}

		public int WaterAdCounter
		{
			get {
				if((0 > waterAdCounter)||(waterAdCounter > 65536))
				{ throw new DataValidatingException("\nWaterAdCounter property not between 0 and 65536.", "Section_WaterAdCounter");}
				return waterAdCounter;
			}
			set {
				if((0 > value )||(value  > 65536))
				{ throw new DataValidatingException("\nWaterAdCounter set value not between 0 and 65536. Value was " + value  + ".", "Section_WaterAdCounter");}
				waterAdCounter  = value; }
		}

		public double CurrentWaterUsage
		{
			get {
				if((0 > currentWaterUsage)||(currentWaterUsage > 999999.999))
				{ throw new DataValidatingException("\nCurrentWaterUsage property not between 0 and 999999.999.", "Section_CurrentWaterUsage");}
				return currentWaterUsage;
			}
			set {
				// Clamped like the sums. For example, -1 is stored as 0 and 1000000 is stored as
				// 999999.999.
				if(value < 0)
				{
					currentWaterUsage = 0;
				}
				else
					if(value > 999999.999)
				{
					currentWaterUsage = 999999.999;
				}
				else
				{
					currentWaterUsage = value;
				}
			}
		}

		public int OutletId
		{
			get {
				// The outlet number is accepted in 0..198.
				if((0 > outletId)||(outletId > 198))
				{ throw new DataValidatingException("\nOutletId property not between 0 and 198.", "Section_OutletId");}
				return outletId;
			}
			set {
				if((0 > value )||(value  > 198))
				{ throw new DataValidatingException("\nOutletId set value not between 0 and 198. Value was " + value  + ".", "Section_OutletId");}
				outletId  = value; }
		}

		public SECTION_STATUS SectionStatus
		{
			get {
				if(!Enum.IsDefined(typeof(SECTION_STATUS),sectionStatus))
				{ throw new DataValidatingException("\nSectionStatus property not a valid enum.", "Section_SectionStatus");}
				return sectionStatus;
			}
			set {
				if(!Enum.IsDefined(typeof(SECTION_STATUS),value))
				{ throw new DataValidatingException("\nSectionStatus set value not a valid enum. Value was " + value + ".", "Section_SectionStatus");}
				sectionStatus = value; }
		}

		public int MixtureSiloId
		{
			get {
				if((0 > mixtureSiloId)||(mixtureSiloId > 99))
				{ throw new DataValidatingException("\nMixtureSiloId property not between 0 and 99.", "Section_MixtureSiloId");}
				return mixtureSiloId;
			}
			set {
				if((0 > value)||(value > 99))
				{ throw new DataValidatingException("\nMixtureSiloId set value not between 0 and 99. Value was " + value + ".", "Section_MixtureSiloId");}
				mixtureSiloId = value; }
		}

		public int LightTime
		{
			get {
				if((0 > lightTime)||(lightTime > 999))
				{ throw new DataValidatingException("\nLightTime property not between 0 and 999.", "Section_LightTime");}
				return lightTime;
			}
			set {
				if((0 > value)||(value > 999))
				{ throw new DataValidatingException("\nLightTime set value not between 0 and 999. Value was " + value + ".", "Section_LightTime");}
				lightTime = value; }
		}

		public int DistanceInDiscsToOverflowSensor
		{
			get {
				if((0 > distanceInDiscsToOverflowSensor)||(distanceInDiscsToOverflowSensor > 50000))
				{ throw new DataValidatingException("\nDistanceInDiscsToOverflowSensor property not between 0 and 50000.", "Section_DistanceInDiscsToOverflowSensor");}
				return distanceInDiscsToOverflowSensor;
			}
			set {
				if((0 > value)||(value > 50000))
				{ throw new DataValidatingException("\nDistanceInDiscsToOverflowSensor set value not between 0 and 50000. Value was " + value + ".", "Section_DistanceInDiscsToOverflowSensor");}
				distanceInDiscsToOverflowSensor = value; }
		}

		#endregion


		#region PUBLIC METHODS

		/// <summary>
		/// This is a deep-copy of Section. 
		/// </summary>
		public Section clone()
		{
			// Every value is read through its getter, so an out-of-range stored field throws here
			// before any copy is made.
			Section sCopy = new Section(this.Tid,this.RecStatus,this.PrevtID,this.NexttID,
				this.OprAf,this.OprDatoTid,this.RetAf,this.RetDatoTid,
				this.Id,this.Name,this.SumAmount,this.SumDrymatter,this.SumEnergy1,this.SumEnergy2,
				this.SumRawProtein,this.SumPhosphorus,this.SumCost,this.MinKg,this.MaxKg,
				this.SummationUnit,this.PauseTimeBetweenPens,
				this.SumWater,this.DailyWater,this.Color,this.Day,this.Weight, this.Big, this.Small,
				this.RecipeId, this.CurveId, this.GroupId, this.DeviationSign, this.DeviationDays, 
				this.DeviationPct, this.PenDays, this.FixAmount, this.SumWeight, this.SumBig, 
				this.SumSmall, this.SumNitrogen, this.FeedingAmount,this.PctOfMaxDayAmount,
				this.ValveStatus, 
				this.LogicIOWaterCounter,  this.LogicIOSectionTemperature,this.TempAdSignal,this.CurrentTemp,this.WaterAdCounter,this.CurrentWaterUsage,
				this.ActualTempMax, this.ActualTempMaxAd, this.ActualTempNullAd, this.TempBalancing,
				this.WaterPulsePerLiter , this.WaterBalancing , this.OutletId,this.SectionStatus, this.MixtureSiloId,
				this.LightTime, this.DistanceInDiscsToOverflowSensor);
			// Each pen is copied with its own clone() and keyed by the copy's Id. An exception
			// ends the pen loop, and the copy keeps only the pens added so far.
			try
			{
				// The tables are assumed to hold only Pen values and ComponentPerSection values.
				// Any other value makes the cast throw, which ends that loop.
				IDictionaryEnumerator enumuPens = this.PensHT.GetEnumerator();
				while(enumuPens.MoveNext())
				{
					Pen origPen = (Pen)enumuPens.Value;
					Pen pClone = origPen.clone();
					sCopy.PensHT.Add(pClone.Id,pClone);
				}
			}
			catch(Exception ex)
			{
				ex=ex;
			}
			// Components are copied even if copying the pens stopped early.
			try
			{
				IDictionaryEnumerator enumuCompPerSection = this.ComponentPerSectionHT.GetEnumerator();
				while(enumuCompPerSection.MoveNext())
				{
					ComponentPerSection origCompPerSection = (ComponentPerSection)enumuCompPerSection.Value;
					ComponentPerSection cClone = origCompPerSection.clone();
					sCopy.ComponentPerSectionHT.Add(cClone.Id,cClone);
				}
			}
			catch(Exception ex)
			{
				ex=ex;
			}
			return sCopy;
		}

		/// <summary>
		/// Used when data is being logged.
		/// </summary>
		public override string ToString()
		{
			//Used for ToString() in log-file function.

			string SectionData;
			// Values are read through the getters, so logging a section with an out-of-range field
			// throws instead of writing a line. Pens and components are not included.
			SectionData = 
				"Sections values are: Tid = " + Tid + ", RecStatus = " + this.RecStatus + ", PrevtID = " + PrevtID +
				", NexttID = " + NexttID + ", OprAf = " + OprAf + ", OprDatoTid = " + OprDatoTid +
				", RetAf = " + RetAf + ", RetDatoTid = " + RetDatoTid + 
				", Id = " + Id + ", Name = " + Name + ", SumAmount = " + SumAmount + 
				", SumDrymatter = " + SumDrymatter +", SumEnergy1 = " + SumEnergy1 + 
				", SumEnergy2 = " + SumEnergy2 +
				", SumRawProtein = " + SumRawProtein + ", SumPhosphorus = " + SumPhosphorus +
				", SumCost = " + SumCost + ", MinKg = " + MinKg + 
				", MaxKg = " + MaxKg + ", SummationUnit = " + SummationUnit + 
				", PauseTimeBetweenPens = " + PauseTimeBetweenPens +
				", SumWater = " + SumWater + 
				", DailyWater = " + DailyWater + ", Color = " + Color +
				", Day = " + Day + ", Weight = "+ Weight + ", Big = " + Big + 
				", Small = " + Small + ", RecipeId = " + RecipeId+ ", CurveId = " + CurveId + 
				", GroupId = " + GroupId+ ", DeviationSign = " + DeviationSign + 
				", DeviationDays = " + DeviationDays + ", DeviationPct = " + DeviationPct +
				", PenDays = " + PenDays + ", FixAmount = " + FixAmount +
				", SumWeight = " + SumWeight + ", SumBig = " + SumBig +
				", SumSmall = " + SumSmall +", SumNitrogen = " + SumNitrogen + 
				", FeedingAmount = " + FeedingAmount + 
				", PctOfMaxDayAmount = " + PctOfMaxDayAmount +	", ValveStatus = " + ValveStatus +
				", LogicIOWaterCounter = " + LogicIOWaterCounter +
				", LogicIOSectionTemperature = " + LogicIOSectionTemperature +
				", OutletId = " + OutletId +
				", MixtureSiloId = " + MixtureSiloId; 
			return SectionData;
		}

		#endregion
	}
}
