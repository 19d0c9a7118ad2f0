/*
 * Looks up lite content by GUID, either as a plain Content or as a FullContent whose image,
 * location, file and description parts load only when the matching flag is set; both calls read
 * through the DAO stored in the generic Service base.
 */
using Common.Logging;

using ZalviRa.Elements.Hydrogen.Dao.Lite;
using ZalviRa.Elements.Hydrogen.Domain.Lite;
using ZalviRa.Elements.Hydrogen.Service.Lite;

namespace ZalviRa.Elements.Hydrogen.Service.Lite
{
	public class ContentService : Service<Content, int>, IContentService
	{
		#region Properties
		/// <summary>
		/// Gets or sets the content DAO.
		/// </summary>
		/// <value>The content DAO.</value>
		public IContentDao ContentDao
		{
            // The "as" cast yields null if the base Dao holds some other DAO type.
            get { return Dao as IContentDao; }
			set
			{
				Dao = value;
			}			
		}
		#endregion
		private static readonly ILog log = LogManager.GetLogger(typeof(ContentService));
		#region IContentService Members
		/// <summary>
		/// Gets the content by GUID.
		/// </summary>
		/// <param name="contentGuid">The content GUID.</param>
		/// <returns></returns>
		[Spring.Transaction.Interceptor.Transaction(ReadOnly = true)]
		public Content GetContentByGuid(string contentGuid)
		{
			return ContentDao.GetByGuid(contentGuid);
		}
		#endregion

		[Spring.Transaction.Interceptor.Transaction(ReadOnly = true)]
		public FullContent GetFullContentByGuid(string contentGuid,
			bool getImageData = false, bool getLocationData = false, bool getFileData=false, bool getDescription=false)
        {
            // Every flag defaults to false, so callers get the lean form unless they opt in.
            return ContentDao.GetByGuid(contentGuid, getImageData, getLocationData,getFileData, getDescription);
        }
	}
}
