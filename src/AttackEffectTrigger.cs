/*
 * Damages active items near this object after a delay: CheckColliders stores a radius and starts a
 * coroutine that searches a sphere and calls ItemBeAttack on each active Item-tagged hit.
 */
using UnityEngine;
using System.Collections;

public class AttackEffectTrigger : MonoBehaviour
{
    private float Distance;

    public void CheckColliders(float distance, float delay = 0f)
    {
        Distance = distance;
        StartCoroutine(CheckNearbyItems(delay));
    }

    private IEnumerator CheckNearbyItems(float delay)
    {
        yield return new WaitForSeconds(delay);

        // The centre is offset by Distance along world x and the radius is also Distance, so with
        // Distance 2 the sphere spans x offsets 0 to 4.
        Collider[] groupNearbyObject = Physics.OverlapSphere(transform.position + new Vector3(Distance, 0f, 0f), Distance);
        for (int i = 0; i < groupNearbyObject.Length; i++)
        {
            if (groupNearbyObject[i].CompareTag("Item"))
            {
                ObstacleBase itemBase = groupNearbyObject[i].transform.parent.GetComponent<ObstacleBase>();
                if (itemBase != null && itemBase.pIsActive)
                {
                    itemBase.ItemBeAttack();
                }
            }
        }
    }
}
