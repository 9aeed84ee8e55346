/*
 * Computes and checks a one-byte additive checksum: the sum of the bytes modulo 256, carried as
 * the last byte of a frame.
 */
using System;

namespace CenterCom
{
	public class CRCcalc
	{
		public CRCcalc()
		{
		}

        /// <summary>
        /// Throws on null and returns false on an empty array. It sums every byte but the last and
        /// compares the sum with the last byte, so {0x10, 0x20, 0xF0, 0x20} passes because 0x120
        /// wraps to 0x20.
        /// </summary>
        public static bool Check1(Byte[] bytes)
        {
            if (bytes.Length < 1)
                return false;

            byte res = calcSum1(bytes, (bytes.Length - 1));
            return (res == bytes[bytes.Length - 1]);
        }

        public static Byte[] Append1(Byte[] bytes)
        {
            Byte[] res = new Byte[bytes.Length + 1];
            Byte crc = calcSum1(bytes, bytes.Length);

            Buffer.BlockCopy(bytes, 0, res, 0, bytes.Length);
            // Only the first byte of the short is copied; on a little-endian host that is the low
            // byte, which equals crc.
            Buffer.BlockCopy(BitConverter.GetBytes((short)crc), 0, res, bytes.Length, 1);
            return res;
        }
        public static Byte[] Append1(Byte[] bytes, int start, int length)
	    {
            Byte[] res = new Byte[length+1];

            Buffer.BlockCopy(bytes, start, res, 0, length);
            // Sums the copied segment in res before the checksum slot is written.
            Byte crc = calcSum1(res, length);
            Buffer.BlockCopy(BitConverter.GetBytes((short)crc), 0, res, length, 1);
		    return res;
	    }

        private static byte calcSum1(Byte[] bytes, int length)
        {
            if (length > bytes.Length)
                length = bytes.Length;
            byte res = 0;

            for (int i = 0; i < length; i++)
                res += bytes[i];
            return res;
        }
        private static byte calcSum1(Byte[] bytes, int start, int length)
        {
            if (start >= bytes.Length)
                return 0;

            if ((start + length) > bytes.Length)
                length = bytes.Length - start;

            byte res = 0;

            for (int i = start; i < start+length; i++)
                res += bytes[i];
            return res;
        }
    }
}
