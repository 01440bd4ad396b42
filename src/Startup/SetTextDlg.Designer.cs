namespace Startup
{
  partial class SetTextDlg
  {
    private MyButton[] Btns;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.Btn0 = new Startup.MyButton();
      this.Btn1 = new Startup.MyButton();
      this.Btn3 = new Startup.MyButton();
      this.Btn2 = new Startup.MyButton();
      this.Btn5 = new Startup.MyButton();
      this.Btn4 = new Startup.MyButton();
      this.Btn7 = new Startup.MyButton();
      this.Btn6 = new Startup.MyButton();
      this.Btn8 = new Startup.MyButton();
      this.Btn9 = new Startup.MyButton();
      this.Btn10 = new Startup.MyButton();
      this.Btn11 = new Startup.MyButton();
      this.Btn22 = new Startup.MyButton();
      this.Btn23 = new Startup.MyButton();
      this.Btn20 = new Startup.MyButton();
      this.Btn21 = new Startup.MyButton();
      this.Btn19 = new Startup.MyButton();
      this.Btn18 = new Startup.MyButton();
      this.Btn17 = new Startup.MyButton();
      this.Btn16 = new Startup.MyButton();
      this.Btn15 = new Startup.MyButton();
      this.Btn14 = new Startup.MyButton();
      this.Btn13 = new Startup.MyButton();
      this.Btn12 = new Startup.MyButton();
      this.Btn34 = new Startup.MyButton();
      this.Btn35 = new Startup.MyButton();
      this.Btn32 = new Startup.MyButton();
      this.Btn33 = new Startup.MyButton();
      this.Btn31 = new Startup.MyButton();
      this.Btn30 = new Startup.MyButton();
      this.Btn29 = new Startup.MyButton();
      this.Btn28 = new Startup.MyButton();
      this.Btn27 = new Startup.MyButton();
      this.Btn26 = new Startup.MyButton();
      this.Btn25 = new Startup.MyButton();
      this.Btn24 = new Startup.MyButton();
      this.Btn46 = new Startup.MyButton();
      this.Btn47 = new Startup.MyButton();
      this.Btn44 = new Startup.MyButton();
      this.Btn45 = new Startup.MyButton();
      this.Btn43 = new Startup.MyButton();
      this.Btn42 = new Startup.MyButton();
      this.Btn41 = new Startup.MyButton();
      this.Btn40 = new Startup.MyButton();
      this.Btn39 = new Startup.MyButton();
      this.Btn38 = new Startup.MyButton();
      this.Btn37 = new Startup.MyButton();
      this.Btn36 = new Startup.MyButton();
      this.BtnRight = new Startup.MyButton();
      this.BtnLeft = new Startup.MyButton();
      this.BtnSpace = new Startup.MyButton();
      this.BtnAlt = new Startup.BitButton();
      this.BtnCaps = new Startup.BitButton();
      this.BtnShift = new Startup.BitButton();
      this.BtnCopy = new Startup.MyButton();
      this.BtnPaste = new Startup.MyButton();
      this.BtnCancel = new Startup.MyButton();
      this.BtnOK = new Startup.MyButton();
      this.BtnBS = new Startup.MyButton();
      this.SuspendLayout();
      // 
      // BtnBS
      // 
      this.BtnBS.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnBS.Location = new System.Drawing.Point(527, 299);
      this.BtnBS.Name = "BtnBS";
      this.BtnBS.Size = new System.Drawing.Size(123, 60);
      this.BtnBS.TabIndex = 53;
      this.BtnBS.Text = "Backspace";
      // 
      // textBox1
      // 
      this.textBox1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.textBox1.Location = new System.Drawing.Point(18, 12);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(763, 26);
      this.textBox1.TabIndex = 0;
      // 
      // Btn0
      // 
      this.Btn0.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn0.Location = new System.Drawing.Point(23, 44);
      this.Btn0.Name = "Btn0";
      this.Btn0.Size = new System.Drawing.Size(60, 60);
      this.Btn0.TabIndex = 1;
      this.Btn0.Text = "1";
      // 
      // Btn1
      // 
      this.Btn1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn1.Location = new System.Drawing.Point(86, 44);
      this.Btn1.Name = "Btn1";
      this.Btn1.Size = new System.Drawing.Size(60, 60);
      this.Btn1.TabIndex = 2;
      this.Btn1.Text = "2";
      // 
      // Btn3
      // 
      this.Btn3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn3.Location = new System.Drawing.Point(212, 44);
      this.Btn3.Name = "Btn3";
      this.Btn3.Size = new System.Drawing.Size(60, 60);
      this.Btn3.TabIndex = 4;
      this.Btn3.Text = "4";
      // 
      // Btn2
      // 
      this.Btn2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn2.Location = new System.Drawing.Point(149, 44);
      this.Btn2.Name = "Btn2";
      this.Btn2.Size = new System.Drawing.Size(60, 60);
      this.Btn2.TabIndex = 3;
      this.Btn2.Text = "3";
      // 
      // Btn5
      // 
      this.Btn5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn5.Location = new System.Drawing.Point(338, 44);
      this.Btn5.Name = "Btn5";
      this.Btn5.Size = new System.Drawing.Size(60, 60);
      this.Btn5.TabIndex = 6;
      this.Btn5.Text = "6";
      // 
      // Btn4
      // 
      this.Btn4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn4.Location = new System.Drawing.Point(275, 44);
      this.Btn4.Name = "Btn4";
      this.Btn4.Size = new System.Drawing.Size(60, 60);
      this.Btn4.TabIndex = 5;
      this.Btn4.Text = "5";
      // 
      // Btn7
      // 
      this.Btn7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn7.Location = new System.Drawing.Point(464, 44);
      this.Btn7.Name = "Btn7";
      this.Btn7.Size = new System.Drawing.Size(60, 60);
      this.Btn7.TabIndex = 8;
      this.Btn7.Text = "8";
      // 
      // Btn6
      // 
      this.Btn6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn6.Location = new System.Drawing.Point(401, 44);
      this.Btn6.Name = "Btn6";
      this.Btn6.Size = new System.Drawing.Size(60, 60);
      this.Btn6.TabIndex = 7;
      this.Btn6.Text = "7";
      // 
      // Btn8
      // 
      this.Btn8.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn8.Location = new System.Drawing.Point(527, 44);
      this.Btn8.Name = "Btn8";
      this.Btn8.Size = new System.Drawing.Size(60, 60);
      this.Btn8.TabIndex = 10;
      this.Btn8.Text = "9";
      // 
      // Btn9
      // 
      this.Btn9.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn9.Location = new System.Drawing.Point(590, 44);
      this.Btn9.Name = "Btn9";
      this.Btn9.Size = new System.Drawing.Size(60, 60);
      this.Btn9.TabIndex = 9;
      this.Btn9.Text = "0";
      // 
      // Btn10
      // 
      this.Btn10.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn10.Location = new System.Drawing.Point(653, 44);
      this.Btn10.Name = "Btn10";
      this.Btn10.Size = new System.Drawing.Size(60, 60);
      this.Btn10.TabIndex = 12;
      this.Btn10.Text = "-";
      // 
      // Btn11
      // 
      this.Btn11.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn11.Location = new System.Drawing.Point(716, 44);
      this.Btn11.Name = "Btn11";
      this.Btn11.Size = new System.Drawing.Size(60, 60);
      this.Btn11.TabIndex = 11;
      this.Btn11.Text = "=";
      // 
      // Btn22
      // 
      this.Btn22.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn22.Location = new System.Drawing.Point(653, 108);
      this.Btn22.Name = "Btn22";
      this.Btn22.Size = new System.Drawing.Size(60, 60);
      this.Btn22.TabIndex = 24;
      this.Btn22.Text = "{";
      // 
      // Btn23
      // 
      this.Btn23.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn23.Location = new System.Drawing.Point(716, 108);
      this.Btn23.Name = "Btn23";
      this.Btn23.Size = new System.Drawing.Size(60, 60);
      this.Btn23.TabIndex = 23;
      this.Btn23.Text = "}";
      // 
      // Btn20
      // 
      this.Btn20.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn20.Location = new System.Drawing.Point(527, 108);
      this.Btn20.Name = "Btn20";
      this.Btn20.Size = new System.Drawing.Size(60, 60);
      this.Btn20.TabIndex = 22;
      this.Btn20.Text = "O";
      // 
      // Btn21
      // 
      this.Btn21.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn21.Location = new System.Drawing.Point(590, 108);
      this.Btn21.Name = "Btn21";
      this.Btn21.Size = new System.Drawing.Size(60, 60);
      this.Btn21.TabIndex = 21;
      this.Btn21.Text = "P";
      // 
      // Btn19
      // 
      this.Btn19.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn19.Location = new System.Drawing.Point(464, 108);
      this.Btn19.Name = "Btn19";
      this.Btn19.Size = new System.Drawing.Size(60, 60);
      this.Btn19.TabIndex = 20;
      this.Btn19.Text = "I";
      // 
      // Btn18
      // 
      this.Btn18.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn18.Location = new System.Drawing.Point(401, 108);
      this.Btn18.Name = "Btn18";
      this.Btn18.Size = new System.Drawing.Size(60, 60);
      this.Btn18.TabIndex = 19;
      this.Btn18.Text = "U";
      // 
      // Btn17
      // 
      this.Btn17.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn17.Location = new System.Drawing.Point(338, 108);
      this.Btn17.Name = "Btn17";
      this.Btn17.Size = new System.Drawing.Size(60, 60);
      this.Btn17.TabIndex = 18;
      this.Btn17.Text = "Y";
      // 
      // Btn16
      // 
      this.Btn16.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn16.Location = new System.Drawing.Point(275, 108);
      this.Btn16.Name = "Btn16";
      this.Btn16.Size = new System.Drawing.Size(60, 60);
      this.Btn16.TabIndex = 17;
      this.Btn16.Text = "T";
      // 
      // Btn15
      // 
      this.Btn15.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn15.Location = new System.Drawing.Point(212, 108);
      this.Btn15.Name = "Btn15";
      this.Btn15.Size = new System.Drawing.Size(60, 60);
      this.Btn15.TabIndex = 16;
      this.Btn15.Text = "R";
      // 
      // Btn14
      // 
      this.Btn14.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn14.Location = new System.Drawing.Point(149, 108);
      this.Btn14.Name = "Btn14";
      this.Btn14.Size = new System.Drawing.Size(60, 60);
      this.Btn14.TabIndex = 15;
      this.Btn14.Text = "E";
      // 
      // Btn13
      // 
      this.Btn13.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn13.Location = new System.Drawing.Point(86, 108);
      this.Btn13.Name = "Btn13";
      this.Btn13.Size = new System.Drawing.Size(60, 60);
      this.Btn13.TabIndex = 14;
      this.Btn13.Text = "W";
      // 
      // Btn12
      // 
      this.Btn12.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn12.Location = new System.Drawing.Point(23, 108);
      this.Btn12.Name = "Btn12";
      this.Btn12.Size = new System.Drawing.Size(60, 60);
      this.Btn12.TabIndex = 13;
      this.Btn12.Text = "Q";
      // 
      // Btn34
      // 
      this.Btn34.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn34.Location = new System.Drawing.Point(653, 172);
      this.Btn34.Name = "Btn34";
      this.Btn34.Size = new System.Drawing.Size(60, 60);
      this.Btn34.TabIndex = 36;
      this.Btn34.Text = "\'";
      // 
      // Btn35
      // 
      this.Btn35.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn35.Location = new System.Drawing.Point(716, 172);
      this.Btn35.Name = "Btn35";
      this.Btn35.Size = new System.Drawing.Size(60, 60);
      this.Btn35.TabIndex = 35;
      this.Btn35.Text = "`";
      // 
      // Btn32
      // 
      this.Btn32.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn32.Location = new System.Drawing.Point(527, 172);
      this.Btn32.Name = "Btn32";
      this.Btn32.Size = new System.Drawing.Size(60, 60);
      this.Btn32.TabIndex = 34;
      this.Btn32.Text = "L";
      // 
      // Btn33
      // 
      this.Btn33.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn33.Location = new System.Drawing.Point(590, 172);
      this.Btn33.Name = "Btn33";
      this.Btn33.Size = new System.Drawing.Size(60, 60);
      this.Btn33.TabIndex = 33;
      this.Btn33.Text = ";";
      // 
      // Btn31
      // 
      this.Btn31.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn31.Location = new System.Drawing.Point(464, 172);
      this.Btn31.Name = "Btn31";
      this.Btn31.Size = new System.Drawing.Size(60, 60);
      this.Btn31.TabIndex = 32;
      this.Btn31.Text = "K";
      // 
      // Btn30
      // 
      this.Btn30.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn30.Location = new System.Drawing.Point(401, 172);
      this.Btn30.Name = "Btn30";
      this.Btn30.Size = new System.Drawing.Size(60, 60);
      this.Btn30.TabIndex = 31;
      this.Btn30.Text = "J";
      // 
      // Btn29
      // 
      this.Btn29.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn29.Location = new System.Drawing.Point(338, 172);
      this.Btn29.Name = "Btn29";
      this.Btn29.Size = new System.Drawing.Size(60, 60);
      this.Btn29.TabIndex = 30;
      this.Btn29.Text = "H";
      // 
      // Btn28
      // 
      this.Btn28.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn28.Location = new System.Drawing.Point(275, 172);
      this.Btn28.Name = "Btn28";
      this.Btn28.Size = new System.Drawing.Size(60, 60);
      this.Btn28.TabIndex = 29;
      this.Btn28.Text = "G";
      // 
      // Btn27
      // 
      this.Btn27.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn27.Location = new System.Drawing.Point(212, 172);
      this.Btn27.Name = "Btn27";
      this.Btn27.Size = new System.Drawing.Size(60, 60);
      this.Btn27.TabIndex = 28;
      this.Btn27.Text = "F";
      // 
      // Btn26
      // 
      this.Btn26.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn26.Location = new System.Drawing.Point(149, 172);
      this.Btn26.Name = "Btn26";
      this.Btn26.Size = new System.Drawing.Size(60, 60);
      this.Btn26.TabIndex = 27;
      this.Btn26.Text = "D";
      // 
      // Btn25
      // 
      this.Btn25.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn25.Location = new System.Drawing.Point(86, 172);
      this.Btn25.Name = "Btn25";
      this.Btn25.Size = new System.Drawing.Size(60, 60);
      this.Btn25.TabIndex = 26;
      this.Btn25.Text = "S";
      // 
      // Btn24
      // 
      this.Btn24.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn24.Location = new System.Drawing.Point(23, 172);
      this.Btn24.Name = "Btn24";
      this.Btn24.Size = new System.Drawing.Size(60, 60);
      this.Btn24.TabIndex = 25;
      this.Btn24.Text = "A";
      // 
      // Btn46
      // 
      this.Btn46.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn46.Location = new System.Drawing.Point(653, 235);
      this.Btn46.Name = "Btn46";
      this.Btn46.Size = new System.Drawing.Size(60, 60);
      this.Btn46.TabIndex = 48;
      this.Btn46.Text = "\\";
      // 
      // Btn47
      // 
      this.Btn47.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn47.Location = new System.Drawing.Point(716, 235);
      this.Btn47.Name = "Btn47";
      this.Btn47.Size = new System.Drawing.Size(60, 60);
      this.Btn47.TabIndex = 47;
      // 
      // Btn44
      // 
      this.Btn44.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn44.Location = new System.Drawing.Point(527, 235);
      this.Btn44.Name = "Btn44";
      this.Btn44.Size = new System.Drawing.Size(60, 60);
      this.Btn44.TabIndex = 46;
      this.Btn44.Text = ".";
      // 
      // Btn45
      // 
      this.Btn45.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn45.Location = new System.Drawing.Point(590, 235);
      this.Btn45.Name = "Btn45";
      this.Btn45.Size = new System.Drawing.Size(60, 60);
      this.Btn45.TabIndex = 45;
      this.Btn45.Text = "/";
      // 
      // Btn43
      // 
      this.Btn43.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn43.Location = new System.Drawing.Point(464, 235);
      this.Btn43.Name = "Btn43";
      this.Btn43.Size = new System.Drawing.Size(60, 60);
      this.Btn43.TabIndex = 44;
      this.Btn43.Text = ",";
      // 
      // Btn42
      // 
      this.Btn42.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn42.Location = new System.Drawing.Point(401, 235);
      this.Btn42.Name = "Btn42";
      this.Btn42.Size = new System.Drawing.Size(60, 60);
      this.Btn42.TabIndex = 43;
      this.Btn42.Text = "M";
      // 
      // Btn41
      // 
      this.Btn41.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn41.Location = new System.Drawing.Point(338, 235);
      this.Btn41.Name = "Btn41";
      this.Btn41.Size = new System.Drawing.Size(60, 60);
      this.Btn41.TabIndex = 42;
      this.Btn41.Text = "N";
      // 
      // Btn40
      // 
      this.Btn40.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn40.Location = new System.Drawing.Point(275, 235);
      this.Btn40.Name = "Btn40";
      this.Btn40.Size = new System.Drawing.Size(60, 60);
      this.Btn40.TabIndex = 41;
      this.Btn40.Text = "B";
      // 
      // Btn39
      // 
      this.Btn39.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn39.Location = new System.Drawing.Point(212, 235);
      this.Btn39.Name = "Btn39";
      this.Btn39.Size = new System.Drawing.Size(60, 60);
      this.Btn39.TabIndex = 40;
      this.Btn39.Text = "V";
      // 
      // Btn38
      // 
      this.Btn38.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn38.Location = new System.Drawing.Point(149, 235);
      this.Btn38.Name = "Btn38";
      this.Btn38.Size = new System.Drawing.Size(60, 60);
      this.Btn38.TabIndex = 39;
      this.Btn38.Text = "C";
      // 
      // Btn37
      // 
      this.Btn37.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn37.Location = new System.Drawing.Point(86, 235);
      this.Btn37.Name = "Btn37";
      this.Btn37.Size = new System.Drawing.Size(60, 60);
      this.Btn37.TabIndex = 38;
      this.Btn37.Text = "X";
      // 
      // Btn36
      // 
      this.Btn36.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.Btn36.Location = new System.Drawing.Point(23, 235);
      this.Btn36.Name = "Btn36";
      this.Btn36.Size = new System.Drawing.Size(60, 60);
      this.Btn36.TabIndex = 37;
      this.Btn36.Text = "Z";
      // 
      // BtnRight
      // 
      this.BtnRight.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnRight.Location = new System.Drawing.Point(716, 299);
      this.BtnRight.Name = "BtnRight";
      this.BtnRight.Size = new System.Drawing.Size(60, 60);
      this.BtnRight.TabIndex = 55;
      this.BtnRight.Text = "-->";
      // 
      // BtnLeft
      // 
      this.BtnLeft.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnLeft.Location = new System.Drawing.Point(653, 299);
      this.BtnLeft.Name = "BtnLeft";
      this.BtnLeft.Size = new System.Drawing.Size(60, 60);
      this.BtnLeft.TabIndex = 54;
      this.BtnLeft.Text = "<--";
      // 
      // BtnSpace
      // 
      this.BtnSpace.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnSpace.Location = new System.Drawing.Point(212, 299);
      this.BtnSpace.Name = "BtnSpace";
      this.BtnSpace.Size = new System.Drawing.Size(312, 60);
      this.BtnSpace.TabIndex = 52;
      this.BtnSpace.Text = " ";
      // 
      // BtnAlt
      // 
      this.BtnAlt.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnAlt.Location = new System.Drawing.Point(149, 299);
      this.BtnAlt.Name = "BtnAlt";
      this.BtnAlt.Size = new System.Drawing.Size(60, 60);
      this.BtnAlt.TabIndex = 51;
      this.BtnAlt.Text = "Alt";
      // 
      // BtnCaps
      // 
      this.BtnCaps.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnCaps.Location = new System.Drawing.Point(86, 299);
      this.BtnCaps.Name = "BtnCaps";
      this.BtnCaps.Size = new System.Drawing.Size(60, 60);
      this.BtnCaps.TabIndex = 50;
      this.BtnCaps.Text = "Caps";
      // 
      // BtnShift
      // 
      this.BtnShift.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnShift.Location = new System.Drawing.Point(23, 299);
      this.BtnShift.Name = "BtnShift";
      this.BtnShift.Size = new System.Drawing.Size(60, 60);
      this.BtnShift.TabIndex = 49;
      this.BtnShift.Text = "Shift";
      // 
      // BtnCopy
      // 
      this.BtnCopy.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnCopy.Location = new System.Drawing.Point(23, 371);
      this.BtnCopy.Name = "BtnCopy";
      this.BtnCopy.Size = new System.Drawing.Size(123, 70);
      this.BtnCopy.TabIndex = 56;
      this.BtnCopy.Text = "Copy";
      // 
      // BtnPaste
      // 
      this.BtnPaste.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnPaste.Location = new System.Drawing.Point(152, 371);
      this.BtnPaste.Name = "BtnPaste";
      this.BtnPaste.Size = new System.Drawing.Size(123, 70);
      this.BtnPaste.TabIndex = 57;
      this.BtnPaste.Text = "Paste";
      // 
      // BtnCancel
      // 
      this.BtnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnCancel.Location = new System.Drawing.Point(653, 371);
      this.BtnCancel.Name = "BtnCancel";
      this.BtnCancel.Size = new System.Drawing.Size(123, 70);
      this.BtnCancel.TabIndex = 59;
      this.BtnCancel.Text = "Cancel";
      // 
      // BtnOK
      // 
      this.BtnOK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.BtnOK.Location = new System.Drawing.Point(524, 371);
      this.BtnOK.Name = "BtnOK";
      this.BtnOK.Size = new System.Drawing.Size(123, 70);
      this.BtnOK.TabIndex = 58;
      this.BtnOK.Text = "OK";
      // 
      // SetTextDlg
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(798, 455);
      this.Controls.Add(this.BtnCancel);
      this.Controls.Add(this.BtnOK);
      this.Controls.Add(this.BtnPaste);
      this.Controls.Add(this.BtnCopy);
      this.Controls.Add(this.BtnRight);
      this.Controls.Add(this.BtnLeft);
      this.Controls.Add(this.BtnBS);
      this.Controls.Add(this.BtnSpace);
      this.Controls.Add(this.BtnAlt);
      this.Controls.Add(this.BtnCaps);
      this.Controls.Add(this.BtnShift);
      this.Controls.Add(this.Btn46);
      this.Controls.Add(this.Btn47);
      this.Controls.Add(this.Btn44);
      this.Controls.Add(this.Btn45);
      this.Controls.Add(this.Btn43);
      this.Controls.Add(this.Btn42);
      this.Controls.Add(this.Btn41);
      this.Controls.Add(this.Btn40);
      this.Controls.Add(this.Btn39);
      this.Controls.Add(this.Btn38);
      this.Controls.Add(this.Btn37);
      this.Controls.Add(this.Btn36);
      this.Controls.Add(this.Btn34);
      this.Controls.Add(this.Btn35);
      this.Controls.Add(this.Btn32);
      this.Controls.Add(this.Btn33);
      this.Controls.Add(this.Btn31);
      this.Controls.Add(this.Btn30);
      this.Controls.Add(this.Btn29);
      this.Controls.Add(this.Btn28);
      this.Controls.Add(this.Btn27);
      this.Controls.Add(this.Btn26);
      this.Controls.Add(this.Btn25);
      this.Controls.Add(this.Btn24);
      this.Controls.Add(this.Btn22);
      this.Controls.Add(this.Btn23);
      this.Controls.Add(this.Btn20);
      this.Controls.Add(this.Btn21);
      this.Controls.Add(this.Btn19);
      this.Controls.Add(this.Btn18);
      this.Controls.Add(this.Btn17);
      this.Controls.Add(this.Btn16);
      this.Controls.Add(this.Btn15);
      this.Controls.Add(this.Btn14);
      this.Controls.Add(this.Btn13);
      this.Controls.Add(this.Btn12);
      this.Controls.Add(this.Btn10);
      this.Controls.Add(this.Btn11);
      this.Controls.Add(this.Btn8);
      this.Controls.Add(this.Btn9);
      this.Controls.Add(this.Btn7);
      this.Controls.Add(this.Btn6);
      this.Controls.Add(this.Btn5);
      this.Controls.Add(this.Btn4);
      this.Controls.Add(this.Btn3);
      this.Controls.Add(this.Btn2);
      this.Controls.Add(this.Btn1);
      this.Controls.Add(this.Btn0);
      this.Controls.Add(this.textBox1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SetTextDlg";
      this.Text = "Input";
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.TextBox textBox1;

    private MyButton Btn0;
    private MyButton Btn1;
    private MyButton Btn3;
    private MyButton Btn2;
    private MyButton Btn5;
    private MyButton Btn4;
    private MyButton Btn7;
    private MyButton Btn6;
    private MyButton Btn8;
    private MyButton Btn9;
    private MyButton Btn10;
    private MyButton Btn11;
    private MyButton Btn22;
    private MyButton Btn23;
    private MyButton Btn20;
    private MyButton Btn21;
    private MyButton Btn19;
    private MyButton Btn18;
    private MyButton Btn17;
    private MyButton Btn16;
    private MyButton Btn15;
    private MyButton Btn14;
    private MyButton Btn13;
    private MyButton Btn12;
    private MyButton Btn34;
    private MyButton Btn35;
    private MyButton Btn32;
    private MyButton Btn33;
    private MyButton Btn31;
    private MyButton Btn30;
    private MyButton Btn29;
    private MyButton Btn28;
    private MyButton Btn27;
    private MyButton Btn26;
    private MyButton Btn25;
    private MyButton Btn24;
    private MyButton Btn46;
    private MyButton Btn47;
    private MyButton Btn44;
    private MyButton Btn45;
    private MyButton Btn43;
    private MyButton Btn42;
    private MyButton Btn41;
    private MyButton Btn40;
    private MyButton Btn39;
    private MyButton Btn38;
    private MyButton Btn37;
    private MyButton Btn36;
    private MyButton BtnRight;
    private MyButton BtnLeft;
    private MyButton BtnSpace;
    private BitButton BtnAlt;
    private BitButton BtnCaps;
    private BitButton BtnShift;
    private MyButton BtnCopy;
    private MyButton BtnPaste;
    private MyButton BtnBS;
    private MyButton BtnCancel;
    private MyButton BtnOK;

  }
}
