// Does the native host's part: runs a job under FormProgress, or opens a native module's window.
using System;
using System.Threading;
using System.Windows.Forms;
using emissaryRT;

internal static unsafe class Example
{
    [STAThread]
    private static void Main(string[] args)
    {
        // With the arguments "progress N" it runs a job of N items; any other arguments open the
        // module's window.
        if (args.Length == 2 && args[0] == "progress")
        {
            // A count that is not a number, as in "progress abc", throws here before any form is
            // made.
            int size = int.Parse(args[1]);
            bool cancelled = false;
            // The form gets the address of the local cancelled, which lives for all of Main, so
            // the pointer stays valid while the loop polls it.
            FormProgress form = new FormProgress("Example job", size, true, &cancelled);
            int done = 0;
            // A size of 0 runs no items and prints "0 items done".
            while (done < size && !cancelled)
            {
                Thread.Sleep(10);
                done++;
                form.incProgress();
            }
            form.Close();
            Console.WriteLine(done + " items done" + (cancelled ? ", cancelled" : ""));
        }
        else
        {
            Module module = new Module();
            // module sits on Main's stack and Run blocks until the window closes, so the handle
            // stays valid as ModuleDSN requires.
            Application.Run(new ModuleDSN((IntPtr) (&module)));
        }
    }
}
