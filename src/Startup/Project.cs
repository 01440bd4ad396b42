/*
 * Shows a dialog for a project's settings: the power-on action, the load action, and whether
 * download and upload are enabled, with buttons to load, save or clear the project. The
 * constructor sets each combo box's selection from the values passed in, and the public combo
 * boxes expose the chosen indexes. Each button handler beeps, then sets the public Function code
 * to say which action was picked before the dialog closes. SetLanguage rebuilds every combo list
 * with translated text and keeps the current selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Startup
{
    public class Project : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each combo box gets its two items in a fixed order, and that order gives the meaning of
        /// every index stored or passed in, so SetLanguage must add the translated items in the
        /// same order.
        /// </summary>
        private void InitializeComponent()
        {
        	this.comboBox4 = new System.Windows.Forms.ComboBox();
        	this.label4 = new System.Windows.Forms.Label();
        	this.label2 = new System.Windows.Forms.Label();
        	this.comboBox2 = new System.Windows.Forms.ComboBox();
        	this.OK = new System.Windows.Forms.Button();
        	this.bt_Clear = new System.Windows.Forms.Button();
        	this.bt_Save = new System.Windows.Forms.Button();
        	this.bt_Load = new System.Windows.Forms.Button();
        	this.vUpload = new System.Windows.Forms.ComboBox();
        	this.tUpload = new System.Windows.Forms.Label();
        	this.tDownload = new System.Windows.Forms.Label();
        	this.vDownload = new System.Windows.Forms.ComboBox();
        	this.SuspendLayout();
        	// 
        	// comboBox4
        	// 
        	this.comboBox4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.comboBox4.Items.Add("Load");
        	this.comboBox4.Items.Add("Load and Run");
        	this.comboBox4.Location = new System.Drawing.Point(152, 38);
        	this.comboBox4.Name = "comboBox4";
        	this.comboBox4.Size = new System.Drawing.Size(100, 31);
        	this.comboBox4.TabIndex = 21;
        	this.comboBox4.GotFocus += new System.EventHandler(this.actionBox_GotFocus);
        	// 
        	// label4
        	// 
        	this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.label4.Location = new System.Drawing.Point(3, 40);
        	this.label4.Name = "label4";
        	this.label4.Size = new System.Drawing.Size(140, 20);
        	this.label4.Text = "Load action";
        	this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
        	// 
        	// label2
        	// 
        	this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.label2.Location = new System.Drawing.Point(0, 5);
        	this.label2.Name = "label2";
        	this.label2.Size = new System.Drawing.Size(146, 20);
        	this.label2.Text = "Poweron";
        	this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
        	// 
        	// comboBox2
        	// 
        	this.comboBox2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.comboBox2.Items.Add("Control Center");
        	this.comboBox2.Items.Add("Project");
        	this.comboBox2.Location = new System.Drawing.Point(152, 5);
        	this.comboBox2.Name = "comboBox2";
        	this.comboBox2.Size = new System.Drawing.Size(100, 31);
        	this.comboBox2.TabIndex = 19;
        	this.comboBox2.GotFocus += new System.EventHandler(this.actionBox_GotFocus);
        	// 
        	// OK
        	// 
        	this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
        	this.OK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.OK.Location = new System.Drawing.Point(79, 181);
        	this.OK.Name = "OK";
        	this.OK.Size = new System.Drawing.Size(100, 32);
        	this.OK.TabIndex = 17;
        	this.OK.Text = "OK";
        	this.OK.Click += new System.EventHandler(this.OK_Click);
        	// 
        	// bt_Clear
        	// 
        	this.bt_Clear.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.bt_Clear.Location = new System.Drawing.Point(179, 140);
        	this.bt_Clear.Name = "bt_Clear";
        	this.bt_Clear.Size = new System.Drawing.Size(89, 35);
        	this.bt_Clear.TabIndex = 25;
        	this.bt_Clear.Text = "Clear";
        	this.bt_Clear.Click += new System.EventHandler(this.bt_Clear_Click);
        	// 
        	// bt_Save
        	// 
        	this.bt_Save.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.bt_Save.Location = new System.Drawing.Point(81, 140);
        	this.bt_Save.Name = "bt_Save";
        	this.bt_Save.Size = new System.Drawing.Size(97, 35);
        	this.bt_Save.TabIndex = 28;
        	this.bt_Save.Text = "Save";
        	this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
        	// 
        	// bt_Load
        	// 
        	this.bt_Load.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.bt_Load.Location = new System.Drawing.Point(1, 140);
        	this.bt_Load.Name = "bt_Load";
        	this.bt_Load.Size = new System.Drawing.Size(79, 35);
        	this.bt_Load.TabIndex = 29;
        	this.bt_Load.Text = "Load";
        	this.bt_Load.Click += new System.EventHandler(this.bt_Load_Click);
        	// 
        	// vUpload
        	// 
        	this.vUpload.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.vUpload.Items.Add("Enable");
        	this.vUpload.Items.Add("Disable");
        	this.vUpload.Location = new System.Drawing.Point(152, 103);
        	this.vUpload.Name = "vUpload";
        	this.vUpload.Size = new System.Drawing.Size(100, 31);
        	this.vUpload.TabIndex = 35;
        	// 
        	// tUpload
        	// 
        	this.tUpload.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.tUpload.Location = new System.Drawing.Point(3, 109);
        	this.tUpload.Name = "tUpload";
        	this.tUpload.Size = new System.Drawing.Size(140, 20);
        	this.tUpload.Text = "Upload";
        	this.tUpload.TextAlign = System.Drawing.ContentAlignment.TopRight;
        	// 
        	// tDownload
        	// 
        	this.tDownload.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.tDownload.Location = new System.Drawing.Point(-3, 74);
        	this.tDownload.Name = "tDownload";
        	this.tDownload.Size = new System.Drawing.Size(146, 20);
        	this.tDownload.Tag = "";
        	this.tDownload.Text = "Download";
        	this.tDownload.TextAlign = System.Drawing.ContentAlignment.TopRight;
        	// 
        	// vDownload
        	// 
        	this.vDownload.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        	this.vDownload.Items.Add("Enable");
        	this.vDownload.Items.Add("Disable");
        	this.vDownload.Location = new System.Drawing.Point(152, 71);
        	this.vDownload.Name = "vDownload";
        	this.vDownload.Size = new System.Drawing.Size(100, 31);
        	this.vDownload.TabIndex = 34;
        	// 
        	// Project
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        	this.AutoScroll = true;
        	this.ClientSize = new System.Drawing.Size(268, 215);
        	this.ControlBox = false;
        	this.Controls.Add(this.vUpload);
        	this.Controls.Add(this.tUpload);
        	this.Controls.Add(this.tDownload);
        	this.Controls.Add(this.vDownload);
        	this.Controls.Add(this.bt_Load);
        	this.Controls.Add(this.bt_Save);
        	this.Controls.Add(this.bt_Clear);
        	this.Controls.Add(this.comboBox4);
        	this.Controls.Add(this.label4);
        	this.Controls.Add(this.label2);
        	this.Controls.Add(this.comboBox2);
        	this.Controls.Add(this.OK);
        	this.Name = "Project";
        	this.Text = "Project";
        	this.Load += new System.EventHandler(this.Project_Load);
        	this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Project_MouseDown);
        	this.ResumeLayout(false);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        /// <summary>
        /// Holds the action picked: 0 for OK, 1 for load, 2 for save and 3 for clear; as an int
        /// field it starts at 0.
        /// </summary>
        public int Function;
        public System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        public  System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Button OK;
        public System.Windows.Forms.ComboBox vDownload;
        public System.Windows.Forms.ComboBox vUpload;
        private System.Windows.Forms.Label tDownload;
        private System.Windows.Forms.Label tUpload;
        private System.Windows.Forms.Button bt_Load;
        private System.Windows.Forms.Button bt_Save;
        private System.Windows.Forms.Button bt_Clear;
        
        
        /// <summary>
        /// Each index must be 0 or 1 because every box holds two items, or -1 for no selection; any
        /// other value makes the SelectedIndex setter throw ArgumentOutOfRangeException. For
        /// example, autoStart 1 selects "Project" and pDownload 0 selects "Enable".
        /// </summary>
        public Project(int autoStart, int stopCountdown, int loadExecute, int pDownload, int pUpload)
        {
            InitializeComponent();
    	    this.comboBox2.SelectedIndex = autoStart;
    	    this.comboBox4.SelectedIndex = loadExecute;
    	    this.vDownload.SelectedIndex = pDownload;
    	    this.vUpload.SelectedIndex = pUpload;
        }
        public void SetLanguage()
        {    	 	
	        // Items.Clear resets the selection, so the index is saved first and set again after
	        // the translated items are added, keeping the same choice under the new text.
	        int index = comboBox2.SelectedIndex;
	        comboBox2.Items.Clear();
	        comboBox2.Items.Add(LangFuncs.GetString("Control Center"));
	        comboBox2.Items.Add(LangFuncs.GetString("Project"));
	        comboBox2.SelectedIndex = index;
	        
	        index = comboBox4.SelectedIndex;
	        comboBox4.Items.Clear();
	        comboBox4.Items.Add(LangFuncs.GetString("Load"));
	        comboBox4.Items.Add(LangFuncs.GetString("Load and Run"));
	        comboBox4.SelectedIndex = index;
	        
	        tDownload.Text = LangFuncs.GetString("Menu_Download");
	        index = vDownload.SelectedIndex;
	        vDownload.Items.Clear();
	        vDownload.Items.Add(LangFuncs.GetString("Enable"));
	        vDownload.Items.Add(LangFuncs.GetString("Disable"));
	        vDownload.SelectedIndex = index;
	        
	        tUpload.Text = LangFuncs.GetString("Menu_Upload");
	        index = vUpload.SelectedIndex;
	        vUpload.Items.Clear();
	        vUpload.Items.Add(LangFuncs.GetString("Enable"));
	        vUpload.Items.Add(LangFuncs.GetString("Disable"));
	        vUpload.SelectedIndex = index;
	        
	        OK.Text = LangFuncs.GetString("OK");	        
	        this.Text = LangFuncs.GetString("Project");	        
	        label2.Text = LangFuncs.GetString("Poweron action");
	        label4.Text = LangFuncs.GetString("Load action");
	        bt_Load.Text = LangFuncs.GetString("Load");
	        bt_Save.Text = LangFuncs.GetString("Save");
	        bt_Clear.Text = LangFuncs.GetString("Clear");

        }
        private void Project_Load(object sender, System.EventArgs e)
        {
        }

        private void Project_MouseDown(object sender, MouseEventArgs e)
        {
            // Plays the touch sound when the form itself, not a child control, is pressed.
            GlobalFunc.HMIBeep((int)Flag.Touch);
        }

        private void OK_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult is OK, so clicking it closes a modal dialog without an
            // explicit Close call; Function is reset to 0 so an earlier value cannot remain.
            GlobalFunc.HMIBeep((int)Flag.Click);
            this.Function = 0;
        }

        private void actionBox_GotFocus(object sender, EventArgs e)
        {
            GlobalFunc.HMIBeep((int)Flag.Click);
        }

        private void bt_Clear_Click(object sender, EventArgs e)
        {
            GlobalFunc.HMIBeep((int)Flag.Click);
            // Answering No leaves the dialog open and Function unchanged, so the clear action is
            // taken only after confirmation.
            if (MessageBox.Show(LangFuncs.GetString("ClearThisProject"), LangFuncs.GetString("System"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                this.Function = 3;
		        this.Close();
            }
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            GlobalFunc.HMIBeep((int)Flag.Click);
          	// Same confirm-then-close pattern as Clear, with code 2 for saving.
          	if (MessageBox.Show(LangFuncs.GetString("Save project to removable disk"), LangFuncs.GetString("System"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
            	this.Function = 2;
            	this.Close();
          	}          	
        }

        private void bt_Load_Click(object sender, EventArgs e)
        {
            GlobalFunc.HMIBeep((int)Flag.Click);
          	// Same confirm-then-close pattern, with code 1 for loading.
          	if ( MessageBox.Show( LangFuncs.GetString("Want Load project from removable disk"), LangFuncs.GetString("System"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
            	this.Function = 1;
            	this.Close();
          	}            
        }                         
    }
}
