using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using emissaryRT;
using Xunit;

public unsafe class FormEmailTests
{
    private static T Open<T>() where T : Form
    {
        return Application.OpenForms.OfType<T>().FirstOrDefault();
    }

    // Under Mono a message box is a form whose Text is its caption.
    private static bool CloseMessageBox(string caption)
    {
        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == caption);
        box?.Close();
        return box != null;
    }

    // As a person's click, it moves the focus to the button first. It is posted rather than called, so the
    // tick that clicks does not wait on the dialog that the click opens.
    private static void Click(Form form, string name)
    {
        Button button = (Button) form.Controls[name];
        form.BeginInvoke((Action) delegate
        {
            button.Focus();
            button.PerformClick();
        });
    }

    // Opens the module's window and clicks its button; while the dialogs are up, a timer runs each step
    // until it returns true. Whatever is still open after 20 s is closed, so the test cannot hang.
    private static void Drive(params Func<bool>[] steps)
    {
        Queue<Func<bool>> queue = new Queue<Func<bool>>(steps);
        Stopwatch watch = Stopwatch.StartNew();
        Module module = new Module();
        using (ModuleDSN window = new ModuleDSN((IntPtr) (&module)))
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += delegate
            {
                if (watch.Elapsed.TotalSeconds > 20)
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form != window).ToList())
                    {
                        form.Close();
                    }
                }
                else if (queue.Count > 0 && queue.Peek()())
                {
                    queue.Dequeue();
                }
            };
            timer.Start();
            window.Show();
            ((Button) window.Controls["registerButton"]).PerformClick();
        }
        Assert.Empty(queue);
    }

    [Fact]
    public void RequestShowsTheLicenceAndEveryResponseLeavesTheDialogOpenUntilCancel()
    {
        string request = null;
        FormEmail email = null;
        Drive(
            () =>
            {
                FormRegistration registration = Open<FormRegistration>();
                if (registration == null) return false;
                registration.licenseBox.Text = "LIC-0042";
                Click(registration, "emailButton");
                return true;
            },
            () =>
            {
                email = Open<FormEmail>();
                if (email == null) return false;
                request = email.Controls["sendBox"].Text;
                email.Controls["receiveBox"].Text = "   ";
                email.Controls["receiveBox"].Focus();
                Click(email, "registerButton");
                return true;
            },
            () => CloseMessageBox("Paste Response"),
            () =>
            {
                if (Open<FormEmail>() != email) return false;
                email.Controls["receiveBox"].Text = "a response from support";
                Click(email, "registerButton");
                return true;
            },
            () => CloseMessageBox("Registration Failed"),
            () =>
            {
                if (Open<FormEmail>() != email) return false;
                Click(email, "cancelButton");
                return true;
            },
            () =>
            {
                if (Open<FormEmail>() != null) return false;
                Open<FormRegistration>().Close();
                return true;
            });
        Assert.Equal("LIC-0042" + Environment.NewLine + Environment.MachineName, request);
    }
}
