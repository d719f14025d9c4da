/// <summary>
/// Game states numbered in declared order, from Begin = 0 to Over = 4.
/// </summary>
public enum GameState
{
    Begin,
    Play,
    Pause,
    Stop,
    Over,
}
