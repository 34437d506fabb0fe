using UnityEngine;

/// <summary>
/// Empty behaviour, so attaching it adds no logic.
/// </summary>
public class TDBossLogic : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
