/*
 * Empty component that runs in edit mode and declares no members.
 */
using UnityEngine;
[ExecuteInEditMode]
public class AddRoadPrefabToPool : MonoBehaviour
{
}
