/*
 * Static tuning values for game modes, scoring, decoration rate, speed and role cost.
 */
using UnityEngine;

public class GameConfigData
{
    public static int GoOnGameStep = 30;

    public static GameType DefaultGameType = GameType.EndlessMode;

    //终点模式的判断条件
    public static int EndPoint=100;
    //竞速模式的判断条件
    public static int TimeLimit=30;

    //得分倍数
    public static int PointsRate = 2;

    //出现装饰物品的几率
    public static int DecorationRate = 50;


    //增加移动速度的步数
    public static int AddSpeedStep = 30;


    public static string[] GameTypeName = new string[3]{
		"无尽模式","竞速模式","终点模式"
	};

    //花费多少游戏币换角色
    public static int UnlockRoleCost = 50;


    //菜单速度
    public static float MIN_SPEED = 0.4f;
    //菜单加速度
    public static float ADD_SPEED = -0.025f;
    //玩转移动速度
    public static float MAX_SPEED = 0.2f;

    /// <summary>
    /// Coins needed to continue are 7 plus one for every 5 steps beyond GoOnGameStep, and integer
    /// division truncates toward zero: step 40 gives 9, step 27 gives 7 and step 20 gives 5.
    /// </summary>
    public static int NeedPointToGoOn(int step){
        return 7 + (step - GoOnGameStep) / 5;
    }
}
