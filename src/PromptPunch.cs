using DG.Tweening;
using UnityEngine;

public class PromptPunch : MonoBehaviour
{
    #region MonoBehaviour CallBacks

    // Use this for initialization
    private void Start()
    {
        // Punches the first child's scale by 0.2 over 2s and repeats forever. A child must exist.
        transform
            .GetChild(0)
            .DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 2, 1, 0)
            .SetEase(Ease.Linear)
            .SetLoops(-1)
            .Play();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    #endregion
}
