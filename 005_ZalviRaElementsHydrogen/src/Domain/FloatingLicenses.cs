/*
 * Describes a floating license and the users attached to it. The license carries an owner account,
 * a seat count, start and stop dates, an active flag, commerce order and activation data and
 * encoded license strings. Each FloatingLicensesToUsers row points back to its license by integer
 * LicenseId rather than by reference, and records when the user was added and whether the link is
 * voided. Members are virtual so NHibernate can proxy them.
 */
using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class FloatingLicenses
    {

        #region Poco Members
        //----------------------------------------------------------

        public virtual int Id { get; set; }

        public virtual Accounts Owner { get; set; }

        public virtual int Seats { get; set; }

        public virtual DateTime StartDate { get; set; }

        public virtual DateTime StopDate { get; set; }

        public virtual bool IsActive { get; set; }

        public virtual int CommerceActiviationId { get; set; }

        public virtual int CommerceOrderId { get; set; }

        public virtual string CommerceActivationCode { get; set; }

        public virtual string LocalEncryptionString { get; set; }

        public virtual string AcmValue { get; set; }

        public virtual string LicenseValue { get; set; }

        public virtual IList<FloatingLicensesToUsers> Users { get; set; }
        
        //----------------------------------------------------------
        #endregion
        //----------------------------------------------------------

    }

    public class FloatingLicensesToUsers
    {
        public virtual int Id { get; set; }
        public virtual int LicenseId { get; set; }
        public virtual Accounts User { get; set; }
        public virtual DateTime AddedDate { get; set; }
        public virtual bool Voided { get; set; }
    }
}
