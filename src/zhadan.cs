/*
 * Self-destroys five seconds after spawning. When "FrontCollider" enters its trigger, it starts
 * flying forward at 100 units per second and the running role plays its attack animation. Once
 * moving, hitting a layer-19 "Item" damages its MonsterBoss by a tenth of the current pass's boss
 * HP.
 */
using UnityEngine;
using System.Collections;


public class zhadan : MonoBehaviour
{

	private bool move;

	// Use this for initialization
	void Start ()
	{
	StartCoroutine (waitfordestory ());
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (move == true) {
			transform.Translate (Vector3.forward * Time.deltaTime * 100);
		} 
			
	}

	private void OnTriggerEnter (Collider co)
	{
		Role roleObj = RoleService.Instance.GetRunningRole ();
		//游戏胜利/失败，就返回
		if (GameData.Instance.IsLose || GameData.Instance.IsWin)
			return;

		if (co.name == "FrontCollider") {
			move = true;
			roleObj.AnimController.Attack (); 
		} else {
			print (co.tag);
			print (co.gameObject.layer);
		}
		// move never resets, so every later matching item is damaged.
		if (move) {
			if (co.tag=="Item" && co.gameObject.layer == 19) {
				print ("aaa");
				co.gameObject.GetComponent<MonsterBoss>().BeAttack(ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].bossHP/10);
								
			}
		}
	}

	private IEnumerator waitfordestory ()
	{
		yield return new WaitForSeconds (5);
		Destroy (gameObject);
			

	}
}
