#if UNITY_ANDROID || UNITY_IOS || (UNITY_WP8 && !UNITY_EDITOR) || UNITY_WINRT || UNITY_WP8_1

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1
    }
}
#endif
