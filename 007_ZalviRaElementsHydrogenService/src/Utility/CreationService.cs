using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;
using Common.Logging;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Utility
{
    /// <summary>
    /// Turns an image into an RPC content file: a preview first, then the .rpc container (a zip
    /// archive of the entries RPC reads, in its encodings) in the creation folder.
    /// </summary>
    public class CreationService : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CreationService));

        /// <summary>
        /// Returned by CreateRpcFromFiles when the view stopped being alive.
        /// </summary>
        public const string CANCELLED = "Cancelled";

        /// <summary>
        /// Previews fit in a square of this many pixels.
        /// </summary>
        private const int PREVIEW_SIZE = 128;

        /// <summary>
        /// Format version written to the entry "version"; it keeps the id as one entry.
        /// </summary>
        private const int RPC_VERSION = 8;

        public delegate void CreationProgressUpdatedHandler(int percentage);
        public event CreationProgressUpdatedHandler CreationProgressUpdated;

        /// <summary>
        /// One creation as the user sees it; clearing IsAlive cancels it.
        /// </summary>
        public class CreationView
        {
            public bool IsAlive { get; set; }
        }

        private string m_imageFile;
        private string m_previewImage;

        /// <summary>
        /// Creates the folder the previews and the new .rpc files are written to.
        /// </summary>
        public static void CreateDirectories()
        {
            Directory.CreateDirectory(WinUtil.Directory.LocalApplicationDataRPCCreation);
        }

        /// <summary>
        /// Writes a bitmap preview of the image, scaled to fit PREVIEW_SIZE, into the creation
        /// folder and returns its path. An unreadable image throws. The file is written through a
        /// stream, so it lands where File finds it under Mono's path mapping too.
        /// </summary>
        public static string CreatePreview(string imageFile)
        {
            string preview = WinUtil.Directory.LocalApplicationDataRPCCreation + Guid.NewGuid().ToString("N") + ".bmp";
            using (Image image = Image.FromFile(imageFile))
            {
                double scale = Math.Min(1.0, (double)PREVIEW_SIZE / Math.Max(image.Width, image.Height));
                using (Bitmap bitmap = new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale))))
                using (FileStream file = File.Create(preview))
                {
                    bitmap.Save(file, ImageFormat.Bmp);
                }
            }
            return preview;
        }

        /// <summary>
        /// Takes the image and its preview for the next CreateRpcFromFiles.
        /// </summary>
        public void BeginCreation(string imageFile, ref CreationView view, string previewImage)
        {
            m_imageFile = imageFile;
            m_previewImage = previewImage;
            OnCreationProgressUpdated(0);
        }

        /// <summary>
        /// Writes "[creation folder][content.Filename].rpc" from the image given to BeginCreation,
        /// with the content's title, description and height (inches), the category and the
        /// author's email, and a new id. Returns the file's path, or CANCELLED (leaving no file)
        /// when the view is no longer alive.
        /// </summary>
        public string CreateRpcFromFiles(string category, ref CreationView view, Accounts author, Contents content)
        {
            byte[] id = new byte[12];
            BitConverter.GetBytes(8).CopyTo(id, 0);
            Array.Copy(Guid.NewGuid().ToByteArray(), 0, id, 4, 8);

            var entries = new List<KeyValuePair<string, byte[]>>
            {
                new KeyValuePair<string, byte[]>("version", BitConverter.GetBytes(RPC_VERSION)),
                new KeyValuePair<string, byte[]>("metadata/id", id),
                new KeyValuePair<string, byte[]>("metadata/author", Encoding.ASCII.GetBytes(author.Email)),
                new KeyValuePair<string, byte[]>("metadata/categoryname", Encoding.ASCII.GetBytes(category)),
                new KeyValuePair<string, byte[]>("metadata/contentname", Encoding.ASCII.GetBytes(content.Title)),
                new KeyValuePair<string, byte[]>("metadata/description", Encoding.ASCII.GetBytes(content.Description ?? "")),
                new KeyValuePair<string, byte[]>("metadata/creationdate", Encoding.ASCII.GetBytes(DateTime.UtcNow.ToString("o"))),
                new KeyValuePair<string, byte[]>("object properties/height", BitConverter.GetBytes((double)content.Height)),
                new KeyValuePair<string, byte[]>("metadata/preview", File.ReadAllBytes(m_previewImage)),
                new KeyValuePair<string, byte[]>("images/" + Path.GetFileName(m_imageFile), File.ReadAllBytes(m_imageFile)),
            };

            string path = WinUtil.Directory.LocalApplicationDataRPCCreation + content.Filename + ".rpc";
            if (view.IsAlive)
            {
                using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
                {
                    for (int i = 0; i < entries.Count && view.IsAlive; i++)
                    {
                        using (Stream entry = zip.CreateEntry(entries[i].Key).Open())
                        {
                            entry.Write(entries[i].Value, 0, entries[i].Value.Length);
                        }
                        OnCreationProgressUpdated(100 * (i + 1) / entries.Count);
                    }
                }
                if (view.IsAlive)
                {
                    return path;
                }
                File.Delete(path);
            }
            log.Info("Creation cancelled: " + content.Title);
            return CANCELLED;
        }

        private void OnCreationProgressUpdated(int percentage)
        {
            CreationProgressUpdatedHandler handler = CreationProgressUpdated;
            if (handler != null)
            {
                handler(percentage);
            }
        }

        /// <summary>
        /// Lets go of the progress subscribers.
        /// </summary>
        public void Dispose()
        {
            CreationProgressUpdated = null;
        }
    }
}
