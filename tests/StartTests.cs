/*
 * Starts the real program through its Main and checks the window it opens. RunMain polls with a
 * WinForms timer until a Form1 is open, stops polling and hands the form to the action. Main
 * blocks in Application.Run until that window closes, so each action must close it or the test
 * never finishes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Configuration;
using System.Windows.Forms;
using Xunit;

namespace WixInstaller.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs the program's Main and hands its window to the action once it is open.
        /// </summary>
        private static void RunMain(Action<Form1> whenOpen)
        {
            // Default 100 ms interval; the ticks run inside Main's own message loop.
            Timer timer = new Timer();
            timer.Tick += (sender, e) =>
            {
                Form1 form = Application.OpenForms.OfType<Form1>().FirstOrDefault();
                if (form != null)
                {
                    // Stopped before the action so that the action runs only once.
                    timer.Stop();
                    whenOpen(form);
                }
            };
            timer.Start();
            // Program and Main are not public, so Main is found by reflection.
            typeof(Form1).Assembly.GetType("WixInstaller.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            timer.Dispose();
        }

        [Fact]
        public void MainOpensTheWindowWithTheConfiguredRootVar()
        {
            string title = null;
            string rootVar = null;
            RunMain(form =>
            {
                title = form.Text;
                rootVar = Driver.Field<TextBox>(form, "tbRootVar").Text;
                form.Close();
            });
            Assert.Equal("Wix Installer Components Generation", title);
            // The value comes from the test's app configuration and must match what the form
            // shows.
            Assert.Equal("$(var.DeliveryLocation)", ConfigurationManager.AppSettings["DeliveryLocationVar"]);
            Assert.Equal("$(var.DeliveryLocation)", rootVar);
        }
   
        [Fact]
        public void ExtClosesTheWindow()
        {
            bool closed = false;
            RunMain(form =>
            {
                Driver.Field<ToolStripMenuItem>(form, "extToolStripMenuItem").PerformClick();
                // Clicking the item must already have disposed the form.
                closed = form.IsDisposed;
                form.Close();
            });
            Assert.True(closed);
        }
    }
}
