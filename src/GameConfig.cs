using System;
using System.Xml.Serialization;

/// <summary>
/// All values, even type and timestamp, are kept as strings.
/// </summary>
[Serializable]
public class MTGCampaign
{
	/**
     * 广告的唯一标识符
     */
	public string adId;
	
	/**
     * 应用在手机中的标识符
     */
	public string packageName;
	
	/**
     * 应用的名称
     */ 
	public string appName;
	
	/**
     * 应用的描述
     */ 
	public string appDesc;
	
	/**
     * 应用的大小
     */ 
	public string appSize;
	
	/**
     * 应用图标的图片连接
     */
	public string iconUrl;
	
	/**
     * 应用封面的图片连接
     */
	public string imageUrl;
	
	/**
     * 应用广告点击的链接
     */
	public string adCall;
	
	/**
     * 	广告样式类型 0:小图 1:大图 2:gif 3:画中画 4:视频
     */
	public string type;
	
	/**
     * 	广告请求时间戳
     */
	public string timestamp;
	
	/**
     * 	广告模板类型
     */
	public string dataTemplate;
	
	public string index;
}

/// <summary>
/// Holds the records in an object field, the shape Unity's serializer needs for an array.
/// </summary>
[Serializable]
public class MTGCampaignArrayWrapper 
{
	public MTGCampaign[] objects;
}
