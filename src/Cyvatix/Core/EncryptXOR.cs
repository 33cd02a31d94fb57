using System;


namespace Cyvatix.Core
{
    /// <summary>
    /// Шифрование и дешифровка значений.
    /// </summary>
    public class EncryptXOR
    {
        /// <summary> Ключ (по умолчанию - 250). </summary>
        public static byte Key = 250;

        /// <summary> Кодирует и декодирует переменную типа char. </summary>
        /// <param name="value"> Закодированная или декодированная переменная (для декодирования следует передавать значение с максимальным смещением по алфавиту - 8-ой бит). </param>
        public static char Char(char value)
        {
            // Only the first byte of the char is XORed, so only the low 8 bits change and applying
            // the method twice restores the original value.
            var data = BitConverter.GetBytes(value);
            // Example with Key 250: 'A' (65) becomes 65 ^ 250 = 187, and 187 ^ 250 gives 65 again.
            data[0] ^= Key;
            return BitConverter.ToChar(data, 0);
        }

        /// <summary> Кодирует и декодирует переменную типа string. </summary>
        /// <param name="value"> Закодированная или декодированная переменная.</param>
        public static string String(string value)
        {
            // The transform is applied to each character in turn, so calling String twice returns
            // the input. An empty string gives an empty result.
            var result = string.Empty;
            foreach (var c in value.ToCharArray())
                result += Char(c);
            return result;
        }

        /// <summary> Кодирует и декодирует переменную типа double. </summary>
        /// <param name="value"> Закодированная или декодированная переменная. </param>
        public static double Double(double value)
        {
            // Every byte is XORed with the same Key, so the same call both encodes and decodes.
            // The result may be NaN or infinity, but the bits still round-trip.
            var data = BitConverter.GetBytes(value);
            for (var i = 0; i < data.Length; i++)
                data[i] ^= Key;
            return BitConverter.ToDouble(data, 0);
        }

        /// <summary> Кодирует и декодирует переменную типа float. </summary>
        /// <param name="value"> Закодированная или декодированная переменная. </param>
        public static float Float(float value)
        {
            // The same self-inverse rule holds for the four bytes of a float. The encoded value
            // can be a NaN pattern, which should stay as a float and not be compared.
            var data = BitConverter.GetBytes(value);
            for (var i = 0; i < data.Length; i++)
                data[i] ^= Key;
            return BitConverter.ToSingle(data, 0);
        }

        /// <summary> Кодирует и декодирует переменную типа int. </summary>
        /// <param name="value"> Закодированная или декодированная переменная. </param>
        public static int Int(int value)
        {
            // All four bytes are XORed with Key, so applying the method twice returns the input.
            // With Key 250, zero encodes to bytes FA FA FA FA.
            var data = BitConverter.GetBytes(value);
            for (var i = 0; i < data.Length; i++)
                data[i] ^= Key;
            return BitConverter.ToInt32(data, 0);
        }

        /// <summary> Кодирует и декодирует переменную типа long. </summary>
        /// <param name="value"> Закодированная или декодированная переменная. </param>
        public static long Long(long value)
        {
            // All eight bytes are XORed with the same Key, so the method is its own inverse.
            var data = BitConverter.GetBytes(value);
            for (var i = 0; i < data.Length; i++)
                data[i] ^= Key;
            return BitConverter.ToInt64(data, 0);
        }

        /// <summary> Кодирует и декодирует переменную типа short. </summary>
        /// <param name="value"> Закодированная или декодированная переменная. </param>
        public static short Short(short value)
        {
            // Both bytes are XORed with Key, and a second call restores the value.
            var data = BitConverter.GetBytes(value);
            for (var i = 0; i < data.Length; i++)
                data[i] ^= Key;
            return BitConverter.ToInt16(data, 0);
        }

        /// <summary> Кодирует и декодирует переменную типа uint. </summary>
        /// <param name="value"> Закодированная или декодированная переменная. </param>
        public static uint UInt(uint value)
        {
            // The four bytes are XORed with the same Key, and a second call restores the value.
            var data = BitConverter.GetBytes(value);
            for (var i = 0; i < data.Length; i++)
                data[i] ^= Key;
            return BitConverter.ToUInt32(data, 0);
        }

        /// <summary> Кодирует и декодирует переменную типа ulong. </summary>
        /// <param name="value"> Закодированная или декодированная переменная. </param>
        public static ulong ULong(ulong value)
        {
            // All eight bytes are XORed with Key, so the method is its own inverse.
            var data = BitConverter.GetBytes(value);
            for (var i = 0; i < data.Length; i++)
                data[i] ^= Key;
            return BitConverter.ToUInt64(data, 0);
        }

        /// <summary> Кодирует и декодирует переменную типа ushort. </summary>
        /// <param name="value"> Закодированная или декодированная переменная. </param>
        public static ushort UShort(ushort value)
        {
            // Both bytes are XORed with Key, and a second call restores the value.
            var data = BitConverter.GetBytes(value);
            for (var i = 0; i < data.Length; i++)
                data[i] ^= Key;
            return BitConverter.ToUInt16(data, 0);
        }
    }
}
