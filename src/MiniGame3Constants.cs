/// <summary>
/// Holds shared values for the third mini-game: grid bounds, seven piece-type codes numbered 1 to
/// 7, three side codes, button names and key strings. Four enums follow that describe the player's
/// state, movement status, vulnerability and power-up use.
/// </summary>
internal static class MiniGame3Constants {
	// grid  values
    public const int tag_minXGridValue = 0;
    public const int tag_maxXGridValue = 11;
    public const int tag_minYGridValue = 0;
    public const int tag_maxYGridValue = 22;
    public const int tag_MAXCOORDINATES = 4;

    public const int tag_filledRowValue = 4095;

    public const string HIGH_SCORE = "MiniGame3HighScore";

    // 2. piece types
    public const int tag_z = 1;
    public const int tag_s = 2;
    public const int tag_o = 3;
    public const int tag_i = 4;
    public const int tag_t = 5;
    public const int tag_j = 6;
    public const int tag_l = 7;
    
    //  3. piece orientations  
    public const int side_left = 1;
    public const int side_right = 2;
    public const int side_down = 3;
    
    //4. Button action

    public const string leftButton = "btnLeft";
    public const string rightButton = "btnRight";
    public const string downButton = "btnDown";
    public const string upButton = "btnUp";

    //5. Game muisc
    public const string Sound = "MiniGame3Sound";
    public const string Music = "MiniGame3Music";
}

/// <summary>
/// PlayerState and PowerupUsage each have only Enabled and Disabled, while PlayerVulnerability adds
/// a third value, Shielded.
/// </summary>
public enum PlayerState {
	Enabled,
	Disabled
}

public enum PlayerStatus{
	Idle,
	MovinUp,
	MovingDown,
	Sinking,
	Crashed
}

public enum PlayerVulnerability {
	Enabled,
	Disabled,
	Shielded
}

public enum PowerupUsage{
	Enabled,
	Disabled
}
