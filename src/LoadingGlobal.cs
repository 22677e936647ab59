/*
 * Keeps the target scene name, a farm id and an optional Lua callback across scene changes.
 * loadMapsScene goes through the Loading scene, whose LoadingPanel reads nextSceneName. Update
 * calls the callback once and then disposes it, when the active scene's name matches
 * nextSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LuaInterface;

public class LoadingGlobal : MonoBehaviour
{
	public static LoadingGlobal Instance;
	public string nextSceneName;

    private LuaFunction luaFunction;

    public int farm_fid;

    private bool isLoadFinsh = true;

	private void Awake ()
	{
		Instance = this;
	}

    public void loadScene(string next_name, LuaFunction function = null)
	{
        isLoadFinsh = false;
		nextSceneName = next_name;
        luaFunction = function;
	}

    public void loadMapsScene(string next_name, int _fid){
        nextSceneName = next_name;
        farm_fid = _fid;
        SceneManager.LoadScene("Loading");
    }
	
	private void Update ()
	{
        if (luaFunction != null && !isLoadFinsh)
		{
        	if (SceneManager.GetActiveScene ().name == nextSceneName)
        	{
				luaFunction.Call();
				luaFunction.Dispose();
				luaFunction = null;
			}
		}
	}
}
