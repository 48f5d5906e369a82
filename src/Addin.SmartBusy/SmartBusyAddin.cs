/*
 * Add-in that passes host availability changes to SmartBusyLogic according to a JSON
 * configuration. Load parses the config and copies its three settings into the logic. If the logic
 * reports itself enabled and valid, Load subscribes to host events and starts an update with the
 * current availability. Otherwise it unsubscribes, and if the logic reports WasBusy it runs
 * Disable. Each AvailabilityChangedEventModel then triggers an update on the thread pool, and
 * Unload stops these by unsubscribing. Work is started with Task.Run and not awaited, so Load and
 * the event handler return before any update finishes.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UC.AddinHost;
using UC.AddinHost.Misc;
using UC.AddinHost.Models;
using UC.Common.Addin;
using UC.Common.Analytics;
using UC.Common.Core;
using UC.Common.Extensions;

namespace Addin.SmartBusy
{
    [AddinDescription(nameof(SmartBusyAddin), Description = AddinDescription)]
    public class SmartBusyAddin : AddinBase
    {
        private readonly IAddinHost _host;
        /// <summary>
        /// Hides the base member of the same name and is used both in the class attribute and in
        /// the base constructor call.
        /// </summary>
        private new const string AddinDescription = "Smart Busy Addin";

        private Configuration _cfg;

        [Serializable]
        public class Configuration
        {
            public bool OnCallOrConference { get; set; }
            public bool WhenBusyOrDnd { get; set; }
            public string Destination { get; set; }

            public static Configuration Load(string str) => JsonConvert.DeserializeObject<Configuration>(str);
            public string Save() => JsonConvert.SerializeObject(this);
        }

        private readonly SmartBusyLogic _smartBusyLogic;

        public SmartBusyAddin(IAddinHost host) : base(nameof(SmartBusyAddin), AddinDescription)
        {
            _host = host;
            _smartBusyLogic = new SmartBusyLogic(_host);
        }

        /// <summary>
        /// A null or empty string returns early, leaving any earlier configuration and event
        /// subscription as they were.
        /// </summary>
        public override Task Load(string strCfg)
        {
            //Fresh load, no config exists
            if (strCfg.IsNullOrEmpty()) return Task.CompletedTask;

            _cfg = Configuration.Load(strCfg);
            _smartBusyLogic.WhenBusyOrDnd = _cfg.WhenBusyOrDnd;
            _smartBusyLogic.WhenOnCallOrConference = _cfg.OnCallOrConference;
            _smartBusyLogic.Destination = _cfg.Destination;

            if (_smartBusyLogic.IsEnabled && _smartBusyLogic.IsValid)
            {
                Analyst.Current.TrackEvent("Addin.SmartBusy", null);
                // Removing the handler before adding it means repeated Load calls leave exactly
                // one subscription.
                _host.Event -= HostOnEvent;
                _host.Event += HostOnEvent;
                // Applies the current availability at once, without waiting for the next change
                // event.
                Task.Run(() => DoWork(_host.Availability));
            }
            else
            {
                if (_smartBusyLogic.WasBusy)
                {
                    // Started only when the add-in is turned off or invalid while the logic
                    // reports it was busy.
                    Task.Run(() => _smartBusyLogic.Disable());
                }

                _host.Event -= HostOnEvent;
            }

            return Task.CompletedTask;
        }

        public override Task Unload()
        {
            _host.Event -= HostOnEvent;
            return Task.CompletedTask;
        }

        private void HostOnEvent(object sender, AddinHostEventEventArgs e)
        {
            switch (e.Event)
            {
                case AvailabilityChangedEventModel availEvent:
                    // The returned task is not awaited, so the host's event thread is never
                    // blocked by the update.
                    Task.Run(() => DoWork(availEvent.Payload));
                    break;
            }
        }

        private Task DoWork(AvailabilityPair av)
        {
            return _smartBusyLogic.Update(av.Availability);
        }

        public override IAddinConfigControl CreateConfigControl()
        {
            return new ConfigControl(this);
        }
    }

}
