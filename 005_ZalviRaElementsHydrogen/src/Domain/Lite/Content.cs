using System;
using System.Linq;

namespace ZalviRa.Elements.Hydrogen.Domain.Lite
{
    /***
     * A Lite version of Hydrogen.Domain.Contents used to return Contents based
     * on Queries which didn't ask for GlobalLocation and Description nhibernate maps.
     * A primary usage is for Non authenticated users to retrieve Contents from HWC.
     * 
     * */
    public class Content
    {
        public virtual int Id { get; set; }
        public virtual string Title { get; set; }
        public virtual string Guid { get; set; }
        public virtual string IdString { get; set; }
        public virtual int Author { get; set; }
        public virtual bool IsHidden { get; set; }

        public Content() { }

        /// <summary>
        /// contents.Author must not be null, and only its Id is kept. RpcId is stored here as
        /// IdString.
        /// </summary>
        public Content(Domain.Contents contents)
        {
            Id = contents.Id;
            Title = contents.Title;
            Guid = contents.Guid;
            IdString = contents.RpcId;
            Author = contents.Author.Id;
            IsHidden = contents.IsHidden;
        }

        /**
         * Quick conversion to Domain.Contents
         * */
        public Domain.Contents HydrogenModel()
        {
            return HydrogenModel(this);
        }

        /***
         * Quick conversion to Domain.Contents
         * */
        public static Domain.Contents HydrogenModel(Content content)
        {
            // The result carries only these fields. Author is a new Accounts with just Id set, so
            // its other members stay at their defaults.
            Domain.Contents c = new Domain.Contents();

            c.Id = content.Id;
            c.Title = content.Title;
            c.Guid = content.Guid;
            c.RpcId = content.IdString;
            c.Author = new Accounts();
            c.Author.Id = content.Author;
            c.IsHidden = content.IsHidden;

            return c;
        }

        public override string ToString()
        {
            return String.Format("Id: {0}; Title: {1}; Guid: {2}; IdString: {3}; Author: {4}; IsHidden: {5};",
                Id, Title, Guid, IdString, Author, IsHidden.ToString());
        }
    }
}
