using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace Validation
{
    /// <summary>
    /// Reads the packaged task content: a base archive and its update archive (both ZIP; either may
    /// be missing), an entry in the update archive replacing the same entry of the base one. With a
    /// key and IV, entries are stored encrypted (RijndaelHelper) and are decrypted on request.
    /// </summary>
    public class ArchiveReader : IDisposable
    {
        private readonly List<ZipArchive> archives = new List<ZipArchive>();
        private readonly Dictionary<Guid, ZipArchiveEntry> found = new Dictionary<Guid, ZipArchiveEntry>();
        private readonly string key;
        private readonly string iv;

        public ArchiveReader(string basePath, string updatePath, string key = null, string iv = null)
        {
            this.key = key;
            this.iv = iv;
            // The update archive is searched first.
            foreach (string path in new string[] { updatePath, basePath })
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    this.archives.Add(ZipFile.OpenRead(path));
                }
            }
        }

        /// <summary>
        /// Finds the entry by its path inside the archive (either separator) and gives the id the
        /// other calls take.
        /// </summary>
        public bool TryFindEntry(string name, ref Guid id)
        {
            string wanted = Normalize(name);
            for (int i = 0; i < this.archives.Count; i++)
            {
                foreach (ZipArchiveEntry entry in this.archives[i].Entries)
                {
                    if (Normalize(entry.FullName) == wanted)
                    {
                        using (MD5 md5 = MD5.Create())
                        {
                            id = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(i.ToString() + "|" + entry.FullName)));
                        }
                        this.found[id] = entry;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The entry's bytes, decrypted when decrypt is set and the reader has a key; empty when the
        /// id was not found by TryFindEntry.
        /// </summary>
        public byte[] ReadEntry(string name, Guid id, bool decrypt)
        {
            ZipArchiveEntry entry;
            if (!this.found.TryGetValue(id, out entry))
            {
                return new byte[0];
            }
            byte[] data;
            using (Stream stream = entry.Open())
            using (MemoryStream copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                data = copy.ToArray();
            }
            if (decrypt && this.key != null)
            {
                data = RijndaelHelper.Decrypt(data, this.key, this.iv ?? "");
            }
            return data;
        }

        /// <summary>
        /// Writes the entry to targetPath; false when it was not found or cannot be written.
        /// </summary>
        public bool ExtractEntry(string name, Guid id, string targetPath)
        {
            try
            {
                byte[] data = this.ReadEntry(name, id, true);
                if (!this.found.ContainsKey(id))
                {
                    return false;
                }
                File.WriteAllBytes(targetPath, data);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            foreach (ZipArchive archive in this.archives)
            {
                archive.Dispose();
            }
            this.archives.Clear();
            this.found.Clear();
        }

        private static string Normalize(string name)
        {
            return name.Replace('\\', '/').TrimStart('/').ToLowerInvariant();
        }
    }
}
