/*
 * Writes log events to the database under the shared DatabaseLock, then passes each stored event
 * to GuiHelperComponent. It also deletes old events and builds change events by reflection from an
 * old and a new version of an entity. Nothing is held in memory, so the load and add methods do no
 * work. generateLogEvent only builds an event; storing it takes a separate insertLogEventDB call.
 */
using System;
using System.Reflection;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Stores the log events in the database, shows them on the GUI clients and cleans up the old ones.
    /// </summary>
    public class LogEventHolder
    {
        private static LogEventHolder instance = null;
        private static object m_syncInstance = new object();
        /// <summary>
        /// One statement object of each kind is reused by every call, and each is used only while
        /// DatabaseLock is held.
        /// </summary>
        private InsertStatements insertStatement = new InsertStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();

        private LogEventHolder()
        {
        }

        public static LogEventHolder Instance
        {
            get
            {
                lock (m_syncInstance)
                {
                    if (instance == null)
                        instance = new LogEventHolder();
                    return instance;
                }
            }
        }

        /// <summary>
        /// Returns true without reading the database.
        /// </summary>
        public bool loadLogEvents()
        {
            return true;
        }

        public void addNewLogEvent(LogEvent logEvent)
        {
            // nothing is held in memory: the events are in the database
        }

        /// <summary>
        /// Stores the event and shows it on the GUI clients.
        /// </summary>
        public Result insertLogEventDB(LogEvent logEvent)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The returned event replaces the argument, so the GUI and the result get the
                    // stored version.
                    logEvent = insertStatement.insertLogEvent(logEvent);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("insertLogEventDB: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_ERROR;
                    return result;
                }
            }
            // Reached only when the insert succeeded, and run after the lock is released, so GUI
            // work does not hold up other database users.
            GuiHelperComponent.Instance.insertLogEvent(logEvent);
            result.setResult(true, logEvent);
            return result;
        }

        /// <summary>
        /// Deletes the events older than the cleanup limit.
        /// </summary>
        public bool cleanupLogEvent()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // Only an exception makes this method return false; nothing else the statement
                    // reports is checked.
                    deleteStatement.cleanupLogEvents();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Describes a user's change of an entity: the first property (in declaration order) that
        /// has a LOGEVENT_ENUM_DESCRIPTION of its name and differs between the two objects gives a
        /// PROPERTY_..._HAS_BEEN_CHANGED event on the entity kind and its id, and on the parent named
        /// by an FK_..._ID property when there is one. Returns null when no such property differs.
        /// </summary>
        public LogEvent generateLogEvent(object oldObject, object newObject, int userId)
        {
            // Properties come from the runtime type of newObject; oldObject is read with the same
            // PropertyInfo, so it must be of that type or derive from it, or GetValue throws.
            Type type = newObject.GetType();
            // id is replaced while it is still 0, so a later Id-ending property overrides an
            // earlier one whose value is 0.
            int id = 0;
            LOGEVENT_ENUM_DESCRIPTION parent = LOGEVENT_ENUM_DESCRIPTION.DEFAULT;
            int parentId = 0;
            PropertyInfo changed = null;
            LOGEVENT_ENUM_DESCRIPTION property = LOGEVENT_ENUM_DESCRIPTION.DEFAULT;

            foreach (PropertyInfo info in type.GetProperties())
            {
                // Write-only and indexed properties are skipped, since GetValue with no index
                // arguments cannot read them.
                if (!info.CanRead || info.GetIndexParameters().Length > 0)
                    continue;
                string name = info.Name.ToUpper();
                // Id or ReceiverId set id but FK_Group_Id does not; the "Id" test is
                // case-sensitive, while the FK_ test runs on the upper-cased name.
                if (info.PropertyType == typeof(int) && id == 0 && (info.Name == "Id" || (info.Name.EndsWith("Id") && !name.StartsWith("FK_"))))
                    id = (int)info.GetValue(newObject, null);
                if (info.PropertyType == typeof(int) && name.StartsWith("FK_") && name.EndsWith("_ID") && parent == LOGEVENT_ENUM_DESCRIPTION.DEFAULT)
                {
                    // Strips FK_ and _ID: "FK_X_ID" becomes "X", which becomes the parent only if
                    // it names a LOGEVENT_ENUM_DESCRIPTION member.
                    LOGEVENT_ENUM_DESCRIPTION candidate = describe(name.Substring(3, name.Length - 6));
                    if (candidate != LOGEVENT_ENUM_DESCRIPTION.DEFAULT)
                    {
                        parent = candidate;
                        parentId = (int)info.GetValue(newObject, null);
                    }
                }
                // Only properties whose type valueKind recognises are compared.
                if (changed == null && valueKind(info.PropertyType) != 0)
                {
                    LOGEVENT_ENUM_DESCRIPTION candidate = describe(name);
                    if (candidate == LOGEVENT_ENUM_DESCRIPTION.DEFAULT)
                        candidate = describe(name.Replace("_", ""));
                    // object.Equals compares the boxed values, so equal numbers count as unchanged
                    // and two nulls are equal.
                    if (candidate != LOGEVENT_ENUM_DESCRIPTION.DEFAULT && !Equals(info.GetValue(oldObject, null), info.GetValue(newObject, null)))
                    {
                        changed = info;
                        property = candidate;
                    }
                }
            }
            if (changed == null)
                return null;

            object oldValue = changed.GetValue(oldObject, null);
            object newValue = changed.GetValue(newObject, null);
            bool onParent = parent != LOGEVENT_ENUM_DESCRIPTION.DEFAULT;
            LogEvent logEvent = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.NO_ACTIVITY, LOGEVENT_LOG_GROUP.MANUAL_OPERATIONS, 0, userId, id, parentId);
            logEvent.Enum1 = property;
            // The entity kind is looked up by the upper-cased class name and stays DEFAULT when no
            // member matches.
            logEvent.Enum2 = describe(type.Name.ToUpper());
            logEvent.Enum3 = parent;
            switch (valueKind(changed.PropertyType))
            {
                case 1:
                    logEvent.LogEntryType = onParent ? LOGEVENT_ENTRY_TYPE.PROPERTY_enum1_HAS_BEEN_CHANGED_FROM_int3_TO_int4_ON_enum2_NO_int1_ON_enum3_NO_int2
                                                     : LOGEVENT_ENTRY_TYPE.PROPERTY_enum1_HAS_BEEN_CHANGED_FROM_int3_TO_int4_ON_enum2_NO_int1;
                    // A bool becomes 1 or 0 and an enum its number; a long outside the int range
                    // makes Convert.ToInt32 throw OverflowException.
                    logEvent.Int3 = Convert.ToInt32(oldValue);
                    logEvent.Int4 = Convert.ToInt32(newValue);
                    break;
                case 2:
                    logEvent.LogEntryType = onParent ? LOGEVENT_ENTRY_TYPE.PROPERTY_enum1_HAS_BEEN_CHANGED_FROM_double1_TO_double2_ON_enum2_NO_int1_ON_enum3_NO_int2
                                                     : LOGEVENT_ENTRY_TYPE.PROPERTY_enum1_HAS_BEEN_CHANGED_FROM_double1_TO_double2_ON_enum2_NO_int1;
                    logEvent.Double1 = Convert.ToDouble(oldValue);
                    logEvent.Double2 = Convert.ToDouble(newValue);
                    break;
                default:
                    // This entry type names no enum3 even when a parent was found; a null value is
                    // written as an empty string by Convert.ToString.
                    logEvent.LogEntryType = LOGEVENT_ENTRY_TYPE.PROPERTY_enum1_HAS_BEEN_CHANGED_FROM_string1_TO_string2_ON_enum2_NO_int1;
                    logEvent.String1 = Convert.ToString(oldValue);
                    logEvent.String2 = Convert.ToString(newValue);
                    break;
            }
            return logEvent;
        }

        private static LOGEVENT_ENUM_DESCRIPTION describe(string name)
        {
            // IsDefined matches case-sensitively, so only upper-case members can match the
            // upper-cased names passed in; checking first spares the exception Enum.Parse throws
            // on unknown names.
            if (Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), name))
                return (LOGEVENT_ENUM_DESCRIPTION)Enum.Parse(typeof(LOGEVENT_ENUM_DESCRIPTION), name);
            return LOGEVENT_ENUM_DESCRIPTION.DEFAULT;
        }

        /// <summary>
        /// 1 for values logged as ints, 2 for doubles, 3 for strings, 0 for the rest.
        /// </summary>
        private static int valueKind(Type type)
        {
            // Bools and enums count as ints because Convert.ToInt32 turns them into numbers.
            if (type == typeof(int) || type == typeof(long) || type == typeof(bool) || type.IsEnum)
                return 1;
            if (type == typeof(double) || type == typeof(decimal))
                return 2;
            if (type == typeof(string) || type == typeof(char))
                return 3;
            return 0;
        }
    }
}
