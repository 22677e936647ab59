/*
 * Downloads a list of files over HTTP into temporary paths, using a fixed pool of five
 * HttpDownLoad workers that each run a background thread. Start hands the first tasks to the
 * workers. Each worker's success callback counts the finished file and, under a lock on Tasks,
 * takes the next task by CurTaskIdx, so the same worker moves on to it. Any worker thread can
 * raise the shared static DownLoadError flag, and Update turns that flag into a warning box.
 * Complete copies every temporary file to its final path and removes the temporary directory.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.Threading;
using System;
using System.Collections.Generic;

namespace LuaFramework
{
    /// <summary>
    /// One reusable worker. Its public fields are written by its own thread and can be read
    /// elsewhere as progress.
    /// </summary>
    public class HttpDownLoad
    {
        /// <summary>
        /// DownLoad sets this to true. Close or the thread's own exit clears it, and the read loop
        /// stops at its next chunk once it is false.
        /// </summary>
        public bool isRunning;
        private Thread thread;

        /// <summary>
        /// FileLength is the number of bytes in the local file so far. TotalLength is the remote
        /// size taken from the HEAD request.
        /// </summary>
        public long FileLength;
        public long TotalLength;

        public void DownLoad(string url, string saveFile, Action callBack)
        {
            FileLength = 0;
            TotalLength = 0;
            isRunning = true;
            // Each call starts a fresh thread and replaces the reference to any earlier one.
            thread = new Thread(() =>
            {
                DateTime StartTime = DateTime.Now;
                string dir = Path.GetDirectoryName(saveFile);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                try
                {
                    // OpenWrite keeps existing content, so fs.Length is what an earlier partial
                    // attempt left behind, and the download resumes from that point.
                    using (FileStream fs = File.OpenWrite(saveFile))
                    {
                        FileLength = fs.Length;
                        TotalLength = GetLength(url);
                        if (TotalLength < 0)
                        {
                            // Without the remote length the download can't be checked: report it.
                            HttpDownLoadManager.DownLoadError = true;
                        }
                        else if (FileLength > TotalLength)
                        {
                            // A leftover longer than the remote file is stale: fetch it whole again.
                            fs.SetLength(0);
                            FileLength = 0;
                        }
                        // For example, with 40,000 bytes on disk and 100,000 remote, the code
                        // seeks to 40,000 and requests the range from 40,000, so only 60,000 bytes
                        // arrive. When the two lengths are equal, nothing is fetched and the
                        // callback still runs.
                        if (FileLength < TotalLength)
                        {
                            fs.Seek(FileLength, SeekOrigin.Begin);
                            HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
                            req.AddRange((int)FileLength);
                            using Stream stream = req.GetResponse().GetResponseStream();

                            byte[] buffer = new byte[1024 * 16];
                            int length = stream.Read(buffer, 0, buffer.Length);
                            while (length > 0)
                            {
                                // A stop from Close keeps the partial file, which a later call
                                // resumes.
                                if (!isRunning)
                                {
                                    break;
                                }
                                // The 120-second limit counts from when the thread started, so it
                                // includes the HEAD request.
                                if ((DateTime.Now - StartTime).TotalSeconds > 120)
                                {
                                    HttpDownLoadManager.DownLoadError = true;
                                    break;
                                }
                                fs.Write(buffer, 0, length);
                                FileLength += length;
                                length = stream.Read(buffer, 0, buffer.Length);
                            }

                            // The stream ended with some bytes written but short of the remote
                            // size, so this is reported as an error.
                            if (length <= 0 && FileLength < TotalLength && FileLength > 0)
                            {
                                HttpDownLoadManager.DownLoadError = true;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any network or IO exception ends up here and raises the shared flag.
                    HttpDownLoadManager.DownLoadError = true;
                }
                

                isRunning = false;
                // The callback, and with it the chaining to the next task, happens only when the
                // file is complete and non-empty. After an error, a stop or a timeout, this worker
                // takes no further tasks.
                if (callBack != null && FileLength == TotalLength && FileLength > 0)
                {
                    callBack();
                }
            });
            // A background thread does not keep the process alive.
            thread.IsBackground = true;
            thread.Start();
        }

        private long GetLength(string url)
        {
            HttpWebRequest myReq = WebRequest.Create(url) as HttpWebRequest;
            myReq.Method = "HEAD";
            using (HttpWebResponse response = myReq.GetResponse() as HttpWebResponse)
            {
                return response.ContentLength;
            }
        }

        public void Close()
        {
            isRunning = false;
        }
    }

    public static class HttpDownLoadManager
    {
        /// <summary>
        /// The workers are created once in the static constructor and reused by every Start call.
        /// </summary>
        private const int DownLoaderMaxCount = 5;
        public static int CompletedTasks = 0;
        public static int TotalTasks = 0;

        public static List<HttpDownLoad> DownLoaders = new List<HttpDownLoad>();
        public static List<DownLoadFileInfo> Tasks = new List<DownLoadFileInfo>();
        private static int CurTaskIdx = 0;
        public static bool DownLoadError = false;
        public static bool Running = false;

        static HttpDownLoadManager()
        {
            for (int i = 0; i < DownLoaderMaxCount; ++i)
            {
                DownLoaders.Add(new HttpDownLoad());
            }
        }

        /// <summary>
        /// With 8 tasks, workers 0 to 4 get tasks 0 to 4 and CurTaskIdx ends at 5. The three
        /// remaining tasks go to whichever workers finish first. With no tasks, nothing starts.
        /// </summary>
        public static void Start(List<DownLoadFileInfo> tasks)
        {
            Running = true;
            CompletedTasks = 0;
            Tasks = tasks;
            CurTaskIdx = 0;
            TotalTasks = tasks.Count;
            int DownLoadCount = Math.Min(DownLoaders.Count, TotalTasks);
            for (int i = 0; i < DownLoadCount; ++i)
            {
                var downloader = DownLoaders[i];
                var file = tasks[CurTaskIdx++];
                DownLoadOneFile(downloader, file);
            }
        }

        /// <summary>
        /// Each SaveFile is overwritten by its TempFile, and then the whole temporary directory is
        /// deleted recursively.
        /// </summary>
        public static void Complete()
        {
            Running = false;
            foreach (var file in Tasks)
            {
                File.Copy(file.TempFile, file.SaveFile, true);
                File.Delete(file.TempFile);
            }
            if (Directory.Exists(Util.DownloadTempPath))
            {
                Directory.Delete(Util.DownloadTempPath, true);
            }
        }

        public static void Update()
        {
            if (Running && DownLoadError)
            {
                // Both buttons run the same action. Channel values from 1000 up to, but not
                // including, 2000 reset through SDKManager, and any other value quits the
                // application.
                WarnBoxPanel.Instance.showCSWarnBox("提示", "下载更新文件失败,请检查您的网络,点击确定重试.给您带来的不便,敬请谅解.", true, () =>
                {
                    if (Util.GetChannel() >= 1000 && Util.GetChannel() < 2000)
                    {
                        SDKManager.m_instance.ResetApplication();
                    }
                    else
                    {
                        Application.Quit();
                    }
                }, () =>
                {
                    if (Util.GetChannel() >= 1000 && Util.GetChannel() < 2000)
                    {
                        SDKManager.m_instance.ResetApplication();
                    }
                    else
                    {
                        Application.Quit();
                    }
                });
                // The flag is cleared so that one error shows one box.
                DownLoadError = false;
            }
        }

        private static void DownLoadOneFile(HttpDownLoad downloader, DownLoadFileInfo file)
        {
            downloader.DownLoad(file.Url, file.TempFile, () =>
            {
                DownLoadFileInfo nxtTask = null;
                // The lock keeps CompletedTasks and CurTaskIdx consistent across worker threads
                // that finish at the same time.
                lock (Tasks)
                {
                    ++CompletedTasks;
                    if (Tasks.Count > CurTaskIdx)
                    {
                        nxtTask = Tasks[CurTaskIdx++];
                    }
                    else
                    {
                        // When no tasks are left, this worker simply goes idle.
                        return;
                    }
                }

                // DownLoad starts a new thread, so the chaining does not build up call depth, and
                // the finishing thread then ends.
                DownLoadOneFile(downloader, nxtTask);
            });
        }
    }

}
