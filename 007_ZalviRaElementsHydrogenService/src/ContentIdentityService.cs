using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    /// <summary>
    /// Identifies content by hashes of its files. A hash value is uppercase hex without dashes,
    /// the form ContentService keeps Sha1 in.
    /// </summary>
    public class ContentIdentityService : Service<ContentIdentity, int>, IContentIdentityService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ContentIdentityService));

        public IContentIdentityDao ContentIdentityDao
        {
            get { return Dao as IContentIdentityDao; }
            set { Dao = value; }
        }

        public IIdentityTypeDao IdentityTypeDao { get; set; }
        public IIdentitySourceDao IdentitySourceDao { get; set; }
        public IIdentityHashMethodDao IdentityHashMethodDao { get; set; }

        public ContentIdentity FindIdentity(Contents content, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethod)
        {
            return content.ContentIdentities.FirstOrDefault(x => x.IdentityType != null
                && x.IdentityType.IdentitySource.Id == idSourceType && x.IdentityType.IdentityHashMethod.Id == idHashMethod);
        }

        [Transaction(ReadOnly = true)]
        public Contents FindContent(string value, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethod)
        {
            return ContentIdentityDao.Find(value, idSourceType, idHashMethod);
        }

        [Transaction(ReadOnly = true)]
        public Contents FindContent(byte[] buffer, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            return FindContent(buffer, 0, buffer.Length, idSourceType, idHashMethodType);
        }

        [Transaction(ReadOnly = true)]
        public Contents FindContent(Stream stream, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            return FindContent(ToHex(CreateHashAlgorithm(idHashMethodType).ComputeHash(stream)), idSourceType, idHashMethodType);
        }

        [Transaction(ReadOnly = true)]
        public Contents FindContent(byte[] buffer, int offset, int count, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            return FindContent(ToHex(CreateHashAlgorithm(idHashMethodType).ComputeHash(buffer, offset, count)), idSourceType, idHashMethodType);
        }

        [Transaction(ReadOnly = true)]
        public Contents FindContent(FileInfo fileInfo, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            using (FileStream fs = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return FindContent(fs, idSourceType, idHashMethodType);
            }
        }

        [Transaction]
        public void ComputeHash(Contents content, byte[] buffer, int offset, int count, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            SetIdentity(content, ToHex(CreateHashAlgorithm(idHashMethodType).ComputeHash(buffer, offset, count)), idSourceType, idHashMethodType);
        }

        [Transaction]
        public void ComputeHash(Contents content, byte[] buffer, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            ComputeHash(content, buffer, 0, buffer.Length, idSourceType, idHashMethodType);
        }

        /// <summary>
        /// The stream is read under its own lock, as a hash of the whole file.
        /// </summary>
        [Transaction]
        public void ComputeHash(Contents content, FileStream fs, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            lock (fs)
            {
                ComputeHash(content, fs, IdentitySource.SourceType.File, idHashMethodType);
            }
        }

        [Transaction]
        public void ComputeHash(Contents content, Stream s, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            SetIdentity(content, ToHex(CreateHashAlgorithm(idHashMethodType).ComputeHash(s)), idSourceType, idHashMethodType);
        }

        [Transaction]
        public void ComputeHash(Contents content, FileInfo fileInfo, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            using (FileStream fs = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                ComputeHash(content, fs, idSourceType, idHashMethodType);
            }
        }

        [Transaction]
        public void ComputeHash(Contents content, ContentIdentity contentIdentity, FileInfo fileInfo, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            using (FileStream fs = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                contentIdentity.Value = ToHex(CreateHashAlgorithm(idHashMethodType).ComputeHash(fs));
            }
            contentIdentity.IdentityType = GetIdentityType(idSourceType, idHashMethodType);
            contentIdentity.Content = content;
        }

        public List<ContentIdentity> GetNewContentIdentities(List<ContentIdentity> incomingIdentities, List<ContentIdentity> masterIdentities)
        {
            return incomingIdentities.Where(x => !masterIdentities.Contains(x)).ToList();
        }

        /// <summary>
        /// Identities of toBeMerged that master lacks are added to master, with their type taken
        /// from the local identity types.
        /// </summary>
        [Transaction]
        public ICollection<ContentIdentity> MergeContentIdentities(ICollection<ContentIdentity> master, ICollection<ContentIdentity> toBeMerged)
        {
            foreach (ContentIdentity incoming in toBeMerged)
            {
                if (!master.Contains(incoming))
                {
                    incoming.IdentityType = GetIdentityType(incoming.IdentityType.IdentitySource.Id, incoming.IdentityType.IdentityHashMethod.Id);
                    master.Add(incoming);
                }
            }
            return master;
        }

        /// <summary>
        /// Stores the value in the content's identity of this type, adding the identity when the
        /// content has none yet.
        /// </summary>
        private void SetIdentity(Contents content, string value, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            ContentIdentity identity = FindIdentity(content, idSourceType, idHashMethodType);
            if (identity == null)
            {
                identity = new ContentIdentity();
                identity.IdentityType = GetIdentityType(idSourceType, idHashMethodType);
                identity.Content = content;
                content.ContentIdentities.Add(identity);
            }
            identity.Value = value;
        }

        /// <summary>
        /// The stored type for a source and hash method; on first use the type, and its source and
        /// hash method rows when missing, are created.
        /// </summary>
        private IdentityType GetIdentityType(IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
        {
            IdentityType identityType = IdentityTypeDao.GetIdentityType(idSourceType, idHashMethodType);
            if (identityType != null)
                return identityType;

            IdentitySource source = IdentitySourceDao.Get((int)idSourceType);
            if (source == null)
            {
                source = new IdentitySource { Id = idSourceType, Source = idSourceType.ToString() };
                IdentitySourceDao.Save(source);
            }
            IdentityHashMethod hashMethod = IdentityHashMethodDao.Get((int)idHashMethodType);
            if (hashMethod == null)
            {
                hashMethod = new IdentityHashMethod { Id = idHashMethodType, HashMethod = idHashMethodType.ToString() };
                IdentityHashMethodDao.Save(hashMethod);
            }
            identityType = new IdentityType { IdentitySource = source, IdentityHashMethod = hashMethod };
            IdentityTypeDao.Save(identityType);
            log.Debug("Created identity type " + idSourceType + "/" + idHashMethodType);
            return identityType;
        }

        private static HashAlgorithm CreateHashAlgorithm(IdentityHashMethod.HashMethodType idHashMethodType)
        {
            if (idHashMethodType == IdentityHashMethod.HashMethodType.MD5)
                return MD5.Create();
            return SHA256.Create();
        }

        private static string ToHex(byte[] hash)
        {
            return BitConverter.ToString(hash).Replace("-", "");
        }
    }
}
