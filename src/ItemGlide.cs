/*
 * Routes pointer hover, exit, press and release on a UI item to Lua controller methods through
 * Util.CallMethod. The controller is chosen by which named panel currently exists in the scene.
 * Hover shows tips or sends gather or production requests, and exit hides tips. A press becomes a
 * click only through Update: Update sets canResponse while the press stays valid, and OnPointerUp
 * reads and clears it.
 */
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemGlide : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler ,IPointerDownHandler,IPointerUpHandler {
	private UnityEngine.UI.Image Icon;
	private bool isPointDown;
    private bool isAnimal;
    private bool isLand;
    private bool isFactory;
    /// <summary>
    /// Time of the last press; the press stays valid for interval seconds after it.
    /// </summary>
    private float lastInvokeTime;
    /// <summary>
    /// World position at press time; any movement before release cancels the click.
    /// </summary>
    private Vector3 _position;
    private bool canResponse = false;
    private float interval = 1.0f;
	// Use this for initialization
	void Start () {
        Icon = gameObject.GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {
        // Runs every frame while pressed, re-checking that the item has not moved, so dragging or
        // a scroll cancels the click.
        if (isPointDown)
	    {
	        if (Time.time - lastInvokeTime < interval)
	        {
	            if (isAnimal)
	            {
	                if (transform.position == _position)
	                {
                        canResponse = true;
	                }
	                else
	                {
	                    isPointDown = false;
	                    canResponse = false;
	                }
	            }
                else
                {
                    // Outside the animal case the Image alpha must be exactly 1, so a fading or
                    // hidden item cancels the press.
                    if (transform.GetComponent<Image>().color.a == 1)
                    {
                        if (transform.position == _position)
                        {
                            canResponse = true;
                        }
                        else
                        {
                            isPointDown = false;
                            canResponse = false;
                        }
                    }
                    else
                    {
                        isPointDown = false;
                        canResponse = false;
                    }
	            }
	        }
	        else
	        {
	            // Holding longer than interval cancels, so a hold over one second never clicks.
	            isPointDown = false;
                canResponse = false;
	        }
	    }
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Panels are tested in order and the first one found wins, e.g. FactoryPanel takes
        // precedence over AnimalFeedingPanel when both exist.
        if (GameObject.Find("FactoryPanel") != null)
        {
            // Items four levels below ShowProduce get tips. Other items with a visible icon send a
            // gather request with their sibling index.
            if (transform.parent.parent.parent.parent.name == "ShowProduce") 
            {
                Util.CallMethod("FactoryCtrl", "ShowTips", gameObject);
            }
            else
            {
                if (Icon.color.a != 0)
                {
                    // Uses the index of the first sibling with the same name, so duplicate names
                    // all map to the lowest index.
                    for (int i = 0; i < transform.parent.childCount; i++)
                    {
                        if (transform.parent.GetChild(i).name == transform.name)
                        {
                            Util.CallMethod("FactoryCtrl", "C2SBuildingGatherReq", i);
                            break;
                        }
                    }
                }
            }
            
        }
        else if (GameObject.Find("AnimalFeedingPanel") != null && GameObject.Find("FriendFarmPanel") == null)
	    {
	        // The intimacy group shows its own tips and skips the building lookup below.
	        if (gameObject.name == "IntimacyGroup")
	        {
	            Util.CallMethod("AnimalFeedingCtrl", "ShowIntimacyTips");
                return;
	        }
	        // The building name text is mapped to an id string for three known names; any other
	        // name leaves num and icon_name empty.
	        string name = transform.parent.parent.Find("Head/AnimalFeedingName").GetComponent<Text>().text;
	        string num = string.Empty;
	        string icon_name = string.Empty;
            switch (name)
            {
                case "鸡舍":
	                num = "102001";
	                icon_name = "icon_102001";
                    break;
                case "牛舍":
                    num = "102002";
                    icon_name = "icon_102002";
                    break;
                case "猪舍":
                    num = "102003";
                    icon_name = "icon_102003" ;
                    break;
                default:
                    break;
            }

	        if (gameObject.name == "FodderItem")
	        {
                Util.CallMethod("AnimalFeedingCtrl", "ShowTips", gameObject, num);
	        }
            // The FodderItem blocksRaycasts flag decides the request. A Production item gathers
            // only when the flag is on, and a Null item requests production only when it is off.
            if (gameObject.name.EndsWith("Production"))
            {
                if (GameObject.Find("ShowProduce/FodderItem").GetComponent<CanvasGroup>().blocksRaycasts)
                {
                    Util.CallMethod("AnimalFeedingCtrl", "C2SBuildingGatherReq",gameObject);
                }
            }
            else if (gameObject.name.EndsWith("Null"))
            {
                if (!GameObject.Find("ShowProduce/FodderItem").GetComponent<CanvasGroup>().blocksRaycasts)
                {
                    Util.CallMethod("AnimalFeedingCtrl", "C2SBuildingProductItemReq", gameObject);
                }
            }
	    }
        else if (GameObject.Find("LandPanel") != null)
        {
            // Land tips appear only for items three levels under ShowPlant while ShowPlant is
            // fully opaque.
            if (transform.parent.parent.parent.name == "ShowPlant")
            {
                if (GameObject.Find("ShowPlant").GetComponent<CanvasGroup>().alpha == 1)
                {
                    // When the guide is open, the guide step is told the item name before the tips
                    // are shown.
                    if (GameObject.Find("GuidePanel") != null)
                    {
                        Util.CallMethod("LandCtrl", "Guide22", gameObject.name);
                    }
                    Util.CallMethod("LandCtrl", "ShowTips", gameObject);
                }
            }
        }
        else if (GameObject.Find("TruckMissionPanel")!=null)
        {
            Util.CallMethod("TruckMissionCtrl","ShowTips",gameObject);
        }
        else if (GameObject.Find("ChestsPanel") != null)
        {
             Util.CallMethod("ChestsCtrl", "ShowTips", gameObject);
        }
        else if (GameObject.Find("BalloonMissionPanel") != null)
        {
             Util.CallMethod("BalloonMissionCtrl", "ShowNeedTips", gameObject);
        }
        else if (GameObject.Find("PlayerInfoMisPanel") != null && GameObject.Find("MatchPanel") == null)
        {
             // Runs only without MatchPanel, so the MatchPanel branch handles both panels being
             // open.
             Util.CallMethod("PlayerInfoMisCtrl", "ShowTips", gameObject);
        }
        else if (GameObject.Find("MatchPanel") != null)
        {
             Util.CallMethod("MatchCtrl", "ShowTips", gameObject);
        }
        else if (GameObject.Find("WelfarePanel") != null)
        {
             Util.CallMethod("WelfareCtrl", "ShowTips", gameObject);
        }
    }

    /// <summary>
    /// Checks panels in a different order from OnPointerEnter, so LandPanel wins here and
    /// AnimalFeedingPanel is tested after MatchPanel.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (GameObject.Find("LandPanel") != null)
        {
            if (transform.parent.parent.parent.name == "ShowPlant")
            {
                Util.CallMethod("LandCtrl", "HideTips", gameObject);
            }
        }
        else if (GameObject.Find("FactoryPanel") != null)
        {
            if (transform.parent.parent.parent.parent.name == "ShowProduce")
            {
                Util.CallMethod("FactoryCtrl", "HideTips");
            }
        }
        else if (GameObject.Find("TruckMissionPanel") != null)
        {
            Util.CallMethod("TruckMissionCtrl", "HideTips");
        }
        else if (GameObject.Find("ChestsPanel") != null)
        {
            Util.CallMethod("ChestsCtrl", "HideTips");
        }
        else if (GameObject.Find("BalloonMissionPanel") != null)
        {
             Util.CallMethod("BalloonMissionCtrl", "HideNeedTips");
        }
        else if (GameObject.Find("PlayerInfoMisPanel") != null && GameObject.Find("MatchPanel") == null)
        {
             Util.CallMethod("PlayerInfoMisCtrl", "HideTips");
        }
        else if (GameObject.Find("MatchPanel") != null)
        {
             Util.CallMethod("MatchCtrl", "HideTips");
        }
        else if (GameObject.Find("AnimalFeedingPanel") != null)
        {
            // Both names are checked independently, and any other item name hides nothing.
            if (gameObject.name == "IntimacyGroup")
            {
                Util.CallMethod("AnimalFeedingCtrl", "HideIntimacyTips");
            }
            if (gameObject.name=="FodderItem")
            {
                Util.CallMethod("AnimalFeedingCtrl", "HideTips");
            }
        }
        else if (GameObject.Find("WelfarePanel") != null)
        {
             Util.CallMethod("WelfareCtrl", "HideTips", gameObject);
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        
        // Items using the ChangeGray material ignore presses entirely, so they can never click.
        if (gameObject.GetComponent<Image>().material.name == "ChangeGray")
        {
            return;
        }
        isPointDown = true;
        lastInvokeTime = Time.time;
        // If both LandPanel and FactoryPanel exist, the factory flags win because they are
        // assigned last.
        if (GameObject.Find("LandPanel") != null || GameObject.Find("FactoryPanel") != null)
        {
            if (GameObject.Find("LandPanel") != null)
            {
                isLand = true;
                isFactory = false;
            }
            if (GameObject.Find("FactoryPanel") != null)
            {
                isLand = false;
                isFactory = true;
            }
            isAnimal = false;
        }
        else
        {
            isLand = false;
            isFactory = false;
            isAnimal = true;
        }
        _position = transform.position;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // Release always ends the press; the click action runs only if Update marked it valid.
        isPointDown = false;
        if (canResponse)
        {
            if (GameObject.Find("LandPanel") != null)
            {
                Util.CallMethod("LandCtrl", "ClickCrop", gameObject);
            }
            else if (GameObject.Find("AnimalFeedingPanel") != null && transform.name == "FodderItem")
            {
                Util.CallMethod("AnimalFeedingCtrl", "ClickFeed");
            }
            else if (GameObject.Find("FactoryPanel") != null)
            {
                // Factory items whose parent is Storage do not send a production request.
                if (transform.parent.name != "Storage")
                {
                    Util.CallMethod("FactoryCtrl", "C2SBuildingProductItemReq", gameObject.name);
                }
                
            }
            canResponse = false;
        }
    }

}
