/*
 * Shows the end-of-match result. SetTeamWin picks the win or lose image and fills in the money and
 * score texts. In multiplayer the master client wins on 'R' and the other player wins on 'B'.
 * Rewards are computed by Config from the opponent's Point property, and the outcome is sent
 * through DataStorgeApi.GameEnd. Outside multiplayer, 'R' is a win and rewards use a fixed input
 * of 1.
 */
using UnityEngine;
using System;

public class Result : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other code can reach the result screen without a reference, which means it
    /// points at the most recently awakened instance.
    /// </summary>
    public static Result _Result;
    public SpriteRenderer _spriteRenderer;
    public Sprite lose, win;
    public TextMesh moneyText, scoreText;
    public Team winTeam;
    void Awake()
    {
        _Result = this;
    }
    // Update is called once per frame
    public void Update()
    {
    
    }
    /// <summary>
    /// A character other than 'R' or 'B' leaves the sprite as it was and is counted as a loss for
    /// rewards.
    /// </summary>
    public void SetTeamWin(char tmp)
    {
        bool wordWigen = false;
        if (Config._GameMode == GameMode.Multiplayer)
        {
            if (tmp == 'R' && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)
            {
                wordWigen = true;
                _spriteRenderer.sprite = win;
            }
            else if (tmp == 'B' && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)
            {
                _spriteRenderer.sprite = lose;
            }
            else if (tmp == 'R' && !NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)
            {
                _spriteRenderer.sprite = lose;
            }
            else if (tmp == 'B' && !NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)
            {
                wordWigen = true;
                _spriteRenderer.sprite = win;
            }

            // Rewards come from each non-local player's Point property. With one opponent, the
            // texts are written once.
            foreach (ExitGames.Client.Photon.LoadBalancing.Player p in NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.Players.Values)
            {
                if (!p.IsLocal)
                {
                    int money = 0;
                    
                    int points = 0;

                    points = Config.GetAchievement(Convert.ToInt32(p.AllProperties[PlayerKeys.Point.ToString()].ToString()));

                    

                    // A loss still pays GetMoneyLose but always shows 0 points, even though an
                    // achievement value was computed first.
                    if (wordWigen)
                    {
                        money = Config.GetMoneyWin(Convert.ToInt32(p.AllProperties[PlayerKeys.Point.ToString()].ToString()));
                    }
                    else
                    {
                        money = Config.GetMoneyLose(Convert.ToInt32(p.AllProperties[PlayerKeys.Point.ToString()].ToString()));
                        points = 0;
                    }
                    if (wordWigen)
                    {
                        DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.GameEnd("1", "2"));
                    }
                    else
                    {
                        DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.GameEnd("2", "2"));
                    }
                    moneyText.text = money.ToString();
                    scoreText.text = points.ToString();
                }
            }
        }
        else
        {
            if (tmp == 'R')
            {
                wordWigen = true;
                _spriteRenderer.sprite = win;
            }
            else if (tmp == 'B')
            {
                _spriteRenderer.sprite = lose;
            }

            // Single-player rewards call Config with 1 in place of an opponent's points.
            int money = 0;
            int points = 0;
            points = Config.GetAchievement(1);
            if (wordWigen)
            {
                money = Config.GetMoneyWin(1);
            }
            else
            {
                money = Config.GetMoneyLose(1);
                points = 0;
            }

            moneyText.text = money.ToString();
            scoreText.text = points.ToString();
        }
    }

}
