/*
 * Links one account to one project as a row of its own, keyed by Id.
 */
namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class AccountsToProjects
    {
        public virtual int Id { get; set; }
        public virtual Accounts Account { get; set; }
        public virtual Projects Project { get; set; }

    }
}
