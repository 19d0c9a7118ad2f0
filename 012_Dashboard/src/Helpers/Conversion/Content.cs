/*
 * Keeps the local database in step with .rpc files that appear on and disappear from disk. A
 * static constructor first loads categories, old categories, content types, channels and accounts
 * into lookup maps. The file-watch handlers then queue paths under a lock and flush them when ten
 * are pending or after two quiet seconds. Added files are matched to stored content or built into
 * new records by RPCInstanceToContents, which chooses category, channels, author and title.
 * Removed files lose their local locations, and both paths end by raising the finished events so
 * listeners can refresh.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using ZalviRa.Elements.Hydrogen.Domain;
using Dashboard.Components;
using static ZalviRa.Dashboard.Utility.IntermediateServices;
using ZalviRa.Elements.Mercury.Core;
using Common.Logging;
using Dashboard.Controls;
using WinUtil;
using System.Globalization;

namespace Dashboard.Helpers.Conversion
{
	public static class Content
	{
		#region "Data Members"
		/// <summary>
		/// Lookup caches, filled by the static constructor. RPCInstanceToContents reads them by
		/// fixed ids and names, and it also adds newly created old categories.
		/// </summary>
		private static Dictionary<int, ContentCategory> m_IdToContentCategory = new Dictionary<int, ContentCategory>();
		private static Dictionary<string, ContentOldCategory> m_IdToContentOldCategory = new Dictionary<string, ContentOldCategory>();
		private static Dictionary<int?, ContentType> m_IdToContentType = new Dictionary<int?, ContentType>();
		private static Dictionary<int, Accounts> m_IdToAccount = new Dictionary<int, Accounts>();
		/// <summary>
		/// Keyed by the channel title in lower case, so lookups here pass lowercase names such as
		/// "custom rpcs".
		/// </summary>
		private static Dictionary<string, Channel> m_nameToChannel = new Dictionary<string, Channel>();
		private static Dictionary<string, Layout> m_idToLayout = new Dictionary<string, Layout>();
		private static readonly ILog log = LogManager.GetLogger("Helper.Conversion.Content");
		#endregion

		#region Delegate functions
		public delegate void OnFinishedProcessingRPCFile(bool custom);
		public delegate void OnFinishedProcessingRPCListHandler(FinishedProcessingRPCFileListEventArg arg);
		/// <summary>
		/// Raised after every add or remove batch. The flag is true only when an add batch created
		/// new records; remove batches pass false.
		/// </summary>
		public static event OnFinishedProcessingRPCFile OnFinishedProcessingRPCFileHandler;
		/// <summary>
		/// Raised only after add batches that produced at least one created or merged record.
		/// </summary>
		public static event OnFinishedProcessingRPCListHandler OnFinishedProcessingRPCList;
		#endregion

		#region Database update function
		/// <summary>
		/// Runs once, before the class is first used. A category is cached only when it has a
		/// Layout, and categories that share a layout id are rewired to the first Layout object
		/// seen, so they share one instance. In every map the first item wins on a duplicate key.
		/// </summary>
		static Content()
		{
			try
			{
				foreach (ContentCategory item in ContentCategoryService.GetAll())
				{
					if (item.Layout != null)
					{
						Layout temp;
						m_idToLayout.TryGetValue(item.Layout.Id, out temp);

						if (temp != null)
						{
							item.Layout = temp;
						}
						else
						{
							if (!m_idToLayout.ContainsKey(item.Layout.Id))
							{
								m_idToLayout.Add(item.Layout.Id, item.Layout);
							}
						}

						if (!m_IdToContentCategory.ContainsKey(item.Id))
						{
							m_IdToContentCategory.Add(item.Id, item);
						}
					}
				}

				foreach (ContentOldCategory category in OldContentCategoryService.GetAll())
				{
					if (!m_IdToContentOldCategory.ContainsKey(category.Name))
					{
						m_IdToContentOldCategory.Add(category.Name, category);
					}
				}

				foreach (ContentType type in ContentTypeService.GetAll())
				{
					if (!m_IdToContentType.ContainsKey(type.Id))
					{
						m_IdToContentType.Add(type.Id, type);
					}
				}

				foreach (Channel item in ChannelService.GetAll())
				{
					// Titles are lowercased before they are used as keys, so two channels that
					// differ only in case collapse to the first one.
					if (!m_nameToChannel.ContainsKey(item.Title.ToLower()))
					{
						m_nameToChannel.Add(item.Title.ToLower(), item);
					}
				}

				foreach (Accounts item in AccountService.GetAll())
				{
					if (!m_IdToAccount.ContainsKey(item.Id))
					{
						m_IdToAccount.Add(item.Id, item);
					}
				}

				// Both timers wait 2000 ms. Because the handlers stop and restart them, they act
				// as quiet-period timers rather than periodic ones.
				m_removeTimer.Interval = 2000;
				m_removeTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_removeTimer_Elapsed);

				m_addTimer.Interval = 2000;
				m_addTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_addTimer_Elapsed);
			}
			catch (Exception ex)
			{
				log.Error(ex.Message);
			}
		}

		/// <summary>
		/// Pending paths between flushes; a path reported twice before a flush is kept once. Each
		/// set is guarded by its own locker, which it shares with the matching timer handler.
		/// </summary>
		private static HashSet<string> m_listOfFilesToAdd = new HashSet<string>();
		private static HashSet<string> m_listOfFilesToRemove = new HashSet<string>();
		private static System.Timers.Timer m_addTimer = new System.Timers.Timer();
		private static System.Timers.Timer m_removeTimer = new System.Timers.Timer();
		private static Object m_add_locker = new Object();
		private static Object m_remove_locker = new Object();
		/// <summary>
		/// Either processes the collected paths at once or restarts the 2 s timer. Example: 4 paths
		/// arrive and the timer starts; 7 more arrive within 2 s, so the timer is stopped and the
		/// set holds 11, which reaches 10. The batch then runs on this thread and the set is
		/// cleared. Stopping the timer first means each new report pushes the flush back.
		/// </summary>
		public static void AddContentToDatabase(Object sender, NotifierContentControl.OnFinishedEventArgs e)
		{
			lock (m_add_locker)
			{
				m_addTimer.Stop();

				foreach (string file in e.FilesFound)
				{
					m_listOfFilesToAdd.Add(file);
				}

				if (m_listOfFilesToAdd.Count >= 10)
				{
					OnAddContentToDatabase(m_listOfFilesToAdd);
					m_listOfFilesToAdd.Clear();
				}
				else
				{
					m_addTimer.Start();
				}
			}
		}

		/// <summary>
		/// Copies and clears the pending set before processing it. Processing runs while the lock
		/// is held, so AddContentToDatabase calls made meanwhile wait for the batch to finish.
		/// </summary>
		private static void m_addTimer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
		{
			HashSet<string> current;
			lock (m_add_locker)
			{
				m_addTimer.Stop();
				current = new HashSet<string>(m_listOfFilesToAdd);
				m_listOfFilesToAdd.Clear();
				OnAddContentToDatabase(current);
			}
		}

		/// <summary>
		/// This function handles the addition of content to the database
		/// </summary>
		/// <param name="e">The files to add to the database</param>
		private static void OnAddContentToDatabase(HashSet<string> e)
		{
			// Files are split into known content, found by ContentService.GetContent, and unknown
			// content built from the file itself. Known records are merged and then updated;
			// unknown ones are created in one batch. A failure in either batch is logged, and the
			// other batch still runs.
			try
			{
				IList<Contents> contentList = new List<Contents>();
				IList<Contents> unknownContentList = new List<Contents>();

				if (e != null)
				{
					log.Debug(string.Format("Adding {0} files to the database", e.Count));

					for (int i = 0; i < e.Count; i++)
					{
						// Only paths ending in .rpc, compared case-sensitively, are processed.
						// Other paths are logged and skipped, while the progress count still uses
						// the full set size.
						if (!e.ElementAt(i).EndsWith(".rpc"))
						{
							log.Debug(string.Format("TRIED to open {0} through Mercury!", e.ElementAt(i)));
							continue;
						}

						NotifierContentControl.UpdateUI(e.ElementAt(i), i+1, e.Count);
						Contents newContent = null;
						// A failed lookup is logged and leaves newContent null, so the file is
						// treated as unknown content.
						try
						{
							newContent = ContentService.GetContent(new FileInfo(e.ElementAt(i)), true);
						}
						catch (Exception ex)
						{
							log.Error("Error getting content by guid - " + ex.Message);
						}

						if (newContent != null)
						{
							log.Debug(string.Format("Known piece of content found. {0}", newContent.Title));
							//We found this content in our database
							//if we know the category then set the category so that the automatic update can figure
							//out which tab to stick it under
							if (newContent.Category == null)
							{
								// Category id 6 is the fallback, both here and in
								// RPCInstanceToContents when no rule matches.
								newContent.Category = m_IdToContentCategory[6];
							}

							if (newContent.Locations == null)
							{
								newContent.Locations = new List<ContentLocations>();
							}

							// An existing local location for this path is reused; a new location
							// is added only if none exists.
							ContentLocations loc = newContent.Locations.FirstOrDefault(p => p.IsLocal && p.LocalUri == e.ElementAt(i));
							if (loc == null)
							{
								loc = new ContentLocations();
								newContent.Locations.Add(loc);
							}

							loc.IsLocal = true;
							loc.LocalUri = e.ElementAt(i);
							newContent.IsHidden = false;

							// Content whose category name is "custom rpcs", compared
							// case-insensitively, is marked as not synchronized.
							if (newContent.Category.Name.ToLower() == "custom rpcs")
							{
								newContent.IsSynchronized = false;
							}

							// The preview is rewritten from the file even for known content,
							// replacing any cached image with the same id.
							RPC rpcInstance = new RPC(e.ElementAt(i));
							CreatePreview(rpcInstance);
							contentList.Add(newContent);
						}
						else
						{
							log.Debug(string.Format("Unknown piece of content found. {0}", e.ElementAt(i)));
							//We did not find this content in our database
							//We have to create some base initial content info and then let the
							//automatic thumbnail generator to make the correct thumbnails
							RPC rpcInstance = new RPC(e.ElementAt(i));
							newContent = new Contents();
							bool customContent = false;
							// Fills description, size, dates, category, channels, author and title
							// from the file's own data, and writes its preview.
							RPCInstanceToContents(rpcInstance, ref newContent, e.ElementAt(i), ref customContent);
							newContent.Locations = new List<ContentLocations>();
							newContent.Locations.Add(new ContentLocations
							{
								LocalUri = e.ElementAt(i),
								GlobalUri = string.Empty,
								IsLocal = true
							});
							unknownContentList.Add(newContent);
						}
					}

					//put all contents in the database
					bool customContentFound = false;
					IList<Contents> updatedContentList = new List<Contents>();
					try
					{
						if (contentList.Count > 0)
						{
							log.Debug("BatchUpdate in OnAddContentToDatabase function");
							// BatchMerge returns the records that are then updated and later
							// reported. If it throws, updatedContentList stays empty and no known
							// content is reported.
							updatedContentList = ContentService.BatchMerge(contentList);
							ContentService.BatchUpdate(updatedContentList, true);
						}
					}
					catch (Exception ex)
					{
						log.Error("Error updating content - " + ex.Message);
					}

					try
					{
						if (unknownContentList.Count > 0)
						{
							ContentService.BatchCreate(unknownContentList);
							// Any successful creation sets the flag, whether or not the new items
							// ended up in the custom channel.
							customContentFound = true;

							List<string> guidsFound = new List<string>();
							foreach (Contents item in unknownContentList)
							{
								if(!guidsFound.Contains(item.Guid))
								{
									guidsFound.Add(item.Guid);
								}
							}
						}
					}
					catch (Exception ex)
					{
						log.Error("Error creating content - " + ex.Message);
					}
					

					if (OnFinishedProcessingRPCFileHandler != null)
					{
						OnFinishedProcessingRPCFileHandler(customContentFound);
					}

					if (OnFinishedProcessingRPCList != null)
					{
						// Created items come first, then merged ones. The list event is skipped
						// when both lists are empty.
						var contentObjectsToActUpon = (from x in unknownContentList select x).Concat(from c in updatedContentList select c);

						if (contentObjectsToActUpon.ToList().Count > 0)
						{
							OnFinishedProcessingRPCList(new FinishedProcessingRPCFileListEventArg
							{
								CustomContentFound = customContentFound,
								contentList = contentObjectsToActUpon.ToList()
							});
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.Error("OnAddContentToDatabase - " + ex.ToString());
			}
		}

		/// <summary>
		/// Lets other code raise the per-file finished event with its own flag.
		/// </summary>
		public static void Custom(bool custom)
		{
			if (OnFinishedProcessingRPCFileHandler != null)
			{
				OnFinishedProcessingRPCFileHandler(custom);
			}
		}

		/// <summary>
		/// Uses the same batching as AddContentToDatabase: ten pending paths trigger an immediate
		/// run, and fewer restart the 2 s timer.
		/// </summary>
		public static void RemoveContentFromDatabase(Object sender, NotifierContentControl.OnFinishedEventArgs e)
		{
			lock (m_remove_locker)
			{
				m_removeTimer.Stop();
				foreach (string item in e.FilesFound)
				{
					m_listOfFilesToRemove.Add(item);
				}

				if (m_listOfFilesToRemove.Count >= 10)
				{
					OnRemoveContentFromDatabase(m_listOfFilesToRemove);
					m_listOfFilesToRemove.Clear();
				}
				else
				{
					m_removeTimer.Start();
				}
			}
		}

		/// <summary>
		/// Copies and clears the pending set, then processes it while still holding the lock.
		/// </summary>
		private static void m_removeTimer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
		{
			HashSet<string> current;
			lock (m_remove_locker)
			{
				m_removeTimer.Stop();
				current = new HashSet<string>(m_listOfFilesToRemove);
				m_listOfFilesToRemove.Clear();
				OnRemoveContentFromDatabase(current);
			}
		}

		/// <summary>
		/// Checks each removed path against the local locations of every local content record.
		/// Content in a channel titled exactly "Custom RPCs" is deleted once it loses a location;
		/// other content keeps its remaining locations and is updated. Deletion runs before the
		/// update, and the finished event always reports false.
		/// </summary>
		private static void OnRemoveContentFromDatabase(HashSet<string> e)
		{
			try
			{
				if (e != null)
				{
					log.Debug(string.Format("Rmoving {0} files.", e.Count));
					//get all content from the database
					IList<Contents> contentList = ContentService.GetAllLocalContent();
					IList<Contents> updateContent = new List<Contents>();
					IList<Contents> deleteContent = new List<Contents>();
					for (int i = 0; i < e.Count; i++)
					{
						//for each of them
						foreach (Contents content in contentList)
						{
							bool changedContent = false;
							// ToList copies the matches first, so removing from Locations inside
							// the loop does not disturb the enumeration.
							foreach (ContentLocations loc in content.Locations.Where(x => x.LocalUri == e.ElementAt(i)).ToList())
							{
								//the content has a local location
								//look for the local location
								//remove it since we are removing the local files
								content.Locations.Remove(loc);
								changedContent = true;
							}

							if (changedContent)
							{
								if (content.Channels.Any(x => x.Title == "Custom RPCs"))
								{
									deleteContent.Add(content);
								}
								else
								{
									updateContent.Add(content);
								}
							}
						}
					}

					if (deleteContent.Count > 0)
					{
						ContentService.BatchDelete(deleteContent);
					}

					if (updateContent.Count > 0)
					{
						ContentService.BatchUpdate(updateContent, true);
					}

					if (OnFinishedProcessingRPCFileHandler != null)
					{
						OnFinishedProcessingRPCFileHandler(false);
					}
				}
			}
			catch (Exception ex)
			{
				log.Error("OnRemoveContentFromDatabase - " + ex.Message);
			}
		}
		#endregion

		/// <summary>
		/// Copies file metadata onto contents, then decides category, channels, author and title.
		/// customContentFound is set to true only when the custom channel path is taken; otherwise
		/// the caller's value is left unchanged.
		/// </summary>
		public static void RPCInstanceToContents(RPC rpcInstance, ref Contents contents, string fileName, ref bool customContentFound)
		{
			bool goodToGo = true;

			contents.Description = rpcInstance.description;
			contents.Filename = Path.GetFileName(fileName);
			contents.FileSize = (int)rpcInstance.fileSize.Value;
			contents.Height = ZalviRa.Dashboard.Utility.Converter.Height.ConvertDoubleToInt(rpcInstance.height);
			contents.RpcId = rpcInstance.rpcId64;
			contents.Sha1 = rpcInstance.Sha1;
			contents.Guid = rpcInstance.id;

			// The creation date is split on spaces and reassembled by token count. With five
			// tokens the second, third and fifth are joined; with four, the second, third and
			// fourth; with two, both. A single token ending in Z is read as a round-trip UTC
			// string, and a failed TryParse there leaves DateTime.MinValue. Any other shape, or a
			// parse exception, falls back to the current UTC time.
			string[] cd = rpcInstance.creationDate.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			DateTime publishDate = DateTime.UtcNow;
			try
			{
				if (cd.Length == 5)
				{
					publishDate = DateTime.Parse(cd[1] + " " + cd[2] + " " + cd[4]);
				}
				else if (cd.Length == 4)
				{
					publishDate = DateTime.Parse(cd[1] + " " + cd[2] + " " + cd[3]);
				}
				else if (cd.Length == 2)
				{
					publishDate = DateTime.Parse(cd[0] + " " + cd[1]);
				}
				else if (cd.Length == 1 && cd[0].EndsWith("Z", StringComparison.OrdinalIgnoreCase))
				{
					DateTime.TryParse(cd[0], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out publishDate);
				}
				else
				{
					publishDate = DateTime.UtcNow;
				}
			}
			catch (Exception ex)
			{
				log.Error("Error parsing RPC publish date. ", ex);
				publishDate = DateTime.UtcNow;
			}
			contents.PublishDate = publishDate;

			// SubmissionDate is filled only when it is empty, so an existing value survives.
			if (!contents.SubmissionDate.HasValue)
				contents.SubmissionDate = contents.PublishDate;

            // The category is chosen by substring tests on the lowercased category name, in order,
            // so the first matching rule wins. Example: "Street Clutter" fails the people, auto
            // and plant tests, then contains "street clutter" and gets id 4; a name that matches
            // nothing gets id 6. Ids 1, 2, 3, 4 and 6 must be in the category map, since the
            // indexer throws on a missing key.
            if (rpcInstance.categoryName.ToLower().Contains("people") || rpcInstance.categoryName.ToLower().Contains("walking"))
                contents.Category = m_IdToContentCategory[3];
            else if (rpcInstance.categoryName.ToLower().Contains("auto") || rpcInstance.categoryName.ToLower().Contains("cv_service"))
                contents.Category = m_IdToContentCategory[1];
            else if (rpcInstance.categoryName.ToLower().Contains("plants") || rpcInstance.categoryName.ToLower().Contains("trees") || rpcInstance.categoryName.ToLower().Contains("grass"))
                contents.Category = m_IdToContentCategory[2];
            else if (rpcInstance.categoryName.ToLower().Contains("objects") || rpcInstance.categoryName.ToLower().Contains("furniture")
                || rpcInstance.categoryName.ToLower().Contains("furn/res") || rpcInstance.categoryName.ToLower().Contains("office clutter")
                || rpcInstance.categoryName.ToLower().Contains("street clutter") || rpcInstance.categoryName.ToLower().Contains("bar & restaurant"))
            {
                contents.Category = m_IdToContentCategory[4];
            }

            else
                contents.Category = m_IdToContentCategory[6];
			if (contents.Category == null)
				goodToGo = false;

			// Content that already has one of these four channels, compared by lowercase title,
			// skips the channel, author and custom handling below.
			foreach (Channel i in contents.Channels)
			{
				if (i.Title.ToLower() == "people" || i.Title.ToLower() == "automobiles" || i.Title.ToLower() == "trees" || i.Title.ToLower() == "objects")
					goodToGo = false;
			}

			if (goodToGo)
			{
				string searchCategory = contents.Category.Name.ToLower();
				Channel categoryChannel;
				// The category's lowercase name doubles as the channel key. If no channel has that
				// title, a warning is logged and no channel is added.
				m_nameToChannel.TryGetValue(searchCategory, out categoryChannel);
				if (categoryChannel != null)
				{
					contents.Channels.Add(categoryChannel);
				}
				else
				{
					log.Warn("Something we figure doesn't work... doesn't work.");
				}

				contents.IsZalviRa = rpcInstance.isZalviraContent ?? false;

				Accounts tempAccount = null;
				// Account id 1 becomes the author when it is cached; otherwise the current user
				// does.
				m_IdToAccount.TryGetValue(1, out tempAccount);
				if (tempAccount != null)
				{
					contents.Author = tempAccount;
				}
				else
				{
					contents.Author = Context.Current.CurrentUser;
				}

				// Content not flagged ZalviRa whose author and contact differ from account 1's
				// email counts as custom and goes into the custom channel.
				if (!(contents.IsZalviRa) && (tempAccount == null || (tempAccount.Email != rpcInstance.author && tempAccount.Email != rpcInstance.contactInfo)))
				{
					// The custom channel is added unless the category channel already is that
					// channel. categoryChannel is reused, so afterwards it points to the custom
					// channel, or is null when none is cached, and the next check relies on this.
					if (categoryChannel == null || categoryChannel.Title != "Custom RPCs")
					{
						m_nameToChannel.TryGetValue("custom rpcs", out categoryChannel);
						if (categoryChannel != null)
						{
							contents.Channels.Add(categoryChannel);
						}
					}

					if (categoryChannel != null && categoryChannel.Title.ToLower() == "custom rpcs")
					{
						customContentFound = true;

						// Authorship goes to the current user when either RPC field equals their
						// email. Otherwise it goes to cached account 2 or, if that is missing, the
						// current user.
						if (rpcInstance.author == Context.Current.CurrentUser.Email || rpcInstance.contactInfo == Context.Current.CurrentUser.Email)
						{
							contents.Author = Context.Current.CurrentUser;
						}
						else
						{
							Accounts dashboardAccount = null;
							m_IdToAccount.TryGetValue(2, out dashboardAccount);
							if (dashboardAccount != null)
							{
								contents.Author = dashboardAccount;
							}
							else
							{
								contents.Author = Context.Current.CurrentUser;
							}
						}

						// Custom content takes the lowercased content name as its title. Other
						// content gets the unchanged name further down, if its title is still
						// empty.
						contents.Title = rpcInstance.contentName.ToLower();
					}
				}
			}

			ContentOldCategory oldCategory = null;
			// Old categories are matched on the exact category name. An unknown name is created
			// through the service and cached under the name the service returns, so later files
			// with the same name reuse it.
			m_IdToContentOldCategory.TryGetValue(rpcInstance.categoryName, out oldCategory);
			if (oldCategory != null)
			{
				contents.OldCategory = oldCategory;
			}
			else
			{
				contents.OldCategory = OldContentCategoryService.Create(rpcInstance.categoryName);
				if (!m_IdToContentOldCategory.ContainsKey(contents.OldCategory.Name))
				{
					m_IdToContentOldCategory.Add(contents.OldCategory.Name, contents.OldCategory);
				}
			}

			ContentType type = null;
			// ContentType is left as it was when the RPC's type id is not cached.
			m_IdToContentType.TryGetValue(rpcInstance.contentType, out type);
			if (type != null)
			{
				contents.ContentType = type;
			}

			if (string.IsNullOrEmpty(contents.Title))
				contents.Title = rpcInstance.contentName;

			CreatePreview(rpcInstance);
		}

		/// <summary>
		/// Decodes the embedded base64 preview and writes it to the image cache as the content id
		/// plus .bmp, overwriting any earlier file.
		/// </summary>
		private static void CreatePreview(RPC rpcInstance)
		{
			// A missing or invalid base64 preview is logged and no preview file is written.
			byte[] data;
			try
			{
				data = Convert.FromBase64String(rpcInstance.preview_base64);
			}
			catch (Exception ex)
			{
				log.Error("Error reading preview data - " + ex.Message);
				return;
			}
			// Ids containing characters that are not allowed in file names are rejected before the
			// path is built, which keeps the written file inside the cache folder.
			if (rpcInstance.id != null && rpcInstance.id.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				log.Error("Error accessing img cache file - invalid content id " + rpcInstance.id);
				return;
			}
			try
			{
				FileStream imageFile = new FileStream(
								string.Format(@"{0}{1}.bmp", WinUtil.Directory.CommonApplicationDataImgCache, rpcInstance.id),
								FileMode.Create);
				imageFile.Write(data, 0, data.Length);
				imageFile.Close();
			}
			catch (Exception ex)
			{
				log.Error("Error accessing img cache file - " + ex.Message);
			}
		}

		/// <summary>
		/// Maps the exact strings "auto", "plants", "people" and "objects" to ids 1 to 4. Any other
		/// string, including a differently cased one, gives 0.
		/// </summary>
		private static int StringToCat(string category)
		{
			int catId = 0;
			switch (category)
			{
				case ("auto"):
					catId = 1;
					break;
				case ("plants"):
					catId = 2;
					break;
				case ("people"):
					catId = 3;
					break;
				case ("objects"):
					catId = 4;
					break;
				default:
					break;
			}

			return catId;
		}
	}
}
