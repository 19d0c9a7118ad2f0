/*
 * Declares operations for ContentType records: lookup by name string or int, a full list, and
 * create, update and delete.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IContentTypeService {
    ContentType GetContentTypeByName(string contentType);

    IList<ContentType> GetAll();

    ContentType Get(int i);

    int Create(ContentType type);

    void Update(ContentType type);

    void Delete(ContentType type);
  }
}
