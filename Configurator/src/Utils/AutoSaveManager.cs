/*
 * Saves the current configuration document in the background on a timer that ApplySettings starts
 * or stops from the user settings. Each tick runs on a thread-pool thread and does nothing when no
 * main form or document is open. The save itself runs on that thread, while every status-bar
 * update is marshalled to the form with Invoke.
 */
using System;
using System.Threading;
using Configurator.UI.Forms;
using Configurator.Configuration;

namespace Configurator.Utils
{
    public static class AutoSaveManager
    {
        private static Timer _timer;

        static AutoSaveManager()
        {
            // Created with only a callback, the timer stays disabled until Change is called.
            _timer = new Timer(TimerCallback);
        }
        public static void ApplySettings()
        {
            // The period setting is in minutes: 5 gives 5 * 60 * 1000 = 300000 ms.
            if (Settings.Current.AutoSaveEnabled)
                Start(Settings.Current.AutoSavePeriod * 60 * 1000);
            else
                Stop();
        }        
        public static void Start(int period)
        {
            _timer.Change(period, period);
        }
        public static void Stop()
        {
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
        }
        private static void TimerCallback(object state)
        {
            MainForm mainForm = MainForm.Current;

            if (mainForm == null)
                return;

            ConfigurationDocument configuration = ConfigurationDocument.Current;

            if (configuration == null)
                return;


            mainForm.Invoke(new Action(delegate
            {
                mainForm.SetStatusLabelText(Program.Language["AutoSaveTitle"]);
                mainForm.SetStatusProgressBarValue(0);
            }));

            try
            {
                ConfigurationDocument.SaveConfigurationWithoutZip(configuration, delegate(double percent)
                    {
                        mainForm.Invoke(new Action(delegate
                        {
                            // percent is a fraction, so 0.426 shows as 43.
                            mainForm.SetStatusProgressBarValue((int)Math.Round(percent * 100));
                        }));

                    }, true);
            }
            catch (Exception e)
            {
                Log.LogError(Log.Level.Error, "Autosave failed", e);
            }
            
            // Runs whether or not the save failed, clearing the label and hiding the bar.
            mainForm.Invoke(new Action(delegate
            {
                mainForm.SetStatusLabelText(null);
                mainForm.HideStatusProgressBar();
            }));
        }
    }
}
