using System;
using System.Windows.Forms;

namespace TicTacToe
{
    public static class Program
    {
        /// <summary>
        /// The handle is created before Application.Run shows the form: under Mono the splash
        /// thread would otherwise read InvokeRequired as false and never show the splash.
        /// </summary>
        public static frmMain CreateMainForm()
        {
            frmMain form = new frmMain();
            IntPtr handle = form.Handle;
            return form;
        }

        [STAThread]
        static void Main()
        {
            Application.Run(CreateMainForm());
        }
    }
}
