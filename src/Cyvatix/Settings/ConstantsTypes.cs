namespace Cyvatix.Settings
{
    /// <summary>
    /// Type of a constant's text value.
    /// </summary>
    public enum ConstantsTypes
    {
        TypeFloat,
        TypeInt,
        TypeString,
        TypeStringList,
        TypeBool,
        TypeVector2,
        TypeVector3,
        TypeRect,
        TypeColor,
        TypeColor32
    }

    /// <summary>
    /// Platform of an edition.
    /// </summary>
    public enum Platforms
    {
        Android,
        IOS,
        WindowsPhone
    }
}
