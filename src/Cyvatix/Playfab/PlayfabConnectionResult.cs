namespace Cyvatix.Playfab
{
    /// <summary>
    /// Результат входа в PlayFab.
    /// </summary>
    public enum PlayfabConnectionResult
    {
        Success,
        InvalidParams,
        InvalidTitleId,
        AccountNotFound,
        AccountBanned,
        InvalidEmailOrPassword,
        OtherError
    }
}
