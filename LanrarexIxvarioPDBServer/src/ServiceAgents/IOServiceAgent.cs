/*
 * Carries IO messages from this server to the local CAN IO interface and passes the interface's
 * answers on to IOServiceInterface. The first send opens the connection, and each connection
 * starts its own reader thread. All sending runs under sendLock, so frames from different threads
 * never interleave and connecting or closing never overlaps a write. If a send fails, the failure
 * is logged and the connection is dropped, so the next send reconnects. The reader thread ends
 * when its stream fails.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    /// <summary>
    /// Link to the CAN IO interface on this machine: a TCP connection to 127.0.0.1 on the port of the
    /// IXVARIO_CANIO_PORT environment variable (default DEFAULT_PORT). Each frame is one object[]
    /// written with the BinaryFormatter: {"IOMsg", msg} and {"INIT"} go to the interface; its
    /// answers {"IOActionPerformed"|"IOActionFailed"|"logicalUnitChanged", msg},
    /// {"eventOnCANSucceeded"|"eventOnCANFailed", eventId} and
    /// {"errorOnModule"|"errorOnCANInterface", id, errorCode, subCode} go to IOServiceInterface.
    /// </summary>
    public class IOServiceAgent
    {
        public const int DEFAULT_PORT = 9500;

        /// <summary>
        /// Created on first use under instanceLock, so every thread shares one connection.
        /// </summary>
        private static IOServiceAgent instance;
        private static object instanceLock = new object();
        /// <summary>
        /// Guards client, stream and formatter; send and INIT both take it.
        /// </summary>
        private object sendLock = new object();
        private TcpClient client;
        private NetworkStream stream;
        private BinaryFormatter formatter = new BinaryFormatter();

        private IOServiceAgent()
        {
        }

        public static IOServiceAgent Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new IOServiceAgent();
                    }
                    return instance;
                }
            }
        }

        public static int Port
        {
            get
            {
                string s = Environment.GetEnvironmentVariable("IXVARIO_CANIO_PORT");
                // An unset or empty variable gives 9500. A value that does not parse throws inside
                // connect, where send catches and logs it and stream stays null.
                return (s == null || s.Length == 0) ? DEFAULT_PORT : int.Parse(s);
            }
        }

        /// <summary>
        /// Returns once the message is sent. The answer comes later through IOServiceInterface; a
        /// message that cannot be sent is only logged, and the caller's wait runs out.
        /// </summary>
        public void sendIOMessage(IOMsg msg)
        {
            send(new object[] { "IOMsg", msg });
        }

        /// <summary>
        /// Reconnects to the interface and has it initialise the bus.
        /// </summary>
        public void INIT()
        {
            // send takes the same lock again, which works because Monitor locks are reentrant.
            // Holding it across close and send keeps other senders from writing between those two
            // steps.
            lock (sendLock)
            {
                // Closing first makes send open a new connection, so INIT always goes out on a
                // fresh one. The old reader's Deserialize then fails and that thread ends.
                close();
                send(new object[] { "INIT" });
            }
        }

        private void send(object[] frame)
        {
            lock (sendLock)
            {
                try
                {
                    // stream is null before the first send and after any failed send or INIT.
                    if (stream == null)
                    {
                        connect();
                    }
                    formatter.Serialize(stream, frame);
                    stream.Flush();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.LogALineToCANlog("IOServiceAgent: " + e.Message, false);
                    // The failed frame is not resent; dropping the connection only makes the next
                    // send reconnect.
                    close();
                }
            }
        }

        private void connect()
        {
            client = new TcpClient();
            client.Connect(IPAddress.Loopback, Port);
            stream = client.GetStream();
            // The stream is passed as a parameter, so the reader keeps its own connection even
            // after close resets the fields.
            Thread reader = new Thread(new ParameterizedThreadStart(readAnswers));
            reader.Name = "IOServiceAgent_Read";
            // A background thread does not keep the process alive at shutdown.
            reader.IsBackground = true;
            reader.Start(stream);
        }

        private void close()
        {
            if (client != null)
            {
                client.Close();
            }
            client = null;
            stream = null;
        }

        private void readAnswers(object state)
        {
            NetworkStream answers = (NetworkStream)state;
            // The reader uses its own formatter, so it never touches the one guarded by sendLock.
            BinaryFormatter reader = new BinaryFormatter();
            try
            {
                while (true)
                {
                    object[] frame = (object[])reader.Deserialize(answers);
                    // Frames with an unknown first element are skipped, and reading continues.
                    switch ((string)frame[0])
                    {
                        case "IOActionPerformed":
                            // The handlers run on this reader thread, one frame at a time, in the
                            // order the frames arrived.
                            IOServiceInterface.Instance.IOActionPerformed((IOMsg)frame[1]);
                            break;
                        case "IOActionFailed":
                            IOServiceInterface.Instance.IOActionFailed((IOMsg)frame[1]);
                            break;
                        case "logicalUnitChanged":
                            IOServiceInterface.Instance.logicalUnitChanged((IOMsg)frame[1]);
                            break;
                        case "eventOnCANSucceeded":
                            IOServiceInterface.Instance.eventOnCANSucceeded((int)frame[1]);
                            break;
                        case "eventOnCANFailed":
                            IOServiceInterface.Instance.eventOnCANFailed((int)frame[1]);
                            break;
                        case "errorOnModule":
                            IOServiceInterface.Instance.errorOnModule((int)frame[1], (int)frame[2], (string)frame[3]);
                            break;
                        case "errorOnCANInterface":
                            IOServiceInterface.Instance.errorOnCANInterface((int)frame[1], (int)frame[2], (string)frame[3]);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any read error, including the stream closing, ends this thread. Answers are read
                // again only after a later send connects.
                LogToFile.Instance.LogALineToCANlog("IOServiceAgent: connection closed: " + e.Message, false);
            }
        }
    }
}
