/*
 * Plain holder for one content record; every property is a settable auto-property with no logic
 * behind it.
 */
namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class DeprecatedContent
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string FileName { get; set; }
        public string Guid { get; set; }
        public string Sha1 { get; set; }
        public string RpcId { get; set; }
        public string CategoryName { get; set; }
    }
}
