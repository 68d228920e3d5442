/*
 * Builds and caches an L9Module for every ConfigurationModule of the current configuration,
 * parsing on a thread-pool worker. A single static manager follows ConfigurationDocument.Current:
 * when the document changes, the old manager is stopped and a new one is created. A module moves
 * under _modulesLock from the queue to the processing set and then into the dictionary. GetModule
 * returns the cached result, waits when the worker is parsing that module, or else parses it at
 * once on the calling thread. Changed events queue modules added later and wake the worker.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;

using Configurator.Configuration;

using L9Analysis;

namespace Configurator.UI.Utils.L9Structures
{
    internal class ModulesManager
    {
        readonly AutoResetEvent _modulesAdded = new AutoResetEvent(false);
        readonly object _modulesLock = new object();
        readonly Dictionary<ConfigurationModule, L9Module> _modulesDictionary = new Dictionary<ConfigurationModule, L9Module>();
        readonly HashSet<ConfigurationModule> _currentlyProcessing = new HashSet<ConfigurationModule>();
        readonly ICollection<ConfigurationModule> _queuedModules;
        readonly ConfigurationDocument _configuration;
        volatile bool _stopped;
        static ModulesManager _current;

        ModulesManager(ConfigurationDocument configuration)
        {
            _configuration = configuration;
            // The sort key is false for global modules, so they come first in the queue.
            _queuedModules = configuration.GetNodes(node => node is ConfigurationModule).OrderBy(module => !(module is GlobalModule)).Cast<ConfigurationModule>().ToList();
            _configuration.Changed += _configuration_Changed;
            ThreadPool.QueueUserWorkItem(ProcessAllModules);
        }

        void _configuration_Changed(object sender, System.EventArgs e)
        {
            var allModules = _configuration.GetNodes(node => node is ConfigurationModule).Cast<ConfigurationModule>();
            lock (_modulesLock)
            {
                // Only modules not queued, not being parsed and not yet parsed are added, so none
                // is parsed twice by the worker.
                var newModules = allModules.Except(_queuedModules).Except(_modulesDictionary.Keys).Except(_currentlyProcessing).ToList();
                if (newModules.Count > 0)
                {
                    foreach (ConfigurationModule module in newModules)
                    {
                        _queuedModules.Add(module);
                    }
                    _modulesAdded.Set();
                }
            }
        }

        void StopManager()
        {
            // The flag is set before the event so the waiting worker wakes, sees it and returns; a
            // module already being parsed still finishes.
            _stopped = true;
            _modulesAdded.Set();
            _configuration.Changed -= _configuration_Changed;
        }

        L9Module ProcessModule(ConfigurationModule module, bool intellisencePriority)
        {
            var text = string.Empty;
            try
            {
                // OpenOrCreate creates a missing file, and read or security errors leave the text
                // empty, so such modules are parsed as empty.
                using (var modulesReadStream = new FileStream(Path.Combine(ConfigurationDocument.Current.ModulesFolder, module.Module), FileMode.OpenOrCreate))
                    using (var modulesReader = new StreamReader(modulesReadStream))
                        text = modulesReader.ReadToEnd();
            }
            catch (SecurityException) { }
            catch (IOException) { }

            var l9Module = new L9Module(module.GetFullPath("_"));
            // The whole text counts as one insertion at position 0 into an empty module.
            l9Module.Update(text, 0, text.Length, false, intellisencePriority);
            lock (_modulesLock)
            {
                // The result is stored and PulseAll wakes every thread blocked in WaitForModule so
                // it can check the dictionary again.
                _currentlyProcessing.Remove(module);
                _modulesDictionary[module] = l9Module;
                Monitor.PulseAll(_modulesLock);
            }

            return l9Module;
        }

        void ProcessAllModules(object argument)
        {
            while (!_stopped)
            {
                ConfigurationModule currentModule = null;
                while (currentModule == null)
                {
                    lock (_modulesLock)
                    {
                        currentModule = _queuedModules.FirstOrDefault();
                        if (currentModule != null)
                        {
                            _queuedModules.Remove(currentModule);
                            _currentlyProcessing.Add(currentModule);
                        }
                    }

                    if (currentModule == null)
                    {
                        if (_stopped)
                        {
                            return;
                        }
                        // An auto-reset event keeps a Set made while the worker was busy, so this
                        // wait then returns at once and the queue is checked again.
                        _modulesAdded.WaitOne();
                    }
                }

                ProcessModule(currentModule, false);
            }
        }

        L9Module GetL9Module(ConfigurationModule module)
        {
            var needToWait = false;
            lock (_modulesLock)
            {
                if (_modulesDictionary.ContainsKey(module))
                {
                    return _modulesDictionary[module];
                }
                //If the searched module is currently being processed in the background,
                //it's nessesary to wait for the process to finish and to return the processed module.  
                if (_currentlyProcessing.Contains(module))
                {
                    needToWait = true;
                }
                else
                {
                    // Taken out of the queue and marked as in progress so the worker skips it
                    // while the caller parses it.
                    _queuedModules.Remove(module);
                    _currentlyProcessing.Add(module);
                }
            }

            // Parsing and waiting happen outside the lock so other callers and the worker are not
            // blocked meanwhile.
            return needToWait ? WaitForModule(module) : ProcessModule(module, true);
        }

        /// <summary>
        /// Every processed module wakes all waiters, so the dictionary is checked
        /// again after every wake-up.
        /// </summary>
        L9Module WaitForModule(ConfigurationModule module)
        {
            L9Module result = null;
            while (result == null)
            {
                lock (_modulesLock)
                {
                    if (_modulesDictionary.ContainsKey(module))
                    {
                        result = _modulesDictionary[module];
                    }
                    else
                    {
                        Monitor.Wait(_modulesLock);
                    }
                }
            }

            return result;
        }

        static void UpdateCurrent()
        {
            // A new manager is made only when the current document differs from the one the
            // existing manager serves.
            if (ConfigurationDocument.Current != (_current == null ? null : _current._configuration))
            {
                if (_current != null)
                {
                    _current.StopManager();
                }
                if (ConfigurationDocument.Current != null)
                {
                    _current = new ModulesManager(ConfigurationDocument.Current);
                }
                else
                {
                    _current = null;
                }
            }
        }

        public static void Start()
        {
            ConfigurationDocument.CurrentConfigurationChanged += ConfigurationDocument_CurrentConfigurationChanged;
            UpdateCurrent();
        }

        static void ConfigurationDocument_CurrentConfigurationChanged(object sender, System.EventArgs e)
        {
            UpdateCurrent();
        }

        public static void Stop()
        {
            ConfigurationDocument.CurrentConfigurationChanged -= ConfigurationDocument_CurrentConfigurationChanged;
            if (_current != null)
            {
                _current.StopManager();
            }
        }

        public static L9Module GetModule(ConfigurationModule module)
        {
            // Uses the manager set up by Start for the current document.
            return _current.GetL9Module(module);
        }
    }
}
