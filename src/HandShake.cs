using UnityEngine;
using DG.Tweening;

public class HandShake : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Bobs up 10 units over 0.6 s with 3 vibrations, looping forever (-1).
        transform.DOPunchPosition(new Vector3(0, 10, 0), 0.6f, 3, 0, true).SetEase(Ease.Linear).SetLoops(-1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
