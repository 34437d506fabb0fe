using UnityEngine;

public class ItemGroup : MonoBehaviour
{
    /// <summary>
    /// Tags the group with an id; no other use appears here.
    /// </summary>
    public int itemID;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
