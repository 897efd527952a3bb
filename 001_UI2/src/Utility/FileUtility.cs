/*
 * Copies files from one directory to another, either the top level only or the whole tree,
 * overwriting existing files and logging each copy. Both methods create the target directory
 * before checking the source. A missing source therefore still leaves an empty target behind, and
 * the method returns false.
 */
using System.IO;
using UnityEngine;

namespace Utility
{
    public static class FileUtility
    {
        public static bool CopyFolder(string sourcePath, string targetPath)
        {
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }

            if (!Directory.Exists(sourcePath))
            {
                return false;
            }

            // Only files directly in sourcePath are copied; subdirectories are ignored.
            string[] files = Directory.GetFiles(sourcePath);
            foreach (string file in files)
            {
                string fileName = Path.GetFileName(file);
                string destFile = Path.Combine(targetPath, fileName);

                Debug.Log(string.Format("Copy File. From : {0}, To : {1}", file, destFile));
                File.Copy(file, destFile, true);
            }

            return true;
        }

        public static bool CopyFolderRecursive(string sourcePath, string targetPath, bool setNoBackup)
        {
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }

            if (!Directory.Exists(sourcePath))
            {
                return false;
            }

            string[] files = Directory.GetFiles(sourcePath);
            foreach (string file in files)
            {
                string fileName = Path.GetFileName(file);
                string destFile = Path.Combine(targetPath, fileName);

                Debug.Log(string.Format("Copy File. From : {0}, To : {1}", file, destFile));
                File.Copy(file, destFile, true);
            }

            // Each subdirectory is copied into a folder of the same name under targetPath,
            // mirroring the tree. setNoBackup is only passed down, and the results of the nested
            // calls are not checked.
            DirectoryInfo dir = new DirectoryInfo(sourcePath);
            foreach (DirectoryInfo subDir in dir.GetDirectories())
            {
                CopyFolderRecursive(subDir.FullName, Path.Combine(targetPath, subDir.Name), setNoBackup);
            }

            return true;
        }
    }
}
