/*
 * Sends text messages through a serial SMS modem to every configured gateway phone number, logs
 * the result of each send as an alarm log event, and resets alarms when a gateway number replies
 * with an alarm key. The singleton constructor reads the COM port and baud rate settings, and only
 * when both are positive does it open the modem and subscribe to its events. Each send returns a
 * transaction id that is stored with the message, so the later send-result event can be matched
 * back to its number, PDB id and error id. An incoming reply such as "3-17" is split into a PDB id
 * and an error id and passed to resetAlarm, which resets the alarm either on this machine or on a
 * remote PDB.
 */
using System;
using SMSGateway;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    public class SmsServiceAgent
    {
        /// <summary>
        /// Holds the details of one outgoing message until the modem reports its outcome, so the
        /// result event can log the number, PDB id and error id.
        /// </summary>
        class Sms
        {
            public string number;
            public int pdbId;
            public Int64 errorId;
            public string message;

            public Sms(string number, int pdbId, Int64 errorId, string message)
            {
                this.number = number;
                this.pdbId = pdbId;
                this.errorId = errorId;
                this.message = message;
            }
        }


        /// <summary>
        /// Maps the transaction id returned by SendSmsAsPDU to its Sms record. Entries are added
        /// only when the submission returned an id other than -1.
        /// </summary>
        Hashtable smsCurrentlyBeingProcessed = new Hashtable();
        /// <summary>
        /// Keyed by "pdbId-errorId", the same text that prefixes each alarm message.
        /// </summary>
        Hashtable alarms = new Hashtable();
        private static SmsServiceAgent instance;
        Main smsGateWay;
        /// <summary>
        /// Splits a reply such as "3-17" into the PDB id "3" and the error id "17".
        /// </summary>
        char[] seperator = { '-' };
        /// <summary>
        /// Static and false until the constructor finds a positive port and baud rate, and both
        /// send methods do nothing while it is false.
        /// </summary>
        public static bool HasSmsGateway = false;

        /// <summary>
        /// Both settings must load and both values must be above zero. A port value of 3 opens
        /// "COM3", and the PIN setting is padded to four digits, so 42 becomes "0042". The baud
        /// rate is only checked here and is not passed to InitCommunication.
        /// </summary>
        private SmsServiceAgent()
        {
            Result result_com;
            Result result_baudrate;

            result_com = SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.SMS_GATEWAY_COMPORT);
            result_baudrate = SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.SMS_GATEWAY_BAUDRATE);

            if (result_com.Succeed && result_baudrate.Succeed && ((SystemSettings)result_com.EntityObject).Value1 > 0 &&
                ((SystemSettings)result_baudrate.EntityObject).Value1 > 0)
            {
                HasSmsGateway = true;
                smsGateWay = Main.Instance;
                smsGateWay.InitCommunication("COM" + ((SystemSettings)result_com.EntityObject).Value1, padWithLeadingZeros(((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.SMS_MODULE_PIN).EntityObject).Value1, 4) ?? "");
                smsGateWay.NewSmsEvent += new Main.NewSmsDelegate(smsGateWay_NewSmsEvent);
                smsGateWay.CommandSendEvent += new Main.CommandObjectDelegate(smsGateWay_CommandSendEvent);
                smsGateWay.IlligalPin += new Main.IlligalPinDelegate(smsGateWay_IlligalPin);
                smsGateWay.LostNetwork += new Main.LostNetworkDelegate(smsGateWay_LostNetwork);
            }

        }
        /// <summary>
        /// For number 7 and length 4, length becomes 4 - 1 = 3 and three zeros are prepended,
        /// giving "0007". A number that already has at least that many digits, such as 12345, is
        /// returned unchanged.
        /// </summary>
        private String padWithLeadingZeros(int number, int length)
        {
            String s = "" + number;

            length = length - s.Length;
            if (length > 0)
            {
                while (length-- > 0)
                {
                    s = "0" + s;
                }
            }

            return s;
        }

        /// <summary>
        /// The first access runs the constructor, and that run is what sets HasSmsGateway and opens
        /// the modem.
        /// </summary>
        public static SmsServiceAgent Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SmsServiceAgent();
                }
                return instance;
            }
        }


        /// <summary>
        /// The text starts with the key "pdbId-errorId", a space and a newline, so pdbId 3 and
        /// errorId 17 give "3-17 \n" followed by the message. The recipient can reply "3-17" to
        /// reset the alarm. Numbers that are empty or "0" are skipped. A result of -1 is logged as
        /// a failure at once, and any other id is tracked until the modem reports back.
        /// </summary>
        public void sendAlarmSms(int pdbId, Int64 errorId, string message)
        {
            if (HasSmsGateway)
            {
                ArrayList sGateWays = null;
                sGateWays = (ArrayList)SMSGateWayHolder.Instance.getAllSMSGateWaysAL().EntityObject;

                alarms[pdbId + "-" + errorId] = false;
                foreach (SMSGateWay g in sGateWays)
                {
                    if (g.PhoneNum != "" && g.PhoneNum != "0")
                    {
                        int txId = CommandObject.SendSmsAsPDU(g.PhoneNum, pdbId + "-" + errorId + " \n" + message);
                        if (txId == -1)
                        {
                            failedToSendSms(g.PhoneNum, pdbId, errorId, message);
                        }
                        else
                        {
                            smsCurrentlyBeingProcessed[txId] = new Sms(g.PhoneNum, pdbId, errorId, message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like sendAlarmSms but adds no key prefix. Log entries use this machine's id as the
        /// PDB id and 0 as the error id.
        /// </summary>
        public void sendSms(string message)
        {
            if (HasSmsGateway)
            {
                ArrayList sGateWays = null;
                sGateWays = (ArrayList)SMSGateWayHolder.Instance.getAllSMSGateWaysAL().EntityObject;

                foreach (SMSGateWay g in sGateWays)
                {
                    if (g.PhoneNum != "" && g.PhoneNum != "0")
                    {
                        int txId = CommandObject.SendSmsAsPDU(g.PhoneNum, message);
                        if (txId == -1)
                        {
                            logEvent(false, g.PhoneNum, ProcessControllerHolder.Instance.ThisMachine.Id, 0, message);
                        }
                        else
                        {
                            smsCurrentlyBeingProcessed[txId] = new Sms(g.PhoneNum, ProcessControllerHolder.Instance.ThisMachine.Id, 0, message);
                        }
                    }
                }
            }
        }


        public void init()
        {
        }

        /// <summary>
        /// Only the first message in the list is handled. A reply that does not parse as two
        /// numbers, such as "abc-x", is dropped by the inner catch. Any other exception is written
        /// to the console.
        /// </summary>
        private void smsGateWay_NewSmsEvent(System.Collections.ArrayList Messages)
        {
            try
            {
                if (Messages.Count <= 0)
                    return;

                SmsMessageIn smsMessageIn = (SmsMessageIn)Messages[0];
                // Only an SMS from one of the gateway numbers that alarms go to is acted on.
                if (smsMessageIn.Message != null && isGatewayNumber(smsMessageIn.PhoneNumber))
                {
                    string message = smsMessageIn.Message;

                    // This matches only when the reply is exactly a key such as "3-17", with
                    // nothing after it.
                    if (alarms.ContainsKey(message))
                    {
                        alarms[message] = false;
                    }
                    string[] alarm = message.Split(seperator);
                    if (alarm.Length > 1)
                    {
                        try
                        {
                            int pdbId = int.Parse(alarm[0]);
                            Int64 errorId = Int64.Parse(alarm[1]);
                            resetAlarm(pdbId, errorId);
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message + "\r\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// The gateway numbers are stored as international digits without the '+' that the
        /// sender's number carries.
        /// </summary>
        private bool isGatewayNumber(string number)
        {
            foreach (SMSGateWay g in (ArrayList)SMSGateWayHolder.Instance.getAllSMSGateWaysAL().EntityObject)
            {
                if (g.PhoneNum != "" && g.PhoneNum == number.TrimStart('+'))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Ids not found in the table are ignored. The status flag alone decides whether success or
        /// failure is logged.
        /// </summary>
        private void smsGateWay_CommandSendEvent(int id, bool status, SMSGateway.ERROR_CODE error)
        {

            if (smsCurrentlyBeingProcessed.ContainsKey(id))
            {
                Sms sms = (Sms)smsCurrentlyBeingProcessed[id];
                if (status)
                {
                    succesfullySendSms(sms.number, sms.pdbId, sms.errorId, sms.message);
                }
                else
                {
                    failedToSendSms(sms.number, sms.pdbId, sms.errorId, sms.message);
                }
            }
        }


        private void failedToSendSms(string number, int pdbId, Int64 errorId, string message)
        {
            logEvent(false, number, pdbId, errorId, message);
        }

        private void succesfullySendSms(string number, int pdbId, Int64 errorId, string message)
        {
            logEvent(true, number, pdbId, errorId, message);
        }

        /// <summary>
        /// The error id goes into Long1 and the PDB id into Int2, under the ALARM log group. The
        /// entry type records whether the send succeeded or failed.
        /// </summary>
        private void logEvent(bool succesfull, string number, int pdbId, Int64 errorId, string message)
        {
            LogEvent le = new LogEvent();

            le.DatoTid = DateTime.Now;
            le.LogGroup = LOGEVENT_LOG_GROUP.ALARM;
            le.ProgramProcessNo = 0;//OPTIONAL
            le.ScaleActualWeight = 0;//OPTIONAL
            le.ScaleNo = 0;//OPTIONAL
            le.StepNo = 0;//OPTIONAL
            le.Long1 = errorId;
            le.Int2 = pdbId;
            le.SMSNumber = number;
            if (succesfull)
                le.LogEntryType = LOGEVENT_ENTRY_TYPE.SMS_SENT_CONCERNING_ALARM;
            else
                le.LogEntryType = LOGEVENT_ENTRY_TYPE.FAILED_TO_SEND_SMS_CONCERNING_ALARM;

            LogEventHolder.Instance.insertLogEventDB(le);
        }


        /// <summary>
        /// When pdbId is this machine, the current hard alarm is reset only if its number equals
        /// errorId. Any other pdbId is forwarded to PDBServiceAgent to reset the alarm on that
        /// remote PDB.
        /// </summary>
        internal void resetAlarm(int pdbId, Int64 errorId)
        {
            HardAlarm ha = null;
            if (pdbId == ProcessControllerHolder.Instance.ThisMachine.Id)
            {
                ha = (HardAlarm)AlarmHolder.Instance.getHardAlarm().EntityObject;
                if (ha.HardAlarmNo == errorId)
                {
                    AlarmController.Instance.systemResetHardAlarm(ha);
                    AlarmController.Instance.systemResetHardAlarm(ha);
                }
            }
            else
            {
                PDBServiceAgent.Instance.resetRemoteAlarm(errorId, pdbId);
            }
        }

        private void illigalPin()
        {
        }

        private void lostNetwork()
        {
        }


        /// <summary>
        /// Forwards to illigalPin, whose body is empty, so this event has no effect here.
        /// </summary>
        private void smsGateWay_IlligalPin()
        {
            illigalPin();
        }

        /// <summary>
        /// Forwards to lostNetwork, whose body is empty, so this event has no effect here.
        /// </summary>
        private void smsGateWay_LostNetwork()
        {
            lostNetwork();
        }
    }
}
