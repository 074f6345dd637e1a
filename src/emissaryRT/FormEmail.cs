/*
 * Runs an offline licence-registration dialog. It must be owned by a FormRegistration, and that
 * form must itself be owned by a ModuleDSN. On load, a read-only box is filled with the owner's
 * licence number and this computer's name for the user to send. The user pastes the reply into a
 * second box, which is trimmed when it is validated. Register passes the licence number and the
 * reply to Module1.ayx, along with a registration pointer derived from the grandowner's module
 * handle. The dialog closes only on success.
 */
namespace emissaryRT
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class FormEmail : Form
    {
        private TextBox sendBox;
        private Label label1;
        private Label label2;
        private TextBox receiveBox;
        private Button cancelButton;
        private Button registerButton;
        private Container components;

        /// <summary>
        /// If InitializeComponent throws, the form is disposed before the exception is rethrown, so
        /// partly created controls are released.
        /// </summary>
        public FormEmail()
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

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormEmail));
            this.sendBox = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.receiveBox = new TextBox();
            this.cancelButton = new Button();
            this.registerButton = new Button();
            base.SuspendLayout();
            this.sendBox.Location = new Point(12, 32);
            this.sendBox.Multiline = true;
            this.sendBox.Name = "sendBox";
            this.sendBox.ReadOnly = true;
            this.sendBox.Size = new Size(503, 98);
            this.sendBox.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(391, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Please copy the following in an email to support@product-vendor.example:";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(12, 159);
            this.label2.Name = "label2";
            this.label2.Size = new Size(190, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Please paste the response here:";
            this.receiveBox.Location = new Point(12, 180);
            this.receiveBox.Multiline = true;
            this.receiveBox.Name = "receiveBox";
            this.receiveBox.Size = new Size(503, 96);
            this.receiveBox.TabIndex = 1;
            this.receiveBox.Validating += new CancelEventHandler(this.receiveBox_Validating);
            this.cancelButton.Location = new Point(79, 294);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(121, 29);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.registerButton.Location = new Point(329, 294);
            this.registerButton.Name = "registerButton";
            this.registerButton.Size = new Size(121, 29);
            this.registerButton.TabIndex = 3;
            this.registerButton.Text = "Register";
            this.registerButton.UseVisualStyleBackColor = true;
            this.registerButton.Click += new EventHandler(this.registerButton_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(527, 335);
            base.ControlBox = false;
            base.Controls.Add(this.registerButton);
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.receiveBox);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.sendBox);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Name = "FormEmail";
            base.Load += new EventHandler(this.FormEmail_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The cast throws if the owner is not a FormRegistration, so the dialog must be shown with
        /// that form as its owner.
        /// </summary>
        private void FormEmail_Load(object sender, EventArgs e)
        {
            // The request to send: the licence number typed in the owner, and this computer's name.
            this.sendBox.Text = ((FormRegistration) base.Owner).licenseBox.Text + Environment.NewLine + Environment.MachineName;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private unsafe void registerButton_Click(object sender, EventArgs e)
        {
            // The pointer is fetched before the empty check, so the Owner.Owner chain must be a
            // ModuleDSN even when nothing has been pasted.
            Registration* atnPtr = Module1.ama(Module1.atn(((ModuleDSN) base.Owner.Owner).getModuleHandle()));
            // An empty reply only warns; the dialog stays open for another try.
            if (string.IsNullOrEmpty(this.receiveBox.Text))
            {
                MessageBox.Show("Please paste the response from LanriNo support.", "Paste Response", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (Module1.ayx(atnPtr, ((FormRegistration) base.Owner).licenseBox.Text, this.receiveBox.Text))
            {
                // On success the dialog closes; on failure (the branch below) it stays open, so
                // the user can correct the reply and retry.
                MessageBox.Show("License successfully registered!  Thank you again for your purchase - please contact LanriNo support with any questions.", "Registration Successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                base.Close();
            }
            else
            {
                MessageBox.Show("Unable to register license.  Please check your license number and try again.  For any further issues, please contact LanriNo support.", "Registration Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Validating runs when focus leaves the box, including on a click of Register, so pasted
        /// leading or trailing whitespace and line breaks are removed before the reply is used.
        /// </summary>
        private void receiveBox_Validating(object sender, CancelEventArgs e)
        {
            this.receiveBox.Text = this.receiveBox.Text.Trim();
        }

        /// <summary>
        /// When disposing, the designer's component container is released and base.Dispose(true)
        /// still runs if that throws; the finalizer path only calls base.Dispose(false).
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
