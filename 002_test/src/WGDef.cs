/// <summary>
/// Holds global game constants: version text, replay version, screen size, log file name, score
/// table size and water line.
/// </summary>
class WGDef {
    public const string WG_VERSION = "Ver. 0.10";

    public const int  WG_PREVIEW = 0;

    public const int  WG_REPLAY_VERSION = 100;

    public const int  WG_SCREEN_X = 640;
    public const int  WG_SCREEN_Y = 480;

    public const string WG_LOGFILE_NAME = "_WG_Debug.log";

    public const int  WG_SCORE_RECORD_NUM = 20;

    /// <summary>
    /// The water line is at 90% of the screen height, y 432.
    /// </summary>
    public const float WG_WATER_Y = WG_SCREEN_Y * 0.9f;
}
