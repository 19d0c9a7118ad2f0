/*
 * Declares the reporting contract used by scheduled tasks: parameterless Populate methods that
 * return nothing, and read methods that take a start and end DateTime. Many report reads return
 * IList<object>, so callers must already know what each element holds. The registry and content
 * reports return typed lists instead.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  /// <summary>
  /// Used by scheduled tasks to update reporting interface based on new data.
  /// </summary>
  public interface IReportDmpService {

    /// <summary>
    /// To be run every x hours.  Goes out to live data and populates any and all searches created within the date range.
    /// </summary>
    void PopulateSearchDmp();


    IList<ReportDmpSearch> GetAll();

    ReportDmpSearch Get(int i);

    int Create(ReportDmpSearch account);

    void Update(ReportDmpSearch account);

    void Delete(ReportDmpSearch account);

    #region Pull Legacy Reports based on DMP
    IList<ReportDmpSearch> GetAllByCustomSearch(DateTime start, DateTime end);
    IList<ReportDmpLicenseCheck> GetAllLicenseCheckByCustomSearch(DateTime start, DateTime end);
    #endregion

    #region Get data actual reports are run from
    IList<object> GetActivityReportByDate(DateTime start, DateTime end);
    /// <summary>
    /// This overload adds an int user id ahead of the date range.
    /// </summary>
    IList<object> GetActivityReportByDate(int userId, DateTime start, DateTime end);
    IList<object> GetSearchReportByDate(DateTime start, DateTime end);
    IList<object> GetDownloadReportByDate(DateTime start, DateTime end);
    IList<object> GetDragAndDropReportByDate(DateTime start, DateTime end);
    IList<object> GetOrderReportByDate(DateTime start, DateTime end);
    IList<object> GetUniqueLoginReport(DateTime start, DateTime end);
    IList<object> InstallToLoginMatchUp(DateTime start, DateTime end);

    #endregion

    #region Registry Reporting
    /// <summary>
    /// Unlike the other report reads, this one takes only a user id and no date range.
    /// </summary>
    IList<RegistryReport> RegistryReportByUser(int userId);
    IList<RegistryReport> RegistryReportAggregate(DateTime start, DateTime end);
    #endregion

    #region Content Reporting
    IList<ContentReport> ContentReportAggregate(DateTime start, DateTime end);
    #endregion

    #region Registry Reporting Install Availability
    IList<object> GetInstallReport(DateTime start, DateTime end);
    #endregion

    #region DMP Data import
    /// <summary>
    /// These import methods take no range arguments, so the period they cover is set inside the
    /// implementation, as with PopulateSearchDmp.
    /// </summary>
    void PopulateDragAndDropDmp();
    void PopulateLicenseCheckDmp();
    void PopulateDownloadDmp();
    void PopulateLoginDmp();
    void PopulateInstallDmp();
    #endregion
  }
}
