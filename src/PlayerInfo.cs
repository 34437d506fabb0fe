/*
 * Holds a player's name and score as a plain mutable pair; the constructor sets both fields, and
 * the Score and Name properties read and overwrite them without any checks.
 */
using UnityEngine;

/// <summary>
/// 玩家数据，用来实时显示
/// </summary>
public class PlayerInfo 
{

    protected string _name;


    protected int _score;

    public PlayerInfo(string name,int score)
    {
        this._name = name;
        this._score = score;       
    }

    public int Score
    {
        get
        {
            return this._score;
        }

        set
        {
            this._score = value;
        }
    }


    public string Name
    {
        get
        {
            return this._name;
        }

        set
        {
            this._name = value;
        }
    }
}
