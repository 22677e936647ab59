/*
 * Plays a reward burst. The dHb child pops in, then shrinks while flying to hbTarget's position,
 * and its lightBg spins endlessly and fades in. Twenty clones of hbTarget scatter to random points
 * on a ring, then shrink and fly to hbTarget, and each is destroyed when it arrives. Awake caches
 * the children and zero-scales hbTarget, so the clones start hidden. It also deactivates the root
 * until onPlay is called.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;

public class W_HongBao : MonoBehaviour
{
    private GameObject _target;

    private Image _lightBg;

    private GameObject _dHb;

    private GameObject _hbTarget;
    private GameObject _hbList;

    // Use this for initialization
    void Awake()
    {
        _target = transform.Find("target").gameObject;

        _dHb = _target.transform.Find("dHb").gameObject;
        _lightBg = _dHb.transform.Find("lightBg").GetComponent<Image>();

        _hbTarget = _target.transform.Find("hbTarget").gameObject;
        _hbTarget.transform.localScale = new Vector3(0, 0, 0);

        _hbList = _target.transform.Find("hbList").gameObject;

        _target.SetActive(false);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onPlay()
    {
        _target.SetActive(true);

        // Killing old tweens first stops them overwriting the reset below; none completes, so no
        // old pop-in queues its shrink.
        DOTween.Kill(_dHb.transform);
        // The pop-in restarts from zero scale at the centre, so a replay never continues from
        // where the dHb left off.
        _dHb.transform.localScale = new Vector3(0, 0, 0);
        _dHb.transform.localPosition = new Vector3(0, 0, 0);

        _dHb.transform.DOScale(new Vector3(1, 1, 1), 0.25f).SetEase(Ease.OutSine).OnComplete(() => { 

            _dHb.transform.localScale = new Vector3(1, 1, 1);
            // The shrink and the flight both wait 0.5 s after the pop-in, so dHb holds at full
            // size briefly before leaving.
            _dHb.transform.DOScale(new Vector3(0, 0, 0), 0.25f).SetDelay(0.5f);
            _dHb.transform.DOLocalMove(_hbTarget.transform.localPosition, 0.4f).SetDelay(0.5f);
        });

        // Both the transform's rotation and the Image's fade are killed before the angle and alpha
        // are reset, so a replay does not stack a second endless spin.
        DOTween.Kill(_lightBg.transform, true);
        DOTween.Kill(_lightBg, true);
        _lightBg.transform.localEulerAngles = new Vector3(0, 0, 0);
        _lightBg.transform.DOLocalRotate(new Vector3(0, 0, -360), 2, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
        _lightBg.color = new Color(1, 1, 1, 0);
        _lightBg.DOColor(new Color(1, 1, 1, 1), 0.5f);

        // Clones left from an earlier call are destroyed before the new set is made.
        foreach (Transform child in _hbList.transform)
        {
            Destroy(child.gameObject);
        }

        int n = 20;
        for (int i = 0; i < n; ++i)
        {
            GameObject fb = Instantiate(_hbTarget, _hbList.transform);
            fb.transform.localPosition = new Vector3(0, 0, 0);

            // With integer arguments, Random.Range returns an int: the angle is 0 to 359 degrees
            // and the radius 150 to 249. For example, an angle of 90 and a radius of 200 give a
            // point at (0, 200).
            float angle = Random.Range(0, 360);
            float radius = Random.Range(150, 250);
            float x = Mathf.Cos(angle / 180 * Mathf.PI) * radius;
            float y = Mathf.Sin(angle / 180 * Mathf.PI) * radius;

            // The delay of up to 0.5 s staggers the clones so they don't all leave at once.
            onCreateTw(fb, new Vector3(x, y), _hbTarget.transform.localPosition, Random.Range(0, 0.5f));
        }
    }

    private void onCreateTw(GameObject target, Vector3 toPos, Vector3 endPos, float delayTime)
    {
        target.transform.localPosition = new Vector3(0, 0, 0);
        target.transform.localScale = new Vector3(0, 0, 0);

        target.transform.DOScale(new Vector3(1, 1), Random.Range(0.4f, 0.6f)).SetDelay(delayTime);
        target.transform.DOLocalRotate(new Vector3(0, -360), Random.Range(0.75f, 1.25f), RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1).SetDelay(delayTime);
        // Scale, spin and outward move share one delay. When the outward move ends, the clone
        // waits 0.25 s, then shrinks to 0.2 while moving to endPos, and is destroyed on arrival.
        target.transform.DOLocalMove(toPos, Random.Range(0.2f, 0.35f)).SetDelay(delayTime).OnComplete(()=>{
            target.transform.DOScale(new Vector3(0.2f, 0.2f), Random.Range(0.2f, 0.35f)).SetDelay(0.25f);
            target.transform.DOLocalMove(endPos, Random.Range(0.3f, 0.5f)).SetDelay(0.25f).OnComplete(() => {

                Destroy(target);
            });
        });
    }
}
