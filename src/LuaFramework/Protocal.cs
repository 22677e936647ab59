/*
 * Message codes for client and server traffic, as integer constants grouped by game feature. Most
 * features pair a request and its reply on consecutive numbers. Names starting with Syn, Rec or
 * Notify, and some lone Res codes, have no request partner here. The three connection codes use a
 * low range of their own, apart from the feature blocks.
 */
using System;
namespace LuaFramework {
	/// <summary>
	/// Every member is a C# const, so its value is compiled into each caller, and changing a number
	/// means rebuilding every assembly that uses it. The compiler does not check that values are
	/// unique, and no two constants below share a value.
	/// </summary>
	public class Protocal {
		/// <summary>
		/// Connect, Exception and Disconnect sit at 101–103, well below the first feature block at
		/// 513.
		/// </summary>
		public const int Connect = 101;              //连接服务器
		public const int Exception = 102;            //异常掉线
		public const int Disconnect = 103;           //正常断线

        //牛牛登陆相关协议
        public const int LoginReq = 577;
        /// <summary>
        /// LoginReq 577 is answered by LoginRes 578. KickOffRes 579 has no request and sits right
        /// after that pair.
        /// </summary>
        public const int LoginRes = 578;             //登陆
        public const int KickOffRes = 579;           //被挤掉线

        /// <summary>
        /// Warehouse block 513–519: one sync code, two Req/Res pairs with the request on the even
        /// number, then two change notices.
        /// </summary>
        public const int SynStoreHouseData =	513;	//同步用户仓库信息
        public const int StoreHouseLevelUpReq =	514;	//仓库升级
        public const int StoreHouseLevelUpRes =	515;	
        public const int StoreHouseSellItemReq =	516;	//出售仓库格子物品
        public const int StoreHouseSellItemRes =	517;	
        public const int SynStoreHouseItemChange =	518;	//通知仓库物品改变
        public const int SynStoreHouseMoneyChange =	519;	//通知仓库货币改变

        /// <summary>
        /// Sits just after the login block and follows the same request-then-reply order, 582 then
        /// 583.
        /// </summary>
        public const int SimpleLoginReq = 582;
        public const int SimpleLoginRes = 583;               //简易登陆

        /// <summary>
        /// A bare Req/Res pair at 608/609 with no feature comment.
        /// </summary>
        public const int GMReq = 608;
        public const int GMRes = 609;

        /// <summary>
        /// Player block 617–621: three sync codes, then one Req/Res pair for renaming.
        /// </summary>
        public const int SynUserData =	617;	//同步玩家属性
        public const int SynUserExpChange =	618;	//通知经验变化
        public const int SynUserLevelUp =	619;	//升级
        public const int UserChangeFarmNameReq =	620;	//修改庄园名称
        public const int UserChangeFarmNameRes =	621;	//修改庄园名称返回

        /// <summary>
        /// Building block starts at 681 with a sync code. From 682 on, each action takes an even
        /// request and the odd reply after it, up to 701.
        /// </summary>
        public const int SynBuildingData =	681;	//同步牧场建筑数据
        public const int BuildBuildingReq =	682;	//建造建筑
        public const int BuildBuildingRes =	683;
        public const int BuildBuildingFinishReq =	684;	//建造完成
        public const int BuildBuildingFinishRes =	685;
        public const int BuildingUsingReq =	686;	//使用建筑
        public const int BuildingUsingRes =	687;

        /// <summary>
        /// The product-grid pairs continue the same even-request, odd-reply numbering, 688 to 691.
        /// </summary>
        public const int BuildingProductItemReq =	688;	//建筑格子生产物品
        public const int BuildingProductItemRes =	689;
        public const int BuildingExtendProductGridReq =	690;	//建筑格子扩建
        public const int BuildingExtendProductGridRes =	691;

        /// <summary>
        /// Gathering, finishing, direction, move and recycle each take two codes, 692 to 701.
        /// </summary>
        public const int BuildingGatherReq =	692;	//采集建筑格子生产的物品
        public const int BuildingGatherRes =	693;
        public const int BuildingFinishProductReq =	694;	//完成建造
        public const int BuildingFinishProductRes =	695;
        public const int BuildingDirectionReq =	696;	//建造朝向
        public const int BuildingDirectionRes =	697;	
        public const int BuildingMoveReq =	698;	//建造移动
        public const int BuildingMoveRes =	699;	
        public const int BuildingRecycleReq =	700;	//建造回收
        public const int BuildingRecycleRes =	701;

        /// <summary>
        /// Two requests, 702 and 703, share the single reply 704, so either request is answered on
        /// the same code.
        /// </summary>
        public const int BuildingAddPetFrendlyReq =	702;	//宠物好感度
        public const int BuildingAddPetFrendlyWithItemReq =	703;
        public const int BuildingAddPetFrendlyRes =	704;
        /// <summary>
        /// BuildingAllDataReq 721 has no Res code. The next number, 722, is a sync code.
        /// </summary>
        public const int BuildingAllDataReq =	721;	//请求牧场建筑数据
        public const int SynBuildingDataByUid =	722;	//同步他人牧场建筑数据
        /// <summary>
        /// Time sync 809 stands alone, just before the visit pair 810/811.
        /// </summary>
        public const int SynSystemTime =	809;	//同步服务器时间

        //请求访问别人农场
        public const int LookAroundOtherFarmReq = 810;
        public const int LookAroundOtherFarmRes = 811;

