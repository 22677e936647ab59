using UnityEngine;

/// <summary>
/// The game's download helper; only its callback types are used (DelegateFactory declares them for Lua).
/// </summary>
public class WWWHelper
{
    public delegate void WWWBeginDownLoad(string url);
    public delegate void WWWDownloadGrogress(string url, float progress);
    public delegate void WWWFinishDownLoad(WWW www);
    public delegate void WWWDownLoadError(string url, string error);
}
