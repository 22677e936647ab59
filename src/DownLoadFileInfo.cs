/// <summary>
/// One file for HttpDownLoadManager: fetched from Url into TempFile, moved to SaveFile by Complete.
/// </summary>
public class DownLoadFileInfo
{
    public string Url;
    public string TempFile;
    public string SaveFile;
}
