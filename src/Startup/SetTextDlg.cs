/*
 * Drives an on-screen keyboard dialog that edits one text box. The constructor gathers the 59
 * designer buttons into Btns in a fixed order: 0–47 character keys, 48 Shift, 49 Caps, 50 Alt, 51
 * Space, 52 Backspace, 53–54 caret moves, 55 Copy, 56 Paste, 57 OK, 58 Cancel. Every layout and
 * handler method addresses keys by these indices. Key presses reach SetTextDlg_MyClicked, which
 * types the key's current label into the text box. Shift, Caps and Alt toggles reach
 * SetTextDlg_SwitchClicked, which updates the shared modifier flags and relabels keys 0–47 from
 * the language's key map; the edited text is read back through Result.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Startup
{
  public partial class SetTextDlg : Form
  {
    public SetTextDlg()
    {
      InitializeComponent();

      // These indices are relied on by every method below. Inserting or reordering an entry shifts
      // the special keys, for example the layout code treats 51 as Space and 57–58 as OK and
      // Cancel.
      Btns = new MyButton[59];
      Btns[0] = Btn0;
      Btns[1] = Btn1;
      Btns[2] = Btn2;
      Btns[3] = Btn3;
      Btns[4] = Btn4;
      Btns[5] = Btn5;
      Btns[6] = Btn6;
      Btns[7] = Btn7;
      Btns[8] = Btn8;
      Btns[9] = Btn9;
      Btns[10] = Btn10;
      Btns[11] = Btn11;
      Btns[12] = Btn12;
      Btns[13] = Btn13;
      Btns[14] = Btn14;
      Btns[15] = Btn15;
      Btns[16] = Btn16;
      Btns[17] = Btn17;
      Btns[18] = Btn18;
      Btns[19] = Btn19;
      Btns[20] = Btn20;
      Btns[21] = Btn21;
      Btns[22] = Btn22;
      Btns[23] = Btn23;
      Btns[24] = Btn24;
      Btns[25] = Btn25;
      Btns[26] = Btn26;
      Btns[27] = Btn27;
      Btns[28] = Btn28;
      Btns[29] = Btn29;
      Btns[30] = Btn30;
      Btns[31] = Btn31;
      Btns[32] = Btn32;
      Btns[33] = Btn33;
      Btns[34] = Btn34;
      Btns[35] = Btn35;
      Btns[36] = Btn36;
      Btns[37] = Btn37;
      Btns[38] = Btn38;
      Btns[39] = Btn39;
      Btns[40] = Btn40;
      Btns[41] = Btn41;
      Btns[42] = Btn42;
      Btns[43] = Btn43;
      Btns[44] = Btn44;
      Btns[45] = Btn45;
      Btns[46] = Btn46;
      Btns[47] = Btn47;
      Btns[48] = BtnShift;
      Btns[49] = BtnCaps;
      Btns[50] = BtnAlt;
      Btns[51] = BtnSpace;
      Btns[52] = BtnBS;
      Btns[53] = BtnLeft;
      Btns[54] = BtnRight;
      Btns[55] = BtnCopy;
      Btns[56] = BtnPaste;
      Btns[57] = BtnOK;
      Btns[58] = BtnCancel;

      int i;
      // The first 57 buttons auto-repeat and report to SetTextDlg_MyClicked. OK and Cancel, the
      // last two, are left out here and are wired to Click at the end of the constructor.
      // BitButton entries also get SwitchClicked so that modifier toggles relabel the keys.
      for (i = 0; i < Btns.Length; i++)
      {
        Btns[i].TabStop = false;
        Btns[i].BackColor = SystemColors.Control;
        if (i < Btns.Length - 2 && Btns[i] != null)
        {
          Btns[i].AutoRepeat = true;
          Btns[i].ButtonClicked += new MyButton.MyClickDelegate(this.SetTextDlg_MyClicked);
        }
        if (Btns[i] as BitButton != null)
        {
          ((BitButton)Btns[i]).SwitchClicked += new BitButton.MyClickDelegate(this.SetTextDlg_SwitchClicked);
        }
        Btns[i].BackColor = Color.Silver;
      }

      // On a 640-pixel-wide screen the designer layout is narrowed by 160 pixels. Btns[0] is
      // shrunk first, so later widths derive from its new width: keys go from 60 to 48 (60/5 = 12
      // removed), Space becomes 48·5+8 = 248 and Backspace 48·2+2 = 98. Only indices below 55 are
      // touched, so Copy, Paste, OK and Cancel keep their size.
      if (Screen.PrimaryScreen.Bounds.Width == 640)
      {
        int difWidth = Btns[0].Width / 5;
        int dif = 160;
        textBox1.Width -= dif;
        for (i = 0; i < Btns.Length; i++)
        {
          if (i < Btns.Length - 4)
          {
            if (i == 51)
              Btns[i].Width = Btns[0].Width * 5 + 8;
            else if (i == 52)
              Btns[i].Width = Btns[0].Width * 2 + 2;
            else
              Btns[i].Width -= difWidth;
            // Each key whose index is not a multiple of 12 is packed 2 pixels after its left
            // neighbour, so each 12-key row restarts at its designer x of 23 and ends at
            // 23+12·48+11·2 = 621. The bottom row, 48–54, chains from Shift in the same way.
            if (i % 12 > 0)
              Btns[i].Left = Btns[i - 1].Right + 2;
          }
        }

        // OK and Cancel are right-aligned to the new right edge of the Right-arrow key, with a
        // 3-pixel gap between them.
        BtnCancel.Left = Btns[54].Right - BtnCancel.Width;
        BtnOK.Left = BtnCancel.Left - BtnOK.Width - 3;

        // Changing the form width here raises OnResize while m_Inited is still false, so the
        // computed layout in OnResize then recomputes key positions and sizes from the new client
        // size.
        this.Width -= dif;
      }

      GlobalFunc.CenterWindow(this);
      // Once this is set, OnResize no longer lays out the keys, so later resizes or DlgPos changes
      // keep the current layout.
      m_Inited = true;

      BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
      BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
    }

    //继承来的方法
    protected override void OnLoad(EventArgs e)
    {
      // Relabels the keys for the current language and modifier state, which also shows or hides
      // Alt, before base.OnLoad raises the Load event.
      SetKeyText();
      UpdateLanguage();
      base.OnLoad(e);
    }

    /// <summary>
    /// Refreshes only the title and the four command buttons from LangFuncs. The 48 character
    /// labels are set only by SetKeyText.
    /// </summary>
    public void UpdateLanguage()
    {
      this.Text = LangFuncs.GetString("Input");
      BtnCopy.Text = LangFuncs.GetString("Copy");
      BtnPaste.Text = LangFuncs.GetString("Paste");
      BtnOK.Text = LangFuncs.GetString("OK");
      BtnCancel.Text = LangFuncs.GetString("Cancel");
    }

    private bool m_Inited = false;
    public enum TextAlignment
    {
      TopLeft,
      TopCenter,
      TopRight,
      MiddleLeft,
      MiddleCenter,
      MiddleRight,
      BottomLeft,
      BottomCenter,
      BottomRight
    }
    private TextAlignment m_DlgPos = TextAlignment.MiddleCenter;
    private Point[] BtnPos = new Point[59];
    private Size[] BtnSz = new Size[59];
    /// <summary>
    /// Setting the position recenters the dialog through GlobalFunc.CenterWindow and reapplies the
    /// translated captions. The getter returns the stored value.
    /// </summary>
    public TextAlignment DlgPos
    {
      get { return m_DlgPos; }
      set {
        m_DlgPos = value;
        GlobalFunc.CenterWindow(this);
        UpdateLanguage();
      }
    }


    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // Layout runs only while Btns exists and m_Inited is still false. In this class that is the
      // part of the constructor between filling Btns and setting m_Inited; resizes during
      // InitializeComponent find Btns still null.
      if (Btns == null || m_Inited)
        return;
      this.SuspendLayout();
      // Screens of 272×480 or 480×800 get a six-column, eleven-row layout, and every other size
      // gets twelve columns by six rows.
      if (Screen.PrimaryScreen.Bounds.Size.Equals(new Size(272, 480)) ||
          Screen.PrimaryScreen.Bounds.Size.Equals(new Size(480, 800)))
      {
        MoveBtnsH_8X8();
        MoveBtnsV_8X8();
      }
      else
      {
        MoveBtnsH_12X6();
        MoveBtnsV_12X6();
      }
      this.ResumeLayout();
    }

    /// <summary>
    /// OK and Cancel only set DialogResult, which closes a modally shown form. The text stays in
    /// textBox1 for Result to return.
    /// </summary>
    private void BtnCancel_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
    }

    private void BtnOK_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.OK;
    }

    public int MaxLen
    {
      set
      {
        // Zero is taken as no explicit limit and is mapped to 32767 characters.
        if (value == 0)
          value = 32767;
        textBox1.MaxLength = value;
      }
    }

    #region 键盘按钮布局
    /// <summary>
    /// 水平方向按键布局
    /// </summary>
    private void MoveBtnsH_8X8()
    {
      //按键区域左右边距
      int screenLBorder = 12;
      int screenRBorder = 12;
      // This is the usable width between the two 12-pixel margins. The text box is given all of it
      // before the margins are widened below.
      int regionW = this.ClientSize.Width - screenLBorder - screenRBorder;
      //行，宽度对齐
      int c = 6;
      // Pixels that don't divide into six columns are split between the margins, with the odd
      // pixel on the right. For a 272-pixel client, 248 is usable and 248 % 6 = 2, so the left
      // margin is 13, keys are 248/6 − 3 = 38 wide, and column k starts at 13 + 41k.
      int snapToLineDifW = regionW % c;
      int deltaXBetween = 3;

      textBox1.Left = screenLBorder;
      textBox1.Width = regionW;

      if (snapToLineDifW > 0)
      {
        screenLBorder += snapToLineDifW / 2;
        screenRBorder += snapToLineDifW - snapToLineDifW / 2;
      }

      regionW = (regionW / c) - deltaXBetween;
      int cIdx = 0;
      int i = 0;

      //设置按键大小
      for (i = 0; i < Btns.Length; i++)
      {
        cIdx = i % c;
        // Space spans three columns plus the two gaps between them. Backspace, OK and Cancel span
        // two columns plus one gap, and every other key gets one column.
        if (i == 51)
          Btns[i].Size = new Size(regionW * 3 + deltaXBetween * 2, Btns[i].Height);
        else if (i == 52 || i == Btns.Length - 2 || i == Btns.Length - 1)
          Btns[i].Size = new Size(regionW * 2 + deltaXBetween, Btns[i].Height);
        else
          Btns[i].Size = new Size(regionW, Btns[i].Height);
      }

      //根据上面设置好的大小再设置按键位置
      for (i = 0; i < Btns.Length; i++)
      {
        cIdx = i % c;
        // Keys 0–51 fill the grid six per row, so Shift, Caps and Alt take columns 0–2 of row 8
        // and Space takes the remaining three. Backspace starts the next row and Left, Right, Copy
        // and Paste follow it, filling six columns. OK and Cancel sit under columns 2–3 and 4–5.
        if (i < 52)
          Btns[i].Left = screenLBorder + regionW * cIdx + deltaXBetween * cIdx;
        else
        {
          if (i == 52)
            Btns[i].Left = screenLBorder;
          else if (i == 57)
            Btns[i].Left = Btns[2].Left;
          else if (i == 58)
            Btns[i].Left = Btns[4].Left;
          else
            Btns[i].Left = Btns[i - 1].Right + deltaXBetween;
        }
      }
    }

    /// <summary>
    /// 竖直方向按键布局
    /// </summary>
    private void MoveBtnsV_8X8()
    {
      //按键区域上下边距
      int screenTBorder = 44;
      int screenBBorder = 4;
      // The 44-pixel top border leaves the band above the grid to the text box, which this method
      // does not move.
      int regionH = this.ClientSize.Height - screenBBorder - screenTBorder;

      //行，高度对齐
      int r = 11;
      int c = 6;
      //对齐后的高度
      int snapToLineDifH = regionH % r;
      int deltaYBetween = 4;

      if (snapToLineDifH > 0)
      {
        // Same remainder split as for the width. For example, 410 usable pixels over 11 rows leave
        // 3, so the top margin gets 1 and the bottom 2, giving rows 410/11 − 4 = 33 pixels tall.
        screenTBorder += snapToLineDifH / 2;
        screenBBorder += snapToLineDifH - snapToLineDifH / 2;
      }

      regionH = (regionH / r) - deltaYBetween;
      int rIdx = 0;
      int i = 0;
      for (i = 0; i < Btns.Length; i++)
      {
        // Row numbers match the horizontal pass: keys 0–51 take rows 0–8, keys 52–56 row 9, and OK
        // and Cancel row 10.
        if (i < 52)
          rIdx = i / c;
        else if (i < 57)
          rIdx = 9;
        else
          rIdx = 10;
        Btns[i].Top = screenTBorder + (regionH + deltaYBetween) * rIdx;
        Btns[i].Height = regionH;
      }
    }

    /// <summary>
    /// 水平方向按键布局
    /// </summary>
    private void MoveBtnsH_12X6()
    {
      //按键区域左右边距
      int screenLBorder = 12;
      int screenRBorder = 12;
      int regionW = this.ClientSize.Width - screenLBorder - screenRBorder;
      //行，宽度对齐
      int c = 12;
      // With the designer's 798-pixel client, 774 is usable and 774 % 12 = 6, so both margins
      // become 15, keys are 774/12 − 3 = 61 wide, and column k starts at 15 + 64k.
      int snapToLineDifW = regionW % c;
      int deltaXBetween = 3;

      textBox1.Left = screenLBorder;
      textBox1.Width = regionW;

      if (snapToLineDifW > 0)
      {
        screenLBorder += snapToLineDifW / 2;
        screenRBorder += snapToLineDifW - snapToLineDifW / 2;
      }

      regionW = (regionW / c) - deltaXBetween;
      int cIdx = 0;
      int i = 0;
      // OK and Cancel, the last two entries, are skipped here and placed after the loop.
      for (i = 0; i < Btns.Length - 2; i++)
      {
        cIdx = i % c;
        // Space follows Alt and spans columns 3–7, Backspace spans 8–9, and Left and Right take 10
        // and 11. On the last row Copy starts at the margin and Paste follows it, each two columns
        // wide.
        switch (i)
        {
          case 51:
            Btns[i].Size = new Size(regionW * 5 + deltaXBetween * 4, Btns[i].Height);
            Btns[i].Left = Btns[i - 1].Right + deltaXBetween;
            break;
          case 52:
            Btns[i].Size = new Size(regionW * 2 + deltaXBetween, Btns[i].Height);
            Btns[i].Left = Btns[i - 1].Right + deltaXBetween;
            break;
          case 55:
            Btns[i].Size = new Size(regionW * 2 + deltaXBetween, Btns[i].Height);
            Btns[i].Left = screenLBorder;
            break;
          case 56:
            Btns[i].Size = new Size(regionW * 2 + deltaXBetween, Btns[i].Height);
            Btns[i].Left = Btns[i - 1].Right + deltaXBetween;
            break;
          default:
            Btns[i].Size = new Size(regionW, Btns[i].Height);
            if (i == 53 || i == 54)
              Btns[i].Left = Btns[i - 1].Right + deltaXBetween;
            else
              Btns[i].Left = screenLBorder + regionW * cIdx + deltaXBetween * cIdx;
            break;
        }
      }
      // OK and Cancel line up with columns 8 and 10, each two columns wide, so Cancel ends flush
      // with the Right key's column.
      BtnOK.Left = Btns[8].Left; BtnOK.Size = new Size(regionW * 2 + deltaXBetween, BtnOK.Height);
      BtnCancel.Left = Btns[10].Left; BtnCancel.Size = new Size(regionW * 2 + deltaXBetween, BtnCancel.Height);
    }

    /// <summary>
    /// 竖直方向按键布局
    /// </summary>
    private void MoveBtnsV_12X6()
    {
      //按键区域上下边距
      int screenTBorder = 44;
      int screenBBorder = 4;
      int regionH = this.ClientSize.Height - screenBBorder - screenTBorder;
      //行，高度对齐
      int r = 6;
      int c = 12;
      //对齐后的高度
      int snapToLineDifH = regionH % r;
      int deltaYBetween = 4;

      if (snapToLineDifH > 0)
      {
        screenTBorder += snapToLineDifH / 2;
        screenBBorder += snapToLineDifH - snapToLineDifH / 2;
      }

      regionH = (regionH / r) - deltaYBetween;
      int rIdx = 0;
      int i = 0;
      for (i = 0; i < Btns.Length; i++)
      {
        // Rows 0–3 hold twelve character keys each, row 4 holds Shift through Right (48–54), and
        // row 5 holds Copy, Paste, OK and Cancel. For the designer's 455-pixel client, 407 is
        // usable and 407 % 6 = 5, so the top is 46, the bottom 7, and rows are 407/6 − 4 = 63
        // tall, starting at 46 + 67k.
        if (i < 48)
          rIdx = i / c;
        else if (i < 55)
          rIdx = 4;
        else
          rIdx = 5;
        Btns[i].Top = screenTBorder + (regionH + deltaYBetween) * rIdx;
        Btns[i].Height = regionH;
      }
    }
    #endregion

    #region 键盘输入
    /// <summary>
    /// Each map holds six rows in the order SetKeyText indexes them: plain, Shift, Caps,
    /// Shift+Caps, Alt, Caps+Alt. Character i labels Btns[i], so every row needs at least 48
    /// characters. A space in a row makes a key that types a space.
    /// </summary>
    private string[] Key_English = new string[]
    {
        "1234567890-=qwertyuiop[]asdfghjkl;'`zxcvbnm,./\\²",
        "!@#$%^&*()_+QWERTYUIOP{}ASDFGHJKL:\"~ZXCVBNM<>?|°",
        "1234567890-=QWERTYUIOP[]ASDFGHJKL;'`ZXCVBNM,./\\²",
        "!@#$%^&*()_+qwertyuiop{}asdfghjkl:\"~zxcvbnm<>?|°",
        "1234567890-=qwertyuiop[]asdfghjkl;'`zxcvbnm,./\\²",
        "1234567890-=QWERTYUIOP[]ASDFGHJKL;'`ZXCVBNM,./\\²"
    };
    private string[] Key_French = new string[]
    {
        "²&é\"'(-è_çà)=azertyuiop $qsdfghjklmù*<wxcvbn,;:!",
        "²1234567890°+AZERTYUIOP £QSDFGHJKLM%µ>WXCVBN?./§",
        "²&é\"'(-è_çà)=AZERTYUIOP $QSDFGHJKLMù*<WXCVBN,;:!",
        "²1234567890°+azertyuiop £qsdfghjklm%µ>wxcvbn?./§",
        "¤  #{[|`\\^@]}âãê€  ûîôõ  à è  ùìò          ñ    ",
        "¤  #{[|`\\^@]}ÄÃË€  ÜÏÖÕ  À È  ÙÌÒ          Ñ    "
    };
    private string[] Key_German = new string[]
    {
        "^1234567890ß qwertzuiopü+asdfghjklöä#<yxcvbnm,.-",
        "°!\"§$%&/()=? QWERTZUIOPÜ*ASDFGHJKLÖÄ'<YXCVBNM;:-",
        "^1234567890ß QWERTZUIOPÜ+ASDFGHJKLÖÄ#<YXCVBNM,.-",
        "°!\"§$%&/()=? qwertzuiopü*asdfghjklöä'<yxcvbnm;:-",
        "@€²³~|µ{[]}\\   êéè ûîô   âáà   úíó    ý    ùìò  ",
        "@€²³~|µ{[]}\\   ÊÉÈ ÛÎÔ   ÂÁÀ   ÚÍÓ    Ý    ÙÌÒ  "
    };
    private string[] Key_Italian = new string[]
    {
        "\\1234567890'ìqwertyuiopè+asdfghjklòàù<zxcvbnm,.-",
        "|!\"£$%&/()=?^QWERTYUIOPé*ASDFGHJKLç°§>ZXCVBNM;:_",
        "\\1234567890'ìQWERTYUIOPè+ASDFGHJKLòàù<ZXCVBNM,.-",
        "|!\"£$%&/()=?^qwertyuiopé*asdfghjklç°§>zxcvbnm;:_",
        "@#²³€[]                                          ",
        "@#²³€[]                                          "
    };
    private string[] Key_Polish = new string[]
    {
        "°1234567890+'qwertzuiopżśasdfghjklłąó<yxcvbnm,.-",
        "²!\"#¤%&/()=?*QWERTZUIOPńćASDFGHJKLŁęź>YXCVBNM;:_",
        "°1234567890+'QWERTZUIOPżśASDFGHJKLŁąó<YXCVBNM,.-",
        "²!\"#¤%&/()=?*qwertzuiopńćasdfghjklłęź>yxcvbnm;:_",
        "~@{}§<>`\\¦÷×€$ßę     ó   ąśđĐ    ł   żźć  ń      ",
        "~@{}§<>`\\¦÷×€$ßĘ     Ó   ĄŚđĐ    Ł   ŻŹĆ  Ń      "
    };
    private string[] Key_Spanish = new string[]
    {
        "º1234567890'¡qwertyuiop +asdfghjklñ ç<zxcvbnm,.-",
        "ª!\"·$%&/()=?¿QWERTYUIOP *ASDFGHJKLÑ Ç>ZXCVBNM;:_",
        "º1234567890'¡QWERTYUIOP +ASDFGHJKLÑ Ç<ZXCVBNM,.-",
        "ª!\"·$%&/()=?¿qwertyuiop *asdfghjklñ ç>zxcvbnm;:_",
        "\\|@# €¬ []{}   êëéèûîôõ  âäáàã  ÿüïö    ýúíóñùìò ",
        "\\|@# €¬ []{}   ÊËÉÈÛÎÔÕ  ÂÄÁÀÃ   ÜÏÖ    ÝÚÍÓÑÙÌÒ "
    };

    /// <summary>
    /// Picks the map by the current language name. An unrecognised name falls back to English and
    /// hides Alt, while the five listed languages show it. This runs on every relabel, so Alt's
    /// visibility follows the language each time.
    /// </summary>
    private string[] GetKeyMaps()
    {
      string localLang = LangFuncs.m_LangCtrl.GetCurLang();
      string[] keymap = Key_English;
      bool hideAlt = false;
      switch (localLang)
      {
        case "French":
          keymap = Key_French;
          break;
        case "German":
          keymap = Key_German;
          break;
        case "Italian":
          keymap = Key_Italian;
          break;
        case "Polish":
          keymap = Key_Polish;
          break;
        case "Spanish":
          keymap = Key_Spanish;
          break;
        default:
          hideAlt = true;
          break;
      }
      HideAlt(hideAlt);
      return keymap;
    }

    private int OldLeft = -1, OldWidth = -1;
    private int NewLeft = -1, NewWidth = -1;
    /// <summary>
    /// The first call records Space's geometry and a widened version that also covers Alt's slot;
    /// OldLeft &lt; 0 marks that nothing is recorded yet. With the designer values (Space at 212,
    /// 312 wide, Alt at 149), the widened Space starts at 149 and is 312 + 212 − 149 = 375 wide.
    /// Later calls only switch between these two recorded geometries.
    /// </summary>
    private void HideAlt(bool flg)
    {
      if (OldLeft < 0)
      {
        OldLeft = BtnSpace.Left;
        OldWidth = BtnSpace.Width;
        NewLeft = BtnAlt.Left;
        NewWidth = BtnSpace.Width + BtnSpace.Left - BtnAlt.Left;
      }

      BtnAlt.Visible = !flg;

      if (flg)
      {
        BtnSpace.Left = NewLeft;
        BtnSpace.Width = NewWidth;
      }
      else
      {
        BtnSpace.Left = OldLeft;
        BtnSpace.Width = OldWidth;
      }
    }

    /// <summary>
    /// These modifier states are set only by SetTextDlg_SwitchClicked and read by SetKeyText.
    /// </summary>
    private bool IsShift = false;
    private bool IsCaps = false;
    private bool IsAlt = false;
    private void SetKeyText()
    {
      string[] keymap = GetKeyMaps();
      int idx = 0;
      // Maps the three flags to a map row. Shift together with Alt matches no branch and falls
      // back to row 0.
      if (IsShift && !IsCaps && !IsAlt)
        idx = 1;
      else if (!IsShift && IsCaps && !IsAlt)
        idx = 2;
      else if (IsShift && IsCaps && !IsAlt)
        idx = 3;
      else if (!IsShift && !IsCaps && IsAlt)
        idx = 4;
      else if (!IsShift && IsCaps && IsAlt)
        idx = 5;
      // Only the 48 character keys are relabelled. Typing uses these labels, so this is what
      // changes the characters that are inserted.
      for (int i = 0; i < 48; i++)
      {
        Btns[i].Text = keymap[idx][i].ToString();
        Btns[i].Invalidate();
      }

      // On 480×272 and 272×480 screens the long-labelled keys drop to a 10-point regular font, and
      // the portrait size also shrinks Copy and Paste.
      if (Screen.PrimaryScreen.Bounds.Size.Equals(new Size(480, 272)))
      {
        BtnShift.Font = new System.Drawing.Font(this.Font.Name, 10.0F, System.Drawing.FontStyle.Regular);
        BtnCaps.Font = new System.Drawing.Font(this.Font.Name, 10.0F, System.Drawing.FontStyle.Regular);
        BtnBS.Font = new System.Drawing.Font(this.Font.Name, 10.0F, System.Drawing.FontStyle.Regular);
      }
      else if (Screen.PrimaryScreen.Bounds.Size.Equals(new Size(272, 480)))
      {
        BtnShift.Font = new System.Drawing.Font(this.Font.Name, 10.0F, System.Drawing.FontStyle.Regular);
        BtnCaps.Font = new System.Drawing.Font(this.Font.Name, 10.0F, System.Drawing.FontStyle.Regular);
        BtnBS.Font = new System.Drawing.Font(this.Font.Name, 10.0F, System.Drawing.FontStyle.Regular);
        BtnCopy.Font = new System.Drawing.Font(this.Font.Name, 10.0F, System.Drawing.FontStyle.Regular);
        BtnPaste.Font = new System.Drawing.Font(this.Font.Name, 10.0F, System.Drawing.FontStyle.Regular);
      }
    }

    /// <summary>
    /// Each modifier flag copies its button's Pushed state rather than flipping, and then all key
    /// labels are rebuilt.
    /// </summary>
    void SetTextDlg_SwitchClicked(Control sender)
    {
      BitButton btn = sender as BitButton;
      if (btn != null)
      {
        if (btn == BtnShift)
        {
          IsShift = btn.Pushed;
        }
        else if (btn == BtnCaps)
        {
          IsCaps = btn.Pushed;
        }
        else if (btn == BtnAlt)
        {
          IsAlt = btn.Pushed;
        }
        SetKeyText();
      }
    }

    public bool First = true;
    /// <summary>
    /// Backspace sends character 8 through GlobalFunc.KeyInString, and Left and Right move the
    /// caret by one through SelectedIdx. Copy stores the whole text, not a selection, in
    /// GlobalFunc.CopyString for Paste to type back. Any other key types its current label.
    /// </summary>
    private void SetTextDlg_MyClicked(Control sender)
    {
      MyButton btn = sender as MyButton;
      if (btn != null)
      {
        if (btn == BtnBS)
          GlobalFunc.KeyInString(textBox1, "\x8");
        else if (btn == BtnLeft)
          SelectedIdx--;
        else if (btn == BtnRight)
          SelectedIdx++;
        else if (btn == BtnCopy)
          GlobalFunc.CopyString = Result;
        else if (btn == BtnPaste)
          GlobalFunc.KeyInString(textBox1, GlobalFunc.CopyString);
        else
          GlobalFunc.KeyInString(textBox1, btn.Text);
      }
    }

    public string Result
    {
      get { return textBox1.Text; }
      // The first assignment puts the caret after the text, and later ones leave the caret
      // wherever the text box puts it. First is public, so a caller can reset it.
      set {
        textBox1.Text = value;
        textBox1.Focus();
        if (First)
        {
          First = false;
          SelectedIdx = textBox1.Text.Length;
        }
      }
    }

    public int SelectedIdx
    {
      get { return textBox1.SelectionStart; }
      // Negative positions are ignored, so Left at the start of the text leaves the caret at 0.
      // Focus is restored in either case.
      set {
        if (value >= 0)
          textBox1.SelectionStart = value;
        textBox1.Focus();
      }
    }

    public char PasswordChar
    {
      get { return textBox1.PasswordChar; }
      set { textBox1.PasswordChar = value; }
    }
    #endregion
  }
}
