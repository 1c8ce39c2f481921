/*
 * Plain holder for a file's name, full name, extension and last write time.
 */
using System;

namespace SolWin
{
    public class FileData
    {
        public String Name;
        public String FullName;
        public String Extension;
        public DateTime LastWriteTime;
    }
}
