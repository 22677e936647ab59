/*
 * Drives the visual states of one farm building: a pulsing finish marker, a set of buff objects
 * and, for three animal building config ids, an animal in the scene whose animator switches
 * between eating and idle. Awake starts endless DOTween loops on the finish marker and hides both
 * finish and buff visuals. setCfgIdAndListId links the animal and the extra buff objects, so it
 * must run before the show methods can affect them. setShowFinish and setShowBuff then toggle
 * those visuals with opposite animal states, and setShowAlpha fades the building in.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BuildingAnimationAndFuffManager : MonoBehaviour
{
    /// <summary>
    /// Optional marker shown when the building is finished; its scale and position tweens start in
    /// Awake and keep looping even while it is hidden.
    /// </summary>
    public GameObject showFinish_go;

    private float finish_scale_x = 1;
    private int building_cfg_id;
    private int building_list_id;

    /// <summary>
    /// Buff objects set in the Inspector; setCfgIdAndListId may append a scene object to this list.
    /// </summary>
    public List<GameObject> showBuff_list_go;
    public Animator showBuff_animator_go;

    /// <summary>
    /// Animal object found under farmGame_1, set only for config ids 101006 to 101008; it stays
    /// null otherwise, so every animal branch is skipped.
    /// </summary>
    private GameObject animal_go;

    private string list_add_name;

    private void Awake()
    {
        if (showFinish_go != null)
        {
            // The stretch is relative to the starting scale, e.g. an x scale of 2 pulses between 2
            // and 3.
            this.finish_scale_x = showFinish_go.transform.localScale.x;
            this.showFinish_go.transform.DOScaleX(this.finish_scale_x * 1.5f, 1f).SetEase(Ease.OutBack).SetLoops(-1, LoopType.Yoyo).Play();
            // Markers whose starting x scale is above 1 bob 10 units relative to their position;
            // the rest bob 0.5.
            if (this.finish_scale_x <= 1)
            {
                showFinish_go.transform.DOLocalMoveY(0.5f, 1).SetRelative().SetEase(Ease.OutBack).SetLoops(-1, LoopType.Yoyo).Play();
            }
            else
            {
                showFinish_go.transform.DOLocalMoveY(10f, 1).SetRelative().SetEase(Ease.OutBack).SetLoops(-1, LoopType.Yoyo).Play();
            }
            this.showFinish_go.SetActive(false);
        }

        this.setShowFinish(false);
        this.setShowBuff(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setShowFinish(bool _is)
    {
        if (this.showFinish_go != null)
        {
            this.showFinish_go.SetActive(_is);
        }
        if (this.animal_go != null)
        {
            // The animal is shown only while this building object is itself active.
            this.animal_go.SetActive(this.gameObject.activeSelf);
            // Hiding the finish marker sets the animal eating, and showing it sets idle, but only
            // when the building is active. setShowBuff uses the reverse mapping, so whichever of
            // the two runs last decides the animal's state.
            if (!_is)
            {
                this.animal_go.GetComponent<Animator>().SetBool("Idle", false);
                this.animal_go.GetComponent<Animator>().SetTrigger("Eat");
            }
            else
            {
                if (this.gameObject.activeSelf)
                {
                    this.animal_go.GetComponent<Animator>().SetBool("Eat", false);
                    this.animal_go.GetComponent<Animator>().SetTrigger("Idle");
                }
            }
        }
    }

    public void setShowBuff(bool _is)
    {
        if (this.showBuff_list_go != null)
        {
            foreach (GameObject go in this.showBuff_list_go)
            {
                go.SetActive(_is);
            }
        }

        if (this.showBuff_animator_go != null)
        {
            // Disabling the animator freezes the buff animation instead of hiding the object that
            // carries it.
            this.showBuff_animator_go.enabled = _is;
        }

        if (this.animal_go != null)
        {
            this.animal_go.SetActive(this.gameObject.activeSelf);
            if (_is)
            {
                this.animal_go.GetComponent<Animator>().SetBool("Idle", false);
                this.animal_go.GetComponent<Animator>().SetTrigger("Eat");
            }
            else
            {
                if (this.gameObject.activeSelf)
                {
                    this.animal_go.GetComponent<Animator>().SetBool("Eat", false);
                    this.animal_go.GetComponent<Animator>().SetTrigger("Idle");
                }
            }
        }
    }


    /// <summary>
    /// Fades the building in from transparent over 1.5 seconds, using the SpriteRenderer if there
    /// is one and otherwise a CanvasGroup; with neither, nothing happens.
    /// </summary>
    public void setShowAlpha()
    {
        if (this.gameObject.GetComponent<SpriteRenderer>() != null)
        {
            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f, 0f);
            // The animal returns to idle only once the fade has completed.
            this.gameObject.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), 1.5f).OnComplete(delegate () {
                if(this.animal_go != null)
                {
                    this.animal_go.SetActive(this.gameObject.activeSelf);
                    this.animal_go.GetComponent<Animator>().SetBool("Eat", false);
                    this.animal_go.GetComponent<Animator>().SetTrigger("Idle");
                }
            }).Play();
        }
        else if (this.gameObject.GetComponent<CanvasGroup>() != null)
        {
            this.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
            this.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1.5f).Play();
        }
    }

    public void setCfgIdAndListId(int _cid, int _lid)
    {
        this.building_cfg_id = _cid;
        this.building_list_id = _lid;

        //奶牛101007，小猪101008，小鸡101006
        if (this.building_cfg_id >= 101006 && this.building_cfg_id <= 101008)
        {
            // farmGame_1 must exist for these ids, because the skins and buff objects are found
            // among its children by name.
            GameObject _farmGame_1_go = GameObject.Find("farmGame_1");
            switch (this.building_cfg_id)
            {
                case 101006:
                    // List id 1 selects the second skin; any other list id selects the first.
                    if (this.building_list_id == 1)
                    {
                        this.list_add_name = "ji_Skin_2";
                    }
                    else
                    {
                        this.list_add_name = "ji_Skin_1";
                    }
                    this.animal_go = _farmGame_1_go.transform.Find(this.list_add_name).gameObject;
                    break;
                case 101008:
                    if (this.building_list_id == 1)
                    {
                        this.list_add_name = "yan_1";
                    }
                    else
                    {
                        this.list_add_name = "yan_1_3";
                    }
                    // For 101008 and 101007 a scene object is appended to the buff list before the
                    // animal is chosen, and each call appends again, so calling twice adds it
                    // twice; 101006 adds no buff object.
                    GameObject _flaminggo_go1 = _farmGame_1_go.transform.Find(this.list_add_name).gameObject;
                    if (_flaminggo_go1 != null)
                    {
                        if (this.showBuff_list_go == null)
                        {
                            this.showBuff_list_go = new List<GameObject>();
                        }
                        this.showBuff_list_go.Add(_flaminggo_go1);
                    }

                    if (this.building_list_id == 1)
                    {
                        this.list_add_name = "zhu_Skin_2";
                    }
                    else
                    {
                        this.list_add_name = "zhu_Skin_1";
                    }
                    this.animal_go = _farmGame_1_go.transform.Find(this.list_add_name).gameObject;
                    break;
                case 101007:
                    if (this.building_list_id == 1)
                    {
                        this.list_add_name = "yan_1_2";
                    }
                    else
                    {
                        this.list_add_name = "yan_1_4";
                    }
                    GameObject _flaminggo_go = _farmGame_1_go.transform.Find(this.list_add_name).gameObject;
                    if (_flaminggo_go != null)
                    {
                        if (this.showBuff_list_go == null)
                        {
                            this.showBuff_list_go = new List<GameObject>();
                        }
                        this.showBuff_list_go.Add(_flaminggo_go);
                    }

                    if (this.building_list_id == 1)
                    {
                        this.list_add_name = "nainiu_Skin_2";
                    }
                    else
                    {
                        this.list_add_name = "nainiu_Skin_1";
                    }
                    this.animal_go = _farmGame_1_go.transform.Find(this.list_add_name).gameObject;
                    break;
            }
        }
    }
}
