/*
 * Turns dropped or passed-in paths into conversion items shown in the list view, then processes
 * each new batch in the background. A path may be a file or a directory; directories are searched
 * recursively and filtered by extension, and accepted paths become items in the Loading state.
 * Each batch goes to Synchronization.QueueWorkerAsync with ThreadWorker, which reads RFA headers
 * into content, or builds a CreationModel for image files and queues a server notification for it.
 * The static events let other code raise and receive content and creations independently of any
 * instance, and InitialSyncComplete is exposed for binding.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using ZalviRa.Dashboard.Utility;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Dashboard.Components;
using Dashboard.Helpers;
using Dashboard.Models;
using ZalviRa.Dashboard.Utility.Models;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for CreationLoaderControl.xaml
    /// </summary>
    public partial class CreationLoaderControl : UserControl, INotifyPropertyChanged
    {
        #region Variables

        private static readonly ILog log = LogManager.GetLogger(typeof(CreationLoaderControl));
        public bool isExpanded;
        public ObservableCollection<ConversionItemModel> ConversionList { get; set; }
        /// <summary>
        /// Entries are upper case because callers upper-case the path or extension before
        /// comparing. .RFA is included, so the directory scan in AddFilesToLoader keeps Revit
        /// family files alongside images.
        /// </summary>
        public static readonly List<string> ImageExtensions = new List<string> { ".JPG", ".TIF", ".BMP", ".GIF", ".PNG", ".RFA" };

        #endregion

        #region Events

        public delegate void AddToContentListHandler(Content contentView);
        /// <summary>
        /// Static, so every subscriber sees items from every CreationLoaderControl instance, and
        /// handlers stay attached until they are removed explicitly.
        /// </summary>
        public static event AddToContentListHandler AddToContentList;

        public delegate void AddToCreatableListHandler(CreationModel creationView);
        public static event AddToCreatableListHandler AddToCreatableList;

        /// <summary>
        /// invokes the AddToContentList handler from a static method
        /// </summary>
        /// <param name="contentView"></param>
        public static void Fire_AddToContentList(Content contentView)
        {
            // Without the null check, invoking an event that has no subscribers would throw a
            // NullReferenceException.
            if (AddToContentList != null)
                AddToContentList.Invoke(contentView);
        }
      
         /// <summary>
        /// invokes the addToCReatableList helper from a static method
        /// </summary>
        /// <param name="creationView"></param>
        public static void Fire_AddToCreatableList(CreationModel creationView)
        {
            if (AddToCreatableList != null)
                AddToCreatableList.Invoke(creationView);
        }

        /// <summary>
        /// Property changed event handler for binding
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Properties

        private bool m_InitialSyncComplete;
        /// <summary>
        /// PropertyChanged is raised only when the value actually changes, so setting the same
        /// value twice notifies bindings once.
        /// </summary>
        public bool InitialSyncComplete
        {
            get { return m_InitialSyncComplete; }
            set
            {
                if (m_InitialSyncComplete != value)
                {
                    m_InitialSyncComplete = value;
                    this.OnPropertyChanged("InitialSyncComplete");
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public CreationLoaderControl()
        {
            InitializeComponent();
            // The flag is read once here and is not refreshed by this class afterwards.
            InitialSyncComplete = Context.Current.INITIAL_SCAN_COMPLETE;
            ConversionList = new ObservableCollection<ConversionItemModel>();
            // Binding the collection directly means every Add to ConversionList shows up in the
            // list view without further code.
            w_listview_Filenames.ItemsSource = ConversionList;
        }
        #endregion
        #region Threading
        /// <summary>
        /// Used by ThreadWorker to process one batch at a time per control, so overlapping drops do
        /// not interleave their work.
        /// </summary>
        private object m_listLocker = new object();
        #endregion
        
        /// <summary>
        /// Constructor with filenames to get revit info from
        /// </summary>
        /// <param name="filenames">list of filenames, could be directory or path to file </param>
        public CreationLoaderControl(string[] filenames)
        {
            // Unlike the default constructor, InitialSyncComplete is not read from Context here
            // and stays false.
            InitializeComponent();

            //loop thorugh given filenames and create Conversion Items
            ConversionList = new ObservableCollection<ConversionItemModel>();
            w_listview_Filenames.ItemsSource = ConversionList;
            
            foreach (var file in filenames)
            {
                // A path that is neither an existing file nor an existing directory is skipped
                // without any message.
                if (System.IO.File.Exists(file))
                {
                    var item = new ConversionItemModel
                    {
                        FilePath = file,
                        Filename = Path.GetFileName(file),
                        ItemStatus = ConversionItemModel.ConversionStatus.Loading
                    };
                    // The comparison is case-sensitive, so "wall.rfa" is typed RFA but "wall.RFA"
                    // is typed Creation.
                    item.Type = Path.GetExtension(file) == ".rfa" ? ConversionItemModel.EType.RFA : ConversionItemModel.EType.Creation;
                    ConversionList.Add(item);
                }
                else if (Directory.Exists(file))
                {
                    // This scan keeps only .tif and .rfa files, compared case-insensitively, which
                    // is narrower than the ImageExtensions filter used by AddFilesToLoader.
                    var _files = Directory.GetFiles(file,"*.*",SearchOption.AllDirectories).Where(x=> x.ToLower().EndsWith(".tif") || x.ToLower().EndsWith(".rfa")).ToArray();
                    foreach (var temp in _files)
                    {
                        var item = new ConversionItemModel
                        {
                            FilePath = temp,
                            Filename = Path.GetFileName(temp),
                            ItemStatus = ConversionItemModel.ConversionStatus.Loading
                        };
                        item.Type = Path.GetExtension(temp) == ".rfa" ? ConversionItemModel.EType.RFA : ConversionItemModel.EType.Creation;
                        ConversionList.Add(item);
                    }
                }
            }

            // Unlike AddFilesToLoader, no duplicate check is made, so a path listed twice is added
            // twice. The worker receives a copy of the collection, so later additions to
            // ConversionList do not change the batch it iterates. The items themselves are shared,
            // so their status updates appear in the list view.
            Synchronization.QueueWorkerAsync(ThreadWorker, new ObservableCollection<ConversionItemModel>(ConversionList));
        }
        #region Methods

        /// <summary>
        /// Called when files are dropped
        /// </summary>
        private void w_rectangle_overlay_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // The FileDrop format carries an array of full paths, which may be files or
                // folders.
                var files = (string[])e.Data.GetData(DataFormats.FileDrop);

                AddFilesToLoader(files);
            }
        }
        /// <summary>
        /// Adds creation items to conversion list, from list of filenames
        /// </summary>
        /// <param name="filenames"> </param>
        public void AddFilesToLoader(string[] filenames)
        {
            // Holds only the items added in this call, so the worker processes just the new batch
            // and not the whole list.
            var newList = new ObservableCollection<ConversionItemModel>();
            foreach(var file in filenames)
                if (ConversionList.Any(x => x.FilePath == file))
                    continue;
                else
                {
                    if (System.IO.File.Exists(file))
                    {
                        var item = new ConversionItemModel
                        {
                            FilePath = file,
                            Filename = Path.GetFileName(file),
                            ItemStatus = ConversionItemModel.ConversionStatus.Loading
                        };

                        item.Type = Path.GetExtension(file) == ".rfa" ? ConversionItemModel.EType.RFA : ConversionItemModel.EType.Creation;

                        if (!ConversionList.Any(x => x.FilePath == file))
                        {
                            ConversionList.Add(item);
                            newList.Add(item);
                        }
                    }
                    else if (Directory.Exists(file))
                    {
                        var dir_files = Directory.GetFiles(file, "*.*", SearchOption.AllDirectories).ToList();
                        // Filters the list in place. Entries whose upper-cased path ends with none
                        // of the ImageExtensions are removed.
                        for (var i = 0; i < dir_files.Count; i++)
                        {
                            var flag = false;
                            foreach (var graphicsExt in ImageExtensions)
                            {
                                if (!dir_files[i].ToUpper().EndsWith(graphicsExt)) continue;
                                flag = true;
                                break;
                            }
                            if (!flag)
                            {
                                dir_files.RemoveAt(i);
                                // Stepping back after RemoveAt keeps the next element from being
                                // skipped. Example: for ["a.txt", "b.png"], index 0 is removed, i
                                // goes to -1, and the loop increments it back to 0 to test
                                // "b.png".
                                --i;
                            }
                        }

                        foreach (var dir_file in dir_files)
                        {
                            var item = new ConversionItemModel
                            {
                                FilePath = dir_file,
                                Filename = Path.GetFileName(dir_file),
                                ItemStatus = ConversionItemModel.ConversionStatus.Loading
                            };

                            item.Type = Path.GetExtension(dir_file) == ".rfa" ? ConversionItemModel.EType.RFA : ConversionItemModel.EType.Creation;

                            // This per-file check stops a file that was already dropped on its
                            // own, or found in an earlier folder, from being listed twice.
                            if (!ConversionList.Any(x => x.FilePath == dir_file))
                            {
                                ConversionList.Add(item);
                                newList.Add(item);
                            }
                        }
                    }
                }
            // The batch is queued even when it is empty; the worker then loops over nothing.
            Synchronization.QueueWorkerAsync(ThreadWorker, newList);
        }
        /// <summary>
        /// ThreadWorker processes templates and creations asynchronously
        /// </summary>
        /// <param name="obj">Conversionitems to process</param>
        private void ThreadWorker(object obj)
        {
            // Any argument other than an ObservableCollection<ConversionItemModel> makes the cast
            // yield null, and the method does nothing.
            var list = obj as ObservableCollection<ConversionItemModel>;

            if (list != null)
                lock (m_listLocker)
                {
                    foreach (var item in list)
                    {
                        if (item.Type == ConversionItemModel.EType.RFA)
                        {
                            //gets the revit information from raw revit's file header
                            Contents content;
                            // The content produced from the file header replaces the item's
                            // Content, and the item is marked Convertible once the call returns.
                            RevitFileHelper.RFA2Content(item.FilePath, item.Filename, out content);
                            item.Content = content;
                            item.ItemStatus = ConversionItemModel.ConversionStatus.Convertible;
                        }
                        else
                        {
                            var file = new FileInfo(item.FilePath);

                            // .JPG is in ImageExtensions but is excluded here, so JPEG files
                            // always end up Unconvertible.
                            if (ImageExtensions.Contains(file.Extension.ToUpper()) && file.Extension.ToUpper() != ".JPG")
                            {
                                var creation = new CreationModel(file);
                                if (creation.Status == CreationStatus.Unavailable)
                                    item.ItemStatus = ConversionItemModel.ConversionStatus.Unconvertible;
                                else
                                {
                                    // When nobody subscribes to AddToCreatableList, no
                                    // notification is queued and the item keeps the status it
                                    // already had.
                                    if (AddToCreatableList != null)
                                    {
                                        var temp = new CreationHelper.CreationViewAndListItem { Item = item, View = creation };

                                        //adds creation to server
                                        item.ItemStatus = ConversionItemModel.ConversionStatus.Loading;

                                        // The item and its CreationModel are passed together, so
                                        // NotifyServer receives both the list entry and the
                                        // creation view for that file.
                                        Synchronization.QueueWorker(CreationHelper.NotifyServer, temp);
                                    }
                                }
                            }
                            else
                            {
                                item.ItemStatus = ConversionItemModel.ConversionStatus.Unconvertible;
                            }

                        }


                    }
                }
        }

        /// <summary>
        ///  Raises the PropertyChanged event.
        /// </summary>
        private void OnPropertyChanged(string property)
        {
           
            // Exceptions thrown by subscribers are caught here and only their message is logged,
            // so they never reach the property setter that raised the event.
            try
            {
                // Copying the event to a local first means an unsubscribe between the null check
                // and the call cannot leave a null delegate to invoke.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    var eventArgs = new PropertyChangedEventArgs(property);
                    handler(this, eventArgs);
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
            }
        }

        #endregion
    }
}
