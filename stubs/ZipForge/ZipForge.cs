// Stand-in for ComponentAce ZipForge: not the real library. It holds only the members the suite
// calls (ZipForge, ArchiveItem, the Archiver option enums) and hands the zip work on to DotNetZip:
// an opened archive is read into memory, every change is written back to the held file at once,
// entries are stored uncompressed and, with a Password, encrypted with zip's standard scheme.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ComponentAce.Compression.Archiver;
using Ionic.Zip;

namespace ComponentAce.Compression.Archiver
{
    /// <summary>
    /// Holds one open FileStream and a DotNetZip copy of its contents, and every add rewrites the
    /// whole file through Store and then reloads it. InMemory, CompressionMode, SpanningMode and
    /// most of Options are stored but never read in this stub. Entries are always stored without
    /// compression whatever CompressionLevel holds, unlike ZipForge, which compresses at the level
    /// set.
    /// </summary>
    public enum CompressionLevel { None }
    public enum OverwriteMode { Always }
    public enum StorePathMode { NoPath }
    public enum SpanningMode { None }

    /// <summary>Options the callers set; all of them describe the only behaviour written here.</summary>
    public class ArchiverOptions
    {
        public bool CreateDirs { get; set; }
        public OverwriteMode Overwrite { get; set; }
        public bool Recurse { get; set; }
        public bool ReplaceReadOnly { get; set; }
        public bool SetAttributes { get; set; }
        public StorePathMode StorePath { get; set; }
    }

    /// <summary>One entry found by FindFirst/FindNext.</summary>
    public class ArchiveItem
    {
        public string FileName = "";
        public DateTime LastWriteTime;
        internal int index = -1;
        internal string mask;
    }
}

namespace ComponentAce.Compression.ZipForge
{
    public class ZipForge : IDisposable
    {
        private const string BadPassword = "Incorrect password is specified for the encrypted archive.";
        // Latin-1 maps every byte to one char and back, so strings carry the stored bytes as they are.
        private static readonly Encoding TextEnc = Encoding.GetEncoding(28591);

        private FileStream stream;
        private ZipFile archive;
        private bool writable;

        public string FileName { get; set; }
        public string BaseDir { get; set; }
        public string Password { get; set; }
        public bool InMemory { get; set; }
        public CompressionLevel CompressionLevel { get; set; }
        public int CompressionMode { get; set; }
        public SpanningMode SpanningMode { get; set; }
        public ArchiverOptions Options { get; } = new ArchiverOptions();

        /// <summary>Size in bytes of the archive file.</summary>
        public long Size
        {
            get { return stream != null ? stream.Length : new FileInfo(FileName).Length; }
        }

        public void OpenArchive(FileMode mode)
        {
            OpenArchive(mode, FileAccess.ReadWrite, FileShare.None);
        }

        public void OpenArchive(FileMode mode, FileAccess access, FileShare share)
        {
            CloseArchive();
            stream = new FileStream(FileName, mode, access, share);
            writable = access != FileAccess.Read;
            try
            {
                if (stream.Length > 0)
                    Load(ReadAll());
                else
                {
                    archive = new ZipFile();
                    if (writable)
                        Store();
                }
            }
            catch
            {
                CloseArchive();
                throw;
            }
        }

        public void CloseArchive()
        {
            if (archive != null)
                archive.Dispose();
            archive = null;
            if (stream != null)
                stream.Dispose();
            stream = null;
        }

        public bool FindFirst(string mask, ref ArchiveItem item)
        {
            item.mask = mask;
            item.index = -1;
            return FindNext(ref item);
        }

        public bool FindNext(ref ArchiveItem item)
        {
            Regex re = MaskRegex(item.mask);
            List<ZipEntry> entries = Entries();
            for (int i = item.index + 1; i < entries.Count; i++)
            {
                if (!re.IsMatch(Path.GetFileName(entries[i].FileName)) && !re.IsMatch(entries[i].FileName))
                    continue;
                item.index = i;
                item.FileName = entries[i].FileName;
                item.LastWriteTime = entries[i].LastModified;
                return true;
            }
            item.index = entries.Count;
            return false;
        }

        public void ExtractToString(string fileName, out string text)
        {
            text = TextEnc.GetString(Extract(Find(fileName)));
        }

