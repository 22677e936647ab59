/*
 * Builds the game's persistent manager object once per run. On the first Start, it creates a child
 * object holding two AudioSource nodes, one for background music and one for effects, and adds the
 * Lua framework, loading and ad components to it. The static isLaunch flag stops a later Start
 * from building a second set.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
    public static string TAG = "Unity-Farm::";
    static bool isLaunch;

    // Use this for initialization
    void Start()
    {
        // These two settings run on every Start, before the isLaunch check.
        LuaFramework.Util.SetLogState(0);
        LuaFramework.Util.SetChannelID(0);

        if (!isLaunch)
        {
            GameObject _obj = new GameObject("GameXyFarmManager");

            _obj.transform.SetParent(this.transform);

            //保证无论哪个场景下都要播放的背景音乐需要添加的节点挂载
            GameObject backgroundObj = new GameObject("BackGroundAudio");
            GameObject effectAudioObj = new GameObject("EffectSoundAudio");
            backgroundObj.AddComponent<AudioSource>();
            effectAudioObj.AddComponent<AudioSource>();
            backgroundObj.transform.SetParent(_obj.transform);
            effectAudioObj.transform.SetParent(_obj.transform);

            // 初始manager
            _obj.AddComponent<LuaFramework.Main>();

            _obj.AddComponent<LoadingGlobal>();
			
            _obj.AddComponent<Example>();
            _obj.AddComponent<YomobManager>();
			
			_obj.AddComponent<InMobiAdsManager>();
            _obj.AddComponent<MintegralADManager>();
            _obj.AddComponent<UnityADHelp>();

            // Passing the component keeps its GameObject, and with it the manager child, across
            // scene loads.
            DontDestroyOnLoad(this);

            isLaunch = true;


        }

    }

    // Update is called once per frame
    private void Update()
    {

    }
}
