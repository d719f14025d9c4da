/*
 * Static wrappers over PlayerPrefs that persist coins, per-mode best results, the chosen role,
 * unlocked roles and the last chosen mode. Getters return 0 (or the default mode) when a key was
 * never written. Setters overwrite without comparing, so callers decide whether a value is a new
 * best.
 */
using UnityEngine;

public class SaveData
{


    //添加所有的存储字段
    //-----------------------------------
    //解锁的角色编号
    public const int c_unlockRoleID = 0;

    //积分 
    public const string c_points = "SAVE_POINTS";
    //历史最高的步数
    public const string c_bestStep = "SAVE_BESTSTEP";

    //终点模式记录最后
    public const string c_endPointTime = "END_POINT_TIME";
    //限时模式
    public const string c_RacingStep = "RACING_STEMP";

    //当前角色 
    public const string c_roleID = "ROLE_ID";
    //锁住的角色编号
    public const string c_lockRoleID = "LOCK_ROLE_ID";

    //最后游戏模式 
    public const string c_lastMode = "LAST_MODE";
    //-----------------------------------

    /// <summary>
    /// 设置或获取玩家积分
    /// </summary>
    /// <param name="point"></param>
    public static void SetPoints(int point)
    {
        PlayerPrefs.SetInt(c_points, point);
    }
    public static int GetPoints()
    {
        return PlayerPrefs.GetInt(c_points, 0);
    }

    /// <summary>
    /// 设置或者获取玩家历史最高的分数
    /// </summary>
    /// <param name="step"></param>
    public static void SetBestStep(int step)
    {
        PlayerPrefs.SetInt(c_bestStep, step);
    }
    public static int GetBestStep()
    {
        return PlayerPrefs.GetInt(c_bestStep, 0);
    }

    /// <summary>
    /// 设置或者获取玩家历史最高的分数
    /// </summary>
    /// <param name="step"></param>
    public static void SetRacingStep(int step)
    {
        PlayerPrefs.SetInt(c_RacingStep, step);
    }
    public static int GetRacingStep()
    {
        return PlayerPrefs.GetInt(c_RacingStep, 0);
    }

    /// <summary>
    /// Returns 0 when no destination-mode time has been saved; GameOver treats any value up to 1 as
    /// no record.
    /// </summary>
    public static float GetEndPointTime()
    {
        return PlayerPrefs.GetFloat(c_endPointTime, 0.0f);
    }

    public static void SetEndPointTime(float endPointTime)
    {
        PlayerPrefs.SetFloat(c_endPointTime, endPointTime);
    }

    /// <summary>
    /// 设置或者获取角色ID
    /// </summary>
    public static void SetRoleID(int roleID){
        PlayerPrefs.SetInt(c_roleID, roleID);
    }
    public static int GetRoleID(){
		return PlayerPrefs.GetInt(c_roleID, 0);
    }

    /// <summary>
    /// Each role gets its own key by appending the number, so role 3 is stored under LOCK_ROLE_ID3
    /// with the value 1.
    /// </summary>
    public static void UnlockRoleID(int roleID){
        PlayerPrefs.SetInt(c_lockRoleID + roleID, 1);
    }
    /// <summary>
    /// Role 0 counts as unlocked without a stored key; any other role needs the stored value to be
    /// exactly 1.
    /// </summary>
    public static bool GetRoleIDUnlock(int roleID){
        if (roleID == c_unlockRoleID){
            return true;
        }
        return PlayerPrefs.GetInt(c_lockRoleID + roleID, 0) == 1;
    }

    /// <summary>
    /// 设置或获取最后游戏的模式
    /// </summary>
    /// <param name="lastMode"></param>
    public static void SetLastChooseMode(int lastMode)
    {
        PlayerPrefs.SetInt(c_lastMode, lastMode);
    }
    /// <summary>
    /// Falls back to the configured default mode, EndlessMode, as an int.
    /// </summary>
    public static int GetLastChooseMode()
    {
        return PlayerPrefs.GetInt(c_lastMode, (int)GameConfigData.DefaultGameType);
    }


}
