namespace Cyvatix.WebServices
{
    /// <summary>
    /// Тип обёртки сервиса. The names are those stored in the backend's provider queues.
    /// </summary>
    public enum WrapperType
    {
        PARSE,
        DUMMY,
        AD_COLONY,
        FLURRY,
        APPLE_APP_STORE,
        APPLE_GAME_CENTER,
        GOOGLE_PLAY_GAMES,
        IAD,
        OPEN_IAB,
        UNITY_ANALYTICS,
        PLAY_FAB
    }

    /// <summary>
    /// Магазин приложений.
    /// </summary>
    public enum StoreType
    {
        NONE,
        WINDOWS,
        APPLAND,
        APTOIDE,
        AMAZON,
        GOOGLE,
        NOKIA,
        SAMSUNG,
        SKUBIT,
        SKUBIT_TEST,
        SLIDEME,
        YANDEX
    }
}
