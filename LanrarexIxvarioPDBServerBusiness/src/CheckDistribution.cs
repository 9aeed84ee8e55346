/*
 * Holds the settings of one program line that checks distribution: a minimum percent of daily
 * quantity, a pen range from FromPen to ToPen, and where an error is reported. The three
 * constructors fill the inherited ProgramLine fields and then these settings, always through the
 * property setters, so each value is range-checked when stored and again on every read. clone
 * copies by reading every property and passing it to the typed constructor. Serialization in both
 * directions is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class CheckDistribution : ProgramLine, ISerializable
    {
        #region Private variables

        /// <summary>
        /// The defaults of 0 lie inside every checked range, so a line built by the parameterless
        /// constructor reads back without throwing.
        /// </summary>
        private int minimumPercentOfDailyQuantity = 0; //0-100
        private int fromPen = 0; //0-999
        private int toPen = 0; //0-999
        /// <summary>
        /// EVENT is a named member, so Enum.IsDefined accepts it and the default passes the getter
        /// check.
        /// </summary>
        private CHECK_DISTRIBUTION_ERROR_SHOWN_AT errorReportType = CHECK_DISTRIBUTION_ERROR_SHOWN_AT.EVENT; //enum

        #endregion

        #region Constructors

        public CheckDistribution() { }

        /// <summary>
        /// Used to create CheckDistribution object during Data access. Some conversion must be made from integer to appropriate enum.
        /// </summary>
        public CheckDistribution(int id, int type, int stepNumber, int scaleId,
            int fK_ProgramProcess_Number, int isActive, int minimumPercentOfDailyQuantity,
            int fromPen, int toPen, int errorReportType)
        {
            // Data-access constructor: raw integers are cast to ProgramLineType and
            // CHECK_DISTRIBUTION_ERROR_SHOWN_AT. A cast never fails, but the ErrorReportType
            // setter then rejects any integer with no named member by throwing
            // DataValidatingException.
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;

            // Assigning through the properties, not the fields, makes each value pass its range
            // check; a percent of 150 or a pen of 1000 throws here, and no object is returned.
            this.MinimumPercentOfDailyQuantity = minimumPercentOfDailyQuantity;
            this.FromPen = fromPen;
            this.ToPen = toPen;
            this.ErrorReportType = (CHECK_DISTRIBUTION_ERROR_SHOWN_AT)errorReportType;
        }

        public CheckDistribution(int id, ProgramLineType type, int stepNumber, int scaleId,
            int fK_ProgramProcess_Number, int isActive, int minimumPercentOfDailyQuantity,
            int fromPen, int toPen, CHECK_DISTRIBUTION_ERROR_SHOWN_AT errorReportType)
        {
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;

            this.MinimumPercentOfDailyQuantity = minimumPercentOfDailyQuantity;
            this.FromPen = fromPen;
            this.ToPen = toPen;
            this.ErrorReportType = errorReportType;
        }

        /// <summary>
        /// Same as the typed constructor except that Id is not assigned, so it keeps whatever
        /// ProgramLine gives it.
        /// </summary>
        public CheckDistribution(ProgramLineType type, int stepNumber, int scaleId,
            int fK_ProgramProcess_Number, int isActive, int minimumPercentOfDailyQuantity,
            int fromPen, int toPen, CHECK_DISTRIBUTION_ERROR_SHOWN_AT errorReportType)
        {
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;

            this.MinimumPercentOfDailyQuantity = minimumPercentOfDailyQuantity;
            this.FromPen = fromPen;
            this.ToPen = toPen;
            this.ErrorReportType = errorReportType;
        }

        #endregion

        #region Public properties

        /// <exception cref="DataValidatingException">The value is not between 0 and 100.</exception>
        public int MinimumPercentOfDailyQuantity
        {
            get
            {
                // The getter re-checks the stored field rather than trusting the setter, so a
                // value that reached the field another way throws on read; 0 and 100 both pass.
                if (0 > this.minimumPercentOfDailyQuantity || this.minimumPercentOfDailyQuantity > 100)
                    throw new DataValidatingException("\nMinimumPercentOfDailyQuantity property not between 0 and 100.", "CheckDistribution_MinimumPercentOfDailyQuantity");
                return this.minimumPercentOfDailyQuantity;
            }
            set
            {
                // The bounds are inclusive: 100 is stored, while 101 or -1 throws with the
                // rejected value in the message.
                if (0 > value || value > 100)
                    throw new DataValidatingException("\nMinimumPercentOfDailyQuantity set value not between 0 and 100. Value was " + value + ".", "CheckDistribution_MinimumPercentOfDailyQuantity");
                this.minimumPercentOfDailyQuantity = value;
            }
        }

        /// <exception cref="DataValidatingException">The value is not between 0 and 999.</exception>
        public int FromPen
        {
            // Read and write use the same inclusive range of 0 to 999, so 999 is stored and 1000
            // throws.
            get
            {
                if (0 > this.fromPen || this.fromPen > 999)
                    throw new DataValidatingException("\nFromPen property not between 0 and 999.", "CheckDistribution_FromPen");
                return this.fromPen;
            }
            set
            {
                if (0 > value || value > 999)
                    throw new DataValidatingException("\nFromPen set value not between 0 and 999. Value was " + value + ".", "CheckDistribution_FromPen");
                this.fromPen = value;
            }
        }

        /// <exception cref="DataValidatingException">The value is not between 0 and 999.</exception>
        public int ToPen
        {
            get
            {
                // Each bound is checked only on its own, and nothing compares ToPen with FromPen,
                // so FromPen 500 with ToPen 10 is accepted.
                if (0 > this.toPen || this.toPen > 999)
                    throw new DataValidatingException("\nToPen property not between 0 and 999.", "CheckDistribution_ToPen");
                return this.toPen;
            }
            set
            {
                if (0 > value || value > 999)
                    throw new DataValidatingException("\nToPen set value not between 0 and 999. Value was " + value + ".", "CheckDistribution_ToPen");
                this.toPen = value;
            }
        }

        /// <exception cref="DataValidatingException">The value is not a valid enum.</exception>
        public CHECK_DISTRIBUTION_ERROR_SHOWN_AT ErrorReportType
        {
            get
            {
                // Enum.IsDefined accepts only values equal to a named member, so an integer cast
                // in by the data-access constructor that matches none fails here.
                if (!Enum.IsDefined(typeof(CHECK_DISTRIBUTION_ERROR_SHOWN_AT), this.errorReportType))
                    throw new DataValidatingException("\nErrorReportType property not a valid enum.", "CheckDistribution_ErrorReportType");
                return this.errorReportType;
            }
            set
            {
                if (!Enum.IsDefined(typeof(CHECK_DISTRIBUTION_ERROR_SHOWN_AT), value))
                    throw new DataValidatingException("\nErrorReportType set value not a valid enum. Value was " + value + ".", "CheckDistribution_ErrorReportType");
                this.errorReportType = value;
            }
        }		
		
		#endregion
        
        /// <summary>
        /// Each argument is read through a getter and written through a setter of the new object,
        /// so cloning an instance that holds an out-of-range field throws instead of copying it.
        /// </summary>
        public override ProgramLine clone()
        {
            return new CheckDistribution(
                this.Id,
                this.Type,
                this.StepNumber,
                this.ScaleId,
                this.FK_ProgramProcess_Number,
                this.IsActive,
                this.MinimumPercentOfDailyQuantity,
                this.FromPen,
                this.ToPen,
                this.ErrorReportType);
        }

        #region ISerializable Members

        public CheckDistribution(SerializationInfo info, StreamingContext context)
        {
            // Restoring the fields is left to SerializationHelper; this constructor assigns
            // nothing itself.
            SerializationHelper.deserializeObject(info, this);
        }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing the fields is likewise left to SerializationHelper, as the counterpart of
            // the deserializing constructor.
            SerializationHelper.serializeObject(info, this);
        }

        #endregion

        #endregion
    }
}
