using System.Threading;
using System.Windows.Forms;
using emissaryRT;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class FormProgressTests
{
    // Lets more than the 50 ms between bar updates pass, so the next call reaches the bar.
    private static void Wait()
    {
        Thread.Sleep(60);
    }

    [Fact]
    public void SmallJobShowsNoWindowAndTakesOneStepACallUpToItsMaximum()
    {
        bool cancelled = true;
        using (FormProgress form = new FormProgress("Small job", 50, true, &cancelled))
        {
            Assert.False(cancelled);
            Assert.False(form.Visible);
            Assert.Equal(50, form.progressBar1.Maximum);
            for (int i = 0; i < 10; i++)
            {
                form.incProgress();
            }
            Wait();
            form.incProgress();
            Assert.Equal(11, form.progressBar1.Value);
            for (int i = 0; i < 60; i++)
            {
                form.incProgress();
            }
            Wait();
            form.incProgress();
            Assert.Equal(50, form.progressBar1.Value);
        }
        using (FormProgress form = new FormProgress("Job of 100", 100, true, &cancelled))
        {
            Assert.False(form.Visible);
            for (int i = 0; i < 99; i++)
            {
                form.incProgress();
            }
            Wait();
            form.incProgress();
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
            for (int i = 0; i < 5; i++)
            {
                form.incProgress();
            }
            Wait();
            form.incProgress();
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
            Assert.True(cancelled);
            Assert.False(form.Visible);
        }
    }
}
