/*
 * A WPF UserControl that exposes a Duration only the class itself can set.
 */
namespace Dashboard.Controls {
    using System.Windows.Controls;

    public class NotifierContainerWrapperControl : UserControl {
        public int Duration { get; private set; }

        public NotifierContainerWrapperControl() {
        }
    }
}
