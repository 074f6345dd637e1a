/*
 * The module's main window keeps the native module's address it was built with and returns it from
 * getModuleHandle. Its one button opens the registration dialog modally over it.
 */
namespace emissaryRT
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class ModuleDSN : Form
    {
        private Button registerButton;
        private readonly IntPtr moduleHandle;

        /// <summary>
        /// moduleHandle is the native module's address, and must stay valid for the life of the form.
        /// </summary>
        public ModuleDSN(IntPtr moduleHandle)
        {
            this.InitializeComponent();
            // The handle is only stored and never checked, so even a zero handle is accepted.
            this.moduleHandle = moduleHandle;
        }

        public IntPtr getModuleHandle()
        {
            return this.moduleHandle;
        }

        private void InitializeComponent()
        {
            this.registerButton = new Button();
            base.SuspendLayout();
            this.registerButton.Location = new Point(12, 12);
            this.registerButton.Name = "registerButton";
            this.registerButton.Size = new Size(121, 29);
            this.registerButton.TabIndex = 0;
            this.registerButton.Text = "Register...";
            this.registerButton.UseVisualStyleBackColor = true;
            this.registerButton.Click += new EventHandler(this.registerButton_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(284, 53);
            base.Controls.Add(this.registerButton);
            base.Name = "ModuleDSN";
            this.Text = "Emissary RT";
            base.ResumeLayout(false);
        }

        private void registerButton_Click(object sender, EventArgs e)
        {
            new FormRegistration().ShowDialog(this);
        }
    }
}
