/*
 * Pairs a content id with its tag strings. Tags starts null, so a list must be assigned before
 * anything is added to it.
 */
using System.Collections.Generic;

using System.Xml.Serialization;

namespace ZalviRa.Elements.Hydrogen.Domain.Lite
{
    public class Content_Tags
    {
        #region Constructors

        public Content_Tags() { }

        #endregion

        #region Members

        public virtual int ContentId { get; set; }
        public virtual List<string> Tags { get; set; }

        #endregion
    }
}
