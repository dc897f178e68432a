/*
 * Text-reading helpers: one reads a whole local file, and the others fetch a response body over
 * HTTP with GET or with a form POST. The optional type name picks the encoding used to decode what
 * is read, falling back to Encoding.Default when it is empty; POST bodies are always encoded with
 * Encoding.Default. Failure handling differs: the local read returns empty for a missing file, the
 * GET variant returns empty on any error, and the POST variants let exceptions reach the caller.
 */
using System;
using System.Text;
using System.IO;
using System.Net;



namespace VersionCheck
{
    /// <summary>
    /// 读取文件。
    /// </summary>
    public class FileUtils
    {
        /// <summary>
        /// 从本地取数据（整个文件内容）。
        /// </summary>
        /// <param name="path">文件路径。</param>
        /// <param name="type">编码格式。如果传空，则使用默认编码格式。</param>
        /// <returns>文件内容；文件不存在时返回空字符串。</returns>
        public static string GetLocalDataByPath(string path, string type)
        {
            if (File.Exists(path))
            {
                Encoding encoding = Encoding.Default;
                if (!string.IsNullOrEmpty(type))
                {
                    // An unknown encoding name makes GetEncoding throw, so type must be a name the
                    // platform recognises, such as utf-8.
                    encoding = Encoding.GetEncoding(type);
                }
                return File.ReadAllText(path, encoding);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 根据URL取数据。POST方式发送请求。
        /// </summary>
        /// <param name="Url">地址。</param>
        /// <param name="strPostdata">要发送的数据。</param>
        /// <param name="type">编码格式。如果传空，则使用默认编码格式。</param>
        /// <returns>页面返回的文本</returns>
        public static string GetDataByUrl(string Url, string strPostdata, string type)
        {
            try
            {
                Encoding encoding = Encoding.Default;
                if (!string.IsNullOrEmpty(type))
                {
                    encoding = Encoding.GetEncoding(type);
                }

                // The body is encoded with Encoding.Default whatever type says; type only affects
                // how the response is decoded.
                Encoding encode = Encoding.Default;
                //将得到的字符串类型数据转化为Byte型数据
                Byte[] bytesToPost = encode.GetBytes(strPostdata);
                //Httpwebrequest的初始化，通过webrequest的Creat初始化Url
                HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(Url);
                //将请求的方式也以POST方式发送
                webrequest.Method = "POST";
                webrequest.Accept = "text/html, application/xhtml+xml, */*";
                // The body is sent as-is with a form content type, so strPostdata must already be
                // in key=value&key=value form with its values escaped.
                webrequest.ContentType = "application/x-www-form-urlencoded";
                
                //将以得到Byte[]类型的数据赋予请求的流
                webrequest.ContentLength = bytesToPost.Length;
                // ContentLength is set from the byte count before the stream opens, and the body
                // is fully written and closed before GetResponse sends the request.
                Stream stream = webrequest.GetRequestStream();
                stream.Write(bytesToPost, 0, bytesToPost.Length);
                stream.Close();
                //Httpwebresponse的初始化
                HttpWebResponse webreponse = (HttpWebResponse)webrequest.GetResponse();

                using (StreamReader sr = new StreamReader(webreponse.GetResponseStream(), encoding))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 根据URL取数据。GET方式发送请求。
        /// </summary>
        /// <param name="Url">地址。</param>
        /// <param name="type">编码格式。如果传空，则使用默认编码格式。</param>
        /// <returns>页面返回的文本</returns>
        public static string GetDataByUrl(string Url, string type)
        {
            try
            {
                Encoding encoding = Encoding.Default;
                if (!string.IsNullOrEmpty(type))
                {
                    encoding = Encoding.GetEncoding(type);
                }

                // Any exception, whether from the encoding lookup, the connection or an HTTP error
                // status, is swallowed and the method returns an empty string, which callers
                // cannot tell apart from an empty page.
                using (StreamReader sr = new StreamReader(WebRequest.Create(Url).GetResponse().GetResponseStream(), encoding))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Unlike the static POST helper, this is an instance method, and strEncoding is required
        /// because it goes straight to Encoding.GetEncoding to decode the response.
        /// </summary>
        public string OpenReadWithHttps(string URL, string strPostdata, string strEncoding)
        {
            Encoding encode = Encoding.Default;
            HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(URL);
            webrequest.Method = "post";    //POST方式提交数据
            webrequest.Accept = "text/html, application/xhtml+xml, */*";
            webrequest.ContentType = "application/x-www-form-urlencoded";
            Byte[] bytesToPost = encode.GetBytes(strPostdata);  //POST数据按默认编码格式编码
            webrequest.ContentLength = bytesToPost.Length;
            using (Stream stream = webrequest.GetRequestStream())
            {
                stream.Write(bytesToPost, 0, bytesToPost.Length);
            }
            using (HttpWebResponse webreponse = (HttpWebResponse)webrequest.GetResponse())
            using (StreamReader webstream = new StreamReader(webreponse.GetResponseStream(), Encoding.GetEncoding(strEncoding)))
            {
                return webstream.ReadToEnd();
            }
        }
    }
}
