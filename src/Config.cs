/*
 * Holds shared static settings and the score rules. The thresholds in level turn a score into a
 * rank. The same count of reached thresholds picks a win reward, a loss amount or an achievement
 * value from the parallel arrays. The lists and _GameMode are process-wide state, and _GameMode is
 * read by AnimationControll.Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Config
{
    public static string urlDataStorage = "http://data-storage.example/";
    public static string gameKeyDataStorage = "YOUR_GAME_KEY";
    public static string authenticationDataStorage = "YOUR_AUTHENTICATION_KEY";


    
    public static List<Leaderboard> _LeaderBoard = new List<Leaderboard>();


    public static List<Friends> _Friends = new List<Friends>();

    public static string[] _FriendsRequest =null;



    

    /// <summary>
    /// Thresholds must stay ascending, because every loop below stops at the first one the score
    /// misses.
    /// </summary>
    public static int[] level = new int[] { 0, 100, 300, 1500, 10000, 100000 };
    public static int[] levelMoney = new int[] { 0, 200, 800, 2500, 5000, 10000 };

    public static int[] levelAchievement = new int[] { 25, 50, 75, 100, 250 };
    public static int[] achievementMoneyWin = new int[] { 10, 30, 150, 1000,9000 };
    public static int[] achievementMoneyLose = new int[] { -5, -15, -50, -300,-3000 };

    public static GameMode _GameMode = GameMode.SinglePlayer;

    public static int _GameTrun = 1;
    
    public static int GetRanks()
    {
        int score = PlayerPrefs.GetInt("score");
        int k =0;
        for (int i = 0; i < level.Length; i++)
        {
            if( score >= level[i])
            {
                k++;
            }else
            {
                break;
            }
        }
        // k counts the reached thresholds. A score of 350 reaches 0, 100 and 300 and gives rank 2;
        // scores from 0 to 99 give rank 0, and a negative score gives -1.
        return k-1;
    }
    public static int GetRanks(string tmpScore)
    {
        // A non-numeric string makes Convert.ToInt32 throw a FormatException; a null string gives
        // 0.
        int score = Convert.ToInt32(tmpScore);
        int k = 0;
        for (int i = 0; i < level.Length; i++)
        {
            if (score >= level[i])
            {
                k++;
            }
            else
            {
                break;
            }
        }
        return k - 1;
    }

    public static int GetMoneyWin(int score)
    {
        int k =0;
        for (int i = 0; i < level.Length; i++)
        {
            if( score >= level[i])
            {
                k++;
            }else
            {
                break;
            }
        }

        // Below 100, k is 0 or 1 and the first entry is used; a score of 350 gives k = 3, so entry
        // 2 and a reward of 150.
        if (k <= 1)
        {
            return achievementMoneyWin[0];
        }

        // k is at most 6, one more than the five entries, so a score of 100000 or more takes the
        // last entry. The same holds for GetMoneyLose and GetAchievement.
        return achievementMoneyWin[Math.Min(k - 1, achievementMoneyWin.Length - 1)];
    }
    public static int GetMoneyLose(int score)
    {
        int k = 0;
        for (int i = 0; i < level.Length; i++)
        {
            if (score >= level[i])
            {
                k++;
            }
            else
            {
                break;
            }
        }

        if (k <= 1)
        {
            return achievementMoneyLose[0];
        }

        // Same indexing as GetMoneyWin; the entries are negative, so a score of 350 yields -50.
        return achievementMoneyLose[Math.Min(k - 1, achievementMoneyLose.Length - 1)];
    }

    public static int GetAchievement(int score)
    {
        int k = 0;
        for (int i = 0; i < level.Length; i++)
        {
            if (score >= level[i])
            {
                k++;
            }
            else
            {
                break;
            }
        }

        if (k <= 1)
        {
            return levelAchievement[0];
        }

        return levelAchievement[Math.Min(k - 1, levelAchievement.Length - 1)];
    }

}
