/*
 * Sets draw order once in Start: as UI it gives the object a Canvas that overrides sorting with
 * sortingOrder set to order, otherwise it sets order on the object's own and its active children's
 * renderers.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {
    public int order = 0;
    public bool isUI = true;
	// Use this for initialization
	void Start () {

        if (isUI)
        {
            Canvas canvas = this.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            var renderers = this.GetComponentsInChildren<Renderer>();
            foreach (var item in renderers)
            {
                item.sortingOrder = order;
            }
        }
	}
}
