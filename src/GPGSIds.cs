/// <summary>
/// Holds identifier strings for achievements and a leaderboard as constants, with no state or
/// methods. Each value is its field name upper-cased with ID_ inserted after the leading word, so
/// achievement_win_10_game_in_room_1 maps to ACHIEVEMENT_ID_WIN_10_GAME_IN_ROOM_1. Because these
/// are const, their values are compiled into any code that reads them, so a changed value only
/// takes effect once that code is rebuilt.
/// </summary>
public static class GPGSIds {
    /// <summary>
    /// Entries for rooms 1 to 4 are interleaved in no fixed order, so look them up by name rather
    /// than by position.
    /// </summary>
    public const string achievement_finish_7_round_game_in_room_4 = "ACHIEVEMENT_ID_FINISH_7_ROUND_GAME_IN_ROOM_4";
    public const string achievement_finish_7_round_game_in_room_3 = "ACHIEVEMENT_ID_FINISH_7_ROUND_GAME_IN_ROOM_3";
    public const string achievement_finish_5_round_game_in_room_1 = "ACHIEVEMENT_ID_FINISH_5_ROUND_GAME_IN_ROOM_1";
    public const string achievement_finish_5_round_game_in_room_3 = "ACHIEVEMENT_ID_FINISH_5_ROUND_GAME_IN_ROOM_3";
    public const string achievement_finish_5_round_game_in_room_2 = "ACHIEVEMENT_ID_FINISH_5_ROUND_GAME_IN_ROOM_2";
    public const string achievement_win_50_game_in_room_2 = "ACHIEVEMENT_ID_WIN_50_GAME_IN_ROOM_2";
    public const string achievement_finish_5_round_game_in_room_4 = "ACHIEVEMENT_ID_FINISH_5_ROUND_GAME_IN_ROOM_4";
    /// <summary>
    /// This is the only leaderboard entry; every other constant here is an achievement.
    /// </summary>
    public const string leaderboard_total_point = "LEADERBOARD_ID_TOTAL_POINT";
    public const string achievement_finish_7_round_game_in_room_1 = "ACHIEVEMENT_ID_FINISH_7_ROUND_GAME_IN_ROOM_1";
    /// <summary>
    /// Unlike the win and round entries, this one carries no room number.
    /// </summary>
    public const string achievement_finish_game_with_joker = "ACHIEVEMENT_ID_FINISH_GAME_WITH_JOKER";
    public const string achievement_finish_7_round_game_in_room_2 = "ACHIEVEMENT_ID_FINISH_7_ROUND_GAME_IN_ROOM_2";
    public const string achievement_win_10_game_in_room_4 = "ACHIEVEMENT_ID_WIN_10_GAME_IN_ROOM_4";
    public const string achievement_win_50_game_in_room_3 = "ACHIEVEMENT_ID_WIN_50_GAME_IN_ROOM_3";
    public const string achievement_win_10_game_in_room_1 = "ACHIEVEMENT_ID_WIN_10_GAME_IN_ROOM_1";
    public const string achievement_win_10_game_in_room_3 = "ACHIEVEMENT_ID_WIN_10_GAME_IN_ROOM_3";
    public const string achievement_win_10_game_in_room_2 = "ACHIEVEMENT_ID_WIN_10_GAME_IN_ROOM_2";
    public const string achievement_win_50_game_in_room_1 = "ACHIEVEMENT_ID_WIN_50_GAME_IN_ROOM_1";
    public const string achievement_win_50_game_in_room_4 = "ACHIEVEMENT_ID_WIN_50_GAME_IN_ROOM_4";
    /// <summary>
    /// This one also carries no room number.
    /// </summary>
    public const string achievement_finish_your_all_tiles = "ACHIEVEMENT_ID_FINISH_YOUR_ALL_TILES";

}
