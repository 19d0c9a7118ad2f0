/*
 * A WPF user control that hosts one EmbeddedWindow inside OpenGLContainer. CreateEmbeddedInstance
 * builds the window lazily, and Dispose tears it down. Viewport render and drag-drop events raised
 * by EmbeddedWindow are passed to ReportingHelper with the matching action. Once the window
 * exists, license changes on MainWindow refresh it, and OpenRPC and Resize pass through to it.
 * While m_window is null those calls are skipped.
 */
using Common.Logging;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EmbeddedControl;
using System.Diagnostics;
using Dashboard.Models;
using Dashboard.Helpers;
using ZalviRa.Elements.Hydrogen.Domain;

namespace Dashboard.Controls
{
    public partial class OpenGLControl : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(OpenGLControl));

        /// <summary>
        /// Null until CreateEmbeddedInstance runs and again after Dispose. Every other method
        /// checks it before use.
        /// </summary>
        private EmbeddedControl.EmbeddedWindow m_window = null;
        public Contents lastClickedContent = null;

        public OpenGLControl()
        {
            InitializeComponent();
            // These are static events on EmbeddedWindow, so each constructed control subscribes
            // here whether or not an instance is ever created.
            EmbeddedWindow.OnViewportRender += new EmbeddedWindow.OnViewportRenderHandler(EmbeddedWindow_OnViewportRender);
            EmbeddedWindow.OnViewportDragDrop += new EmbeddedWindow.OnViewportDragDropHandler(EmbeddedWindow_OnViewportDragDrop);
        }

        void EmbeddedWindow_OnViewportRender(string guid)
        {
            ReportingHelper.ReportViewport(guid, ZalviRa.Elements.Hydrogen.Domain.Sync.ViewportReport.ViewportActionEnum.render);
        }

        void EmbeddedWindow_OnViewportDragDrop(string guid)
        {
            ReportingHelper.ReportViewport(guid, ZalviRa.Elements.Hydrogen.Domain.Sync.ViewportReport.ViewportActionEnum.dragdrop);
        }

        public void Dispose()
        {
            // Removing a freshly created delegate works because delegate equality compares target
            // and method. It has no effect if CreateEmbeddedInstance never subscribed.
            MainWindow.OnLicensePropertyChanged -= new MainWindow.OnLicensePropertyChangedHandler(MainWindow_OnLicensePropertyChanged);

            if (m_window != null)
            {
                log.Debug("Disposing Embedded Control");
                m_window.Dispose();
                m_window = null;
            }

            GC.Collect();
        }

        public void CreateEmbeddedInstance()
        {
            // The guard makes repeat calls do nothing, so the license handler is subscribed at
            // most once per created window.
            if (m_window == null)
            {
                log.Debug("Creating embedded instance");
                // Width is fixed at 400, while height comes from outerGrid.ActualHeight, which is
                // 0 if the grid has not been laid out yet. Render size and anti-aliasing come from
                // the current session.
                m_window = new EmbeddedWindow
                    (
                    System.Windows.Application.Current.MainWindow,
                    400,
                    (int)outerGrid.ActualHeight,
                    Components.Context.Current.Session.ViewportRenderSize.Value,
                    Components.Context.Current.Session.ViewportRenderAntiAlias.Value
                    );

                OpenGLContainer.Child = m_window;
                log.Debug("Embedded instance created.");

                MainWindow.OnLicensePropertyChanged += new MainWindow.OnLicensePropertyChangedHandler(MainWindow_OnLicensePropertyChanged);
            }
        }

        void MainWindow_OnLicensePropertyChanged(LicenseModel license)
        {
            if (m_window != null)
            {
                log.Info("MY LICENSE STATUS IS: " + license.IsLicensed);
                m_window.updateACM();
            }
        }

        public void OpenRPC(Contents content)
        {
            // Only content whose Filename ends with ".rpc" is opened. Null content or a non-rpc
            // file also falls into the else branch.
            if (m_window != null && content != null && content.Filename.EndsWith(".rpc"))
            {
                string filename = string.Empty;

                if (content != null && content.Locations != null && content.Locations.Count() > 0 && content.Locations.Any())
                {
                    // Only the first location's LocalUri is used. If it is null or empty, nothing
                    // is opened below.
                    filename = content.Locations.FirstOrDefault().LocalUri;
                }

                log.Debug("Opening RPC file " + filename);

                if (!string.IsNullOrEmpty(filename))
                {
                    // The title is cleaned before it is handed to the window, together with the
                    // content's Guid and category colour.
                    m_window.OpenRPC(filename, ZalviRa.Dashboard.Utility.Converter.Strings.Clean(content.Title), content.Guid, content.Category.Layout.ColorHex);
                }
            }
            else
            {
                log.Debug("Can't open RPC, no embedded instance.");
            }
        }

        public void Resize(int width, int height)
        {
            // This is logged even without an instance. The resize itself only reaches a window
            // that has been created.
            log.Debug("Resizing instance to " + width + " " + height);
            if (m_window != null)
            {
                m_window.Resize(width, height);
            }
        }
    }
}
