// Stands in for the Port class (with Parity, StopBits) of the outside SerialNET serial library,
// with only the members CenterCom calls. The port is opened as a device file with a FileStream
// (Mono's SerialPort.Open fails on a pty). Port number n is the device named by the environment
// variable IXVARIO_PORT_COM<n> (e.g. IXVARIO_PORT_COM1=/dev/pts/7), else /dev/ttyS<n-1>.
// The line settings are applied with stty when the port is opened. Strings carry one byte per char.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace SerialNET
{
    public enum Parity { None, Odd, Even }

    public enum StopBits { One, Two }

    public class Port
    {
        private object parent;
        private int comPort = 1;
        private bool dtr;
        private int baudRate = 9600;
        private Parity parity = Parity.None;
        private StopBits stopBits = StopBits.One;
        private int byteSize = 8;
        private int bufferSize = 1;
        private FileStream stream;
        private string pending = "";

        public object Parent { get { return parent; } set { parent = value; } }
        public int ComPort { get { return comPort; } set { comPort = value; } }
        public bool DTR { get { return dtr; } set { dtr = value; } }
        public int BaudRate { get { return baudRate; } set { baudRate = value; } }
        public Parity Parity { get { return parity; } set { parity = value; } }
        public StopBits StopBits { get { return stopBits; } set { stopBits = value; } }
        public int ByteSize { get { return byteSize; } set { byteSize = value; } }
        public int BufferSize { get { return bufferSize; } set { bufferSize = value; } }

        /// <summary>
        /// Device path of the port number from IXVARIO_PORT_COM&lt;n&gt;, default /dev/ttyS&lt;n-1&gt;.
        /// </summary>
        public static string DevicePath(int comPort)
        {
            string path = Environment.GetEnvironmentVariable("IXVARIO_PORT_COM" + comPort);
            return (path != null && path.Length > 0) ? path : "/dev/ttyS" + (comPort - 1);
        }

        /// <summary>
        /// Setting true opens the device (throws if it cannot be opened or set up), false closes it.
        /// </summary>
        public bool Enabled
        {
            get { return stream != null; }
            set
            {
                if (value == (stream != null))
                    return;
                if (value)
                {
                    string path = DevicePath(comPort);
                    Stty(path);
                    stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                    pending = "";
                }
                else
                {
                    stream.Close();
                    stream = null;
                }
            }
        }

        private void Stty(string path)
        {
            string args = "-F " + path + " " + baudRate + " cs" + byteSize
                + (parity == Parity.None ? " -parenb" : (parity == Parity.Odd ? " parenb parodd" : " parenb -parodd"))
                + (stopBits == StopBits.Two ? " cstopb" : " -cstopb") + " raw -echo";
            ProcessStartInfo psi = new ProcessStartInfo("stty", args);
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            Process p = Process.Start(psi);
            string err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new IOException("Port COM" + comPort + " (" + path + "): " + err.Trim());
        }

        public void Write(string data)
        {
            byte[] bytes = StringToByteArray(data);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        /// <summary>
        /// Returns the next count bytes, or null if they have not all come within timeout ms.
        /// </summary>
        public string Read(int count, int timeout)
        {
            DateTime until = DateTime.Now.AddMilliseconds(timeout);
            while (pending.Length < count)
                if (!Fill(until))
                    return null;
            string res = pending.Substring(0, count);
            pending = pending.Substring(count);
            return res;
        }

        /// <summary>
        /// Skips input up to start and returns it up to and including the first end found from the
        /// start on (end may be start itself), or null if that has not come within timeout ms.
        /// </summary>
        public string Read(string start, string end, int timeout)
        {
            DateTime until = DateTime.Now.AddMilliseconds(timeout);
            while (true)
            {
                int s = pending.IndexOf(start, StringComparison.Ordinal);
                int e = (s < 0) ? -1 : pending.IndexOf(end, s, StringComparison.Ordinal);
                if (e >= 0)
                {
                    string res = pending.Substring(s, e + end.Length - s);
                    pending = pending.Substring(e + end.Length);
                    return res;
                }
                if (!Fill(until))
                    return null;
            }
        }

        /// <summary>
        /// Drops all input received and not yet read.
        /// </summary>
        public void Purge()
        {
            if (stream != null)
                while (Fill(DateTime.Now)) { }
            pending = "";
        }

        // Waits until input is there (at most until the given time) and adds it to pending.
        private bool Fill(DateTime until)
        {
            PollFd[] fds = new PollFd[1];
            fds[0].fd = stream.SafeFileHandle.DangerousGetHandle().ToInt32();
            fds[0].events = 1; // POLLIN
            int ready;
            do	// poll again when a signal (e.g. the runtime's garbage collector) interrupted it: EINTR
            {
                int wait = (int)(until - DateTime.Now).TotalMilliseconds;
                ready = poll(fds, 1, wait < 0 ? 0 : wait);
            } while (ready < 0 && Marshal.GetLastWin32Error() == 4);
            if (ready <= 0 || (fds[0].revents & 1) == 0)
                return false;
            byte[] buf = new byte[4096];
            int n = stream.Read(buf, 0, buf.Length);
            pending += ByteArrayToString(buf, n);
            return n > 0;
        }

        public static string ByteArrayToString(byte[] bytes)
        {
            return ByteArrayToString(bytes, bytes.Length);
        }

        private static string ByteArrayToString(byte[] bytes, int length)
        {
            StringBuilder sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
                sb.Append((char)bytes[i]);
            return sb.ToString();
        }

        public static byte[] StringToByteArray(string data)
        {
            byte[] bytes = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                bytes[i] = (byte)data[i];
            return bytes;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);
    }
}
