/*
 * Drives checking, downloading and installing updates through one status value. ChangeStatus is
 * the only place the status changes. It aborts a running download when leaving Downloading, shows
 * the tray icon only in ReadyToDownload, starts the Updater work for the new status and then
 * redraws the controls through UpdateView. Updater events are passed through the window's
 * Dispatcher before they read or change that status. One lazily created instance, owned by the
 * main form's handle, serves every call, and closing it only hides it, so its status survives
 * between uses.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using Configurator.Properties;
using Configurator.Utils;
using Configurator.UI.Utils;
using NotifyIcon = System.Windows.Forms.NotifyIcon;
using System.Windows.Interop;

namespace Configurator.UI.Forms
{
  /// <summary>
  /// Interaction logic for UpdateWindow.xaml
  /// </summary>
  public partial class UpdateWindow : Window, ISupportsContextHelp
  {
    /// <summary>
    /// Created on first use of Current and never cleared.
    /// </summary>
    private static UpdateWindow _current;
    private static NotifyIcon _notifyIcon;

    public enum UpdateStatus
    {
      None,
      Checking,
      Error,
      NoUpdateAvailable,
      ReadyToDownload,
      Downloading,
      Install
    }

    /// <summary>
    /// This first instance has no handlers attached; each check replaces it in Reset.
    /// </summary>
    Updater _updater = new Updater();
    private UpdateStatus _status = UpdateStatus.None;
    private string _newVersionString;
    private string _newerVersionUrl;

    private static UpdateWindow Current
    {
      get
      {
        if (_current == null)
        {
          _current = new UpdateWindow();
          var helper = new WindowInteropHelper(_current);
          // Setting the owner ties this WPF window to the WinForms main form.
          helper.Owner = MainForm.Current.Handle;
          // This centres the window over the main form. For example, with a form at Left 0 and
          // Width 1000 and a window of Width 400, Left is 0 + 500 - 200 = 300.
          _current.Left = MainForm.Current.Left + MainForm.Current.Width / 2 - _current.Width / 2;
          _current.Top = MainForm.Current.Top + MainForm.Current.Height / 2 - _current.Height / 2;
        }
        return _current;
      }
    }

    private static NotifyIcon NotifyIcon
    {
      get
      {
        if (_notifyIcon == null)
        {
          _notifyIcon = new NotifyIcon();
          _notifyIcon.Icon = Configurator.Properties.Resources.ConfiguratorIcon;
          _notifyIcon.Click += new EventHandler(_notifyIcon_Click);
          _notifyIcon.BalloonTipClicked += new EventHandler(_notifyIcon_Click);
        }
        return _notifyIcon;
      }
    }

    /// <summary>
    /// A click on either the tray icon or its balloon starts the download at once and shows the
    /// window modally.
    /// </summary>
    private static void _notifyIcon_Click(object sender, EventArgs e)
    {
      Current.ChangeStatus(UpdateStatus.Downloading);
      Current.Left = MainForm.Current.Left + MainForm.Current.Width / 2 - Current.Width / 2;
      Current.Top = MainForm.Current.Top + MainForm.Current.Height / 2 - Current.Height / 2;
      Current.ShowDialog();
    }

    public static void CheckForUpdates()
    {
      Current.ChangeStatus(UpdateStatus.Checking);
      Current.Left = MainForm.Current.Left + MainForm.Current.Width / 2 - Current.Width / 2;
      Current.Top = MainForm.Current.Top + MainForm.Current.Height / 2 - Current.Height / 2;
      Current.ShowDialog();
    }

    /// <summary>
    /// The window stays hidden, so finding a newer version produces only the tray balloon.
    /// </summary>
    public static void CheckForUpdatesInBackground()
    {
      Current.Visibility = Visibility.Hidden;
      Current.ChangeStatus(UpdateStatus.Checking);
    }

    UpdateWindow()
    {
      InitializeComponent();
    }

    private UpdateStatus Status
    {
      get { return _status; }
    }

    private void ChangeStatus(UpdateStatus newStatus)
    {
      // Re-entering the current status does nothing, so calling CheckForUpdates while already
      // Checking does not restart the check.
      if (_status == newStatus)
        return;

      var oldStatus = _status;
      _status = newStatus;

      if (oldStatus == UpdateStatus.Downloading)
      {
        _updater.AbortDownload();
      }

      NotifyIcon.Visible = _status == UpdateStatus.ReadyToDownload;

      // The balloon appears only when a check that ran with the window not visible finds an
      // update.
      if (_status == UpdateStatus.ReadyToDownload && oldStatus == UpdateStatus.Checking && Visibility != Visibility.Visible)
      {
        ShowNewVersionNotification();
      }

      switch (newStatus)
      {
        case UpdateStatus.None:
          break;
        case UpdateStatus.Checking:
          // Reset must come before CheckForUpdate so that the fresh Updater's events are already
          // wired.
          Reset();
          _updater.CheckForUpdate();
          break;
        case UpdateStatus.Downloading:
          _updater.DownloadUpdate(this._newerVersionUrl);
          break;
        case UpdateStatus.Install:
          // The installer is started from ApplicationExit, so it runs only if the exit goes ahead.
          // If something cancels the exit, the handler is removed and the status drops back to
          // ReadyToDownload. The return skips UpdateView.
          EventHandler applicationExitHandler = (s, e) => _updater.StartUpdateInstallation();
          System.Windows.Forms.Application.ApplicationExit += applicationExitHandler;
          CancelEventArgs args = new CancelEventArgs();
          System.Windows.Forms.Application.Exit(args);
          if (args.Cancel)
          {
            System.Windows.Forms.Application.ApplicationExit -= applicationExitHandler;
            ChangeStatus(UpdateStatus.ReadyToDownload);
          }
          Close();
          return;
        default:
          break;
      }
      UpdateView();
    }

    private void Reset()
    {
      if (_updater != null)
      {
        // Removing a new delegate instance works because delegates compare equal by target and
        // method.
        _updater.CheckCompleted -= new EventHandler<VersionEventArgs>(_updater_CheckCompleted);
        _updater.Error -= new EventHandler<ErrorEventArgs>(_updater_Error);
        _updater.ProgressChanged -= new EventHandler(_updater_ProgressChanged);
        _updater.DownloadCompleted -= new EventHandler(_updater_DownloadCompleted);
      }

      _updater = new Updater();
      _updater.CheckCompleted += new EventHandler<VersionEventArgs>(_updater_CheckCompleted);
      _updater.Error += new EventHandler<ErrorEventArgs>(_updater_Error);
      _updater.ProgressChanged += new EventHandler(_updater_ProgressChanged);
      _updater.DownloadCompleted += new EventHandler(_updater_DownloadCompleted);
    }

    private void ShowNewVersionNotification()
    {
      NotifyIcon.BalloonTipTitle = string.Format(Program.Language["UW_NewerVersionIsAvailable"], this._newVersionString);
      NotifyIcon.BalloonTipText = Program.Language["UW_ClickHereToStartDownload"];
      NotifyIcon.Text = string.Format(Program.Language["UW_UpdateConfiguratorToVersion"], this._newVersionString);
      NotifyIcon.Visible = true;
      NotifyIcon.ShowBalloonTip(2000);
    }

    private void UpdateView()
    {
      tbStatus.Foreground = Status == UpdateStatus.Error ? System.Windows.Media.Brushes.Red : SystemColors.ControlTextBrush;
      busyAnimation.Visibility = Status == UpdateStatus.Checking ? Visibility.Visible : Visibility.Collapsed;
      progressBar.Value = 0;
      // The bar is indeterminate while checking. During a download it is determinate and is filled
      // by ProgressChanged.
      progressBar.IsIndeterminate = busyAnimation.Visibility == Visibility.Visible;
      btnInstall.Visibility = (Status == UpdateStatus.ReadyToDownload || Status == UpdateStatus.Downloading) ? Visibility.Visible : Visibility.Collapsed;
      btnInstall.IsEnabled = Status == UpdateStatus.ReadyToDownload;
      btnCancel.Content = Status == UpdateStatus.Checking || Status == UpdateStatus.Downloading ? Program.Language["UW_btnCancel"] : Program.Language["UW_btnClose"];

      switch (Status)
      {
        case UpdateStatus.None:
          break;
        case UpdateStatus.Checking:
          tbStatus.Text = Program.Language["UW_Checking"];
          break;
        case UpdateStatus.NoUpdateAvailable:
          tbStatus.Text = Program.Language["UW_UpdateNotFound"];
          break;
        case UpdateStatus.ReadyToDownload:
          tbStatus.Text = string.Format(Program.Language["UW_NewerVersionIsAvailable"], this._newVersionString);
          break;
        case UpdateStatus.Downloading:
          tbStatus.Text = Program.Language["UW_Downloading"];
          break;
        default:
          tbStatus.Text = Program.Language["UW_Error"];
          break;
      }
    }

    #region Updater Events
    void _updater_DownloadCompleted(object sender, EventArgs e)
    {
      Dispatcher.Invoke(new Action<UpdateStatus>(ChangeStatus), UpdateStatus.Install);
    }

    void _updater_ProgressChanged(object sender, EventArgs e)
    {
      Dispatcher.Invoke(new Action(() =>
      {
        this.progressBar.Value = _updater.Progress;
      }));
    }

    void _updater_Error(object sender, ErrorEventArgs e)
    {
      Dispatcher.Invoke(new Action<UpdateStatus>(ChangeStatus), UpdateStatus.Error);
    }

    void _updater_CheckCompleted(object sender, VersionEventArgs e)
    {
      Dispatcher.Invoke(new Action(() =>
      {
        // A result that arrives after the check was cancelled, when closing set the status to
        // None, is dropped.
        if (Status != UpdateStatus.Checking)
          return;
        Version newerVersion = null;
        try
        {
          // System.Version throws on a malformed string, which is logged and shown as Error.
          newerVersion = new System.Version(e.VersionString);
        }
        catch (Exception ex)
        {
          ChangeStatus(UpdateStatus.Error);
          Log.LogError(Log.Level.Error, "Error while checking for update", ex);
          return;
        }
        // An update is offered only when the received version is strictly newer. For example,
        // 2.1.0 beats an assembly version of 2.0.5, while an equal version gives
        // NoUpdateAvailable.
        if (newerVersion > Updater.AssemblyVersion)
        {
          _newerVersionUrl = e.UpdateUrl;
          this._newVersionString = e.VersionString;
          ChangeStatus(UpdateStatus.ReadyToDownload);
        }
        else
        {
          ChangeStatus(UpdateStatus.NoUpdateAvailable);
        }
      }));
    }
    #endregion

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void btnInstall_Click(object sender, RoutedEventArgs e)
    {
      ChangeStatus(UpdateStatus.Downloading);
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
      // Leaving Downloading aborts the download inside ChangeStatus, so closing mid-download
      // returns to an offer that can be restarted.
      if (Status == UpdateStatus.Downloading || Status == UpdateStatus.Install)
      {
        ChangeStatus(UpdateStatus.ReadyToDownload);
      }
      else if (Status == UpdateStatus.Checking)
      {
        ChangeStatus(UpdateStatus.None);
      }
      
      // Cancelling the close keeps the single instance alive for later CheckForUpdates calls.
      e.Cancel = true;
      this.Hide();
    }

    public HelpCommand GetCommand()
    {
      return HelpCommand.CreateTopicCommand("ConfiguratorUpdating");
    }

    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
      // F1 opens the help topic returned by GetCommand.
      if (e.Key == Key.F1)
      {
        MainForm.ShowHelp(MainForm.Current, this);
      }
    }
  }
}
