/*
 * Lets the user set the system clock and choose the date and time display formats. On load, both
 * format boxes are filled from the stored formats in GlobalFunc, and the pickers start at the
 * current time. Changing a format box only changes how its picker shows the value. Pressing OK
 * builds one DateTime from both pickers and passes it and the two format strings to GlobalFunc.
 * Both buttons carry a DialogResult, so either one closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Startup {
	/// <summary>
	/// Dialog for setting the clock and the date and time formats.
	/// </summary>
	public class ClockForm : System.Windows.Forms.Form {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.DateTimePicker TimePicker;
		private System.Windows.Forms.DateTimePicker DatePicker;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label tDateFormat;
		private System.Windows.Forms.ComboBox vDateFormat;
		private System.Windows.Forms.ComboBox vTimeFormat;
		private System.Windows.Forms.Label tTimeFormat;

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.TimePicker = new System.Windows.Forms.DateTimePicker();
			this.DatePicker = new System.Windows.Forms.DateTimePicker();
			this.OK = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.tDateFormat = new System.Windows.Forms.Label();
			this.vDateFormat = new System.Windows.Forms.ComboBox();
			this.vTimeFormat = new System.Windows.Forms.ComboBox();
			this.tTimeFormat = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// TimePicker
			// 
			this.TimePicker.CalendarFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.TimePicker.CustomFormat = "HH:mm:ss";
			this.TimePicker.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.TimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.TimePicker.Location = new System.Drawing.Point(38, 128);
			this.TimePicker.Name = "TimePicker";
			this.TimePicker.ShowUpDown = true;
			this.TimePicker.Size = new System.Drawing.Size(187, 32);
			this.TimePicker.TabIndex = 12;
			this.TimePicker.ValueChanged += new System.EventHandler(this.TimePicker_ValueChanged);
			// 
			// DatePicker
			// 
			this.DatePicker.CalendarFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.DatePicker.CustomFormat = "dd/MM/yyyy";
			this.DatePicker.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.DatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.DatePicker.Location = new System.Drawing.Point(38, 50);
			this.DatePicker.Name = "DatePicker";
			this.DatePicker.Size = new System.Drawing.Size(187, 32);
			this.DatePicker.TabIndex = 11;
			this.DatePicker.Value = new System.DateTime(2010, 11, 6, 0, 0, 0, 0);
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.OK.Location = new System.Drawing.Point(40, 170);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(79, 32);
			this.OK.TabIndex = 13;
			this.OK.Text = "OK";
			this.OK.Click += new EventHandler(this.OK_Click);
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.button1.Location = new System.Drawing.Point(146, 170);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(79, 32);
			this.button1.TabIndex = 14;
			this.button1.Text = "Cancel";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// tDateFormat
			// 
			this.tDateFormat.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.tDateFormat.Location = new System.Drawing.Point(0, 8);
			this.tDateFormat.Name = "tDateFormat";
			this.tDateFormat.Size = new System.Drawing.Size(100, 20);
			this.tDateFormat.Text = "DateFormat";
			this.tDateFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vDateFormat
			// 
			this.vDateFormat.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.vDateFormat.Items.Add("M/d/yyyy");
			this.vDateFormat.Items.Add("M/d/yy");
			this.vDateFormat.Items.Add("MM/dd/yy");
			this.vDateFormat.Items.Add("MM/dd/yyyy");
			this.vDateFormat.Items.Add("yy/MM/dd");
			this.vDateFormat.Items.Add("yyyy-MM-dd");
			this.vDateFormat.Items.Add("dd/MM/yy");
			this.vDateFormat.Items.Add("dd-MM-yy");
			this.vDateFormat.Items.Add("dd-MMM-yy");
			this.vDateFormat.Location = new System.Drawing.Point(106, 8);
			this.vDateFormat.Name = "vDateFormat";
			this.vDateFormat.Size = new System.Drawing.Size(119, 31);
			this.vDateFormat.TabIndex = 16;
			this.vDateFormat.SelectedIndexChanged += new System.EventHandler(this.vDateFormat_SelectedIndexChanged);
			// 
			// vTimeFormat
			// 
			this.vTimeFormat.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.vTimeFormat.Items.Add("tt h:mm:ss");
			this.vTimeFormat.Items.Add("tt hh:mm:ss");
			this.vTimeFormat.Items.Add("h:mm:ss tt");
			this.vTimeFormat.Items.Add("hh:mm:ss tt");
			this.vTimeFormat.Items.Add("H:mm:ss");
			this.vTimeFormat.Items.Add("HH:mm:ss");
			this.vTimeFormat.Location = new System.Drawing.Point(106, 91);
			this.vTimeFormat.Name = "vTimeFormat";
			this.vTimeFormat.Size = new System.Drawing.Size(119, 31);
			this.vTimeFormat.TabIndex = 19;
			this.vTimeFormat.SelectedIndexChanged += new System.EventHandler(this.vTimeFormat_SelectedIndexChanged);
			// 
			// tTimeFormat
			// 
			this.tTimeFormat.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.tTimeFormat.Location = new System.Drawing.Point(0, 91);
			this.tTimeFormat.Name = "tTimeFormat";
			this.tTimeFormat.Size = new System.Drawing.Size(100, 20);
			this.tTimeFormat.Text = "TimeFormat";
			this.tTimeFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ClockForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(268, 215);
			this.ControlBox = false;
			this.Controls.Add(this.vTimeFormat);
			this.Controls.Add(this.tTimeFormat);
			this.Controls.Add(this.vDateFormat);
			this.Controls.Add(this.tDateFormat);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.TimePicker);
			this.Controls.Add(this.DatePicker);
			this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.Name = "ClockForm";
			this.Text = "Set Clock";
			this.Load += new System.EventHandler(this.ClockForm_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ClockForm_MouseDown);
			this.Resize += new System.EventHandler(this.ClockForm_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		public ClockForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// The constructor does not call this, so the captions stay as the designer set them until
		/// the caller runs it.
		/// </summary>
		public void SetLanguage() {
			this.Text = LangFuncs.GetString("Clock");
			this.OK.Text = LangFuncs.GetString("OK");
			this.button1.Text = LangFuncs.GetString("Cancel");
			this.tDateFormat.Text = LangFuncs.GetString("DateFormat");
			this.tTimeFormat.Text = LangFuncs.GetString("TimeFormat");
		}

		private void OK_Click(object sender, System.EventArgs e) {
			GlobalFunc.HMIBeep((int)Flag.Click);
			System.DateTime clk;
			// The date comes only from DatePicker and the time only from TimePicker, and
			// milliseconds are dropped. A date of 6 Nov 2010 and a time of 14:05:30 give
			// 2010-11-06 14:05:30.
			clk = new System.DateTime(DatePicker.Value.Year, DatePicker.Value.Month, DatePicker.Value.Day,
				TimePicker.Value.Hour, TimePicker.Value.Minute, TimePicker.Value.Second);
			GlobalFunc.SetClock(clk);
			// The box text is passed as it stands, not looked up from the item list.
			GlobalFunc.DateFormatSet(vDateFormat.Text, vTimeFormat.Text);
		}

		private void ClockForm_Load(object sender, System.EventArgs e) {
			vDateFormat.Text = GlobalFunc.DateFormat;
			vTimeFormat.Text = GlobalFunc.TimeFormat;
			// Only the date picker takes its display format from the stored value here.
			DatePicker.CustomFormat = vDateFormat.Text;
			// Both pickers start at the load moment, so pressing OK without edits sets the clock
			// to that moment, to the second.
			DatePicker.Value = TimePicker.Value = System.DateTime.Now;
		}

		/// <summary>
		/// A tap on the form background beeps as a touch; buttons and the time picker as a click.
		/// </summary>
		private void ClockForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			GlobalFunc.HMIBeep((int)Flag.Touch);

		}

		private void TimePicker_ValueChanged(object sender, System.EventArgs e) {
			GlobalFunc.HMIBeep((int)Flag.Click);

		}

		private void ClockForm_Resize(object sender, System.EventArgs e) {

		}

		private void button1_Click(object sender, System.EventArgs e) {
			GlobalFunc.HMIBeep((int)Flag.Click);

		}

		/// <summary>
		/// This affects display only; the stored format is written only when OK is pressed.
		/// </summary>
		private void vDateFormat_SelectedIndexChanged(object sender, System.EventArgs e) {
			DatePicker.CustomFormat = vDateFormat.Text;
		}

		private void vTimeFormat_SelectedIndexChanged(object sender, System.EventArgs e) {
			TimePicker.CustomFormat = vTimeFormat.Text;
		}
	}
}
