/*
 * Fills one list entry for an item id by setting the icon from the sprite path built from that id,
 * the name from the TDPropData config entry for that id, and the count text from value.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIItem : MonoBehaviour {


    [SerializeField]
    Image Icon;
    [SerializeField]
    Text Name;
    [SerializeField]
    Text Value;
	// Use this for initialization
	void Start () {
	
	}
    
	// Update is called once per frame
	void Update () {
	
	}

    public void Set(int id, int value)
    {
        Icon.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", id));
        Name.text = ConfigDataT<TDPropData>.dataMap[id].name;
        Value.text = value.ToString();
    }


   
}
