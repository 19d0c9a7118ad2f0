/*
 * Lets the user turn items from the creation loader into finished RPC content. Items arrive
 * through the loader's AddToCreatableList event and are added to the bound list on the UI thread.
 * The Apply button hands each Ready item that is not already running to
 * Synchronization.QueueWorkerAsync, which runs MakeRPC with that model. MakeRPC converts the
 * height to inches, fills the content object, builds the output under a process-wide lock, then
 * saves the content, copies the file to the download directory and sets the model's status. Clear
 * removes Queued or Unavailable items with their matching conversion entries, and a change to the
 * default units is pushed to every listed item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using Common.Logging;

using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Dashboard.Utility;
using static ZalviRa.Dashboard.Utility.IntermediateServices;
using ZalviRa.Elements.Hydrogen.Utility;
using static ZalviRa.Dashboard.Utility.Constant;
using ZalviRa.Elements.Mercury.Core;
using Dashboard.Components;
using Dashboard.Models;
using Dashboard.Helpers;

namespace Dashboard.Controls
{
    public partial class CreationControl : UserControl
    {
        /// <summary>
        /// A single logger shared by every instance of the control.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(CreationControl));
        private Channel customChannel;

        /// <summary>
        /// Class constructor, initializes the creation control and subscribes
        /// to static events from the loader control and the main window.
        /// </summary>
        public CreationControl()
        {
            InitializeComponent();

            CreationLoaderControl.AddToCreatableList += new CreationLoaderControl.AddToCreatableListHandler(CreationLoaderControl_AddToCreatableList);
            MainWindow.OnCreationHeightDefaultChanged += new MainWindow.OnCreationHeightDefaultChangedHandler(Context_OnCreationHeightDefaultChanged);

            // Creates the working directories when the control is built, before any creation can
            // be started.
            CreationService.CreateDirectories();
        }

        /// <summary>
        /// May be raised off the UI thread, so Dispatcher.Invoke runs the body synchronously on the
        /// dispatcher thread that owns the bound Contents collection. The Contains check keeps the
        /// same model from being listed twice.
        /// </summary>
        void CreationLoaderControl_AddToCreatableList(CreationModel creationView)
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    var list = this.w_listview_creation;
                    if (list != null)
                    {
                        if (!list.Contents.Contains(creationView))
                        {
                            list.Contents.Add(creationView);
                        }
                    }
                    else
                    {
                        log.Error("ERROR - Could not retrieve creation list view to add new creatable content.");
                    }
                }), null);
         
        }
        
        #region Buttons

        private void w_button_apply_Click(object sender, RoutedEventArgs e)
        {
            List<CreationModel> workQueue = null;
            if (this.w_listview_creation != null)
            {
                // Only Ready items with IsAlive false are taken, so items already handed to a
                // worker are skipped on a repeated click.
                workQueue = w_listview_creation.Contents.Where(x => x.Status == CreationStatus.Ready && !x.IsAlive).ToList();
                // The trailing ToList forces the Select to run; without it the deferred lambda
                // would never execute and NotQueued would stay unchanged.
                workQueue.Select(x => { x.NotQueued = false; return x; }).ToList();

                if (workQueue != null)
                {
                    for (int i = 0; i < workQueue.Count; i++)
                    {
                        // IsAlive is set before queueing so a second Apply click cannot queue the
                        // same model again.
                        workQueue[i].IsAlive = true;
                        Synchronization.QueueWorkerAsync(MakeRPC, workQueue[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the height in whole inches, rounding half up. An unparsable string leaves 0, and
        /// a unit outside the four cases also gives 0. Example: 170 cm gives 66.93, the cast gives
        /// 66, and the fraction 0.93 is at least 0.5, so the result is 67. 5.5 feet gives exactly
        /// 66.
        /// </summary>
        private int ConvertHeightToInches(ZalviRa.Dashboard.Utility.Constant.Units inputUnits, String inputHeight)
        {
            double tmpHeight = 0;
            double inchHeight = 0;
            Double.TryParse(inputHeight, out tmpHeight);

            switch (inputUnits)
            {
                case Units.Cm:
                    inchHeight = (double)(tmpHeight / 2.54);
                    break;
                case Units.Feet:
                    inchHeight = (double)(tmpHeight * 12);
                    break;
                case Units.Inch:
                    inchHeight = (double)tmpHeight;
                    break;
                case Units.Meter:
                    inchHeight = (double)(tmpHeight / 0.0254);
                    break;
            }

            int finalHeight = (int)inchHeight;
            // if it is x.5 or higher then round up, otherwise it is already rounded down by casting
            if(inchHeight - finalHeight >= 0.5)
                finalHeight += 1;
            return finalHeight;
        }
        /// <summary>
        /// Static, so only one CreateRpcFromFiles call runs at a time across all instances and
        /// worker threads.
        /// </summary>
        private static readonly object m_creatorLock = new Object();
        /// <summary>
        /// Worker body run by the queue with a CreationModel as its state. It ends with the status
        /// set to Finished on success and Unavailable on error, and leaves the status unchanged if
        /// the creation was cancelled.
        /// </summary>
        private void MakeRPC(object o)
        {
            int finalHeight = 0;
            String rpcFilename = "";
            String filename = "";
            bool execute = false;
            CreationService creator = null;
            CreationService.CreationView view = null;
            RPC rpc = null;

            var m = (CreationModel)o;
            m.IsRendered = true;
            log.Debug("ThreadID " + Thread.CurrentThread.ManagedThreadId + " has begun to MakeRPC for title " + m.Title);
            if (m != null)
            {
                try
                {
                    creator = new CreationService();
                    // Forwards the service's progress reports to the model so the list can show
                    // progress while creation runs.
                    creator.CreationProgressUpdated += new CreationService.CreationProgressUpdatedHandler(m.UpdateProgress);
                    view = m as CreationService.CreationView;
                    creator.BeginCreation(m.ImageFileLocation, ref view, m.PreviewImage);

                    finalHeight = ConvertHeightToInches(m.Units, m.Height);
                    // Spaces become underscores before Converter.Strings.Clean runs. For example,
                    // "My Part" becomes "My_Part" first.
                    rpcFilename = m.Title.Replace(" ", "_");
                    rpcFilename = Converter.Strings.Clean(rpcFilename);

                    m.ContentObject.Title = m.Title;
                    m.ContentObject.Height = finalHeight;
                    m.ContentObject.Filename = rpcFilename;
                    // Records the executing assembly's version in the description.
                    m.ContentObject.Description = "Created by Dashboard v" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    // lock this stage as it is extremely memory intensive
                    lock (m_creatorLock)
                    {
                        log.Debug("Starting Creation for RPC: " + m.Title);
                        // The return value is either the output file path or the literal
                        // "Cancelled", and the check below depends on this.
                        m.CreationOutput = creator.CreateRpcFromFiles("Custom", ref view, Context.Current.CurrentUser, m.ContentObject);
                    }
                    // On "Cancelled", the save, the copy and the status change are all skipped.
                    if (m.CreationOutput != "Cancelled")
                    {
                        rpc = new RPC(m.CreationOutput);
                        execute = false;

                        // Rebuilds the model's content object by ref from the newly built RPC,
                        // using the output path.
                        Helpers.Conversion.Content.RPCInstanceToContents(rpc, ref m.m_ContentObject, m.CreationOutput, ref execute);
                        // The content is saved as hidden.
                        m.ContentObject.IsHidden = true;
                        ContentService.Update(m.ContentObject);
                        // send file to the facility output
                        if (!Directory.Exists(Context.Current.Session.DownloadDirectory))
                        {
                            Directory.CreateDirectory(Context.Current.Session.DownloadDirectory);
                        }
                        // The file name after the last backslash is appended directly to
                        // DownloadDirectory with no separator added, so that directory value must
                        // already end with one.
                        filename = Context.Current.Session.DownloadDirectory + m.CreationOutput.Substring(m.CreationOutput.LastIndexOf('\\') + 1);
                        // File.Copy without the overwrite flag throws if the target already
                        // exists. The catch below then marks the item ERROR, and it becomes
                        // Unavailable.
                        System.IO.File.Copy(m.CreationOutput, filename);

                        m.Status = CreationStatus.Finished;

                        creator.Dispose();
                    }
                }
                catch (Exception ex) // 'catch all' exceptions to prevent crashing
                {
                    log.Error(ex);
                    // Any failure is turned into the "ERROR" marker instead of being passed on to
                    // the worker queue.
                    m.CreationOutput = "ERROR";
                }

                // Only the "ERROR" marker changes the status here, so a cancelled item keeps its
                // previous status.
                if (m.CreationOutput == "ERROR")
                {
                    m.Status = CreationStatus.Unavailable;
                }
                log.Info("Creation finished!  process output: " + m.CreationOutput + " ID: " + m.ContentObject.Id);

            }
        }

        /// <summary>
        /// Removes Queued and Unavailable items from the creation list, along with the loader's
        /// conversion entries that share the item's file name. It then removes every conversion
        /// entry marked Unconvertible or ServerError.
        /// </summary>
        private void w_button_clear_Click(object sender, RoutedEventArgs e)
        {
            CreationListView list = this.w_listview_creation;
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            ConversionItemModel item = null;
            if (list != null)
            {
                for (int i = 0; i < list.Contents.Count; i++)
                {
                    if (list.Contents[i].Status == CreationStatus.Queued || list.Contents[i].Status == CreationStatus.Unavailable)
                    {
                        CreationModel view = list.Contents[i];
                        list.Contents.RemoveAt(i);
                        // Steps back after RemoveAt so the item that shifts into index i is still
                        // checked.
                        i--;

                        if (mainWindow.loaderControl != null)
                        {
                            item = mainWindow.loaderControl.ConversionList.FirstOrDefault(x => x.Filename == view.ImageFileName);
                            if (item != null)
                            {
                                this.Dispatcher.Invoke(
                                  new System.Action(() =>
                                    {
                                        mainWindow.loaderControl.ConversionList.Remove(item);
                                    }), null);
                            }
                        }
                    }
                }
            }

            if (mainWindow.loaderControl != null)
            {
                // Walks backwards so that RemoveAt never shifts an entry the loop has not yet
                // visited.
                for (int i = mainWindow.loaderControl.ConversionList.Count - 1; i >= 0; i--)
                {
                    if (mainWindow.loaderControl.ConversionList[i].ItemStatus == ConversionItemModel.ConversionStatus.Unconvertible || mainWindow.loaderControl.ConversionList[i].ItemStatus == ConversionItemModel.ConversionStatus.ServerError)
                    {
                        mainWindow.loaderControl.ConversionList.RemoveAt(i);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Applies the new default units to every listed item. The Height strings are left
        /// unchanged, so they are read in the new units when MakeRPC converts them.
        /// </summary>
        private void Context_OnCreationHeightDefaultChanged()
        {
            CreationListView list = this.w_listview_creation;
            if (list != null)
            {
                for (int i = 0; i < list.Contents.Count; i++)
                {
                    list.Contents[i].Units = Context.Current.DefaultHeightUnits;
                }
            }
        }

        /// <summary>
        /// Ties the main window's creation loader to this control's lifetime: it is loaded here and
        /// unloaded when the control unloads.
        /// </summary>
        private void UserCreationControl_Loaded(object sender, RoutedEventArgs e)
        {
            (Application.Current.MainWindow as MainWindow).LoadCreationLoader();
        }

        private void UserCreationControl_Unloaded(object sender, RoutedEventArgs e)
        {
            (Application.Current.MainWindow as MainWindow).UnloadCreationLoader();
        }
    }
}
