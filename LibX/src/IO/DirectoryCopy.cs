using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace LibX.IO
{
    /// <summary>
    /// The whole copy runs in the constructor; the counters can be read afterwards.
    /// </summary>
    public class DirectoryCopy
    {
        // count number of directories
        private int _directoryCount;
        public int DirectoryCount => _directoryCount;

        // count number of files
        private int _filesCount;
        public int FilesCount => _filesCount;

        // progression counter
        private int _filesCopy;
        private int _directoryCopy;

        /// <summary>
        /// Returns percentages as {directories, files}; with 4 of 8 directories and 3 of 12 files
        /// done it gives {50, 25}; zero counts give 0 instead of dividing by zero.
        /// </summary>
        public int[] DirectoryCopyProgress {
            get
            {
                if (_directoryCount == 0 & _filesCount == 0)
                {
                    return new int[2]{0, 0};
                }
                else if (_directoryCount != 0 & _filesCount == 0 )
                {
                    return new int[2] { _directoryCopy * 100 / _directoryCount, 0 };
                }
                else
                {
                    return new int[2] {
                        (_directoryCount == 0 ? 0 : _directoryCopy * 100 / _directoryCount),
                        (_filesCopy * 100 / _filesCount) };
                }
            }
        }

        public DirectoryCopy(string dir, string destDir, bool replace = false, bool copyRootDirectory = true, string[] exceptions = null)
        {
            // Create the destination directory if it doesn't exist.
            if (!Directory.Exists(destDir))
            {
                // Created up front so files directly in the source root have a target.
                Directory.CreateDirectory(destDir);
            }

            // Get the information about the directories
            DirectoryInfo info = new DirectoryInfo(dir);

            // Gets directories path
            string[] directories = Directory.GetDirectories(dir, "*", SearchOption.AllDirectories);

            // Width the number of the directories 
            _directoryCount = directories.Length;

            // Gets files path
            string[] files = Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories);

            // Width the number of the files
            _filesCount = files.Length;

            // For directories
            List<string> newArray = new List<string>();

            // The equalized directory path.
            string rootPath = info.Name;

            // Index of the source folder's own segment in a split path, so that an ancestor of the
            // same name is not taken for it.
            int rootIndex = info.FullName.TrimEnd(Path.DirectorySeparatorChar).Split(new char[2]{Path.DirectorySeparatorChar, ':'}).Length - 1;

            // Analisa todo tipo de diretorio na pasta selecionada.
            foreach (string directory in directories)
            {
                // Gets full directory path
                string currentDirectory = Path.GetFullPath(directory);

                // Split the elements.
                string[] dirParseString = currentDirectory.Split(new char[2]{Path.DirectorySeparatorChar, ':'});

                // Pass all itens in the path to a new array.
                foreach (string word in dirParseString) {
                    newArray.Add(word);
                }

                // Segments are removed until the source folder's own one, the one at rootIndex; that
                // segment stays only when copyRootDirectory is true.
                bool isBegin = true;
                
                // Arrange path of all the directories.
                foreach (string word in dirParseString)
                {
                    if (isBegin) {
                        // Each segment before it was removed, so its index is the count removed.
                        bool isRoot = word == rootPath && dirParseString.Length - newArray.Count == rootIndex;
                        if (isRoot & copyRootDirectory == true) {
                            isBegin = false;
                        } else if (isRoot && copyRootDirectory == false) {
                            isBegin = false;
                            // Every segment before it is gone, so Remove takes this one.
                            newArray.Remove(word);
                        } else {
                            newArray.Remove(word);
                        }
                    }
                }

                // The independent path that the follows.
                for (int i = 0; i < newArray.Count; i++) {
                    // Each entry becomes the running prefix, so "a","b" turns into "a\" and
                    // "a\b\", and each level is created under destDir.
                    string path = newArray[i] + Path.DirectorySeparatorChar;

                    if (i == 0) {
                        newArray[i] = path;
                    } else {
                        newArray[i] = newArray[i-1] + path;
                    }
                    // Create the directory
                    Directory.CreateDirectory(destDir + Path.DirectorySeparatorChar + newArray[i]);
                    path = "";
                }
                // Cleared so the next directory starts from an empty list.
                newArray.Clear();
                this._directoryCopy++;
            }

            // Lista para salvar os diretorios.
            List<string> backNewArray = new List<string>();

            // Analisa todo tipo de arquivo na pasta selecionada.
            foreach(string file in files) {
                FileInfo fileInfo = new FileInfo(file);

                // Gets files directory.
                string currentDirectory = fileInfo.Directory.ToString();

                // Split the itens by char. 
                string[] dirParseString = currentDirectory.Split(new char[2] { Path.DirectorySeparatorChar, ':' });

                // Pass All splited String to the List
                foreach (string word in dirParseString)
                {
                    backNewArray.Add(word);
                }
                
                bool isBegin = true;

                // Arrange path of all the directories.
                foreach (string word in dirParseString)
                {
                    if (isBegin) {
                        bool isRoot = word == rootPath && dirParseString.Length - backNewArray.Count == rootIndex;
                        if (isRoot & copyRootDirectory == true) {
                            isBegin = false;
                        } else if (isRoot && copyRootDirectory == false) {
                            isBegin = false;
                            backNewArray.Remove(word);
                        } else {
                            backNewArray.Remove(word);
                        }
                    }
                }

                // Base path of the destination.
                string fileDestination = "";
                if (destDir.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                    fileDestination = destDir;
                } else {
                    fileDestination = destDir+Path.DirectorySeparatorChar;
                }

                // Build the relative path of the intermediate directories.
                for (int i = 0; i < backNewArray.Count; i++) {
                    string path = backNewArray[i] + Path.DirectorySeparatorChar;

                    if (i == 0) {
                        backNewArray[i] = path;
                    } else {
                        backNewArray[i] = backNewArray[i-1] + path;
                    }
                    path = "";
                }

                // An empty list means the file sits in the root and is skipped with
                // copyRootDirectory false, so it lands straight in destDir.
                if(backNewArray.Count != 0) {
                    fileDestination += backNewArray[backNewArray.Count - 1];
                }

                // Validation if the Directories still not exists and so create.
                if(!Directory.Exists(fileDestination)) {
                    Directory.CreateDirectory(fileDestination);
                }

                // Analisar se o tipo de arquivo não é um exceção do que copiar.
                if(exceptions == null || !exceptions.Contains(fileInfo.Extension))
                {
                    // Without replace an existing target makes CopyTo throw and stops the whole
                    // copy.
                    if (File.Exists(fileDestination + fileInfo.Name) && replace == true) {
                        File.Delete(fileDestination + fileInfo.Name);
                        fileInfo.CopyTo(fileDestination + fileInfo.Name);
                    } else {
                        fileInfo.CopyTo(fileDestination + fileInfo.Name);
                    }
                }
                backNewArray.Clear();
                // Counted even when the extension is excluded, so progress still reaches 100.
                this._filesCopy++;
            }
        }
    }
}
