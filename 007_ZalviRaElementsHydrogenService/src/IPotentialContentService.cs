/*
 * Declares operations for PotentialContent records: lookup by name string or int, a full list, and
 * create, update and delete.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IPotentialContentService {
    PotentialContent GetByName(string name);

    IList<PotentialContent> GetAll();

    PotentialContent Get(int i);

    int Create(PotentialContent content);

    void Update(PotentialContent content);

    void Delete(PotentialContent content);
  }
}
