/// <summary>
/// Play modes; Max sits last, so its value, 3, counts the modes before it.
/// </summary>
public enum GameType
{
    EndlessMode,
    RacingMode,
    DesitinationMode,
    Max
}
