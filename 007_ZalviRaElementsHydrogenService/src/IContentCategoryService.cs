/*
 * Declares storage operations for ContentCategory records: lookup by name string or by int, a full
 * list, and create, update and delete.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IContentCategoryService {
    ContentCategory GetContentCategoryByName(string ContentCategory);

    IList<ContentCategory> GetAll();

    ContentCategory Get(int i);

    int Create(ContentCategory category);

    void Update(ContentCategory category);

    void Delete(ContentCategory category);
  }
}
