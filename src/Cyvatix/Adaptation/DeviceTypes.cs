namespace Cyvatix.Adaptation
{
    /// <summary>
    /// Form factor of the device, part of the scene names.
    /// </summary>
    public enum FormFactorTypes
    {
        Phone,
        Tablet
    }

    /// <summary>
    /// Pixel density of the screen, part of the scene names.
    /// </summary>
    public enum ScaleCoefficientTypes
    {
        X1,
        X2,
        X3
    }
}
