/*
 * Link row joining a project to a contributing account. Role is a bare integer whose values are
 * not defined in this type.
 */
using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class ProjectsToContributors
    {
        #region Constructors

        public ProjectsToContributors() { }

        #endregion

        #region Members

        public virtual int Id { get; set; }
        public virtual Projects Project { get; set; }
        public virtual Accounts Contributor { get; set; }
        public virtual int Role { get; set; }

        #endregion
    }
}
