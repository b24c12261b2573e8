// Stand-in for the phone's notification LEDs and vibration motor (OpenNETCF.WindowsCE.Notification.Led
// in OpenNETCF's Smart Device Framework): a device, not here. Each change is written to standard
// output, for example "LED 1: On", so a run shows the vibration.
using System;

namespace OpenNETCF.WindowsCE.Notification
{
    public class Led
    {
        public enum LedState
        {
            Off,
            On
        }

        public void SetLedStatus(int led, LedState state)
        {
            Console.WriteLine("LED " + led + ": " + state);
        }
    }
}
