/*
 * Holds one monster row for the ConfigDataT base, with name, type, dieEffect and material strings
 * plus integer speed, distances, killScore, Hurt and Hp, and fileName publishes the resource path.
 */
using UnityEngine;

public class MonsterData : ConfigDataT<MonsterData>
{
	public static readonly string fileName = "Data/XML/MonsterData";

	public int id
	{
		get;
		set;
	}

	public string name
	{
		get;
		set;
	}

	public string type
	{
		get;
		set;
	}

	public string dieEffect
	{
		get;
		set;
	}

	public int moveSpeed
	{
		get;
		set;
	}

	public int attackPlayerDist
	{
		get;
		set;
	}

	public int killScore
	{
		get;
		set;
	}

	public int hurtDist
	{
		get;
		set;
	}

	public int Hurt
	{
		get;
		set;
	}

	public string material
	{
		get;
		set;
	}

	public int Hp
	{
		get;
		set;
	}
}
