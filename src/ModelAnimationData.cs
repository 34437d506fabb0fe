/*
 * Describes one model animation row for the ConfigDataT base: model and animation names, a first
 * and last frame, a Loop flag, three lock flags and a GetCallBack string.
 */
using UnityEngine;

public class ModelAnimationData : ConfigDataT<ModelAnimationData>
{
	public static readonly string fileName = "Data/XML/ModelAnimationData";

	public string ModelId
	{
		get;
		set;
	}

	public string ModelName
	{
		get;
		set;
	}

	public string AnimationName
	{
		get;
		set;
	}

	public int FirstFrame
	{
		get;
		set;
	}

	public int LastFrame
	{
		get;
		set;
	}

	public bool Loop
	{
		get;
		set;
	}

	public bool LockRotation
	{
		get;
		set;
	}

	public bool LockY
	{
		get;
		set;
	}

	public bool LockXZ
	{
		get;
		set;
	}

	public string GetCallBack
	{
		get;
		set;
	}
}
