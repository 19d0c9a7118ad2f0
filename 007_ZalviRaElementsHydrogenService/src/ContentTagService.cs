using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Service
{
	/// <summary>
	/// Tag links where the author's MothershipId is 1 are treated as site-admin tags that other
	/// authors may not override.
	/// </summary>
	public class ContentTagService : Service<ContentToTag, int>, IContentTagService
	{
		private const int SiteAdminId = 1;

		private static readonly ILog log = LogManager.GetLogger(typeof(ContentTagService));
		
		public IContentToTagDao ContentToTagDao
		{
			get { return Dao as IContentToTagDao; }
			set { Dao = value; }
		}
	
		public IContentTagDao ContentTagDao { get; set; }
		public IContentDao ContentDao { get; set; }
		public IAccountDao AccountDao { get; set; }
		
		[Spring.Transaction.Interceptor.Transaction]
		public int Create(ContentTag tag)
		{
			return ContentTagDao.Save(tag);
		}
		
		[Spring.Transaction.Interceptor.Transaction(ReadOnly = true)]
		public ContentTag Get(int id)
		{
			return ContentTagDao.Get(id);
		}
		
		[Spring.Transaction.Interceptor.Transaction]
		public void Refresh(ContentTag tag)
		{
			ContentTagDao.Update(tag);
		}
		
		[Spring.Transaction.Interceptor.Transaction]
		public ICollection<ContentToTag> MergeTagsAtServer(ICollection<ContentToTag> master,
			ICollection<ContentToTag> toBeMerged,Contents content, int userId)
		{
			//NOTE:i am going to break some normalization rules for speed sake
			// because of the sqlserver compact trigger freezes on delete. 
			// hence we need to seek some upper bound for the collection
			// hence using identity 0 and requiring calculateReturnTags 
			// after the merge.  Otherwise what a waste!

			//  a. make a unique collection of incoming authors
			var authorList =  toBeMerged.Select(x => x.Author).Distinct().ToList();

			//  a.1. Make sure that we are always returning the site tags from the database for every sync 
			if (!authorList.Any(x => x.MothershipId == SiteAdminId))
			{
				var author = AccountDao.Get(SiteAdminId);
				authorList.Add(author);
			}

			//  b. build up a master list of all existing tags either by the user or the site admin.
			var siteContentTags = new List<ContentToTag>();
			foreach (var author in authorList)
			{
				// Only master entries by incoming authors or the site admin are matched against;
				// tags by other authors are ignored.
				siteContentTags.AddRange(master.Where(x => x.Author.MothershipId == author.MothershipId));	
			}
			
			//  b.2 if toBeMerged is being sent from the content author make sure to sync both sets of 
			// tags, otherwise the content author should not be able to touch system tags
			var syncList = toBeMerged.ToList();
			// A non-admin sender's site-admin tags are dropped so they cannot change system tags.
			if (userId != SiteAdminId)
			{
				syncList = toBeMerged.Where(x => x.Author.MothershipId != SiteAdminId).ToList();
			}
			
			//  c. For each of the incoming merged tags check to see if tag exists
			foreach (var incomingTag in syncList)
			{
				// Ordering by MothershipId puts the site admin's entry (id 1) first when both it
				// and a user's entry share a value.
				var contentTags = siteContentTags.Where(x => x.ContentTag.Value == incomingTag.ContentTag.Value)
					.OrderBy(x=>x.Author.MothershipId)
					.ToList();
				// Three or more matches fall through the switch with no change.
				switch (contentTags.Count())
				{
						//tag doesn't exist
						//	-make sure the tag group exists else create a new tag and add the tag and add the existance then return.
					case 0:
						{
							// An existing tag row with the same value is reused so the same text
							// is never stored twice as a tag.
							var tagValueDuplicate = ContentDao.GetTag(incomingTag.ContentTag.Value);	
							if (tagValueDuplicate != null)
							{
								incomingTag.ContentTag = tagValueDuplicate;
							}
							else
							{
								// Resetting Id to 0 makes the DAO insert a new row instead of
								// updating one the client numbered.
								incomingTag.ContentTag.Id = 0;
								ContentTagDao.Save(incomingTag.ContentTag);
							}
							
							// Authors are matched by MothershipId; an unknown author is inserted
							// as a new account.
							var author = AccountDao.GetByMothershipId(incomingTag.Author.MothershipId);
							if (author == null)
							{
								author = incomingTag.Author;
								author.Id = 0;
								AccountDao.Save(author);
							}

							incomingTag.Author = author;
							incomingTag.Id = 0;
							incomingTag.DateAdded = System.DateTime.UtcNow;
							incomingTag.Content = content;
							master.Add(incomingTag);
							
							break;
						}
					case 1:
						//tag exists
						//	-if not founded by the site admin
						// 		-update original to isvoid = incoming.isvoid
						//	-else if anyone is voiding
						// 		-new.isvoid = incoming.isvoid
						// 		-save to database
					{
						// A user-founded tag simply takes the incoming void flag; a site-admin tag
						// is never altered, and a void from someone else is recorded as a separate
						// entry.
						if (contentTags[0].Author.MothershipId != SiteAdminId)
						{
							contentTags[0].IsVoid = incomingTag.IsVoid;
						}
						else if (incomingTag.IsVoid)
						{
							// This adds a second, voiding entry beside the site admin's tag
							// instead of changing the admin's own row.
							incomingTag.Id = 0;
							incomingTag.Content = content;
							incomingTag.ContentTag = contentTags[0].ContentTag;
							incomingTag.DateAdded = System.DateTime.UtcNow;
							var author = AccountDao.GetByMothershipId(incomingTag.Author.MothershipId);
							if (author == null)
							{
								author = incomingTag.Author;
								author.Id = 0;
								AccountDao.Save(author);
							}

							incomingTag.Author = author;
							master.Add(incomingTag);
						}
						
						break;
				}
					// With both an admin and a user entry, only the non-admin entries take the
					// incoming void flag.
					case 2:
						// tag exists
						// -void all except the site admin's
						{
							foreach (var vtag in contentTags)
							{
								if (vtag.Author.MothershipId != SiteAdminId)
								{
									vtag.IsVoid = incomingTag.IsVoid;
								}

							}
								
							break;
						}
				}
			}
			return master;
		}
		
		[Spring.Transaction.Interceptor.Transaction]
		public ICollection<ContentToTag> MergeTagsAtClient(ICollection<ContentToTag> master, 	ICollection<ContentToTag> toBeMerged,Contents content)
		{
			foreach (var incomingTag in toBeMerged)
			{
				// Unlike the server merge, every master entry is considered regardless of author.
				var contentTags = master.Where(x => x.ContentTag.Value == incomingTag.ContentTag.Value)
							.OrderBy(x=>x.Author.MothershipId).ToList();
				//NOTE: should never be more than two site admin tags
				switch (contentTags.Count())
				{
						//tag doesn't exist
						//	-make sure the tag group exists else create a new tag and add the tag and add the existance then return.
					case 0:
						{
							var tagValueDuplicate = ContentDao.GetTag(incomingTag.ContentTag.Value);	
							if (tagValueDuplicate != null)
							{
								incomingTag.ContentTag = tagValueDuplicate;
							}
							else
							{
								incomingTag.ContentTag.Id = 0;
								ContentTagDao.Save(incomingTag.ContentTag);
							}
							
							var author = AccountDao.GetByMothershipId(incomingTag.Author.MothershipId);
							if (author == null)
							{
								author = incomingTag.Author;
								author.Id = 0;
								AccountDao.Save(author);
							}

							incomingTag.Author = author;
							incomingTag.Id = 0;
							incomingTag.Content = content;
							master.Add(incomingTag);
							break;
						}
						//merge statuses
					case 1:
						// The incoming void flag always wins on the client; when it comes from the
						// site admin the local entry is also reassigned to the admin account.
						contentTags[0].IsVoid = incomingTag.IsVoid;
						
						if (incomingTag.Author.MothershipId == SiteAdminId)
						{
							var adminAuthor = AccountDao.GetByMothershipId(incomingTag.Author.MothershipId);
							if (adminAuthor == null)
							{
								adminAuthor = incomingTag.Author;
								adminAuthor.Id = 0;
								AccountDao.Save(adminAuthor);
							}
							contentTags[0].Author = adminAuthor;
						}
						break;
				}
			}
			return master;
		}
		
		[Spring.Transaction.Interceptor.Transaction(ReadOnly = true)]
		public ICollection<ContentToTag> CalculateReturnTags(ICollection<ContentToTag> master, int senderId)
		{
			//get all the tags belonging to the sender and founder and group after distinct
			IList<int> authorList = new List<int> {senderId};
			// If senderId is the site admin, the id appears twice and that author's tags are added
			// twice to the list.
			authorList.Add(SiteAdminId);

			var vtags = new List<ContentToTag>();
			foreach (var authorId in authorList)
			{
				vtags.AddRange(master.Where(x => x.Author.MothershipId == authorId));	
			}

			var xGroups = vtags.OrderBy(x=>x.ContentTag.Value).ThenBy(x=>x.Author.MothershipId)
				.GroupBy(x=>x.ContentTag.Value);

			var rgroup = new List<ContentToTag>();
			//take the first of each group
			foreach (var sgroup in xGroups)
			{
				if (sgroup.Count() > 1)
				{
					// The kept entry takes the void flag of the next entry; for an admin tag (id
					// 1) and a user tag voided by the user, the returned admin tag shows as void.
					sgroup.FirstOrDefault().IsVoid = sgroup.Skip(1).FirstOrDefault().IsVoid;	
				}
				rgroup.Add(sgroup.FirstOrDefault());
 			}
			
			return rgroup;
		}
	}
}
