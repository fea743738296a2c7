/*
 * Main window of the app: the constructor rejects Windows versions below 10, otherwise binds an
 * AntiSpyManager as DataContext, lays out the optional bottom banner and builds the action popup.
 * Once content is rendered, a first-start flag in the registry decides whether to offer a system
 * restore point, created through WMI on a BackgroundWorker while a progress overlay shows. Each
 * popup label closes the popup and passes an Actions value to ActionPopup_SelectionChanged, which
 * asks for confirmation and then sets Value and calls Save on every item in the manager's list.
 * All texts come from LanguageManager, so its Dictionary must exist before this window is built,
 * or the lookups throw.
 */
using AntiSpy.Classes;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Management;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace AntiSpy
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Popup choices; ActionPopup_SelectionChanged compares against each member to pick both
        /// the confirmation text and the apply method.
        /// </summary>
        private enum Actions { Recommend=0, DeleteAll, DefaultSettings}
        private AntiSpyManager spyManager;
        /// <summary>
        /// Set when the OS check fails, so the constructor skips all setup after calling Close.
        /// </summary>
        private bool isClose = false;

        public MainWindow()
        {
            InitializeComponent();

            this.ContentRendered += MainWindow_ContentRendered;

            // Prüfen, ob W10 / wenn nicht meldung ausgeben. App mit ein Variable schließen
            // Under an application manifest without Windows 10 support, OSVersion can report a
            // lower major version.
            if (Environment.OSVersion.Version.Major < 10)
            {
                // Major version 10 is the lowest accepted; on anything lower the user is told and
                // the window closes.
                MessageBox.Show(LanguageManager.GetValueFromKey("lang.onlySupportWin10.message"),
                    LanguageManager.GetValueFromKey("lang.onlySupportWin10.caption"),
                    MessageBoxButton.OK, MessageBoxImage.Information);

                this.isClose = true;
                this.Close();
            }

            if (!this.isClose)
            {
                this.ResizeMode = System.Windows.ResizeMode.CanMinimize;
                this.Title = Codeman.ApplicationName;

                // Created once and also used as the binding source; the three bulk actions iterate
                // its AntiSpyList.
                spyManager = new AntiSpyManager();
                this.DataContext = spyManager;

                // App.BottomAd may be null, in which case the banner image is collapsed and the
                // window keeps its XAML width.
                var bottomAd = ((App)App.Current).BottomAd;
                if (bottomAd != null)
                {
                    this.AshBanner.Source = bottomAd.BottomImage;
                    // The window is the banner width plus 8; for example an image 600 wide gives a
                    // window width of 608.
                    this.Width = this.AshBanner.Source.Width + (4 * 2);
                    // Only the left and right margins come from the ad; top and bottom stay 0.
                    this.BottomAdStackPanel.Margin = new Thickness(bottomAd.PanelOffsetLeft, 0, bottomAd.PanelOffsetRight, 0);
                    this.BottomAdTextLabel.Content = LanguageManager.GetValueFromKey("lang.bottomad.text");
                    this.BottomAdApplicationLabel.Content = bottomAd.BottomProgrammName;
                }
                else
                {
                    this.AshBanner.Visibility = System.Windows.Visibility.Collapsed;
                }
                // Built in code rather than XAML because every label text is looked up in the
                // current language.
                this.CreateActionComboBox();
                this.BlurMessageButton.ToolTip = LanguageManager.GetValueFromKey("lang.blurMessageClose");
                this.BlurMessageButton.Content = LanguageManager.GetValueFromKey("lang.blurMessageText");
                this.ProgressLabel.Text = LanguageManager.GetValueFromKey("lang.progressMessageText");
                // Both leave handlers are needed: each closes the popup only when the pointer is
                // over neither the popup nor the image, so moving between the two keeps it open.
                this.ActionPopup.MouseLeave += ActionPopup_MouseLeave;
                this.ActionImage.MouseLeave += ActionImage_MouseLeave;
            }
        }

        private void ActionImage_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!this.ActionPopup.IsMouseOver)
                closePopUp();
        }

        private void ActionPopup_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!this.ActionImage.IsMouseOver)
                closePopUp();
        }

        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            // check the first start (- 1 = exception / 0(fals) = new start / 1(true) = already started)
            var iHasStartedApp = RegistryHelper.GetBoolValue(Codeman.WindowsRegistryKey, "FirstStart", false, true);
            // GetBoolValue returns -1 on a registry error and 0 when FirstStart is missing or
            // false, so both cases show the prompt; a stored positive value skips it.
            if (iHasStartedApp <= 0)
            {
                var messageResult = MessageBox.Show(LanguageManager.GetValueFromKey("lang.createrestorepoint.message"),
                    LanguageManager.GetValueFromKey("lang.createrestorepoint.caption"),
                    MessageBoxButton.YesNo, MessageBoxImage.Question);
                // Declining stores FirstStart at once; accepting leaves that to the worker, which
                // stores it only after the restore point is created, so a failed attempt asks
                // again at the next start.
                if (messageResult == MessageBoxResult.Yes)
                    createRestorePoint();
                else
                    RegistryHelper.CreateFirstStartValue(Codeman.WindowsRegistryKey, "FirstStart", true);
            }
        }

        private void createRestorePoint()
        {
            var worker = new BackgroundWorker();
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);

            // The overlay is shown before the worker starts and hidden in
            // worker_RunWorkerCompleted; since DoWork catches every exception, the completion
            // handler runs and hides it whether or not creation succeeded.
            this.ProgressGrid.Visibility = Visibility.Visible;
            worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Calls the CreateRestorePoint method of the WMI SystemRestore class in the
                // root\default namespace on the local machine; any exception from these steps
                // lands in the catch below.
                ManagementScope managementScope = new ManagementScope(@"\\localhost\root\default");

                ManagementPath managementPath = new ManagementPath("SystemRestore");
                ObjectGetOptions objOptions = new ObjectGetOptions();

                ManagementClass systemRestore = new ManagementClass(managementScope, managementPath, objOptions);
                ManagementBaseObject managementobject = systemRestore.GetMethodParameters("CreateRestorePoint");

                // The restore point is described by the application name; the two numeric
                // parameters are passed to WMI as they stand.
                managementobject["Description"] = Codeman.ApplicationName;
                managementobject["RestorePointType"] = 12;
                managementobject["EventType"] = 100;

                systemRestore.InvokeMethod("CreateRestorePoint", managementobject, null);
                // Reached only when InvokeMethod returned without throwing.
                RegistryHelper.CreateFirstStartValue(Codeman.WindowsRegistryKey, "FirstStart", true);
            }
            catch
            {
                MessageBox.Show(LanguageManager.GetValueFromKey("lang.createrestorepoint.info.message"),
                    LanguageManager.GetValueFromKey("lang.createrestorepoint.info.caption"),
                     MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.ProgressGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Runs after the popup has closed; the dialog appears for every action, and only a Yes
        /// answer calls the matching apply method.
        /// </summary>
        private void ActionPopup_SelectionChanged(Actions action)
        {
            bool bConfirmResult = false;

            var message = string.Empty;
            if (action == Actions.Recommend)
            {
                message = LanguageManager.GetValueFromKey("lang.executeDialog.messageRecommend");
            }
            if (action == Actions.DeleteAll)
            {
                message = LanguageManager.GetValueFromKey("lang.executeDialog.messageDeselectAll");
            }
            if (action == Actions.DefaultSettings)
            {
                message = LanguageManager.GetValueFromKey("lang.executeDialog.messageDefault");
            }
            var messageResult = MessageBox.Show(message, LanguageManager.GetValueFromKey("lang.executeDialog.caption"),
                MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (messageResult == MessageBoxResult.Yes)
                bConfirmResult = true;

            var bResult = false;

            if (action == Actions.Recommend)
            {
                if (bConfirmResult)
                    bResult = SetRecommendSettings();
            }
            if (action == Actions.DeleteAll)
            {
                if (bConfirmResult)
                    bResult = DeselectAllSettings();
            }
            if (action == Actions.DefaultSettings)
            {
                if (bConfirmResult)
                    bResult = SetDefaultSettings();
            }
            // The apply methods return false when any setting could not be saved, so the overlay
            // appears only when the user confirmed and every setting was applied.
            if(bResult)
                this.BlurGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Adds three clickable labels to ActionPanel in the order recommend, deselect, default,
        /// with a separator before the last, each styled by the PopupLabelStyle resource.
        /// </summary>
        private void CreateActionComboBox()
        {
            this.ActionLabel.Content = LanguageManager.GetValueFromKey("lang.action");

            Label label;
            label = new Label { Content = LanguageManager.GetValueFromKey("lang.actionRecommend"), Style = this.Resources["PopupLabelStyle"] as Style };
            label.MouseLeftButtonUp += Recommend_MouseLeftButtonUp;
            this.ActionPanel.Children.Add(label);

            label = new Label { Content = LanguageManager.GetValueFromKey("lang.actionDeselect"), Style = this.Resources["PopupLabelStyle"] as Style };
            label.MouseLeftButtonUp += DeselectAll_MouseLeftButtonUp;
            this.ActionPanel.Children.Add(label);

            Separator separator = new Separator() { Margin = new Thickness(2, 0, 2, 0), };
            this.ActionPanel.Children.Add(separator);

            label = new Label { Content = LanguageManager.GetValueFromKey("lang.actionDefault"), Style = this.Resources["PopupLabelStyle"] as Style };
            label.MouseLeftButtonUp += DefaultSettings_MouseLeftButtonUp;
            this.ActionPanel.Children.Add(label);
        }

        /// <summary>
        /// Each item is saved on its own; a failing item is skipped, the rest still apply and the
        /// result is false.
        /// </summary>
        private bool SetRecommendSettings()
        {
            var result = true;

            foreach (var spyItem in spyManager.AntiSpyList)
            {
                try
                {
                    spyItem.Value = spyItem.OptimalValue;
                    spyItem.Save();
                }
                catch (Exception) { result = false; }
            }
            return result;
        }

        /// <summary>
        /// Same pattern as SetRecommendSettings but sets every item to false; any item that throws
        /// makes the result false.
        /// </summary>
        private bool DeselectAllSettings()
        {
            var result = true;

            foreach (var spyItem in spyManager.AntiSpyList)
            {
                try
                {
                    spyItem.Value = false;
                    spyItem.Save();
                }
                catch (Exception) { result = false; }
            }
            return result;
        }

        /// <summary>
        /// Sets every item to true and saves it; a throw from one item only turns the result false.
        /// </summary>
        private bool SetDefaultSettings()
        {
            var result = true;

            foreach (var spyItem in spyManager.AntiSpyList)
            {
                try
                {
                    spyItem.Value = true;
                    spyItem.Save();
                }
                catch (Exception) { result = false; }
            }
            return result;
        }

        /// <summary>
        /// Hides the overlay that ActionPopup_SelectionChanged shows after a fully applied action.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.BlurGrid.Visibility = Visibility.Collapsed;
        }

        private void AshBanner_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var url = "http://linktarget.vendor.example/linktarget/?product=1004&target=shareware&edition=eid={EDITION_ID}";
            // Lowercased because the map keys are lowercase: for example "de-DE" becomes "de-de"
            // and finds its entry, while a language not in the map gets the en-us entry.
            var lang = LanguageManager.GetLanguage().ToLower();

            if (Constants.EditionIdsDictionary.ContainsKey(lang))
                url = url.Replace("{EDITION_ID}", Constants.EditionIdsDictionary[lang]);
            else
                url = url.Replace("{EDITION_ID}", Constants.EditionIdsDictionary["en-us"]);

            // Process.Start with a URL hands it to the shell, which opens it in the default
            // browser.
            Process.Start(url);
        }

        /// <summary>
        /// Each label handler closes the popup first, then runs the chosen action.
        /// </summary>
        private void Recommend_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            closePopUp();
            ActionPopup_SelectionChanged(Actions.Recommend);
        }

        private void DeselectAll_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            closePopUp();
            ActionPopup_SelectionChanged(Actions.DeleteAll);
        }

        private void DefaultSettings_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            closePopUp();
            ActionPopup_SelectionChanged(Actions.DefaultSettings);
        }
        /// <summary>
        /// Clicking the action image toggles the popup and swaps the image between the open and
        /// closed resources.
        /// </summary>
        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.ActionPopup.IsOpen)
            {
                this.ActionPopup.IsOpen = true;
                this.ActionImage.Source = this.Resources["ActionImageIsOpen"] as BitmapImage;
            }
            else
            {
                closePopUp();
            }
        }

        /// <summary>
        /// Shared by the click and leave handlers so the image resets to the closed resource
        /// whenever this closes the popup.
        /// </summary>
        private void closePopUp()
        {
            this.ActionPopup.IsOpen = false;
            this.ActionImage.Source = this.Resources["ActionImageIsClose"] as BitmapImage;
        }

        private void Twitter_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var url = string.Empty;
            // Only a de-de language picks the German share text; every other language gets the
            // English one.
            if (LanguageManager.GetLanguage().ToLower().Equals("de-de"))
            {
                url = "https://twitter.com/intent/tweet?text=Schütze%20deine%20Privatsphäre%20%2d%20jetzt%21%20Pelmerel%20AntiSpy%20for%20Windows®%2010%20%23Protectyourprivacy&url=https%3A%2F%2Fwww.vendor.example%2Fde%2Feur%2Fpin%2F1004&original_referer=";
            }
            else
            {
                url = "https://twitter.com/intent/tweet?text=Protect%20your%20Privacy%20now%21%20Pelmerel%20AntiSpy%20for%20Windows®%2010%20%23Protectyourprivacy&url=https%3A%2F%2Fwww.vendor.example%2Fen%2Fusd%2Fpin%2F1004&original_referer=";
            }
            if (url.Length > 0)
                Process.Start(url);
        }

        private void Facebook_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var url = string.Empty;
            // Same language rule as the share link: de-de opens the German page, any other
            // language the international one.
            if (LanguageManager.GetLanguage().ToLower().Equals("de-de"))
            {
                url = "https://www.facebook.com/ExampleVendorDE";
            }
            else
            {
                url = "http://www.facebook.com/ExampleVendor";
            }
            if (url.Length > 0)
                Process.Start(url);
        }

    }
}
