/*
 * Shows the end-user license in a window: once the XAML controls exist, the RTF text embedded in
 * the assembly under a fixed resource name is loaded into the rich text box, and the Close button
 * closes the window.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Documents;

namespace Dashboard.Dialogs
{
    /// <summary>
    /// Interaction logic for EULADialog.xaml
    /// </summary>
    public partial class EULADialog : Window
    {
        public EULADialog()
        {
            InitializeComponent();
            // LoadText must run after InitializeComponent, because w_richTextBoxEula is null until
            // the XAML has been loaded.
            LoadText();
        }

        private void LoadText()
        {
            var assembly = Assembly.GetExecutingAssembly();
            const string resourceName = "Dashboard.Resources.license.rtf";
            using (var resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                // A missing resource throws from the constructor, so the dialog cannot be created
                // without the license text.
                if (resourceStream != null)
                {
                    var range = new TextRange(
                        w_richTextBoxEula.Document.ContentStart,
                        w_richTextBoxEula.Document.ContentEnd);
                    range.Load(resourceStream, DataFormats.Rtf);
                }
                else
                    throw new System.Exception("Missing EULA.");
            }
        }

        #region Event Handlers
        private void w_buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion Event Handlers
    }
}
