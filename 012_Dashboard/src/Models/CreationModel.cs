/*
 * Wraps one image file as a bindable item for content creation, tracking its title, height, units,
 * render progress and creation status. The constructor fills defaults from the file and the
 * current Context. It then asks CreationService for a preview and marks the item Unavailable if
 * that call throws or returns the image's own path. Only after that does it subscribe its own
 * PropertyChanged handler. From then on, every property change reruns the handler, which derives
 * Status from IsRendered, CreationOutput, Height and Title, but never moves an Unavailable item.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Utility;
using ZalviRa.Dashboard.Utility;
using System.Xml.Serialization;
using Common.Logging;
using Dashboard.Helpers;
using static ZalviRa.Elements.Hydrogen.Utility.CreationService;
using Dashboard.Components;

namespace Dashboard.Models
{
    public class CreationModel : CreationView, INotifyPropertyChanged
    {
        //class logger
        private static readonly ILog log = LogManager.GetLogger(typeof(CreationModel));

        //Property changed event
        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        //file
        public virtual string ImageFileLocation { get; set; }
        public virtual string Guid { get; set; }
        /// <summary>
        /// Takes the text after the last backslash, so "C:\img\logo.png" gives "logo.png". With no
        /// backslash, LastIndexOf returns -1, and the whole location is returned.
        /// </summary>
        public virtual string ImageFileName
        {
            get { return ImageFileLocation.Substring(ImageFileLocation.LastIndexOf('\\') + 1); }
        }

        //Title
        private string m_title;
        public virtual string Title
        {
            get { return m_title; }
            set
            {
                if (m_title != value)
                {
                    m_title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        //Height
        private string m_height;
        public virtual string Height
        {
            get { return m_height; }
            set
            {
                if (m_height != value)
                {
                    m_height = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        //Meausurment
        private Constant.Units m_units;
        public virtual Constant.Units Units
        {
            get { return m_units; }
            set
            {
                if (m_units != value)
                {
                    m_units = value;
                    OnPropertyChanged("Units");
                }
            }
        }

        public virtual string PreviewImage { get; set; }

        #endregion

        #region Used by Content Creation

        /// <summary>
        /// Besides explicit sets, this is rewritten by the status handler after every property
        /// change unless it is already Unavailable.
        /// </summary>
        public virtual CreationStatus Status
        {
            get { return m_status; }
            set
            {
                if (m_status != value)
                {
                    m_status = value;
                    OnPropertyChanged("Status");
                }
            }
        }

        private CreationStatus m_status;

        public virtual int Progress
        {
            get { return m_progress; }
            set
            {
                if (m_progress != value)
                {
                    m_progress = value;
                    OnPropertyChanged("Progress");
                }
            }
        }

        private int m_progress;

        /// <summary>
        /// Whether or not the {@link CreationModel} has been rendered
        /// </summary>
        public bool IsRendered
        {
            get { return m_IsRendered; }
            set
            {
                if (m_IsRendered != value)
                {
                    m_IsRendered = value;
                    OnPropertyChanged("IsRendered");
                }
            }
        }

        private bool m_IsRendered;

        /// <summary>
        /// Output from the Creation service
        /// </summary>
        public string CreationOutput
        {
            get
            {
                return m_CreationOutput;
            }
            set { if (m_CreationOutput != value) { m_CreationOutput = value; OnPropertyChanged("CreationOutput"); } }
        }
        private string m_CreationOutput;

        public bool NotQueued
        {
            get { return m_NotQueued; }
            set { if (m_NotQueued != value) { m_NotQueued = value; OnPropertyChanged("NotQueued"); } }
        }
        private bool m_NotQueued;
        #endregion

        #region Reference to backend Atom

        /// <summary>
        /// The backing field is internal, so code in the same assembly can bypass the property;
        /// neither path raises a change notification.
        /// </summary>
        internal Contents m_ContentObject;
        public virtual Contents ContentObject
        {
            get { return m_ContentObject; }
            set
            {
                m_ContentObject = value;
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public CreationModel(FileInfo info)
        {
            //ImageFile
            ImageFileLocation = info.FullName;
            // Title drops the extension, so "logo.png" gives "logo". These setters raise
            // PropertyChanged, but the status handler is not attached yet, so they do not
            // recompute Status.
            Title = Path.GetFileNameWithoutExtension(info.Name);
            Height = "";

            //Get the defaul units from the context
            Units = Context.Current.DefaultHeightUnits;

            //Not Queued
            NotQueued = true;

            //Create a preview image
            try
            {
                //preview
                PreviewImage = CreationService.CreatePreview(ImageFileLocation);

                //Status
                if (PreviewImage == ImageFileLocation)
                    Status = CreationStatus.Unavailable;
                else
                    Status = CreationStatus.NotReady;

            }
            catch (Exception e)
            {
                log.Error(String.Format("Preview creation returned an error: {0}", e.ToString()));
                // A failed preview leaves PreviewImage unset and the item Unavailable, which the
                // status handler will then leave alone.
                Status = CreationStatus.Unavailable;
            }

            //PropertyChanged
            PropertyChanged += new PropertyChangedEventHandler(CreationView_PropertyChanged);
        }


        /// <summary>
        /// Recomputes Status after every property change. Setting Status here raises
        /// PropertyChanged again and re-enters this method. The second pass computes the same
        /// value, so the setter's equality check ends the recursion.
        /// </summary>
        private void CreationView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Status != CreationStatus.Unavailable)
            {
                double outValue = 0d;

                // A rendered item with non-empty output is Finished, whatever its height or title.
                if (IsRendered && !String.IsNullOrEmpty(CreationOutput))
                {
                    Status = CreationStatus.Finished;
                }
                else if(double.TryParse(Height, out outValue) && outValue > 0 & !String.IsNullOrEmpty(Title))
                {
                    // Height must parse as a number above zero and Title must be non-empty. For
                    // example, "12.5" with title "logo" gives Ready, while "0", "abc" or an empty
                    // title fall through to NotReady.
                    Status = CreationStatus.Ready;
                }
                else
                {
                    Status = CreationStatus.NotReady;
                }
            }
        }

        
        private void OnPropertyChanged(string property)
        {
            // The event is null when nothing is subscribed; after construction, the model's own
            // status handler is attached.
            if (this.PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(property);
                this.PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// To be called when the {@link CreationModel} is updating the render progress
        /// </summary>
        /// <param name="percentage"></param>
        public void UpdateProgress(int percentage)
        {
            // Goes through the Progress setter, so passing the current percentage again raises no
            // event.
            this.Progress = percentage;
        }
    }
}
