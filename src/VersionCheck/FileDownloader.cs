/*
 * Downloads one URL to a local file in the background. StartDownload prepares the folder, removes
 * any old file, starts an asynchronous WebClient transfer and returns at once. Progress and
 * outcome arrive through the WebClient handlers, which update the public fields and then invoke
 * the stored callback, so callers either poll isDone and progressPercentage or wait for the
 * callback.
 */
using System;
using System.IO;
using System.Net;
using System.ComponentModel;

namespace VersionCheck
{
    [Serializable]
    public class FileDownloader
    {
        private readonly string _url;
        private readonly string _fullPathWhereToSave;

        public int progressPercentage;
        public bool isSuccess;
        public bool isDone;
		public string error = string.Empty;
        public delegate void OnDownloadFinish();
        OnDownloadFinish onDownloadFinish;

        /// <summary>
        /// 文件下载器。
        /// </summary>
        /// <param name="url">下载文件的URL。</param>
        /// <param name="fullPathWhereToSave">下载文件保存的路径。</param>
        /// <param name="callBack">下载完成后需要执行的事件。</param>
        public FileDownloader(string url, string fullPathWhereToSave, OnDownloadFinish callBack)
        {
            if (string.IsNullOrEmpty(url)) throw new ArgumentNullException("url");
            if (string.IsNullOrEmpty(fullPathWhereToSave)) throw new ArgumentNullException("fullPathWhereToSave");

            this._url = url;
            this._fullPathWhereToSave = fullPathWhereToSave;
            // A null callback is accepted; the completion handler checks for null before calling
            // it.
            this.onDownloadFinish += callBack;
        }

        /// <summary>
        /// 开始从URL中下载文件对象。
        /// 如果本地已经存在的相同名称的文件，会将原文件删除。
        /// </summary>
        public FileDownloader StartDownload()
        {
            try
            {
                string dir = Path.GetDirectoryName(this._fullPathWhereToSave);
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                // Removing the old file means the existence check at completion reflects only this
                // download.
                if (File.Exists(this._fullPathWhereToSave)) File.Delete(this._fullPathWhereToSave);

                using (WebClient client = new WebClient())
                {
                    Uri URL = new Uri(this._url);

                    client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(WebClientDownloadProgressChanged);
                    client.DownloadFileCompleted += new AsyncCompletedEventHandler(WebClientDownloadCompleted);
                    // Returns before the transfer finishes; isDone stays false until
                    // WebClientDownloadCompleted runs.
                    client.DownloadFileAsync(URL, this._fullPathWhereToSave);
                    return this;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
            }
        }

        private void WebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.progressPercentage = e.ProgressPercentage;
        }

        private void WebClientDownloadCompleted(object sender, AsyncCompletedEventArgs args)
        {
            bool isCreated = File.Exists(this._fullPathWhereToSave);
            // Success needs a transfer that was not cancelled, ended without an error and left the file on disk.
            this.isSuccess = !args.Cancelled && args.Error == null && isCreated;
            // An exception from the transfer takes precedence. Otherwise a missing file sets the
            // message, and a cancelled transfer with the file present leaves it empty while
            // isSuccess is false.
            this.error = args.Error != null ? args.Error.ToString() : (isCreated? string.Empty : "Cannot Create File.");
            // isDone is set on failure and cancellation too, so it marks completion, not success.
            this.isDone = true;
            if(this.onDownloadFinish != null)
            {
                this.onDownloadFinish();  
            }
        }
        
        /// <summary>
        /// 下载文件。
        /// </summary>
        /// <param name="url">下载文件的URL。</param>
        /// <param name="fullPathWhereToSave">下载文件保存的路径。</param>
        /// <param name="callBack">下载完成后需要执行的事件。</param>
        /// <returns>已开始下载的文件下载器。</returns>
        public static FileDownloader DownloadFile(string url, string fullPathWhereToSave, OnDownloadFinish callBack)
        {
             // Same as constructing and calling StartDownload; the constructor's argument checks
             // throw before any download starts.
             return new FileDownloader(url, fullPathWhereToSave, callBack).StartDownload();
        }
    }
}
