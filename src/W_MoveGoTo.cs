/*
 * Flies the "Icon" child along a quadratic Bezier curve between two world positions, showing its
 * trail and particle children during the flight. The no-argument onPlay takes its ends from the
 * "go" and "to" children. The full onPlay picks a control point and runs a 1.5 s tween of a local
 * index from 0 to 1, and each update places the icon through UpdateTween. Meanwhile the icon grows
 * and then shrinks. When the flight ends, the icon hides and onEffHide is scheduled after
 * hideTime.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class W_MoveGoTo : MonoBehaviour
{
    private GameObject _target;
    private Image _icon;
    private GameObject _go;
    private GameObject _to;

    private TrailRenderer _tRenderer;

    private ParticleSystem _particle;

    private Tween _t;

    private Vector3 _goPos;
    private Vector3 _gotoPos;
    private Vector3 _toPos;
    void OnDestroy()
    {
        _target = null;
        _go = null;

        _tRenderer = null;
        if (_t != null) {
            _t.Kill(false);
            _t = null;
        }
    }

    // Use this for initialization
    void Awake()
    {
        _target = transform.Find("Icon").gameObject;
        _icon = _target.GetComponent<Image>();

        _go = transform.Find("go").gameObject;
        _to = transform.Find("to").gameObject;

        _tRenderer = _target.GetComponentInChildren<TrailRenderer>();
        _particle = _target.GetComponentInChildren<ParticleSystem>();
        _icon.enabled = true;
        _particle.gameObject.SetActive(false);

        onEffHide();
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
        _goPos = _go.transform.position;
        _toPos = _to.transform.position;

        onPlay(_goPos, _toPos);
    }

    public void onPlay(Vector3 goPos, Vector3 toPos, float hideTime=1.0f, int dir=1)
    {
        _target.transform.localScale = new Vector3(1, 1, 1);

        _goPos = goPos;
        _toPos = toPos;

        // The control point's x lies 10 to 15% of the way from the start toward the end, and its y
        // is the start y times dir, lowered by 10 to 25 units. For example, going from (0,0) to
        // (100,0) gives a control point x between 10 and 15 and a y between -10 and -25.
        float x = _goPos.x - (goPos.x - toPos.x) * Random.Range(0.1f, 0.15f);
        float y = (_goPos.y * dir) - Random.Range(10f, 25f);
        _gotoPos = new Vector3(x, y);

        // Completing the old tweens runs their OnComplete, which schedules onEffHide. CancelInvoke
        // must come after the kills so that this hide is dropped.
        _target.transform.DOKill(true);
        _t.Kill(true);
        CancelInvoke("onEffHide");

        onEffShow();
        _icon.enabled = true;

        float index = 0;
        _t =DOTween.To(() => index, (n) => { index = n; }, 1, 1.5f).SetEase(Ease.InCubic);

        float growScale = 1.2f;
        float shrinkScale = 0.9f;
        _target.transform.DOScale(new Vector3(growScale, growScale, growScale), 0.5f).SetEase(Ease.InCubic);
        // The shrink is delayed 0.5 s so it starts as the grow finishes.
        _target.transform.DOScale(new Vector3(shrinkScale, shrinkScale, shrinkScale), 1).SetDelay(0.5f).SetEase(Ease.InCubic);

        _t.OnUpdate(() => {
            UpdateTween(index);
        });
        _t.OnComplete(() => {
            _icon.enabled = false;

            Invoke("onEffHide", hideTime);
        }); 
    }

    void UpdateTween(float num)
    {
        Vector3 v3 = CalculateQuadraticBezierPoint(num, _goPos, _gotoPos, _toPos);
        _target.transform.position = v3;
    }

    private void onEffShow()
    {
        _particle.gameObject.SetActive(true);
        _tRenderer.gameObject.SetActive(true);
    }

    private void onEffHide()
    {
        _particle.gameObject.SetActive(false);
        _tRenderer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Computes (1−t)²·p0 + 2(1−t)t·p1 + t²·p2. For example, t = 0.5 gives 0.25·p0 + 0.5·p1 +
    /// 0.25·p2.
    /// </summary>
    static Vector3 CalculateQuadraticBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;

        Vector3 p = uu * p0;
        p += 2 * u * t * p1;
        p += tt * p2;

        return p;
    }
}
