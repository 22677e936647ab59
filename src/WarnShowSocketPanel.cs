/*
 * Shows socket diagnostics: connection state, the heartbeat gap, the latest slow reply and, on
 * request, a list of reply times per protocol. setAddSandID takes each sent id and
 * setAddReturnSocket each received one. Both fold the id through getCodeID so that a request and
 * its reply share one key, store the time in sand_dic or res_dic, and push figures to
 * showTextList. setShowList builds its list from the two dictionaries. The panel survives scene
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using LuaFramework;
//监控协议统计

public class WarnShowSocketPanel : MonoBehaviour
{
	/// <summary>
	/// Set by Awake and by Instance, which finds the panel by name or creates it from the Hint
	/// prefab under Canvas.
	/// </summary>
	public static WarnShowSocketPanel m_instance = null;

	/// <summary>
	/// Index 0 holds socket state, 1 the heartbeat gap and 2 the latest slow reply. Each writer
	/// checks the count first, so a shorter list simply skips those lines.
	/// </summary>
	public List<Text> showTextList;

	/// <summary>
	/// Last send time and last receive time for each key from getCodeID; no key is ever removed.
	/// </summary>
	private Dictionary<int,long> sand_dic;
	private Dictionary<int,long> res_dic;

	public GameObject scroll_go;

	public GameObject items_parent_go;
	/// <summary>
	/// Line objects created by setShowList, reused by index when the list is opened again.
	/// </summary>
	private List<GameObject> items_list;
	private NetworkManager network_m;

	private bool is_showlist;
	private int showlistNumber;

	public static WarnShowSocketPanel Instance{
		get{
			if(m_instance == null){
				var goUI = GameObject.Find("showSocketMsgPanel");
				if(goUI == null){
					var wndUI = Resources.Load("Hint/showSocketMsgPanel");
					goUI = Instantiate(wndUI) as GameObject;
					
					var goCanvas = GameObject.Find("Canvas");
					goUI.transform.SetParent(goCanvas.transform);
					goUI.transform.localPosition = Vector3.zero;
					goUI.transform.localScale = Vector3.one;
					goUI.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);
					goUI.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
				}
				m_instance = goUI.GetComponent<WarnShowSocketPanel>();
			}
			return m_instance;
		}
	}

	private void Awake(){
		m_instance = this;
		network_m = LuaHelper.GetNetManager();
		sand_dic = new Dictionary<int, long>();
		res_dic = new Dictionary<int, long>();
		items_list = new List<GameObject>();

		// DontDestroyOnLoad acts on the component's GameObject, so the panel and its recorded
		// times outlive scene changes.
		DontDestroyOnLoad(m_instance);
	}
	
	private void Start(){
		
	}
	
	private void Update(){
		if(showTextList != null && showTextList.Count>0){
			// Rewritten every frame: exactly one client counts as connected, and any other count
			// as disconnected.
			if(network_m.getClientCount() == 1){
				showTextList[0].text = "socket 链接中";
			}else{
				showTextList[0].text = "socket 已断开";
			}
		}
	}

	public void showHeartbeatNumber(long _num){
		if(showTextList != null && showTextList.Count>1){
			showTextList[1].text = "心跳请求 "+_num+" 毫秒";
		}
	}

	/// <summary>
	/// Only values above 500 are written, so this line keeps the last slow reply until a newer slow
	/// one replaces it.
	/// </summary>
	public void showdelayedNumber(int _id, long _num){
		if(showTextList != null && showTextList.Count>2 && _num>500){
			showTextList[2].text = "code ="+_id+"用时 "+_num+" 豪秒";
		}
	}

	/// <summary>
	/// The receive time is stored even when no send was recorded. For a normal key the delay is now
	/// minus the last send: sent at 1000 and received at 1230 gives 230, which is not displayed.
	/// For heartbeat key 622, the send time is moved to now instead.
	/// </summary>
	public void setAddReturnSocket(int _id){
		long nowsand = DateTimeUtil.GetNowLong();
		res_dic[getCodeID(_id)] = nowsand;

		if(sand_dic.ContainsKey(getCodeID(_id))){
			if(getCodeID(_id) == 622){
				//心跳，
				sand_dic[getCodeID(_id)] = nowsand;
			}else{
				long oldsand = sand_dic[getCodeID(_id)];
				long lintNum = nowsand-oldsand;
				
				showdelayedNumber(getCodeID(_id),lintNum);
			}
		}
	}

	/// <summary>
	/// Heartbeat trace: a first send at 1000 seeds res_dic with 1000, and a reply at 1040 stores
	/// 1040 in both dictionaries. A next send at 6040 then shows 5000, the gap from the last
	/// heartbeat reply to this request.
	/// </summary>
	public void setAddSandID(int _id){
		long oldsand = DateTimeUtil.GetNowLong();
		sand_dic[getCodeID(_id)] = oldsand;

		if(getCodeID(_id) == 622){
			//心跳，
			if(!res_dic.ContainsKey(getCodeID(_id))){
				res_dic[getCodeID(_id)] = oldsand;
			}else{
				long newsand = res_dic[getCodeID(_id)];
				showHeartbeatNumber(oldsand-newsand);
			}
		}
	}

	/// <summary>
	/// Each call flips visibility. Opening rebuilds one line, receive minus send, for every
	/// non-heartbeat key holding both times, so a key whose newest request is unanswered shows a
	/// negative value. Keys only accumulate, so the line count never shrinks between openings and
	/// every reused object gets new text.
	/// </summary>
	public void setShowList(){
		is_showlist = !is_showlist;

		scroll_go.SetActive(is_showlist);
		if(is_showlist){
			showlistNumber = 0;
			foreach(KeyValuePair<int,long> kvp in sand_dic){
				if(kvp.Key != 622){
					if(res_dic.ContainsKey(kvp.Key)){
						if(showlistNumber<items_list.Count){
							GameObject go = items_list[showlistNumber];
							go.GetComponent<Text>().text = kvp.Key + " 使用了 "+ (res_dic[kvp.Key]-sand_dic[kvp.Key] + "毫秒");
						}else{
							// Extra lines come from the Hint/socketItemMsg prefab; each is placed
							// under items_parent_go and kept in items_list.
							var wndUI = Resources.Load("Hint/socketItemMsg");
							var go = Instantiate(wndUI) as GameObject;
							go.transform.SetParent(items_parent_go.transform);
							go.transform.localPosition = Vector3.zero;
							go.transform.localScale = Vector3.one;
							go.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);
							go.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
							go.GetComponent<Text>().text = kvp.Key + " 使用了 "+ (res_dic[kvp.Key]-sand_dic[kvp.Key] + "毫秒");
							items_list.Add(go);
						}
						showlistNumber++;
					}
				}
			}
		}
	}

	/**
	 *所有请求，返回协议通用为一个协议号  协议号如：
	 *106 请求农场 107返回农场， 返回和请求协议都为106；
	*/
	public int getCodeID(int _id){
		// Maps a request id and its reply id to one key, usually the lower of the pair: 578 gives
		// 577 and 1131 gives 1130. Three ids share each of the keys 580, 702 and 888.
		switch(_id){
		case 577:
		case 578:
			_id = 577;
			return _id;
		// 579, 580 and 581 all become 580, the middle one.
		case 579:
		case 580:
		case 581:
			_id = 580;
			return _id;
		case 582:
		case 583:
			_id = 582;
			return _id;
		case 608:
		case 609:
			_id = 608;
			return _id;
		case 620:
		case 621:
			_id = 620;
			return _id;
		// 633 joins 622, so setAddSandID and setAddReturnSocket treat it as a heartbeat.
		case 622:
		case 633:
			_id = 622;
			return _id;
		case 623:
		case 624:
			_id = 623;
			return _id;
		case 625:
		case 626:
			_id = 625;
			return _id;
		case 627:
		case 628:
			_id = 627;
			return _id;
		case 629:
		case 630:
			_id = 629;
			return _id;
		case 631:
        case 632:
            _id = 631;
            return _id;
        //修复bug版本新追加
        case 514:
		case 515:
			_id = 514;
			return _id;
		case 516:
		case 517:
			_id = 516;
			return _id;
		case 520:
		case 521:
			_id = 520;
			return _id;
		case 682:
		case 683:
			_id = 682;
			return _id;
		case 684:
		case 685:
			_id = 684;
			return _id;
		case 686:
		case 687:
			_id = 686;
			return _id;
		case 688:
		case 689:
			_id = 688;
			return _id;
		case 690:
		case 691:
			_id = 690;
			return _id;
		case 692:
		case 693:
			_id = 692;
			return _id;
		case 694:
		case 695:
			_id = 694;
			return _id;
		case 696:
		case 697:
			_id = 696;
			return _id;
		case 698:
		case 699:
			_id = 698;
			return _id;
		case 700:
		case 701:
			_id = 700;
			return _id;
		case 702:
		case 703:
		case 704:
			_id = 702;
			return _id;
		case 705:
		case 706:
			_id = 705;
			return _id;
		case 707:
		case 708:
			_id = 707;
			return _id;
		case 710:
		case 711:
			_id = 710;
			return _id;
		case 712:
		case 713:
			_id = 712;
			return _id;
		// 718 and 720 share 718; 719 is not listed and keeps its own key.
		case 718:
		case 720:
			_id = 718;
			return _id;
		case 721:
		case 722:
			_id = 721;
			return _id;
		case 810:
		case 811:
			_id = 810;
			return _id;
		case 874:
		case 875:
			_id = 874;
			return _id;
		case 877:
		case 878:
			_id = 877;
			return _id;
		case 879:
		case 880:
			_id = 879;
			return _id;
		case 882:
		case 883:
			_id = 882;
			return _id;
		case 885:
		case 886:
			_id = 885;
			return _id;
		case 888:
		case 889:
		case 890:
			_id = 888;
			return _id;
		case 1003:
		case 1004:
			_id = 1003;
			return _id;
		case 1258:
		case 1259:
			_id = 1258;
			return _id;
		case 1260:
		case 1261:
			_id = 1260;
			return _id;
		case 1389:
		case 1390:
			_id = 1389;
			return _id;
		case 1322:
		case 1323:
			_id = 1322;
			return _id;
		case 1324:
		case 1325:
			_id = 1324;
			return _id;
		case 1328:
		case 1329:
			_id = 1328;
			return _id;
		//5.20 解决
		case 1130: //获取猫跳舞数据
		case 1131:
			_id = 1130;
			return _id;
		case 1132: //猫数据变化
		case 1133:
			_id = 1132;
			return _id;
		case 1134: //开始跳舞
		case 1135:
			_id = 1134;
			return _id;
		case 1136: // 获取跳舞得分
		case 1137: 
			_id = 1136;
			return _id;
		case 1138:
		case 1139:
			_id = 1138;
			return _id;
		case 1140:
		case 1141:
			_id = 1140;
			return _id;
		case 1142:  //获取猫抓老鼠
		case 1143: 
			_id = 1142;
			return _id;
		case 1144: //抓老鼠结束
		case 1145:
			_id = 1144;
			return _id;
		case 1146: //获取荣誉排行榜
		case 1147:
			_id = 1146;
			return _id;
		case 1148: //获取奥运页面数据
		case 1149:
			_id = 1148;
			return _id;
		case 1156: //背景数据
		case 1157:
			_id = 1156;
			return _id;
		case 1158: //xyd点击黑化
		case 1159: 
			_id = 1158;
			return _id;
		case 1160: //玩家击杀数据
		case 1161: 
			_id = 1160;
			return _id;
		case 1193: //获取chmpionship数据
		case 1194:
			_id = 1193;
			return _id;
		case 1195: //点赞
		case 1196:
			_id = 1195;
			return _id;
		case 1197: //获取玩家武术rank
		case 1198:
			_id = 1197;
			return _id;
		case 1199: //偷武术
		case 1200:
			_id = 1199;
			return _id;
		case 1201: //玩家undermyhat倒计时 
		case 1202: 
			_id = 1201;
			return _id;
		case 1205: //狗子追猫数据
		case 1206:
			_id = 1205;
			return _id;
		case 1442:
		case 1443:
			_id = 1442;
			return _id;
		case 1461:
		case 1462:
			_id = 1461;
			return _id;
		case 1463:
		case 1464:
			_id = 1463;
			return _id;
		case 1466:
		case 1467:
			_id = 1466;
			return _id;
		case 1468:
		case 1469:
			_id = 1468;
			return _id;
		case 1470:
		case 1471:
			_id = 1470;
			return _id;
		case 1472:
			case 1473:
			_id = 1472;
			return _id;
		case 1474:
		case 1475:
			_id = 1474;
			return _id;
		case 1476:
		case 1477:
			_id = 1476;
			return _id;
		case 1478:
		case 1479:
			_id = 1478;
			return _id;
		case 1480:
		case 1481:
			_id = 1480;
			return _id;
		case 1482:
		case 1483:
			_id = 1482;
			return _id;
		case 1484:
		case 1485:
			_id = 1484;
			return _id;
		case 1486:
		case 1487:
			_id = 1486;
			return _id;
		case 1488:
		case 1489:
			_id = 1488;
			return _id;
		case 1491:
		case 1492:
			_id = 1491;
			return _id;
		case 1493:
		case 1494:
			_id = 1493;
			return _id;
		case 1495:
		case 1496:
			_id = 1495;
			return _id;
		case 1497:
		case 1498:
			_id = 1497;
			return _id;
		case 1499:
		case 1500:
			_id = 1499;
			return _id;
		case 1501:
		case 1502:
			_id = 1501;
			return _id;
		case 1653:
		case 1654:
			_id = 1653;
			return _id;
		case 1655:
		case 1656:
			_id = 1655;
			return _id;
		case 1657:
		case 1658:
			_id = 1657;
			return _id;
		case 1659:
		case 1660:
			_id = 1659;
			return _id;
		case 1589:
		case 1590:
			_id = 1589;
			return _id;
		case 1592:
		case 1593:
			_id = 1592;
			return _id;
		case 1781:
		case 1782:
			_id = 1781;
			return _id;
		case 1783:
		case 1784:
			_id = 1783;
			return _id;
		case 1718:
		case 1719:
			_id = 1718;
			return _id;
		case 1845: //点击奥运模式按钮
		case 1846:
			_id = 1845;
			return _id;
		case 2000:
		case 2001:
			_id = 2000;
			return _id;
		case 2100:
		case 2101:
			_id = 2100;
			return _id;
		case 2114:
		case 2115:
			_id = 2114;
			return _id;
		// Unlisted ids keep their own value, so a send and a reply are paired only if both carry
		// the same id.
		default:
			return _id;
		}
	}
}
