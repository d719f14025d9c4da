/*
 * Global static delegates through which game parts can broadcast jump, score, time, game-start and
 * game-over events to any subscribers.
 */
using UnityEngine;
using System;
public class MessageManager {
    //跳时 处于安全状态
    public static Action<bool> JumpMessage;
    //跳时 碰到目标
    public static Action<int> JumpOkMessage;
    //游戏结束
    public static Action GameOver;
    //游戏退出
    public static Action ExitGame;
    //开始游戏
    public static Action<GameType,int,float> BeginGame;

    //时间改变
    public static Action<float> TimeChangeMessage;

    //更新游戏分数
    public static Action<int> UpdateScore;

    //游戏结束统计
    public static Action<bool,int,int> GameOverDataUpdate;

    //更新游戏重新后的时间
    public static Action<float> GameTime;
}
