/*
 * A small dialog with a licence number box and a button that opens the email registration dialog
 * modally on top of it. licenseBox is public, so callers can fill in or read the number.
 */
namespace emissaryRT
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormRegistration : Form
    {
        public TextBox licenseBox;
        private Label licenseLabel;
        private Button emailButton;

        public FormRegistration()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.licenseBox = new TextBox();
            this.licenseLabel = new Label();
            this.emailButton = new Button();
            base.SuspendLayout();
            this.licenseLabel.AutoSize = true;
            this.licenseLabel.Location = new Point(12, 15);
            this.licenseLabel.Name = "licenseLabel";
            this.licenseLabel.TabIndex = 0;
            this.licenseLabel.Text = "License number:";
            this.licenseBox.Location = new Point(110, 12);
            this.licenseBox.Name = "licenseBox";
            this.licenseBox.Size = new Size(260, 20);
            this.licenseBox.TabIndex = 1;
            this.emailButton.Location = new Point(110, 45);
            this.emailButton.Name = "emailButton";
            this.emailButton.Size = new Size(160, 29);
            this.emailButton.TabIndex = 2;
            this.emailButton.Text = "Register by Email";
            this.emailButton.UseVisualStyleBackColor = true;
            this.emailButton.Click += new EventHandler(this.emailButton_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(384, 90);
            base.Controls.Add(this.emailButton);
            base.Controls.Add(this.licenseBox);
            base.Controls.Add(this.licenseLabel);
            base.Name = "FormRegistration";
            this.Text = "Registration";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void emailButton_Click(object sender, EventArgs e)
        {
            new FormEmail().ShowDialog(this);
        }
    }
}
