/*
 * Runs a one-time cleanup of the Tracks table with a progress bar, starting from the dialog's
 * first activation. Execute reads every ID and Path through the shared Program.DbConn connection.
 * For each row it calls DeleteRecord when the path is not a removable-disk path and is either
 * outside the MP3 path or no longer exists as a file. The Cancel button only sets bCancel, which
 * the read loop checks before each row. The form closes itself once the loop ends.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Janus.Windows.GridEX;
using KS.VisualStyles;
using KS.Common;

namespace SytaTix
{
    public class frmTrimDB : VistaWindow
    {

        /// <summary>
        /// Set only by the Cancel button, and never reset in this form. It is public, so code
        /// holding the form can read it after the dialog closes to tell whether the cleanup was
        /// stopped early.
        /// </summary>
        public bool bCancel;
        /// <summary>
        /// Activated fires every time the dialog regains focus. This flag makes Execute run on the
        /// first activation only.
        /// </summary>
        private bool bActivated = false;

#region " Windows-Form-Designer generierter Code "

        // Das Formular überschreibt den Löschvorgang, um die Komponentenliste zu bereinigen.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Wird vom Windows Form-Designer benötigt.
        private System.ComponentModel.IContainer components = null;

        //Hinweis: Die folgende Prozedur ist für den Windows Form-Designer erforderlich
        //Das Bearbeiten ist mit dem Windows Form-Designer möglich.
        //Das Bearbeiten mit dem Code-Editor ist nicht möglich.
        private Janus.Windows.EditControls.UIProgressBar uiProgressBar1;
        private Janus.Windows.EditControls.UIButton cmdCancel;
        private System.Windows.Forms.Label label1;

        //Das folgende wird vom Windows Form-Designer benötigt.
        //Es kann mit dem Windows Form-Designer modifiziert werden.
        //Verwenden Sie nicht den Code-Editor zur Bearbeitung.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTrimDB));
            this.uiProgressBar1 = new Janus.Windows.EditControls.UIProgressBar();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            //uiProgressBar1
            //
            this.uiProgressBar1.AccessibleDescription = null;
            this.uiProgressBar1.AccessibleName = null;
            resources.ApplyResources(this.uiProgressBar1, "uiProgressBar1");
            this.uiProgressBar1.BackgroundImage = null;
            this.uiProgressBar1.Font = null;
            this.uiProgressBar1.Name = "uiProgressBar1";
            //
            //cmdCancel
            //
            this.cmdCancel.AccessibleDescription = null;
            this.cmdCancel.AccessibleName = null;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.BackgroundImage = null;
            this.cmdCancel.Font = null;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            //
            //label1
            //
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            //
            //frmTrimDB
            //
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.uiProgressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTrimDB";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmTrimDB_Activated);
            this.Load += new System.EventHandler(this.frmTrimDB_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

#region " Events und Methoden "

        /// <summary>
        /// Construction only builds the controls. The cleanup itself does not start until the form
        /// is first activated.
        /// </summary>
        public frmTrimDB()
        {

            //Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

        }

        private void cmdCancel_Click(System.Object sender, System.EventArgs e)
        {
            bCancel = true;
        }

        private void frmTrimDB_Load(System.Object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Execute runs inside this handler, on the UI thread, so the dialog is already visible
        /// while the rows are processed.
        /// </summary>
        private void frmTrimDB_Activated(System.Object sender, System.EventArgs e)
        {
            if (!bActivated)
            {
                bActivated = true;
                Execute();
            }
        }
        /// <summary>
        /// The integer ID is formatted as plain digits straight into the SQL text. Errors are not
        /// caught here, so they surface in Execute's catch block and end the loop.
        /// </summary>
        private void DeleteRecord(int ID)
        {
            System.Data.OleDb.OleDbCommand myCmd1 = null;
            myCmd1 = new System.Data.OleDb.OleDbCommand();
            myCmd1.Connection = Program.DbConn;
            myCmd1.CommandText = "delete from tracks where ID=" + ID.ToString();
            myCmd1.ExecuteNonQuery();
            myCmd1.Dispose();
        }

        private void Execute()
        {
            System.Data.OleDb.OleDbCommand myCmd1 = null;
            System.Data.OleDb.OleDbDataReader myReader1 = null;
            try
            {
                myCmd1 = new System.Data.OleDb.OleDbCommand();
                myCmd1.Connection = Program.DbConn;
                int iTotalCount = 0;
                myCmd1.CommandText = "select count(ID) from Tracks";
                // The total is only used to scale the progress bar, defaulting to 0. With an empty
                // table the reader yields no rows, so the division below is never reached.
                iTotalCount = Strings.GetSafeInteger(myCmd1.ExecuteScalar(), 0);

                myCmd1.CommandText = "select ID, Path FROM Tracks";
                string strFilePath = null;
                int iFileID = 0;
                int iCountDone = 0;
                int iPercent = -1;
                int iPercentC = 0;
                myReader1 = myCmd1.ExecuteReader();
                // Cancel is tested before each row is handled. Records already deleted stay
                // deleted, and the remaining rows are skipped.
                while (myReader1.Read() && !bCancel)
                {
                    iFileID = Strings.GetSafeInteger(myReader1["ID"], 0);
                    strFilePath = Strings.GetSafeString(myReader1["Path"]);

                    // Rows on removable-disk paths are never touched. Any other row is deleted if
                    // its path lies outside the MP3 path, or if it lies inside but the file is
                    // gone.
                    if (!Program.Project.IsRemovableDiskPath(strFilePath))
                    {
                        if (!Program.Project.IsInMP3Path(strFilePath))
                        {
                            DeleteRecord(iFileID);
                        }
                        else
                        {
                            if (!HelperFunctions.FileExists(strFilePath))
                            {
                                DeleteRecord(iFileID);
                            }
                        }
                    }
                    iCountDone += 1;
                    // Integer math, clamped to 0..100. For example, with 250 rows, after 3 rows
                    // 300/250 gives 1, and after 2 rows 200/250 gives 0.
                    iPercentC = Math.Max(Math.Min(iCountDone * 100 / iTotalCount, 100), 0);
                    // iPercent starts at -1, so the first row always sets the bar. After that the
                    // bar is repainted only when the whole percent changes, at most 101 times.
                    if (iPercentC != iPercent)
                    {
                        iPercent = iPercentC;

                        this.uiProgressBar1.Value = iPercent;

                        this.uiProgressBar1.Update();
                    }
                    // Called once per row so pending UI events, such as the Cancel click, can be
                    // handled while this loop holds the UI thread.
                    Helpers.DoEvents();
                }

            }
            catch (Exception e)
            {
                // Any database or path error stops the whole run after one message. This path
                // returns before Close.
                Program.ErrMsgBox(e.Message);
                return;
            }
            finally
            {
                if (myCmd1 != null)
                {
                    myCmd1.Dispose();
                    myCmd1 = null;
                }
                if (myReader1 != null)
                {
                    myReader1.Close();
                    myReader1.Dispose();
                    myReader1 = null;
                }
            }

            // Reached after the last row or after Cancel.
            Close();
        }

#endregion

    }

}
