namespace Cyvatix.Core
{
    /// <summary>
    /// Сериализатор.
    /// </summary>
    public interface ISerializer
    {
        bool Serialize(object value);
    }

    /// <summary>
    /// Десериализатор.
    /// </summary>
    public interface IDeserializer
    {
        bool Deserialize(out object result);
    }
}
