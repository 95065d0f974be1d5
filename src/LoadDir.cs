/*
 * Loader backed by a directory. Scanning registers every .txt file in the directory named Name as
 * a LoadFile keyed by its file name, then loads it. IsFileExist checks whether Name joined with a
 * given file name exists on disk.
 */
using UnityEngine;

public class LoadDir : LoadDirB {

    public LoadDir(string _name)
        : base(_name)
    {

    }
    public override void loadReses()
    {
        base.loadReses();
        // A missing directory adds no files and raises no error.
        if (System.IO.Directory.Exists(Name))
        {

            System.IO.DirectoryInfo faDir = new System.IO.DirectoryInfo(Name);
            string[] files = System.IO.Directory.GetFiles(Name, "*.txt");
            for (int i = 0; i < files.Length; i++)
            {
                System.IO.FileInfo info = new System.IO.FileInfo(files[i]);
                LoadFileB fileb = new LoadFile();
                fileb.Initional(this);
                fileb.Name = info.Name;
                // The indexer replaces any entry already stored under the same file name.
                loadfs[info.Name] = fileb;
                fileb.loadReses();
            }
        }

    }
    public override bool IsFileExist(string _name)
    {
        string path =  System.IO.Path.Combine(Name, _name);
        Debug.Log(path);
        return System.IO.File.Exists(path);
    }
}
