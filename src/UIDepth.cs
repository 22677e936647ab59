/*
 * Sets draw order once at Start, so later changes to order have no effect. UI objects get a Canvas
 * with overrideSorting and sortingOrder set to order, added if missing. Non-UI objects get that
 * sortingOrder on every Renderer found under them.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public bool isUI = true;
    public int order;

	// Use this for initialization
	void Start () 
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer _renderer in renderers)
            {
                _renderer.sortingOrder = order;
            }
        }
	}

}
