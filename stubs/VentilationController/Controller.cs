// Stands in for the ventilation controller that CenterCom.SerialCom talks to over a serial line
// (here a pty): "ATTE", a 12-byte header [link, passL, passH, reqtype, room, center, version, cmd,
// rxtx, addL, addH, len] and its 8-bit sum, then one block of at most 255 bytes plus its sum.
// rxtx 1 reads: answer [center, 0xA4, version, cmd, 0x81, sum], then the block. rxtx 0 writes:
// the same answer, the block comes, then [.., 0x81 or 0x82, sum]: 0x81 (OK, more to come) after
// a full 255-byte block, 0x82 (DONE) after a shorter one. A bad header sum gives 0xFE, a bad block
// sum 0xFD, another password 0xFB. Tables are kept in memory per center, room, command and version,
// zeros where nothing was written. Run: VentilationController <device> [password]; it ends when
// the device hangs up.
using System;
using System.Collections;
using System.IO;

namespace VentilationController
{
    public class Controller
    {
        private const byte OK = 0x81, DONE = 0x82, ERR_HEADER = 0xFE, ERR_BLOCK = 0xFD, ERR_PASSWORD = 0xFB;

        private string device;
        private int password;
        private Hashtable tables = new Hashtable();
        private FileStream tx;	// writes apart from reads: mono's FileStream sends a small read back on the next write

        public Controller(string device, int password)
        {
            this.device = device;
            this.password = password;
        }

        public static void Main(string[] args)
        {
            new Controller(args[0], args.Length > 1 ? int.Parse(args[1]) : 0).Run();
        }

        public void Run()
        {
            using (FileStream fs = new FileStream(device, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (tx = new FileStream(device, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                try
                {
                    while (Exchange(fs)) { }
                }
                catch (IOException) { }
            }
        }

        private bool Exchange(FileStream fs)
        {
            for (int matched = 0; matched < 4; )
            {
                int b = fs.ReadByte();
                if (b < 0)
                    return false;
                matched = (b == "ATTE"[matched]) ? matched + 1 : (b == 'A' ? 1 : 0);
            }
            byte[] header = ReadBytes(fs, 13);
            if (header == null)
                return false;
            if (Sum(header, 12) != header[12])
                return Answer(tx, header, ERR_HEADER);
            if (header[1] + (header[2] << 8) != password)
                return Answer(tx, header, ERR_PASSWORD);

            int add = header[9] + (header[10] << 8), len = header[11];
            byte[] table = Table(header[5] + "/" + header[4] + "/" + header[7] + "/" + header[6], add + len);
            Answer(tx, header, OK);
            if (header[8] == 1)
            {
                byte[] body = new byte[len + 1];
                Array.Copy(table, add, body, 0, len);
                body[len] = Sum(body, len);
                tx.Write(body, 0, body.Length);
                tx.Flush();
                return true;
            }
            byte[] block = ReadBytes(fs, len + 1);
            if (block == null)
                return false;
            if (Sum(block, len) != block[len])
                return Answer(tx, header, ERR_BLOCK);
            Array.Copy(block, 0, table, add, len);
            return Answer(tx, header, len == 255 ? OK : DONE);
        }

        /// <summary>Puts a table as the device holds it, such as the readings of the main table, which no write sets.</summary>
        public void Put(int center, int room, int command, int version, byte[] data)
        {
            data.CopyTo(Table(center + "/" + room + "/" + command + "/" + version, data.Length), 0);
        }

        private byte[] Table(string key, int size)
        {
            byte[] table = (byte[])tables[key];
            if (table == null || table.Length < size)
            {
                byte[] larger = new byte[size];
                if (table != null)
                    table.CopyTo(larger, 0);
                tables[key] = table = larger;
            }
            return table;
        }

        private static bool Answer(FileStream fs, byte[] header, byte code)
        {
            byte[] answer = new byte[] { header[5], 0xA4, header[6], header[7], code, 0 };
            answer[5] = Sum(answer, 5);
            fs.Write(answer, 0, answer.Length);
            fs.Flush();
            return true;
        }

        private static byte Sum(byte[] bytes, int length)
        {
            byte sum = 0;
            for (int i = 0; i < length; i++)
                sum += bytes[i];
            return sum;
        }

        private static byte[] ReadBytes(FileStream fs, int count)
        {
            byte[] buf = new byte[count];
            for (int n = 0; n < count; )
            {
                int r = fs.Read(buf, n, count - n);
                if (r <= 0)
                    return null;
                n += r;
            }
            return buf;
        }
    }
}
