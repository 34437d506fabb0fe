/*
 * Tilts the object to enler degrees about X at start, then spins it about axis at rate per second.
 */
using UnityEngine;
public class Rotate : MonoBehaviour
{
    public Vector3 axis;
    public float rate;
    public float enler = 270f;
    public void Start()
    {
        gameObject.transform.rotation =  Quaternion.Euler(enler, 0, 0);
    }
    void Update()
    {
        transform.Rotate(axis * Time.deltaTime * rate);
    }
}
