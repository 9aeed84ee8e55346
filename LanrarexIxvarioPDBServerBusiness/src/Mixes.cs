/*
 * Holds one feed mix record: identity, fermentation percent, a timestamp, protein settings, usage
 * counters, density and nutrition and price figures, plus a Hashtable of its component entries.
 * Most numeric properties check their range both when set and when read, and throw
 * DataValidatingException carrying a "Mixes_<Property>" key when the value falls outside it. Two
 * constructors take the stored columns, one with the timestamp as ticks and one as a DateTime; the
 * nutrition and price figures are assigned afterwards through their setters. clone() copies every
 * property through these checked accessors and clones each component entry. Serialization is
 * delegated to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class Mixes : ISerializable
	{
		/// <summary>
		/// Builds a mix from stored values whose timestamp is a tick count; every assignment goes
		/// through a checked setter, so an out-of-range argument throws and leaves the object
		/// partly filled.
		/// </summary>
		public Mixes(
			int dbMixId, 
			string dbName, 
			int dbFermPercent, 
			int dbPC_ID, 
			long dbDatoTid, 
			int dbProteinSickDays,
			int dbProteinRegulation,
			double dailyUseOfMix,
			double useSinceLastMidnightCalculation,
			double density,
			int lastMixesBatchNo)
		{
			this.MixId = dbMixId;
			this.Name = dbName;
			this.FermPercent = dbFermPercent;
			this.Pc_ID = dbPC_ID;
			// datoTid starts as default(DateTime), so adding the ticks yields a DateTime whose
			// Ticks equals dbDatoTid; 0 gives DateTime.MinValue, and a tick count beyond
			// DateTime.MaxValue makes AddTicks throw ArgumentOutOfRangeException.
			this.DatoTid = new DateTime();
			this.DatoTid = datoTid.AddTicks(dbDatoTid);
			this.ProteinSickDays = dbProteinSickDays;
			this.ProteinRegulation = dbProteinRegulation;
			this.DailyUseOfMix = dailyUseOfMix; 
			this.UseSinceLastMidnightCalculation = useSinceLastMidnightCalculation;
			this.Density = density;
			this.LastMixesBatchNo = lastMixesBatchNo;
			// Each constructor starts with an empty component table, so clone() and callers can
			// add to it straight away.
			this.mixesConsistOfHT = new System.Collections.Hashtable();
		}

		/// <summary>
		/// Same as the tick-based constructor, but the timestamp arrives as a DateTime and is
		/// stored as is.
		/// </summary>
		public Mixes(
			int dbMixId, 
			string dbName, 
			int dbFermPercent, 
			int dbPC_ID, 
			DateTime dbDatoTid, 
			int dbProteinSickDays,
			int dbProteinRegulation,
			double dailyUseOfMix,
			double useSinceLastMidnightCalculation,
			double density,
			int lastMixesBatchNo)
		{
			this.MixId = dbMixId;
			this.Name = dbName;
			this.FermPercent = dbFermPercent;
			this.Pc_ID = dbPC_ID;
			this.DatoTid = dbDatoTid;
			this.ProteinSickDays = dbProteinSickDays;
			this.ProteinRegulation = dbProteinRegulation;
			this.DailyUseOfMix = dailyUseOfMix; 
			this.UseSinceLastMidnightCalculation = useSinceLastMidnightCalculation;
			this.Density = density;
			this.LastMixesBatchNo = lastMixesBatchNo;
			this.mixesConsistOfHT = new System.Collections.Hashtable();
		}

		/// <summary>
		/// Leaves every number at zero, so Density stays 0 until it is set; reading Density or
		/// calling clone() on such an object throws because 0 is below 0.8.
		/// </summary>
		public Mixes()
		{
			this.mixesConsistOfHT = new System.Collections.Hashtable();
		}

		public int MixId
		{
			// Getters recheck the range on read, so a field holding a bad value surfaces at its
			// first use instead of passing on silently.
			get 
			{
				if (0 > this.mixId || this.mixId > 50)
					throw new DataValidatingException
						("\nMixId property not between 0 and 50.", "Mixes_MixId");
				return this.mixId;
			} 
			set 
			{
				// Both ends are inclusive: 0 and 50 are accepted, 51 or -1 throws.
				if (0 > value || value > 50)
					throw new DataValidatingException
						("\nMixId set value not between 0 and 50. Value was " + value + ".", "Mixes_MixId");
				this.mixId = value;
			} 
		}

		public string Name
		{
			get 
			{
				return this.name;
			} 
			set 
			{
				// Strips every apostrophe, so "Mix'A" is stored as "MixA"; a null value throws
				// NullReferenceException from Replace before anything is stored.
				value = value.Replace("'","");
				this.name = value;  
			} 
		}

		public int FermPercent
		{
			get 
			{
				if (0 > this.fermPercent || this.fermPercent > 100)
					throw new DataValidatingException
						("\nFermPercent property not between 0 and 100.", "Mixes_FermPercent");
				return this.fermPercent;
			} 
			set 
			{
				// Accepts whole percentages 0 to 100 inclusive.
				if (0 > value || value > 100)
					throw new DataValidatingException
						("\nFermPercent set value not between 0 and 100. Value was " + value + ".", "Mixes_FermPercent");
				this.fermPercent = value;
			} 
		}

		public int Pc_ID
		{
			get 
			{
				if (0 > this.pc_ID || this.pc_ID > 199)
					throw new DataValidatingException
						("\nPc_ID property not between 0 and 199.", "Mixes_Pc_ID");
				return this.pc_ID;
			} 
			set 
			{
				// Accepts 0 to 199 inclusive.
				if (0 > value || value > 199)
					throw new DataValidatingException
						("\nPc_ID set value not between 0 and 199. Value was " + value + ".", "Mixes_Pc_ID");
				this.pc_ID = value;
			} 
		}
		 
		public DateTime DatoTid
		{
			get 
			{
				if (0 > this.datoTid.Hour || this.datoTid.Hour > 23 || 0 > this.datoTid.Minute || this.datoTid.Minute > 59)
					throw new DataValidatingException
						("\nDatoTid property not a valid DateTime objekt.", "Mixes_DatoTid");
				return this.datoTid;
			} 
			set 
			{
				// Only this hour and minute check guards the timestamp; the date part is not
				// checked.
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59)
					throw new DataValidatingException
						("\nDatoTid set value not a valid DateTime objekt.", "Mixes_DatoTid");
				this.datoTid = value;
			}
		}

		public double DrymatterPercent
		{
			get 
			{
				if (0.0 > this.drymatterPercent || this.drymatterPercent > 99.9)
					throw new DataValidatingException
						("\nDrymatterPercent property not between 0 and 99,9.", "Mixes_DrymatterPercent");
				return this.drymatterPercent;
			} 
			set 
			{
				// Upper bound is 99.9, so 100.0 throws even though it is a valid percentage.
				if (0.0 > value || value > 99.9)
					throw new DataValidatingException
						("\nDrymatterPercent set value not between 0 and 99,9. Value was " + value + ".", "Mixes_DrymatterPercent");
				this.drymatterPercent = value;
			} 
		}

		public double PricePerKg
		{
			get 
			{
				if (0.0 > this.pricePerKg || this.pricePerKg > 999.99)
					throw new DataValidatingException
						("\nPricePerKg property not between 0 and 999,99.", "Mixes_PricePerKg");
				return this.pricePerKg;
			} 
			set 
			{
				// Accepts 0 to 999.99; the same bound applies to the per-energy prices below.
				if (0.0 > value || value > 999.99)
					throw new DataValidatingException
						("\nPricePerKg set value not between 0 and 999,99. Value was " + value + ".", "Mixes_PricePerKg");
				this.pricePerKg = value;
			} 
		}

		public double Energy1PerKg
		{
			get 
			{
				if (0.0 > this.energy1PerKg || this.energy1PerKg > 99999.99)
					throw new DataValidatingException
						("\nEnergy1PerKg property not between 0 and 99.999,99.", "Mixes_Energy1PerKg");
				return this.energy1PerKg;
			} 
			set 
			{
				// Accepts 0 to 99999.99, the same range as Energy2PerKg.
				if (0.0 > value || value > 99999.99)
					throw new DataValidatingException
						("\nEnergy1PerKg set value not between 0 and 99.999,99. Value was " + value + ".", "Mixes_Energy1PerKg");
				this.energy1PerKg = value;
			} 
		}
		 
		public double Energy2PerKg
		{
			get 
			{
				if (0.0 > this.energy2PerKg || this.energy2PerKg > 99999.99)
					throw new DataValidatingException
						("\nEnergy2PerKg property not between 0 and 99.999,99.", "Mixes_Energy2PerKg");
				return this.energy2PerKg;
			} 
			set 
			{
				if (0.0 > value || value > 99999.99)
					throw new DataValidatingException
						("\nEnergy2PerKg set value not between 0 and 99.999,99. Value was " + value + ".", "Mixes_Energy2PerKg");
				this.energy2PerKg = value;
			} 
		}

		public double PricePerEnergy1
		{
			get 
			{
				if (0.0 > this.pricePerEnergy1 || this.pricePerEnergy1 > 999.99)
					throw new DataValidatingException
						("\nPricePerEnergy1 property not between 0 and 999,99.", "Mixes_PricePerEnergy1");
				return this.pricePerEnergy1;
			} 
			set 
			{
				if (0.0 > value || value > 999.99)
					throw new DataValidatingException
						("\nPricePerEnergy1 set value not between 0 and 999,99. Value was " + value + ".", "Mixes_PricePerEnergy1");
				this.pricePerEnergy1 = value;
			} 
		}	
		 
		public double PricePerEnergy2
		{
			get 
			{
				if (0.0 > this.pricePerEnergy2 || this.pricePerEnergy2 > 999.99)
					throw new DataValidatingException
						("\nPricePerEnergy2 property not between 0 and 999,99.", "Mixes_PricePerEnergy2");
				return this.pricePerEnergy2;
			} 
			set 
			{
				if (0.0 > value || value > 999.99)
					throw new DataValidatingException
						("\nPricePerEnergy2 set value not between 0 and 999,99. Value was " + value + ".", "Mixes_PricePerEnergy2");
				this.pricePerEnergy2 = value;
			} 
		}	

		public double RawproteinPercent 
		{
			get 
			{
				if (0.0 > this.rawproteinPercent || this.rawproteinPercent > 99.9)
					throw new DataValidatingException
						("\nRawproteinPercent property not between 0 and 99,9.", "Mixes_RawproteinPercent");
				return this.rawproteinPercent;
			} 
			set 
			{
				if (0.0 > value || value > 99.9)
					throw new DataValidatingException
						("\nRawproteinPercent set value not between 0 and 99,9. Value was " + value + ".", "Mixes_RawproteinPercent");
				this.rawproteinPercent = value;
			} 
		}

		/// <summary>
		/// No range check here, unlike RawproteinPercent; any double, including a negative one, is
		/// stored and returned.
		/// </summary>
		public double ProteinPercentAt86PercentDrymatter
		{
			get 
			{
				return this.proteinPercentAt86PercentDrymatter;
			} 
			set 
			{
				this.proteinPercentAt86PercentDrymatter = value;
			} 
		}

		/// <summary>
		/// Exposes the live table, not a copy; the setter can replace it with null, after which
		/// clone() yields a clone whose table stays empty.
		/// </summary>
		public System.Collections.Hashtable MixesConsistOfHT
		{
			get
			{
				return this.mixesConsistOfHT;
			}
			set
			{
				this.mixesConsistOfHT = value;
			}
		}

		public int ProteinRegulation
		{
			get 
			{
				if (0 > this.proteinRegulation || this.proteinRegulation > 99)
					throw new DataValidatingException
						("\nProteinRegulation property not between 0 and 99.", "Mixes_ProteinRegulation");
				return this.proteinRegulation;
			} 
			set 
			{
				// Accepts 0 to 99 inclusive.
				if (0 > value || value > 99)
					throw new DataValidatingException
						("\nProteinRegulation set value not between 0 and 99. Value was " + value + ".", "Mixes_ProteinRegulation");
				this.proteinRegulation = value;
			} 
		}

		public double DailyUseOfMix
		{
			get 
			{
				if (0 > this.dailyUseOfMix || this.dailyUseOfMix > 999999)
					throw new DataValidatingException
						("\nDailyUseOfMix property not between 0 and 999999.", "Mixes_DailyUseOfMix");
				return this.dailyUseOfMix;
			} 
			set 
			{
				// Shares its 0 to 999999 range with UseSinceLastMidnightCalculation.
				if (0 > value || value > 999999)
					throw new DataValidatingException
						("\nDailyUseOfMix set value not between 0 and 999999. Value was " + value + ".", "Mixes_DailyUseOfMix");
				this.dailyUseOfMix = value;
			} 
		}

		public double UseSinceLastMidnightCalculation
		{
			get 
			{
				if (0 > this.useSinceLastMidnightCalculation || this.useSinceLastMidnightCalculation > 999999)
					throw new DataValidatingException
						("\nUseSinceLastMidnightCalculation property not between 0 and 999999.", "Mixes_UseSinceLastMidnightCalculation");
				return this.useSinceLastMidnightCalculation;
			} 
			set 
			{
				if (0 > value || value > 999999)
					throw new DataValidatingException
						("\nUseSinceLastMidnightCalculation set value not between 0 and 999999. Value was " + value + ".", "Mixes_UseSinceLastMidnightCalculation");
				this.useSinceLastMidnightCalculation = value;
			}
		}

		public int ProteinSickDays
		{
			get
			{
				// Only a lower bound: any non-negative count is accepted.
				if (0 > this.proteinSickDays)
					throw new DataValidatingException
						("\nProteinSickDays property less than 0.", "Mixes_ProteinSickDays");
				return this.proteinSickDays;
			}
			set
			{
				if (0 > value)
					throw new DataValidatingException
						("\nProteinSickDays set value less than 0. Value was " + value + ".", "Mixes_ProteinSickDays");
				this.proteinSickDays = value;
			}
		}

		public double Density
		{
			get 
			{
				if (0.8 > this.density || this.density > 1.2)
					throw new DataValidatingException
						("\nDensity property not between 0.8 and 1.2", "Mixes_Density");
				return this.density;
			} 
			set 
			{
				// The only range not starting at zero: 0.8 to 1.2 inclusive.
				if (0.8 > value || value > 1.2)
					throw new DataValidatingException
						("\nDensity set value not between 0.8 and 1.2 Value was " + value + ".", "Mixes_Density");
				this.density = value;
			}
		}

		/// <summary>
		/// Not validated; any int, including a negative one, is stored.
		/// </summary>
		public int LastMixesBatchNo
		{
			get 
			{
				return this.lastMixesBatchNo;
			} 
			set 
			{
				this.lastMixesBatchNo = value;
			} 
		}

		/// <summary>
		/// Makes a copy whose component table holds clones of this mix's entries, so editing the
		/// copy's components leaves the original alone.
		/// </summary>
		public Mixes clone()
		{
			// Reads go through the validating getters, so any field out of range makes clone()
			// throw here before a copy exists.
			Mixes clone = new Mixes(MixId, Name, FermPercent, Pc_ID, DatoTid, ProteinSickDays, ProteinRegulation, 
				DailyUseOfMix, UseSinceLastMidnightCalculation, Density, LastMixesBatchNo);
			clone.DrymatterPercent = this.DrymatterPercent;
			clone.PricePerKg = this.PricePerKg;
			clone.Energy1PerKg = this.Energy1PerKg;
			clone.Energy2PerKg = this.Energy2PerKg;
			clone.PricePerEnergy1 = this.PricePerEnergy1;
			clone.PricePerEnergy2 = this.PricePerEnergy2;
			clone.RawproteinPercent = this.RawproteinPercent;
			clone.ProteinPercentAt86PercentDrymatter = this.ProteinPercentAt86PercentDrymatter;
			// Entries are re-keyed by each cloned element's FK_Component_ID, not by their original
			// key. Every exception in this block is caught, for example a non-MixesConsistOf
			// value, a null table or a repeated FK_Component_ID making Add throw; copying then
			// stops with the entries added so far and the clone is still returned.
			try
			{
				System.Collections.IDictionaryEnumerator enumerator = this.MixesConsistOfHT.GetEnumerator();
				while (enumerator.MoveNext())
				{
					MixesConsistOf element = (MixesConsistOf)enumerator.Value;
					MixesConsistOf cloneElement = element.clone();
			
					clone.MixesConsistOfHT.Add(cloneElement.FK_Component_ID, cloneElement);
				}
			}
			catch (Exception e){}
			return clone;
		}
		
		#region serialization


		/// <summary>
		/// Fills this instance from the serialized data via SerializationHelper.deserializeObject;
		/// no property setters run here.
		/// </summary>
		public Mixes(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Called by the formatter when serializing; SerializationHelper.serializeObject writes
		/// this instance into info.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion

		private int mixId;
		/// <summary>
		/// Starts as an empty string, so Name returns "" rather than null on a default-constructed
		/// mix.
		/// </summary>
		private string name = "";
		private int fermPercent;
		private int pc_ID;
		private DateTime datoTid;
		private int proteinSickDays;
		private int proteinRegulation;
		private int lastMixesBatchNo;
		private double dailyUseOfMix;
		private double useSinceLastMidnightCalculation;
		private double density;
		private double drymatterPercent;
		private double pricePerKg;
		private double energy1PerKg;
		private double energy2PerKg;
		private double pricePerEnergy1;
		private double pricePerEnergy2;
		private double rawproteinPercent;
		private double proteinPercentAt86PercentDrymatter;
		/// <summary>
		/// Component entries; clone() expects each value to be a MixesConsistOf and keys its copies
		/// by FK_Component_ID.
		/// </summary>
		private System.Collections.Hashtable mixesConsistOfHT;
	}
}
