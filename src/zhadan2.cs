/*
 * Self-destroys five seconds after spawning. If "FrontCollider" enters its trigger before a win or
 * loss, the running role reports an obstacle touch with fire-kill death mode.
 */
using UnityEngine;
using System.Collections;

public class zhadan2 : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (waitfordestory ());
	}
	
	// Update is called once per frame
	void Update ()
	{
			
	}

	private void OnTriggerEnter (Collider co)
	{
		//游戏胜利/失败，就返回
		if (GameData.Instance.IsLose || GameData.Instance.IsWin)
			return;

		// Fetched only after the win/lose check.
		Role roleObj = RoleService.Instance.GetRunningRole ();
		if (co.name == "FrontCollider") {
			roleObj.TouchObstacle (true, 1, EnumDataDef.TDDeadMode.fireKill);
		} 
	}

	private IEnumerator waitfordestory ()
	{
		yield return new WaitForSeconds (5);
		Destroy (gameObject);
			
	}
}
