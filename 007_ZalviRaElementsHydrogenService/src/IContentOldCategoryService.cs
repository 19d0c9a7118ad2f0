/*
 * Declares the same lookup, list, create, update and delete operations for ContentOldCategory
 * records, with lookup by name string or by int.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IContentOldCategoryService {
    ContentOldCategory GetContentOldCategoryByName(string ContentOldCategory);

    IList<ContentOldCategory> GetAll();

    ContentOldCategory Get(int i);

    int Create(ContentOldCategory category);

    void Update(ContentOldCategory category);

    void Delete(ContentOldCategory category);
  }
}
