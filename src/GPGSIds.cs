/// <summary>
/// Holds one compile-time string constant used as a leaderboard identifier.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_hoop_dash_leaderboard = "LEADERBOARD_ID_PLACEHOLDER";
}
