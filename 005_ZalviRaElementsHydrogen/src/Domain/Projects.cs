/*
 * Describes a project by name, creation date, integer duration, active flag, owning account and
 * float longitude and latitude. It also holds the links that connect it to its contents.
 */
using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class Projects
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual DateTime CreationDate { get; set; }
        public virtual int Duration { get; set; }
        public virtual bool IsActive { get; set; }
        public virtual Accounts Owner { get; set; }

        public virtual float Longitude { get; set; }
        public virtual float Latitude { get; set; }

        public IList<ProjectsToContents> ProjectsToContent_List { get; set; }
    }
}
