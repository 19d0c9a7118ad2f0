/*
 * Declares a contract, built on the shared IService base keyed by int, for finding content by
 * identity and computing identity hashes. Each lookup and hash call pairs its input with an
 * IdentitySource.SourceType and an IdentityHashMethod.HashMethodType, so the caller picks both on
 * every call. FindContent overloads accept a string, a whole byte array, an array slice, a stream
 * or a file. ComputeHash overloads take the same kinds of input and return nothing. Two list
 * helpers compare or merge identity collections against a master set.
 */
using System.Collections.Generic;
using System.IO;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IContentIdentityService : IService<ContentIdentity, int> {
    ContentIdentity FindIdentity(Contents content, IdentitySource.SourceType idSourceType,
      IdentityHashMethod.HashMethodType idHashMethod);

    Contents FindContent(string value, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethod);

    Contents FindContent(byte[] buffer, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType);

    Contents FindContent(Stream stream, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType);

    /// <summary>
    /// The offset and count pair has the shape .NET uses to mark a slice of an array.
    /// </summary>
    Contents FindContent(byte[] buffer, int offset, int count, IdentitySource.SourceType idSourceType,
      IdentityHashMethod.HashMethodType idHashMethodType);

    Contents FindContent(FileInfo fileInfo, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType);

    void ComputeHash(Contents content, byte[] buffer, int offset, int count, IdentitySource.SourceType idSourceType,
      IdentityHashMethod.HashMethodType idHashMethodType);

    void ComputeHash(Contents content, byte[] buffer, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType);

    /// <summary>
    /// A thread-safe function to compute a hash from a file.
    /// </summary>
    /// <param name="content"></param>
    /// <param name="fs"></param>
    /// <param name="idHashMethodType"></param>
    void ComputeHash(Contents content, FileStream fs,
      IdentityHashMethod.HashMethodType idHashMethodType);

    /// <summary>
    /// Unlike the FileStream overload above, this Stream overload also takes a source type.
    /// </summary>
    void ComputeHash(Contents content, Stream s, IdentitySource.SourceType idSourceType,
      IdentityHashMethod.HashMethodType idHashMethodType);

    void ComputeHash(Contents content, FileInfo fileInfo, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType);

    void ComputeHash(Contents content, ContentIdentity contentIdentity, FileInfo fileInfo,
      IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType);

    List<ContentIdentity> GetNewContentIdentities(List<ContentIdentity> incomingIdentities,
      List<ContentIdentity> masterIdentities);

    ICollection<ContentIdentity> MergeContentIdentities(ICollection<ContentIdentity> master,
      ICollection<ContentIdentity> toBeMerged);
  }
}
