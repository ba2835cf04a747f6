/*
 * Folder lister of the file picker's tree: folders[path] gives the full paths of the sub-folders of
 * path, sorted by name and kept once read; a folder that cannot be read has none.
 * HasSubfolders tells whether a folder has at least one.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MyLoadSaveExplorer
{
    public class Folders
    {
        private Dictionary<string, string[]> mSubfolders = new Dictionary<string, string[]>();

        public string[] this[string path]
        {
            get
            {
                string[] list;
                if (!mSubfolders.TryGetValue(path, out list))
                {
                    try
                    {
                        list = Directory.GetDirectories(path);
                        // in the form of path, with backslashes: \tmp, not Mono's \/tmp
                        for (int i = 0; i < list.Length; i++)
                            list[i] = path.TrimEnd('\\') + "\\" + Path.GetFileName(list[i]);
                        Array.Sort(list, StringComparer.OrdinalIgnoreCase);
                    }
                    catch (Exception)
                    {
                        list = new string[0];
                    }
                    mSubfolders[path] = list;
                }
                return list;
            }
        }

        public bool HasSubfolders(string path)
        {
            return this[path].Length > 0;
        }
    }
}
