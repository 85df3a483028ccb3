#if UNITY_ANDROID || UNITY_IOS || (UNITY_WP8 && !UNITY_EDITOR) || UNITY_WINRT || UNITY_WP8_1

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }
}
#endif
