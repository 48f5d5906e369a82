// Stand-in for the UC client's addin SDK: the host's side, as the addin calls it, and AddinHost, a plain host.
using System;
using System.Threading.Tasks;
using UC.AddinHost.Misc;
using UC.AddinHost.Models;
using UC.Common.Core;

namespace UC.Common.Core
{
    public enum Availability { Available, Busy, DoNotDisturb, OnCall, InConference }
}

namespace UC.AddinHost.Misc
{
    public class AvailabilityPair
    {
        public Availability Availability { get; set; }
    }
}

namespace UC.AddinHost.Models
{
    public class AvailabilityChangedEventModel
    {
        public AvailabilityPair Payload { get; set; }
    }
}

namespace UC.AddinHost
{
    public class AddinHostEventEventArgs : EventArgs
    {
        public object Event { get; set; }
    }

    public interface IAddinHost
    {
        event EventHandler<AddinHostEventEventArgs> Event;
        AvailabilityPair Availability { get; }
        Task SetDoNotDisturb(bool enabled);
        Task SetCallForwarding(string destination);
    }

    // Keeps the user's availability and the line's state, and prints each change made to the line.
    public class AddinHost : IAddinHost
    {
        private AvailabilityPair _availability = new AvailabilityPair();

        public event EventHandler<AddinHostEventEventArgs> Event;

        public AvailabilityPair Availability
        {
            get => _availability;
            set
            {
                _availability = value;
                Event?.Invoke(this, new AddinHostEventEventArgs { Event = new AvailabilityChangedEventModel { Payload = value } });
            }
        }

        public bool DoNotDisturb { get; private set; }
        public string CallForwarding { get; private set; }

        public Task SetDoNotDisturb(bool enabled)
        {
            DoNotDisturb = enabled;
            Console.WriteLine("do not disturb: " + (enabled ? "on" : "off"));
            return Task.CompletedTask;
        }

        // Null or empty turns forwarding off.
        public Task SetCallForwarding(string destination)
        {
            CallForwarding = string.IsNullOrEmpty(destination) ? null : destination;
            Console.WriteLine("call forwarding: " + (CallForwarding ?? "off"));
            return Task.CompletedTask;
        }
    }
}