        //牧场任务相关
        public const int SynNormalTaskData =	873;	//同步玩家任务数据,	
        public const int TaskHandleUpReq =	874;	//提交任务
        public const int TaskHandleUpRes =	875;
        public const int SynNewNormalTask =	876;	//推送新完成的任务ID
        public const int TaskDelReq =	877;	//请求放弃任务
        public const int TaskDelRes =	878;
        public const int TaskEndDelCDReq =	879;	//请求跳过任务CD
        public const int TaskEndDelCDRes =	880;
        public const int SynGatherTaskData =	881;	//同步收集任务数据
        public const int GatherTaskFullItemReq =	882;	//收集任务提交物品
        public const int GatherTaskFullItemRes =	883;
        public const int SynNewGatherTaskData =	884;	//同步新收集任务
        /// <summary>
        /// The help pairs 885/886 and 888/889 are split by the sync code 887.
        /// </summary>
        public const int GatherTaskNeedHelpReq = 885;          //收集任务求助
        public const int GatherTaskNeedHelpRes = 886;
        public const int SynGatherTaskFinishData = 887;        //推送收集任务完成状态
        public const int GatherTaskHelpReq = 888;              //帮助别人完成任务
        public const int GatherTaskHelpRes = 889;
        /// <summary>
        /// 890 closes the task block as a reply with no request.
        /// </summary>
        public const int NotifyGotHelpRes = 890;               //通知用户任务已经完成

        //成就相关
        public const int SynAchievementData =	1001;    //推送成就数值
        public const int UpdateAchievementRes =	1002;    //单个成就更新（如果成就奖励可领取，则发送是否可领取）
        public const int HandleUpAchievementReq =	1003;    //成就提交任务
        public const int HandleUpAchievementRes =	1004;

        /// <summary>
        /// Friend block starts with sync 1129. From 1130 to 1149, each action is an even request
        /// followed by its odd reply.
        /// </summary>
        public const int SynFriendData =	1129;	//同步好友数据
        public const int TalkToFriendReq =	1130;	//给好友留言
        public const int TalkToFriendRes =	1131;
        public const int DelFriendReq =	1132;	//请求删除好友
        public const int DelFriendRes =	1133;
        public const int SetFriendGroupReq =	1134;	//设置分组
        public const int SetFriendGroupRes =	1135;
        public const int UnSetFriendGroupReq =	1136;	//取消分组
        public const int UnSetFriendGroupRes =	1137;
        public const int ReadFriendMsgReq =	1138;	//阅读好友留言
        public const int ReadFriendMsgRes =	1139;
        public const int RecommendFriendReq =	1140;	//推荐好友
        public const int RecommendFriendRes =	1141;
        public const int ApplyAddFriendReq =	1142;	//搜索后请求添加好友
        public const int ApplyAddFriendRes =	1143;
        public const int AgreeAddFriendReq =	1144;	//同意好友请求
        public const int AgreeAddFriendRes =	1145;
        public const int DisAgreeAddFriendReq =	1146;	//不同意好友请求
        public const int DisAgreeAddFriendRes =	1147;
        public const int AutoDelApplyFriendReq =	1148;	//自动删除已读的添加好友请求
        public const int AutoDelApplyFriendRes =	1149;
        /// <summary>
        /// After 1149 the pairing shifts: 1150 is a lone sync, so the next pair is 1151/1152 with
        /// the request on the odd number.
        /// </summary>
        public const int SynRecAddFriend =	1150;	//推送被好友请求
        public const int ReadApplyFrendReq =	1151;	//查看添加好友请求
        public const int ReadApplyFrendRes =	1152;
        public const int RecFrendWordsRes =	1153;	//收到好友留言
        public const int SynFrendStateChang =	1154;	//通知玩家好友变化
        /// <summary>
        /// The strength, help, steal and note pairs run 1193 to 1202, with the request on the odd
        /// number.
        /// </summary>
        public const int BuyStrengthReq =	1193;	//请求购买体力
        public const int BuyStrengthRes =	1194;
        public const int NeedHelpReq =	1195;
        public const int NeedHelpRes =	1196;
        public const int HelpOtherItemReq =	1197;
        public const int HelpOtherItemRes =	1198;
        public const int StealOtherItemReq =	1199;
        public const int StealOtherItemRes =	1200;
        public const int NoteDetailReq =	1201;
        public const int NoteDetailRes =	1202;
        /// <summary>
        /// 1203 is a reply with no request, right after the note pair.
        /// </summary>
        public const int RecNewNoteRes =	1203;

        //好友
        public const int SynUserNeedHelpInfo =	1204;	//推送玩家正在求助的道具	//信息包括：时间、道具ID、需要人数、已经完成数量、求助人列表
	    /// <summary>
	    /// This pair sits between two codes that have no request, 1204 and 1207.
	    /// </summary>
	    public const int RecoveryStrengthEndSecReq =	1205;   //取得体力恢复完成的剩余时间
	    public const int RecoveryStrengthEndSecRes =	1206;
	    public const int RecFriendStealItemRes =	1207;	//通知被好友偷取道具

        /// <summary>
        /// Turntable block: sync 1441, then the Req/Res pair 1442/1443.
        /// </summary>
        public const int SynTurnTableInfo =	1441;	//推送转盘信息（已摇取列表转盘是否正在转）
	    public const int PlayTurnTableReq =	1442;	//请求摇动转盘
	    public const int PlayTurnTableRes =	1443;
	}
}
