// Test helper shared by the setup programs' tests (003, 020, 072): starts a program from its entry point and closes its message boxes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace SetupPrograms.Tests
{
    static class ProgramRun
    {
        /// <summary>
        /// Runs the program's Main with <paramref name="args"/> in the working directory <paramref name="workDir"/>,
        /// as an installer starts it, and closes each message box it shows. Returns how many it showed.
        /// </summary>
        public static int Run(Assembly program, string workDir, params string[] args)
        {
            string oldDir = Directory.GetCurrentDirectory();
            HashSet<Form> closed = new HashSet<Form>();
            bool done = false;
            Thread closer = new Thread(() =>
            {
                while (!Volatile.Read(ref done))
                {
                    Thread.Sleep(50);
                    foreach (Form box in FormsOpen())
                    {
                        if (box.IsHandleCreated && closed.Add(box))
                            box.BeginInvoke((MethodInvoker)box.Close);
                    }
                }
            }) { IsBackground = true };
            Directory.SetCurrentDirectory(workDir);
            closer.Start();
            try
            {
                program.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Volatile.Write(ref done, true);
                closer.Join();
                Directory.SetCurrentDirectory(oldDir);
            }
            return closed.Count;
        }

        private static IEnumerable<Form> FormsOpen()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToList();
            }
            catch (InvalidOperationException)
            {
                // The list changed while it was copied; the next round sees it.
                return new Form[0];
            }
        }
    }
}
