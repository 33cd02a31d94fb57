/*
 * Masks values by XOR-ing their bytes with the shared Key byte. Each method is its own inverse:
 * applying it twice with the same Key returns the original value, so one call both hides and
 * restores. Key is a public static field read on every call, so it must hold the same value when a
 * value is masked and when it is restored.
 */
using System;

namespace Cyvatix.Tools
{

    /// <summary>
    /// Класс с методами для шифрования значений через XOR.
    /// </summary>
    public class EncryptXOR
    {

        /// <summary>
        ///  Число, используемое при обработке.
        /// </summary>
        public static byte Key = 250;

        /// <summary>
        /// Only convert[0] is XOR-ed, and on a little-endian platform that is the low byte. The
        /// high byte is untouched, so a char from U+0400 to U+04FF maps to another char in that
        /// same range.
        /// </summary>
        public static char Char(char value)
        {
            byte[] convert = BitConverter.GetBytes(value);
            convert[0] ^= Key;
            return BitConverter.ToChar(convert, 0);
        }
        /// <summary>
        /// Builds the result one character at a time through Char, so the output has the same
        /// length as the input. A null value throws NullReferenceException at ToCharArray.
        /// </summary>
        public static string String(string value)
        {
            string val = string.Empty;
            foreach (var item in value.ToCharArray())
            {
                val += Char(item);
            }
            return val;
        }

        /// <summary>
        /// Unlike Char, every byte of the value is XOR-ed, here all eight. The result can be any
        /// bit pattern of the type.
        /// </summary>
        public static double Double(double value)
        {
            byte[] convert = BitConverter.GetBytes(value);
            for (int i = 0; i < convert.Length; i++)
            {
                convert[i] ^= Key;
            }
            return BitConverter.ToDouble(convert, 0);
        }
        public static float Float(float value)
        {
            byte[] convert = BitConverter.GetBytes(value);
            for (int i = 0; i < convert.Length; i++)
            {
                convert[i] ^= Key;
            }
            return BitConverter.ToSingle(convert, 0);
        }
        /// <summary>
        /// x ^ Key ^ Key equals x byte by byte, so Int(Int(x)) == x for every int. The same holds
        /// for each integer variant below.
        /// </summary>
        public static int Int(int value)
        {
            byte[] convert = BitConverter.GetBytes(value);
            for (int i = 0; i < convert.Length; i++)
            {
                convert[i] ^= Key;
            }
            return BitConverter.ToInt32(convert, 0);
        }
        public static long Long(long value)
        {
            byte[] convert = BitConverter.GetBytes(value);
            for (int i = 0; i < convert.Length; i++)
            {
                convert[i] ^= Key;
            }
            return BitConverter.ToInt64(convert, 0);
        }
        public static short Short(short value)
        {
            byte[] convert = BitConverter.GetBytes(value);
            for (int i = 0; i < convert.Length; i++)
            {
                convert[i] ^= Key;
            }
            return BitConverter.ToInt16(convert, 0);
        }
        public static uint UInt(uint value)
        {
            byte[] convert = BitConverter.GetBytes(value);
            for (int i = 0; i < convert.Length; i++)
            {
                convert[i] ^= Key;
            }
            return BitConverter.ToUInt32(convert, 0);
        }
        public static ulong ULong(ulong value)
        {
            byte[] convert = BitConverter.GetBytes(value);
            for (int i = 0; i < convert.Length; i++)
            {
                convert[i] ^= Key;
            }
            return BitConverter.ToUInt64(convert, 0);
        }
        public static ushort UShort(ushort value)
        {
            byte[] convert = BitConverter.GetBytes(value);
            for (int i = 0; i < convert.Length; i++)
            {
                convert[i] ^= Key;
            }
            return BitConverter.ToUInt16(convert, 0);
        }

    }

}
