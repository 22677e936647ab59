/*
 * While the left mouse button is held, rotates the object found at PetShowCamera/Pet around its
 * local up axis by horizontal mouse movement. It needs that object at Start.
 */
using UnityEngine;
using LuaFramework;

public class SpinWithMouse : MonoBehaviour
{
    private GameObject go;
    private bool isRotating;
    private float rotateSpeed = 100;
    // Use this for initialization
    void Start()
    {
        go = GameObject.Find("PetShowCamera/Pet");
    }

    // Update is called once per frame
    void Update()
    {
        SpinwithMouse();
    }

    private void SpinwithMouse()
    {
        if (Input.GetMouseButton(0))
        {
            isRotating = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isRotating = false;
        }
        if (isRotating)
        {
            // For example, Mouse X of 1 over a 0.02 s frame turns it by -2 degrees.
            go.transform.Rotate(Vector3.up, -Time.deltaTime * rotateSpeed * Input.GetAxis("Mouse X"), Space.Self);
        }
    }
}
