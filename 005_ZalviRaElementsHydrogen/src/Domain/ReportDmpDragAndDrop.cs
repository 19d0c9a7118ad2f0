/*
 * Records one drag-and-drop of content: the user id, report id, content guid and title, and the
 * guid of the application involved.
 */
namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class ReportDmpDragAndDrop
    {
        public virtual int Id {get; set;}
        public virtual int UserId {get; set;}
        public virtual int ReportId {get; set;}
        public virtual string ContentGuid {get; set;}
        public virtual string ContentTitle { get; set; }
        public virtual string ApplicationGuid {get; set;}
    }
}
