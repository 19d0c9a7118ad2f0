/*
 * Turns bound values into WPF display data. One converter resolves a cached thumbnail bitmap for
 * an item and falls back to placeholder images; the other appends a positive count to a plugin
 * name. Both are one-way multi-value converters, and each catches its own errors, logs them and
 * still returns a usable value to the binding.
 */
using System;
using System.Windows.Data;
using System.IO;
using System.Windows.Media.Imaging;
using ZalviRa.Elements.Hydrogen.Domain;
using WinUtil;
using Directory = WinUtil.Directory;


using Common.Logging;


namespace Dashboard.Helpers
{
    public class ImagePathConverter : IMultiValueConverter
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(ImagePathConverter));

        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-string key becomes empty, and an empty key skips the cache lookup
            // below.
            string imgPath = value[0] as string;
            if (imgPath == null) imgPath = string.Empty;

            // content type
            ContentCategory contentCategory = value[1] as ContentCategory;

            // The key is appended to the cache directory with no separator added, so key abc gives
            // that directory string followed by abc.bmp.
            string imgFilePath = string.Format("{0}{1}.bmp", Directory.CommonApplicationDataImgCache, imgPath);
            var image = new BitmapImage();

            try
            {
                image.BeginInit();
                // OnLoad reads the whole image during EndInit, so the cache file is not held open
                // afterwards.
                image.CacheOption = BitmapCacheOption.OnLoad;
                if (File.Exists(imgFilePath) && !string.IsNullOrEmpty(imgPath))
                {
                    // Decodes the file with GDI+ and disposes it at once, only as a check. A file
                    // that is not a readable image makes Image.FromFile throw
                    // OutOfMemoryException, and the first catch turns that into no_image.bmp.
                    using (System.Drawing.Image.FromFile(imgFilePath)) { }
                    image.UriSource = new Uri(imgFilePath);
                }
                else if (contentCategory != null)
                {
                    // no rfa image
                    if (contentCategory.Name.ToLower() == "rfa")
                    {
                        // Chosen for a category named rfa in any letter case; every other category
                        // gets no_image.bmp.
                        image.UriSource = new Uri(string.Format("{0}{1}", Directory.CommonApplicationDataImgCache, "no_rfa_image.bmp"));
                    }
                    // no rfda or rft image
                    else
                    {
                        image.UriSource = new Uri(string.Format("{0}{1}", Directory.CommonApplicationDataImgCache, "no_image.bmp"));
                    }

                }
                else
                { 
                    // Special handling for search view withe no content image
                    image.UriSource = new Uri("pack://application:,,,/Resources/scatter_no-content_124x98.png");
                }
                image.EndInit();
            }
            catch (OutOfMemoryException)
            {
                _log.Error("Error loading image file: " + imgFilePath + "; reverted to no_image.bmp");
                image.UriSource = new Uri(string.Format("{0}{1}", Directory.CommonApplicationDataImgCache, "no_image.bmp"));
                image.EndInit();
            }
            catch (Exception e) // some other exception
            {
                _log.Error("Error loading image - " + e.Message);
                image.UriSource = new Uri(string.Format("{0}{1}", Directory.CommonApplicationDataImgCache, "no_image.bmp"));
                image.EndInit();
            }
            return image;
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values only flow toward the view; a binding that writes back gets this exception.
            throw new NotImplementedException("The method or operation is not implemented.");

        }
    }
        /// <summary>
        /// Builds a label such as Foo (3) from a string at index 0 and an int at index 1. A count
        /// of zero or less, or a non-int second value, leaves the name alone. A non-string first
        /// value gives an empty string.
        /// </summary>
        public class PluginNameConverter : IMultiValueConverter
        {
            private static readonly ILog _log = LogManager.GetLogger(typeof(ImagePathConverter));

            #region IMultiValueConverter Members
            public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                string name = string.Empty;
                // With only one bound value, reading values[1] throws; the catch logs it and
                // returns the name already read.
                try
                {
                    if (values[0] is string)
                    {
                        name = values[0] as string;
                        if (values[1] is int)
                        {
                            int count = (int)values[1];
                            if (count > 0)
                            {
                                name = name + " (" + count + ")";
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    _log.Error(e.ToString());
                }
                return name;

            }
            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException();
            }

            #endregion
        }
}
