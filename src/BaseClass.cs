/*
 * Shared base form that keeps one Configuration in MyConfig, reading it from and writing it to
 * config.xml in the application's startup folder, and that pulses the vibration output when
 * vibration is on. frmMain and frmConfigure derive from it, and LoadConfiguration must run before
 * vibrateMe, which reads MyConfig.
 */
using OpenNETCF.Runtime.Serializable;
using OpenNETCF.WindowsCE.Notification;
using System.Windows.Forms;

namespace TicTacToe
{
    public class BaseClass : Form
    {
        public Configuration MyConfig;

        public void LoadConfiguration()
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Configuration));
            try
            {
                MyConfig = (Configuration)xmlSerializer.Deserialize(Application.StartupPath + "/config.xml");
            }
            catch
            {
                // Any read failure, such as a missing or malformed file, falls back to defaults
                // and writes them out so the next load finds a file.
                MyConfig = new Configuration();
                WriteConfiguration(MyConfig);
            }
        }

        public void WriteConfiguration(Configuration myconfig)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Configuration));
            xmlSerializer.Serialize(myconfig, Application.StartupPath + "/config.xml");
        }

        /// <summary>
        /// The vibration motor is notification LED 1: on for VibrateTime milliseconds, then off.
        /// </summary>
        protected void vibrateMe()
        {
            if (MyConfig.Vibrate)
            {
                Led led = new Led();
                led.SetLedStatus(1, Led.LedState.On);
                System.Threading.Thread.Sleep(MyConfig.VibrateTime);
                led.SetLedStatus(1, Led.LedState.Off);
            }
        }
    }

   
}
