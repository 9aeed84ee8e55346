// Stands in for the CAN IO interface (the device behind the server's IOServiceAgent): it listens on
// 127.0.0.1:<port> (argument, else IXVARIO_CANIO_PORT, else 9500) and speaks IOServiceAgent's frames,
// one BinaryFormatter object[] each. Every IOMsg is acknowledged with {"IOActionPerformed", msg} and
// printed ("out <node> <physicalId> <value> <type>"); {"INIT"} prints "init".
// Inputs are typed on stdin and reported as {"logicalUnitChanged", msg}:
//   di <node> <physicalId> <value>    digital input (as GuiServiceInterface.SimSetDigitalInState)
//   ai <node> <physicalId> <value>    analog input  (as GuiServiceInterface.SimSetAnalogInState)
//   usage: mono CanIoInterface.exe [port]
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace CanIoInterface
{
    public class Program
    {
        private static NetworkStream server;
        private static object writeLock = new object();

        public static void Main(string[] args)
        {
            string setting = Environment.GetEnvironmentVariable("IXVARIO_CANIO_PORT");
            int port = args.Length > 0 ? int.Parse(args[0]) : (setting != null && setting.Length > 0 ? int.Parse(setting) : 9500);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening " + port);
            Thread accept = new Thread(delegate ()
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Thread t = new Thread(serve);
                    t.IsBackground = true;
                    t.Start(client.GetStream());
                }
            });
            accept.IsBackground = true;
            accept.Start();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 4 && (words[0] == "di" || words[0] == "ai"))
                {
                    IODataMessage data = new IODataMessage();
                    bool digital = words[0] == "di";
                    data.IoMessageType = digital ? IO_MESSAGE_TYPE.MODULE_TO_PLC_SEND_DI_CONFIRMATION : IO_MESSAGE_TYPE.MODULE_TO_PLC_SEND_AI_CONFIRMATION;
                    data.ExitType = digital ? PHYSICIO_EXIT_TYPE.DIGITAL_INPUT : PHYSICIO_EXIT_TYPE.ANALOG_INPUT;
                    data.Node = int.Parse(words[1]);
                    data.PhysicalId = int.Parse(words[2]);
                    data.TheValue = int.Parse(words[3]);
                    IOMsg msg = new IOMsg();
                    msg.addDataMessage(data);
                    write(new object[] { "logicalUnitChanged", msg });
                }
                else
                {
                    Console.WriteLine("? " + line);
                }
            }
            listener.Stop();
        }

        private static void serve(object state)
        {
            NetworkStream stream = (NetworkStream)state;
            lock (writeLock)
            {
                server = stream;
            }
            BinaryFormatter reader = new BinaryFormatter();
            try
            {
                while (true)
                {
                    object[] frame = (object[])reader.Deserialize(stream);
                    if ((string)frame[0] == "INIT")
                    {
                        Console.WriteLine("init");
                    }
                    else if ((string)frame[0] == "IOMsg")
                    {
                        IOMsg msg = (IOMsg)frame[1];
                        foreach (IODataMessage data in msg.MessagesAL)
                        {
                            Console.WriteLine("out " + data.Node + " " + data.PhysicalId + " " + data.TheValue + " " + data.IoMessageType);
                        }
                        msg.Succeed = true;
                        write(new object[] { "IOActionPerformed", msg });
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("closed: " + e.Message);
            }
        }

        private static void write(object[] frame)
        {
            lock (writeLock)
            {
                if (server == null)
                {
                    Console.WriteLine("no server connected");
                    return;
                }
                try
                {
                    new BinaryFormatter().Serialize(server, frame);
                    server.Flush();
                }
                catch (Exception e)
                {
                    Console.WriteLine("write failed: " + e.Message);
                }
            }
        }
    }
}
