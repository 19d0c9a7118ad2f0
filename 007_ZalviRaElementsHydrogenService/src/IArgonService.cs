using ZalviRa.Elements.Hydrogen.Domain;
using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  /// <summary>
  /// Interface that contains method calls used by Argon to connect to all services.
  /// </summary>
  public interface IArgonService {
    /// <summary>
    /// Argon works through this single contract instead of the separate content, account and
    /// channel services.
    /// </summary>
    void Update(Contents content);

    void BatchUpdate(IList<Contents> contents);

    /// <summary>
    /// Overloads BatchUpdate for channels; a plain list argument picks the overload by element
    /// type.
    /// </summary>
    void BatchUpdate(IList<Channel> channel);

    /// <summary>
    /// Get a piece of content by guid/identifier
    /// </summary>
    /// <param name="contentGuid"></param>
    /// <returns></returns>
    Contents GetContentByGuid(String contentGuid);

    /// <summary>
    /// Returns content changed after the given date, which lets Argon fetch only what is new.
    /// </summary>
    IList<Contents> GetRecentContent(DateTime sinceThisDate);

    Accounts GetAccountByEmail(string email);

    Accounts GetAccountByMothershipId(int mothershipId);

    void Update(Accounts account);

    ContentTag GetContentTag(string tag);

    Channel GetChannel(string name);

    Channel GetChannelByGuid(string guid);

    void Update(Channel channel);

    void Save(Accounts account);

    /// <summary>
    /// Returns only guids, not full content, to keep channel listings light.
    /// </summary>
    IList<String> GetContentGuidsForChannel(Channel channel);
  }
}
