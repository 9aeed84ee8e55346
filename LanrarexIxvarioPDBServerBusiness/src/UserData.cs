/*
 * UserData holds one user's account fields and a table of per-user GUI settings and permissions
 * that is keyed by USER_SETTING. The account fields are tid, id, name, password, profession,
 * language and the active flag, and their setters validate or strip single quotes before storing.
 * Each Guisettings_ and P_ property is a thin wrapper: its setter calls setSetting, and its getter
 * calls getStringSetting, getIntSetting or getDateSetting. Those getters turn missing or mistyped
 * entries into fallback values instead of throwing, and getIntSetting grants every P_ permission
 * to user id 0. On serialization, GetObjectData hands off to SerializationHelper, and the
 * deserializing constructor replays each entry through the public property of the same name, which
 * rebuilds the settings table.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Together with ISerializable, this attribute makes formatters call GetObjectData to write and
    /// the (SerializationInfo, StreamingContext) constructor to read, instead of copying fields one
    /// by one.
    /// </summary>
    [Serializable]
    public class UserData : ISerializable
    {
        /// <summary>
        /// -1 marks a record not yet stored in the database; the setters accept -1 and refuse
        /// anything lower.
        /// </summary>
        private int tid = -1;
        /// <summary>
        /// The value is read at the moment getIntSetting runs, so changing UserId later changes
        /// what every P_ getter returns without touching the settings table.
        /// </summary>
        private int userId = -1;
        /// <summary>
        /// The field is public, so code can assign it directly and skip the setter's blank check
        /// and quote removal. The UserName getter still rejects blank text stored this way, and its
        /// empty default means reading the name throws until a name is set.
        /// </summary>
        public string userName = "";
        /// <summary>
        /// Starts empty, which the UserPassword getter rejects, so reading the password of an
        /// object built with the parameterless constructor throws until a password is set.
        /// </summary>
        private string userPassword = "";
        /// <summary>
        /// Profession and Language have no emptiness rule, so their empty defaults read back
        /// unchanged.
        /// </summary>
        private string profession = "";
        private string language = "";
        /// <summary>
        /// Field initializers run in every constructor, including the deserializing one, so this 1
        /// is also the value left when no IsActive entry is restored.
        /// </summary>
        private int isActive = 1;

        /// <summary>
        /// Not range checked, unlike the other integer fields, and not stored in the settings
        /// table.
        /// </summary>
        private int delete_Gui = 2;

        /// <summary>
        /// Keyed by USER_SETTING enum values; every Guisettings_ and P_ property reads and writes
        /// through this table, so they persist only by being present here.
        /// </summary>
        private Hashtable userSettings = new Hashtable();//key=USER_SETTING value=object
        /// <summary>
        /// Leaves every field at its initializer: Tid and UserId read -1 and IsActive reads 1,
        /// while UserName and UserPassword throw when read until both are assigned.
        /// </summary>
        public UserData()
        {
        }

        /// <summary>
        /// Each argument goes through its validating setter, so a blank name or password, or an id
        /// below -1, throws DataValidatingException here.
        /// </summary>
        public UserData(int dbTid, int dbUserId, string dbUserName, string dbUserPassword, string dbProfession, string dbLanguage)
        {
            // The setters run in this order, so a rejected value stops construction at that point
            // and the caller never receives the object.
            Tid = dbTid;
            UserId = dbUserId;
            UserName = dbUserName;
            // The password check calls EncDec.Encrypt, so building a user through this constructor
            // depends on that call as well as on the checks in the setter.
            UserPassword = dbUserPassword;
            // Profession and Language lose only their single quotes here; a null for either throws
            // NullReferenceException after the earlier fields have been set.
            Profession = dbProfession;
            Language = dbLanguage;
        }
        /// <summary>
        /// Same as the constructor above, plus the active flag, which must be 0 or 1.
        /// </summary>
        public UserData(int dbTid, int dbUserId, string dbUserName, string dbUserPassword, string dbProfession, string dbLanguage, int isActive)
        {
            Tid = dbTid;
            UserId = dbUserId;
            UserName = dbUserName;
            UserPassword = dbUserPassword;
            Profession = dbProfession;
            Language = dbLanguage;
            // The isActive on the right is the parameter, which hides the field of the same name.
            // Assigning it through IsActive applies the 0-to-1 check, so passing 2 throws.
            IsActive = isActive;
        }
        /// <summary>
        /// Tid keeps its default of -1.
        /// </summary>
        public UserData(int dbUserId, string dbUserName, string dbUserPassword, string dbProfession, string dbLanguage)
        {
            UserId = dbUserId;
            UserName = dbUserName;
            UserPassword = dbUserPassword;
            Profession = dbProfession;
            Language = dbLanguage;
        }
        /// <summary>
        /// The setter replaces the whole table by reference without copying, and null is not
        /// guarded against; a null table makes setSetting throw and makes the typed getters return
        /// their fallback values.
        /// </summary>
        public Hashtable UserSettings
        {
            set { userSettings = value; }
            get { return userSettings; }
        }
        public int Tid
        {
            set
            {
                // The lower bound is -1, not 0 as the message says: -1 is allowed and is the
                // default meaning no database row yet.
                if (value < -1)
                    throw new DataValidatingException("\nTid set value less than 0. Value was " + value + ".", "UserData_Tid");
                // The field is written only after the check passes, so a rejected value leaves the
                // previous tid in place.
                tid = value;
            }
            get
            {
                // The getter repeats the check on the field, so it also guards values set without
                // going through the setter.
                if (tid < -1)
                    throw new DataValidatingException("\nTid property less than 0.", "UserData_Tid");
                return tid;
            }
        }
        public int IsActive
        {
            set
            {
                // Only 0 and 1 are accepted; the default is 1, so a new user starts active.
                if ((0 > value) | (value > 1))
                    throw new DataValidatingException("\nIsActive set value not between 0 and 1. Value was " + value + ".", "UserData_IsActive");
                // As with Tid, a rejected value never reaches the field, so the old flag stays.
                isActive = value;
            }
            get
            {
                // The getter repeats the range check on the field.
                if ((0 > isActive) | (isActive > 1))
                    throw new DataValidatingException("\nIsActive property not between 0 and 1.", "UserData_IsActive");
                return isActive;
            }
        }
        public int UserId
        {
            set
            {
                // Like Tid, -1 is accepted and is the default for an unsaved user. An id of 0 gets
                // the blanket permission override in getIntSetting.
                if (value < -1)
                    throw new DataValidatingException("\nUserId set value less than 0. Value was " + value + ".", "UserData_UserId");
                // Written only after the bound check, so an object whose setter threw keeps its
                // earlier id.
                userId = value;
            }
            get
            {
                if (userId < -1)
                    throw new DataValidatingException("\nUserId property less than 0.", "UserData_UserId");
                return userId;
            }
        }
        public string UserName
        {
            set
            {
                // A null value throws NullReferenceException here rather than
                // DataValidatingException.
                if (value.Trim() == "")
                    throw new DataValidatingException("\nUserName property cannot be empty. Value was " + value + ".", "UserData_UserName");

                // Single quotes are removed silently after the emptiness check, so a name made
                // only of quotes passes here and is stored as an empty string, which the getter
                // then rejects.
                value = value.Replace("'", "");

                // For example, "'x'" passes the emptiness check and is stored as "x", and "a'b"
                // becomes "ab".
                userName = value;
            }
            get
            {
                // A null name is returned as null without error; only an empty or all-blank name
                // throws.
                if (userName != null && userName.Trim().Length < 1)
                    throw new DataValidatingException("\nUserName property cannot be empty.", "UserData_UserName");
                // Returns the stored text after quote removal, so it can differ from what the
                // caller assigned.
                return userName;
            }
        }
        public string UserPassword
        {
            set
            {
                // The single quote check runs on the encrypted form, not on the plain text, so a
                // password is refused whenever its encrypted form contains a quote. The value
                // stored is the plain text, and the length limit of 30 is also counted on the
                // plain text.
                if (value.Trim() == "" ||
                    value.Length > 30 ||
                    EncDec.Encrypt(value).IndexOf("'") > -1)
                    throw new DataValidatingException("\nUserPassword property cannot be empty or larger than 30 characters, and may not contain '.", "UserData_UserPassword");

                // Only the plain value is kept; the encrypted form computed for the check is not
                // stored.
                userPassword = value;
            }
            get
            {
                // As with the name, null passes through and only an empty or blank stored value
                // throws.
                if (userPassword != null && userPassword.Trim().Length < 1)
                    throw new DataValidatingException("\nUserPassword property cannot be empty.", "UserData_UserPassword");
                return userPassword;
            }
        }
        public string Profession
        {
            set
            {
                // A null value throws NullReferenceException; quotes are removed with no error
                // raised.
                value = value.Replace("'", "");
                profession = value;
            }
            get
            {
                // Returned without any check, so an empty profession is valid.
                return profession;
            }
        }
        public string Language
        {
            set
            {
                // Same quote stripping as Profession: "a'b'c" is stored as "abc", and an empty
                // language is accepted.
                value = value.Replace("'", "");
                language = value;
            }
            get
            {
                return language;
            }
        }
        public int Delete_Gui
        {
            // Any int is accepted, negatives included. If a Delete_Gui entry is present during
            // deserialization, it is restored by name like the other properties.
            set { delete_Gui = value; }
            get { return delete_Gui; }
        }
        //Specific methods
        public int Guisettings_mixes_percent
        {
            // Integer settings read 0 when unset or unparsable.
            set { setSetting(USER_SETTING.GUISETTINGS_MIXES_PERCENT, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_MIXES_PERCENT); }
        }
        public int AutomaticLogoutTimeInMin
        {
            // Stored as a boxed int and read back through its text form: 15 is written as 15,
            // turned into "15" by the getter, and parsed to 15.
            set { setSetting(USER_SETTING.AUTOMATICLOGOUTTIMEINMIN, value); }
            get { return getIntSetting(USER_SETTING.AUTOMATICLOGOUTTIMEINMIN); }
        }
        public int AutomaticLogoutEnabled
        {
            // No range check: unlike IsActive, a value such as 5 is stored and returned as is.
            set { setSetting(USER_SETTING.AUTOMATICLOGOUTENABLED, value); }
            get { return getIntSetting(USER_SETTING.AUTOMATICLOGOUTENABLED); }
        }
        
        /* --------------- public help methods -------------- */
        public string getStringSetting(USER_SETTING settingType)
        {
            // Only the indexer read sits inside the try; a Hashtable indexer returns null for a
            // missing key instead of throwing.
            try
            {
                // Concatenating with "" turns a missing or null entry into an empty string and any
                // other stored object into its ToString text, so DateTime or int values written
                // under the same key come back formatted.
                return userSettings[settingType] + "";
            }
            catch(Exception)
            {
                // Reached only if the table itself is null.
                return "";
            }
        }

        /// <summary>
        /// Combines the two fallbacks. For example, a stored "12" reads 12, while a stored 2.5 has
        /// the text "2.5", which Convert.ToInt32 cannot parse, so it reads 0 rather than 2 or 3.
        /// </summary>
        public int getIntSetting(USER_SETTING settingType)
        {
            try
            {
                // The indexer returns null both for a missing key and for a key stored with a null
                // value, and the next step treats both cases alike.
                object val = userSettings[settingType];
                // A missing key reads as 0 for all non-permission settings.
                if (val == null)
                    val = 0;

                // Returns 2 for any setting whose enum name starts with "P_" when the user id is
                // 0, regardless of what is stored, so the account with id 0 always reads every
                // permission as granted. The check runs after the null default, so even an unset
                // permission reads 2 for that account, while every other user gets 0 for an unset
                // permission.
                if (userId == 0 && settingType.ToString().StartsWith("P_")) //alwayes true for admin
                    return 2;

                // The value is parsed from its text form, so a stored int, a numeric string or a
                // double without a fraction all convert; anything unparsable falls to the catch
                // and reads 0.
                return Convert.ToInt32(val.ToString());
            }
            catch(Exception)
            {
                // Also covers text outside the int range: a stored 3000000000 overflows
                // Convert.ToInt32 and reads 0.
                return 0;
            }
        }

        /// <summary>
        /// A missing key reads 0.0. After setSetting(key, 1.5) it reads 1.5, but after
        /// setSetting(key, 1) it reads 0, because the stored object is a boxed int.
        /// </summary>
        public double getDoubleSetting(USER_SETTING settingType)
        {
            try
            {
                object val = userSettings[settingType];
                // The default is boxed as a double so that the unboxing cast below succeeds and
                // 0.0 comes back directly.
                if (val == null)
                    val = (double)0;
                // The unbox requires a stored double exactly; a boxed int or a string throws and
                // the catch returns 0.
                return (double)val;
            }
            catch(Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// Unlike the other getters, it has no default for a missing key; the stored object must be
        /// a boxed DateTime for its own value to come back.
        /// </summary>
        public DateTime getDateSetting(USER_SETTING settingType)
        {
            try
            {
                // A missing key unboxes null and throws, as does a value of another type, for
                // example the string written by Guisettings_logprogprocessActuelTime under the
                // same key.
                return (DateTime)(userSettings[settingType]);
            }
            catch(Exception)
            {
                // The fallback is the current time, so an unset date reads differently on every
                // call.
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Creates the entry on first use and overwrites it afterwards, so each key holds one
        /// value; null is stored as given, and the getters treat a null value like a missing one.
        /// </summary>
        public void setSetting(USER_SETTING settingType, object val)
        {
            // Hashtable.Add throws ArgumentException for an existing key, so an existing key is
            // overwritten through the indexer instead.
            if(userSettings.ContainsKey(settingType))
            {
                userSettings[settingType] = val;
            }
            else
            {
                // This is the first write of the key. Keys are USER_SETTING values, so two
                // properties that pass the same enum value share this single entry.
                userSettings.Add(settingType, val);
            }
        }

        /// <summary>
        /// Stores the text as given, without the quote removal that most later string settings
        /// apply; a null value is stored and reads back as an empty string.
        /// </summary>
        public string Guisettings_batch_mill
        {
            set { setSetting(USER_SETTING.GUISETTINGS_BATCH_MILL, value); }
            // Reads through getStringSetting, so an unset key gives an empty string rather than
            // null.
            get { return getStringSetting(USER_SETTING.GUISETTINGS_BATCH_MILL); }
        }
        public string Guisettings_batchConsist_mill
        {
            set { setSetting(USER_SETTING.GUISETTINGS_BATCHCONSIST_MILL, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_BATCHCONSIST_MILL); }
        }
        public string Guisettings_batchperiod
        {
            // Shares the GUISETTINGS_BATCHCONSIST_MILL key with Guisettings_batchConsist_mill, so
            // the two properties read and overwrite the same value, and only this one strips
            // quotes.
            set { setSetting(USER_SETTING.GUISETTINGS_BATCHCONSIST_MILL, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_BATCHCONSIST_MILL); }
        }
        public string Guisettings_consumptioncomp
        {
            // As in most string settings here, single quotes are removed before storing, and a
            // null value throws NullReferenceException.
            set { setSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONCOMP, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONCOMP); }
        }
        public string Guisettings_consumptionmix
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONMIX, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONMIX); }
        }
        public string Guisettings_consumptionmixtime
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONMIXTIME, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONMIXTIME); }
        }
        public string Guisettings_consumptioncomptime
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONCOMPTIME, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONCOMPTIME); }
        }
        public string Guisettings_consumptionnutrient
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONNUTRIENT, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONNUTRIENT); }
        }
        public string Guisettings_groupperiod
        {
            set { setSetting(USER_SETTING.GUISETTINGS_GROUPPERIOD, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_GROUPPERIOD); }
        }
        public string Guisettings_Mp_MixSilo
        {
            set { setSetting(USER_SETTING.GUISETTINGS_MP_MIXSILO, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_MP_MIXSILO); }
        }
        public string Guisettings_pen
        {
            // Shares the GUISETTINGS_MP_MIXSILO key with Guisettings_Mp_MixSilo.
            set { setSetting(USER_SETTING.GUISETTINGS_MP_MIXSILO, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_MP_MIXSILO); }
        }
        /// <summary>
        /// Each from/to pair is kept under two independent keys, and nothing checks that from is
        /// not above to; either bound reads 0 until set.
        /// </summary>
        public int Guisettings_pen_from
        {
            set { setSetting(USER_SETTING.GUISETTINGS_PEN_FROM, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_PEN_FROM); }
        }
        public int Guisettings_pen_to
        {
            set { setSetting(USER_SETTING.GUISETTINGS_PEN_TO, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_PEN_TO); }
        }
        public int Guisettings_silo_from
        {
            set { setSetting(USER_SETTING.GUISETTINGS_SILO_FROM, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_SILO_FROM); }
        }
        public int Guisettings_silo_to
        {
            set { setSetting(USER_SETTING.GUISETTINGS_SILO_TO, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_SILO_TO); }
        }
        public int Guisettings_comp_from
        {
            set { setSetting(USER_SETTING.GUISETTINGS_COMP_FROM, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_COMP_FROM); }
        }
        public int Guisettings_comp_to
        {
            set { setSetting(USER_SETTING.GUISETTINGS_COMP_TO, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_COMP_TO); }
        }
        /// <summary>
        /// This key is separate from the one behind Guisettings_mixes_percent: this one holds text,
        /// that one an int.
        /// </summary>
        public string Guisettings_mixes
        {
            set { setSetting(USER_SETTING.GUISETTINGS_MIXES, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_MIXES); }
        }
        public string Guisettings_curve
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CURVE, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CURVE); }
        }
        public string Guisettings_curve_double
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CURVE_DOUBLE, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CURVE_DOUBLE); }
        }
        public string Guisettings_curve_multi
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CURVE_MULTI, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CURVE_MULTI); }
        }
        /// <summary>
        /// The _pigs properties use keys ending in _P, which are separate from the keys of
        /// Guisettings_curve_fixed_mix and its siblings further down, so the two sets never
        /// overwrite each other.
        /// </summary>
        public string Guisettings_curve_fixed_mix_pigs
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CURVE_FIXED_MIX_P, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CURVE_FIXED_MIX_P); }
        }
        public string Guisettings_curve_dual_pipe_pigs
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CURVE_DUAL_PIPE_P, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CURVE_DUAL_PIPE_P); }
        }
        public string Guisettings_curve_multi_phase_pigs
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CURVE_MULTI_PHASE_P, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CURVE_MULTI_PHASE_P); }
        }
        public string Guisettings_silo
        {
            set { setSetting(USER_SETTING.GUISETTINGS_SILO, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_SILO); }
        }
        public string Guisettings_comp
        {
            set { setSetting(USER_SETTING.GUISETTINGS_COMP, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_COMP); }
        }
        public string Guisettings_pipecircuits
        {
            set { setSetting(USER_SETTING.GUISETTINGS_PIPECIRCUITS, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_PIPECIRCUITS); }
        }
        public int Guisettings_pipe_from
        {
            set { setSetting(USER_SETTING.GUISETTINGS_PIPE_FROM, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_PIPE_FROM); }
        }
        public int Guisettings_pipe_to
        {
            set { setSetting(USER_SETTING.GUISETTINGS_PIPE_TO, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_PIPE_TO); }
        }
        public string Guisettings_logprogprocess
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGPROGPROCESS, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_LOGPROGPROCESS); }
        }
        public string Guisettings_logevent
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGEVENT, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_LOGEVENT); }
        }
        public int Guisettings_logevent_scrollToTop
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGEVENT_SCROLL, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_LOGEVENT_SCROLL); }
        }
        public string Guisettings_references
        {
            set { setSetting(USER_SETTING.GUISETTINGS_REFERENCES, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_REFERENCES); }
        }
        public string Guisettings_contentsoftank
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CONTENTSOFTANK, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CONTENTSOFTANK); }
        }
        /// <summary>
        /// Stored under GUISETTINGS_CONTENTSOFTANK_D, a key distinct from the one used by
        /// Guisettings_contentsoftank.
        /// </summary>
        public string Guisettings_contentsoftank_detail
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CONTENTSOFTANK_D, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CONTENTSOFTANK_D); }
        }
        public string Guisettings_logorder
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGORDER, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_LOGORDER); }
        }
        public string Guisettings_equipment
        {
            set { setSetting(USER_SETTING.GUISETTINGS_EQUIPMENT, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_EQUIPMENT); }
        }
        public string Guisettings_programProcess
        {
            set { setSetting(USER_SETTING.GUISETTINGS_PROGRAMPROCESS, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_PROGRAMPROCESS); }
        }
        public string Guisettings_scaleContainerBatch
        {
            set { setSetting(USER_SETTING.GUISETTINGS_SCALECONTAINERBATCH, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_SCALECONTAINERBATCH); }
        }
        public string Guisettings_tankContainerBatch
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TANKCONTAINERBATCH, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TANKCONTAINERBATCH); }
        }
        public string Guisettings_logprogprocessActuelTime
        {
            // Writes a string under the same key that Guisettings_logprogprocess_date reads as a
            // DateTime; after this setter runs, the date getter falls back to the current time.
            set { setSetting(USER_SETTING.GUISETTINGS_LOGPROGPROCESS_DATE, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_LOGPROGPROCESS_DATE); }
        }
        /// <summary>
        /// The key is GUISETTINGS_COMPPERSECTION, written without the underscores the property name
        /// has.
        /// </summary>
        public string Guisettings_comp_per_section
        {
            set { setSetting(USER_SETTING.GUISETTINGS_COMPPERSECTION, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_COMPPERSECTION); }
        }
        public string Guisettings_systemsettings
        {
            set { setSetting(USER_SETTING.GUISETTINGS_SYSTEMSETTINGS, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_SYSTEMSETTINGS); }
        }
        public string Guisettings_remoteScale
        {
            // Unlike the string settings above, this and several of the following setters store
            // the value as given, so quotes are kept and null is stored rather than thrown on.
            set { setSetting(USER_SETTING.GUISETTINGS_REMOTESCALE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_REMOTESCALE); }
        }
        /// <summary>
        /// Like the other task settings that follow, the text is stored unchanged, quotes and null
        /// included.
        /// </summary>
        public string Guisettings_taskAllInputOutput
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKALLINPUTOUTPUT, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKALLINPUTOUTPUT); }
        }
        public string Guisettings_taskComponentEquip
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKCOMPONENTEQUIP, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKCOMPONENTEQUIP); }
        }
        public string Guisettings_taskPrepOfComp
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKPREPOFCOMP, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKPREPOFCOMP); }
        }
        public string Guisettings_taskIntakeOfComp
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKINTAKEOFCOMP, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKINTAKEOFCOMP); }
        }
        public string Guisettings_taskFeedingvalve
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKFEEDINGVALVE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKFEEDINGVALVE); }
        }
        public string Guisettings_taskLight
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKLIGHT, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKLIGHT); }
        }
        public string Guisettings_taskPipeCircuits
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKPIPECIRCUITS, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKPIPECIRCUITS); }
        }
        public string Guisettings_taskScales
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKSCALES, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKSCALES); }
        }
        public string Guisettings_taskSilo
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKSILO, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKSILO); }
        }
        public string Guisettings_taskLiquidMinerals
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKLIQUIDMINERALS, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKLIQUIDMINERALS); }
        }
        public string Guisettings_dualpipe_settings
        {
            set { setSetting(USER_SETTING.GUISETTINGS_DUALPIPE_SETTINGS, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_DUALPIPE_SETTINGS); }
        }
        public DateTime Guisettings_logprogprocess_date
        {
            // The date is stored boxed, so getStringSetting on the same key would return its
            // formatted text.
            set { setSetting(USER_SETTING.GUISETTINGS_LOGPROGPROCESS_DATE, value); }
            get { return getDateSetting(USER_SETTING.GUISETTINGS_LOGPROGPROCESS_DATE); }
        }
        /// <summary>
        /// The from and to dates are stored separately, with no check that from precedes to. An
        /// unset one reads as the time of the call, so two unset dates read as almost the same
        /// instant.
        /// </summary>
        public DateTime Guisettings_logevent_fromdate
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGEVENT_FROMDATE, value); }
            get { return getDateSetting(USER_SETTING.GUISETTINGS_LOGEVENT_FROMDATE); }
        }
        /// <summary>
        /// The period is a separate int key and is not derived from the from and to dates.
        /// </summary>
        public int Guisettings_logevent_periode
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGEVENT_PERIODE, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_LOGEVENT_PERIODE); }
        }
        public DateTime Guisettings_logevent_todate
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGEVENT_TODATE, value); }
            get { return getDateSetting(USER_SETTING.GUISETTINGS_LOGEVENT_TODATE); }
        }
        /// <summary>
        /// The hard, soft, manual and operation values are four independent int keys; any int is
        /// stored, and unset ones read 0.
        /// </summary>
        public int Guisettings_logevent_hard
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGEVENT_HARD, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_LOGEVENT_HARD); }
        }
        public int Guisettings_logevent_soft
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGEVENT_SOFT, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_LOGEVENT_SOFT); }
        }
        public int Guisettings_logevent_manual
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGEVENT_MANUAL, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_LOGEVENT_MANUAL); }
        }
        public int Guisettings_logevent_operation
        {
            set { setSetting(USER_SETTING.GUISETTINGS_LOGEVENT_OPERATION, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_LOGEVENT_OPERATION); }
        }
        public string Guisettings_feedingvalve
        {
            set { setSetting(USER_SETTING.GUISETTINGS_FEEDINGVALVE, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_FEEDINGVALVE); }
        }
        public string Guisettings_feedingvalvegroups
        {
            // The key is GUISETTINGS_VALVEGROUPS, not a key named after feedingvalvegroups.
            set { setSetting(USER_SETTING.GUISETTINGS_VALVEGROUPS, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_VALVEGROUPS); }
        }

        public string Guisettings_programlineOverview
        {
            // Stored without quote removal, unlike the neighbouring string settings, so a null
            // value is stored rather than thrown on.
            set { setSetting(USER_SETTING.GUISETTINGS_PROGRAMLINEOVERVIEW, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_PROGRAMLINEOVERVIEW); }
        }

        public string Guisettings_batch
        {
            set { setSetting(USER_SETTING.GUISETTINGS_BATCH, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_BATCH); }
        }
        public string Guisettings_haveequipment
        {
            set { setSetting(USER_SETTING.GUISETTINGS_HAVEEQUIPMENT, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_HAVEEQUIPMENT); }
        }
        public string Guisettings_inputoutput
        {
            set { setSetting(USER_SETTING.GUISETTINGS_INPUTOUTPUT, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_INPUTOUTPUT); }
        }
        public string Guisettings_userdata
        {
            set { setSetting(USER_SETTING.GUISETTINGS_USERDATA, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_USERDATA); }
        }
        /// <summary>
        /// The fixed_mix, dual_pipe and multi_phase curve settings here have their own keys, apart
        /// from the _pigs variants above.
        /// </summary>
        public string Guisettings_curve_fixed_mix
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CURVE_FIXED_MIX, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CURVE_FIXED_MIX); }
        }
        public string Guisettings_curve_dual_pipe
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CURVE_DUAL_PIPE, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CURVE_DUAL_PIPE); }
        }
        public string Guisettings_curve_multi_phase
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CURVE_MULTI_PHASE, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CURVE_MULTI_PHASE); }
        }
        public int Guisettings_show_comp_in_use
        {
            set { setSetting(USER_SETTING.GUISETTINGS_SHOW_COMP_IN_USE, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_SHOW_COMP_IN_USE); }
        }

        /// <summary>
        /// The key is GUISETTINGS_SHOW_CURVEPOINTS; the property name adds _in_use, which the key
        /// does not have.
        /// </summary>
        public int Guisettings_show_curvepoints_in_use
        {
            set { setSetting(USER_SETTING.GUISETTINGS_SHOW_CURVEPOINTS, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_SHOW_CURVEPOINTS); }
        }

        /// <summary>
        /// GUISETTINGS_CONSUMPTIONOFCOMP is a separate key from GUISETTINGS_CONSUMPTIONCOMP, which
        /// Guisettings_consumptioncomp uses, so the two properties hold independent text.
        /// </summary>
        public string Guisettings_expectconsumptionofcomp
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONOFCOMP, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONOFCOMP); }
        }

        public string Guisettings_expectconsumptionofmix
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONOFMIX, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CONSUMPTIONOFMIX); }
        }

        public string Guisettings_expectcriticalstockofcomp
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CRITICALSTOCKOFCOMP, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CRITICALSTOCKOFCOMP); }
        }

        public string Guisettings_expectcriticalstockofmix
        {
            set { setSetting(USER_SETTING.GUISETTINGS_CRITICALSTOCKOFMIX, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_CRITICALSTOCKOFMIX); }
        }

        //Section
        public string Guisettings_taskSectionWater
        {
            // Stored under GUISETTINGS_TASKSECTION, the only key without a suffix among the
            // section task settings; the temperature setting uses GUISETTINGS_TASKSECTION_TEMP.
            set { setSetting(USER_SETTING.GUISETTINGS_TASKSECTION, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKSECTION); }
        }

        public string Guisettings_taskSectionTemperature
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKSECTION_TEMP, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKSECTION_TEMP); }
        }

        public string Guisettings_taskOutlet
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKOUTLET, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKOUTLET); }
        }

        public string Guisettings_taskAuger
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKAUGER, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKAUGER); }
        }

        public string Guisettings_taskMixSilo
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKMIXSILO, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKMIXSILO); }
        }

        public string Guisettings_backgroundrefillparams
        {
            // Strips single quotes, unlike the task settings just above, so a null value throws
            // NullReferenceException here.
            set { setSetting(USER_SETTING.GUISETTINGS_BACKGROUNDREFILLPARAMS, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_BACKGROUNDREFILLPARAMS); }
        }

        public string Guisettings_feedhopper
        {
            set { setSetting(USER_SETTING.GUISETTINGS_FEEDHOPPER, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_FEEDHOPPER); }
        }

        public string Guisettings_sectionsilo
        {
            set { setSetting(USER_SETTING.GUISETTINGS_SECTIONSILO, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_SECTIONSILO); }
        }

        public string Guisettings_activedelivery
        {
            set { setSetting(USER_SETTING.GUISETTINGS_ACTIVE_DELIVERY, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_ACTIVE_DELIVERY); }
        }

        public string Guisettings_deliveryplantoutlet
        {
            set { setSetting(USER_SETTING.GUISETTINGS_DELIVERY_PLANT_OUTLET, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_DELIVERY_PLANT_OUTLET); }
        }

        public string Guisettings_df_mixsilo
        {
            set { setSetting(USER_SETTING.GUISETTINGS_DF_MIXSILO, value.Replace("'", "")); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_DF_MIXSILO); }
        }
        /// <summary>
        /// Declared before the matching _from property; declaration order has no effect, because
        /// each bound has its own key and reads 0 until set.
        /// </summary>
        public int Guisettings_df_mixsilo_to
        {
            set { setSetting(USER_SETTING.GUISETTINGS_DF_MIXSILO_TO, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_DF_MIXSILO_TO); }
        }
        public int Guisettings_df_mixsilo_from
        {
            set { setSetting(USER_SETTING.GUISETTINGS_DF_MIXSILO_FROM, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_DF_MIXSILO_FROM); }
        }
        public int Guisettings_sectionsilo_to
        {
            set { setSetting(USER_SETTING.GUISETTINGS_SECTIONSILO_TO, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_SECTIONSILO_TO); }
        }
        public int Guisettings_sectionsilo_from
        {
            set { setSetting(USER_SETTING.GUISETTINGS_SECTIONSILO_FROM, value); }
            get { return getIntSetting(USER_SETTING.GUISETTINGS_SECTIONSILO_FROM); }
        }
        public string Guisettings_manual_operation_grid
        {
            // Uses the key GUISETTINGS_DF_MANUAL_OPERATION_GRID, which carries a DF_ prefix that
            // the property name does not.
            set { setSetting(USER_SETTING.GUISETTINGS_DF_MANUAL_OPERATION_GRID, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_DF_MANUAL_OPERATION_GRID); }
        }
        public string Guisettings_taskdf_section { 
            set { setSetting(USER_SETTING.GUISETTINGS_TASKDF_SECTION, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKDF_SECTION); }
        }
        public string Guisettings_tasksectionsilo
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKSECTIONSILO, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKSECTIONSILO); }
        }
        public string Guisettings_taskdf_mixsilo
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKDF_MIXSILO, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKDF_MIXSILO); }
        }
        public string Guisettings_taskdeliveryoutlet
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKDELIVERYOUTLET, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKDELIVERYOUTLET); }
        }
        public string Guisettings_taskdeliveryplantone
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKDELIVERYPLANTONE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKDELIVERYPLANTONE); }
        }
        public string Guisettings_taskdeliveryplanttwo
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TASKDELIVERYPLANTTWO, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TASKDELIVERYPLANTTWO); }
        }
        //Ventilation

        public string Guisettings_v_roomview
        {
            // Every ventilation setting from here through Guisettings_centralexhaust_rely stores
            // its text unchanged, quotes and null included, under a GUISETTINGS_V_ key.
            set { setSetting(USER_SETTING.GUISETTINGS_V_ROOMVIEW, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_ROOMVIEW); }
        }
        
        public string Guisettings_v_animal
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_ANIMAL, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_ANIMAL); }
        }
        
        public string Guisettings_v_cooling
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_COOLING, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_COOLING); }
        }

        public string Guisettings_v_extrasystem
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_EXTRASYSTEM, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_EXTRASYSTEM); }
        }

        public string Guisettings_v_humiditycurve
        {
            // The key is GUISETTINGS_V_HUMIDTYCURVE, spelled differently from the property, so
            // code that looks up the entry by key must use that spelling.
            set { setSetting(USER_SETTING.GUISETTINGS_V_HUMIDTYCURVE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_HUMIDTYCURVE); }
        }
        
        public string Guisettings_v_minimumvent
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_MINIMUMVENT, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_MINIMUMVENT); }
        }
        
        public string Guisettings_v_pressure
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_PRESSURE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_PRESSURE); }
        }
        
        public string Guisettings_v_sprinkling
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_SPRINKLING, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_SPRINKLING); }
        }
        
        
        public string Guisettings_v_temperaturecurve
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_TEMPERATURECURVE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_TEMPERATURECURVE); }
        }

        public string Guisettings_v_alarmsettings
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_ALARMSETTINGS, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_ALARMSETTINGS); }
        }

        public string Guisettings_v_centersetup
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_CENTERSETUP, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_CENTERSETUP); }
        }
        
        public string Guisettings_v_combination
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_COMBINATION, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_COMBINATION); }
        }
        
        public string Guisettings_v_modesettings
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_MODE_SETTINGS, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_MODE_SETTINGS); }
        }
        
        public string Guisettings_v_io
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_IO, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_IO); }
        }
        
        public string Guisettings_v_level
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_LEVEL, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_LEVEL); }
        }
        
        public string Guisettings_v_service
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_SERVICE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_SERVICE); }
        }
        
        public string Guisettings_v_systemparameters
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_SYSTEMPARAMETERS, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_SYSTEMPARAMETERS); }
        }
        
        public string Guisettings_v_historytemperature
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_HISTORY_TEMPERATURE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_HISTORY_TEMPERATURE); }
        }
        
        public string Guisettings_v_historyhumidity
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_HISTORY_HUMIDITY, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_HISTORY_HUMIDITY); }
        }
        
        public string Guisettings_v_historyalarmevent
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_HISTORY_ALARM_EVENT, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_HISTORY_ALARM_EVENT); }
        }
        
        public string Guisettings_v_climate2zone
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_CLIMATE_2_ZONE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_CLIMATE_2_ZONE); }
        }
        
        public string Guisettings_v_centralexhaustsystempressure
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_CENTRAL_EXHAUST_SYSTEM_PRESSURE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_CENTRAL_EXHAUST_SYSTEM_PRESSURE); }
        }
        
        public string Guisettings_v_calibrateanalogout
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_CALIBRATE_ANALOG_OUT, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_CALIBRATE_ANALOG_OUT); }
        }

        /// <summary>
        /// The property name has no v_ prefix, yet the value is stored under
        /// GUISETTINGS_V_CENTRAL_EXHAUST_RELY together with the ventilation settings.
        /// </summary>
        public string Guisettings_centralexhaust_rely
        {
            set { setSetting(USER_SETTING.GUISETTINGS_V_CENTRAL_EXHAUST_RELY, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_V_CENTRAL_EXHAUST_RELY); }
        }

        /// <summary>
        /// The usage, dead pigs, temperature, pH and alarm settings below also store their text
        /// unchanged, each under its own key.
        /// </summary>
        public string Guisettings_feedingusage
        {
            set { setSetting(USER_SETTING.GUISETTINGS_FEEDINGUSAGE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_FEEDINGUSAGE); }
        }


        public string Guisettings_waterusage
        {
            set { setSetting(USER_SETTING.GUISETTINGS_WATERUSAGE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_WATERUSAGE); }
        }

        public string Guisettings_deadpigs
        {
            set { setSetting(USER_SETTING.GUISETTINGS_DEADPIGS, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_DEADPIGS); }
        }

        public string Guisettings_temperature
        {
            set { setSetting(USER_SETTING.GUISETTINGS_TEMPERATURE, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_TEMPERATURE); }
        }

        public string Guisettings_ph
        {
            set { setSetting(USER_SETTING.GUISETTINGS_PH, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_PH); }
        }

        public string Guisettings_alarm
        {
            set { setSetting(USER_SETTING.GUISETTINGS_ALARM, value); }
            get { return getStringSetting(USER_SETTING.GUISETTINGS_ALARM); }
        }

        // Permissions 
        public int P_newbatchdialog{
            // Like every P_ getter, this reads 2 for user id 0 whatever was set, and 0 for an
            // unset permission of any other user.
            set { setSetting(USER_SETTING.P_NEWBATCHDIALOG, value); }
            get { return getIntSetting(USER_SETTING.P_NEWBATCHDIALOG); }
        }
        /// <summary>
        /// Permission values are not range checked: setting 7 stores 7, and it reads 7 for every
        /// user except id 0.
        /// </summary>
        public int P_newsetpointdialog{
            set { setSetting(USER_SETTING.P_NEWSETPOINTDIALOG, value); }
            get { return getIntSetting(USER_SETTING.P_NEWSETPOINTDIALOG); }
        }
        public int P_resetalarmdialog{
            set { setSetting(USER_SETTING.P_RESETALARMDIALOG, value); }
            get { return getIntSetting(USER_SETTING.P_RESETALARMDIALOG); }
        }
        public int P_translatordialog{
            set { setSetting(USER_SETTING.P_TRANSLATORDIALOG, value); }
            get { return getIntSetting(USER_SETTING.P_TRANSLATORDIALOG); }
        }
        /// <summary>
        /// Stored under the key P_FEEDVALVEGROUPCC, whose name differs from the property's.
        /// </summary>
        public int P_feedingvalvecc
        {
            set { setSetting(USER_SETTING.P_FEEDVALVEGROUPCC, value); }
            get { return getIntSetting(USER_SETTING.P_FEEDVALVEGROUPCC); }
        }
        public int P_inputoutputcc
        {
            set { setSetting(USER_SETTING.P_INPUTOUTPUTCC, value); }
            get { return getIntSetting(USER_SETTING.P_INPUTOUTPUTCC); }
        }
        public int P_plantsetupcc
        {
            set { setSetting(USER_SETTING.P_PLANTSETUPCC, value); }
            get { return getIntSetting(USER_SETTING.P_PLANTSETUPCC); }
        }
        public int P_taringofscalecc
        {
            set { setSetting(USER_SETTING.P_TARINGOFSCALECC, value); }
            get { return getIntSetting(USER_SETTING.P_TARINGOFSCALECC); }
        }
        public int P_backupcc
        {
            set { setSetting(USER_SETTING.P_BACKUPCC, value); }
            get { return getIntSetting(USER_SETTING.P_BACKUPCC); }
        }
        public int P_clockcc
        {
            set { setSetting(USER_SETTING.P_CLOCKCC, value); }
            get { return getIntSetting(USER_SETTING.P_CLOCKCC); }
        }
        public int P_componentcc{
            set { setSetting(USER_SETTING.P_COMPONENTCC, value); }
            get { return getIntSetting(USER_SETTING.P_COMPONENTCC); }
        }
        public int P_curvescc{
            set { setSetting(USER_SETTING.P_CURVESCC, value); }
            get { return getIntSetting(USER_SETTING.P_CURVESCC); }
        }
        /// <summary>
        /// When set through the property, an int is stored. setSetting can also store a string such
        /// as "2", which getIntSetting parses to 2 as well.
        /// </summary>
        public int P_farmoverview{
            set { setSetting(USER_SETTING.P_FARMOVERVIEW, value); }
            get { return getIntSetting(USER_SETTING.P_FARMOVERVIEW); }
        }
        public int P_logevents{
            set { setSetting(USER_SETTING.P_LOGEVENTS, value); }
            get { return getIntSetting(USER_SETTING.P_LOGEVENTS); }
        }
        public int P_logorders{
            set { setSetting(USER_SETTING.P_LOGORDERS, value); }
            get { return getIntSetting(USER_SETTING.P_LOGORDERS); }
        }
        public int P_logprogramprocess{
            set { setSetting(USER_SETTING.P_LOGPROGRAMPROCESS, value); }
            get { return getIntSetting(USER_SETTING.P_LOGPROGRAMPROCESS); }
        }
        public int P_manuelcc
        {
            // Shares the P_MANUALOPERATIONCC key with P_manualoperationcc below.
            set { setSetting(USER_SETTING.P_MANUALOPERATIONCC, value); }
            get { return getIntSetting(USER_SETTING.P_MANUALOPERATIONCC); }
        }
        public int P_mixescc{
            set { setSetting(USER_SETTING.P_MIXESCC, value); }
            get { return getIntSetting(USER_SETTING.P_MIXESCC); }
        }
        public int P_pencc
        {
            set { setSetting(USER_SETTING.P_PENCC, value); }
            get { return getIntSetting(USER_SETTING.P_PENCC); }
        }
        public int P_pipescc{
            set { setSetting(USER_SETTING.P_PIPESCC, value); }
            get { return getIntSetting(USER_SETTING.P_PIPESCC); }
        }
        public int P_programprocessescc{
            set { setSetting(USER_SETTING.P_PROGRAMPROCESSESCC, value); }
            get { return getIntSetting(USER_SETTING.P_PROGRAMPROCESSESCC); }
        }
        public int P_referencescc{
            set { setSetting(USER_SETTING.P_REFERENCESCC, value); }
            get { return getIntSetting(USER_SETTING.P_REFERENCESCC); }
        }
        public int P_scalecontentscc{
            set { setSetting(USER_SETTING.P_SCALECONTENTSCC, value); }
            get { return getIntSetting(USER_SETTING.P_SCALECONTENTSCC); }
        }
        public int P_scalescc{
            set { setSetting(USER_SETTING.P_SCALESCC, value); }
            get { return getIntSetting(USER_SETTING.P_SCALESCC); }
        }
        public int P_sectioncc{
            set { setSetting(USER_SETTING.P_SECTIONCC, value); }
            get { return getIntSetting(USER_SETTING.P_SECTIONCC); }
        }
        public int P_silocc{
            set { setSetting(USER_SETTING.P_SILOCC, value); }
            get { return getIntSetting(USER_SETTING.P_SILOCC); }
        }
        public int P_customizegriddialog
        {
            set { setSetting(USER_SETTING.P_CUSTOMIZEGRIDDIALOG, value); }
            get { return getIntSetting(USER_SETTING.P_CUSTOMIZEGRIDDIALOG); }
        }
        public int P_printmenu
        {
            set { setSetting(USER_SETTING.P_PRINTMENU, value); }
            get { return getIntSetting(USER_SETTING.P_PRINTMENU); }
        }
        public int P_equipment_and_haveequipment
        {
            set { setSetting(USER_SETTING.P_EQUIPMENT_AND_HAVEEQUIPMENT, value); }
            get { return getIntSetting(USER_SETTING.P_EQUIPMENT_AND_HAVEEQUIPMENT); }
        }
        public int P_generelsettingscc
        {
            set { setSetting(USER_SETTING.P_GENERELSETTINGSCC, value); }
            get { return getIntSetting(USER_SETTING.P_GENERELSETTINGSCC); }
        }
        public int P_lm_containerbatchcc
        {
            set { setSetting(USER_SETTING.P_LM_CONTAINERBATCHCC, value); }
            get { return getIntSetting(USER_SETTING.P_LM_CONTAINERBATCHCC); }
        }
        public int P_componentpersectioncc
        {
            set { setSetting(USER_SETTING.P_COMPONENTPERSECTIONCC, value); }
            get { return getIntSetting(USER_SETTING.P_COMPONENTPERSECTIONCC); }
        }
        public int P_mill_silo
        {
            set { setSetting(USER_SETTING.P_MILL_SILO, value); }
            get { return getIntSetting(USER_SETTING.P_MILL_SILO); }
        }
        /// <summary>
        /// Setting this property or P_manuelcc updates one shared entry, so a serialized record
        /// that carries both names restores whichever entry is replayed last.
        /// </summary>
        public int P_manualoperationcc
        {
            set { setSetting(USER_SETTING.P_MANUALOPERATIONCC, value); }
            get { return getIntSetting(USER_SETTING.P_MANUALOPERATIONCC); }
        }
        public int P_taringofsectioncc
        {
            set { setSetting(USER_SETTING.P_TARINGOFSECTIONCC, value); }
            get { return getIntSetting(USER_SETTING.P_TARINGOFSECTIONCC); }
        }
        public int P_taskschedulecc
        {
            set { setSetting(USER_SETTING.P_TASKSCHEDULECC, value); }
            get { return getIntSetting(USER_SETTING.P_TASKSCHEDULECC); }
        }
        public int P_expectconsumptionofcompcc
        {
            set { setSetting(USER_SETTING.P_EXPECTCONSUMPTIONOFCOMPCC, value); }
            get { return getIntSetting(USER_SETTING.P_EXPECTCONSUMPTIONOFCOMPCC); }
        }
        public int P_expectconsumptionOfmixcc
        {
            set { setSetting(USER_SETTING.P_EXPECTCONSUMPTIONOFMIXCC, value); }
            get { return getIntSetting(USER_SETTING.P_EXPECTCONSUMPTIONOFMIXCC); }
        }
        public int P_expectcriticalstockOfcompcc
        {
            set { setSetting(USER_SETTING.P_EXPECTCRITICALSTOCKOFCOMPCC, value); }
            get { return getIntSetting(USER_SETTING.P_EXPECTCRITICALSTOCKOFCOMPCC); }
        }
        public int P_expectcriticalstockofmixcc
        {
            set { setSetting(USER_SETTING.P_EXPECTCRITICALSTOCKOFMIXCC, value); }
            get { return getIntSetting(USER_SETTING.P_EXPECTCRITICALSTOCKOFMIXCC); }
        }
        public int P_pipescc_Mill
        {
            // Uses the P_PIPE_AUGER_REDLER key, not a mill pipes key of its own.
            set { setSetting(USER_SETTING.P_PIPE_AUGER_REDLER, value); }
            get { return getIntSetting(USER_SETTING.P_PIPE_AUGER_REDLER); }
        }

        public int P_mill_outlet
        {
            set { setSetting(USER_SETTING.P_MILL_OUTLET, value); }
            get { return getIntSetting(USER_SETTING.P_MILL_OUTLET); }
        }

        public int P_activedeliverycc
        {
            set { setSetting(USER_SETTING.P_ACTIVEDELIVERYCC, value); }
            get { return getIntSetting(USER_SETTING.P_ACTIVEDELIVERYCC); }
        }

        public int P_backgroundrefillparamscc
        {
            set { setSetting(USER_SETTING.P_BACKGROUNDREFILLPARAMSCC, value); }
            get { return getIntSetting(USER_SETTING.P_BACKGROUNDREFILLPARAMSCC); }
        }

        public int P_deliveryplantoutletcc
        {
            set { setSetting(USER_SETTING.P_DELIVERYPLANTOUTLETCC, value); }
            get { return getIntSetting(USER_SETTING.P_DELIVERYPLANTOUTLETCC); }
        }

        public int P_df_mixsilocc
        {
            set { setSetting(USER_SETTING.P_DF_MIXSILOCC, value); }
            get { return getIntSetting(USER_SETTING.P_DF_MIXSILOCC); }
        }

        public int P_feedhoppercc
        {
            set { setSetting(USER_SETTING.P_FEEDHOPPERCC, value); }
            get { return getIntSetting(USER_SETTING.P_FEEDHOPPERCC); }
        }

        public int P_sectionsilocc
        {
            set { setSetting(USER_SETTING.P_SECTIONSILOCC, value); }
            get { return getIntSetting(USER_SETTING.P_SECTIONSILOCC); }
        }

        /// <summary>
        /// A new permission needs an enum name that starts with P_ to get the id 0 override,
        /// because getIntSetting tests the enum name's text and not the property name.
        /// </summary>
        public int P_taringoffeedhoppercc
        {
            set { setSetting(USER_SETTING.P_TARINGOFFEEDHOPPERCC, value); }
            get { return getIntSetting(USER_SETTING.P_TARINGOFFEEDHOPPERCC); }
        }
        //Serialization
        public UserData(SerializationInfo info, StreamingContext context)
        {
            // The table is created anew before the entries are replayed, because the setters
            // called below write into it through setSetting and would otherwise dereference null.
            userSettings = new Hashtable();

            // Declared outside the loop so that the catch block can report the property that was
            // being set.
            PropertyInfo propertyInfo = null;
            // Entries are visited in the order the enumerator yields them, so where two properties
            // share a settings key, the later entry decides the restored value.
            SerializationInfoEnumerator ser = info.GetEnumerator();
            while (ser.MoveNext())
            {
                // SetValue needs the entry's value to be assignable to the property's type; an
                // entry of another type throws ArgumentException, which the catch below handles
                // like a failed validation.
                try
                {
                    SerializationEntry entry = ser.Current;
                    // Matching is by exact, case-sensitive public property name, so renaming a
                    // property breaks reading of records written under the old name.
                    propertyInfo = this.GetType().GetProperty(entry.Name);
                    // UserSettings is skipped because the settings table is rebuilt entry by entry
                    // through the named properties. Entry names with no matching public property
                    // are ignored. Setters that validate still run here, so a stored value that
                    // fails their checks throws, is caught below, and leaves that field at its
                    // default.
                    if (propertyInfo != null && propertyInfo.Name != "UserSettings")
                        this.GetType().GetProperty(entry.Name).SetValue(this, entry.Value, null);
                }
                catch (Exception e)
                {
                    // The failing entry is logged to the console and skipped, and the loop goes on
                    // to the next entry, so one bad value does not lose the rest.
                    Console.WriteLine(e.Message + "\n" + e.StackTrace);
                    // propertyInfo holds the lookup from this iteration, or from the previous one
                    // if the cast on the entry threw first. If that lookup returned null, this
                    // line throws a NullReferenceException out of the catch block and aborts
                    // deserialization.
                    Console.WriteLine("propertyInfo.Name : " + propertyInfo.Name);
                }
            }
        }

        /// <summary>
        /// Because the class implements ISerializable, this method replaces the default
        /// field-by-field writing. A field survives a round trip only if it is written here and has
        /// a public settable property of the same name.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing the object's data is delegated to SerializationHelper, and the constructor
            // above expects entry names equal to public property names.
            SerializationHelper.serializeObject(info, this);
        }
    }
}
