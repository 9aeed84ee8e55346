/*
 * Tracks one delivery from a tank into a mixsilo for a mix plan view, estimating progress over
 * time. The constructor stores the start values and computes the planned duration as amount
 * divided by transfer rate. It starts in the preparing state. Once PreparingDeliveryPassage is set
 * false, each updateViewDelivery call adds the time since the previous call to the elapsed time.
 * It then recomputes remaining time, delivered kilograms and estimated mixsilo contents. Delivered
 * kilograms come from the tank weight when a load cell exists, otherwise from elapsed time times
 * rate. Material still in the delivery passage is subtracted from the mixsilo estimate.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]
    public class MPViewDelivery : ISerializable
    {
		private int deliveryFromTankNo;
		private double transferRateKgSec;
		private double startTankConstentsKg;
		private bool tankHasLoadCell;
		private bool tankEmpty;
		private int deliveryToMixsiloId;
		private double maxInMixsiloKg;
		private double startMixsiloContentsKg;
		private double actualMixsiloContentsKg;
		private int deliveryPassageTransferTimeSec;
		private int mixid;
		private int mixId1;
		private int mixId2;
		private double amountKgAlreadyDelivered;
		private double amountKgToBeDelivered;

        /// <summary>
        /// Default DateTime values act as "not set" markers. updateViewDelivery compares
        /// lastUpdateTime with new DateTime() to detect its first call.
        /// </summary>
        private DateTime startDeliveryTime = new DateTime();
        private TimeSpan remainingTime = new TimeSpan(0);
        private TimeSpan calcDeliveryTime = new TimeSpan(0);
        private TimeSpan deliveryTimeElapsed = new TimeSpan(0);
        private bool preparingDeliveryPassage;
        private DateTime lastUpdateTime = new DateTime();
        /// <summary>
        /// Set by the TankEmpty setter when the tank first turns empty. It is the reference for how
        /// long the passage has been draining.
        /// </summary>
        private DateTime tankEmptyAtTime = new DateTime();

        #region Constructor
        public MPViewDelivery()
        {}
	
	    /// <summary>
	    /// The scaleId argument is stored as DeliveryFromTankNo. Mixsilo contents start equal to
	    /// the given start contents, and delivered kilograms start at 0.
	    /// </summary>
	    public MPViewDelivery(int scaleId, double transferRateKgSec, double startTankConstentsKg, 
						bool tankHasLoadCell, int mixsiloId, double maxInMixsiloKg, double startMixsiloContentsKg, 
						int deliveryPassageTransferTimeSec, int mixid, int mix1Id, int mix2Id, double amountKgToBeDelivered)
		{
			this.DeliveryFromTankNo = scaleId; 
			this.TransferRateKgSec = transferRateKgSec; 
			this.StartTankConstentsKg = startTankConstentsKg; 
			this.TankHasLoadCell = tankHasLoadCell; 
			// Assigned through the property while tankEmpty is already false, so no empty time is
			// recorded.
			this.TankEmpty = false;
			this.DeliveryToMixsiloId = mixsiloId; 
			this.MaxInMixsiloKg = maxInMixsiloKg; 
			this.StartMixsiloContentsKg = startMixsiloContentsKg; 
			this.ActualMixsiloContentsKg = startMixsiloContentsKg;
			this.DeliveryPassageTransferTimeSec = deliveryPassageTransferTimeSec;
			this.Mixid = mixid; 
			this.Mixid1 = mix1Id; 
			this.Mixid2 = mix2Id; 
			this.AmountKgToBeDelivered = amountKgToBeDelivered; 
			this.AmountKgAlreadyDelivered = 0;
			this.StartDeliveryTime = DateTime.Now;

			// The planned duration is truncated to whole seconds: 500 kg at 3 kg/s gives 166 s. A
			// rate of 0 or below gives a zero duration and avoids dividing by zero.
			if (this.TransferRateKgSec > 0)
			{
				this.CalcDeliveryTime = new TimeSpan(0,0,(int)(this.AmountKgToBeDelivered/this.TransferRateKgSec));
				this.RemainingTime = new TimeSpan(0,0,(int)(this.AmountKgToBeDelivered/this.TransferRateKgSec));
			}
			else 
            {
				this.CalcDeliveryTime = new TimeSpan(0,0,0);
				this.RemainingTime = new TimeSpan(0,0,0);
			}
			this.DeliveryTimeElapsed = new TimeSpan(0);
			// While preparing, updateViewDelivery only moves lastUpdateTime, so the preparation
			// phase is not counted as delivery time.
			this.PreparingDeliveryPassage = true;
            this.tankEmptyAtTime = new DateTime();
		}
	    #endregion Constructor

		/**
		 * Funktion zum update der viewDelivery-Werte für den Mixplan->
		 *  
		 * @param actualTime - Zeit zu der die Funktion aufgerufen wird
		 * @param tankActualContentsKg - aktualle kg im Tank
		 **/
        public void updateViewDelivery(DateTime actualTime, double tankActualContentsKg)
        {
            // On the first call there is no previous time, so it is set to actualTime. The first
            // elapsed increment is then zero instead of the span since DateTime.MinValue.
            if (this.lastUpdateTime == new DateTime())
            {
                this.lastUpdateTime = actualTime;
            }

            TimeSpan shortTimeSpan;
            double transferdKg;

            // Progress is only computed after PreparingDeliveryPassage has been set false by the
            // caller.
            if (!this.preparingDeliveryPassage)
            {
                // Elapsed time is accumulated from the differences between successive actualTime
                // values, so callers must pass increasing times for it to grow.
                this.deliveryTimeElapsed = this.deliveryTimeElapsed.Add(actualTime.Subtract(this.lastUpdateTime));

                shortTimeSpan = this.calcDeliveryTime.Subtract(this.deliveryTimeElapsed);
                // Remaining time is clamped at zero once the elapsed time exceeds the planned
                // duration.
                if (shortTimeSpan.TotalMilliseconds > 0)
                {
                    this.remainingTime = this.calcDeliveryTime.Subtract(this.deliveryTimeElapsed);
                }
                else
                {
                    this.remainingTime = new TimeSpan(0);
                }

                // With a load cell, delivered kg is the tank's weight loss: 800 kg at start and
                // 650 kg now gives 150 kg. Once the tank is empty, the whole start content counts
                // as delivered in both branches.
                if (this.tankHasLoadCell)
                {
                    if (this.tankEmpty == false)
                        this.amountKgAlreadyDelivered = this.startTankConstentsKg - tankActualContentsKg;
                    else if (this.tankEmpty == true) // Tank ist leer, wird aber evtl. bis zum Ende der Förderzeit zum Mixsilo gerechnet
                        this.amountKgAlreadyDelivered = this.startTankConstentsKg;
                }
                else
                {
                    // Without a load cell, delivered kg is estimated as elapsed seconds times
                    // rate: 40 s at 2.5 kg/s gives 100 kg.
                    if (this.tankEmpty == false)	// Tank ist noch nicht leer
                        this.amountKgAlreadyDelivered = this.deliveryTimeElapsed.TotalSeconds * this.transferRateKgSec;
                    else if (this.tankEmpty == true) // Tank ist leer, wird aber evtl. bis zum Ende der Förderzeit zum Mixsilo gerechnet
                        this.amountKgAlreadyDelivered = this.startTankConstentsKg;
                }
                
                // While the tank still delivers, one full passage load (rate times passage
                // seconds) is assumed to be in transit. At 2 kg/s and a 10 s passage, 100 kg
                // delivered adds 80 kg to the mixsilo estimate.
                if (this.tankEmpty == false)
                {
                    this.actualMixsiloContentsKg = this.startMixsiloContentsKg + (this.amountKgAlreadyDelivered - this.transferRateKgSec * this.deliveryPassageTransferTimeSec);
                }
                else if (this.tankEmpty == true)
                {
                    // After the tank empties, the in-transit amount shrinks with the seconds since
                    // tankEmptyAtTime. With 2 kg/s and a 10 s passage, 4 s after emptying 12 kg is
                    // still in transit.
                    transferdKg = this.transferRateKgSec * (this.deliveryPassageTransferTimeSec - actualTime.Subtract(this.tankEmptyAtTime).TotalSeconds);
                    this.actualMixsiloContentsKg = this.startMixsiloContentsKg + (this.amountKgAlreadyDelivered - transferdKg);
                }
            }
            // Always updated, including while preparing, so the next call measures only the span
            // since this one.
            this.lastUpdateTime = actualTime;
		}

		#region Getter-Setter

		public int DeliveryFromTankNo
		{
		    get
		    {
                return deliveryFromTankNo;
		    }
		    set
		    {
                deliveryFromTankNo = value;
		    }
		}
		public double TransferRateKgSec
		{
		    get
		    {
                return transferRateKgSec;
		    }
		    set
		    {
                transferRateKgSec = value;
		    }
		}
		public double StartTankConstentsKg 
		{
		    get
		    {
                return startTankConstentsKg;
		    }
		    set
		    {
                startTankConstentsKg = value;
		    }
            }
		public bool TankHasLoadCell
		{
		    get
		    {
                return tankHasLoadCell;
		    }
		    set
		    {
                tankHasLoadCell = value;
		    }
		}
		public bool TankEmpty 
		{
		    get
		    {
                return tankEmpty;
		    }
		    set
		    {
                // The empty time is recorded from DateTime.Now only on a false-to-true change.
                // Setting true again keeps the first time, and setting false leaves it unchanged.
                if (value && !tankEmpty)
                    tankEmptyAtTime = DateTime.Now;
                tankEmpty = value;
		    }
		}
		public int DeliveryToMixsiloId 
		{
		    get
		    {
                return deliveryToMixsiloId;
		    }
		    set
		    {
                deliveryToMixsiloId = value;
		    }
		}
		public double MaxInMixsiloKg 
		{
		    get
		    {
                return maxInMixsiloKg;
		    }
		    set
		    {
                maxInMixsiloKg = value;
		    }
		}
		public double StartMixsiloContentsKg 
		{
		    get
		    {
                return startMixsiloContentsKg;
		    }
		    set
		    {
                startMixsiloContentsKg = value;
		    }
		}
		public double ActualMixsiloContentsKg
		{
		    get
		    {
                return actualMixsiloContentsKg;
		    }
		    set
		    {
                actualMixsiloContentsKg = value;
		    }
		}
		public int DeliveryPassageTransferTimeSec
		{
		    get
		    {
                return deliveryPassageTransferTimeSec;
		    }
		    set
		    {
                deliveryPassageTransferTimeSec = value;
		    }
		}
		public int Mixid 
		{
		    get
		    {
                return mixid;
		    }
		    set
		    {
                mixid = value;
		    }
		}
		public int Mixid1 
		{
            get
            {
                return mixId1;
            }
            set
            {
                mixId1 = value;
            }
		}
		public int Mixid2 
		{
            get
            {
                return mixId2;
            }
            set
            {
                mixId2 = value;
            }
		}
		public double AmountKgAlreadyDelivered 
		{
            get
            {
                return amountKgAlreadyDelivered;
            }
            set
            {
                amountKgAlreadyDelivered = value;
            }
        }
		public double AmountKgToBeDelivered 
		{
            get
            {
                return amountKgToBeDelivered;
            }
            set
            {
                amountKgToBeDelivered = value;
            }
		}
		public DateTime StartDeliveryTime
		{
            get
            {
                return startDeliveryTime;
            }
            set
            {
                startDeliveryTime = value;
            }
		}
		public TimeSpan RemainingTime 
		{
            get
            {
                return remainingTime;
            }
            set
            {
                remainingTime = value;
            }
		}
		public TimeSpan CalcDeliveryTime
		{
            get
            {
                return calcDeliveryTime;
            }
            set
            {
                calcDeliveryTime = value;
            }
		}
		public TimeSpan DeliveryTimeElapsed
		{
            get
            {
                return deliveryTimeElapsed;
            }
            set
            {
                deliveryTimeElapsed = value;
            }
		}
		public bool PreparingDeliveryPassage
		{
            get
            {
                return preparingDeliveryPassage;
            }
            set
            {
                preparingDeliveryPassage = value;
            }
		}

		#endregion

		#region ISerializable Member
		/// <summary>
		/// Deserialization constructor; field initializers run first, then SerializationHelper
		/// fills this instance.
		/// </summary>
		public MPViewDelivery(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
    }
}
