/*
 * Shows one farm plot's crop: four child sprites that pulse and bob once ripe, an icon stage
 * worked out from the finish time, and the select, steal and sowing markers. setLandProductData or
 * setLandProductNull sets up the plot. While is_production holds, Update polls the clock, moves
 * the stage from 1 to 2 to 3, and on each change swaps sprites through the Lua
 * FarmBuildolliderCtrl and plays or pauses the tweens. Awake must run first, because it fills
 * product_go and both tween lists.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class FarmLandBase : MonoBehaviour {
	private List<Tweener> tweener_scales;
	private List<Tweener> tweener_moveys;
	private float finish_scale_y;
	private int buildingLand_id;//mapBuildingLand_data id
	private int product_cfg_id;//settype cfg id out_put	this cfg id is -1 or >0
	private int product_finishTime;//finish seconds :create_time+cfg out_put sec_time
	private int present_time;//now seconds

	private float product_totalTime;
	private float product_guardTime;
	private int product_type;
	private int product_type_number;//temp number
	private bool is_myHome=true;
	private bool is_production=false;

	private List<Transform> product_go;
	private Transform land_go;
	public SpriteRenderer land_renderer_go;
	public GameObject CanSteal_go;
	public SpriteRenderer foreground_renderer_go;
	public GameObject land_lock_go;
	bool is_selected=false;

	/// <summary>
	/// Seconds after finishing during which another player's ripe crop is not yet marked stealable;
	/// it stays 0 for the player's own land.
	/// </summary>
	int cfg_protectSec_time=0;

	public GameObject sowerIcon_go;

	#region go set
	void Awake () {
		land_go=this.gameObject.transform;
		product_go=new List<Transform>();
		float scale_base=1f;
		float updown_number=1.05f;
		float move_base=0.025f;
		// Looks up the children mai1 to mai4 and gives each an endless yoyo that makes it 5%
		// taller and lifts it 0.025 units over one second; product_go and both tween lists share
		// one index per child.
		for (int i = 1; i < 5; i++)
		{
			Transform go = this.gameObject.transform.Find(string.Format("mai{0}", i));
			finish_scale_y=go.transform.localScale.y;
			if(tweener_scales==null)
			{
				tweener_scales=new List<Tweener>();
				tweener_moveys=new List<Tweener>();
			}
			product_go.Add(go);
			Tweener scale_tween = go.transform.DOScaleY(finish_scale_y*updown_number,scale_base).SetLoops(-1,LoopType.Yoyo).Play();
			Tweener movey_tween = go.transform.DOLocalMoveY(move_base,scale_base).SetRelative().SetLoops(-1,LoopType.Yoyo).Play();
			tweener_scales.Add(scale_tween);
			tweener_moveys.Add(movey_tween);
		}
		// Tweens start paused so that only ripe stages animate.
		setPause();
	}
	//paush tweens
	public void setPause(){
		if(tweener_scales==null){
			return;
		}
		for (int i = 0; i < tweener_scales.Count; i++)
		{
			tweener_scales[i].Pause();
			tweener_moveys[i].Pause();
		}
	}
	//play tweens
	public void runPlayForward(){
		if(tweener_scales==null){
			return;
		}
		for (int i = 0; i < tweener_scales.Count; i++)
		{
			tweener_scales[i].PlayForward();
			tweener_moveys[i].PlayForward();
		}
	}
	#endregion

	#region update production icon
	float waiting_number=0;
	//change sprite of endproduct icon
	void Update () {
		if(is_production){
			// Counts down so the clock is read at most every 0.3 seconds rather than every frame.
			waiting_number-=Time.deltaTime;
			if(waiting_number<=0){
				waiting_number=0.3f;
				present_time=DateTimeUtil.GetNowInt();
				if(present_time>=product_finishTime){
					product_type_number=3;
					if(!is_myHome){
						// Another player's ripe crop keeps being polled until protection ends;
						// then it gets the steal marker and polling stops.
						if(present_time >= product_finishTime+cfg_protectSec_time){
							setShowCanSteal(true);
							is_production=false;
						}
					}else{
						is_production=false;
					}
				}else{
					// Less than half the total time left means stage 2. With total 100 and finish
					// 1000, now 960 leaves 40 < 50, giving 2; now 940 leaves 60, giving 1.
					if(product_finishTime-present_time<product_totalTime*0.5f){
						product_type_number=2;
					}else{
						product_type_number=1;
					}
				}
			}
			// Runs every frame but acts only when the stage changes: stage 3 and above animate,
			// lower stages freeze.
			if(product_type_number!=product_type){
				product_type=product_type_number;
				if(product_type>=3){
					runPlayForward();
				}else{
					setPause();
				}
				for (int i = 0; i < product_go.Count; i++)
					LuaFramework.Util.CallMethod("FarmBuildolliderCtrl","ChangeLandProductionIcon",product_go[i],string.Concat( "land_", product_cfg_id, "_", product_type_number));
			}
		}
	}

	#endregion

	#region select and unselect
	//select land
	public void OnSelectLand(){
		if(!is_selected){
			is_selected=true;
			// Shifts the land sprite 100 units along z; OnUnSelectLand adds them back, and
			// is_selected keeps repeated calls from stacking the shift.
			land_renderer_go.transform.localPosition=new Vector3(land_renderer_go.transform.localPosition.x,land_renderer_go.transform.localPosition.y,land_renderer_go.transform.localPosition.z-100);
			foreground_renderer_go.gameObject.SetActive(true);
		}
	}
	//unselect land
	public void OnUnSelectLand(){
		if(is_selected){
			is_selected=false;
			land_renderer_go.transform.localPosition=new Vector3(land_renderer_go.transform.localPosition.x,land_renderer_go.transform.localPosition.y,land_renderer_go.transform.localPosition.z+100);
			foreground_renderer_go.gameObject.SetActive(false);
		}
	}
	#endregion
	
	#region set land data
	//get finshed lefttime
	public int getLeftoverTime(){
		if(product_cfg_id>0){
			return product_finishTime-present_time;
		}else{
			return 0;
		}
	}
	//berfore clear product
	public void setLandProductNull(){
		is_production=false;
		for (int i = 0; i < product_go.Count; i++)
			product_go[i].gameObject.SetActive(false);
		land_lock_go.gameObject.SetActive(false);
		setShowCanSteal(false);
		// Hides the crops, lock and steal marker, and sends the plot's own sprite the name land_1.
		LuaFramework.Util.CallMethod("FarmBuildolliderCtrl","ChangeLandProductionIcon",land_go,"land_1");
	}
	//reset land product data
	public void setLandProductData(int _id,int _cfg_id,int _finishTime,float totalTime,float guardTime,int _type,bool _isMyHome,bool _is_sower){
		buildingLand_id=_id;
		is_myHome=_isMyHome;
		// Reset first, then read from the out_put XML only for another player's land with a
		// positive cfg id; TryParse leaves 0 when the text does not parse. product_cfg_id is
		// replaced only when _cfg_id is positive.
		cfg_protectSec_time=0;
		if(_cfg_id>0){
			product_cfg_id=_cfg_id;
			if(!is_myHome){
				int.TryParse(XMLLoad.Getout_putProtectSec(LuaFramework.LuaHelper.GetResManager().LoadXmlStr("out_put"),product_cfg_id+string.Empty),out cfg_protectSec_time);
			}
		}
		product_finishTime=_finishTime;
		product_totalTime=totalTime;
		product_guardTime=guardTime;
		present_time=DateTimeUtil.GetNowInt();
		setShowCanSteal(false);
		if(present_time >= product_finishTime){
			// A finished crop is stage 4 when _type is positive, otherwise stage 3.
			product_type=_type>0?4:3;
			product_type_number=product_type;
			// A friend's stage 3 crop is still polled, so its steal marker shows once protection ends.
			is_production=!is_myHome && product_type==3;
			runPlayForward();
			if(!is_myHome && product_type==3 && present_time >= product_finishTime+cfg_protectSec_time){
				setShowCanSteal(true);
			}
		}else{
			setPause();
			if(product_finishTime-present_time<product_totalTime*0.5f){
				product_type=2;
				product_type_number=product_type;
			}else{
				product_type=1;
				product_type_number=product_type;
				// The sowing animation plays only for a crop still in stage 1.
				if(_is_sower){
					setSowerMoveIcon();
				}
			}
			// A growing crop is polled in Update.
			is_production=true;
		}
		// With cfg id 7 at stage 2 this gives land_7_2.
		string product_land_name=string.Format("land_{0}_{1}", product_cfg_id, product_type_number);
		LuaFramework.Util.CallMethod("FarmBuildolliderCtrl","ChangeLandProductionIcon",land_go,"land_2");
		for (int i = 0; i < product_go.Count; i++)
		{
			product_go[i].gameObject.SetActive(true);
			LuaFramework.Util.CallMethod("FarmBuildolliderCtrl","ChangeLandProductionIcon",product_go[i],product_land_name);
		}
		land_lock_go.gameObject.SetActive(false);
	}
	#endregion

	#region sowerIcon action
	public void setSowerMoveIcon(){
		if(sowerIcon_go==null){
			return;
		}
		sowerIcon_go.SetActive(true);
		LuaFramework.Util.CallMethod("FarmBuildolliderCtrl","ChangeLandProductionMoveIcon",sowerIcon_go.transform,"icon_"+product_cfg_id);
		// Three chained tweens run for 1.2 seconds: the icon fades in over 0.2 then out over 1,
		// grows from 0.8 to 1 then shrinks to 0.5, and rises from y 1 to 1.2 then drops to 0.2,
		// where it is hidden.
		sowerIcon_go.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0);
		sowerIcon_go.GetComponent<SpriteRenderer>().DOFade(1f,0.2f).OnComplete(()=>{
			sowerIcon_go.GetComponent<SpriteRenderer>().DOFade(0f,1f);
		});

		sowerIcon_go.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		sowerIcon_go.transform.DOScale(Vector3.one,0.2f).OnComplete(()=>{
			sowerIcon_go.transform.DOScale(new Vector3(0.5f,0.5f,0.5f),1f);
		}).Play();

		sowerIcon_go.transform.localPosition=new Vector3(0,1,-10);
		sowerIcon_go.transform.DOLocalMoveY(1.2f,0.2f).OnComplete(()=>{
			sowerIcon_go.transform.DOLocalMoveY(0.2f,1f).OnComplete(()=>{
				sowerIcon_go.SetActive(false);
			});
		}).Play();
	}
	#endregion
	#region export function
	//get now product type:1:seeding is called has yet to reap ,2:seeding is called to mature,3:seeding is called stoken,other number :no product
	public int getProductType(){
		// Returns the last stage set: 1 and 2 while growing, 3 when ripe, 4 for a finished crop
		// given a positive type. setLandProductNull leaves this value unchanged.
		return product_type;
	}
	//set can steal product
	public void setShowCanSteal(bool _is){
		CanSteal_go.SetActive(_is);
	}
	#endregion
}
