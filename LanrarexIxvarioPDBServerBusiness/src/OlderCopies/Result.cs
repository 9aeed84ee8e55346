/*
 * Carries an operation's outcome (success flag, error code, entity, login and extra message)
 * through custom .NET serialization. Result implements ISerializable by handing both directions to
 * SerializationHelper, which uses reflection to write each non-null public property under its own
 * name and to read entries back into properties of the same name. Entry names must equal property
 * names, so renaming a property stops earlier stored data from being read into it.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class SerializationHelper
    {
        /// <summary>
        /// Created on first read of Instance; the static helper methods do not use it.
        /// </summary>
        private static SerializationHelper instance;
       
        public static SerializationHelper Instance
        {
            get
            {
                if (instance == null)
                    return instance = new SerializationHelper();
                else
                    return instance;
            }
        }

        private SerializationHelper()
        {

        }

        /// <summary>
        /// Assigns each entry in info to the public property of the same name on curObject, and
        /// skips entries with no such property. An exception, such as a type mismatch from
        /// SetValue, is printed and swallowed: properties set before it keep their values, and
        /// later entries are not applied.
        /// </summary>
        public static void deserializeObject(SerializationInfo info, Object curObject)
        {
            try
            {
                SerializationInfoEnumerator objEnum = info.GetEnumerator();
                while (objEnum.MoveNext())
                {
                    SerializationEntry se = objEnum.Current;
                    System.Reflection.PropertyInfo prop = curObject.GetType().GetProperty(se.Name);
                    if (prop != null)
                        curObject.GetType().GetProperty(se.Name).SetValue(curObject, se.Value, null);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(curObject.GetType() + " : " + e.Message + "\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Writes each public property whose value is non-null, recording the value's runtime type.
        /// Null properties are left out, so after reading back they keep what the constructor and
        /// field initializers gave them. An exception ends the loop and is only printed.
        /// </summary>
        public static void serializeObject(SerializationInfo info, Object curObject)
        {
            try
            {
                System.Reflection.PropertyInfo[] properties = curObject.GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo p in properties)
                {
                    if (p.GetValue(curObject, null) != null)
                        info.AddValue(p.Name, p.GetValue(curObject, null), p.GetValue(curObject, null).GetType());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(curObject.GetType() + " : " + e.Message + "\n" + e.StackTrace);
            }
        }
    }

    [Serializable]
    public class Result : ISerializable
    {
        private bool succeed = false;
        public bool Succeed
        {
            get { return this.succeed; }
            set { this.succeed = value; }
        }

        /// <summary>
        /// setResult(true, null) throws and leaves both fields unchanged. setResult(false, x)
        /// stores false and x even when x is null.
        /// </summary>
        public void setResult(bool succeed, object entityObject)
        {
            if (succeed && entityObject != null)
            {
                this.succeed = succeed;
                this.entityObject = entityObject;
            }
            else if (succeed == false)
            {
                this.succeed = succeed;
                this.entityObject = entityObject;
            }
            else if (succeed && entityObject == null)
                throw new Exception("Cannot set succeed = true when entityObject is null.");

        }

        private ERROR_CODE errorCode;
        public ERROR_CODE ErrorCode
        {
            get { return this.errorCode; }
            set { this.errorCode = value; }
        }

        private object entityObject;
        public object EntityObject
        {
            get { return this.entityObject; }
            set { this.entityObject = value; }
        }

        private ClientLogin login;
        public ClientLogin Login
        {
            get { return this.login; }
            set { this.login = value; }
        }

        private RESULT_EXTRA_MESSAGE extraMessage;
        public RESULT_EXTRA_MESSAGE ExtraMessage
        {
            get { return this.extraMessage; }
            set { this.extraMessage = value; }
        }
        
        public Result() { }

        public Result(ClientLogin login)
        {
            this.Login = login;
        }

        /// <summary>
        /// Stores the entity with Succeed false; callers mark success later.
        /// </summary>
        public Result(ClientLogin login, object entityObject)
        {
            this.Login = login;
            this.setResult(false, entityObject);
        }

        public Result(object entityObject)
        {
            this.setResult(false, entityObject);
        }

        /// <summary>
        /// Field initializers run first, so Succeed starts false before stored entries are copied
        /// in.
        /// </summary>
        public Result(SerializationInfo info, StreamingContext context) { SerializationHelper.deserializeObject(info, this); }

        public void GetObjectData(SerializationInfo info, StreamingContext context) { SerializationHelper.serializeObject(info, this); }
    }
}
