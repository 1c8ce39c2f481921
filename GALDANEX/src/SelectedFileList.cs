using System.IO;

namespace GALDANEX
{
    /// <summary>
    /// One transcript text file chosen for processing. FileName is the name without its extension,
    /// which is the TIN the pages' account numbers are checked against.
    /// </summary>
    public class SelectedFileList
    {
        public SelectedFileList(string filePath)
        {
            FilePath = filePath;
            FileName = Path.GetFileNameWithoutExtension(filePath);
        }

        public string FilePath { get; private set; }
        public string FileName { get; private set; }
    }
}
