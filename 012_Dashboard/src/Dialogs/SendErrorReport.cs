using System;
using System.Configuration;
using System.Net;
using System.Windows;
using System.Windows.Controls;

using Common.Logging;

namespace Dashboard.Dialogs
{
    /// <summary>
    /// Shown after a crash: the error, and Send, which posts it to the error endpoint of the
    /// configuration (URL_ServiceRoot + URL_EndPoint_Error). Both buttons close it with false.
    /// </summary>
    public class SendErrorReport : Window
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SendErrorReport));

        private readonly string m_report;

        public SendErrorReport(Exception exception, UnhandledExceptionEventArgs args)
        {
            m_report = exception.ToString();
            if (args != null)
                m_report += Environment.NewLine + "IsTerminating: " + args.IsTerminating;

            Title = "Send Error Report";
            Width = 500;
            Height = 350;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var send = new Button { Content = "Send", IsDefault = true, Margin = new Thickness(4) };
            send.Click += (sender, e) => { Send(); DialogResult = false; };
            var close = new Button { Content = "Close", IsCancel = true, Margin = new Thickness(4) };
            close.Click += (sender, e) => DialogResult = false;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(send);
            buttons.Children.Add(close);
            var panel = new DockPanel { Margin = new Thickness(8) };
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(new TextBox { Text = m_report, IsReadOnly = true, TextWrapping = TextWrapping.Wrap, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
            Content = panel;
        }

        private void Send()
        {
            try
            {
                string url = ConfigurationManager.AppSettings.Get("URL_ServiceRoot") + ConfigurationManager.AppSettings.Get("URL_EndPoint_Error");
                using (var client = new WebClient())
                {
                    client.UploadString(url, m_report);
                }
            }
            catch (Exception ex)
            {
                log.Error("Could not send the error report - " + ex.Message);
            }
        }
    }
}
