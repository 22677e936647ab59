using System.Xml;
using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework
{
    /// <summary>
    /// Loads the game's tables, assets and sprites from Resources.
    /// </summary>
    public class ResourceManager : Manager
    {
        /// <summary>
        /// The root element of the XML table Resources/XML/name.
        /// </summary>
        public XmlNode LoadXmlStr(string name)
        {
            TextAsset textAsset = Resources.Load<TextAsset>("XML/" + name);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(textAsset.text);
            return doc.DocumentElement;
        }

        /// <summary>
        /// The asset of that name from the bundle folder, or null.
        /// </summary>
        public T LoadAsset<T>(string abname, string assetname) where T : Object
        {
            return Resources.Load<T>(abname + "/" + assetname);
        }

        public void SetItemImageSprite(Transform item, string spriteName)
        {
            item.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/" + spriteName);
        }
    }
}
