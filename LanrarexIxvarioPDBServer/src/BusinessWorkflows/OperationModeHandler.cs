/*
 * Keeps one plant operation mode. It is read from the OPERATION_MODE setting on first use and
 * written back on every change. Both construction and every set also pass the STOP state to
 * ExecuteIOMsg. Observers are held as one multicast delegate. notifyObservers starts each observer
 * asynchronously, and cleanUp ends each call and logs any exception it raised. A single syncRoot
 * guards singleton creation, mode changes and subscriptions.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Holds the plant's operation mode, stored as the OPERATION_MODE system setting, and tells
    /// its observers asynchronously when it changes. In STOP mode ExecuteIOMsg sends nothing.
    /// </summary>
    public class OperationModeHandler : IOperationMode
    {
        private static OperationModeHandler instance;
        private static object syncRoot = new Object();

        private OperationMode m_operationMode;
        private OperationModeChanged m_observers;

        /// <summary>
        /// Starts in the stored mode; AUTOMATIC when none is stored.
        /// </summary>
        private OperationModeHandler()
        {
            m_operationMode = OperationMode.AUTOMATIC;
            // If no setting is stored or the read fails, the AUTOMATIC default above stays.
            Result r = SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.OPERATION_MODE);
            if (r.Succeed && r.EntityObject != null)
            {
                m_operationMode = (OperationMode)((SystemSettings)r.EntityObject).Value1;
            }
            ExecuteIOMsg.Instance.setOperationModeStop(m_operationMode == OperationMode.STOP);
        }

        public static OperationModeHandler Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new OperationModeHandler();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Setting a new mode stores it, and then notifies the observers.
        /// </summary>
        public OperationMode OperationMode
        {
            get { return m_operationMode; }
            set
            {
                lock (syncRoot)
                {
                    // A failed store is only logged. The mode in memory and the STOP flag still
                    // change, so memory and the stored setting can differ until the next set.
                    if (!SystemSettingsHolder.Instance.updateOperationMode(value).Succeed)
                    {
                        LogToFile.Instance.logALineToFile("OperationModeHandler: operation mode " + value + " could not be stored", true);
                    }
                    m_operationMode = value;
                    ExecuteIOMsg.Instance.setOperationModeStop(value == OperationMode.STOP);
                }
                // This runs outside the lock. Each observer receives m_operationMode as it is when
                // its call starts, so a quick second set can hand earlier observers the newer
                // mode.
                notifyObservers();
            }
        }

        public void subscribeOperationMode(IOperationModeObserver observer)
        {
            lock (syncRoot)
            {
                m_observers += new OperationModeChanged(observer.operationModeChanged);
            }
        }

        public void unsubscribeOperationMode(IOperationModeObserver observer)
        {
            lock (syncRoot)
            {
                // Delegate equality compares target and method, so this new delegate removes the
                // one that was added for the same observer.
                m_observers -= new OperationModeChanged(observer.operationModeChanged);
            }
        }

        public void notifyObservers()
        {
            // Delegates are immutable, so iterating this copy is unaffected by concurrent
            // subscribe or unsubscribe.
            OperationModeChanged observers = m_observers;
            if (observers == null)
            {
                return;
            }
            foreach (OperationModeChanged observer in observers.GetInvocationList())
            {
                observer.BeginInvoke(m_operationMode, new AsyncCallback(cleanUp), observer);
            }
        }

        /// <summary>
        /// EndInvoke rethrows an exception thrown by the observer. It is caught here so that one
        /// failing observer is only logged.
        /// </summary>
        public void cleanUp(IAsyncResult result)
        {
            try
            {
                ((OperationModeChanged)result.AsyncState).EndInvoke(result);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("OperationModeHandler: an observer failed: " + ex.Message, true);
            }
        }
    }
}
