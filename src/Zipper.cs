/*
 * Packs a directory into a zip archive and unpacks an archive into a directory using Ionic.Zip,
 * reporting success as a bool. Unzip validates every entry path first, then wipes the target
 * folder and extracts everything into it.
 */
using System;
using System.IO;
using Ionic.Zip;
using UnityEngine;

namespace AutoUpdater {
    public static class Zipper {
    
        public static bool Zip(string source, string target) 
        {
            if (!Directory.Exists(source)) {
                return false;
            }
        
            if (File.Exists(target)) {
                File.Delete(target);
            }
        
            using (ZipFile zip = new ZipFile()) {
                zip.AddDirectory(source);
                zip.Save(target);
            }

            return true;
        }

        public static bool Unzip(string source, string target) {
            if (!File.Exists(source)) {
                Debug.LogError($"Zipfile at {source} does not exist");
                return false;
            }

            using (ZipFile zip = new ZipFile(source)) {
                // All entries are checked before anything is deleted, so one escaping entry aborts
                // with the existing target folder untouched.
                foreach (ZipEntry entry in zip) {
                    if (!IsInsideFolder(target, entry.FileName)) {
                        Debug.LogError($"Zipfile at {source} contains entry {entry.FileName} outside of {target}");
                        return false;
                    }
                }

                if (Directory.Exists(target)) {
                    // Deletion is recursive, so old contents are replaced rather than merged with
                    // the new ones.
                    Directory.Delete(target, true);
                }

                zip.ExtractAll(target);
            }
            
            return true;
        }

        private static bool IsInsideFolder(string folder, string entryName) {
            string root = Path.GetFullPath(folder);
            // A trailing separator keeps a sibling such as /data/app2 from passing a prefix check
            // against /data/app.
            string rootWithSeparator = root.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? root
                : root + Path.DirectorySeparatorChar;
            string destination = Path.GetFullPath(Path.Combine(root, entryName));
            // An entry resolving exactly to the root folder is also accepted.
            return destination.StartsWith(rootWithSeparator, StringComparison.Ordinal)
                || string.Equals(destination, root, StringComparison.Ordinal);
        }
    
    }
}
