/*
 * Checks FormProgress through its public bar and label. Jobs of up to 100 items stay hidden and
 * step once per call, larger jobs show a window with a 100-step bar, and Cancel sets the caller's
 * flag. Parallel runs are off for the assembly, so FormEmailTests, which finds and closes forms
 * through Application.OpenForms, never runs beside these.
 */
using System.Threading;
using System.Windows.Forms;
using emissaryRT;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class FormProgressTests
{
    // Makes the given number of calls, and lets more than the 50 ms between bar updates pass
    // before the last, so that it reaches the bar.
    private static void Advance(FormProgress form, int calls)
    {
        // The loop starts at 1, so the calls before the sleep plus the last one make exactly calls
        // in all; a count of 0 still makes one call.
        for (int i = 1; i < calls; i++)
        {
            form.incProgress();
        }
        Thread.Sleep(60);
        form.incProgress();
    }

    [Fact]
    public void SmallJobShowsNoWindowAndTakesOneStepACallUpToItsMaximum()
    {
        // The flag starts true, so the assertion shows that the constructor clears it.
        bool cancelled = true;
        using (FormProgress form = new FormProgress("Small job", 50, true, &cancelled))
        {
            Assert.False(cancelled);
            Assert.False(form.Visible);
            Assert.Equal(50, form.progressBar1.Maximum);
            // 11 calls give 11; the next 61 would reach 72, but the value stops at the maximum of
            // 50.
            Advance(form, 11);
            Assert.Equal(11, form.progressBar1.Value);
            Advance(form, 61);
            Assert.Equal(50, form.progressBar1.Value);
        }
        // 100 items still counts as a small job.
        using (FormProgress form = new FormProgress("Job of 100", 100, true, &cancelled))
        {
            Assert.False(form.Visible);
            Advance(form, 100);
            Assert.Equal(100, form.progressBar1.Value);
        }
    }

    [Fact]
    public void LargeJobShowsItsWindowAndTakesOneStepEveryThreeCalls()
    {
        bool cancelled = false;
        using (FormProgress form = new FormProgress("Large job", 250, true, &cancelled))
        {
            Assert.True(form.Visible);
            Assert.Equal("Large job", form.titleLabel.Text);
            Assert.Equal(100, form.progressBar1.Maximum);
            // A job of 250 gets a 100-step bar, and 6 calls make 2 steps, one for every three
            // calls.
            Advance(form, 6);
            Assert.Equal(2, form.progressBar1.Value);
        }
    }

    [Fact]
    public void CancelSetsTheCallersFlagAndClosesTheWindow()
    {
        bool cancelled = false;
        using (FormProgress form = new FormProgress("Job", 250, true, &cancelled))
        {
            ((Button) form.Controls["cancelButton"]).PerformClick();
            // The click writes true through the pointer into this local and hides the form.
            Assert.True(cancelled);
            Assert.False(form.Visible);
        }
    }
}
