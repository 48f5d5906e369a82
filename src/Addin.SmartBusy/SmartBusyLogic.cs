/*
 * Works out from the user's availability whether the line should be busy, and turns that into a
 * host call. In do-not-disturb mode, set by the SmartBusyAsDnd brand flag, the call is
 * SetDoNotDisturb; otherwise it is call forwarding to Destination, with null meaning off. WasBusy
 * holds the last state sent, so Update calls the host only when that state changes, while Disable
 * always sends off.
 */
using System.Threading.Tasks;
using UC.AddinHost;
using UC.Common.Branding;
using UC.Common.Core;
using UC.Common.Extensions;

namespace Addin.SmartBusy
{
    public class SmartBusyLogic
    {
        private readonly IAddinHost _host;

        public SmartBusyLogic(IAddinHost host)
        {
            _host = host;
        }

        public bool WhenBusyOrDnd { get; set; }
        public bool WhenOnCallOrConference { get; set; }
        public string Destination { get; set; }
        public bool WasBusy { get; private set; }

        public bool IsEnabled => WhenBusyOrDnd || WhenOnCallOrConference;

        //With SmartBusyAsDnd the line goes do-not-disturb, so no destination is needed
        public bool IsValid => !Destination.IsNullOrEmpty() || Branding.Other.SmartBusyAsDnd;

        public Task Update(Availability availability)
        {
            // For example, with only WhenOnCallOrConference set, InConference gives true and Busy
            // gives false.
            var busy = WhenOnCallOrConference && (availability == Availability.OnCall || availability == Availability.InConference)
                || WhenBusyOrDnd && (availability == Availability.Busy || availability == Availability.DoNotDisturb);
            return busy == WasBusy ? Task.CompletedTask : SetBusy(busy);
        }

        public Task Disable()
        {
            return SetBusy(false);
        }

        private Task SetBusy(bool busy)
        {
            // WasBusy is recorded before the host's task is returned, not when it completes.
            WasBusy = busy;
            return Branding.Other.SmartBusyAsDnd
                ? _host.SetDoNotDisturb(busy)
                : _host.SetCallForwarding(busy ? Destination : null);
        }
    }
}
