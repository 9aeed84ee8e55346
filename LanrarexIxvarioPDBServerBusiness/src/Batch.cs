/*
 * Holds one batch record with its supplier, price, amount, scale, silo, twelve analysis values,
 * mix references and status, plus one background-refill setting. Every Batch constructor assigns
 * through the public properties. Most of those properties check their range both on set and on
 * get, so an out-of-range value throws DataValidatingException at construction, on assignment, and
 * again from getter-based paths such as Compare, clone and ToString. Batch keeps its child
 * BatchConsistOf objects in a Hashtable, and clone copies that table item by item.
 * BackgroundRefillParams does no range checks; once it has an owning list in m_list, each property
 * assignment reports an ItemChanged event to that list. Both classes pass serialization in both
 * directions to SerializationHelper with the instance itself.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
   
   /// <summary>
   /// Batch implements IComparer, so any instance can serve as the sort comparer for a collection
   /// of batches; Compare looks only at its two arguments and never at the fields of the comparer
   /// instance.
   /// </summary>
   [Serializable()]
   public class Batch : IComparer, ISerializable
   {
      //Order in attribute definitions must be preserved!!!

      private int batchNo;  // No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal.
      /// <summary>
      /// Starts as an empty string, so a Batch built by the parameterless constructor reports an
      /// empty name rather than null.
      /// </summary>
      private string supplierName = "";  // No type within ms.sql server. For the WorkBatch (typed dataset) is the no type string
      private string supplierBatchNo = "";
      private DateTime deliveryDate; // nchar -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type DateTime
      private double price;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double amount;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private int scaleId;	// decimal -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type int
      private int siloId;  // 0 = default, 1 = back dump, others are allowed! // No type within ms.sql server. For the WorkBatch (typed dataset) is the no type int
      private double ana_v_1;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_2;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_3;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_4;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_5;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_6;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_7;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_8;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_9;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_10;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_11;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private double ana_v_12;	// float -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type decimal
      private int actualFermPercent = 0;  // No type within ms.sql server. For the WorkBatch (typed dataset) is the no type int
      private int fK_ifMix_ID;  // decimal -> No type within ms.sql server. For the WorkBatch (typed dataset) is the no type int
      private double sumKg;   // float // kg value for all components in the batch
      private int ifMixID1;  // Old fashion mixing
      private int ifMixID2;  // Old fashion mixing
      private int remotePcId;
      private int remoteComponentId;
      private bool activeOnSilo;
      private int percentMix1;
      private int percentMix2;
      /// <summary>
      /// Starts null, but the typed and parameterless constructors each replace it with an empty
      /// Hashtable; clone expects every value to be a BatchConsistOf.
      /// </summary>
      private Hashtable batchConsistOfHT = null;
      /// <summary>
      /// Has no range check; the codes in use are listed above the Status property. Only the first
      /// constructor and the setter assign it, so the other constructors leave it at 0.
      /// </summary>
      private int status = 0;
      /// <summary>
      /// Stored as given with no range check, unlike BatchNo, so it can hold a negative number.
      /// </summary>
      private int previousBatchNo;

      /// <summary>
      /// Sets every field from its arguments, including SumKg and Status, which the tick-based
      /// constructor does not take. The argument order differs from the field order, for example
      /// the date comes before the supplier name.
      /// </summary>
      public Batch(int dbBatchNo, DateTime dbDeliveryDate, string dbSupplierName, string dbSupplierBatchNo,
         double dbPrice, double dbAmount, int dbScaleId, int dbSiloId, double dbAna_v_1, double dbAna_v_2,
         double dbAna_v_3, double dbAna_v_4,
         double dbAna_v_5, double dbAna_v_6, double dbAna_v_7,
         double dbAna_v_8, double dbAna_v_9, double dbAna_v_10, double dbAna_v_11,
         double dbAna_v_12, int dbActualFermPercent, int dbFK_ifMix_ID, double dbSumKg, int dbIfMixID1, int dbIfMixID2, int dbRemotePcId, int dbRemoteComponentId, bool dbActiveOnSilo, int dbPercentMix1, int dbPercentMix2, int dbStatus, int dbPreviousBatchNo)
      {
         // Each assignment goes through a validating setter, so an out-of-range argument throws
         // DataValidatingException inside the constructor and no Batch is returned.
         this.BatchNo = dbBatchNo;
         this.DeliveryDate = new DateTime();
         this.DeliveryDate = dbDeliveryDate;
         // SupplierName and SupplierBatchNo strip single quotes in their setters, and a null
         // argument throws NullReferenceException there.
         this.SupplierName = dbSupplierName;
         this.SupplierBatchNo = dbSupplierBatchNo;
         this.Price = dbPrice;
         this.Amount = dbAmount;
         this.ScaleId = dbScaleId;
         this.SiloId = dbSiloId;
         this.Ana_v_1 = dbAna_v_1;
         this.Ana_v_2 = dbAna_v_2;
         this.Ana_v_3 = dbAna_v_3;
         this.Ana_v_4 = dbAna_v_4;
         this.Ana_v_5 = dbAna_v_5;
         this.Ana_v_6 = dbAna_v_6;
         this.Ana_v_7 = dbAna_v_7;
         this.Ana_v_8 = dbAna_v_8;
         this.Ana_v_9 = dbAna_v_9;
         this.Ana_v_10 = dbAna_v_10;
         this.Ana_v_11 = dbAna_v_11;
         this.Ana_v_12 = dbAna_v_12;
         this.ActualFermPercent = dbActualFermPercent;
         this.FK_ifMix_ID = dbFK_ifMix_ID;
         this.IfMixID1 = dbIfMixID1;
         this.IfMixID2 = dbIfMixID2;
         this.RemotePcId = dbRemotePcId;
         this.RemoteComponentId = dbRemoteComponentId;
         this.ActiveOnSilo = dbActiveOnSilo;
         this.PercentMix1 = dbPercentMix1;
         this.PercentMix2 = dbPercentMix2;
         this.PreviousBatchNo = dbPreviousBatchNo;
         this.SumKg = dbSumKg;
         // Each new batch gets its own empty child table, and clone fills the copy's table
         // separately.
         this.BatchConsistOfHT = new Hashtable();         
         this.Status = dbStatus;
      }

      /// <summary>
      /// Builds a batch from raw values: the delivery date arrives as a tick count and the silo
      /// flag as an integer. No sumKg or status is passed in, so SumKg stays 0 and Status keeps its
      /// initial 0.
      /// </summary>
      public Batch(int dbBatchNo, long dbDeliveryDate, string dbSupplierName, string dbSupplierBatchNo,
         double dbPrice, double dbAmount, int dbScaleId, int dbSiloId, double dbAna_v_1, double dbAna_v_2,
         double dbAna_v_3, double dbAna_v_4, double dbAna_v_5, double dbAna_v_6, double dbAna_v_7,
         double dbAna_v_8, double dbAna_v_9, double dbAna_v_10, double dbAna_v_11,
         double dbAna_v_12, int dbActualFermPercent, int dbFK_ifMix_ID, int dbIfMixID1, int dbIfMixID2, int dbRemotePcId, int dbRemoteComponentId, int dbActiveOnSilo, int dbPercentMix1, int dbPercentMix2, int dbPreviousBatchNo)
      {
         this.BatchNo = dbBatchNo;
         this.DeliveryDate = new DateTime();
         // The line before leaves the field at the zero DateTime, so adding the ticks gives the
         // absolute date they encode; for example, 0 ticks gives midnight on 1 January of year 1.
         // A tick count that falls outside the DateTime range makes AddTicks throw
         // ArgumentOutOfRangeException.
         this.DeliveryDate = deliveryDate.AddTicks(dbDeliveryDate);           
         this.SupplierName = dbSupplierName;  
         this.SupplierBatchNo = dbSupplierBatchNo;  
         this.Price = dbPrice;
         this.Amount = dbAmount;
         this.ScaleId = dbScaleId;
         this.SiloId = dbSiloId;
         this.Ana_v_1 = dbAna_v_1;
         this.Ana_v_2 = dbAna_v_2;
         this.Ana_v_3 = dbAna_v_3;
         this.Ana_v_4 = dbAna_v_4;
         this.Ana_v_5 = dbAna_v_5;
         this.Ana_v_6 = dbAna_v_6;
         this.Ana_v_7 = dbAna_v_7;
         this.Ana_v_8 = dbAna_v_8;
         this.Ana_v_9 = dbAna_v_9;
         this.Ana_v_10 = dbAna_v_10;
         this.Ana_v_11 = dbAna_v_11;
         this.Ana_v_12 = dbAna_v_12;
         this.ActualFermPercent = dbActualFermPercent;
         this.FK_ifMix_ID = dbFK_ifMix_ID;
         this.IfMixID1 = dbIfMixID1;
         this.IfMixID2 = dbIfMixID2;
         this.RemotePcId = dbRemotePcId;
         this.RemoteComponentId = dbRemoteComponentId;
         // Any non-zero integer, such as 1 or -1, counts as active, and only 0 means inactive.
         if (dbActiveOnSilo == 0)
            this.ActiveOnSilo = false;
         else
            this.ActiveOnSilo = true;
         this.PercentMix1 = dbPercentMix1;
         this.PercentMix2 = dbPercentMix2;

         this.PreviousBatchNo = dbPreviousBatchNo;
         
         this.BatchConsistOfHT = new Hashtable();
      }


      /// <summary>
      /// Leaves the other fields at their defaults or initialisers: numbers are 0, strings are
      /// empty, DeliveryDate is the zero DateTime and Status is 0.
      /// </summary>
      public Batch()
      {
         this.BatchConsistOfHT = new Hashtable();
      }

      /// <summary>
      /// This getter and setter pattern repeats for most numeric properties below. The setter
      /// rejects the value before storing it, and the getter checks again, so a value placed in the
      /// field without the setter still fails when read.
      /// </summary>
      public int BatchNo
      {//read and write
         get
         {
            if (this.batchNo < 0)
            {

               throw new DataValidatingException("\nBatchNo property less than 0.", "Batch_BatchNo");
            }

            return (this.batchNo);
         }

         set
         {
            // Zero is accepted and only negative numbers throw; for example, -1 throws with "Value
            // was -1." in the message.
            if (value < 0)   
            {

               throw new DataValidatingException("\nBatchNo set value less than 0. Value was " + value + ".", "Batch_BatchNo");
            }

            this.batchNo = value;
         }
      }

      public DateTime DeliveryDate
      {//read and write
         get
         {
            if (0 > this.deliveryDate.Hour || this.deliveryDate.Hour > 23 || 0 > this.deliveryDate.Minute || this.deliveryDate.Minute > 59)
            {

               throw new DataValidatingException("\nDeliveryDate property not a valid DateTime objekt.", "Batch_DeliveryDate");
            }

            return (this.deliveryDate);
         }

         set
         {
            if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59)
            {

               throw new DataValidatingException("\nDeliveryDate set value not a valid DateTime objekt.", "Batch_DeliveryDate");
            }

            this.deliveryDate = value;
         }
      }

      public string SupplierName
      {//write and read
         get
         {
            return (this.supplierName);
         }
         set
         {
            // Every single quote is removed before the value is stored, so "Smith's" becomes
            // "Smiths". A null value throws NullReferenceException from Replace.
            value = value.Replace("'", "");
            this.supplierName = value;
         }
      }

      public string SupplierBatchNo
      {//write and read
         get
         {
            return (this.supplierBatchNo);
         }
         set
         {
            // Uses the same quote stripping as SupplierName, so "A'12" is stored as "A12".
            value = value.Replace("'", "");
            this.supplierBatchNo = value;
         }
      }

      public double Price
      {//read and write
         get
         {
            if (0 > this.price || this.price > 999.99)
            {

               throw new DataValidatingException("\nPrice property not between 0 and 999,99.", "Batch_Price");
            }

            return (this.price);
         }

         set
         {
            // Both bounds are inclusive: 0 and 999.99 pass, while 1000 or -0.01 throw.
            if (0 > value || value > 999.99)   
            {

               throw new DataValidatingException("\nPrice set value not between 0 and 999,99. Value was " + value + ".", "Batch_Price");
            }

            this.price = value;
         }
      }

      public double Amount
      {//read and write
         get
         {
            if (-10000 > this.amount || this.amount > 99999999.999)
            {

               throw new DataValidatingException("\nAmount property not between -10000 and 99.999.999,999.", "Batch_Amount");
            }

            return (this.amount);
         }

         set
         {
            // Unlike the other ranges, this one admits negative values down to -10000; for
            // example, -500 is stored, while -10000.5 throws.
            if (-10000 > value || value > 99999999.999)   
            {

               throw new DataValidatingException("\nAmount set value not between -10000 and 99.999.999,999. Value was " + value + ".", "Batch_Amount");
            }

            this.amount = value;
         }
      }

      public int ScaleId
      {//read and write
         get
         {
            if (0 > this.scaleId || this.scaleId > 5)
            {

               throw new DataValidatingException("\nScaleId property not between 0 and 5.", "Batch_ScaleId");
            }

            return (this.scaleId);
         }

         set
         {
            // Six values are accepted, 0 through 5, so 6 throws.
            if (0 > value || value > 5)   
            {

               throw new DataValidatingException("\nScaleId set value not between 0 and 5. Value was " + value + ".", "Batch_ScaleId");
            }

            this.scaleId = value;
         }
      }

      public int SiloId
      {//read and write
         get
         {
            if (0 > this.siloId || this.siloId > 199)
            {

               throw new DataValidatingException("\nSiloId property not between 0 and 199.", "Batch_SiloId");
            }

            return (this.siloId);
         }

         set
         {
            // Accepts 0 through 199 inclusive, so 200 throws.
            if (0 > value || value > 199)   
            {

               throw new DataValidatingException("\nSiloId set value not between 0 and 199. Value was " + value + ".", "Batch_SiloId");
            }

            this.siloId = value;
         }
      }

      public double Ana_v_1
      {//read and write
         get
         {
            if (0 > this.ana_v_1 || this.ana_v_1 > 99999.99)
            {

               throw new DataValidatingException("\nAna_v_1 property not between 0 and 99.999,99.", "Batch_Ana_v_1");
            }

            return (this.ana_v_1);
         }

         set
         {
            // Ana_v_1 and Ana_v_2 share the widest analysis range, 0 to 99999.99.
            if (0 > value || value > 99999.99)   
            {

               throw new DataValidatingException("\nAna_v_1 set value not between 0 and 99.999,99. Value was " + value + ".", "Batch_Ana_v_1");
            }

            this.ana_v_1 = value;
         }
      }

      public double Ana_v_2
      {//read and write
         get
         {
            if (0 > this.ana_v_2 || this.ana_v_2 > 99999.99)
            {

               throw new DataValidatingException("\nAna_v_2 property not between 0 and 99.999,99.", "Batch_Ana_v_2");
            }

            return (this.ana_v_2);
         }

         set
         {
            if (0 > value || value > 99999.99)   
            {

               throw new DataValidatingException("\nAna_v_2 set value not between 0 and 99.999,99. Value was " + value + ".", "Batch_Ana_v_2");
            }

            this.ana_v_2 = value;
         }
      }

      public double Ana_v_3
      {//read and write
         get
         {
            if (0 > this.ana_v_3 || this.ana_v_3 > 99.9)
            {

               throw new DataValidatingException("\nAna_v_3 property not between 0 and 99,9.", "Batch_Ana_v_3");
            }

            return (this.ana_v_3);
         }

         set
         {
            // Ana_v_3 to Ana_v_5 use the narrow range 0 to 99.9, so 100 throws here, while the
            // same value passes for Ana_v_6 to Ana_v_12.
            if (0 > value || value > 99.9)   
            {

               throw new DataValidatingException("\nAna_v_3 set value not between 0 and 99,9. Value was " + value + ".", "Batch_Ana_v_3");
            }

            this.ana_v_3 = value;
         }
      }

      public double Ana_v_4
      {//read and write
         get
         {
            if (0 > this.ana_v_4 || this.ana_v_4 > 99.9)
            {

               throw new DataValidatingException("\nAna_v_4 property not between 0 and 99,9.", "Batch_Ana_v_4");
            }

            return (this.ana_v_4);
         }

         set
         {
            if (0 > value || value > 99.9)   
            {

               throw new DataValidatingException("\nAna_v_4 set value not between 0 and 99,9. Value was " + value + ".", "Batch_Ana_v_4");
            }

            this.ana_v_4 = value;
         }
      }

      public double Ana_v_5
      {//read and write
         get
         {
            if (0 > this.ana_v_5 || this.ana_v_5 > 99.9)
            {

               throw new DataValidatingException("\nAna_v_5 property not between 0 and 99,9.", "Batch_Ana_v_5");
            }

            return (this.ana_v_5);
         }

         set
         {
            if (0 > value || value > 99.9)   
            {

               throw new DataValidatingException("\nAna_v_5 set value not between 0 and 99,9. Value was " + value + ".", "Batch_Ana_v_5");
            }

            this.ana_v_5 = value;
         }
      }

      public double Ana_v_6
      {//read and write
         get
         {
            if (0 > this.ana_v_6 || this.ana_v_6 > 999.9)
            {

               throw new DataValidatingException("\nAna_v_6 property not between 0 and 999,9.", "Batch_Ana_v_6");
            }

            return (this.ana_v_6);
         }

         set
         {
            // Ana_v_6 through Ana_v_12 all use the range 0 to 999.9. Each bound appears in both
            // the getter and the setter of every one of them, so changing a bound means changing
            // both places in each property.
            if (0 > value || value > 999.9)   
            {

               throw new DataValidatingException("\nAna_v_6 set value not between 0 and 999,9. Value was " + value + ".", "Batch_Ana_v_6");
            }

            this.ana_v_6 = value;
         }
      }

      public double Ana_v_7
      {//read and write
         get
         {
            if (0 > this.ana_v_7 || this.ana_v_7 > 999.9)
            {

               throw new DataValidatingException("\nAna_v_7 property not between 0 and 999,9.", "Batch_Ana_v_7");
            }

            return (this.ana_v_7);
         }

         set
         {
            if (0 > value || value > 999.9)   
            {

               throw new DataValidatingException("\nAna_v_7 set value not between 0 and 999,9. Value was " + value + ".", "Batch_Ana_v_7");
            }

            this.ana_v_7 = value;
         }
      }

      public double Ana_v_8
      {//read and write
         get
         {
            if (0 > this.ana_v_8 || this.ana_v_8 > 999.9)
            {

               throw new DataValidatingException("\nAna_v_8 property not between 0 and 999,9.", "Batch_Ana_v_8");
            }

            return (this.ana_v_8);
         }

         set
         {
            if (0 > value || value > 999.9)   
            {

               throw new DataValidatingException("\nAna_v_8 set value not between 0 and 999,9. Value was " + value + ".", "Batch_Ana_v_8");
            }

            this.ana_v_8 = value;
         }
      }

      public double Ana_v_9
      {//read and write
         get
         {
            if (0 > this.ana_v_9 || this.ana_v_9 > 999.9)
            {

               throw new DataValidatingException("\nAna_v_9 property not between 0 and 999,9.", "Batch_Ana_v_9");
            }

            return (this.ana_v_9);
         }

         set
         {
            if (0 > value || value > 999.9)   
            {

               throw new DataValidatingException("\nAna_v_9 set value not between 0 and 999,9. Value was " + value + ".", "Batch_Ana_v_9");
            }

            this.ana_v_9 = value;
         }
      }

      public double Ana_v_10
      {//read and write
         get
         {
            if (0 > this.ana_v_10 || this.ana_v_10 > 999.9)
            {

               throw new DataValidatingException("\nAna_v_10 property not between 0 and 999,9.", "Batch_Ana_v_10");
            }

            return (this.ana_v_10);
         }

         set
         {
            if (0 > value || value > 999.9)   
            {

               throw new DataValidatingException("\nAna_v_10 set value not between 0 and 999,9. Value was " + value + ".", "Batch_Ana_v_10");
            }

            this.ana_v_10 = value;
         }
      }

      public double Ana_v_11
      {//read and write
         get
         {
            if (0 > this.ana_v_11 || this.ana_v_11 > 999.9)
            {

               throw new DataValidatingException("\nAna_v_11 property not between 0 and 999,9.", "Batch_Ana_v_11");
            }

            return (this.ana_v_11);
         }

         set
         {
            if (0 > value || value > 999.9)   
            {

               throw new DataValidatingException("\nAna_v_11 set value not between 0 and 999,9. Value was " + value + ".", "Batch_Ana_v_11");
            }

            this.ana_v_11 = value;
         }
      }

      public double Ana_v_12
      {//read and write
         get
         {
            if (0 > this.ana_v_12 || this.ana_v_12 > 999.9)
            {

               throw new DataValidatingException("\nAna_v_12 property not between 0 and 999,9.", "Batch_Ana_v_12");
            }

            return (this.ana_v_12);
         }

         set
         {
            if (0 > value || value > 999.9)   
            {

               throw new DataValidatingException("\nAna_v_12 set value not between 0 and 999,9. Value was " + value + ".", "Batch_Ana_v_12");
            }

            this.ana_v_12 = value;
         }
      }

      public int ActualFermPercent
      {//read and write
         get
         {
            if (0 > this.actualFermPercent || this.actualFermPercent > 100)
            {

               throw new DataValidatingException("\nActualFermPercent property not between 0 and 100.", "Batch_ActualFermPercent");
            }

            return (this.actualFermPercent);
         }

         set
         {
            // Accepts a whole percent from 0 to 100 inclusive.
            if (0 > value || value > 100)   
            {

               throw new DataValidatingException("\nActualFermPercent set value not between 0 and 100. Value was " + value + ".", "Batch_ActualFermPercent");
            }

            this.actualFermPercent = value;
         }
      }

      public int FK_ifMix_ID
      {//read and write
         get
         {
            if (0 > this.fK_ifMix_ID || this.fK_ifMix_ID > 99)
            {

               throw new DataValidatingException("\nFK_ifMix_ID property not between 0 and 99.", "Batch_FK_ifMix_ID");
            }

            return (this.fK_ifMix_ID);
         }

         set
         {
            // This mix id and IfMixID1 and IfMixID2 are all limited to two digits, 0 to 99.
            if (0 > value || value > 99)   
            {

               throw new DataValidatingException("\nFK_ifMix_ID set value not between 0 and 99. Value was " + value + ".", "Batch_FK_ifMix_ID");
            }

            this.fK_ifMix_ID = value;
         }
      }

      public int IfMixID1
      {//read and write
         get
         {
            if (0 > this.ifMixID1 || this.ifMixID1 > 99)
            {

               throw new DataValidatingException("\nIfMixID1 property not between 0 and 99.", "Batch_IfMixID1");
            }

            return (this.ifMixID1);
         }

         set
         {
            if (0 > value || value > 99)   
            {

               throw new DataValidatingException("\nIfMixID1 set value not between 0 and 99. Value was " + value + ".", "Batch_IfMixID1");
            }

            this.ifMixID1 = value;
         }
      }

      public int IfMixID2
      {//read and write
         get
         {
            if (0 > this.ifMixID2 || this.ifMixID2 > 99)
            {

               throw new DataValidatingException("\nIfMixID2 property not between 0 and 99.", "Batch_IfMixID2");
            }

            return (this.ifMixID2);
         }

         set
         {
            if (0 > value || value > 99)   
            {

               throw new DataValidatingException("\nIfMixID2 set value not between 0 and 99. Value was " + value + ".", "Batch_IfMixID2");
            }

            this.ifMixID2 = value;
         }
      }



      /// <summary>
      /// Has no range check, so any double, including a negative one, is stored and read back
      /// without error.
      /// </summary>
      public double SumKg
      {//read and write
         get
         {
            return (this.sumKg);
         }

         set
         {
            this.sumKg = value;
         }
      }

      /// <summary>
      /// Returns the live table, not a copy, so callers that add or remove entries change this
      /// batch directly. Assigning null is accepted; clone then catches the resulting exception and
      /// returns a copy with an empty table.
      /// </summary>
      public Hashtable BatchConsistOfHT
      {//read and write
         get
         {
            return batchConsistOfHT;
         }
         set
         {
            batchConsistOfHT = value;
         }
      }



      public int RemotePcId
      {//read and write
         get
         {
            if (0 > this.remotePcId || this.remotePcId > 199)
            {

               throw new DataValidatingException("\nRemotePcId property not between 0 and 199.", "Batch_RemotePcId");
            }

            return (this.remotePcId);
         }

         set
         {
            // Uses the same 0 to 199 range as SiloId.
            if (0 > value || value > 199)   
            {

               throw new DataValidatingException("\nRemotePcId set value not between 0 and 199. Value was " + value + ".", "Batch_RemotePcId");
            }

            this.remotePcId = value;
         }
      }

      public int RemoteComponentId
      {//read and write
         get
         {
            if (0 > this.remoteComponentId || this.remoteComponentId > 99)
            {

               throw new DataValidatingException("\nRemoteComponentId property not between 0 and 99.", "Batch_RemoteComponentId");
            }

            return (this.remoteComponentId);
         }

         set
         {
            // Accepts 0 to 99, the same two-digit limit as the mix ids.
            if (0 > value || value > 99)   
            {

               throw new DataValidatingException("\nRemoteComponentId set value not between 0 and 99. Value was " + value + ".", "Batch_RemoteComponentId");
            }

            this.remoteComponentId = value;
         }
      }

      /// <summary>
      /// Stored as a plain bool; the tick-based constructor is the only place that converts it from
      /// a number.
      /// </summary>
      public bool ActiveOnSilo
      {//read and write
         get
         {
            return (this.activeOnSilo);
         }

         set
         {
            this.activeOnSilo = value;
         }
      }

      public int PercentMix1
      {//read and write
         get
         {
            if (0 > this.percentMix1 || this.percentMix1 > 100)
            {

               throw new DataValidatingException("\nPercentMix1 property not between 0 and 100.", "Batch_PercentMix1");
            }

            return (this.percentMix1);
         }

         set
         {
            // Each percentage is checked on its own, and nothing requires PercentMix1 and
            // PercentMix2 to add up to 100, so 70 and 70 both pass.
            if (0 > value || value > 100)   
            {

               throw new DataValidatingException("\nPercentMix1 set value not between 0 and 100. Value was " + value + ".", "Batch_PercentMix1");
            }

            this.percentMix1 = value;
         }
      }

      public int PercentMix2
      {//read and write
         get
         {
            if (0 > this.percentMix2 || this.percentMix2 > 100)
            {

               throw new DataValidatingException("\nPercentMix2 property not between 0 and 100.", "Batch_PercentMix2");
            }

            return (this.percentMix2);
         }

         set
         {
            if (0 > value || value > 100)   
            {

               throw new DataValidatingException("\nPercentMix2 set value not between 0 and 100. Value was " + value + ".", "Batch_PercentMix2");
            }

            this.percentMix2 = value;
         }
      }

      //Status
      // 0 = not allocated;
      // 1 = preallocated;
      // 2 = allocated
      // 3 = predisallocated
      // ...;
      // 10 = in parsing;
      // 11 = in queue;
      // 12 = in redo;
      // 20 = in back;
      // 21 = in back with no forth;
      // 80 = timed out;
      // 81 = in parse error;
      // 91 = in queue error;
      // 92 = in redo error;
      // 100 = used;
      // 110 = used but redo;
      // 200 = meta line active;   
      // 201 = meta line finished  
      public int Status
      {
         get
         {
            return status;
         }
         // Any integer is accepted, including codes that are not in the list above.
         set
         {
            status = value;
         }
      }

      public int PreviousBatchNo
      {
         //read and write
         get
         {            
            return this.previousBatchNo;
         }
         set
         {
            this.previousBatchNo = value;
         }
      }

      //Compare(IComparer implementation):
      //  Precondition: (x and y are Objects.)
      public int Compare(Object x, Object y)
      {
         // Orders batches by ascending BatchNo; for example, 3 against 7 gives a negative result
         // and equal numbers give 0. A non-Batch argument throws InvalidCastException, a null one
         // throws NullReferenceException, and the BatchNo getter throws DataValidatingException if
         // a stored number is negative.
         return (((Batch)x).BatchNo.CompareTo(((Batch)y).BatchNo));
      }  //int Compare(Object x, Object y)

      public Batch clone()
      {
         // Reads every value through the validating getters and passes it to the full constructor,
         // which validates again. A batch holding an out-of-range value therefore fails here with
         // DataValidatingException before any child is copied. SumKg and Status carry over because
         // this constructor takes them.
         Batch batch = new Batch(this.BatchNo, this.DeliveryDate, this.SupplierName, this.SupplierBatchNo, this.Price, this.Amount, this.ScaleId, this.SiloId,
            this.Ana_v_1, this.Ana_v_2, this.Ana_v_3, this.Ana_v_4, this.Ana_v_5, this.Ana_v_6, this.Ana_v_7, this.Ana_v_8, this.Ana_v_9, this.Ana_v_10,
            this.Ana_v_11, this.Ana_v_12, this.ActualFermPercent, this.FK_ifMix_ID, this.SumKg, this.IfMixID1, this.IfMixID2, this.RemotePcId, this.RemoteComponentId, this.ActiveOnSilo,
            this.PercentMix1, this.PercentMix2, this.Status,this.PreviousBatchNo);
         // Any exception while copying children stops the loop without being reported; examples
         // are a value that is not a BatchConsistOf, or two child clones that report the same Id.
         // The copy keeps the children added up to that point.
         try
         {
            IDictionaryEnumerator myEnumerator = this.BatchConsistOfHT.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
               BatchConsistOf batchConsOf = (BatchConsistOf)myEnumerator.Value;

               //use clone !!
               BatchConsistOf clBatchConsOf = batchConsOf.clone();

               // The copy is keyed by each clone's own Id rather than by the original key.
               batch.BatchConsistOfHT.Add(clBatchConsOf.Id, clBatchConsOf);
            }

         }
         catch (Exception ex)
         {
         }
         return batch;
      }


      public override string ToString()
      {
         // Builds the text from the validating getters, so it can throw DataValidatingException.
         // Status and the child table are not included.
         return "Batchs values are: BatchNo = " + this.BatchNo + ", DeliveryDate = " +
            this.DeliveryDate + ", SupplierName = " + this.SupplierName + ", SupplierBatchNo = " + this.SupplierBatchNo + ", Price = " + this.Price + ", Amount = "
            + this.Amount + ", ScaleId = " + this.ScaleId + ", SiloId = " + this.SiloId + ", Ana_v_1 = " + this.Ana_v_1 + ", Ana_v_2 = " + this.Ana_v_2 + ", Ana_v_3 = " + this.Ana_v_3
            + ", Ana_v_4 = " + this.Ana_v_4 + ", Ana_v_5 = " + this.Ana_v_5 + ", Ana_v_6 = " + this.Ana_v_6 + ", Ana_v_7 = " + this.Ana_v_7 + ", Ana_v_8 = " + this.Ana_v_8
            + ", Ana_v_9 = " + this.Ana_v_9 + ", Ana_v_10 = " + this.Ana_v_10 + ", Ana_v_11 = " + this.Ana_v_11 + ", Ana_v_12 = " + this.Ana_v_12 + ", ActualFermPercent = "
            + this.ActualFermPercent + ", FK_ifMix_ID = " + this.FK_ifMix_ID + ", SumKg = " + this.SumKg + ", IfMixID1 = " + this.IfMixID1 + ", IfMixID2 = " + this.IfMixID2 + ", RemotePcId = "
            + this.RemotePcId + ", RemoteComponentId = " + this.RemoteComponentId + ", ActiveOnSilo = " + this.ActiveOnSilo + ", PercentMix1 = "
            + this.PercentMix1 + ", PercentMix2 = " + this.PercentMix2 + ", PreviousBatchNo = " + this.PreviousBatchNo;
      }

      #region ISerializable Members

      /// <summary>
      /// Field initialisers run before this body, so supplierName and supplierBatchNo start empty
      /// and status starts at 0 before SerializationHelper fills the instance. This constructor
      /// does not create the child table itself.
      /// </summary>
      public Batch(SerializationInfo info, StreamingContext context)
      {
         SerializationHelper.deserializeObject(info, this);
      }

      /// <summary>
      /// Passes the whole instance to SerializationHelper, which decides what is written into info.
      /// </summary>
      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         SerializationHelper.serializeObject(info, this);
      }

      #endregion
   }


   /// <summary>
   /// Holds one background-refill setting: an id, a time, a section range, a maximum time and a
   /// refill type. It does no validation; beyond storage, its job is to notify an owning list
   /// whenever a property is assigned.
   /// </summary>
   [Serializable()]
   public class BackgroundRefillParams : ISerializable
   {
      //Order in attribute definitions must be preserved!!!

      private int id;
      private DateTime time;
      private int sectionFrom;
      private int sectionTo;
      private int maxTime;

      /// <summary>
      /// Public, and left null by every constructor here; while it is null, setters only store
      /// their value. InvokeListChanged casts it to BackgroundRefillParamsList_Adv, so any other
      /// IList implementation throws InvalidCastException on the first property change.
      /// </summary>
      [NonSerialized] public IList m_list;

      // Contructor
      public BackgroundRefillParams(int id, Int64 dbTime, int sectionFrom, int sectionTo, int maxTime, int dbBackgroundRefillType)
      {
         // m_list is still null during construction, so these assignments raise no list events.
         this.Id = id;
         // The tick count becomes an absolute DateTime; a value below 0 or above the DateTime
         // maximum throws ArgumentOutOfRangeException.
         this.Time = new DateTime(dbTime);
         this.SectionFrom = sectionFrom;
         this.SectionTo = sectionTo;
         this.MaxTime = maxTime;
         // The integer is cast without a check, so a number that matches no BACKGROUND_REFILL_TYPE
         // member is stored as it is.
         this.BackgroundRefillType = (BACKGROUND_REFILL_TYPE)dbBackgroundRefillType;
      }

      //Contructor
      public BackgroundRefillParams(int id, DateTime time, int sectionFrom, int sectionTo, int maxTime, BACKGROUND_REFILL_TYPE backgroundRefillType)
      {
         this.Id = id;
         this.Time = time;
         this.SectionFrom = sectionFrom;
         this.SectionTo = sectionTo;
         this.MaxTime = maxTime;
         this.BackgroundRefillType = backgroundRefillType; ;
      }

      /// <summary>
      /// Leaves the numbers at 0, Time at the zero DateTime, and the refill type at SECTION_FEEDING
      /// from its initialiser.
      /// </summary>
      public BackgroundRefillParams()
      {
      }

      public DateTime Time
      {
         get
         {
            return time;
         }
         set
         {
            time = value;
            // The event carries this item's position from IndexOf; if the item is not in m_list,
            // the IList convention gives -1, and that index is passed on. The event fires even
            // when the new value equals the old one.
            if (m_list != null) InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
         }
      }
      //end public DateTime Time

      public int SectionFrom
      {
         get
         {
            return sectionFrom;
         }
         set
         {
            sectionFrom = value;
            if (m_list != null) InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
         }
      }
      //end public int SectionFrom

      public int SectionTo
      {
         get
         {
            return sectionTo;
         }
         set
         {
            sectionTo = value;
            if (m_list != null) InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
         }
      }
      //end public int SectionTo

      public int MaxTime
      {
         get
         {
            return maxTime;
         }
         set
         {
            maxTime = value;
            if (m_list != null) InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
         }
      }
      //end public int MaxTime

      public int Id
      {
         //read and write
         get
         {
            return (this.id);
         }

         set
         {
            this.id = value;
            if (m_list != null) InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
         }
      }
      //end public int Id

      private BACKGROUND_REFILL_TYPE backgroundRefillType = BACKGROUND_REFILL_TYPE.SECTION_FEEDING;
      //read and write
      public BACKGROUND_REFILL_TYPE BackgroundRefillType
      {
         get
         {
            return backgroundRefillType;
         }
         set
         {
            backgroundRefillType = value;
            if (m_list != null) InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
         }
      }


      public string PrimaryKey
      {
         get
         {
            // Joining the id with an empty string turns it into text, so 42 becomes "42". The
            // setter discards its value, so the key changes only through Id.
            return (this.id + "");
         }
         set
         {

         }
      }
      //end string PrimaryKey

      public BackgroundRefillParams clone()
      {
         // The copy is made through the typed constructor, so it has no m_list and raises no list
         // events until something assigns one.
         return new BackgroundRefillParams(this.Id, this.Time, this.SectionFrom, this.SectionTo, this.MaxTime, this.BackgroundRefillType);
      }

      #region ISerializable Members

      public BackgroundRefillParams(SerializationInfo info, StreamingContext context)
      {
         // Field initialisers run first, so backgroundRefillType is SECTION_FEEDING before
         // SerializationHelper fills the instance. m_list stays null here.
         SerializationHelper.deserializeObject(info, this);
      }

      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         SerializationHelper.serializeObject(info, this);
      }

      #endregion

      /// <summary>
      /// Protected and virtual, so a subclass can change how changes are reported. The null check
      /// repeats the setters' guard for direct calls.
      /// </summary>
      protected virtual void InvokeListChanged(ListChangedEventArgs e)
      {
         if (m_list != null)
         {
            ((BackgroundRefillParamsList_Adv)m_list).InvokeOnListChanged(e);
         }
      }
   }
}
