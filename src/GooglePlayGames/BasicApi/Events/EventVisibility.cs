#if UNITY_ANDROID || UNITY_IOS || (UNITY_WP8 && !UNITY_EDITOR) || UNITY_WINRT || UNITY_WP8_1

namespace GooglePlayGames.BasicApi.Events
{
    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2
    }

}
#endif
