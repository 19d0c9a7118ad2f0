using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard.Dialogs
{
    /// <summary>
    /// The About box: the given text, a button that asks for an update check, and OK.
    /// </summary>
    public class About : Window
    {
        /// <summary>
        /// Raised by "Check for Updates"; the main window runs its beacon check on it.
        /// </summary>
        public static event ElapsedEventHandler OnUpdate;

        public About(string text)
        {
            Title = "About";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var update = new Button { Content = "Check for Updates", Margin = new Thickness(4) };
            update.Click += (sender, e) => { if (OnUpdate != null) OnUpdate(this, null); };
            var ok = new Button { Content = "OK", IsDefault = true, IsCancel = true, Margin = new Thickness(4) };
            ok.Click += (sender, e) => Close();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(update);
            buttons.Children.Add(ok);
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = text, Margin = new Thickness(4) });
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
