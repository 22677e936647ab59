using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaFramework;
using UnityEngine.UI;
/// <summary>
/// Singleton set in Awake. Loads a local photo into showPhotoImg, then uploads that same texture.
/// Results go back to the Lua side through Util.CallMethod.
/// </summary>
public class DatePhotoUtil : MonoBehaviour {
    public static DatePhotoUtil Instance;

    Texture2D texture;

    public GameObject showPhotoImg;

    string img_namestr;


    private string m_ImageUpDownURL;
    private int m_uid;
    private int m_index;
    private string m_sign;
    /// <summary>
    ///图片上传URL 
    /// </summary>
    /// <param name="_url"></param>
    /// <param name="_uid"></param>
    /// <param name="_id"></param>
    /// <param name="_sign"></param>
    public void setUpLoadPng(string _url, int _uid, int _id, string _sign)
    {
        m_ImageUpDownURL = _url;
        m_uid = _uid;
        m_index = _id;
        m_sign = _sign;
        // The upload encodes the texture field, so a photo must already have finished loading
        // through onImagePath or Message.
        StartCoroutine(_UploadPNG());
    }

    private void Awake()
    {
        Instance = this;
    }

    void Update()
    {
    }

    public void onImagePath(string imageName)
    {
        // Names containing "Fail" are ignored. The previous texture and img_namestr stay as they
        // were.
        if (imageName.Contains("Fail"))
        {
            return;
        }
        img_namestr = imageName;
        string path = "file://" + Util.DataPath + "PhotoImg/" + imageName;
        StartCoroutine(LoadTexture(path));
    }
    /// <summary>
    /// 读取图片
    /// </summary>
    private void Message(string filenName)
    {
        string path = "file://" + Application.persistentDataPath + "/" + filenName;
        img_namestr = filenName;
        StartCoroutine(LoadTexture(path));
    }

    /// <summary>
    /// 读取存储好的图片
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    IEnumerator LoadTexture(string path)
    {
        WWW www = new WWW(path);
        yield return www;
        // A photo that can't be read leaves the earlier one in place.
        if (!string.IsNullOrEmpty(www.error)) yield break;
        // Runs only after the request completes. It replaces and frees any earlier texture, so a
        // later upload sends the latest photo.
        if (texture != null) Destroy(texture);
        texture = www.texture;
        SetShowPhotoToImage(showPhotoImg);
    }
    /// <summary>
    /// 设置头像照片
    /// </summary>
    public void SetShowPhotoToImage(GameObject _go)
    {
        _go.GetComponent<Image>().sprite = Util.CreateSprite(texture);
        Util.CallMethod("PlayerInfoMisCtrl", "OnChangePhotoImg");
    }


    /// <summary>
    /// 上传文件
    /// </summary>
    /// <returns></returns>
    IEnumerator _UploadPNG()
    {
        byte[] bytes = texture.EncodeToJPG();

        //实例化表单
        WWWForm form = new WWWForm();
        form.AddField("uid", m_uid);
        form.AddField("index", m_index);
        form.AddField("sig", m_sign);
        form.AddBinaryData("avatarPicture", bytes, img_namestr, "image/jpg");

        //发送请求:上传路径Url
        WWW w = new WWW(m_ImageUpDownURL, form);
        //等待完成
        yield return w;
        if (!string.IsNullOrEmpty(w.error))
        {
            // A network error is logged and reported to Lua as a failed upload.
            Debug.Log(w.error);
            Util.CallMethod("PlayerInfoMisCtrl", "UploadPNG");
        }
        else
        {
            // Each cast needs that exact type from the decoder: numbers as long, url as string.
            // Any other type throws InvalidCastException. A status of 0 means success.
            Dictionary<string, object> dic = (Dictionary<string, object>)MiniJson.JsonDecode(w.text);
            long status = (long)dic["status"];
            if (status == 0)
            {
                long index = (long)dic["index"];
                string url = (string)dic["url"];
                // Appending string.Empty turns the index into a string for the Lua call.
                Util.CallMethod("PlayerInfoMisCtrl", "UploadFinishPNG", index + string.Empty, url);
            }
            else
            {
                Util.CallMethod("PlayerInfoMisCtrl", "UploadPNG");
            }
        }
    }
}
