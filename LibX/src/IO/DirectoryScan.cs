using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace LibX.IO
{
    /// <summary>
    /// Lists every subfolder and file under one folder once, in the constructor; the lists and
    /// counts never change afterwards.
    /// </summary>
    public class DirectoryScan
    {
        private List<string> _fileList = new List<string>();
        private int _directoryCount,_filesCount;
        public int DirectoryCount => _directoryCount;
        public int FilesCount => _filesCount;
        private int _filesScan, _directoryScan;
        // The folder of a relative scan, which its names are resolved against; empty otherwise.
        private string _dir = "";

        /// <summary>
        /// Index 0 is the percentage of subfolders processed, index 1 the percentage of files; both
        /// stay 0 when the folder is empty.
        /// </summary>
        public int[] DirectoryScanProgress
        {
            get
            {
                if (_directoryCount == 0 && _filesCount == 0)
                {
                    return  new int[2];
                }
                else if (_directoryCount != 0 && _filesCount == 0)
                {
                    // With 4 subfolders and 3 done this gives 3 * 100 / 4 = 75.
                    return new[] {_directoryScan * 100 / _directoryCount, 0};
                }
                else
                {
                    // Files exist but no subfolders leaves _directoryCount at 0, which gives 0.
                    return new[] {(_directoryCount == 0 ? 0 : _directoryScan * 100 / _directoryCount), _filesScan * 100 / _filesCount};
                    
                }
            }
        }

        public List<string> DirectoryList { get; } = new List<string>();

        private long _directorySize;

        public long DirectorySize => _directorySize;

        public List<string> FileList
        {
            get => _fileList;
        }

        /// <summary>
        /// Scaning directory with relative or absulut path.
        /// </summary>
        /// <param name="relativePath">false = absulut path, true = relative path.</param>
        public DirectoryScan(String dir,bool relativePath = false,String[] exceptions = null)
        {
            //scan directory and subdirectories.
            var childsDir = Directory.GetDirectories(dir, "*", SearchOption.AllDirectories);
            //scan files in directory and subdirectories.
            var fileDir = Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories);
            // Counts are taken before any path is built, so progress can be read against the full
            // totals.
            _directoryCount = childsDir.Length;
            _filesCount = fileDir.Length;
            var path = new List<string>();
            //Name of the scanned directory.
            var end = new DirectoryInfo(dir).Name;
            //Add all subdirectory with absulut path.
            if (!relativePath)
            {
                // Progress advances here as in the relative branch.
                foreach (var s in childsDir)
                {
                    DirectoryList.Add(Path.GetFullPath(s));
                    _directoryScan++;
                }
                foreach (var s in fileDir)
                {
                    FileInfo fileInfo = new FileInfo(s);
                    _directorySize += fileInfo.Length;
                    FileList.Add(s);
                    _filesScan++;
                }
                return;
            }
            _dir = dir;
            // Index of the scanned folder's own segment in a split path, so that an ancestor of the
            // same name is not taken for it.
            var endIndex = new DirectoryInfo(dir).FullName.TrimEnd(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar, ':').Length - 1;
            
            //add subdirectory with name path to only subdirectory.
            foreach (var s in childsDir)
            {
                // Splitting on ':' as well as '\\' turns "C:\\a\\b" into "C", "", "a", "b".
                var temp = Path.GetFullPath(s).Split(  new[] {Path.DirectorySeparatorChar,':'});
                foreach (var tm in temp)
                {
                    path.Add(tm);
                }
                var isBegin = true;
                // Drops every part up to and including the scanned folder's own part, the one at
                // endIndex; if no part matches, all parts are dropped.
                foreach (var tm in temp)
                {
                    if (isBegin)
                    {
                        // Each part before it was removed, so its index is the count removed.
                        if (tm == end && temp.Length - path.Count == endIndex)
                        {
                            isBegin = false;
                            // Every part before it is gone, so Remove deletes this one.
                            path.Remove(tm);
                        }
                        else
                        {
                            path.Remove(tm);
                        }
                    }

                }

                // Builds prefixes cumulatively, so "x", "y" becomes "x\\", "x\\y\\"; the last
                // entry is the relative path.
                for (var i = 0; i < path.Count; i++)
                {
                    string o = path[i] + Path.DirectorySeparatorChar;
                    if (i == 0)
                    {
                        path[i] = o;
                    }
                    else
                    {
                        path[i] = path[i - 1] + o;
                    }
                    o = "";
                }

                // Throws when nothing follows the scanned folder's name in the path.
                DirectoryList.Add(path[path.Count - 1]);
                path.Clear();
                _directoryScan++;
            }
            var filePath = new List<string>();
            //add files with name path to only subdirectory with name.
            foreach (var s in fileDir)
            {
                FileInfo fileInfo = new FileInfo(s);
                _directorySize += fileInfo.Length;
                //scan string with '\\' and ':'.
                string dirOutPath = fileInfo.Directory.ToString();
                char[] dirSplit = { Path.DirectorySeparatorChar, ':' };
              //String split.
                string[] finalDir = dirOutPath.Split(dirSplit);
                //add string to container.
                foreach (var x in finalDir)
                {
                     filePath.Add(x);
                }
                var isBegin = true;
                foreach (var x in finalDir)
                {
                    if (isBegin)
                    {
                        if (x == end && finalDir.Length - filePath.Count == endIndex)
                        {
                            isBegin = false;
                            filePath.Remove(x);
                        }
                        else
                        {
                            filePath.Remove(x);
                        }
                    }

                }

                for (var i = 0; i < filePath.Count; i++)
                {
                    string o = filePath[i] + Path.DirectorySeparatorChar;
                    if (i == 0)
                    {
                        filePath[i] = o;
                    }
                    else
                    {
                        filePath[i] = filePath[i - 1] + o;
                    }
                    o = "";
                }

                // Files directly in the scanned folder leave filePath empty and get just their file
                // name.
                _fileList.Add((filePath.Count > 0 ? filePath[filePath.Count - 1] : "") + fileInfo.Name);
                filePath.Clear();
                _filesScan++;
            }
        }




        public void DeleteDirectory()
        {
            // Relative names are taken from the scanned folder; Combine with "" keeps other names as they are.
            FileList.ForEach(x => File.Delete(Path.Combine(_dir, x)));
            // Reversed so deeper folders are deleted before their parents; each folder must
            // already be empty, which the file deletions above are meant to ensure.
            DirectoryList.AsEnumerable().Reverse().ToList().ForEach(x=>Directory.Delete(Path.Combine(_dir, x)));
        }
    }
}
