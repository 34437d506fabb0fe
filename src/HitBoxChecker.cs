/*
 * Calls BeAttack(5) on the ObstacleBase of an Item-tagged collider, looking on the collider's own
 * object first and then on its direct parent.
 */
using UnityEngine;

public class HitBoxChecker : MonoBehaviour
{
    private ObstacleBase item;
    public void Init()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            // The assignment leaves item holding the result of the last lookup, including a null
            // result.
            if (null != (item = col.transform.GetComponent<ObstacleBase>()))
            {
                Debug.LogError(item+ "(item = col.transform");
                item.BeAttack(5);
            }
            else if (null != col.transform.parent)
            {
                Debug.LogError(item + "col.transform.parent");
                if (null != (item = col.transform.parent.GetComponent<ObstacleBase>()))
                {
                    item.BeAttack(5);
                }
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
    }
}
