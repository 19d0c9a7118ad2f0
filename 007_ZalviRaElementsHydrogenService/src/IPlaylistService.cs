/*
 * Declares get by int, list, create, update and delete for Playlists. Create returns an int.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IPlaylistService {
    Playlists Get(int i);

    IList<Playlists> GetAll();

    int Create(Playlists playlist);

    void Update(Playlists playlist);

    void Delete(Playlists playlist);
  }
}
