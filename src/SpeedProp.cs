/*
 * Prop that applies its serialized speed and duration to the running role on first contact with a
 * layer 12 collider.
 */
using UnityEngine;

public class SpeedProp : PropsBase
{
    [SerializeField]
    private float time;
    [SerializeField]
    private float speed;

    void OnTriggerEnter(Collider other)
    {
        if (mInit && !mTrigger && other.gameObject.layer == 12)
        {
            RoleService.Instance.GetRunningRole().Speed(time, speed);

            mTrigger = true;
        }
    }
}
