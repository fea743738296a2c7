using AntiSpy.Classes;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media.Imaging;

namespace AntiSpy
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The banner that MainWindow shows at its bottom.
        /// </summary>
        public BottomAd BottomAd
        {
            get;
            private set;
        }

        /// <summary>
        /// Loads the strings of the user's language before MainWindow is made, since every lookup needs them.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            LanguageManager.SetLanguage(CultureInfo.CurrentUICulture.Name);
            LanguageManager.CreateDictionary();

            // Stands in for the vendor's advertising banner, which can't be had here: a blank
            // 592-pixel-wide placeholder image and a placeholder program name.
            var bannerImage = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/banner.png"));
            this.BottomAd = new BottomAd(bannerImage, "Example Program", 8, 8);

            base.OnStartup(e);
        }
    }
}
