/*
 * Fades the object's sprite from opaque white to fully transparent over one second with DOTween,
 * then lets Update count down two more seconds before it deactivates the object.
 */
using DG.Tweening;
using UnityEngine;

public class BuildConstructionCodePanel : MonoBehaviour
{
    private bool is_run_time;
    private float temp_time;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (is_run_time)
        {
            this.temp_time -= Time.deltaTime;

            // Clamping to zero and clearing the flag ends the countdown, so reactivating the
            // object does not hide it again until setHideAlpha runs.
            if (this.temp_time <= 0)
            {
                this.temp_time = 0;
                this.is_run_time = false;
                this.gameObject.SetActive(false);
            }
        }
    }

    public void setHideAlpha()
    {
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        this.gameObject.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 0f), 1f).OnComplete(delegate () {
            this.is_run_time = true;
            this.temp_time = 2f;
        }).Play();
    }
}
