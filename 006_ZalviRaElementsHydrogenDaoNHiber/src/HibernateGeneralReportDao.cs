/*
 * Runs read-only reporting queries as raw SQL through the NHibernate session and returns the rows.
 * Each method starts with an empty list, builds its SQL text, runs it with CreateSQLQuery, and on
 * any exception logs it at Info level and returns whatever list it holds at that point. Date
 * bounds become Windows file-time numbers when filtering the reports table, and formatted date
 * text when filtering the order, login and install tables. Methods returning IList<object> give
 * each row as an object array in SELECT column order, so callers depend on that order. The
 * registry and content methods instead load Report entities and copy key fields onto the typed
 * report object each entity yields.
 */
using System;
using System.Collections.Generic;


using Spring.Data;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Generic;
using Spring.Data.NHibernate.Generic.Support;
using Common.Logging;

using NHibernate.Type;
using NHibernate.Criterion;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    /// <summary>
    /// Repository over the reports tables and related user, order, license and install tables; it
    /// keeps no state of its own beyond the logger, and every query goes through the CurrentSession
    /// inherited from HibernateDao&lt;Report&gt;.
    /// </summary>
    [Spring.Stereotype.Repository]
    public class HibernateGeneralReportDao : HibernateDao<Report>, IGeneralReportDao
    {
        /// <summary>
        /// One logger for the whole class; every catch block writes the full exception text to it
        /// at Info level and nothing is rethrown.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(HibernateGeneralReportDao));


        /// <summary>
        /// Lists drag-and-drop, download and search reports between start and end inclusive, newest
        /// first. The reports row is inner-joined to users, so a report whose user_id has no users
        /// row is left out; each detail table is left-joined, so the columns of detail tables that
        /// don't match a row's type come back null.
        /// </summary>
        public IList<object> GetActivityReportByDate(DateTime start, DateTime end)
        {
            // Returned unchanged when the query throws, so callers get an empty list rather than
            // an exception.
            IList<object> returnList = new List<object>();

            try
            {
                // ToFileTime turns each bound into a count of 100-nanosecond ticks, the form the
                // timestamp comparisons below use; two DateTimes one second apart give numbers
                // 10,000,000 apart. A local or unspecified DateTime is converted to UTC first.
                var startFileTime = start.ToFileTime();
                var endFileTime = end.ToFileTime();
                // The bounds are numbers and go in without quotes; the type_string tests match
                // full type names exactly, and a report with several rows in one detail table
                // appears once per row.
                var sql = string.Format(@"SELECT r.id, r.timestamp, r.user_id, u.email, r.type_string,
                                            s.result_count, s.channel, s.location, s.terms, s.search_term, s.guid, s.rank, s.title,
                                            d.content_guid, d.content_title,
                                            do.content_guid as dl_content_guid, do.content_title as dl_content_title
                                            FROM reports AS r
                                            INNER JOIN users as u ON r.user_id = u.id 
                                            LEFT JOIN report_dmp_search AS s on s.report_id = r.id 
                                            LEFT JOIN report_dmp_draganddrop as d ON d.report_id = r.id
                                            LEFT JOIN report_dmp_downloads as do on do.report_id = r.id 
                                WHERE (type_string = 'ZalviRa.Elements.Hydrogen.Domain.Sync.DragAndDropReport'
                                OR type_string = 'ZalviRa.Elements.Hydrogen.Domain.Sync.DownloadedContentReport'                                
                                OR type_string ='ZalviRa.Elements.Hydrogen.Domain.Sync.SearchReport')
                                AND (r.timestamp >= {0} AND r.timestamp <= {1})
                                ORDER BY r.timestamp DESC", startFileTime, endFileTime );
                // With several columns selected, NHibernate yields each row as an object array in
                // SELECT order: id, timestamp, user_id, email, type_string, then the search,
                // drag-and-drop and download columns.
                returnList = CurrentSession.CreateSQLQuery(sql).List<object>();  
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Same columns, joins and inclusive range as the overload without userId, limited to one
        /// user; this query has no ORDER BY, so row order is left to the database.
        /// </summary>
        public IList<object> GetActivityReportByDate(int userId, DateTime start, DateTime end)
        {
            IList<object> returnList = new List<object>();

            try
            {
                var startFileTime = start.ToFileTime();
                var endFileTime = end.ToFileTime();
                // userId is formatted into the SQL as a plain integer.
                var sql = string.Format(@"SELECT r.id, r.timestamp, r.user_id, u.email, r.type_string,
                                            s.result_count, s.channel, s.location, s.terms, s.search_term, s.guid, s.rank, s.title,
                                            d.content_guid, d.content_title,
                                            do.content_guid as dl_content_guid, do.content_title as dl_content_title
                                            FROM reports AS r
                                            INNER JOIN users as u ON r.user_id = u.id 
                                            LEFT JOIN report_dmp_search AS s on s.report_id = r.id 
                                            LEFT JOIN report_dmp_draganddrop as d ON d.report_id = r.id
                                            LEFT JOIN report_dmp_downloads as do on do.report_id = r.id 
                                WHERE (type_string = 'ZalviRa.Elements.Hydrogen.Domain.Sync.DragAndDropReport'
                                OR type_string = 'ZalviRa.Elements.Hydrogen.Domain.Sync.DownloadedContentReport'                                
                                OR type_string ='ZalviRa.Elements.Hydrogen.Domain.Sync.SearchReport')
                                AND (r.timestamp >= {0} AND r.timestamp <= {1})
                                AND r.user_id = {2}", startFileTime, endFileTime, userId);
                returnList = CurrentSession.CreateSQLQuery(sql).List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Lists search detail rows whose parent report falls in the inclusive range; the email
        /// comes from the user_id stored on the detail row, not the one on the reports row.
        /// </summary>
        public IList<object> GetSearchReportByDate(DateTime start, DateTime end)
        {
            IList<object> returnList = new List<object>();

            try
            {
                var startFileTime = start.ToFileTime();
                var endFileTime = end.ToFileTime();

                // Each returned array starts with r.timestamp, then the detail columns, and ends
                // with u.email.
                var sql = string.Format(@"SELECT r.timestamp, d.id, d.report_id, d.user_id,
                                            d.result_count, d.channel, d.location, d.terms, d.search_term,
                                            d.guid, d.rank, d.title, u.email
                                            FROM report_dmp_search as d
                                            INNER JOIN reports as r ON
                                            d.report_id = r.id
                                            INNER JOIN users as u ON
                                            d.user_id = u.id
                                WHERE (r.timestamp >= {0} AND r.timestamp <= {1})", startFileTime, endFileTime);
                returnList = CurrentSession.CreateSQLQuery(sql).List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }


        /// <summary>
        /// Lists download detail rows in the inclusive file-time range, each with its parent
        /// report's timestamp and the user's email; a detail row is dropped if either inner join
        /// finds nothing.
        /// </summary>
        public IList<object> GetDownloadReportByDate(DateTime start, DateTime end)
        {
            IList<object> returnList = new List<object>();

            try
            {
                var startFileTime = start.ToFileTime();
                var endFileTime = end.ToFileTime();
                var sql = string.Format(@"SELECT r.timestamp, d.id, d.report_id, d.user_id, d.content_guid,
                                            d.content_title, d.application_guid, u.email
                                            FROM report_dmp_downloads as d
                                            INNER JOIN reports as r ON
                                            d.report_id = r.id
                                            INNER JOIN users as u ON
                                            d.user_id = u.id
                                WHERE (r.timestamp >= {0} AND r.timestamp <= {1})", startFileTime, endFileTime);
                returnList = CurrentSession.CreateSQLQuery(sql).List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }


        /// <summary>
        /// Same shape and column set as the download report, read from report_dmp_draganddrop
        /// instead.
        /// </summary>
        public IList<object> GetDragAndDropReportByDate(DateTime start, DateTime end)
        {
            IList<object> returnList = new List<object>();

            try
            {
                var startFileTime = start.ToFileTime();
                var endFileTime = end.ToFileTime();
                var sql = string.Format(@"SELECT r.timestamp, d.id, d.report_id, d.user_id, d.content_guid,
                                            d.content_title, d.application_guid, u.email
                                            FROM report_dmp_draganddrop as d
                                            INNER JOIN reports as r ON
                                            d.report_id = r.id
                                            INNER JOIN users as u ON
                                            d.user_id = u.id
                                WHERE (r.timestamp >= {0} AND r.timestamp <= {1})", startFileTime, endFileTime);
                returnList = CurrentSession.CreateSQLQuery(sql).List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Lists order lines with their products, customers and any activation codes for orders
        /// dated from start up to but not including end. The activation-code table is left-joined
        /// on both order id and product id, so a product without a code still appears with a null
        /// code, and a product with several codes appears once per code.
        /// </summary>
        public IList<object> GetOrderReportByDate(DateTime start, DateTime end)
        {
            IList<object> returnList = new List<object>();

            try
            {
                // The DateTime values go through string.Format with the current culture and are
                // quoted, so the database must parse that text as a date; the upper bound is
                // exclusive, unlike the other range queries in this class.
                var sql = string.Format(@"SELECT l.commerce_order_id, l.commerce_bill_amount, l.commerce_delivery_cost,
                                l.commerce_tax_amount, l.commerce_order_date, p.commerce_order_product_id,
                                p.commerce_serial_number, p.commerce_product_id, p.commerce_modified_sku, p.commerce_actual_cost,
                                p.commerce_unit_cost, p.commerce_promo_applied, u.id, u.email, u.first_name, u.last_name,
                                u.reseller, u.admin, u.company, u.commerce_account_id, a.activation_code
                                  FROM orders_list as l
                                  INNER JOIN orders_products p
                                  on l.commerce_order_id = p.commerce_order_id
                                LEFT JOIN orders_products_activation_codes_list a ON
								  l.commerce_order_id = a.commerce_order_id AND p.commerce_product_id = a.commerce_product_id
                                  INNER JOIN users u ON
                                  l.user_id = u.id
                                  WHERE l.commerce_order_date >= '{0}' AND l.commerce_order_date < '{1}'", start, end);
                returnList = CurrentSession.CreateSQLQuery(sql).List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Gets the unique logins based on a date range.
        /// </summary>
        public IList<object> GetUniqueLoginReport(DateTime start, DateTime end)
        {
            // Returns one row per user and email text: the earliest successful type 2 connection
            // inside the inclusive range. A user with successful rows at 09:00 and 14:00 in range
            // gives one row with first_login 09:00; if field1 differs between that user's rows,
            // each distinct value gets its own row.
            IList<object> returnList = new List<object>();

            try
            {
                // field1 is cast to VARCHAR(MAX) identically in SELECT and GROUP BY so the
                // selected expression matches a grouped one; LIKE 'SUCCESS' has no wildcards, so
                // it matches that text only, and user_id > 0 drops rows without a positive user
                // id.
                var sql = string.Format(@"SELECT MIN(timestamp) AS first_login, user_id, CAST (field1 AS VARCHAR(MAX)) AS email
                        FROM webservice_connection
	                    WHERE (type = 2 AND field2 LIKE 'SUCCESS' AND user_id > 0)
	                    AND (timestamp >= '{0}' AND timestamp <= '{1}')
                        GROUP BY user_id, CAST (field1 AS VARCHAR(MAX))
	                    ORDER BY first_login", start.ToString(), end.ToString());

                // SetTimeout(120) allows the command 120 seconds; running past that throws, lands
                // in the catch and yields an empty list.
                returnList = CurrentSession.CreateSQLQuery(sql).SetTimeout(120).List<object>();         
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Gets the install to login matchups.
        /// </summary>
        public IList<object> InstallToLoginMatchUp(DateTime start, DateTime end)
        {
            // Pairs each distinct install (machine, user name, OS, MAC) first seen in the
            // inclusive range with every user who has logged in from the same MAC.
            IList<object> returnList = new List<object>();

            try
            {
                
                // Subquery n collapses install rows to the earliest date and smallest report id
                // per machine, user name, OS and MAC, skipping the one MAC value listed; subquery
                // d gives each MAC, user and email its earliest login. The left join keeps
                // installs with no login, leaving the d columns null, and an install matched by
                // two users yields two rows. The bounds are quoted culture-formatted dates.
                var sql = string.Format(@"SELECT n.min_date, report_id, machine_name, user_name, operating_system, n.mac_address, d.min_date, d.user_id, d.email, d.mac_address
                            FROM
                            (
	                            SELECT MIN(date) AS min_date, MIN(report_id) as report_id, machine_name, user_name, operating_system, mac_address
	                            FROM report_dmp_install
	                            WHERE mac_address != '00000000000000E0'
	                            GROUP BY machine_name, user_name, operating_system, mac_address
                            ) as n
                            LEFT JOIN 
                            (
	                            SELECT MIN(timestamp) as min_date, mac_address, user_id, email
                                    FROM report_dmp_login
                                    INNER JOIN users ON report_dmp_login.user_id = users.id
	                                WHERE (user_id > 0)
                                    GROUP BY mac_address, user_id, email
                            )
                            AS d ON
                            n.mac_address = d.mac_address
                            WHERE (n.min_date >= '{0}' AND n.min_date <= '{1}')
                            GROUP BY n.min_date, n.report_id, n.machine_name, n.user_name, n.operating_system, n.mac_address,
	                            d.min_date, d.user_id, d.email, d.mac_address
                            ORDER BY n.min_date, n.report_id, d.min_date, d.email", start, end);

                // Rows come back ordered by install date, report id, first login and email.
                returnList = CurrentSession.CreateSQLQuery(sql).List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Gets the aggregate report based on the user search parameters.
        /// </summary>
        public IList<object> UserOrderLicenseSearch(string searchTerm, bool activeOnly = true)
        {
            // Finds users whose email, name, first name, last name or company contains searchTerm,
            // with counts of their orders, licenses owned, licenses administered and distinct
            // licenses they are pooled into.
            IList<object> returnList = new List<object>();

            try
            {
                // Counts all orders, licenses and pool rows regardless of status; each count comes
                // from a grouped subquery left-joined to users, and ISNULL turns a missing group
                // into 0, so a user with no orders still appears with orders = 0. This version has
                // no ORDER BY.
                string bothSql =    
                        @"SELECT users.id, users.email, users.first_name, users.last_name, users.company, users.reseller,
                        ISNULL(a.ordersCount, 0) AS orders,
                        ISNULL(b.licenseOwnerCount, 0) AS isOwner,
                        ISNULL(c.licenseAdminCount, 0) AS isAdmin,
                        ISNULL(d.licenseUserCount, 0) AS isLicensee

                        FROM users
                        LEFT JOIN
	                        (SELECT user_id, COUNT(orders_list.commerce_order_id) AS ordersCount FROM orders_list
	                        GROUP BY user_id) AS a ON a.user_id = users.id
                        LEFT JOIN
	                        (SELECT owner_id, COUNT(license.id) AS licenseOwnerCount FROM license
	                        GROUP BY owner_id) AS b ON b.owner_id = users.id
                        LEFT JOIN
	                        (SELECT administrator_id, COUNT(license.id) AS licenseAdminCount FROM license
	                        GROUP BY administrator_id) AS c ON c.administrator_id = users.id
                        LEFT JOIN
	                        (SELECT user_id, COUNT(DISTINCT license_user_pool.license_id) AS licenseUserCount FROM license_user_pool
	                        GROUP BY user_id) AS d ON d.user_id = users.id
                        WHERE (email LIKE '%' + :searchTerm + '%' OR name LIKE '%' + :searchTerm + '%' OR first_name LIKE '%' + :searchTerm + '%' OR last_name LIKE '%' + :searchTerm + '%' OR company LIKE '%' + :searchTerm + '%')";

                // Counts only orders with commerce_processing_stage_id 3, licenses with active =
                // 1, and pool rows where both the pool row and its license are active; results are
                // sorted by email.
                string activeSql =  
                        @"SELECT users.id, users.email, users.first_name, users.last_name, users.company, users.reseller,
                        ISNULL(a.ordersCount, 0) AS orders,
                        ISNULL(b.licenseOwnerCount, 0) AS isOwner,
                        ISNULL(c.licenseAdminCount, 0) AS isAdmin,
                        ISNULL(d.licenseUserCount, 0) AS isLicensee

                        FROM users
                        LEFT JOIN
	                        (SELECT user_id, COUNT(orders_list.commerce_order_id) AS ordersCount FROM orders_list
	                        WHERE orders_list.commerce_processing_stage_id = 3
	                        GROUP BY user_id) AS a ON a.user_id = users.id
                        LEFT JOIN
	                        (SELECT owner_id, COUNT(license.id) AS licenseOwnerCount FROM license
	                        WHERE license.active = 1
	                        GROUP BY owner_id) AS b ON b.owner_id = users.id
                        LEFT JOIN
	                        (SELECT administrator_id, COUNT(license.id) AS licenseAdminCount FROM license
	                        WHERE license.active = 1
	                        GROUP BY administrator_id) AS c ON c.administrator_id = users.id
                        LEFT JOIN
	                        (SELECT user_id, COUNT(DISTINCT license_user_pool.license_id) AS licenseUserCount FROM license_user_pool
	                        INNER JOIN license ON license_user_pool.license_id = license.id
	                        WHERE license.active = 1 AND license_user_pool.active = 1
	                        GROUP BY user_id) AS d ON d.user_id = users.id
                        WHERE (email LIKE '%' + :searchTerm + '%' OR name LIKE '%' + :searchTerm + '%' OR first_name LIKE '%' + :searchTerm + '%' OR last_name LIKE '%' + :searchTerm + '%' OR company LIKE '%' + :searchTerm + '%')
                        ORDER BY users.email";

                // activeOnly defaults to true, so callers get the status-filtered counts unless
                // they pass false.
                string sql = (activeOnly) ? activeSql : bothSql;
                // searchTerm is bound once as a parameter and reused at every :searchTerm; null
                // becomes an empty string, and '%' + '' + '%' then matches every row where a
                // tested column is not null. For example "ann" matches a company value of
                // "Planning".
                returnList = CurrentSession.CreateSQLQuery(sql).SetString("searchTerm", searchTerm ?? string.Empty).List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Gets the aggregate report based on the user search parameters.
        /// </summary>
        /// <param name="accountId">The id of the user.</param>
        public IList<object> UserOrderLicenseSearch(int accountId, bool activeOnly = true)
        {
            // Same counts as the text-search overload for exactly one user id; an id with no users
            // row returns an empty list.
            IList<object> returnList = new List<object>();

            try
            {
                string bothSql =
                        @"SELECT users.id, users.email, users.first_name, users.last_name, users.company, users.reseller,
                        ISNULL(a.ordersCount, 0) AS orders,
                        ISNULL(b.licenseOwnerCount, 0) AS isOwner,
                        ISNULL(c.licenseAdminCount, 0) AS isAdmin,
                        ISNULL(d.licenseUserCount, 0) AS isLicensee

                        FROM users
                        LEFT JOIN
	                        (SELECT user_id, COUNT(orders_list.commerce_order_id) AS ordersCount FROM orders_list
	                        GROUP BY user_id) AS a ON a.user_id = users.id
                        LEFT JOIN
	                        (SELECT owner_id, COUNT(license.id) AS licenseOwnerCount FROM license
	                        GROUP BY owner_id) AS b ON b.owner_id = users.id
                        LEFT JOIN
	                        (SELECT administrator_id, COUNT(license.id) AS licenseAdminCount FROM license
	                        GROUP BY administrator_id) AS c ON c.administrator_id = users.id
                        LEFT JOIN
	                        (SELECT user_id, COUNT(DISTINCT license_user_pool.license_id) AS licenseUserCount FROM license_user_pool
	                        GROUP BY user_id) AS d ON d.user_id = users.id
                        WHERE (users.id = {0})";

                string activeSql =
                        @"SELECT users.id, users.email, users.first_name, users.last_name, users.company, users.reseller,
                        ISNULL(a.ordersCount, 0) AS orders,
                        ISNULL(b.licenseOwnerCount, 0) AS isOwner,
                        ISNULL(c.licenseAdminCount, 0) AS isAdmin,
                        ISNULL(d.licenseUserCount, 0) AS isLicensee

                        FROM users
                        LEFT JOIN
	                        (SELECT user_id, COUNT(orders_list.commerce_order_id) AS ordersCount FROM orders_list
	                         WHERE orders_list.commerce_processing_stage_id = 3
	                        GROUP BY user_id) AS a ON a.user_id = users.id
                        LEFT JOIN
	                        (SELECT owner_id, COUNT(license.id) AS licenseOwnerCount FROM license
	                        WHERE license.active = 1
	                        GROUP BY owner_id) AS b ON b.owner_id = users.id
                        LEFT JOIN
	                        (SELECT administrator_id, COUNT(license.id) AS licenseAdminCount FROM license
	                        WHERE license.active = 1
	                        GROUP BY administrator_id) AS c ON c.administrator_id = users.id
                        LEFT JOIN
	                        (SELECT user_id, COUNT(DISTINCT license_user_pool.license_id) AS licenseUserCount FROM license_user_pool
	                        INNER JOIN license ON license_user_pool.license_id = license.id
	                        WHERE license.active = 1 AND license_user_pool.active = 1
	                        GROUP BY user_id) AS d ON d.user_id = users.id
                        WHERE (users.id = {0})";

                // accountId is formatted into {0} as an integer; activeOnly picks between the
                // status-filtered and unfiltered SQL as in the text-search overload.
                string sql = string.Format((activeOnly) ? activeSql : bothSql, accountId);
                returnList = CurrentSession.CreateSQLQuery(sql).List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Gets the aggregate report based on the user search parameters. Just a text search for now.
        /// </summary>
        public IList<object> UserTextSearch(string searchTerm)
        {
            // Runs the same five-column contains search as UserOrderLicenseSearch but returns only
            // the basic user columns, sorted by email, without touching orders or licenses.
            IList<object> returnList = new List<object>();

            try
            {
                string sql =
                        @"SELECT u.id, u.email, u.first_name, u.last_name, u.company, u.reseller
	                    FROM users u
                        WHERE (u.email LIKE '%' + :searchTerm + '%' OR u.name LIKE '%' + :searchTerm + '%' OR first_name LIKE '%' + :searchTerm + '%' OR last_name LIKE '%' + :searchTerm + '%' OR u.company LIKE '%' + :searchTerm + '%')
                        ORDER BY u.email";
                // A null searchTerm is bound as an empty string, which matches every user with a
                // non-null value in any searched column.
                returnList = CurrentSession.CreateSQLQuery(sql).SetString("searchTerm", searchTerm ?? string.Empty).List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Gets a report of all licensees that have more than one license
        /// </summary>
        public IList<object> UserLicenseeAudit()
        {
            IList<object> returnList = new List<object>();

            try
            {
                // Counts, per user, distinct licenses where both the pool row and the license are
                // active, keeps users with more than one, highest count first. Because the WHERE
                // tests columns of the left-joined tables, users with no matching rows are
                // dropped. A user pooled twice into license 5 and once into license 8 counts 2 and
                // is kept; pooled only into license 5 twice counts 1 and is dropped.
                returnList = CurrentSession.CreateSQLQuery(
                        @"SELECT u.id, u.email,
						COUNT(DISTINCT p.license_id) as isLicensee
                        FROM users as u
							LEFT JOIN license_user_pool p ON
								u.id = p.user_id
							LEFT JOIN license l ON
								p.license_id = l.id
						WHERE p.active = 1 and l.active = 1
                        GROUP BY u.id, u.email
						HAVING COUNT(DISTINCT p.license_id) > 1
                        ORDER BY isLicensee DESC").List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Gets all license info in the audit report
        /// </summary>
        public IList<object> LicenseAuditData()
        {
            IList<object> returnList = new List<object>();

            try
            {
                // Returns each pool row of active, unexpired licenses with owner and licensee
                // emails. The p.active IS NULL branch keeps licenses that have no pool rows, which
                // come back once with null pool and licensee columns; user_flagged and
                // license_flagged are the literal 0. stop_date > GETDATE() compares against the
                // database server's clock.
                returnList = CurrentSession.CreateSQLQuery(
                        @"SELECT l.*, p.*, o.email as owner, o.reseller, u.id as licensee_id, u.email as licensee_email, p.date_added, 
                    0 as user_flagged, 0 as license_flagged     
                      FROM license l
	                    LEFT OUTER JOIN license_user_pool p ON
		                    l.id = p.license_id
	                    LEFT OUTER JOIN users o ON
		                    l.owner_id = o.id
	                    LEFT OUTER JOIN users u ON
		                    p.user_id = u.id
                      WHERE l.active = 1 AND (p.active = 1 OR p.active IS NULL) AND stop_date > GETDATE()
                      ORDER BY l.id, licensee_email").List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }


        /// <summary>
        /// Gets a list of registry reports by user.
        /// </summary>
        public IList<RegistryReport> RegistryReportByUser(int userId)
        {
            IList<RegistryReport> returnList = new List<RegistryReport>();

            try
            {
                // The subquery finds the latest registry timestamp for userId, and the join
                // returns every reports row of that user at exactly that timestamp; the outer
                // query does not test type_string again, so several rows sharing that timestamp
                // all come back.
                var sql = string.Format("SELECT * FROM reports r\r\n                        INNER JOIN\r\n                        (\r\n\t                        SELECT MAX(timestamp) AS the_timestamp, user_id AS the_user_id FROM\r\n\t                        reports \r\n\t                        WHERE type_string = 'ZalviRa.Elements.Hydrogen.Domain.Sync.RegistryReport'\r\n\t                        AND user_id = {0}\r\n\t                        GROUP BY user_id\r\n                        )\r\n                         s ON r.timestamp = s.the_timestamp AND r.user_id = s.the_user_id", userId);
                // AddEntity makes NHibernate build Report entities from the rows instead of object
                // arrays.
                var result = CurrentSession.CreateSQLQuery(sql).AddEntity(typeof(Report)).List<Report>();

                var resultList = result as List<Report>;
                foreach (var item in resultList)
                {
                    var user = item.User;
                    // The result of GetReportableObject is cast to RegistryReport and Id,
                    // ApplicationVersion, Timestamp and User are copied onto it from the row. If
                    // the cast gives null the next assignment throws, and the catch then returns
                    // only the reports added before that row.
                    var regReport = item.GetReportableObject() as RegistryReport;
                    regReport.Id = item.Id;
                    regReport.ApplicationVersion = item.ApplicationVersion;
                    regReport.Timestamp = item.Timestamp;
                    regReport.User = item.User;
                    returnList.Add(regReport);
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }


        /// <summary>
        /// Gets all the registry aggregate info.
        /// </summary>
        public IList<RegistryReport> RegistryReportAggregate(DateTime start, DateTime end)
        {
            // Returns, per user, the newest registry report whose timestamp is inside the
            // inclusive file-time range; a user's newer reports outside the range are ignored.
            IList<RegistryReport> returnList = new List<RegistryReport>();

            try
            {
                var startFileTime = start.ToFileTime();
                var endFileTime = end.ToFileTime();
                // Here the file-time bounds are written inside quotes, so the comparison relies on
                // the database converting those literals.
                var sql = string.Format("SELECT * FROM reports r\r\n                        INNER JOIN\r\n                        (\r\n\t                        SELECT MAX(timestamp) AS the_timestamp, user_id AS the_user_id FROM\r\n\t                        reports \r\n\t                        WHERE type_string = 'ZalviRa.Elements.Hydrogen.Domain.Sync.RegistryReport'\r\n\t                        AND (timestamp >= '{0}' AND timestamp <= '{1}')\r\n\t                        GROUP BY user_id\r\n                        )\r\n                         s ON r.timestamp = s.the_timestamp AND r.user_id = s.the_user_id", startFileTime, endFileTime);
                var result = CurrentSession.CreateSQLQuery(sql).AddEntity(typeof(Report)).List<Report>();

                var resultList = result as List<Report>;
                foreach (var item in resultList)
                {
                    var user = item.User;
                    var regReport = item.GetReportableObject() as RegistryReport;
                    regReport.Id = item.Id;
                    regReport.ApplicationVersion = item.ApplicationVersion;
                    regReport.Timestamp = item.Timestamp;
                    regReport.User = item.User;
                    returnList.Add(regReport);
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Gets all the content aggregate info.
        /// </summary>
        public IList<ContentReport> ContentReportAggregate(DateTime start, DateTime end)
        {
            IList<ContentReport> returnList = new List<ContentReport>();

            try
            {
                var startFileTime = start.ToFileTime();
                var endFileTime = end.ToFileTime();
                // Grouping on every column except id, with MAX(id) as id, collapses rows identical
                // apart from id into one row with the highest id; rows with ids 40 and 41 and
                // otherwise equal values give one row with id 41. details_list is cast identically
                // in SELECT and GROUP BY so the selected expression matches a grouped one, and is
                // aliased back to details_list for the Report mapping.
                var sql = string.Format(@"SELECT MAX(id) as id, [type_id]
                      ,[acm_guid]
                      ,[timestamp]
                      ,[user_id]
                      , CAST([details_list] AS VARCHAR(MAX)) AS [details_list]
                      ,[is_reported]
                      ,[assembly_string]
                      ,[type_string]
                      ,[application_version] FROM reports r
                        INNER JOIN
                        (
	                        SELECT MAX(timestamp) AS the_timestamp, user_id AS the_user_id FROM
	                        reports 
	                        WHERE type_string = 'ZalviRa.Elements.Hydrogen.Domain.Sync.ContentReport'
	                        AND (timestamp >= {0} AND timestamp <= {1})
	                        GROUP BY user_id
                        )
                        s ON r.timestamp = s.the_timestamp AND r.user_id = s.the_user_id
		                GROUP BY [type_id]
                      ,[acm_guid]
                      ,[timestamp]
                      ,[user_id]
                      ,CAST([details_list] AS VARCHAR(MAX))
                      ,[is_reported]
                      ,[assembly_string]
                      ,[type_string]
                      ,[application_version]
                    
                ",startFileTime,endFileTime);
                var result = CurrentSession.CreateSQLQuery(sql).AddEntity(typeof(Report)).List<Report>();

                var resultList = result as List<Report>;
                foreach (var item in resultList)
                {
                    var user = item.User;
                    // Same copying step as the registry methods, with a ContentReport cast; a null
                    // cast throws into the catch and returns the reports gathered so far.
                    var regReport = item.GetReportableObject() as ContentReport;
                    regReport.Id = item.Id;
                    regReport.ApplicationVersion = item.ApplicationVersion;
                    regReport.Timestamp = item.Timestamp;
                    regReport.User = item.User;
                    returnList.Add(regReport);
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }

        /// <summary>
        /// Gets a list of the latest install reports.
        /// </summary>
        public IList<object> GetInstallReport(DateTime start, DateTime end)
        {
            // Lists reports whose type_string contains the install report type name anywhere,
            // within the inclusive file-time range; the % wildcards also match longer type names
            // containing it.
            IList<object> returnList = new List<object>();

            try
            {
                var startFileTime = start.ToFileTime();
                var endFileTime = end.ToFileTime();
                var sql = string.Format(@"SELECT id, timestamp FROM Reports
                        WHERE type_string LIKE '%ZalviRa.Elements.Hydrogen.Domain.Sync.InstallReport%'
	                    AND (timestamp >= '{0}' AND timestamp <= '{1}')", startFileTime, endFileTime);
                // Each row comes back as a two-element object array: id, then timestamp.
                returnList = CurrentSession.CreateSQLQuery(sql).List<object>();
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }

            return returnList;
        }
    }
}
