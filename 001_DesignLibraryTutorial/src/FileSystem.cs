/*
 * Wraps file access under the user's documents folder: listing files, reading their creation
 * times, deleting saves with their backups and copying bundled roster data into a Roster
 * subfolder. Every path argument is appended to the base folder as raw text, so it must start with
 * a separator, as in "/Roster".
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial
{
    public class FileSystem
    {
        private string Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

        public FileSystem()
        {

        }

        public void GetInternalFiles()
        {
        }
        /// <summary>
        /// Closes both streams after the copy, so callers cannot reuse either one.
        /// </summary>
        public void CopyFile(Stream input, Stream output)
        {
            input.CopyTo(output);
            output.Close();
            input.Close();
        }

        public void CopyRoster()
        {
            Stream input = League.FileLoad.LoadRoster();
            // File.Create overwrites an existing file and throws if the Roster folder does not
            // exist yet.
            Stream output = File.Create(Path + "/Roster/" + League.RosterVersion + ".txt");
            CopyFile(input, output);
            input = League.FileLoad.LoadOriginalPicks();
            output = File.Create(Path + "/Roster/picks.txt");
            CopyFile(input, output);
            input = League.FileLoad.LoadOriginalRookies();
            output = File.Create(Path + "/Roster/rookie.txt");
            CopyFile(input, output);
        }

        public string[] GetFiles(string path)
        {
            return Directory.GetFiles(Path + path);
        }

        public DateTime[] GetFilesLastModify(string path)
        {
            var array = Directory.GetFiles(Path + path);
            var format = new List<string>();
            for (int i = 0; i < array.Length; i++)
            {
                // Skips backup files, so whenever backups are present, index i of the result
                // matches the filtered list and not the GetFiles array.
                if (!array[i].Contains(".hlmbk"))
                {
                    format.Add(array[i]);
                }
            }
            var result = new DateTime[format.Count];
            for (int i = 0; i < format.Count; i++)
            {
                FileInfo info = new FileInfo(format[i]);      
                // Reports the creation time, not the last write time.
                result[i] = info.CreationTime;
            }
            return result;
        }
        public void Delete(string file)
        {
            // A backup is the same path with "bk" appended, so deleting "a.hlm" also removes
            // "a.hlmbk" if it exists.
            File.Delete(file);
            //if backup exist, delete backup
            if (File.Exists(file + "bk"))
            {
                File.Delete(file + "bk");
            }
        }

        public string GetPath(string fileOrDirectory)
        {
            return Path + fileOrDirectory;
        }
        public string GetPath()
        {
            return Path;
        }
        public bool Exist(string file)
        {
            return File.Exists(Path + file);
        }
    }
}
