/*
 * Hands out staggered startup delays from one shared, lazily created instance, so that requests
 * coming close together are spread about three seconds apart. The field m_lastEndTime holds the
 * end of the latest delay handed out, and each call either starts a new window from now or pushes
 * that end three seconds further.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    public class DF_GetSecondsToWaitAtStartupBackgroundRefill_BC
    {
        private const int RESTART_PAUSE = 3;

        private static DF_GetSecondsToWaitAtStartupBackgroundRefill_BC instance;

        private DateTime m_lastEndTime;

        public static DF_GetSecondsToWaitAtStartupBackgroundRefill_BC Instance
        {
            get
            {
                if (instance != null)
                {
                    return instance;
                }
                return instance = new DF_GetSecondsToWaitAtStartupBackgroundRefill_BC();
            }
        }

        private DF_GetSecondsToWaitAtStartupBackgroundRefill_BC()
        {
        }

        public int getSecondsToWaitAtStartup()
        {
            // A zero or past end time starts a fresh window of RESTART_PAUSE seconds. Otherwise
            // the end time grows by three seconds and the rest of the window is returned, cut down
            // to whole seconds. Two calls in the same instant return 3, then 5 or 6.
            if (m_lastEndTime.Ticks==0 | m_lastEndTime.Ticks < DateTime.Now.Ticks)
            {
                m_lastEndTime = DateTime.Now.AddSeconds(RESTART_PAUSE);
                return RESTART_PAUSE;
            }
            m_lastEndTime=m_lastEndTime.AddSeconds(RESTART_PAUSE);
            TimeSpan diff = new TimeSpan(m_lastEndTime.Ticks - DateTime.Now.Ticks);

            return (int)diff.TotalSeconds;
        }
    }
}
