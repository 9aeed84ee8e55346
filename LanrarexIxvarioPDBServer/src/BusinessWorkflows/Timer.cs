/*
 * Counts a fixed number of clock ticks for a list of logic units. start subscribes this object to
 * the shared Clock's per-second updates. The first update activates the units, and each update
 * adds one second. Once the total reaches the configured seconds, stop unsubscribes and reports
 * each unit as deactivated.
 */
using System;
using System.Collections;
using System.Timers;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows {
    public class Timer : IClockObserver {

        private TimeSpan timeElapsed;
        private int timerSeconds;
        /// <summary>
        /// Entries are cast to int when printed, so each one must be a boxed int or the loop throws
        /// InvalidCastException.
        /// </summary>
        private ArrayList logicUnits;
        private bool activatingUnits;
        private bool unitsActivated;
        
        public Timer(int seconds, ArrayList logicUnits) {
            
            this.timeElapsed = new TimeSpan();
            this.timerSeconds = seconds;
            this.logicUnits = logicUnits;
            this.unitsActivated = false;
            this.activatingUnits = false;
        }

        public void start() {

            Clock.Instance.subscribeSecond(this);
        }

        public void stop() {

            Clock.Instance.unSubscribeSecond(this);
            for (int c = 0; c < (this.logicUnits.Count); c++) {
                Console.WriteLine("Deactivating logicunit number " + (int)this.logicUnits[c]);
            }
        }
    
        private void activateUnits() {
            for (int c = 0; c < (this.logicUnits.Count); c++) {
                Console.WriteLine("Activating logicunit number " + (int)this.logicUnits[c]);
            }
        }
    
        private void deactivate() {
        }

        public void pause() {
        }

        public void update(DateTime time) {

            LogToFile.Instance.logALineToFile("del;CO_up;bwTimer;1", false, EXTENDED_LOGGING.MEDIUM);

            // The flag is set before activating, so units are activated on the first tick only.
            if (!this.activatingUnits) {

                this.activatingUnits = true;
                this.activateUnits();
                this.unitsActivated = true;
            }


            if (this.unitsActivated) {

                this.timeElapsed = this.timeElapsed.Add(new TimeSpan(0, 0, 1));
                Console.WriteLine("Timer Elapsed " + this.timeElapsed.TotalSeconds);
                // The first tick also counts: with timerSeconds 3 the third update stops the
                // timer, and with 0 or less the first does.
                if (this.timeElapsed.TotalSeconds >= this.timerSeconds) {

                    Console.WriteLine("Timer done");

                    this.stop();
                }
            }

            LogToFile.Instance.logALineToFile("del;CO_up;bwTimer;-1", false, EXTENDED_LOGGING.MEDIUM);
        }
    }
}
