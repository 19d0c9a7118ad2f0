/*
 * Records one content download: the user id, the report id, and the content's guid and title.
 */
namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class ReportDmpDownload
    {
        public virtual int Id {get; set;}
        public virtual int UserId {get; set;}
        public virtual int ReportId {get; set;}
        public virtual string ContentGuid {get; set;}
		public virtual string ContentTitle { get; set; }
    }
}
