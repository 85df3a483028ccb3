/// <summary>
/// Holds compile-time string constants used as Google Play Games IDs: six achievements, for three
/// rescue counts and three distances, plus one leaderboard.
/// </summary>
public static class GPGSIds
{
    public const string achievement_rescue_5_stretchers = "ACHIEVEMENT_ID_RESCUE_5";
    public const string achievement_rescue_50_stretchers = "ACHIEVEMENT_ID_RESCUE_50";
    public const string achievement_2500_distance = "ACHIEVEMENT_ID_DISTANCE_2500";
    public const string achievement_5000_distance = "ACHIEVEMENT_ID_DISTANCE_5000";
    public const string leaderboard_2d_ambulance_runner_leaderboard = "LEADERBOARD_ID_MAIN";
    public const string achievement_rescue_10_stretchers = "ACHIEVEMENT_ID_RESCUE_10";
    public const string achievement_1000_distance = "ACHIEVEMENT_ID_DISTANCE_1000";
}
