/*
 * Removes invalid entries from a content list in place. An entry is invalid if it has no category,
 * a category ID outside 1 to 7, or no title, description or guid, and any entry whose checks throw
 * is removed too. Bad entries are first collected and then removed after the loop, because
 * removing from a list during foreach makes the enumerator throw.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Beryllium.AMCPOC
{
    internal class ContentVerifier
    {
        #region Private variables

        private static readonly ILog log =LogManager.GetLogger(typeof(ContentVerifier));

        #endregion

        public void VerifyContent(ref IList<Contents> contentsList)
        {
            // Check for invalid categories
            log.Debug("Validating Content");
            IList<Contents> remove = new List<Contents>();

            foreach (Contents content in contentsList)
            {
                try
                {
                    // Checked first, because the range test below would dereference a null
                    // category.
                    if (content.Category == null)
                    {
                        log.Error(string.Format("Content validation failed.  For {0}", content.Title));
                        remove.Add(content);
                        continue;
                    }
                    
                    // For example, category IDs 0 and 8 are rejected, while 1 through 7 pass if
                    // the three strings are non-null.
                    if ((content.Category.Id > 7) || (content.Category.Id < 1) || 
                        (content.Title == null) || (content.Description == null) || 
                        (content.Guid == null))
                    {
                        if (content.Guid != null)
                        {
                            log.Error(string.Format("Content error. guid = {0}", content.Guid));
                        }
                        else
                        {
                            log.Error("Content error, no guid");
                        }
                        remove.Add(content);
                    }
                }
                catch (Exception e)
                {
                    log.Error(e.ToString());
                    remove.Add(content);
                }
            }

            foreach (Contents content in remove)
            {
                log.Debug("Removing content " + content.Title);
                // Remove deletes the first element that Equals the entry, so only one copy is
                // removed per collected reference.
                contentsList.Remove(content);
            }
        }
    }
}
