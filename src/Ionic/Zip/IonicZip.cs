/*
 * Wraps the Ionic zip library for Unity code. DeCompress checks that every entry of an archive
 * resolves inside the target folder, removes files that entries would overwrite, then extracts
 * everything. Compress builds an archive from files and folders, naming entries relative to an
 * optional root folder. Both attach private handlers to the library's progress events and forward
 * a 0–100 percentage to the static Zipping and Unzipping events. Those events are shared by all
 * callers, so concurrent operations report to the same listeners.
 */
using System;
using System.IO;
using Ionic.Zip;
using System.Net;
using System.Net.NetworkInformation;
using UnityEngine;

namespace Ionic.Zip
{
    public class IonicZip
    {
        /// <summary>
        /// 用于解压进度事件。
        /// 0~100.
        /// </summary>
        public delegate void ProgressEvent(long progress);

        /// <summary>
        /// Raised repeatedly during extraction with the percentage computed in zip_ExtractProgress;
        /// because the event is static, subscribers stay attached across calls until they remove
        /// themselves.
        /// </summary>
        public static event ProgressEvent Unzipping;
        public static event ProgressEvent Zipping;

        #region[private]
        static void zip_SaveProgress(object sender, SaveProgressEventArgs e)
        {
            // Dividing by total plus one avoids dividing by zero and keeps the value below 100: 50
            // of 99 bytes gives 50 / 100 * 100 = 50, and 0 of 0 gives 0.
            if (Zipping != null) Zipping((long)(((double)e.BytesTransferred / (e.TotalBytesToTransfer + 1)) * 100));
        }
        static void zip_ExtractProgress(object sender, ExtractProgressEventArgs e)
        {
            if (Unzipping != null) Unzipping((long)(((double)e.BytesTransferred / (e.TotalBytesToTransfer + 1)) * 100));
        }
        #endregion[private]

        /// <summary>
        /// 解压缩单个文件。
        /// </summary>
        /// <param name="source">待解压的文件路径。</param>
        /// <param name="extractPath">解压后保存的路径。</param>
        public static void DeCompress(string source, string extractPath)
        {
            Debug.Log("===DeCompress=====222222222222======");
            if (!File.Exists(source))
            {
                throw new Exception("That zip file does not exist!");
            }
            try
            {
                ReadOptions readOptions = new ReadOptions { StatusMessageWriter = Console.Out };
                using (var zip = ZipFile.Read(source, readOptions))
                {
                    // The trailing slash makes the prefix test below match only paths inside the
                    // folder, so a sibling folder such as extract2 does not pass as extract.
                    string baseDir = Path.GetFullPath(extractPath + "/");
                    foreach (var e in zip.Entries)
                    {
                        string entryPath = Path.GetFullPath(extractPath + "/" + e.FileName);
                        // An entry name such as ../x resolves above the base folder; the whole
                        // extraction is then refused before any file is deleted or written, and
                        // the ordinal comparison is case-sensitive.
                        if (!entryPath.StartsWith(baseDir, StringComparison.Ordinal))
                        {
                            throw new Exception("Zip entry is outside the extract folder: " + e.FileName);
                        }
                        // Existing files at entry paths are removed first so extraction writes
                        // fresh copies; only files are deleted, and existing folders are left in
                        // place.
                        if (File.Exists(entryPath))
                        {
                            File.Delete(entryPath);
                        }
                    }
                    zip.ExtractProgress += new EventHandler<ExtractProgressEventArgs>(zip_ExtractProgress);
                    zip.ExtractAll(extractPath);
                }
            }
            catch (Exception e)
            {
               
                // Any failure, including the entry check above, reaches the caller wrapped in a
                // new Exception whose message holds the original exception's text.
                throw new Exception("exception: " + e);
            }
        }
        /// <summary>
        /// 压缩文件。
        /// </summary>
        public static void Compress(string targetZip, string[] sourcePaths, string rootZipFolder)
        {
            if (sourcePaths == null || sourcePaths.Length == 0)
            {
                throw new Exception("Nothing source files.");
            }
            // The suffix test is case-sensitive, so a name ending in .ZIP is rejected.
            if (!targetZip.EndsWith(".zip"))
            {
                throw new Exception("The filename must end with .zip");
            }

            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    // Files that cannot be read while saving are skipped instead of failing the
                    // whole archive.
                    zip.ZipErrorAction = ZipErrorAction.Skip;
                    zip.SaveProgress += new EventHandler<SaveProgressEventArgs>(zip_SaveProgress);
                    for (int i = 0; i < sourcePaths.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(sourcePaths[i]))
                        {
                            string entryName = string.Empty;
                            if (!string.IsNullOrEmpty(rootZipFolder))
                            {
                                string rootZipDir = Path.GetFullPath(rootZipFolder);
                                string sourcePath = Path.GetFullPath(sourcePaths[i]);
                                if (sourcePath.StartsWith(rootZipDir))
                                {
                                    // Example: root C:\data and source C:\data\img give entryName
                                    // \img, so the folder's contents go under img in the archive;
                                    // a source outside the root keeps an empty name and falls back
                                    // to the overloads without an archive folder.
                                    entryName = sourcePath.Replace(rootZipDir, string.Empty);
                                }
                            }
                            if (Directory.Exists(sourcePaths[i]))
                            {
                                if (!string.IsNullOrEmpty(entryName))
                                {
                                    zip.AddDirectory(sourcePaths[i], entryName);
                                }
                                else
                                {
                                    zip.AddDirectory(sourcePaths[i]);
                                }
                            }
                            else if (File.Exists(sourcePaths[i]))
                            {
                                if (!string.IsNullOrEmpty(entryName))
                                {
                                    // AddFile takes the folder in the archive, so a file gets the folder part of its entry name.
                                    zip.AddFile(sourcePaths[i], Path.GetDirectoryName(entryName));
                                }
                                else
                                {
                                    zip.AddFile(sourcePaths[i]);
                                }
                            }
                        }
                    }
                    zip.Comment = string.Format("This zip archive was created by the CreateZip example application on machine '{0}'", Dns.GetHostName());
                    // Nothing is written until Save, which is also when zip_SaveProgress fires and
                    // Zipping is raised.
                    zip.Save(targetZip);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
