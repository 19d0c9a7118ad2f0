/*
 * Declares list, get by int, create, update and delete for Projects. Create returns an int.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IProjectService {
    IList<Projects> GetAll();

    Projects Get(int i);

    int Create(Projects project);

    void Update(Projects project);

    void Delete(Projects project);
  }
}
