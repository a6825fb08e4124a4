/*
 * A fixed error dialog. The constructor only stores the exception, and LoadForm must be called
 * before the form is shown to fill the text box with the exception and its chain of inner
 * exceptions.
 */
using System;
using System.Windows.Forms;

namespace ZENRIVAN.Framework.Utils
{
    /// <summary>
    /// Shows an exception that nothing else handled: its type, message and stack trace.
    /// </summary>
    public class ExceptionRpt : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtDetails;
        private System.Windows.Forms.Button btOK;

        private Exception m_oException;

        public ExceptionRpt(Exception oException)
        {
            InitializeComponent();
            m_oException = oException;
        }

        /// <summary>
        /// Fills the form with the exception, and each inner exception after it.
        /// </summary>
        public void LoadForm()
        {
            string sDetails = "";
            // Walks from the outer exception inward. One inner exception gives two blocks, each
            // holding the type and message, the stack trace and a blank line.
            for (Exception ex = m_oException; ex != null; ex = ex.InnerException)
            {
                sDetails += ex.GetType().FullName + ": " + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine + Environment.NewLine;
            }
            txtDetails.Text = sDetails;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(8, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(472, 23);
            this.lblTitle.Text = "An unexpected error occurred:";
            // 
            // txtDetails
            // 
            this.txtDetails.Location = new System.Drawing.Point(8, 32);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDetails.Size = new System.Drawing.Size(472, 240);
            this.txtDetails.TabIndex = 0;
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(405, 280);
            this.btOK.Name = "btOK";
            this.btOK.TabIndex = 1;
            this.btOK.Text = "OK";
            // 
            // ExceptionRpt
            // 
            this.AcceptButton = this.btOK;
            this.ClientSize = new System.Drawing.Size(488, 312);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtDetails);
            this.Controls.Add(this.btOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ExceptionRpt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Error";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
