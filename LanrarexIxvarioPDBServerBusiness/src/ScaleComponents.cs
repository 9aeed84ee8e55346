/*
 * Describes one component of a scale: an id, a SCALE_DESCRIPTION and a SCALE_COMPONENT_TYPE, an
 * optional link to a LogicIO row, and the owning scale. Every property checks its range or enum
 * membership in both setter and getter. When a check fails it throws DataValidatingException
 * naming the property, so the constructors and clone fail as soon as one value is out of bounds.
 * Unlike the program lines it does not derive from ProgramLine, and its clone returns
 * ScaleComponents directly. Serialization in both directions is delegated to SerializationHelper.
 */
using System;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable()]
    public class ScaleComponents : ISerializable
    {
        private int id;
        private SCALE_DESCRIPTION description;
        private SCALE_COMPONENT_TYPE type;
        private int fK_LogicIO_ID;
        private int fK_Scale_ID;

        public ScaleComponents(int dbId, SCALE_DESCRIPTION dbDescription, SCALE_COMPONENT_TYPE dbType, int dbFK_LogicIO_ID, int dbFK_Scale_ID)
        {
            this.Id = dbId;
            this.Description = dbDescription;
            this.Type = dbType;
            this.FK_LogicIO_ID = dbFK_LogicIO_ID;
            this.FK_Scale_ID = dbFK_Scale_ID;
        }

        // Version with int for Description and Type
        public ScaleComponents(int dbId, int dbDescription, int dbType, int dbFK_LogicIO_ID, int dbFK_Scale_ID)
        {
            this.Id = dbId;
            this.Description = (SCALE_DESCRIPTION)dbDescription;
            this.Type = (SCALE_COMPONENT_TYPE)dbType;
            this.FK_LogicIO_ID = dbFK_LogicIO_ID;
            this.FK_Scale_ID = dbFK_Scale_ID;
        }

        /// <summary>
        /// Leaves all fields at 0; the three int properties accept 0, but Description and Type can
        /// be read back only if their enums define a member with value 0.
        /// </summary>
        public ScaleComponents()
        {
        }

		/// <summary>
		/// This is primary key and identity - Int
		/// </summary>
		public int Id
        {
            get
            {
                // Inclusive range: 0 and 2000 pass, while -1 and 2001 throw.
                if (!(0 <= id && id <= 2000))
                    throw new DataValidatingException("\nId property not between 0 and 2.000.", "ScaleComponents_Id");
                return id;
            }
            set
            {
                if (!(0 <= value && value <= 2000))
                    throw new DataValidatingException("\nId set value not between 0 and 2.000." +
                           " Value was " + value + ".", "ScaleComponents_Id");
                id = value;
            }
        }

		 /// <summary>
         /// Property of type SCALE_DESCRIPTION
         /// </summary>
        public SCALE_DESCRIPTION Description
        {
            get
            {
                if (!Enum.IsDefined(typeof(SCALE_DESCRIPTION), description))
                    throw new DataValidatingException("\nDescription property not a valid enum.", "ScaleComponents_Description");
                return description;
            }
            set
            {
                // Enum.IsDefined compares the underlying value, so a cast from an int that names
                // no member is rejected.
                if (!Enum.IsDefined(typeof(SCALE_DESCRIPTION), value))
                    throw new DataValidatingException("\nDescription set value not a valid enum." +
                           " Value was " + value + ".", "ScaleComponents_Description");
                description = value;
            }
        }

		/// <summary>
        /// Property of type SCALE_COMPONENT_TYPE
        /// </summary>
        public SCALE_COMPONENT_TYPE Type
        {
            get
            {
                if (!Enum.IsDefined(typeof(SCALE_COMPONENT_TYPE), type))
                    throw new DataValidatingException("\nType property not a valid enum.", "ScaleComponents_Type");
                return type;
            }
            set
            {
                if (!Enum.IsDefined(typeof(SCALE_COMPONENT_TYPE), value))
                    throw new DataValidatingException("\nType set value not a valid enum." +
                           " Value was " + value + ".", "ScaleComponents_Type");
                type = value;
            }
        }

		/// <summary>
        /// If no LogicIO connected to Scale Component, then it has the value 0, otherwise LogicIO foreign key - Int
        /// </summary>
        public int FK_LogicIO_ID
        {
            get
            {
                // && binds tighter than ||, so this reads as "within 10000 to 50000 inclusive, or
                // exactly 0". For example, 0, 10000 and 50000 pass, while 1 through 9999 and 50001
                // throw.
                if (!(10000 <= fK_LogicIO_ID && fK_LogicIO_ID <= 50000 || fK_LogicIO_ID == 0))
                    throw new DataValidatingException("\nFK_LogicIO_ID property not 0 or between 10.000 and 50.000.", "ScaleComponents_FK_LogicIO_ID");
                return fK_LogicIO_ID;
            }
            set
            {
                if (!(10000 <= value && value <= 50000 || value == 0))
                    throw new DataValidatingException("\nFK_LogicIO_ID set value not 0 or between 10.000 and 50.000." +
                           " Value was " + value + ".", "ScaleComponents_FK_LogicIO_ID");
                fK_LogicIO_ID = value;
            }
        }

		/// <summary>
        /// Foreign key to Scale - Int
        /// </summary>
        public int FK_Scale_ID
        {
            get
            {
                // Inclusive bounds, so 0 through 5 are accepted and 6 is rejected.
                if (!(0 <= fK_Scale_ID && fK_Scale_ID <= 5))
                    throw new DataValidatingException("\nFK_Scale_ID property not between 0 and 5.", "ScaleComponents_FK_Scale_ID");
                return fK_Scale_ID;
            }
            set
            {
                if (!(0 <= value && value <= 5))
                    throw new DataValidatingException("\nFK_Scale_ID set value not between 0 and 5." +
                           " Value was " + value + ".", "ScaleComponents_FK_Scale_ID");
                fK_Scale_ID = value;
            }
        }

        /// <summary>
        /// Reads through the validating getters and writes through the validating setters, so a
        /// copy can be made only of an instance whose stored values are all within range.
        /// </summary>
        public ScaleComponents clone()
        {
            return new ScaleComponents(this.Id, this.Description, this.Type, this.FK_LogicIO_ID, this.FK_Scale_ID);
        }

        #region ISerializable Members
        /// <summary>
        /// Called by the runtime when the object is deserialized; SerializationHelper decides what
        /// is read into this instance.
        /// </summary>
        public ScaleComponents(SerializationInfo info, StreamingContext context)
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
