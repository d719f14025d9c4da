/// <summary>
/// Screen ids with explicit values 0 to 4, so reordering the members keeps their numbers.
/// </summary>
public enum UIMessage
{
    PlayGameUI = 0,     //打开游戏时的界面.
    ModeSelection = 1,  //模式选择·
    GameOver = 2,       //游戏结束
    RoleChoose = 3,     //角色选择
    GoOnGameJudge = 4  //判定是否继续游戏
}
