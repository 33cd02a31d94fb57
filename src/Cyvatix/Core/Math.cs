namespace Cyvatix.Core
{
    /// <summary>
    /// Простой метод шифрования и дешифрования строки.
    /// </summary>
    public class Math
    {
        /// <summary>
        /// Простое шифрование строки, по заданному ключу.
        /// </summary>
        /// <param name="str">Строка для шифрования.</param>
        /// <param name="key">Ключ.</param>
        /// <returns>Результат.</returns>
        public static string SimpleEncrypt(string str, int key)
        {
            var chars = str.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // Each char code is shifted by key. Decoding uses the negative key. The cast keeps
                // only the low 16 bits, so the shift wraps, for example 65535 + 1 becomes 0.
                chars[i] = (char)(chars[i] + key);
            }
            return new string(chars, 0, chars.Length);
        }

        /// <summary>
        /// Простое шифрование строки (по каждому символу строки, начиная с конца, добавлем значения предыдущего и сохраняем по текущему).
        /// </summary>
        /// <param name="str">Строка для шифрования.</param>
        /// <returns>Результат.</returns>
        public static string SimpleEncrypt(string str)
        {
            var chars = str.ToCharArray();
            // The loop runs from the end so each character adds the still-original previous one.
            // For example "ABC" (65,66,67) becomes 65,131,133. Index 0 is unchanged.
            for (var i = chars.Length - 1; i > 0; i--)
            {
                chars[i] = (char)(chars[i] + chars[i - 1]);
            }
            return new string(chars, 0, chars.Length);
        }

        /// <summary>
        /// Простое дешифрование строки (по каждому символу строки, начиная с 1, вычитаем значения предыдущего и сохраняем по текущему).
        /// </summary>
        /// <param name="str"> Строка для дешифрирования. </param>
        /// <returns> Дешифрированная строка. </returns>
        public static string SimpleDecrypt(string str)
        {
            var chars = str.ToCharArray();
            // The loop runs from the start, so chars[i - 1] is already decoded when it is
            // subtracted, which undoes the backward summing. For example 65,131,133 becomes
            // 65,66,67.
            for (var i = 1; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] - chars[i - 1]);
            }
            return new string(chars, 0, chars.Length);
        }
    }
}
