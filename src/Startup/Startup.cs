/*
 * Two dialog forms. DoReverse lets the user set each of the three entries DO1 to DO3 to Normal or
 * Reverse and closes with OK; the caller then reads the public combo boxes. ProjectUpload loads a
 * project. For a disk load it polls every second until RemoveableDisk exists, lists the folders
 * that hold Panel\Panel.exe and calls LoadProject; for ethernet (ConnectIdx 1) it only waits and
 * sets Loading. LoadProject empties the old project folders, copies the source files into
 * GlobalFunc.RunPath, unpacks the .pak archives, registers fonts and OPC data from RunPath\Data,
 * then sets DialogResult OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Data.SqlClient;

namespace Startup
{
    public class DoReverse : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        /// <summary>
        /// Public so the caller can read each choice after the dialog closes; no item is
        /// preselected, so SelectedIndex stays -1 for a row the user leaves untouched.
        /// </summary>
        public ComboBox comboBox1;
        public ComboBox comboBox2;
        private Label label2;
        public ComboBox comboBox3;
        private Label label3;
        /// <summary>
        /// The form has no control box, so this button, whose DialogResult is OK, is the only one
        /// that closes it when shown modally.
        /// </summary>
        private Button OK;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            //
            this.label1.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 20);
            this.label1.Text = "DO1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.comboBox1.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.comboBox1.Items.Add("Normal");
            this.comboBox1.Items.Add("Reverse");
            this.comboBox1.Location = new System.Drawing.Point(93, 19);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(172, 31);
            this.comboBox1.TabIndex = 1;
            // 
            // comboBox2
            // 
            this.comboBox2.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.comboBox2.Items.Add("Normal");
            this.comboBox2.Items.Add("Reverse");
            this.comboBox2.Location = new System.Drawing.Point(93, 66);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(172, 31);
            this.comboBox2.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 20);
            this.label2.Text = "DO2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox3
            // 
            this.comboBox3.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.comboBox3.Items.Add("Normal");
            this.comboBox3.Items.Add("Reverse");
            this.comboBox3.Location = new System.Drawing.Point(93, 112);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(172, 31);
            this.comboBox3.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(3, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 20);
            this.label3.Text = "DO3";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.OK.Location = new System.Drawing.Point(93, 167);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(100, 32);
            this.OK.TabIndex = 8;
            this.OK.Text = "OK";
            // 
            // DoReverse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(268, 215);
            this.ControlBox = false;
            this.Controls.Add(this.OK);
            this.Controls.Add(this.comboBox3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Name = "DoReverse";
            this.Text = "DO Reverse";
            this.ResumeLayout(false);
        }

        public DoReverse()
        {
            InitializeComponent();
        }
    }

    
    #region ProjectUpload
    public class ProjectUpload : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set true only when an ethernet load opens the form, and cleared on closing; nothing in
        /// this form reads it.
        /// </summary>
        public bool Loading = false;
        /// <summary>
        /// Read once in the Load handler: 1 selects the ethernet wait and any other value the disk
        /// poll, so it must be set before the form is shown.
        /// </summary>
        public int ConnectIdx = 0;
        private System.ComponentModel.IContainer components = null;
        public Label txtDisplay;
        private System.Windows.Forms.Timer timer1;
        public Label Title;
        private Button button1;
        private Label pathLabel;
        public ComboBox pathBox;
        public Button LoadBt;
        public Label SubTitle;
        /// <summary>
        /// Root that the timer polls and the prefix of every source path built from pathBox.
        /// </summary>
        public string RemoveableDisk = "\\Hard Disk";

        public ProjectUpload(string DiskDir)
        {
            // SetLanguage runs after InitializeComponent so its translated texts replace the
            // designer's.
            InitializeComponent();
            pathBox.Text = DiskDir;
            SubTitle.Text = "";
            SetLanguage();
        }

        public void SetLanguage()
        {
            this.button1.Text = LangFuncs.GetString("Cancel");
            this.Text = LangFuncs.GetString("Load");
            this.Title.Text = LangFuncs.GetString("Load form removeable disk");
            this.pathLabel.Text = LangFuncs.GetString("Load action");
            this.LoadBt.Text = LangFuncs.GetString("Load");        
        }

        /// <summary>
        /// The button's DialogResult is Cancel, so a modal caller sees Cancel after Close.
        /// </summary>
        public void button1_Click(object sender, EventArgs e)
        {
            GlobalFunc.HMIBeep((int)Flag.Click);
            this.Close();
        }

        /// <summary>
        /// Polls once per second. The timer is stopped first so a slow tick cannot overlap. After
        /// the disk appears it stays off, so the list is built once and the project is loaded. A
        /// disk without the project says so and offers Cancel.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            if (Directory.Exists(RemoveableDisk))
            {
                GetStorageCardNames();
                DiskControl(true);
                if (!LoadFromRemoveableDisk())
                {
                    DiskControl(false);
                    txtDisplay.Text = LangFuncs.GetString("No project found");
                    button1.Visible = true;
                }
            }
            else timer1.Enabled = true;
        }

        /// <summary>
        /// Called by LoadProject before the copy, so files of the previous project are removed
        /// before the new ones arrive.
        /// </summary>
        public void ClearProject()
        {
            GlobalFunc.DeleteInsideFolder(GlobalFunc.RunPath);
            GlobalFunc.DeleteInsideFolder("\\Storage Card\\Panel");
            GlobalFunc.DeleteFolder("\\ResidentFlash\\DataStore");
            GlobalFunc.DeleteFolder("\\Storage Card\\DataStore");
        }

        /// <summary>
        /// The pathBox text supplies the slashes around a folder name, e.g. "\\Hard Disk" +
        /// "\\Line2\\" + "Panel"; false when that folder is missing.
        /// </summary>
        public bool LoadFromRemoveableDisk()
        {
            return LoadProject(RemoveableDisk + pathBox.Text + "Panel");
        }

        /// <summary>
        /// Loads the project whose files are in SourceDir, from the disk or from the ethernet
        /// download.
        /// </summary>
        public bool LoadProject(string SourceDir)
        {
            string source, dest;
            string[] files;

            if (Directory.Exists(SourceDir))
            {
                DiskControl(false);
                Title.Text = LangFuncs.GetString("Downloading");
                this.txtDisplay.Text = LangFuncs.GetString("Clear old project");
                this.Refresh();
                // Fonts are removed before the old project is deleted and are added back from
                // RunPath\Data at the end.
                GlobalFunc.RemoveFont();
                ClearProject();

                // Only files directly in SourceDir are copied, overwriting same-named files;
                // subfolders are not copied. Refresh after each name keeps the display current
                // while the copy blocks the UI thread.
                files = Directory.GetFiles(SourceDir);
                foreach (string file in files)
                {
                    source = Path.GetFileName(file);
                    dest = GlobalFunc.RunPath + "\\" + source;
                    txtDisplay.Text = source;
                    this.Refresh();
                    System.IO.File.Copy(file, dest, true);
                }

                // From here on, progress text goes to the dialog held in GlobalFunc.UploadDlg
                // rather than to this form.
                GlobalFunc.UploadDlg.txtDisplay.Text = "Files unpacking... ";
                GlobalFunc.UploadDlg.Refresh();
                // Data.pak must be unpacked before AddFont and RegisterOPC, which read
                // RunPath\Data.
                GlobalFunc.UnZipFile(GlobalFunc.RunPath + "\\Data.pak", GlobalFunc.RunPath + "\\Data", true);
                GlobalFunc.UnZipFile(GlobalFunc.RunPath + "\\CE.pak", GlobalFunc.RunPath, false);
                GlobalFunc.ResourceUnpacking();
                GlobalFunc.UnZipFile(GlobalFunc.RunPath + "\\Recipe.pak", GlobalFunc.RunPath + "\\Recipe", true);

                GlobalFunc.UploadDlg.txtDisplay.Text = "Files registering... ";
                GlobalFunc.UploadDlg.Refresh();

                GlobalFunc.AddFont(GlobalFunc.RunPath + "\\Data");
                GlobalFunc.RegisterOPC(GlobalFunc.RunPath + "\\Data");

                // Setting DialogResult closes the form when it was shown modally.
                this.DialogResult = DialogResult.OK;
                return true;
            }
            else return false;
        }

        private void ProjectUpload_Load(object sender, EventArgs e)
        {
            // Starts with only txtDisplay showing; the path controls appear only after the disk is
            // found.
            DiskControl(false);
            SubTitle.Text = "";
            if (ConnectIdx == 1)
            {
                // The chained assignment hides both Cancel and the control box, so an ethernet
                // load cannot be dismissed from this form.
                this.button1.Visible = ControlBox = false;
                this.txtDisplay.Text = LangFuncs.GetString("Waiting");
                Loading = true;
                this.Title.Text = LangFuncs.GetString("Load from ethernet");
            }
            else
            {
                // Cancel stays offered while the disk is awaited.
                this.button1.Visible = true;
                ControlBox = false;
                this.Title.Text = LangFuncs.GetString("Load form removeable disk");
                this.txtDisplay.Text = LangFuncs.GetString("Waiting");
                // The timer starts only here, so the disk poll never runs during an ethernet load.
                timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the path controls for true and hides them for false; txtDisplay takes their place.
        /// </summary>
        private void DiskControl(bool Enable)
        {
            pathBox.Visible = Enable;
            pathLabel.Visible = Enable;
            LoadBt.Visible = Enable;
            txtDisplay.Visible = !Enable;
        }

        private void ProjectUpload_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Loading = false;
            // Stopping the timer keeps a pending tick from running after the form has closed.
            timer1.Enabled = false;
        }

        /// <summary>
        /// Adds the disk root and each direct subfolder that holds Panel\Panel.exe. The typed text
        /// is saved and restored because Items.Clear resets it; a list that drops it selects its
        /// first entry.
        /// </summary>
        public void GetStorageCardNames()
        {
            string temp = pathBox.Text;
            pathBox.Items.Clear();
            string path;
            DirectoryInfo di = new DirectoryInfo(RemoveableDisk);
            // The disk root itself counts as a project location and is listed as "\\", which
            // LoadFromRemoveableDisk turns into "\\Hard Disk\\Panel".
            path = di.FullName + "\\Panel\\Panel.exe";
            if (File.Exists(path))
                pathBox.Items.Add("\\");
            foreach (DirectoryInfo dir in di.GetDirectories())
            {
                path = dir.FullName + "\\Panel\\Panel.exe";
                if (File.Exists(path))
                    pathBox.Items.Add("\\" + dir.Name + "\\");
            }
            pathBox.Text = temp;
            if (pathBox.SelectedIndex < 0 && pathBox.Items.Count > 0)
                pathBox.SelectedIndex = 0;
        }

        private void ProjectUpload_MouseDown(object sender, MouseEventArgs e)
        {
            GlobalFunc.HMIBeep((int)Flag.Touch);
        }

        private void LoadBt_Click(object sender, EventArgs e)
        {
            GlobalFunc.HMIBeep((int)Flag.Click);
        }

        private void pathBox_GotFocus(object sender, EventArgs e)
        {
            GlobalFunc.HMIBeep((int)Flag.Click);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is created disabled with a 1000 ms interval and is started only by the Load
        /// handler; button1 starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtDisplay = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.Title = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.pathLabel = new System.Windows.Forms.Label();
            this.pathBox = new System.Windows.Forms.ComboBox();
            this.LoadBt = new System.Windows.Forms.Button();
            this.SubTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtDisplay
            // 
            this.txtDisplay.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtDisplay.Location = new System.Drawing.Point(35, 78);
            this.txtDisplay.Name = "txtDisplay";
            this.txtDisplay.Size = new System.Drawing.Size(198, 20);
            this.txtDisplay.Text = "Waiting...";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Title
            // 
            this.Title.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title.Location = new System.Drawing.Point(22, 32);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(234, 20);
            this.Title.Text = "Load form removeable disk.";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(76, 140);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 32);
            this.button1.TabIndex = 1;
            this.button1.Text = "Cancel";
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pathLabel
            // 
            this.pathLabel.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.pathLabel.Location = new System.Drawing.Point(0, 78);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.Size = new System.Drawing.Size(60, 20);
            this.pathLabel.Text = "Path";
            this.pathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pathBox
            // 
            this.pathBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pathBox.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.pathBox.Items.Add("Removable Disk");
            this.pathBox.Items.Add("Ethernet");
            this.pathBox.Location = new System.Drawing.Point(66, 72);
            this.pathBox.Name = "pathBox";
            this.pathBox.Size = new System.Drawing.Size(124, 31);
            this.pathBox.TabIndex = 8;
            this.pathBox.GotFocus += new System.EventHandler(this.pathBox_GotFocus);
            // 
            // LoadBt
            // 
            this.LoadBt.Location = new System.Drawing.Point(205, 67);
            this.LoadBt.Name = "LoadBt";
            this.LoadBt.Size = new System.Drawing.Size(51, 39);
            this.LoadBt.TabIndex = 9;
            this.LoadBt.Text = "Load";
            this.LoadBt.Click += new System.EventHandler(this.LoadBt_Click);
            // 
            // SubTitle
            // 
            this.SubTitle.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.SubTitle.Location = new System.Drawing.Point(22, 115);
            this.SubTitle.Name = "SubTitle";
            this.SubTitle.Size = new System.Drawing.Size(234, 20);
            // 
            // ProjectUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(268, 184);
            this.ControlBox = false;
            this.Controls.Add(this.SubTitle);
            this.Controls.Add(this.LoadBt);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.pathBox);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtDisplay);
            this.Font = new Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectUpload";
            this.Text = "Load";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ProjectUpload_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProjectUpload_MouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ProjectUpload_Closing);
            this.ResumeLayout(false);
        }
    }
    #endregion ProjectUpload
}
