/*
 * Shows a progress dialog for a long operation that the caller drives by calling incProgress once
 * per work item. The caller passes a pointer to a bool flag, which the constructor clears and the
 * Cancel button sets, so the operation can read it to stop; that memory must stay valid while the
 * form lives. resetProgress maps the item count onto a bar of at most 100 steps. incProgress
 * batches steps, repaints at most about every 50 ms, and pumps messages through
 * Application.DoEvents, so the form stays responsive and Cancel can be clicked.
 */
namespace emissaryRT
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class FormProgress : Form
    {
        public ProgressBar progressBar1;
        public Label titleLabel;
        private Button cancelButton;
        /// <summary>
        /// Caller-owned cancel flag: set to false in the constructor and to true by Cancel.
        /// </summary>
        private unsafe bool* statusPtr;
        private int progressResolution;
        private int progressCount;
        private int progressIncrease;
        private readonly Stopwatch updateWatch = new Stopwatch();
        private Container components;

        /// <summary>
        /// The form is shown only when passDisplay is true and there are more than 100 items;
        /// otherwise it stays hidden, but the progress counting still works.
        /// </summary>
        public unsafe FormProgress(string passTitle, int passSize, [MarshalAs(UnmanagedType.U1)] bool passDisplay, bool* passStatus)
        {
            try
            {
                this.InitializeComponent();
                this.titleLabel.Text = passTitle;
                base.ControlBox = false;
                this.statusPtr = passStatus;
                *passStatus = false;
                if (passDisplay && (passSize > 100))
                {
                    base.Show();
                    this.Refresh();
                }
                this.resetProgress(passSize);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        public FormProgress()
        {
            try
            {
                this.InitializeComponent();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        private void DisposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        /// <summary>
        /// Scales the item count to the bar. For 250 items the resolution is (249)/100+1 = 3, so
        /// one step per 3 items gives 83 steps, within 100. For 100 items it is 1. Fewer than 100
        /// items use one step each, with Maximum equal to the count.
        /// </summary>
        public void resetProgress(int passSize)
        {
            if (passSize >= 100)
            {
                this.progressResolution = (passSize - 1) / 100 + 1;
                this.progressBar1.Maximum = 100;
            }
            else
            {
                this.progressResolution = 1;
                this.progressBar1.Maximum = passSize;
            }
            this.progressCount = 0;
            this.progressIncrease = 0;
            this.progressBar1.Value = 0;
            // Start does not reset an already running stopwatch, so a second reset keeps the time
            // since the last repaint.
            this.updateWatch.Start();
        }

        public void incProgress()
        {
            // progressCount cycles from 0 to resolution-1; each wrap adds one pending step, which
            // is applied at the next repaint.
            this.progressCount = (this.progressCount + 1) % this.progressResolution;
            if (this.progressCount == 0)
            {
                this.progressIncrease++;
            }
            // Pending steps are applied only after more than 50 ms; the clamp keeps Value within
            // Maximum, which ProgressBar would otherwise reject with an exception.
            if (this.updateWatch.ElapsedMilliseconds > 50)
            {
                if ((this.progressIncrease + this.progressBar1.Value) <= this.progressBar1.Maximum)
                {
                    this.progressBar1.Value += this.progressIncrease;
                }
                else
                {
                    this.progressBar1.Value = this.progressBar1.Maximum;
                }
                // Lets Windows messages, including a Cancel click, run inside the caller's loop.
                Application.DoEvents();
                this.progressIncrease = 0;
                this.updateWatch.Restart();
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormProgress));
            this.progressBar1 = new ProgressBar();
            this.cancelButton = new Button();
            this.titleLabel = new Label();
            base.SuspendLayout();
            this.progressBar1.Location = new Point(12, 49);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(387, 23);
            this.progressBar1.TabIndex = 0;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(156, 92);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(99, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.titleLabel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.titleLabel.Location = new Point(0, 19);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(411, 17);
            this.titleLabel.TabIndex = 2;
            this.titleLabel.Text = "Performing Operation";
            this.titleLabel.TextAlign = ContentAlignment.TopCenter;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(411, 132);
            base.Controls.Add(this.titleLabel);
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.progressBar1);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormProgress";
            this.Text = "Emissary RT - Performing Operation";
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The shared flag is set before the form closes, so the caller can read the cancellation
        /// even after the form is gone.
        /// </summary>
        private unsafe void cancelButton_Click(object sender, EventArgs e)
        {
            *this.statusPtr = true;
            base.Close();
        }

        /// <summary>
        /// When disposing, components are released and base.Dispose(true) still runs if that
        /// throws; the finalizer path only calls base.Dispose(false).
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
