/*
 * Tests SmartBusyAddin and SmartBusyLogic against the plain AddinHost, whose CallForwarding and
 * DoNotDisturb properties record what was asked of the line. The addin tests load JSON settings
 * and change the host's availability, then poll with WaitFor, since the addin reacts off the test
 * thread. The pane test round-trips settings through the config control for both brand modes.
 * LogicRules calls SmartBusyLogic directly and awaits each step. Each test that sets
 * SmartBusyAsDnd resets it to false in finally.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using UC.AddinHost;
using UC.AddinHost.Misc;
using UC.Common.Addin;
using UC.Common.Branding;
using UC.Common.Core;
using Xunit;

namespace Addin.SmartBusy.Tests
{
    // One class, so that the tests which set the static Branding.Other.SmartBusyAsDnd never run beside the others.
    public class SmartBusyTests
    {
        /// <summary>
        /// The three settings differ only in which option is on, and all of them forward to "2001".
        /// </summary>
        private const string OnCallCfg = "{\"OnCallOrConference\":true,\"WhenBusyOrDnd\":false,\"Destination\":\"2001\"}";
        private const string BusyCfg = "{\"OnCallOrConference\":false,\"WhenBusyOrDnd\":true,\"Destination\":\"2001\"}";
        private const string OffCfg = "{\"OnCallOrConference\":false,\"WhenBusyOrDnd\":false,\"Destination\":\"2001\"}";

        // The addin works on the thread pool: waits at most the given time for the host's state.
        private static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            // The last call to condition() decides the result, so a state reached right at the
            // timeout still counts. Assert.True with the default 5000 ms waits for a change;
            // Assert.False with 300 ms checks that nothing changes for that long.
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Thread.Sleep(10);
            }
            return condition();
        }

        private static void Set(AddinHost host, Availability availability)
        {
            host.Availability = new AvailabilityPair { Availability = availability };
        }

        // The addin loaded with OnCallCfg while the host is OnCall, once it has forwarded the line.
        private static SmartBusyAddin LoadOnCall(AddinHost host)
        {
            // The availability is set before the addin exists, so the forwarding awaited below
            // must come from Load reading the host's current availability, not from an event.
            Set(host, Availability.OnCall);
            var addin = new SmartBusyAddin(host);
            addin.Load(OnCallCfg);
            Assert.True(WaitFor(() => host.CallForwarding == "2001"));
            return addin;
        }

        [Fact]
        public void LoadWhileOnCallForwardsUntilAvailable()
        {
            var host = new AddinHost();
            LoadOnCall(host);
            Set(host, Availability.Available);
            Assert.True(WaitFor(() => host.CallForwarding == null));
        }

        [Fact]
        public void LoadWithBothOptionsOffTurnsForwardingOffAndStopsListening()
        {
            var host = new AddinHost();
            var addin = LoadOnCall(host);
            // Loading again on the same instance with both options off must undo the forwarding.
            addin.Load(OffCfg);
            Assert.True(WaitFor(() => host.CallForwarding == null));
            Set(host, Availability.Available);
            // Available comes first, so OnCall is a real change that would have forwarded before.
            Set(host, Availability.OnCall);
            Assert.False(WaitFor(() => host.CallForwarding != null, 300));
        }

        [Fact]
        public void UnloadStopsListening()
        {
            var host = new AddinHost();
            var addin = LoadOnCall(host);
            // Loaded again, as when the user saves new settings: on a call is no longer busy.
            addin.Load(BusyCfg);
            Assert.True(WaitFor(() => host.CallForwarding == null));
            addin.Unload();
            // Busy would forward under BusyCfg, so staying unforwarded for 300 ms shows that
            // Unload stopped the addin from reacting.
            Set(host, Availability.Busy);
            Assert.False(WaitFor(() => host.CallForwarding != null, 300));
        }

        [Fact]
        public void PaneKeepsSettingsAndHidesDestinationForDnd()
        {
            foreach (var dnd in new[] { false, true })
            {
                Branding.Other.SmartBusyAsDnd = dnd;
                try
                {
                    var pane = new SmartBusyAddin(new AddinHost()).CreateConfigControl();
                    using (var form = new Form())
                    {
                        form.Controls.Add((Control)pane);
                        // A control reports Visible as true only once its form is shown, so
                        // without Show both checks would see false.
                        form.Show();
                        pane.LoadConfig(OnCallCfg);
                        // The strings must match exactly, so SaveConfig has to keep the keys,
                        // their order and the formatting of OnCallCfg.
                        Assert.Equal(OnCallCfg, pane.SaveConfig());
                        // Find searches nested controls, and Single requires exactly one control
                        // with that name.
                        Assert.Equal(!dnd, form.Controls.Find("dstTextBox", true).Single().Visible);
                        Assert.Equal(!dnd, form.Controls.Find("dstGrowLabel", true).Single().Visible);
                    }
                }
                finally
                {
                    Branding.Other.SmartBusyAsDnd = false;
                }
            }
        }

        // The availabilities at which the logic forwards the line, each undone by Available after it.
        private static Availability[] ForwardsAt(AddinHost host, SmartBusyLogic logic)
        {
            // GetValues yields the enum's declared order, which fixes the order of the expected
            // arrays. An availability counts only if it forwarded to Destination and the following
            // Available turned forwarding off again. Available itself sends nothing, because busy
            // stays false and matches WasBusy.
            return Enum.GetValues(typeof(Availability)).Cast<Availability>().Where(availability =>
            {
                logic.Update(availability).Wait();
                var forwarded = host.CallForwarding == logic.Destination;
                logic.Update(Availability.Available).Wait();
                return forwarded && host.CallForwarding == null;
            }).ToArray();
        }

        [Fact]
        public async Task LogicRules()
        {
            var host = new AddinHost();
            var busyOrDnd = new SmartBusyLogic(host) { WhenBusyOrDnd = true, Destination = "2001" };
            // Trace: Busy gives busy = true, which differs from WasBusy = false, so the line is
            // forwarded to "2001"; Available then sends null.
            Assert.Equal(new[] { Availability.Busy, Availability.DoNotDisturb }, ForwardsAt(host, busyOrDnd));
            var onCall = new SmartBusyLogic(host) { WhenOnCallOrConference = true, Destination = "2001" };
            Assert.Equal(new[] { Availability.OnCall, Availability.InConference }, ForwardsAt(host, onCall));

            // Staying busy makes no further host call.
            await onCall.Update(Availability.OnCall);
            // The logic is already busy, so InConference matches WasBusy and no host call is made;
            // forwarding stays at "2001".
            onCall.Destination = "2002";
            await onCall.Update(Availability.InConference);
            Assert.Equal("2001", host.CallForwarding);
            // This turns forwarding back off, so the do-not-disturb part below starts with
            // CallForwarding at null.
            await onCall.Disable();

            var dnd = new SmartBusyLogic(host) { WhenOnCallOrConference = true };
            // With no Destination this logic is invalid until the flag switches it to
            // do-not-disturb mode.
            Assert.False(dnd.IsValid);
            Branding.Other.SmartBusyAsDnd = true;
            try
            {
                Assert.True(dnd.IsValid);
                await dnd.Update(Availability.OnCall);
                Assert.True(host.DoNotDisturb);
                Assert.Null(host.CallForwarding);
                await dnd.Disable();
                Assert.False(host.DoNotDisturb);
            }
            finally
            {
                Branding.Other.SmartBusyAsDnd = false;
            }
        }
    }
}
