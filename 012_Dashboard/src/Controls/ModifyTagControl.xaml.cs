/*
 * Lets the user edit the tags that a set of contents has in common. InitializeTagControl keeps the
 * contents in ContentMultiple, fills TagCollection with the non-void tags shared by every item,
 * and subscribes to ArgonSync batch updates. Typing a tag adds it to every content. Clicking a tag
 * voids it on every content and pushes it onto an undo stack, and undo restores it. Each of these
 * edits sets m_CollectionDirty, which is the only thing that lets SaveTags merge and batch-update
 * the contents through ContentService, raise the static OnFinishedBatchUpdateContent event and
 * swap in the merged list. When ArgonSync reports a finished update, the incoming contents are
 * merged into ContentMultiple by Guid and the shared tag list is rebuilt.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dashboard.Models;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Domain;
using System.Linq;
using System.Windows.Media.Imaging;
using WinUtil;
using Dashboard.Helpers;
using ZalviRa.Dashboard.Utility;
using Common.Logging;
using System.Diagnostics;
using static ZalviRa.Dashboard.Utility.IntermediateServices;
using Dashboard.Components;
using Converter = ZalviRa.Dashboard.Utility.Converter;

namespace Dashboard.Controls
{
    public partial class ModifyTagControl : UserControl, INotifyPropertyChanged
    {
        #region private class

        /// <summary>
        /// Record of one removed tag, kept so undo can put the same TagModel instance back at the
        /// position it held.
        /// </summary>
        private class TagView
        {
            /// <summary>
            /// Text of the tag
            /// </summary>
            public string Text { get; set; }

            /// <summary>
            /// Position in TagCollection taken before removal; it stays correct because undo pops
            /// the stack, reversing removals in the opposite order.
            /// </summary>
            public int Index { get; set; }

            public TagModel TagModelReference { get; set; }
        }

        #endregion

        #region constructor
        public ModifyTagControl(IList<ZalviRa.Elements.Hydrogen.Domain.Contents> contentList)
        {
            InitializeComponent();
            // Bound before InitializeTagControl fills the collection, so the list view picks up
            // the adds through collection change notifications.
            w_listview_tags.ItemsSource = TagCollection;
            InitializeTagControl(contentList);
            // The handler below saves when focus leaves the whole control while IsExpanded is set.
            LostFocus += ModifyTagControl_LostFocus;
            w_textbox_addtag.TextChanged += w_textbox_addtag_TextChanged;
        }

        /// <summary>
        /// Puts the placeholder back whenever the box is emptied while it is not being typed in.
        /// </summary>
        void w_textbox_addtag_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The placeholder comes back only when the box has no keyboard focus, so KeyDown
            // clearing the box while the user types does not bring it straight back.
            if (w_textbox_addtag.Text == string.Empty && !w_textbox_addtag.IsKeyboardFocusWithin)
            {
                w_textbox_addtag.Text = "Add Tag";
            }
        }
        #endregion

        #region DELEGATES

        #region OnFinishedBatchUpdate

        /// <summary>
        /// Receives the merged contents that SaveTags produced.
        /// </summary>
        public delegate void OnFinishedBatchUpdateContentHandler(List<Contents> arg);

        /// <summary>
        /// Static, so one subscriber hears saves from every instance of this control.
        /// </summary>
        public static event OnFinishedBatchUpdateContentHandler OnFinishedBatchUpdateContent;
        #endregion
        
        #region OnFinishedModifyTag

        public delegate void OnFinishedModifyTagHandler(IList<Contents> args);

        public static event OnFinishedModifyTagHandler OnFinishedModifyTag;
        #endregion

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region private properties

        /// <summary>
        /// Contents being edited. Each add, remove and undo changes every item here, and SaveTags
        /// replaces the list with the merged result.
        /// </summary>
        public IList<Contents> ContentMultiple { get; set; }

        private SelectionMode m_CurrentSelectionMode;

        /// <summary>
        /// Multiple when more than one content is being edited, otherwise Single, including for an
        /// empty list.
        /// </summary>
        public SelectionMode CurrentSelectionMode
        {
            get { return m_CurrentSelectionMode; }
            set
            {
                if (m_CurrentSelectionMode != value)
                {
                    m_CurrentSelectionMode = value;
                    OnPropertyChanged("CurrentSelectionMode");
                }
            }
        }

        private Contents m_ContentSingle;

        /// <summary>
        /// First content of the list, or null when the list is empty.
        /// </summary>
        public Contents ContentSingle
        {
            get { return m_ContentSingle; }
            set
            {
                if (m_ContentSingle != value)
                {
                    m_ContentSingle = value;
                    OnPropertyChanged("ContentSingle");
                }
            }
        }

        /// <summary>
        /// Tags shared by all contents, shown by w_listview_tags.
        /// </summary>
        public ObservableCollection<TagModel> TagCollection = new ObservableCollection<TagModel>();
        private string m_MultipleSelectLayoutColor;
        /// <summary>
        /// Layout color of the first content's category, or neutral gray when the contents'
        /// category colors differ.
        /// </summary>
        public string MultipleSelectLayoutColor
        {
            get { return m_MultipleSelectLayoutColor; }
            set
            {
                if (m_MultipleSelectLayoutColor != value)
                {
                    m_MultipleSelectLayoutColor = value;
                    OnPropertyChanged("MultipleSelectLayoutColor");
                }
            }
        }

        private int m_ContentListCount;
        public int ContentListCount
        {
            get { return m_ContentListCount; }
            set
            {
                if (m_ContentListCount != value)
                {
                    m_ContentListCount = value;
                    OnPropertyChanged("ContentListCount");
                }
            }
        }

        /// <summary>
        /// Last-in-first-out history of removals that undo walks back.
        /// </summary>
        private Stack<TagView> m_removedTags = new Stack<TagView>();

        private static readonly ILog log = LogManager.GetLogger(typeof(ModifyTagControl));

        /// <summary>
        /// Set by every add, remove and undo, and cleared by reinitialization and by a completed
        /// save. SaveTags does nothing while it is false.
        /// </summary>
        private bool m_CollectionDirty;
        #endregion
        /// <summary>
        /// Read only by the LostFocus handler to decide whether to save.
        /// </summary>
        public bool IsExpanded;

        #region private methods
        public void ReinitializeTagControl(IList<ZalviRa.Elements.Hydrogen.Domain.Contents> contentList)
        {
            log.Debug(string.Format("Modify Tag Control reinitializing with new content...COUNT {0}", contentList.Count));
            TagCollection.Clear();
            m_removedTags.Clear();
            ContentMultiple.Clear();
            // Clearing the flag means the new contents are not saved until the user edits them.
            m_CollectionDirty = false;
            InitializeTagControl(contentList);
            // Focus is queued at Input priority, so it runs after dispatcher work of higher
            // priority and the add box ends up with keyboard focus.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new System.Action(() => { w_textbox_addtag.Focus(); System.Windows.Input.Keyboard.Focus(w_textbox_addtag); }));
        }

        public void InitializeTagControl(IList<ZalviRa.Elements.Hydrogen.Domain.Contents> contentList)
        {
            // Reset first so that an empty list leaves ContentSingle null.
            ContentSingle = null;
            ContentMultiple = contentList;
            ContentListCount = contentList.Count();

            ICollection<ContentTag> tags = null;

            if (contentList.Count > 0)
            {

                ContentSingle = contentList[0];

                // The first content's color becomes the reference that the check below compares
                // every content against.
                MultipleSelectLayoutColor = ContentSingle.Category.Layout.ColorHex;
            }


            CurrentSelectionMode = (contentList.Count > 1) ? SelectionMode.Multiple : SelectionMode.Single;

            //If any of the objects in the content list is not a member of the same category,
            //then the multiplesection color should be neutral.
            if (contentList.Any(x => x.Category.Layout.ColorHex != MultipleSelectLayoutColor))
            {
                MultipleSelectLayoutColor = "#ff3c3c3c";
            }

            int index = 0;
            var list = contentList.ToList();

            // Leaves tags null only when the list is empty.
            MultipleIntersect(index, ref list, ref tags);

            if (tags != null)
            {
                foreach (ContentTag tag in tags)
                {
                    TagCollection.Add(new TagModel(tag));
                }
            }
            // Removing before adding means repeated initialization keeps a single subscription, so
            // the handler runs once per event.
            ArgonSync.OnFinishedBatchUpdateContent -= new ArgonSync.OnFinishedBatchUpdateContentHandler(Synchronization_OnFinishedBatchUpdateContent);
            ArgonSync.OnFinishedBatchUpdateContent += new ArgonSync.OnFinishedBatchUpdateContentHandler(Synchronization_OnFinishedBatchUpdateContent);

        }

        /// <summary>
        /// Recursively narrows tags to those present, non-void, on every content. Example: A{x,y},
        /// B{y,z}: the first call seeds {x,y} from A, the second intersects with A again and keeps
        /// {x,y}, the third intersects with B and gives {y}, and the fourth returns at i == 2. It
        /// returns early with an empty set as soon as no tag is left.
        /// </summary>
        private void MultipleIntersect(int i, ref List<Contents> contents, ref ICollection<ContentTag> tags)
        {
            if (i == contents.Count)
            {
                return;
            }


            if (tags == null)
            {
                // Seeding does not advance i, so the next call intersects contents[i] with itself,
                // which leaves the set unchanged.
                tags = contents[i].Tags.Where(x => !x.IsVoid).Select(x => x.ContentTag).ToList();

                //if the NULL CHECK comes back negative, forcibly exit loop
                if (tags == null)
                {
                    i = contents.Count;
                }
            }

            else
            {
                var list = contents[i++].Tags.Where(x => !x.IsVoid).Select(x => x.ContentTag).ToList();

                // Intersect matches on ContentTag's default equality and drops duplicates.
                var intersect = tags.Intersect(list).ToList();

                tags = intersect;

                if (tags.Count == 0)
                {
                    return;
                }
            }

            MultipleIntersect(i, ref contents, ref tags);
        }

        private void ModifyTagControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // LostFocus bubbles up from child elements. The IsKeyboardFocusWithin check below
            // saves only once focus has left the whole control.
            if (w_textbox_addtag.Text == string.Empty)
            {
                w_textbox_addtag.Text = "Add Tag";
            }

            if (!IsKeyboardFocusWithin && IsExpanded)
            {
                SaveTags();
            }
        }

        private void w_textbox_addtag_Loaded(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).Focus();
        }

        /// <summary>
        /// Occurs when a user adds one or more words.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void w_textbox_addtag_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {


            // Enter or the comma key commits the current text.
            if (e.Key.ToString() == "Return" || e.Key.ToString() == "OemComma")
            {
                // Text still showing the placeholder is not treated as tags.
                if (!w_textbox_addtag.Text.Trim().ToLower().Contains("add tag"))
                {
                    // Example: "Red, Blue  green" becomes ["red", "blue", "green"].
                    var tStringArray = w_textbox_addtag.Text.Trim().ToLower().Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries); //split on whitespace and commas

                    for (int i = 0; i < tStringArray.Length; i++)
                    {
                        // Cleaned after lower-casing, and the cleaned value is what gets compared
                        // and stored.
                        tStringArray[i] = Converter.Strings.Clean(tStringArray[i]);

                        // A word repeated in one entry is added once, because after the first add
                        // it is found in TagCollection.
                        if (!TagCollection.Any(x => x.Value.ToLower() == tStringArray[i])) //if the tag isn't already in the control's collection...
                        {
                            //first check if the tag exists in the db, if not create it, then add to collection
                            ContentTag cTag = ContentService.GetTag(tStringArray[i]);

                            //if the tag isn't in the system, create it
                            if (cTag == null)
                            {
                                cTag = new ContentTag { Value = tStringArray[i] };
                                ContentService.Create(cTag);
                            }


                            TagCollection.Add(new TagModel(cTag));
                            foreach (var content in ContentMultiple)
                            {
                                // Contents without a link to this tag get a new one. Contents that
                                // already have a link have it revived, matched by Value, even if
                                // it was not void.
                                if (!content.Tags.Any(x => x.ContentTag.Id == cTag.Id)) //content does not have this tag
                                {
                                    content.Tags.Add(new ContentToTag { Author = Context.Current.CurrentUser, Content = content, ContentTag = cTag, DateAdded = DateTime.UtcNow });
                                }

                                //if this content has a current relationship with the tag, but it's a Void, recover it
                                else
                                {
                                    ContentToTag recover = content.Tags.Where(x => x.ContentTag.Value == cTag.Value).FirstOrDefault();
                                    recover.Author = Context.Current.CurrentUser;
                                    recover.IsVoid = false; //recover it by setting IsVoid to false, the save logic will do the rest.
                                }
                                // Every content is marked unsynchronized, including those whose
                                // link did not change.
                                content.IsSynchronized = false;
                                m_CollectionDirty = true;
                            }
                        }
                        //else leave the tag alone
                    }

                }




                // The placeholder set here is cleared again by the check below during the same key
                // press.
                w_textbox_addtag.Text = "Add Tag";




            }


            // Runs on every key press, so typing into the placeholder replaces it instead of
            // appending to it.
            if (w_textbox_addtag.Text.Contains("Add Tag"))
            {
                w_textbox_addtag.Text = string.Empty;
            }
        }

        private void w_textbox_addtag_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking into the box clears the placeholder so the user starts from an empty box.
            if (string.Equals(w_textbox_addtag.Text, "Add Tag"))
            {
                w_textbox_addtag.Text = string.Empty;
            }
        }


        private void TagControl_Click(object sender, RoutedEventArgs e)
        {
            // The clicked tag's data context is the TagModel it displays.
            var removedItem = (sender as FrameworkElement).DataContext as TagModel;
            int index = TagCollection.IndexOf(removedItem); //get the index before it's removed
            TagCollection.RemoveAt(index);
            m_removedTags.Push(new TagView { Text = removedItem.Value, Index = index, TagModelReference = removedItem });
            foreach (var content in ContentMultiple)
            {
                // The link is voided rather than removed, so the save can act on it and undo can
                // revive it.
                var contentTag = content.Tags.Where(x => x.ContentTag == removedItem.TagReference).FirstOrDefault();
                if (contentTag != null)
                {
                    contentTag.Author = Context.Current.CurrentUser;
                    contentTag.IsVoid = true;
                }
                // Marked unsynchronized even when the content had no link to the tag.
                content.IsSynchronized = false;
            }

            m_CollectionDirty = true;
        }

        private void w_button_undo_Click(object sender, RoutedEventArgs e)
        {
            if (m_removedTags.Count > 0)
            {
                var entry = m_removedTags.Pop();
                // Reinserts the same instance at its old index, restoring the original order.
                TagCollection.Insert(entry.Index, entry.TagModelReference);
                foreach (var content in ContentMultiple)
                {
                    var contentTag = content.Tags.Where(x => x.ContentTag == entry.TagModelReference.TagReference).FirstOrDefault();
                    contentTag.IsVoid = false;
                    content.IsSynchronized = false;
                }
                m_CollectionDirty = true;
            }

        }

        private void w_button_save_Click(object sender, RoutedEventArgs e)
        {
            SaveTags();
            var win = Application.Current.MainWindow as MainWindow;
            // Saves, then asks the main window to close the tag editor.
            win.UnloadTagEditor(true);
        }
        /// <summary>
        /// Does nothing when there are no contents or no unsaved edits. Otherwise it merges the
        /// contents, batch-updates the result, tells subscribers, and adopts the result as
        /// ContentMultiple.
        /// </summary>
        public void SaveTags()
        {
            //if there are 0 objects, or the collection isn't dirty, don't bother
            if (ContentMultiple.Count > 0 && m_CollectionDirty)
            {

                log.Info("Content tag save started at: " + DateTime.Now);

                IList<Contents> resultList = new List<Contents>();

                for (var i = 0; i < ContentMultiple.Count; i++)
                {
                    log.Debug("PRIOR TO SAVING OBJECT AND TAG COLLECTION");
                    foreach (var tag in ContentMultiple[i].Tags)
                    {
                        log.Debug(string.Format("TAG {0} ID IS: {1}", tag.ContentTag.Value, tag.Id));
                    }
                }

                resultList = ContentService.BatchMerge(ContentMultiple);
                ContentService.BatchUpdate(resultList, true);
                // The handler is copied into a local first, so an unsubscribe between the null
                // check and the call cannot cause a null call.
                var handler = OnFinishedBatchUpdateContent;
                if (handler != null)
                {
                    // Subscribers get a new List rather than resultList itself.
                    handler(resultList.ToList());
                }
                
                // Later edits and saves act on the merged instances.
                ContentMultiple = resultList;

                for (var i = 0; i < resultList.Count; i++)
                {
                    log.Debug("AFTER SAVING OBJECT AND TAG COLLECTION");
                    foreach (var tag in resultList[i].Tags)
                    {
                        log.Debug(string.Format("TAG {0} ID IS: {1}", tag.ContentTag.Value, tag.Id));
                    }
                }

                m_CollectionDirty = false;
                log.Info("Content tag save ended at: " + DateTime.Now);
            }
        }

        /// <summary>
        /// Runs on the UI thread through the dispatcher. Each incoming content whose Guid is in
        /// ContentMultiple has its tags merged with the local ones and then replaces the local
        /// item. The shared tag list is then recomputed.
        /// </summary>
        void Synchronization_OnFinishedBatchUpdateContent(List<Contents> arg)
        {
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                var contents = arg;
                if (contents != null)
                {
                    foreach (var content in contents)
                    {
                        // A List copy is made because IList has no FindIndex.
                        var contentClone = ContentMultiple.ToList();
                        int currentIndex = contentClone.FindIndex(x => x.Guid == content.Guid);
                        if (currentIndex > -1)
                        {
                            content.Tags = ContentService.MergeContentTags(content.Tags, ContentMultiple[currentIndex].Tags, content);
                            ContentMultiple[currentIndex] = content;
                        }
                    }

                    ICollection<ContentTag> tags = null;
                    int index = 0;
                    var list = ContentMultiple.ToList();

                    MultipleIntersect(index, ref list, ref tags);
                    // With no contents, tags stays null and the displayed list is left as it was.
                    if (tags != null)
                    {
                        TagCollection.Clear();
                        foreach (ContentTag tag in tags)
                        {
                            TagCollection.Add(new TagModel(tag));
                        }
                    }
                }
            }));
        }
        #region deprecated
        /// <summary>
        /// Builds a bitmap from the image cache file named after the content's Guid. When that file
        /// is missing it falls back to no_rfa_image.bmp for the "rfa" category and to no_image.bmp
        /// otherwise.
        /// </summary>
        private BitmapImage CreateImage(Contents content)
        {
            string pname = content.Guid; //the reference product
            ContentCategory type = content.Category;
            string currentImagePath = string.Format("{0}{1}.bmp", Directory.CommonApplicationDataImgCache, pname);
            BitmapImage img = new BitmapImage();


            try
            {
                img.BeginInit();
                // OnLoad reads the whole file at EndInit, so the file is not kept open afterwards.
                img.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;


                if (System.IO.File.Exists(currentImagePath) && !string.IsNullOrEmpty(pname))
                {


                    // System.Drawing throws OutOfMemoryException for a file it cannot decode as an
                    // image, which sends such files to the no_image fallback below.
                    using (System.Drawing.Image.FromFile(currentImagePath)) { }

                    img.UriSource = new Uri(currentImagePath);


                }
                else
                {


                    if (type.Name.ToLower() == "rfa")
                    {
                        img.UriSource = new Uri(string.Format("{0}{1}", Directory.CommonApplicationDataImgCache, "no_rfa_image.bmp"));
                    }
                    else
                    {
                        img.UriSource = new Uri(string.Format("{0}{1}", Directory.CommonApplicationDataImgCache, "no_image.bmp"));
                    }


                }

                img.EndInit();
            }
            catch (OutOfMemoryException)
            {
                log.Error("Error loading image file: " + currentImagePath + "; reverted to no_image.bmp");
                // The same BitmapImage is still inside BeginInit, so pointing it at the fallback
                // and ending initialization finishes it.
                img.UriSource = new Uri(string.Format("{0}{1}", Directory.CommonApplicationDataImgCache, "no_image.bmp"));
                img.EndInit();
            }
            catch (Exception ex)
            {
                // Other failures are only logged, and the image is returned as it stands.
                log.Error("Error loading image - " + ex.Message);
            }


            return img;
        }
        #endregion

        private void OnPropertyChanged(string property)
        {
            // A local copy of the handler keeps the null check and the call consistent.
            PropertyChangedEventHandler propertyChangedEventHandler = PropertyChanged;
            if (propertyChangedEventHandler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(property);
                propertyChangedEventHandler(this, e);
            }
        }

        #endregion
    }
}
