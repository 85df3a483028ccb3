#if UNITY_ANDROID || UNITY_IOS || (UNITY_WP8 && !UNITY_EDITOR) || UNITY_WINRT || UNITY_WP8_1

namespace GooglePlayGames.BasicApi
{
    // indicates a span of time; used in some leaderboard APIs
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}
#endif
