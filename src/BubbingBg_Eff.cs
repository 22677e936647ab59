/*
 * Pops a child named "target" in with an elastic scale-up from zero and can shrink it away again.
 * Awake finds the child and hides it at zero scale. onPlay tweens the shared _scaleV3 field from
 * zero to one after a 0.1 s delay, and each update copies that vector onto the child through
 * UpdateTween. onPlay2 replaces that tween with a quick shrink. OnDestroy kills both tweens.
 */
using UnityEngine;
using DG.Tweening;

public class BubbingBg_Eff : MonoBehaviour
{
    private GameObject _target;

    private Tween _t;
    private Tween _t1;

    private Vector3 _scaleV3;
    void OnDestroy()
    {
        _target = null;

        if (_t != null)
        {
            _t.Kill(false);
            _t = null;
        }

        if (_t1 != null)
        {
            _t1.Kill(false);
            _t1 = null;
        }
    }

    // Use this for initialization
    void Awake()
    {
        _target = transform.Find("target").gameObject;
        _target.transform.localScale = new Vector3(0, 0, 0);
    }

    void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

    public void onPlay(float delay = 0)
    {
        _scaleV3 = new Vector3(0, 0, 0);
        _target.transform.localScale = _scaleV3;

        if (_t != null)
        {
            _t.Kill(false);
            // A pending shrink is cancelled only when an earlier tween exists, so a replay drops
            // the shrink that an older call scheduled.
            CancelInvoke("onPlay2");
        }

        _t = DOTween.To(() => _scaleV3, (sv3) => {
            _scaleV3 = sv3;
        }, new Vector3(1, 1, 1), 1).SetEase(Ease.OutElastic);
        _t.SetDelay(0.1f);
        _t.OnUpdate(() => {
            UpdateTween(_scaleV3);
        });
        // A nonzero delay shrinks the bubble away again that many seconds after the call.
        if (delay > 0)
        {
            Invoke("onPlay2", delay);
        }
    }

    private void onPlay2()
    {
        _t.Kill(false);
        // The shrink always starts from full size, even if the pop-in has not finished.
        _scaleV3 = new Vector3(1, 1, 1);
        _t = DOTween.To(() => _scaleV3, (sv3) => {
            _scaleV3 = sv3;
        }, new Vector3(0, 0, 1), 0.25f).SetEase(Ease.InCirc);

        _t.OnUpdate(() => {
            UpdateTween(_scaleV3);
        });
    }

    void UpdateTween(Vector3 v3)
    {
        // OutElastic overshoots past 1. Once x passes 1.1, both x and y are held at 1.1 and z is
        // left unchanged.
        if (v3.x > 1.1f)
        {
            v3.x = v3.y = 1.1f;
        }
        _target.transform.localScale = v3;
    }
}
