using UnityEngine;
using Ionic.Zip;


namespace VersionCheck
{
    /// <summary>
    /// 文件解压缩工具类。
    /// </summary>
    public class ZipUtils
    {
        public static string curFile;
        public static float curProg;
        /// <summary>
        /// 解压缩单个文件。
        /// </summary>
        /// <param name="source">待解压的文件路径。</param>
        /// <param name="extractPath">解压后保存的路径。</param>
        public static void DeCompress(string source, string extractPath)
        {
            Debug.Log("===DeCompress=====0000000000000000======");
            // Extraction goes through Ionic.Zip.IonicZip, which also raises progress events.
            IonicZip.DeCompress(source, extractPath);
        }
        /// <summary>
        /// 压缩文件。
        /// </summary>
        public static void Compress(string targetZip, string[] sourcePaths,string rootZipFolder)
        {
            IonicZip.Compress(targetZip, sourcePaths, rootZipFolder);
        }        
    }
}
