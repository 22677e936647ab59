/*
 * A component that logs in over HTTP, signs orders and posts them. Awake stores the instance in a
 * static field, and Start runs the Login coroutine. Login pulls uid and token out of the reply
 * text, then makes a six-character nonce. Onclick hashes the order fields plus the token with MD5
 * and posts them with the sign, and the reply text is kept in jsonResult for Onclick1 to print.
 * Onclick depends on Login having already set uid, token and nonce_str.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class OrderManager : Manager
{
    /// <summary>
    /// Set in Awake. If several instances exist, the last one to wake is kept.
    /// </summary>
    public static OrderManager m_instance;

    public struct ToJsonMy
    {
        public string appid
        {
            get;
            set;
        }
        public string partnerid
        {
            get;
            set;
        }
        public string prepayid
        {
            get;
            set;
        }
        public string package
        {
            get;
            set;
        }
        public string noncestr
        {
            get;
            set;
        }
        public string timestamp
        {
            get;
            set;
        }
        public string sign
        {
            get;
            set;
        }
    }

    private string product_sign;
    private string appid;
    private string uid;
    private string storeid;
    private string nonce_str;
    private string token;
    private string sign;
    private string jsonResult;
    // Where orders are posted and where Login asks for uid and token.
    public string orderHost = "203.0.113.10:26080";
    public string loginHost = "login.farm.example";
    // Use this for initialization
    void Awake ()
    {
        m_instance = this;
    }
	
	void Start ()
    {
        // Runs as a coroutine, so the frame is not blocked while the login request is in flight.
        StartCoroutine(Login());
    }

    void Update()
    {
        
    }
   public void Onclick()
    {
        // The token goes into the hash but is not sent in the form. The server can only check the
        // sign if it knows the token too.
        sign = GetSignString(product_sign, uid, storeid, nonce_str, token);
        StartCoroutine(PostReq(product_sign, uid, storeid, nonce_str,sign));
    }
    public void  Onclick1()
    {
        print(jsonResult);
    }
    IEnumerator PostReq(string product_sign, string uid, string storeid, string nonce_str,string sign)
    {
        WWWForm form = new WWWForm();
        form.AddField("p", product_sign);
        // int.Parse throws if uid is null or not a number, for example when Login has not finished
        // yet.
        form.AddField("u", int.Parse(uid));
        form.AddField("g", storeid);
        form.AddField("r", nonce_str);
        form.AddField("s", sign);
        WWW getData = new WWW("http://" + orderHost + "/wx/app/create/order", form);
        print(getData.url);
        // Yielding the WWW resumes this coroutine once the download ends.
        yield return getData;
        // On error, jsonResult keeps whatever value it had before.
        if(getData.error!=null)
        {

        }
        else
        {
            jsonResult = (getData.text);
        }
    }
    IEnumerator Login()
    {
        WWW www = new WWW("http://" + loginHost + "/login?loginType=3&deviceid=test&channel=2000&name=testuser");
        yield return www;
        if (www.error != null)
        {
        }
        else
        {
            // The reply is split on commas by position. For {"u":7,x,y,"k":"abc"}, str[0] splits
            // on ':' to give uid "7". str[3] splits on ':' and '}' into "k", "abc" and an empty
            // string. Splitting "abc" on quotes gives token abc.
            string[]  str = www.text.Split(',');
            for(int i=0;i< str.Length;i++)
            { 
                if(i==0)
                {
                    string[] uid_add = str[0].Split(':');
                    uid = uid_add[1];
                }
                if(i==3)
                {
                    string[] token_add = str[3].Split(':', '}');
                    string[] token_str = (token_add[1]).Split('"');
                    token = (token_str[1]);
                }
            }
        }
        // Runs even when login failed, so a nonce exists whether or not uid and token do.
        nonce_str =GetNonce_str(6);

    }

    /// <summary>
    /// 取签名， 按照guid，登陆返回的uid， token，随机字符串，算md5签名即可
    /// </summary>

    public string GetSignString(string product_sign, string uid, string storeid, string nonce_str, string token)
    {

        //按照参数名 ASCII 字典序排序
        string sign_string="g="+storeid + "&p="+ product_sign + "&r=" + nonce_str + "&u="+uid;
        // The t=token part is added after the sorted keys. For storeid g1, product p1, nonce r1,
        // uid 7 and token tk, the hashed text is g=g1&p=p1&r=r1&u=7&t=tk.
        string sgin_own = sign_string + "&t="+token;

        // This also overwrites the sign field that Onclick sets.
        sign = GetMD5WithString(sgin_own);
        return sign;
    }

    /// <summary>
    /// 取appid支付验签， 按照uid，token，当前时间戳，随机字符串，支付返回的订单信息
    /// </summary>
    public string GetAppSignString(string _base64,string _bool,string _random,string _uid, string _token)
    {
        //按照参数名 ASCII 字典序排序
        string sign_string = "d=" + _base64 + "&p=" + _bool + "&r=" + _random + "&u=" + _uid;

        // Same layout as GetSignString, with keys d, p, r and u, then the token added last.
        string sgin_own = sign_string + "&t=" + _token;

      
        sign = GetMD5WithString(sgin_own);
        return sign;
    }

    /// <summary>
    /// 先调登陆接口，拿到返回的uid和token
    /// 
    public string GetPhotoSignString(int _uid, string _token, int _ShowphotoID)
    {
        // Keys stay in a fixed order with no sorting. The int arguments are turned into decimal
        // text.
        string photo_string =  "uid="+ _uid +"&token="+ _token+"&index="+_ShowphotoID;
        string photo_sign = GetMD5WithString(photo_string);
        return photo_sign;
    }

    /// <summary>
    /// 这只是一个简单的例子，需要根据自己需求实现算法
    /// </summary>
    public string GetMD5WithString(string sDataIn)
    {
        string pwd = string.Empty;
        byte[] sor = Encoding.GetEncoding("utf-8").GetBytes(sDataIn); 
        MD5 md5 = new MD5CryptoServiceProvider(); 
        // MD5 gives 16 bytes. Each byte becomes two hex digits, so the result is 32 characters,
        // uppercased.
        byte[] result = md5.ComputeHash(sor); 
        for (int i = 0; i < result.Length; i++) 
        {
            pwd += result[i].ToString("x2");
        }
        return pwd.ToUpper();
    }

    private int createNum()   
    {   
      // Each Random is seeded from a fresh Guid hash, so calls made in quick succession do not
      // share a time-based seed.
      System.Random r1 = new System.Random(Guid.NewGuid().GetHashCode());    
        int result= r1.Next(10);
        return result;
    }

    private string createBigAbc()   
    {   
        System.Random r1 = new System.Random(Guid.NewGuid().GetHashCode());    
        // The upper bound is exclusive, so this gives codes 65–90, the letters 'A' to 'Z'.
        int result =r1.Next(65,91);
        string word = System.Convert.ToChar(result).ToString();
        return word;

    }

    private string createSmallAbc()
    {
        System.Random r1 = new System.Random(Guid.NewGuid().GetHashCode());
        // Codes 97–122, the letters 'a' to 'z'.
        int result = r1.Next(97, 123);
        string word = System.Convert.ToChar(result).ToString();
        return word;
    }

    /// <summary>
    /// A length of 0 returns an empty string.
    /// </summary>
    public string GetNonce_str(int length)
    {
        StringBuilder builder = new StringBuilder();
        for(int i=0;i<length;i++)
        {
            System.Random rn = new System.Random(Guid.NewGuid().GetHashCode());
            // Each position first picks one of three classes with equal chance: a digit 0–9, a
            // lowercase letter or an uppercase letter. So any one digit is more likely than any
            // one letter.
            switch (rn.Next(3))
            {
                case 0:
                    builder.Append(createNum());
                    break;
                case 1:
                    builder.Append(createSmallAbc());

                    break;
                case 2:
                    builder.Append(createBigAbc());
                    break;
            }
        }
        return builder.ToString();
    }
}
