/*
 * Samples the scale's ActualContentKg once a second and alarms when the weight has stalled. start
 * stores the current weight and time as the reference, and the timer is created only if none
 * exists. Each tick moves the reference forward when the weight has dropped by at least
 * MinWeighingKg; once the reference is MinWeighingSec old, the tick disposes the timer and sends
 * the alarm. stop and check share m_syncRoot, and a null m_timer makes a late tick return at once.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Watches a scale while it feeds a pen: when its weight has not gone down by MinWeighingKg
    /// within MinWeighingSec, it raises one soft alarm (DISTRIBUTION_QUANTITY_TOO_SMALL, Int1
    /// the pen) and stops watching. The distribution reacts to that alarm.
    /// </summary>
    public class FlowRateMonitor
    {
        private const int CHECK_INTERVAL_MSEC = 1000;

        private Scale m_scale;
        private int m_penId;
        private int m_programProcessNumber;
        private int m_stepNumber;
        private ProgramLineType m_programLineType;

        private System.Threading.Timer m_timer;
        private object m_syncRoot = new Object();
        private double m_referenceKg;
        private DateTime m_referenceTime;

        public FlowRateMonitor(Scale scale, int penId, int programProcessNumber, int stepNumber, ProgramLineType programLineType)
        {
            m_scale = scale;
            m_penId = penId;
            m_programProcessNumber = programProcessNumber;
            m_stepNumber = stepNumber;
            m_programLineType = programLineType;
        }

        /// <summary>
        /// A derived class can override this to send another code with the same alarm fields.
        /// </summary>
        protected virtual SOFT_ALARM_CODE AlarmCode
        {
            get { return SOFT_ALARM_CODE.DISTRIBUTION_QUANTITY_TOO_SMALL; }
        }

        public void start()
        {
            lock (m_syncRoot)
            {
                // Calling start while already running only resets the reference; the existing
                // timer is kept.
                m_referenceKg = m_scale.ActualContentKg;
                m_referenceTime = DateTime.Now;
                if (m_timer == null)
                {
                    m_timer = new System.Threading.Timer(new System.Threading.TimerCallback(check), null, CHECK_INTERVAL_MSEC, CHECK_INTERVAL_MSEC);
                }
            }
        }

        public void stop()
        {
            lock (m_syncRoot)
            {
                if (m_timer != null)
                {
                    m_timer.Dispose();
                    m_timer = null;
                }
            }
        }

        private void check(object state)
        {
            try
            {
                lock (m_syncRoot)
                {
                    if (m_timer == null)
                    {
                        return;
                    }
                    double kg = m_scale.ActualContentKg;
                    // Example: reference 500 kg, MinWeighingKg 2: at 497.5 kg the reference moves
                    // to 497.5 and the clock restarts; at 499 kg it stays. A rising weight never
                    // counts as progress.
                    if (m_referenceKg - kg >= m_scale.MinWeighingKg)
                    {
                        m_referenceKg = kg;
                        m_referenceTime = DateTime.Now;
                        return;
                    }
                    if (DateTime.Now.Subtract(m_referenceTime).TotalSeconds < m_scale.MinWeighingSec)
                    {
                        return;
                    }
                    // The timer is disposed inside the lock before alarming, so each start raises
                    // at most one alarm.
                    m_timer.Dispose();
                    m_timer = null;
                }
                // The alarm is built and sent outside the lock, so AlarmController never runs
                // while m_syncRoot is held.
                LogToFile.Instance.logALineToFile("FlowRateMonitor: scale " + m_scale.Id + " lost less than " + m_scale.MinWeighingKg +
                    " kg in " + m_scale.MinWeighingSec + " s (pen " + m_penId + ")", true);
                SoftAlarm softAlarm = new SoftAlarm();
                softAlarm.AlarmCode = AlarmCode;
                softAlarm.AlarmStatus = SOFT_ALARM_STATUS.ARISEN;
                softAlarm.AlarmTime = DateTime.Now;
                softAlarm.AlarmProgramTime = ProgramClock.Instance.getTime();
                softAlarm.ScaleId = m_scale.Id;
                softAlarm.ProgramProcessNo = m_programProcessNumber;
                softAlarm.StepNo = m_stepNumber;
                softAlarm.ProgramLineType = m_programLineType;
                softAlarm.Int1 = m_penId;
                AlarmController.Instance.systemSoftAlarm(softAlarm);
            }
            catch (Exception ex)
            {
                // Caught here because an exception leaving a Threading.Timer callback would be
                // unhandled on a pool thread.
                LogToFile.Instance.logALineToFile("FlowRateMonitor.check : Error " + ex.Message, false);
            }
        }
    }
}
