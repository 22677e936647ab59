/*
 * Drags item icons in three scene panels, animal feeding, factory and farmland, choosing behavior
 * on each event by which named panel GameObject exists. Begin-drag enlarges the item, stores its
 * start position and, for factory and land, points a shared MouseImage at the item's name and
 * sprite. Drag moves the item or MouseImage under the pointer, passes motion to the parent
 * ScrollRect while the pointer stays in the list band, and sets canProduce. End-drag undoes the
 * visual changes, notifies Lua controllers and puts the item back; the handlers share fields set
 * in OnBeginDrag, so they rely on the begin-drag-end order.
 */
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //拖动图片所在位置
    private Image Icon;

    /// <summary>
    /// Set in OnBeginDrag and read by OnDrag and OnEndDrag, so those handlers depend on a drag
    /// having begun.
    /// </summary>
    private RectTransform m_RT;

    /// <summary>
    /// Captured at drag start; OnEndDrag restores it whichever panel branch ran.
    /// </summary>
    private Vector3 InitialPosition;

    private GameObject Tips;

    //鼠标处图片所在位置
    private GameObject MouseImage;

    private ResourceManager resourceManager;

    private ScrollRect scrollRect;

    private GameObject Up_Right;
    private GameObject Down_Left;

    /// <summary>
    /// True when the icon was dragged out of the list region; the factory branch of OnEndDrag reads
    /// and clears it.
    /// </summary>
    private bool canProduce = false;

    /// <summary>
    /// Latch set once the pointer leaves the list's vertical band; while true the scroll view gets
    /// no drag motion, and only OnEndDrag clears it.
    /// </summary>
    private bool numCanChange = false;

    private GameObject _ui_main_camera;
    private Camera _ui_camera_go;
    /// <summary>
    /// Pointer position in UI camera world space with z flattened to 0, refreshed on each begin and
    /// drag event.
    /// </summary>
    private Vector3 ui_to_camera_v;

    void Awake()
    {
        // Requires a scene object named UICamera carrying a Camera.
        _ui_main_camera = GameObject.Find("UICamera");
        _ui_camera_go = _ui_main_camera.GetComponent<Camera>();
    }

    // Use this for initialization
    void Start()
    {
        resourceManager = GameObject.Find("GameXyFarmManager").GetComponent<ResourceManager>();
        //模板物体是否能拖拽时做的处理
        Icon = gameObject.GetComponent<Image>();
        // A gray material marks an unavailable item; disabling this component stops the event
        // system from sending it drag events.
        if (Icon.material.name == "ChangeGray")
        {
            gameObject.GetComponent<ItemDrag>().enabled = false;
        }
    }

    //OnBeginDrag开始拖动碰撞事件
    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        ui_to_camera_v = _ui_camera_go.ScreenToWorldPoint(Input.mousePosition);

        // Zeroing z keeps the dragged images on the z 0 plane rather than at the camera's depth.
        ui_to_camera_v = new Vector3(ui_to_camera_v.x, ui_to_camera_v.y, 0);

        m_RT = gameObject.GetComponent<RectTransform>();
        InitialPosition = transform.localPosition;

        m_RT.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        // Branches are tested in the order feeding, factory, land; the first panel found wins.
        if (GameObject.Find("AnimalFeedingPanel") != null)
        {
            // Turning off raycast blocking lets pointer raycasts reach what lies under the dragged
            // item.
            transform.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        //厂房界面
        else if (GameObject.Find("FactoryPanel") != null)
        {
            Up_Right = GameObject.Find("Up_Right");
            Down_Left = GameObject.Find("Down_Left");
            // The ScrollRect sits three levels above the item; forwarding begin-drag lets the list
            // keep scrolling while this item owns the drag.
            scrollRect = transform.parent.parent.parent.GetComponent<ScrollRect>();
            scrollRect.OnBeginDrag(eventData);
            transform.parent.parent.parent.parent.GetComponent<CanvasGroup>().blocksRaycasts = false;
            // Renaming MouseImage to the item's name tags which item it stands for; later name
            // checks and Lua calls read it.
            MouseImage = transform.parent.parent.parent.parent.parent.Find("MouseImage").gameObject;
            MouseImage.name = gameObject.name;
            resourceManager.SetItemImageSprite(MouseImage.transform, "Icon_" + MouseImage.name);
            MouseImage.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
            MouseImage.GetComponent<CanvasGroup>().alpha = 1;
            MouseImage.transform.position = ui_to_camera_v;
        }
        //农田界面
        else if (GameObject.Find("LandPanel") != null)
        {
            LuaFramework.Util.CallMethod("LandCtrl", "ChangeCameraSate", null);
            //点击为农田界面上MouseImage
            if (transform.parent.parent.name == "LandPanel")
            {
                transform.parent.GetComponent<CanvasGroup>().blocksRaycasts = false;
                MouseImage = transform.parent.parent.Find("MouseImage").gameObject;
                MouseImage.transform.Find("Image").gameObject.SetActive(false);
            }
            else
            {
                Up_Right = GameObject.Find("Up_Right");
                Down_Left = GameObject.Find("Down_Left");
                scrollRect = transform.parent.parent.parent.GetComponent<ScrollRect>();
                scrollRect.OnBeginDrag(eventData);
                transform.parent.parent.parent.GetComponent<CanvasGroup>().blocksRaycasts = false;
                MouseImage = transform.parent.parent.parent.parent.Find("MouseImage").gameObject;
                MouseImage.transform.Find("Image").gameObject.SetActive(true);
            }
            MouseImage.name = gameObject.name;
            resourceManager.SetItemImageSprite(MouseImage.transform, "icon_" + MouseImage.name);
            MouseImage.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
            MouseImage.GetComponent<CanvasGroup>().alpha = 1;
            MouseImage.transform.position = ui_to_camera_v;
            // Passes the item's name to LandCtrl; OnEndDrag makes the same call with null.
            LuaFramework.Util.CallMethod("LandCtrl", "GetReadPlant", MouseImage.name);
        }
    }
    //OnDrag碰撞过程事件
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        ui_to_camera_v = _ui_camera_go.ScreenToWorldPoint(Input.mousePosition);
        ui_to_camera_v = new Vector3(ui_to_camera_v.x, ui_to_camera_v.y, 0);

        // The feeding item itself follows the pointer; in the other panels the item stays in the
        // list and MouseImage moves instead.
        if (GameObject.Find("AnimalFeedingPanel") != null)
        {
            m_RT.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            transform.position = ui_to_camera_v;
        }
        //农田界面
        else if (GameObject.Find("LandPanel") != null)
        {
            MouseImage.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
            MouseImage.GetComponent<CanvasGroup>().alpha = 1;

            // Sickle and Steal skip the list logic: the source item turns transparent and
            // MouseImage follows the pointer directly.
            if (MouseImage.name == "Sickle")
            {
                transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                MouseImage.transform.Find("Tips").GetComponent<CanvasGroup>().alpha = 0;
                MouseImage.transform.position = ui_to_camera_v;
            }
            else if (MouseImage.name == "Steal")
            {
                transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                MouseImage.transform.Find("Tips").GetComponent<CanvasGroup>().alpha = 0;
                MouseImage.transform.position = ui_to_camera_v;
            }
            else
            {

                // Grouping is (inside x range) || latched, and it tests MouseImage's position from
                // the previous event, before this call moves it.
                if ((MouseImage.transform.position.x > Up_Right.transform.position.x) && (MouseImage.transform.position.x < Down_Left.transform.position.x) || numCanChange == true)
                {
                    MouseImage.GetComponent<CanvasGroup>().alpha = 1;
                    transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                    transform.Find("Text").gameObject.SetActive(false);
                    transform.Find("Image").gameObject.SetActive(false);
                }
                else
                {
                    MouseImage.GetComponent<CanvasGroup>().alpha = 0;
                }

                // Example: with Up_Right at y 2 and Down_Left at y -2, a pointer at y 1 scrolls
                // the list and pins MouseImage to the item; moving to y 3 latches numCanChange,
                // and returning to y 1 no longer scrolls.
                if ((ui_to_camera_v.y <= Up_Right.transform.position.y) && (ui_to_camera_v.y >= Down_Left.transform.position.y) && numCanChange == false)
                {
                    scrollRect.OnDrag(eventData);
                    MouseImage.transform.position = transform.position;
                    transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    transform.Find("Text").gameObject.SetActive(true);
                    transform.Find("Image").gameObject.SetActive(true);
                    numCanChange = false;
                }
                else
                {
                    numCanChange = true;
                    transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);

                    transform.Find("Text").gameObject.SetActive(false);
                    transform.Find("Image").gameObject.SetActive(false);
                }

                // Once latched, MouseImage follows the pointer with its tips hidden; otherwise the
                // tips stay visible.
                if (numCanChange == true)
                {
                    MouseImage.transform.Find("Tips").GetComponent<CanvasGroup>().alpha = 0;
                    MouseImage.transform.position = ui_to_camera_v;
                }
                else
                {
                    MouseImage.transform.Find("Tips").GetComponent<CanvasGroup>().alpha = 1;
                }
            }
        }
        else if (GameObject.Find("FactoryPanel") != null)
        {
            // Same latch flow as the land list branch, without hiding the item's Text and Image
            // children.
            MouseImage.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
            MouseImage.GetComponent<CanvasGroup>().alpha = 1;
            MouseImage.transform.Find("Tips").GetComponent<CanvasGroup>().alpha = 1;

            if ((MouseImage.transform.position.x > Up_Right.transform.position.x) && (MouseImage.transform.position.x < Down_Left.transform.position.x) || numCanChange == true)
            {
                MouseImage.GetComponent<CanvasGroup>().alpha = 1;
                transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
            else
            {
                MouseImage.GetComponent<CanvasGroup>().alpha = 0;
            }

            if ((ui_to_camera_v.y <= Up_Right.transform.position.y) && (ui_to_camera_v.y >= Down_Left.transform.position.y) && numCanChange == false)
            {
                scrollRect.OnDrag(eventData);
                MouseImage.transform.position = transform.position;
                transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                numCanChange = false;
            }
            else
            {
                numCanChange = true;
                transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }

            if (numCanChange == true)
            {
                MouseImage.transform.Find("Tips").GetComponent<CanvasGroup>().alpha = 0;
                MouseImage.transform.position = ui_to_camera_v;
            }
            else
            {
                MouseImage.transform.Find("Tips").GetComponent<CanvasGroup>().alpha = 1;
            }
        }

        if (GameObject.Find("AnimalFeedingPanel") != null)
        {
            // Thresholds apply to the dragged item's own world position.
            if ((transform.position.x <= 320) || (transform.position.x >= 850))
            {
                canProduce = true;
            }
            else if (transform.position.y >= 155.0f)
            {
                canProduce = true;
            }
            else
            {
                canProduce = false;
            }
        }
        else
        {
            // Outside the feeding panel, canProduce changes only while latched, so a drag that
            // stays in the list band leaves it unchanged.
            if (numCanChange == true)
            {
                // True when MouseImage is at or left of Up_Right's x, at or right of Down_Left's
                // x, or at or above Up_Right's y.
                if ((MouseImage.transform.position.x <= Up_Right.transform.position.x) || (MouseImage.transform.position.x >= Down_Left.transform.position.x))
                {
                    canProduce = true;
                }
                else if (MouseImage.transform.position.y >= Up_Right.transform.position.y)
                {
                    canProduce = true;
                }
                else
                {
                    canProduce = false;
                }
            }
        }
    }
    //OnEndDrag碰撞结束事件
    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        m_RT.localScale = new Vector3(1f, 1f, 1f);

        if (GameObject.Find("LandPanel") != null)
        {
            // Pairs with the ChangeCameraSate call made when the land drag began.
            LuaFramework.Util.CallMethod("LandCtrl", "RestoreCameraSate", null);

            Vector3 worldPosition;

            RectTransform rectTransform = MouseImage.GetComponent<RectTransform>();
            // Projects the release point onto MouseImage's plane using the pressing camera; if
            // that fails, MouseImage keeps its last position.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out worldPosition))
            {
                // Use the worldPosition 
                MouseImage.transform.position = worldPosition;
            }


            // Restoring the name lets the next begin-drag's Find("MouseImage") locate it again.
            MouseImage.name = "MouseImage";
            MouseImage.GetComponent<CanvasGroup>().alpha = 0;
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            LuaFramework.Util.CallMethod("LandCtrl", "GetReadPlant", null);
            //点击为农田界面上MouseImage
            if (transform.parent.parent.name == "LandPanel")
            {
                transform.parent.GetComponent<CanvasGroup>().blocksRaycasts = true;
                if (transform.parent.GetComponent<CanvasGroup>().alpha == 0)
                {
                    LuaFramework.Util.CallMethod("LandCtrl", "Close", null);
                }
            }
            else
            {
                transform.Find("Text").gameObject.SetActive(true);
                transform.Find("Image").gameObject.SetActive(true);
                // Ends the forwarded scroll drag and clears the latch so the next drag starts out
                // scrolling.
                scrollRect.OnEndDrag(eventData);
                numCanChange = false;
                transform.parent.parent.parent.GetComponent<CanvasGroup>().blocksRaycasts = true;
                if (transform.parent.parent.parent.GetComponent<CanvasGroup>().alpha == 0)
                {
                    LuaFramework.Util.CallMethod("LandCtrl", "Close", null);
                }
            }
        }
        else if (GameObject.Find("AnimalFeedingPanel") != null)
        {
            transform.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        //厂房界面
        else if (GameObject.Find("FactoryPanel") != null)
        {
            scrollRect.OnEndDrag(eventData);
            numCanChange = false;
            transform.parent.parent.parent.parent.GetComponent<CanvasGroup>().blocksRaycasts = true;
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            MouseImage.name = "MouseImage";
            MouseImage.GetComponent<CanvasGroup>().alpha = 0;
            MouseImage.transform.Find("Tips").GetComponent<CanvasGroup>().alpha = 0;
            // Only a drop outside the list region requests production of the item named by this
            // GameObject; the flag is then cleared for the next drag.
            if (canProduce == true)
            {
                LuaFramework.Util.CallMethod("FactoryCtrl", "C2SBuildingProductItemReq", gameObject.name);
            }
            canProduce = false;
        }
        // For the feeding panel this snaps the moved item back; in the other panels only
        // MouseImage was moved.
        transform.localPosition = InitialPosition;
    }
}
