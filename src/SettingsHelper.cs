/*
 * Reads and writes three string settings in an INI file beside the executable, using the Nini
 * config library. The constructor opens settings.ini and smstats.ini from the startup folder. If
 * either fails, it shows a message box and rethrows, so no instance exists without both sources.
 * Each property looks up its section by name on every access.
 */
using System;
using Nini.Config;
using Nini;
using System.Windows.Forms;

namespace PeldaTro.Client
{
    class SettingsHelper
    {
        private IConfigSource source;
        private IConfigSource statSource;

        public SettingsHelper()
        {
            try
            {
                source = new IniConfigSource(Application.StartupPath + "\\settings.ini");
                statSource = new IniConfigSource(Application.StartupPath + "\\smstats.ini");
            }
            catch (Exception)
            {
                MessageBox.Show("The settings.ini/smstats.ini file is missing please reinstall!");
                source = null;
                statSource = null;

                // Rethrowing after the message hands the failure to the caller, because an
                // instance without a source would fail on every property.
                throw;
            }
        }

        public string SmartPath
        {
            get
            {
                IConfig conf =  source.Configs["WatchFolder"];

                // The value is returned as a raw string, and parsing, such as into a boolean, is
                // left to callers.
                return conf.Get("Path");

            }
            set
            {
                IConfig conf = source.Configs["WatchFolder"];
                conf.Set("Path", value);
                // Every setter saves the whole file at once, so each change is written to disk
                // immediately.
                source.Save();
            }
        }

        public string AppConfirmExit
        {
            get
            {
                IConfig conf = source.Configs["Settings"];

                return conf.Get("ConfirmExit");

            }
            set
            {
                IConfig conf = source.Configs["Settings"];
                conf.Set("ConfirmExit", value);
                source.Save();
            }
        }

        public string AppShowMeter
        {
            get
            {
                IConfig conf = source.Configs["ActivityList"];

                return conf.Get("ShowMeter");

            }
            set
            {
                IConfig conf = source.Configs["ActivityList"];
                conf.Set("ShowMeter", value);
                source.Save();
            }
        }
    }
}