        public void ExtractToBuffer(string fileName, byte[] buffer, int count)
        {
            byte[] data = Extract(Find(fileName));
            Array.Copy(data, buffer, Math.Min(Math.Min(count, buffer.Length), data.Length));
        }

        /// <summary>Writes the entries matching the mask into BaseDir, by file name only.</summary>
        public void ExtractFiles(string mask)
        {
            Regex re = MaskRegex(mask);
            foreach (ZipEntry e in Entries())
            {
                string name = Path.GetFileName(e.FileName);
                if (!re.IsMatch(name))
                    continue;
                string target = Path.Combine(string.IsNullOrEmpty(BaseDir) ? "." : BaseDir, name);
                if (Options.ReplaceReadOnly && File.Exists(target))
                    File.SetAttributes(target, FileAttributes.Normal);
                File.WriteAllBytes(target, Extract(e));
            }
        }

        /// <summary>Adds (or replaces) the files in BaseDir matching the mask, stored by file name only.</summary>
        public void AddFiles(string mask)
        {
            string dir = Path.GetDirectoryName(mask);
            string folder = string.IsNullOrEmpty(dir) ? (string.IsNullOrEmpty(BaseDir) ? "." : BaseDir) : Path.Combine(BaseDir ?? "", dir);
            Regex re = MaskRegex(Path.GetFileName(mask));
            Writable();
            foreach (string f in Directory.GetFiles(folder))
                if (re.IsMatch(Path.GetFileName(f)))
                    Put(Path.GetFileName(f), File.ReadAllBytes(f));
            Store();
        }

        public void AddFromString(string fileName, string text)
        {
            Writable();
            Put(fileName, TextEnc.GetBytes(text ?? ""));
            Store();
        }

        public void Dispose()
        {
            CloseArchive();
        }

        // ---- hand-on to DotNetZip ----

        private List<ZipEntry> Entries()
        {
            if (archive == null)
                throw new InvalidOperationException("The archive is not open.");
            List<ZipEntry> list = new List<ZipEntry>();
            foreach (ZipEntry e in archive.Entries)
                if (!e.IsDirectory)
                    list.Add(e);
            return list;
        }

        private ZipEntry Find(string fileName)
        {
            foreach (ZipEntry e in Entries())
                if (string.Equals(e.FileName, fileName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(e.FileName), fileName, StringComparison.OrdinalIgnoreCase))
                    return e;
            throw new FileNotFoundException("File not found in the archive: " + fileName);
        }

        private byte[] Extract(ZipEntry e)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    if (e.UsesEncryption)
                        e.ExtractWithPassword(ms, Password ?? "");
                    else
                        e.Extract(ms);
                }
                catch (BadPasswordException ex)
                {
                    throw new Exception(BadPassword, ex);
                }
                return ms.ToArray();
            }
        }

        private void Put(string name, byte[] data)
        {
            ZipEntry old = null;
            foreach (ZipEntry e in archive.Entries)
                if (string.Equals(e.FileName, name, StringComparison.OrdinalIgnoreCase))
                    old = e;
            if (old != null)
                archive.RemoveEntry(old);
            archive.CompressionLevel = Ionic.Zlib.CompressionLevel.None;
            archive.Password = string.IsNullOrEmpty(Password) ? null : Password;
            archive.AddEntry(name, data);
        }

        private void Writable()
        {
            Entries();
            if (!writable)
                throw new IOException("The archive is open for reading only.");
        }

        /// <summary>Writes the archive back into the held file and reads it in again.</summary>
        private void Store()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                archive.Save(ms);
                byte[] data = ms.ToArray();
                stream.SetLength(0);
                stream.Write(data, 0, data.Length);
                stream.Flush();
                archive.Dispose();
                Load(data);
            }
        }

        private void Load(byte[] data)
        {
            archive = ZipFile.Read(new MemoryStream(data));
        }

        private byte[] ReadAll()
        {
            byte[] data = new byte[stream.Length];
            stream.Position = 0;
            int n = 0;
            while (n < data.Length)
                n += stream.Read(data, n, data.Length - n);
            return data;
        }

        private static Regex MaskRegex(string mask)
        {
            string p = Regex.Escape(mask ?? "*").Replace(@"\*", ".*").Replace(@"\?", ".");
            return new Regex("^" + p + "$", RegexOptions.IgnoreCase);
        }
    }
}
