/*
 * Drives a two-level province and city picker built from the "city" XML resource. Awake fills the
 * first dropdown with the entries under id "0". That in turn fills the second dropdown with the
 * cities of the first province. Only then are the button and change listeners registered, so
 * setting the first value during loading fires no cascade. Each dictionary maps a displayed name
 * to its id. Changing the province rebuilds the city list from that province's id, and confirm
 * passes the chosen city's id to the Lua PlayerModel.OnSelectCity.
 */
using UnityEngine;
using LuaFramework;
using UnityEngine.UI;
using System.Collections.Generic;

public class FarmregionPanel : MonoBehaviour {
    public static FarmregionPanel Instance;

    #region province
    /// <summary>
    /// 省市区1
    /// </summary>
    public Dropdown AddressDropdown_1;

    /// <summary>
    /// 省市区1数据
    /// </summary>
    Dictionary<string, string> province_dic;

    #endregion

    #region city

    /// <summary>
    /// 省市区2
    /// </summary>
    public Dropdown AddressDropdown_2;

    Dictionary<string, string> city_dic;

    #endregion

    public Button returnMask_btn, return_btn, confirm_btn;

    private void Awake()
    {
        Instance = this;
        LoadResources();

        Init();
    }

    // Update is called once per frame
    void Update () {
	
	}
    /// <summary>
    /// 读取配置
    /// </summary>
    public void LoadResources()
    {
        setDropdownItem(AddressDropdown_1, 1, "0");
    }

    /// <summary>
    /// 设置下边列表
    /// </summary>
    /// <param name="_drop"></param>
    /// <param name="_grade"></param>
    /// <param name="_id"></param>
    void setDropdownItem(Dropdown _drop,int _grade,string _id)
    {
        switch (_grade)
        {
            case 1:
                if (province_dic == null)
                    province_dic = new Dictionary<string, string>();
                province_dic.Clear();
                // GetCityInfo returns a ';'-separated list that is read in triples. Index i is the
                // id, stored as the value, and i+1 is the displayed name, used as the key; the
                // third field is not read here. The Length-2 bound drops a trailing incomplete
                // triple, so "a;b;c;" splits into four parts and yields one entry. A repeated name
                // makes Add throw.
                string _str1 = XMLLoad.GetCityInfo(LuaHelper.GetResManager().LoadXmlStr("city"), _id);
                string[] _strArr1 = _str1.Split(';');
                for(int i = 0;i< _strArr1.Length-2;i+=3)
                {
                    province_dic.Add(_strArr1[i+1], _strArr1[i]);
                    if (province_dic.Count == 1)
                    {
                        // The caption is set by hand because the options are only filled after the
                        // loop, so the first entry shows as selected.
                        _drop.value = 0;
                        _drop.captionText.text = _strArr1[i+1];
                    }
                    
                }
                // Runs before this dropdown's options are set and uses the caption written above.
                // If no province was read, the caption is not a key and the lookup throws.
                this.setDropdownItem(AddressDropdown_2, 2, province_dic[AddressDropdown_1.captionText.text]);
                setOptionData(_drop,province_dic);
                break;
            case 2:
                if (city_dic == null)
                    city_dic = new Dictionary<string, string>();
                city_dic.Clear();
                string _str2 = XMLLoad.GetCityInfo(LuaHelper.GetResManager().LoadXmlStr("city"), _id);
                string[] _strArr2 = _str2.Split(';');
                for (int i = 0; i < _strArr2.Length - 2; i += 3)
                {
                    city_dic.Add(_strArr2[i + 1], _strArr2[i]);
                    if (city_dic.Count == 1)
                    {
                        _drop.value = 0;
                        _drop.captionText.text = _strArr2[i + 1];
                    }
                }
                setOptionData(_drop,city_dic);
                break;
        }
    }

    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="_drop"></param>
    /// <param name="_dic"></param>
    void setOptionData(Dropdown _drop, Dictionary<string, string> _dic)
    {
        _drop.options.Clear();
        foreach (string s in _dic.Keys)
        {
            Dropdown.OptionData _data =    new Dropdown.OptionData();
            _data.text = s;
            _drop.options.Add(_data);
        }
    }

    public void Init()
    {
        return_btn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
        returnMask_btn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
        confirm_btn.onClick.AddListener(() =>
        {
            // Checks the captions, not the dropdown indexes, against the dictionaries, so a
            // caption that matches no loaded name blocks the confirm with a prompt.
            if (province_dic == null || !province_dic.ContainsKey(AddressDropdown_1.captionText.text))
            {
                HintManagerPanel.Instance.add_Prompt("请选择一个省");
                return;
            }
            if (city_dic == null || !city_dic.ContainsKey(AddressDropdown_2.captionText.text))
            {
                HintManagerPanel.Instance.add_Prompt("请选择一个市");
                return;
            }
            Util.CallMethod("PlayerModel", "OnSelectCity", city_dic[AddressDropdown_2.captionText.text]);
            gameObject.SetActive(false);
        });

        AddressDropdown_1.onValueChanged.AddListener((x) =>
        {
            // Reads the caption rather than the index x, because names are the dictionary keys.
            this.setDropdownItem(AddressDropdown_2, 2, province_dic[AddressDropdown_1.captionText.text]);
        });
    }
}
