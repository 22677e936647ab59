/*
 * Empty Start and Update, so the component does nothing.
 */
using UnityEngine;

public class FarmAnimatorRo : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        
    }
}
