/// <summary>
/// Two plain enums: the game's state, and a health level from One to Three.
/// </summary>
public enum E_GameState
{
    Game,
    IngameMenu,
}

public enum E_HealthLevel
{
    One,
    Two,
    Three,
}
