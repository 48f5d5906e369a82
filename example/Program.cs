/*
 * Runs SmartBusyAddin against the plain AddinHost from a console. The settings file is read
 * through a local function, so what the addin loads is whatever the optional configure form last
 * saved. The "--dnd" flag goes into the static brand value before the addin exists. Once input
 * ends, which is when ReadLine gives null, the addin is unloaded and Main returns 0; with no file
 * argument it returns 2.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Addin.SmartBusy;
using UC.AddinHost;
using UC.AddinHost.Misc;
using UC.Common.Core;

namespace Example
{
    // Does the UC client's part for SmartBusyAddin: shows its settings pane, loads it with the stored
    // settings, and sets on the host each availability typed on standard input.
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // The last argument not starting with "--" wins, so for "a --configure b" the file is
            // "b".
            var file = args.LastOrDefault(a => !a.StartsWith("--"));
            if (file == null)
            {
                Console.Error.WriteLine("usage: Example.exe [--dnd] [--configure] SETTINGS_FILE");
                return 2;
            }

            UC.Common.Branding.Branding.Other.SmartBusyAsDnd = args.Contains("--dnd");
            // If the file is missing this gives null, and that null is passed on to LoadConfig's
            // guard and to Load.
            string Stored() => File.Exists(file) ? File.ReadAllText(file) : null;
            var host = new AddinHost();
            var addin = new SmartBusyAddin(host);
            if (args.Contains("--configure"))
            {
                var pane = addin.CreateConfigControl();
                var stored = Stored();
                if (stored != null) pane.LoadConfig(stored);
                var form = new Form { Text = addin.AddinDescription, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                var save = new Button { Text = "Save" };
                save.Click += (sender, e) =>
                {
                    File.WriteAllText(file, pane.SaveConfig());
                    form.Close();
                };
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
                // The pane is used as a Windows Forms control, so the cast throws
                // InvalidCastException if it is not one.
                panel.Controls.Add((Control)pane);
                panel.Controls.Add(save);
                form.Controls.Add(panel);
                // This blocks until the form closes; closing it without Save leaves the file
                // untouched.
                Application.Run(form);
            }

            addin.Load(Stored());
            for (var name = Next(); name != null; name = Next())
            {
                // The match is on names only and is case-sensitive, so "busy", "1" or an empty
                // line are all reported as unknown.
                if (Enum.IsDefined(typeof(Availability), name))
                {
                    // Each line sets a new pair, and the host's setter raises its Event even when
                    // the availability repeats.
                    host.Availability = new AvailabilityPair { Availability = (Availability)Enum.Parse(typeof(Availability), name) };
                }
                else
                {
                    Console.WriteLine("unknown availability: " + name);
                }
            }

            addin.Unload();
            return 0;
        }

        // The addin works on the thread pool: a short pause, as between a person's lines, lets it act first.
        private static string Next()
        {
            Thread.Sleep(200);
            // At end of input ?. passes null through, which ends the loop in Main.
            return Console.ReadLine()?.Trim();
        }
    }
}
