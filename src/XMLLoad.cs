/*
 * Reads game configuration tables from XML text assets and flattens requested records into
 * delimited strings, and keeps a few small per-user lists in PlayerPrefs. The private loaders
 * fetch a TextAsset under the XML/ resources folder, parse it into the shared static document and
 * return its root element. The public getters take such a root, or a single settings element, walk
 * its child elements, usually match a key field by exact text, and append fields in a fixed order.
 * The string getters clear and reuse one shared static buffer, and callers read results by
 * position after splitting. The PlayerPrefs helpers store comma-separated lists keyed by a prefix
 * plus the user id.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;




/// <summary>
/// All members are static apart from the empty constructor, so the class holds no per-instance
/// state, and the shared static fields below are overwritten by whichever call ran last.
/// </summary>
public class XMLLoad{
 

    /// <summary>
    /// Resource folder prefix joined to a table name by the loaders. Resources.Load takes a path
    /// relative to a Resources folder with no file extension, so a name of "stage" resolves to
    /// "XML/stage".
    /// </summary>
    private static string XMLAddress="XML/";

    /// <summary>
    /// Shared output buffer for the string-building getters. Each getter resets it to empty before
    /// appending and returns the finished string. Because strings are immutable, a result already
    /// returned is not altered when a later call reuses the field.
    /// </summary>
    private static string dataStr;


    /// <summary>
    /// Document parsed by the most recent loader call. Each load replaces it with a fresh
    /// XmlDocument. Nodes returned from an earlier load keep referring to their own document, so
    /// they stay readable after the field is reassigned.
    /// </summary>
    static XmlDocument doc;

    public XMLLoad(){
       
    }

    /// <summary>
    /// Loads the named table whose records sit under a root element called datas, and returns that
    /// root for passing to the getters below. If no asset exists at the path, Resources.Load
    /// returns null and reading .text throws. If the text has no datas document element, null is
    /// returned and any getter iterating it will throw.
    /// </summary>
    private static XmlNode LoadXML(string XMLName){
         doc = new XmlDocument();   // XML文件使用UTF-8 绝对不能改
		 string path = string.Format("{0}{1}",XMLAddress,XMLName);
		UnityEngine.TextAsset textAsset = UnityEngine.Resources.Load<UnityEngine.TextAsset>(path);

		// LoadXml parses the asset's text as one string, and malformed XML raises XmlException
		// here.
		doc.LoadXml(textAsset.text);
        // The XPath "datas" is evaluated from the document node, so it selects the document
        // element only when its name is exactly datas.
        XmlNode root = doc.SelectSingleNode("datas");
        return root;
    }

    /// <summary>
    /// Same steps as LoadXML, but for tables whose document element is called list instead of
    /// datas. Passing a table built the other way returns null.
    /// </summary>
    private static XmlNode LoadShopXML(string XMLName)
    {
        doc = new XmlDocument();   // XML文件使用UTF-8 绝对不能改
        string path = string.Format("{0}{1}", XMLAddress, XMLName);
        UnityEngine.TextAsset textAsset = UnityEngine.Resources.Load<UnityEngine.TextAsset>(path);

        doc.LoadXml(textAsset.text);
        XmlNode root = doc.SelectSingleNode("list");
        return root;
    }

    //通过id获得关卡相关数据
    public static string Getgame_stageInfo(XmlNode node, string name, string id)
    {

        // Dispatches on name to one of four filters over the records under node. building and
        // goods compare a field to id as text, help compares the unlock level numerically, and
        // unLocklv compares unLocklv as text. Any other name leaves the buffer empty. Every
        // matching record is appended, so several matches produce several groups of fields back to
        // back.
        dataStr = string.Empty;
        if (name == "building")             //从建筑拿关卡数据
        {
            // Records whose fromBuilding equals id contribute id, icon and unLocklv. Each group
            // ends with "; " rather than ";", so after a split on ';' the next group's id carries
            // a leading space. For example, two matches give "5;a;2; 6;b;3; ".
            foreach (XmlElement e in node)
            {
                if (e.SelectSingleNode("fromBuilding").InnerText == id)
                {
                     dataStr += e.SelectSingleNode("id").InnerText + ";";
                     dataStr += e.SelectSingleNode("icon").InnerText + ";";
                     dataStr += e.SelectSingleNode("unLocklv").InnerText + "; ";
                }
            }
        }
        else if (name == "goods")                 //从商品拿关卡数据
        {
            foreach (XmlElement e in node)
            {
                // Matches on the record's own id. With unique ids that is one record, whose
                // fourteen fields are appended in the order below, so callers read them by index 0
                // to 13.
                if (e.SelectSingleNode("id").InnerText == id)
                {
                     dataStr += e.SelectSingleNode("id").InnerText + ";";           //商品Id
                     dataStr += e.SelectSingleNode("type").InnerText + ";";          //商品类型
                     dataStr += e.SelectSingleNode("fromBuilding").InnerText + ";";  //商品所属建筑
                     dataStr += e.SelectSingleNode("icon").InnerText + ";";          //商品图片名称
                     dataStr += e.SelectSingleNode("pngInMap").InnerText + ";";         //地图详情面板中加载的商品图片名称
                     dataStr += e.SelectSingleNode("name").InnerText + ";";           //商品名称
                     dataStr += e.SelectSingleNode("unLocklv").InnerText + ";";       //商品解锁等级
                     dataStr += e.SelectSingleNode("tips").InnerText + ";";           //商品提示信息
                     dataStr += e.SelectSingleNode("exp").InnerText + ";";           //商品产出后得到的经验
                     dataStr += e.SelectSingleNode("saleGotGold").InnerText + ";";   //商品出售后得到的金额
                     dataStr += e.SelectSingleNode("priceOfDiamond").InnerText + ";";     //加速生产钻石价格
                     dataStr += e.SelectSingleNode("gotExpFinishTask").InnerText + ";";   //帮忙完成任务获得的经验
                     dataStr += e.SelectSingleNode("gotGoldFinishTask").InnerText + ";";  //帮忙完成任务获得的金币
                     dataStr += e.SelectSingleNode("redGiftDisplay").InnerText + ";";  //显示的红包图片
                }
            }
        }
        else if (name == "help")         //从帮助拿关卡数据
        {
            foreach (XmlElement e in node)
            {
                // Both sides go through Int32.Parse, so a non-numeric id or unLocklv throws
                // FormatException. Every record unlocked at or below the given level is kept: with
                // id "3", records at levels 1, 3 and 3 all pass and one at 4 does not.
                if (Int32.Parse(e.SelectSingleNode("unLocklv").InnerText) <= Int32.Parse(id))
                {
                    dataStr += e.SelectSingleNode("id").InnerText + ";";           //商品Id
                    dataStr += e.SelectSingleNode("type").InnerText + ";";          //关卡类型
                    dataStr += e.SelectSingleNode("icon").InnerText + "; ";          //图标
                }
            }
        }
        else if (name == "unLocklv")     //通过解锁等级  拿关卡数据
        {
            foreach (XmlElement e in node)
            {
                // Exact text match on unLocklv, so "3" does not match "03". icon and name are each
                // followed by "; ", so after a split on ';' both the name and the next record's
                // first value start with a space.
                if (e.SelectSingleNode ("unLocklv").InnerText  == id)
                {
                    dataStr += e.SelectSingleNode("unLocklv").InnerText + ";";           //商解锁等级 
                    dataStr += e.SelectSingleNode("id").InnerText + ";";          //Id
                    dataStr += e.SelectSingleNode("icon").InnerText + "; ";          //图片名称
                    dataStr += e.SelectSingleNode("name").InnerText + "; ";          //名称
                }
            }
        }


            return dataStr;


    }


    //从仓库等级表中获得仓库等级相关信息
    public static string Getstore_levelInfo(XmlNode node, string level) 
    {
        // Looks up rows whose lv text equals level and appends lv, capacity, then every grandchild
        // value under item2Count. item2Count holds one element per entry, and each entry's child
        // elements are read in order, so two entries of two children each add four values after
        // capacity.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("lv").InnerText==level)
            {
                dataStr+=e.SelectSingleNode("lv").InnerText+";";

                 dataStr += e.SelectSingleNode("capacity").InnerText + ";"; 

                 foreach (XmlElement ie1 in e.SelectSingleNode("item2Count").ChildNodes) 
                 {
                     foreach (XmlElement ie2 in ie1.ChildNodes)
                     {
                         // FirstChild.InnerText reads the first child node of each grandchild; for
                         // an element holding only text, that is the text itself. The foreach over
                         // XmlElement casts every child, so a comment or bare text node in these
                         // containers throws InvalidCastException.
                         dataStr += ie2.FirstChild.InnerText + ";";
                     }
                 }
            }
        }
          return dataStr;

    }

    //获取建筑表中的建筑ID
    public static string GetbuildInfo(XmlNode node)
    {
        // Collects the id of every record, in document order, as one semicolon-terminated list. No
        // filtering by value takes place, and an empty id element still adds a lone ';'.
        dataStr = string.Empty;
        foreach (XmlElement e in node) {

            if (e.SelectSingleNode("id").InnerText != null)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";
            }
        }
        return dataStr;

    }

    //获取建筑表中建筑
    public static string GetbuildingInfo(XmlNode node, string id)
    {
        // Appends the nine fields of each building whose id matches. Callers index the split
        // result 0 to 8 in the order listed.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";        //Id
                dataStr += e.SelectSingleNode("type").InnerText + ";";    //建筑类型
                dataStr += e.SelectSingleNode("name").InnerText + ";";   //中文名
                dataStr += e.SelectSingleNode("introduce").InnerText + ";";      //简介
                dataStr += e.SelectSingleNode("icon").InnerText + ";";     //商店中显示的建筑图片名称
                dataStr += e.SelectSingleNode("pngInMap").InnerText + ";";  //地块详情中显示的建筑图片名称
                dataStr += e.SelectSingleNode("animal").InnerText + ";";  //动画名称
                dataStr += e.SelectSingleNode("canMove").InnerText + ";";  //能否移动
                dataStr += e.SelectSingleNode("mapGridNum").InnerText + ";";  //占用格子数量
            }
        }
        return dataStr;
    }

    //获取建造建筑表建筑数据
    public static string Getbuilding_makeInfo(XmlNode node, string id)
    {
        // Appends fifteen construction fields for the matching id. The order of the lines below is
        // the contract with callers that split on ';', so inserting or moving a field shifts every
        // later index.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";        //Id
                dataStr += e.SelectSingleNode("needMoneyid").InnerText + ";";    //第一次建造 消耗的金钱ID
                dataStr += e.SelectSingleNode("baseNum").InnerText + ";";   //基础消耗的金钱数量
                dataStr += e.SelectSingleNode("factor").InnerText + ";";      //第一次建造消耗金钱公式的参数
                dataStr += e.SelectSingleNode("buildSec").InnerText + ";";     //第一次建造时间
                dataStr += e.SelectSingleNode("gotExp").InnerText + ";";  //获取经验
                dataStr += e.SelectSingleNode("storeGridNum").InnerText + ";";  //库占用格子数量
                dataStr += e.SelectSingleNode("productGridNum").InnerText + ";";  //产能占用格子数量
                dataStr += e.SelectSingleNode("extendCount").InnerText + ";";  //扩建计次（初始为0）
                dataStr += e.SelectSingleNode("extendMoneyid").InnerText + ";";  //扩建建筑 消耗的金钱ID
                dataStr += e.SelectSingleNode("extendBase").InnerText + ";";  //扩建 消耗的金钱数量
                dataStr += e.SelectSingleNode("extendFactor").InnerText + ";";  //扩进建筑消耗金钱公式的参数n
                dataStr += e.SelectSingleNode("notBuildLevelMax").InnerText + ";";  //未建出时的最大等级（0表示可以无限制建造）
                dataStr += e.SelectSingleNode("displayPannel").InnerText + ";";  //建筑信息面板选项（0：一般建筑，1：工厂，2：牧场）
                dataStr += e.SelectSingleNode("canSteal").InnerText + ";";  //能否偷取
            }
        }
        return dataStr;
    }
    
    //获取回收数据
    public static string Getbuilding_recycleInfo(XmlNode node, string id)
    {
        // Same lookup pattern with five recycle fields: id, gold, exp, item id and item count.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";        //Id
                dataStr += e.SelectSingleNode("gotGold").InnerText + ";";    //回收获得金币
                dataStr += e.SelectSingleNode("gotExp").InnerText + ";";   //回收获得经验
                dataStr += e.SelectSingleNode("needItemid").InnerText + ";";      //回收获得道具 id
                dataStr += e.SelectSingleNode("needCount").InnerText + ";";      //回收获道具数量
            }
        }
        return dataStr;
    }
    //获取建筑解锁等级
    public static string Getbuilding_unlockInfo(XmlNode node, string id)
    {
        // Appends id, then the grandchild values under level2Num in document order. If level2Num
        // has no entries, the result is just the id followed by ';'.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";        //Id
                foreach (XmlElement ie in e.SelectSingleNode("level2Num").ChildNodes)
                {
                    foreach (XmlElement ie1 in ie.ChildNodes)
                    {
                        dataStr += ie1.FirstChild.InnerText + ";";
                    }
                }
            }
        }
        return dataStr;
    }
    //获取建筑初始化建筑
    public static string Getbuilding_initialInfo(XmlNode node, string id)
    {
        // Produces id, then every position grandchild value, then one value per levels child. The
        // two lists are concatenated with no count or marker between them, so a caller must know
        // how many position values there are to find where the levels begin.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";        //Id
                foreach (XmlElement ie in e.SelectSingleNode("positions").ChildNodes)
                {
                    foreach (XmlElement ie1 in ie.ChildNodes)
                    {
                        dataStr += ie1.FirstChild.InnerText + ";";
                    }
                }
                foreach (XmlElement ie2 in e.SelectSingleNode("levels").ChildNodes)
                {
                    
                    dataStr += ie2.FirstChild.InnerText + ";";
                    
                }
            }
        }
        return dataStr;
    }

    //获取建筑初始化建筑
    public static string Getbuilding_initialInfoList(XmlNode node)
    {
        // Lists the id of every record with no filter, so the order matches the table's document
        // order.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            dataStr += e.SelectSingleNode("id").InnerText + ";";        //Id

        }
        return dataStr;
    }

    //从九天等级表中获得星空等级相关信息
    public static string Getplayer_levelInfo(XmlNode node, string level)
    {
        // Output order is level, levelUpExp, the flattened awardItems grandchildren, shareGold and
        // diamond. Because the award list varies in length, shareGold and diamond are found from
        // the end: after a split on ';' they are third-to-last and second-to-last, since the
        // trailing ';' yields an empty final entry.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("level").InnerText == level)
            {
                dataStr += e.SelectSingleNode("level").InnerText + ";";             //等级

                dataStr += e.SelectSingleNode("levelUpExp").InnerText + ";";        //升级所需经验值

                foreach (XmlElement ie in e.SelectSingleNode("awardItems").ChildNodes)
                {
                    foreach (XmlElement ie1 in ie.ChildNodes)
                    {
                        dataStr += ie1.FirstChild.InnerText + ";";
                    }
                }
                dataStr += e.SelectSingleNode("shareGold").InnerText + ";";

                dataStr += e.SelectSingleNode("diamond").InnerText + ";"; 
            }
        }
        return dataStr;
    }

    //获取产出表数据
    public static string Getout_putInfo(XmlNode node,string id)
    {
        // Matches on itemid rather than id. Appends productNum and needSec, then the flattened
        // needItem2Num grandchildren, then four trailing fields ending with needHelpNum. As with
        // the other variable lists, the trailing fields are found by counting back from the end.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {


            if (e.SelectSingleNode("itemid").InnerText == id)
            {
                dataStr += e.SelectSingleNode("productNum").InnerText + ";";
                dataStr += e.SelectSingleNode("needSec").InnerText + ";";

                foreach (XmlElement ie in e.SelectSingleNode("needItem2Num").ChildNodes)
                {
                    foreach (XmlElement ie1 in ie.ChildNodes)
                    {
                        dataStr += ie1.FirstChild.InnerText + ";";
                    }
                }
                dataStr += e.SelectSingleNode("moneyid").InnerText + ";";
                dataStr += e.SelectSingleNode("moneyNum").InnerText + ";";
                dataStr += e.SelectSingleNode("protectSec").InnerText + ";";
                dataStr += e.SelectSingleNode("needHelpNum").InnerText + ";";
            }
        }
        return dataStr;
    }

    //从产出表中获得产出物冷却时间
    public static string Getout_putProtectSec(XmlNode node, string id) 
    {
        // Returns the protectSec text of the first record whose itemid matches and stops there,
        // without touching the shared buffer. string.Empty means no record matched.
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("itemid").InnerText == id)
            {
                return e.SelectSingleNode("protectSec").InnerText;
            }
        }
        return string.Empty;
    }
    


    //通过动画Id获得动画相关数据
    public static string GetanimationInfo(XmlNode node, string id)
    {
        // Appends eight animation fields. The id itself is not part of the output, so the first
        // value is name.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("name").InnerText + ";";          //动物名称
                dataStr += e.SelectSingleNode("idle").InnerText + ";";          //空闲的动作
                dataStr += e.SelectSingleNode("producting").InnerText + ";";  //生产的动作
                dataStr += e.SelectSingleNode("producted").InnerText + ";";    //生产完成后的动作
                dataStr += e.SelectSingleNode("interact").InnerText + ";";      //互动时候的动作
                dataStr += e.SelectSingleNode("building").InnerText + ";";     //建筑时候的动作
                dataStr += e.SelectSingleNode("built").InnerText + ";";  //建筑完成后的动作
                dataStr += e.SelectSingleNode("neight").InnerText + ";";  //脚下的特效
            }
        }
        return dataStr;

    }

    //通过动好感度信息
    public static string GetlikabilityInfo(XmlNode node, string id,string level)
    {
        // A record must match both buildingid and level as text. Output is three values per
        // matching record.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("buildingid").InnerText == id &&e.SelectSingleNode("level").InnerText == level)
            {
                dataStr += e.SelectSingleNode("levelUpValue").InnerText  + ";";           //提升好感度值
                dataStr += e.SelectSingleNode("coolReduction").InnerText + ";";           //好感度冷却
                dataStr += e.SelectSingleNode("counterSteal").InnerText + ";"; 
            }
        }
        return dataStr;

    }
    //动态获取动物拥有的最大好感度等级
    public static string GetlikabilityMaxInfo(XmlNode node, string id)
    {
        // Assigns rather than appends, so the result is the level of the last matching record in
        // document order. With levels listed 1, 2, 3 for a building the result is "3", and with no
        // match it is empty.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("buildingid").InnerText == id)
            {

                dataStr = e.SelectSingleNode("level").InnerText;
            }
        }
        return dataStr;
    }

    //通过id获得任务名称
    public static string Getmission_nameInfo(XmlNode node)
    {
        // Walks every record and flattens the children of each desc element, reading the first
        // child node of each. The values from all records run together in one list.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
           
                foreach (XmlElement ie in e.SelectSingleNode("desc").ChildNodes)
                        {
                           dataStr += ie.FirstChild.InnerText + ";";
                        }
                   
        }
            return dataStr;
    }

    //通过id获得任务基础数据
    public static string Getmission_poolInfo(XmlNode node, string id)
    {
        // Returns gotMoney and gotExp for the matching pool id, two values per match.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText==id)
            {
                 dataStr += e.SelectSingleNode("gotMoney").InnerText + ";";          //获得金币
                 dataStr += e.SelectSingleNode("gotExp").InnerText + ";";  //获得经验
               
            }
        }
        return dataStr;
    }

    //通过id获得任务数据
    public static  string Getmission_dataInfo(XmlNode node, string id)
    {
        // Six mission fields per matching id, which callers read by position in the order
        // appended.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("userLv").InnerText + ";";          //达所需要等级
                dataStr += e.SelectSingleNode("type").InnerText + ";";  //接单形式
                dataStr += e.SelectSingleNode("contentid").InnerText + ";";          //任务表的任务
                dataStr += e.SelectSingleNode("cdSec").InnerText + ";";          //任务冷却时间
                dataStr += e.SelectSingleNode("punishSec").InnerText + ";";          //任务冷惩罚时间
                dataStr += e.SelectSingleNode("taskPoolid").InnerText + ";";          //任务池id
            }
        }
        return dataStr;
    }

    //通过体力恢复等级表接受数据
    public static string Getsteal_strengthInfo(XmlNode node,string level)
    {
        
    // Returns strengthRecoveryLimit for each record whose level matches, one value per match.
    dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("level").InnerText == level)
            {
                dataStr += e.SelectSingleNode("strengthRecoveryLimit").InnerText + ";";  
            }
        }
        return dataStr;
    }

    //通过配置表接受数据
    public static string Getsteal_numberInfo(XmlNode node, string type)
    {

        // node here is a single settings element, not a list of records, so fields are read
        // directly from it. type "streng" gives three values and "steal" gives two. Any other type
        // returns an empty string.
        dataStr = string.Empty;
        if (type == "streng")
        {
            dataStr += node.SelectSingleNode("recoveryStrengthSec").InnerText + ";";
            dataStr += node.SelectSingleNode("diamondPrice").InnerText + ";";
            dataStr += node.SelectSingleNode("strengthNum").InnerText + ";";
            
        }
        else if(type == "steal")
        {
            dataStr += node.SelectSingleNode("stealNum").InnerText + ";";
            dataStr += node.SelectSingleNode("recoveryStealSec").InnerText + ";";
        }
        return dataStr;
    }

    //获取成就表中ID
    public static string GetAchieveIDInfo(XmlNode node)
    {
        // Lists every record's id in document order, the same shape as GetbuildInfo.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText != null)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";
            }
        }
        return dataStr;

    }

    //通过id获得成就
    public static string GetAchieveInfo(XmlNode node, string id)
    {
        // Output is seven fixed fields, the flattened money2Num grandchildren, then exp, itemid
        // and itemNum. The money list length varies, so the last three fields are counted from the
        // end of the split.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";                     //成就Id
                dataStr += e.SelectSingleNode("name").InnerText + ";";                 //成就名称
                dataStr += e.SelectSingleNode("desc").InnerText + ";";                  //成就描述
                dataStr += e.SelectSingleNode("icon").InnerText + ";";                 //成就图标
                dataStr += e.SelectSingleNode("type").InnerText + ";";                 //成就类型
                dataStr += e.SelectSingleNode("param1").InnerText + ";";              //参数1
                dataStr += e.SelectSingleNode("param2").InnerText + ";";               //参数2
                foreach (XmlElement ie in e.SelectSingleNode("money2Num").ChildNodes)           //所得金钱的Id和数值
                {
                    foreach (XmlElement ie1 in ie.ChildNodes)
                    {
                        dataStr += ie1.FirstChild.InnerText + ";";
                    }
                }
                dataStr += e.SelectSingleNode("exp").InnerText + ";";                 //完成成就后
                dataStr += e.SelectSingleNode("itemid").InnerText + ";";              //奖励物品ID
                dataStr += e.SelectSingleNode("itemNum").InnerText + ";";             //数量
            }
        }
        return dataStr;
    }

    //通过id获得领取礼包奖励图片
    public static string GetprizeInfo(XmlNode node, string id)
    {
        // Stops at the first matching id because of the break, so duplicate ids later in the table
        // are ignored and the four values come from that record alone.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("icon").InnerText + ";";        //图片Id
                dataStr += e.SelectSingleNode("type").InnerText + ";";
                dataStr += e.SelectSingleNode("awardName").InnerText + ";";   //礼包名称
                dataStr += e.SelectSingleNode("num").InnerText + ";";

                break;
            }
        }
        return dataStr;
    }

    //通过id获得每日免费领取礼包奖励图片
    public static string GetPrize_freeInfo(XmlNode node, string id)
    {
        // First-match lookup returning icon and numStr.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("icon").InnerText + ";";        //图片Id
                dataStr += e.SelectSingleNode("numStr").InnerText + ";";    //数量

                break;
            }
        }
        return dataStr;
    }

    //通过id获得领取红包的背景
    public static string GetPrize_redpaperInfo(XmlNode node, string id)
    {
        // Same first-match shape as GetPrize_freeInfo, on a different table.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("icon").InnerText + ";";        //图片Id
                dataStr += e.SelectSingleNode("numStr").InnerText + ";";    //数量

                break;
            }
        }
        return dataStr;
    }

    //通过关卡每一天得到数据
    public static string Redpaper7Day(XmlNode node, string index)
    {
        // Matches on index and emits index, one value per achiveIds child, then redGift, gold and
        // openlevel. achiveIds children are read one level deep, unlike the nested pair lists
        // elsewhere.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("index").InnerText == index)
            {
                dataStr += e.SelectSingleNode("index").InnerText + ";";        //关卡
                foreach (XmlElement ie in e.SelectSingleNode("achiveIds").ChildNodes)
                {
                  dataStr += ie.FirstChild.InnerText + ";";
                    
                }
                dataStr += e.SelectSingleNode("redGift").InnerText + ";"; 
                dataStr += e.SelectSingleNode("gold").InnerText + ";"; 
                dataStr += e.SelectSingleNode("openlevel").InnerText + ";"; 
            }

        }
        return dataStr;
    }

    //通过红包总表
    public static string Redpaper(XmlNode node)
    {
        // Reads the availableStage child of node and emits four values per entry. The first is its
        // int child; stage, availableLv and availableRedGiftNum come from a child element whose
        // name is the dotted path in the XPath. Only the first match of each path is read, and a
        // missing element throws.
        dataStr = string.Empty;
        foreach (XmlElement ie in node.SelectSingleNode("availableStage").ChildNodes)
        {
            dataStr += ie.SelectSingleNode("int").InnerText + ";";        //索引
            dataStr += ie.SelectSingleNode("com.renvonor.exceltoxml.model.redGift.AvailableStage/stage").InnerText + ";"; 
            dataStr += ie.SelectSingleNode("com.renvonor.exceltoxml.model.redGift.AvailableStage/availableLv").InnerText + ";"; 
            dataStr += ie.SelectSingleNode("com.renvonor.exceltoxml.model.redGift.AvailableStage/availableRedGiftNum").InnerText + ";";  
        }
        
        return dataStr;
        
    }


    //通过buff表接受数据
    public static string GetbuffInfo(XmlNode node, string id)
    {

        // Matches buffId and appends six buff fields per match.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("buffId").InnerText == id)
            {
                dataStr += e.SelectSingleNode("buffName").InnerText + ";";
                dataStr += e.SelectSingleNode("icon").InnerText + ";";
                dataStr += e.SelectSingleNode("lastSec").InnerText + ";";
                dataStr += e.SelectSingleNode("type").InnerText + ";";
                dataStr += e.SelectSingleNode("param").InnerText + ";";
                dataStr += e.SelectSingleNode("display").InnerText + ";";
            }
        }
        return dataStr;
    }



    //获取背景音乐的XML数据
    public static string[] GetAudioClip(XmlNode node)
    {
        // Returns the text of every direct child of node, one array slot each, in document order.
        // Unlike the string getters, this includes every child node, not only elements, and an
        // empty node gives a zero-length array.
        XmlNodeList configList = node.ChildNodes;
        string[] audioClips = new string[configList.Count];
        for (int i = 0; i < configList.Count; i++) {
            // InnerText of an element concatenates all its descendant text, so nested markup
            // inside an entry is flattened into one string.
            audioClips[i] = configList[i].InnerText;
        }
        return audioClips;
    }

    //读取提现表中所需的提现物品与数量
    public static string GetputcashInfo(XmlNode node, string times)
    {
        // Matches on times and appends five withdrawal fields per matching record.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("times").InnerText == times)
            {
                dataStr += e.SelectSingleNode("inviteNum").InnerText + ";";
                dataStr += e.SelectSingleNode("inviteLv").InnerText + ";";
                dataStr += e.SelectSingleNode("lv").InnerText + ";";
                dataStr += e.SelectSingleNode("cash ").InnerText + ";";
                dataStr += e.SelectSingleNode("trueCash").InnerText + ";";
            }

        }
        return dataStr;
    }

    //读取邀请表中所需的提现物品与数量
    public static string GetInvitationInfo(XmlNode node, string stage)
    {
        // Matches on stage and returns inviteNum and redGift.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("stage").InnerText == stage)
            {
                dataStr += e.SelectSingleNode("inviteNum").InnerText + ";";
                dataStr += e.SelectSingleNode("redGift").InnerText + ";";
            }

        }
        return dataStr;
    }

    //读取家族表中id信息
    public static string GetfamilyLevelInfo(XmlNode node,string id)
    {
        // The id argument is compared to lv, so it is a level value. Nine fields are appended per
        // match, starting with lv.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
            {
                if (e.SelectSingleNode("lv").InnerText == id)
                {
                dataStr += e.SelectSingleNode("lv").InnerText + ";";
                dataStr += e.SelectSingleNode("nextLVContribute").InnerText + ";";
                dataStr += e.SelectSingleNode("icon").InnerText + ";";
                dataStr += e.SelectSingleNode("name").InnerText + ";";
                dataStr += e.SelectSingleNode("memberMax").InnerText + ";";
                dataStr += e.SelectSingleNode("wagesOfGold").InnerText + ";";
                dataStr += e.SelectSingleNode("wagesOfDiamond").InnerText + ";";
                dataStr += e.SelectSingleNode("zhangLaoNum").InnerText + ";";
                dataStr += e.SelectSingleNode("jingYingNum").InnerText + ";";
                }
            }

        return dataStr;

    }

    //读取家族表中id信息
    public static string GetfamilyJobInfo(XmlNode node, string id)
    {
        // Emits position, positionName and edit. The changePostions and kickOffPositions lists
        // then each become one field whose values are joined with '_', followed by operApply and
        // inviteOthers. For example, change targets 2 and 3 and no kick targets give
        // "...;2_3;;..." with an empty field for the empty list.
        dataStr = string.Empty;
        // index tracks whether a list value is the first one, so '_' is placed only between
        // values. It is reset to 0 before the second list.
        int index = 0;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("position").InnerText == id)
            {
            dataStr += e.SelectSingleNode("position").InnerText + ";";
            dataStr += e.SelectSingleNode("positionName").InnerText + ";";
            dataStr += e.SelectSingleNode("edit").InnerText + ";";

                foreach (XmlElement ie in e.SelectSingleNode("changePostions").ChildNodes)
                {
                    if (index == 0)
                    {
                        dataStr += ie.FirstChild.InnerText;
                    }
                    else
                    {
                        dataStr += "_" + ie.FirstChild.InnerText;
                    }
                    index++;
                }

            dataStr += ";";
                index = 0;

                foreach (XmlElement ie in e.SelectSingleNode("kickOffPositions").ChildNodes)
                {
                    if (index == 0)
                    {
                        dataStr += ie.FirstChild.InnerText;
                    }
                    else
                    {
                        dataStr += "_" + ie.FirstChild.InnerText;
                    }
                    index++;
                }

                dataStr += ";";
                dataStr += e.SelectSingleNode("operApply").InnerText + ";";
                dataStr += e.SelectSingleNode("inviteOthers").InnerText + ";";
            }
        }

        return dataStr;

    }



    public static string GetFixedNpcInfo(XmlNode node)
    {
        // Walks every record without a filter and appends five fields plus the flattened
        // facId2Item grandchildren. Because the pair list length varies per record, the output has
        // no fixed stride, and a caller cannot split it into records by counting alone.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            dataStr += e.SelectSingleNode("fixid").InnerText + ";";
            dataStr += e.SelectSingleNode("npcNameid").InnerText + ";";
            dataStr += e.SelectSingleNode("npcHeadid").InnerText + ";";
            dataStr += e.SelectSingleNode("lv").InnerText + ";";
            dataStr += e.SelectSingleNode("playerLv").InnerText + ";";

            foreach (XmlElement ie in e.SelectSingleNode("facId2Item").ChildNodes)
            {
                foreach (XmlElement ie1 in ie.ChildNodes)
                {
                    dataStr += ie1.FirstChild.InnerText + ";";
                }
            }
        }

        return dataStr;
    }

    public static int getNpcPetPKData(String _uid , String _npc_id)
    {
        // Reads the per-user string saved by setNpcPetPKData, a comma list alternating npc id and
        // stored value. For "7,100,12,250" and npc "12", the split gives four entries; the loop
        // checks indexes 0 and 2, matches at 2 and parses "250".
        String strDta = UnityEngine.PlayerPrefs.GetString("npcPetPK" + _uid);
        int time = 0;
        if (!string.IsNullOrEmpty(strDta))
        {
            // Contains is only a substring pre-check. "1" passes for "12,250", but the exact
            // comparison in the loop then finds no match and the result stays 0.
            if (strDta.Contains(_npc_id))
            {
                string[] info = strDta.Split(',');
                if (info.Length > 0)
                {
                    for (int i = 0; i < info.Length; i += 2)
                    {
                        if (info[i] == _npc_id + "")
                        {

                            if (info.Length > i + 1)
                            {
                                // TryParse leaves time at 0 when the text is not an integer, and
                                // an id stored without a following value also returns 0.
                                int.TryParse(info[i + 1], out time);
                            }
                            return time;
                        }
                    }
                }
            
        }
        }

        return time;
    
    }

    public static void setNpcPetPKData(String _uid , String _npc_id)
    {
        // Records the current DateTimeUtil.GetNowInt() value for this npc under the same key
        // getNpcPetPKData reads. With no saved data the string starts as "id,value"; otherwise the
        // pair is appended or its value slot is overwritten.
        String strDta = UnityEngine.PlayerPrefs.GetString("npcPetPK" + _uid);

        if (!string.IsNullOrEmpty(strDta))
        {
            // A string that does not contain the id at all cannot hold its pair, so the pair is
            // appended directly.
            if (!strDta.Contains(_npc_id))
            {

                strDta +=  "," +_npc_id + "," + DateTimeUtil.GetNowInt();

                UnityEngine.PlayerPrefs.SetString("npcPetPK" + _uid, strDta);
            }
            else
            {
                // The substring test can succeed without an exact id entry, so the loop checks
                // even indexes exactly, and found decides whether to append instead. For
                // "7,100,12,250" and npc "1", Contains is true but no even entry equals "1", so
                // "1" and its value are appended.
                string[] info = strDta.Split(',');
                bool found = false;
                if (info.Length > 0)
                {
                    for (int i = 0; i < info.Length; i += 2)
                    {
                        if (info[i] == _npc_id + "")
                        {
                            found = true;
                            if (info.Length > i + 1)
                            {
                                // The value is replaced in the split array, and the whole array is
                                // joined with ',' and saved, keeping the alternating layout. If
                                // the id appears at more than one even index, each one is updated.
                                info[i + 1] = DateTimeUtil.GetNowInt() + "";
                                strDta = string.Join(",", info);
                                UnityEngine.PlayerPrefs.SetString("npcPetPK" + _uid, strDta);
                            }
                        }
                    }
                }

                if (!found)
                {
                    strDta += "," + _npc_id + "," + DateTimeUtil.GetNowInt();
                    UnityEngine.PlayerPrefs.SetString("npcPetPK" + _uid, strDta);
                }

            }
        }
        else
        {
            strDta = _npc_id + "," + DateTimeUtil.GetNowInt();
            UnityEngine.PlayerPrefs.SetString("npcPetPK" + _uid, strDta);
        }
    }


    public static string GetNpcIcon(XmlNode node, string id)
    {
        // Returns id, name and head for each record whose id matches.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";
                dataStr += e.SelectSingleNode("name").InnerText + ";";
                dataStr += e.SelectSingleNode("head").InnerText + ";";
            }
        }

        return dataStr;
    }

    public static string GetRandomdNpcInfo(XmlNode node, string id)
    {
        // Matches on npcRandomid and appends seven fields, then the flattened factories
        // grandchildren.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("npcRandomid").InnerText == id)
            {
                dataStr += e.SelectSingleNode("npcRandomid").InnerText + ";";
                dataStr += e.SelectSingleNode("npcNameMin").InnerText + ";";
                dataStr += e.SelectSingleNode("npcNameMax").InnerText + ";";
                dataStr += e.SelectSingleNode("npcHeadMin").InnerText + ";";
                dataStr += e.SelectSingleNode("npcHeadMax").InnerText + ";";
                dataStr += e.SelectSingleNode("lv").InnerText + ";";
                dataStr += e.SelectSingleNode("playerLv").InnerText + ";";

                foreach (XmlElement ie in e.SelectSingleNode("factories").ChildNodes)
                {
                    foreach (XmlElement ie1 in ie.ChildNodes)
                    {
                        dataStr += ie1.FirstChild.InnerText + ";";
                    }
                }
            }
        }

        return dataStr;
    }

    public static string GetRandomdLevelNpcInfo(XmlNode node, int id , int _maxlevel)
    {
        // Returns the first record in document order whose playerLv is at least id or at least
        // _maxlevel, then stops. A playerLv that fails to parse counts as 0. For example, with id
        // 10, _maxlevel 30 and rows at 5, 12 and 20, the row at 12 is chosen; if every row is
        // below both, the result is empty.
        dataStr = string.Empty;

        int playerLv = 0;
        foreach (XmlElement e in node)
        {
            int.TryParse(e.SelectSingleNode("playerLv").InnerText , out playerLv);
            if (playerLv >= id || playerLv >= _maxlevel)
            {
                dataStr += e.SelectSingleNode("npcRandomid").InnerText + ";";
                dataStr += e.SelectSingleNode("npcNameMin").InnerText + ";";
                dataStr += e.SelectSingleNode("npcNameMax").InnerText + ";";
                dataStr += e.SelectSingleNode("npcHeadMin").InnerText + ";";
                dataStr += e.SelectSingleNode("npcHeadMax").InnerText + ";";
                dataStr += e.SelectSingleNode("lv").InnerText + ";";
                dataStr += e.SelectSingleNode("playerLv").InnerText + ";";

                foreach (XmlElement ie in e.SelectSingleNode("factories").ChildNodes)
                {
                    foreach (XmlElement ie1 in ie.ChildNodes)
                    {
                        dataStr += ie1.FirstChild.InnerText + ";";
                    }
                }
                break;
            }
        }

        return dataStr;
    }



    public static string GetyindaoInfo(XmlNode node, string name, string id)
    {
        // name "Stage" returns eleven fields of the record whose id matches. "Group" returns the
        // id of every record in that group, in document order. Any other name returns empty.
        dataStr = string.Empty;
        if (name == "Stage") //从Stage得到id的数据
        {
            foreach (XmlElement e in node)
            {
                if (e.SelectSingleNode("id").InnerText == id)
                {

                    dataStr += e.SelectSingleNode("id").InnerText + ";";           //Id
                    
                    dataStr += e.SelectSingleNode("type").InnerText + ";";        //类型
                    dataStr += e.SelectSingleNode("btnName").InnerText + ";";       //按钮
                   
                    dataStr += e.SelectSingleNode("waitSec").InnerText + ";";    //等待时间
                    dataStr += e.SelectSingleNode("redGiftNum").InnerText + ";";     //红包个数
                    dataStr += e.SelectSingleNode("group").InnerText + ";";     //组别
                    dataStr += e.SelectSingleNode("camera").InnerText + ";";  //相机
                    dataStr += e.SelectSingleNode("triggerLv").InnerText + ";";  //出发等级
                    dataStr += e.SelectSingleNode("position").InnerText + ";";  //目标点
                    dataStr += e.SelectSingleNode("words").InnerText + ";";  //文字
                    dataStr += e.SelectSingleNode("nextStep").InnerText + ";";  //下一步
                }
            }
        }
        else if (name == "Group")         //从Group得到id的数据
        {
            foreach (XmlElement e in node)
            {
                if (e.SelectSingleNode("group").InnerText == id)
                {
                    dataStr += e.SelectSingleNode("id").InnerText + ";";           //Id

                }
            }
        }


        return dataStr;


    }
		
	//从敏感字配置表中获取 敏感字列表数据
	public  static string[] ReadCensorWordsStrings()
	{
		// Loads a plain-text asset, not XML, from the SensitiveWord resources folder. A missing
		// asset makes Resources.Load return null, and the .text access throws.
		UnityEngine.TextAsset configTextAsset = UnityEngine.Resources.Load<UnityEngine.TextAsset>("SensitiveWord/CensorWords");
		// "\r\n" is listed before the single characters, so Windows line ends split once rather
		// than leaving an empty entry between \r and \n. StringSplitOptions.None keeps empty
		// entries, so blank lines and a trailing newline yield empty strings in the array.
		string[] strArray = configTextAsset.text.Split (new string[]{ "\r\n", "\r", "\n" }, StringSplitOptions.None);
		return strArray;
	}

    //获取偷取数据
    public static string getNpcStealData(String _uid)
    {
        // The stored value is a date from DateTimeUtil.getNowDate() followed by comma-separated
        // entries added by setNpcStealData. Data saved on another day is treated as absent and
        // "-1" comes back. Otherwise the date is swapped for "-1", so "D,a,b" saved today returns
        // "-1,a,b".
        String strStealData = UnityEngine.PlayerPrefs.GetString("npcStealData" + _uid);
        if (!string.IsNullOrEmpty(strStealData))
        {
            if (!strStealData.Contains(DateTimeUtil.getNowDate()))
            {
                return "-1";
            }
            else
            {
                return strStealData.Replace(DateTimeUtil.getNowDate(), "-1");
            }
        }

        return "-1";
    }

    public static void setNpcStealData(String _info , String _uid)
    {
        // Appends _info when the saved string already contains today's date. Otherwise, including
        // when nothing is saved, it starts over as today's date followed by _info, so earlier
        // days' entries are dropped.
        String strStealData = UnityEngine.PlayerPrefs.GetString("npcStealData" + _uid);
        if (!string.IsNullOrEmpty(strStealData))
        {
            if (strStealData.Contains(DateTimeUtil.getNowDate()))
            {
                UnityEngine.PlayerPrefs.SetString("npcStealData" + _uid, strStealData + "," + _info);
            }
            else
            {
                 UnityEngine.PlayerPrefs.SetString("npcStealData" + _uid, DateTimeUtil.getNowDate() + "," + _info);
            }
        }
        else
        {
            UnityEngine.PlayerPrefs.SetString("npcStealData" + _uid, DateTimeUtil.getNowDate() + "," + _info);
        }
    }

    //名称对用头像缓存到本地
    public static void SetNpcNameHead(String _name , String _head , String _uid)
    {
        // Keeps a comma list of alternating name and head for this user. A name already present,
        // as reported by GetNpcNameHead, is left unchanged rather than updated, so the first head
        // saved for a name wins. Names and heads must not contain commas, because the pairs are
        // recovered by splitting on ','.
        String strNameHeadInfo = UnityEngine.PlayerPrefs.GetString("npcNameHeadData" + _uid);
        if (!string.IsNullOrEmpty(strNameHeadInfo))
        {
            // GetNpcNameHead re-reads the same key, so this check sees the same string fetched
            // above.
            if (GetNpcNameHead(_name, _uid) == null)
            {
                UnityEngine.PlayerPrefs.SetString("npcNameHeadData" + _uid, strNameHeadInfo + "," + _name + "," + _head);
            }
        }
        else
        {
            UnityEngine.PlayerPrefs.SetString("npcNameHeadData" + _uid, _name + "," + _head);
        }
    }

    //根据名称替换为头像
    public static String GetNpcNameHead(String _name, String _uid)
    {
        // Returns the head saved right after an exact name match at an even index. It returns null
        // when nothing is saved or no pair matches; the Contains check only skips the split when
        // the name cannot be present.
        String strNameHeadInfo = UnityEngine.PlayerPrefs.GetString("npcNameHeadData" + _uid);
        if (!string.IsNullOrEmpty(strNameHeadInfo))
        {
            if (strNameHeadInfo.Contains(_name))
            {
                String[] nameHeads = strNameHeadInfo.Split(',');
                for (int i = 0; i < nameHeads.Length; i += 2)
                {
                    if (nameHeads[i].Equals(_name))
                    {
                        return nameHeads[i + 1];
                    }
                }
                
            }
        }
        return null;
    }

    //根据会员卡Id获取相关信息
    public static string GetMonthCardInfo(XmlNode node)
    {
        // node is a single card element read directly. The nine rate and amount fields come first,
        // then the flattened giftItems grandchildren.
        dataStr = string.Empty;
        if (node.SelectSingleNode("redGiftRate").InnerText != null)
        {
            dataStr += node.SelectSingleNode("redGiftRate").InnerText + ";";
            dataStr += node.SelectSingleNode("buildingType4Rate").InnerText + ";";
            dataStr += node.SelectSingleNode("buildingType5Rate").InnerText + ";";
            dataStr += node.SelectSingleNode("buildingType6Rate").InnerText + ";";
            dataStr += node.SelectSingleNode("orderGoldRate").InnerText + ";";
            dataStr += node.SelectSingleNode("orderExpRate").InnerText + ";";
            dataStr += node.SelectSingleNode("strengthRecoverRate").InnerText + ";";
            dataStr += node.SelectSingleNode("familyContributeRate").InnerText + ";";
            dataStr += node.SelectSingleNode("dayDiamond").InnerText + ";";
            foreach (XmlElement e in node.SelectSingleNode("giftItems").ChildNodes)
            {
                foreach (XmlElement ie in e.ChildNodes)
                {
                    dataStr += ie.FirstChild.InnerText + ";";
                }
            }
        }

        return dataStr;
    }

    //在玩家初始商店表中获取id的Idlist
    public static string GetShopStoreInfoList(XmlNode node)
    {
        // Lists every shop record's id in document order.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            dataStr += e.SelectSingleNode("id").InnerText + ";";
        }

        return dataStr;
    }

    //在玩家初始商店表中获取列表数据
    public static string GetShopStoreInfo(XmlNode node,string id)
    {
        // Nine fields for each record whose id matches, in the order the caller splits them.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";
                dataStr += e.SelectSingleNode("name").InnerText + ";";
                dataStr += e.SelectSingleNode("desc").InnerText + ";";
                dataStr += e.SelectSingleNode("icon").InnerText + ";";
                dataStr += e.SelectSingleNode("diamond").InnerText + ";";
                dataStr += e.SelectSingleNode("rmbYuan").InnerText + ";";
                dataStr += e.SelectSingleNode("type").InnerText + ";";
                dataStr += e.SelectSingleNode("giftid").InnerText + ";";
                dataStr += e.SelectSingleNode("page").InnerText + ";";
            }
        }
        return dataStr;

    }

    //获取首充表中数据
    public static string GetFirstPayInfo(XmlNode node)
    {
        // Reads a single element: the flattened awardItems grandchildren first, then gold and
        // diamond as the last two values.
        dataStr = string.Empty;
        
            foreach (XmlElement ie in node.SelectSingleNode("awardItems").ChildNodes)
            {
                foreach (XmlElement ie1 in ie.ChildNodes)
                {
                    dataStr += ie1.FirstChild.InnerText + ";";
                }
            }
            dataStr += node.SelectSingleNode("gold").InnerText + ";";
            dataStr += node.SelectSingleNode("diamond").InnerText + ";";
        
       
        return dataStr;
    }

    //获取农产收货金额配置表信息
    public static string GetcropgetmoneyInfo(XmlNode node, string id)
    {
        // Returns id, name and redGiftDisplay for each matching id.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("id").InnerText + ";";
                dataStr += e.SelectSingleNode("name").InnerText + ";";
                dataStr += e.SelectSingleNode("redGiftDisplay").InnerText + ";";
            }
        }
        return dataStr;

    }
    //获取时间列表
    public static string GettimeInfo(XmlNode node)
    {
        // Takes the first and last child of every record, whatever their names. A record with one
        // child yields that value twice.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            dataStr += e.FirstChild.InnerText + ";";
            dataStr += e.LastChild.InnerText + ";";

        }
        return dataStr;

    }

    //快递表信息
    public static string GetparcelInfo(XmlNode node,string id)
    {
        // Matches id and appends canBuyAgain, gold and diamond, then the flattened item2Num
        // grandchildren.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {             
                dataStr += e.SelectSingleNode("canBuyAgain").InnerText + ";";
                dataStr += e.SelectSingleNode("gold").InnerText + ";";
                dataStr += e.SelectSingleNode("diamond").InnerText + ";";

                foreach (XmlElement ie in e.SelectSingleNode("item2Num").ChildNodes)
                {
                    foreach (XmlElement ie1 in ie.ChildNodes)
                    {
                        dataStr += ie1.FirstChild.InnerText + ";";
                    }
                }
            }

        }
        return dataStr;

    }

    //气泡表信息
    public static string GetBalloonInfo(XmlNode node, string id)
    {
        // For each record whose taskId matches, appends the itemId of every box1rws child; other
        // child fields are ignored.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("taskId").InnerText == id)
            {
                foreach (XmlElement ie in e.SelectSingleNode("box1rws").ChildNodes)
                {
                    dataStr += ie.SelectSingleNode("itemId").InnerText + ";";
                }
            }
        }

        
        return dataStr;

    }

    //陪玩等级表信息
    public static string GetPetsLevelInfo(XmlNode node,string level)
    {
        // Returns needexp and needGold, then the first and last child of each eats entry, giving
        // value pairs after the two fixed fields.
        dataStr = string.Empty;

        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("level").InnerText == level)
            {
                dataStr += e.SelectSingleNode("needexp").InnerText + ";";
                dataStr += e.SelectSingleNode("needGold").InnerText + ";";

                foreach (XmlElement ie in e.SelectSingleNode("eats").ChildNodes)
                {
                    dataStr += ie.FirstChild.InnerText + ";";
                    dataStr += ie.LastChild.InnerText + ";";
                    
                    
                }
            }
        }

        return dataStr;
    }

    //陪玩勋章表
    public static string GetPetsMedalInfo(XmlNode node, string id)
    {
        // Returns pic for the matching id.
        dataStr = string.Empty;

        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("pic").InnerText + ";";
            }
        }

        return dataStr;
    
    }

    //陪玩宠物数值
    public static string GetPetsMoreInfo(XmlNode node)
    {
        // Reads every record without a filter, five values per record, so record k starts at index
        // 5k of the split.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            dataStr += e.SelectSingleNode("powerMax").InnerText + ";";
            dataStr += e.SelectSingleNode("powerCost").InnerText + ";";
            dataStr += e.SelectSingleNode("givePowerSec").InnerText + ";";
            dataStr += e.SelectSingleNode("diamondPrice").InnerText + ";";
            dataStr += e.SelectSingleNode("diamondGiveNum").InnerText + ";";
        }

        return dataStr;
    
    }

    //陪玩段位表信息
    public static string GetPetsRankInfo(XmlNode node,string id)
    {
        // Matches id and returns eight rank fields in the order appended.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("id").InnerText == id)
            {
                dataStr += e.SelectSingleNode("scorearea").InnerText + ";";
                dataStr += e.SelectSingleNode("name").InnerText + ";";
                dataStr += e.SelectSingleNode("itemid1").InnerText + ";";
                dataStr += e.SelectSingleNode("itennum1").InnerText + ";";
                dataStr += e.SelectSingleNode("itemid2").InnerText + ";";
                dataStr += e.SelectSingleNode("itennum2").InnerText + ";";
                dataStr += e.SelectSingleNode("medalid").InnerText + ";";
                dataStr += e.SelectSingleNode("num").InnerText + ";";

                
            }
        }

        return dataStr;
    
    }

    //陪玩宠物属性信息表
    public static string GetPetsStatsInfo(XmlNode node,string type,string id,string star = "1")
    {
        // type "Base" returns five base stats for the matching id. type "Star" walks that id's
        // list children; for the entry whose star text equals star (default "1"), it returns
        // needLevel, growRate and the first and last child of each needs entry. Any other type
        // returns empty.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if(type == "Base")
            {
                if (e.SelectSingleNode("id").InnerText == id)
                {
                    dataStr += e.SelectSingleNode("name").InnerText + ";";
                    dataStr += e.SelectSingleNode("intro").InnerText + ";";
                    dataStr += e.SelectSingleNode("baseHp").InnerText + ";";
                    dataStr += e.SelectSingleNode("baseAtk").InnerText + ";";
                    dataStr += e.SelectSingleNode("baseAg").InnerText + ";";
                }
            }else if(type == "Star")
            {
                if (e.SelectSingleNode("id").InnerText == id)
                {
                    foreach (XmlElement ie in e.SelectSingleNode("list").ChildNodes)
                    {
                        // star is compared as text, so "1" does not match "01".
                        if (ie.SelectSingleNode("star").InnerText == star)
                        {
                            dataStr += ie.SelectSingleNode("needLevel").InnerText + ";";
                            dataStr += ie.SelectSingleNode("growRate").InnerText + ";";
                            foreach (XmlElement ie1 in ie.SelectSingleNode("needs").ChildNodes)
                            {
                                dataStr += ie1.FirstChild.InnerText  + ";";
                                dataStr += ie1.LastChild.InnerText + ";";
                            }
                        }
                    }
                }
            }
        }

        return dataStr;
    }

    //每日分享表
    public static string GetShareAward(XmlNode node,string index)
    {
        // Matches the int child against index, then reads four fields from the record's data
        // child.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("int").InnerText == index)
            {
                dataStr += e.SelectSingleNode("data").SelectSingleNode("position").InnerText + ";";
                dataStr += e.SelectSingleNode("data").SelectSingleNode("shareGold").InnerText + ";";
                dataStr += e.SelectSingleNode("data").SelectSingleNode("shareDiamond").InnerText + ";";
                dataStr += e.SelectSingleNode("data").SelectSingleNode("needSec").InnerText + ";"; 
            }
        }

        return dataStr;
    }

    //每月礼包表

    public static string GetNewMonthInfo(XmlNode node,string id)
    {
        // Matches cardId and appends thirteen fixed fields, then first/last child pairs from
        // items, then pairs from itemsEveryDay, then ag. The two pair lists sit back to back with
        // no separator between them, and ag is the second-to-last entry after a split.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("cardId").InnerText == id)
            {
                dataStr += e.SelectSingleNode("redGiftRate").InnerText + ";";
                dataStr += e.SelectSingleNode("buildingType4OutPut").InnerText + ";";
                dataStr += e.SelectSingleNode("buildingType4Rate").InnerText + ";";
                dataStr += e.SelectSingleNode("buildingType5Rate").InnerText + ";";
                dataStr += e.SelectSingleNode("buildingType6Rate").InnerText + ";";
                dataStr += e.SelectSingleNode("buildingType6Space").InnerText + ";";
                dataStr += e.SelectSingleNode("orderGoldRate").InnerText + ";";
                dataStr += e.SelectSingleNode("orderExpRate").InnerText + ";";
                dataStr += e.SelectSingleNode("familyContributeRate").InnerText + ";";
                dataStr += e.SelectSingleNode("petsPowerMax").InnerText + ";";
                dataStr += e.SelectSingleNode("storeHouseSpace").InnerText + ";";
                dataStr += e.SelectSingleNode("friendMax").InnerText + ";";
                dataStr += e.SelectSingleNode("diamondEveryDay").InnerText + ";";
                foreach (XmlElement ie in e.SelectSingleNode("items").ChildNodes)
                {

                    dataStr += ie.FirstChild.InnerText + ";";
                    dataStr += ie.LastChild.InnerText + ";";
                }

                foreach (XmlElement ie in e.SelectSingleNode("itemsEveryDay").ChildNodes)
                {

                    dataStr += ie.FirstChild.InnerText + ";";
                    dataStr += ie.LastChild.InnerText + ";";
                }
                dataStr += e.SelectSingleNode("ag").InnerText + ";";
            
            }
        }

        return dataStr;
    }


    //好友祝福表中数据
    public static string GetfuhaoInfo(XmlNode node, string id)
    {
        // The id argument is compared to inviteCount, and buffId is returned for each matching
        // record.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("inviteCount").InnerText == id)
            {
                dataStr += e.SelectSingleNode("buffId").InnerText + ";";             //体验卡状态
            }
        }
        return dataStr;

    }

    //获取每日免费宝石配置表中宝石配置
    public static string GetadvertInfo(XmlNode node, string times)
    {
        // Matches on times and returns diamond.
        dataStr = string.Empty;
        foreach (XmlElement e in node)
        {
            if (e.SelectSingleNode("times").InnerText == times)
            {
                dataStr += e.SelectSingleNode("diamond").InnerText + ";";
            }
        }
        return dataStr;
    }
		
	// 家族相关数值
	public static string GetFamilyNumberInfo(XmlNode node)
	{
		// Reads six fields directly from one settings element, with no iteration.
		dataStr = string.Empty;
		dataStr += node.SelectSingleNode("createGold").InnerText + ";";
		dataStr += node.SelectSingleNode("createDiamond").InnerText + ";";
		dataStr += node.SelectSingleNode("orderContribute").InnerText + ";";
		dataStr += node.SelectSingleNode("helpFamilyContribute").InnerText + ";";
		dataStr += node.SelectSingleNode("turnTableContribute").InnerText + ";";
		dataStr += node.SelectSingleNode("onlineHourContribute").InnerText + ";";
		return dataStr;
	}

	//获取互动礼物ID列表
	public static string GetGiftInfoList(XmlNode node)
	{
		// Lists giftId of every record, skipping records whose giftId is empty so no lone ';'
		// appears.
		dataStr = string.Empty;
		foreach (XmlElement e in node)
		{
			if (!string.IsNullOrEmpty(e.SelectSingleNode("giftId").InnerText))
			{
				dataStr += e.SelectSingleNode("giftId").InnerText + ";";
			}
		}
		return dataStr;
	}

	//在获取互动礼物配置表的数据
	public static string GetGiftInfo(XmlNode node,string id)
	{
		// Eight fields per matching giftId.
		dataStr = string.Empty;
		foreach (XmlElement e in node)
		{
			if (e.SelectSingleNode("giftId").InnerText == id)
			{
				dataStr += e.SelectSingleNode("giftId").InnerText + ";";
				dataStr += e.SelectSingleNode("giftName").InnerText + ";";
				dataStr += e.SelectSingleNode("consumeId").InnerText + ";";
				dataStr += e.SelectSingleNode("consumeNum").InnerText + ";";
				dataStr += e.SelectSingleNode("charm").InnerText + ";";
				dataStr += e.SelectSingleNode("broadcast").InnerText + ";";
				dataStr += e.SelectSingleNode("specialEffects").InnerText + ";";
				dataStr += e.SelectSingleNode("diamond").InnerText + ";";
			}
		}
		return dataStr;
	}

	//通过父Id获取城市配置表的数据
	public static string GetCityInfo(XmlNode node,string id)
	{
		// Filters on parentId, so it returns all children of a city, three values per child: id,
		// desc and parentId. With two children it returns six values.
		dataStr = string.Empty;
		foreach (XmlElement e in node)
		{
			if (e.SelectSingleNode("parentId").InnerText == id)
			{
				dataStr += e.SelectSingleNode("id").InnerText + ";";
				dataStr += e.SelectSingleNode("desc").InnerText + ";";
				dataStr += e.SelectSingleNode("parentId").InnerText + ";";
			}
		}
		return dataStr;
	}	

	// 通过Id获取城市配置表的数据
	public static string GetCityInfoData(XmlNode node,string id)
	{
		// Same three fields as GetCityInfo, but matched on the record's own id.
		dataStr = string.Empty;
		foreach (XmlElement e in node)
		{
			if (e.SelectSingleNode("id").InnerText == id)
			{
				dataStr += e.SelectSingleNode("id").InnerText + ";";
				dataStr += e.SelectSingleNode("desc").InnerText + ";";
				dataStr += e.SelectSingleNode("parentId").InnerText + ";";
			}
		}
		return dataStr;
	}

    // 获取充值配置表的数据
    public static string GetRechargeData(XmlNode node, string type,string id = "")
    {
        // type "num" lists num from every record. Any other type finds records whose num equals id
        // and returns the first and last child of each items entry. id defaults to empty, which
        // matches only a record whose num is empty.
        dataStr = string.Empty;
        if (type == "num")
        {
            foreach (XmlElement e in node)
            {
                dataStr += e.SelectSingleNode("num").InnerText + ";";
            }
        }
        else
        {
            foreach (XmlElement e in node)
            {
                if (e.SelectSingleNode("num").InnerText == id)
                {
                    foreach (XmlElement ie in e.SelectSingleNode("items").ChildNodes)
                    {
                        dataStr += ie.FirstChild.InnerText + ";";
                        dataStr += ie.LastChild.InnerText + ";";
                    }
                }

            }
        }
        return dataStr;
    }

	//每日金蛋
	public static string GoldenEgg(XmlNode node)
	{
		// Uses ':' between fields and ':;' after each record. Splitting first on ';' gives one
		// record per entry, and splitting that on ':' gives desc, icon, itemType and an empty last
		// piece; for example, one record yields "d:i:t:;".
		dataStr = string.Empty;
		foreach (XmlElement e in node)
		{
			dataStr += e.SelectSingleNode("desc").InnerText + ":";
			dataStr += e.SelectSingleNode("icon").InnerText + ":";
			dataStr += e.SelectSingleNode("itemType").InnerText + ":;";
		}
		return dataStr;
	}

	//获取每日活跃的配置表任务
	public static string GetHuoyueTaskInfo(XmlNode node , string id)
	{
		// Seven task fields per matching id.
		dataStr = string.Empty;
		foreach (XmlElement e in node)
		{
			if (e.SelectSingleNode("id").InnerText == id)
			{
				dataStr += e.SelectSingleNode("id").InnerText + ";";
				dataStr += e.SelectSingleNode("name").InnerText + ";";
				dataStr += e.SelectSingleNode("desc").InnerText + ";";
				dataStr += e.SelectSingleNode("type").InnerText + ";";
				dataStr += e.SelectSingleNode("param1").InnerText + ";";
				dataStr += e.SelectSingleNode("param2").InnerText + ";";
				dataStr += e.SelectSingleNode("reward").InnerText + ";";
			}
		}
		return dataStr;
	}

	//获取每日活跃奖励的配置表
	public static string GetHuoyueRewardInfo(XmlNode node, string id)
	{
		// Returns id and activeValue, then the flattened itemAward grandchildren.
		dataStr = string.Empty;
		foreach (XmlElement e in node)
		{
			if (e.SelectSingleNode("id").InnerText == id)
			{
				dataStr += e.SelectSingleNode("id").InnerText + ";";
				dataStr += e.SelectSingleNode("activeValue").InnerText + ";";
				foreach (XmlElement ie1 in e.SelectSingleNode("itemAward").ChildNodes)
				{
					foreach (XmlElement ie2 in ie1.ChildNodes)
					{
						dataStr += ie2.FirstChild.InnerText + ";";
					}
				}
			}
		}
		return dataStr;
	}

	//获取玩家技能配置表
	public static string LoadUserSkill(XmlNode node)
	{
		// Walks every record, appending type, level and effect, then itemid and num for each
		// upNeeds entry. Each num is followed by ";-", so after a split on ';' the entry after
		// each num begins with '-'. For example, one need of item 3 count 2 gives "t;1;e;3;2;-",
		// and a following record's type appears as "-" plus its type.
		dataStr = string.Empty;
		foreach (XmlElement e in node)
		{
			dataStr += e.SelectSingleNode("type").InnerText + ";";
			dataStr += e.SelectSingleNode("level").InnerText + ";";
			dataStr += e.SelectSingleNode("effect").InnerText + ";";
			foreach (XmlElement ie1 in e.SelectSingleNode("upNeeds").ChildNodes)
			{
				dataStr += ie1.SelectSingleNode("itemid").InnerText + ";";
				dataStr += ie1.SelectSingleNode("num").InnerText + ";-";
			}
		}
		return dataStr;
	}

	//陪玩奇遇配置表查询
    public static string GetPetsAdventureInfo(XmlNode node, string id)
	{
		// Matches id and appends id, petcfgid, petlevel and iboss, then the first and last child
		// of each gives entry.
		dataStr = string.Empty;
		foreach (XmlElement e in node)
		{
			if (e.SelectSingleNode("id").InnerText == id)
			{
				dataStr += e.SelectSingleNode("id").InnerText + ";";
				dataStr += e.SelectSingleNode("petcfgid").InnerText + ";";
				dataStr += e.SelectSingleNode("petlevel").InnerText + ";";
				dataStr += e.SelectSingleNode("iboss").InnerText + ";";
				foreach (XmlElement ie1 in e.SelectSingleNode("gives").ChildNodes)
				{
					dataStr += ie1.FirstChild.InnerText + ";";
					dataStr += ie1.LastChild.InnerText + ";";
				}
			}
		}
		return dataStr;
	}
}
