namespace Cyvatix.Tools
{
    /// <summary>
    /// Обработчик простых типов данных.
    /// </summary>
    [FloatXORCryptAttribute]
    [IntXORCryptAttribute]
    [Vector2XORCryptAttribute]
    [Vector3XORCryptAttribute]
    [Vector4XORCryptAttribute]
    [RectXORCryptAttribute]
    [StringListXORCryptAttribute]
    [StringXORCryptAttribute]
    public class CryptBasicTypes : Crypt
    {
    }
}
