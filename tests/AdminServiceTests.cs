using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Context;
using Spring.Context.Support;
using Xunit;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using ZalviRa.Elements.Hydrogen.Service;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class AdminServiceTests
    {
        // The licence server's objects over the program's session factory.
        private static readonly XmlApplicationContext Objects = new XmlApplicationContext("objects.xml", "licence-server.xml");

        private static void InSession(Action<ISession> work)
        {
            var factory = (ISessionFactory)Objects.GetObject("SessionFactory");
            using (ISession session = factory.OpenSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                CurrentSessionContext.Bind(session);
                try { work(session); transaction.Commit(); }
                finally { CurrentSessionContext.Unbind(factory); }
            }
        }

        private static License NewLicense(ISession session, OrdersList order, DateTime stop, Accounts registrant)
        {
            var license = new License { ActivationCode = Guid.NewGuid().ToString(), Order = order, Owner = order.User, Administrator = order.User,
                StartDate = DateTime.UtcNow.AddYears(-1), StopDate = stop, IsActive = true, TypeId = 1, SeatCount = 1, MaxRegistrationCount = 1 };
            session.Save(license);
            session.Save(new LicensedUser { User = registrant, LicenseId = license.Id, IsActive = true, DateAdded = DateTime.UtcNow });
            return license;
        }

        [Fact]
        public void AnExpiredLicenceAVoidedOrderAndAFullCodeAreRefused()
        {
            var admin = (IAdminService)Objects.GetObject("AdminService");
            var owner = new Accounts { Email = Guid.NewGuid() + "@example.com", Name = "owner" };
            var user = new Accounts { Email = Guid.NewGuid() + "@example.com", Name = "user" };
            License expired = null, voided = null, full = null;
            InSession(s =>
            {
                s.Save(owner);
                s.Save(user);
                var order = new OrdersList { Id = Guid.NewGuid().GetHashCode() & int.MaxValue, User = owner, FulfillDate = DateTime.UtcNow };
                var voidedOrder = new OrdersList { Id = order.Id ^ 1, User = owner, FulfillDate = DateTime.UtcNow, ProcessingStageId = 4 };
                s.Save(order);
                s.Save(voidedOrder);
                expired = NewLicense(s, order, DateTime.UtcNow.AddDays(-1), user);
                voided = NewLicense(s, voidedOrder, DateTime.UtcNow.AddYears(1), user);
                full = NewLicense(s, order, DateTime.UtcNow.AddYears(1), owner);
            });

            List<string> administratorEmails = null;
            IList<License> checkedOut = null;
            InSession(s => checkedOut = admin.CheckoutLicense(user, new MachineInformation { MachineName = "desk" }, ref administratorEmails));
            Assert.Empty(checkedOut);
            InSession(s => Assert.False(admin.Get(expired.Id).IsActive || admin.Get(voided.Id).IsActive));

            bool registered = true;
            InSession(s => registered = admin.Register(user, full.ActivationCode));
            Assert.False(registered);
        }
    }
}
