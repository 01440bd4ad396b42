/*
 * Keeps a folder of per-language string files in INI form, each named after its language with a
 * .txt extension, and returns translated strings from the selected one. The constructor creates
 * the folder and runs UpdateLanguages. UpdateLanguages makes sure English.txt exists and adds
 * missing term sections from the built-in Terms table and the caller's ExtTerms to any file whose
 * stored version is below SoftWareVer, leaving sections already present as they are. GetLangList
 * fills m_List with the known languages in DefaultLanguages order, followed by any other file
 * names. SetLanguage picks a file by its index in m_List, and GetString then reads that file's
 * String key for a term. All file access goes through IniFile, and DeSelectLanguage closes the
 * current file before files are rewritten or another language is chosen.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime;




using System.Collections.Generic;

namespace Startup
{
	/// <summary>
	/// Summary description for MyLanguage.
	/// </summary>
	public class MyLanguage
	{
		#region Members

		/// <summary>
		/// Set only by AddIniFlag, from Language_UpdateTerms equal to 1; when true, SaveLangFile
		/// rewrites terms whatever the stored version or platform.
		/// </summary>
		private bool m_DebugUpdate;
		/// <summary>
		/// Set only by AddIniFlag, from Language_ArrangeTerms equal to 1; when true,
		/// UpdateLanguages also runs ArrangeTerms on each language file.
		/// </summary>
		private bool m_ArrangeTerms;
		public static List<Dictionary<string, string>> m_Dics = new List<Dictionary<string, string>>();

		/// <summary>
		/// Language names that count as built-in; GetLangList and SortLangList use this order to
		/// rank them ahead of other file names, and matching is exact and case-sensitive.
		/// </summary>
		private static List<string> DefaultLanguages = new List<string>(new string[]
		{
			"English",
			"SimplifiedChinese",
			"TraditionalChinese",
			"Japanese",
			"Korea", 
			"French",
			"German",
			"Italian",
			"Polish",
			"Spanish",
			"Portuguese",
			"Russian",
			"Thai"
		});

		//Terms to be translated
		static string[] Notes = new string[]
		{
			"Please, one by one, translate the string resides on the right side of 'String=' from English into your language and than replace the string with the one been translated.",
			"If there is any string like 'Width=|--~--|' in the next line of the string you are to translate, it means the length of the new string is limited by the width of '|--~--|'!"
		};

		/// <summary>
		/// Each row is section key, English default text, Hide flag; SaveTerms makes the key a
		/// section, writes the English text as its String value, and writes Hide only when the
		/// third column is not empty, so "1" rows get Hide=1 and "" rows get no Hide key.
		/// </summary>
		static string[,] Terms = new string[,] 
		{
			//Key EN Hide
			//Dialog Info
			{"SecurityMsg", "Your security level is not enough!", ""},
			{"NameExistMsg","The name you entered already exists!", ""},
			{"ValueNotValidMsg", "It's not a valid value!", ""},
			{"SaveRecipeChangeMsg", "Do you want to save changes for the current recipe?", ""},
			{"DeleteRecordMsg", "Do you want to delete this record?", ""},
			{"NameEmptyMsg", "Name cannot be empty!", ""},
			{"NameConflictMsg", "Name conflicted!", ""},
			{"FirstUserMsg", "First user cannot be removed!", ""},
			{"RemoveUserMsg", "Do you want to remove this user?", ""},
			{"EndDataMsg", "It's the end of data!", ""},

			//Error
			{"AddTemplateMsg", "The type of template screen can not add template.", "1"},
			{"AnimationPromptMsg", "To enable animation, click here", "1"},
			{"AnalogColorFill", "AnalogColorFill", "1"},
			{"Analog Color Fill", "Analog Color Fill", "1"},
			{"AnalogColorFillMsg1", "You must pass a value to the __ property from your container if you want any of these animations to appear at runtime.", "1"},
			{"AnalogColorFillMsg2", "You should arrange your breakpoints with the lowest value at the bottom and work your way up to larger values.", "1"},
			{"AnalogIntegerColorFill", "AnalogIntegerColorFill", "1"},
			{"Analog Integer Color Fill", "Analog Integer Color Fill", "1"},
			{"ForMoreInfoMsg", "For more information on how to use __, click the Help Button.", "1"},
			{"DiscreteColorFill", "DiscreteColorFill", "1"},
			{"Discrete Color Fill", "Discrete Color Fill", "1"},
			{"DiscreteColorFillMsg1", "When all discrete values are False, the symbol will be in the normal state.", "1"},
			{"DiscreteColorFillMsg2", "If more than one discrete value is True, priority starts with __ and works its way down.", "1"},
			{"EmptyMsg", "The content of __ cannot be empty!", "1"},
			{"InvalidMsg", "The content of __ is not valid!", "1"},
			{"Must>Msg", "__ must be > __", "1"},
			{"Must>=Msg", "__ must be >= __!", "1"},
			{"NoTransparentMsg", "Transparent back color is not supported! ", "1"},
			{"ChangeSizeMsg", "Only Popup can change size.", "1"},
			{"ScreenTypeMsg", "The type of start screen must be page.", "1"},
			{"ValueMust>Msg", "The value of __ must be more than that of __!", "1"},
			{"ValueRangeMsg", "The value of __ must be >=__ and <=__", "1"},
			{"WhenDV=", "When __= true", "1"},
			{"NameMsg", "The name include invalid character!", "1"},

			//Message
			{"Appearance", "Appearance", ""},
			{"Behavior", "Behavior", ""},
			{"Common", "Common", ""},
			{"Events", "Events", ""},
			{"Fill", "Fill", ""},
			{"General", "General", ""},
			{"Screen Style", "Screen Style", ""},
			{"Data", "Data", ""},
			{"Design", "Design", ""},
			{"Layout", "Layout", ""},
			{"Movement", "Movement", ""},
			{"Others", "Others", ""},
			{"Shape", "Shape", ""},
			{"Tag Value Range", "Tag Value Range", ""},

			//Words and Chars
			{"About", "About", ""},
			{"Acked", "Acked", ""},
			{"Activated", "Activated", ""},
			{"ActiveTime", "ActiveTime", ""},
			{"Add", "Add", ""},
			{"Advanced", "Advanced", ""},
			{"AnalogIntValue1", "AnalogIntValue1", ""},
			{"AnalogValue1", "AnalogValue1", ""},
			{"Angle and Scale", "Angle and Scale", ""},
			{"Animation", "Animation", ""},
			{"Animations", "Animations", ""},
			{"AnimationMode", "AnimationMode", ""},
			{"Animation Editor", "Animation Editor", ""},
			{"Any", "Any", ""},
			{"Attribute", "Attribute", ""},
			{"Attribute1", "Attribute1", ""},
			{"Attribute2", "Attribute2", ""},
			{"Attribute3", "Attribute3", ""},
			{"Attribute4", "Attribute4", ""},
			{"AttributeFont", "AttributeFont", ""},
			{"ActiveBarColor", "ActiveBarColor", ""},
			{"ActiveColor", "ActiveColor", ""},
			{"ActiveColorSection", "ActiveColorSection", ""},
			{"Apply", "Apply", ""},
			{"AutoRepeat", "AutoRepeat", ""},
			{"BackStyle", "BackStyle", ""},
			{"BackColor", "BackColor", ""},
			{"Back_Color", "BackColor", ""},
			{"Background", "Background", ""},
			{"Band", "Band__", ""},
			{"BandBreakPoint", "BandBreakPoint", ""},
			{"BandCaption", "BandCaption", ""},
			{"BandColor", "BandColor", ""},
			{"Band Editor", "Band Editor", ""},
			{"BandIntBreakPoint", "BandIntBreakPoint", ""},
			{"BandOriginalColor", "OriginalColor", ""},
			{"BandChangeColor", "ChangeColor", ""},
			{"BandBlink", "Blink", ""},
			{"BandStyle", "BandStyle", ""},
			{"Bands", "Bands", ""},
			{"BandsCollection", "BandsCollection", ""},
			{"BandCount", "BandCount", ""},
			{"Bar", "Bar", ""},
			{"BarWidth", "BarWidth", ""},
			{"Bevel" , "Bevel", ""},
			{"BitmapFile", "BitmapFile", ""},
			{"Blink", "Blink", ""},
			{"BlinkColor", "BlinkColor", ""},
			{"BlinkInvisible", "BlinkInvisible", ""},
			{"BlinkMode", "BlinkMode", ""},
			{"BlinkShaded", "BlinkShaded", ""},
			{"BlinkSolid", "BlinkSolid", ""},
			{"BlinkSpeed", "BlinkSpeed", ""},
			{"Bold", "Bold", ""},
			{"BorderStyle", "BorderStyle", ""},
			{"BorderType", "BorderType", ""},
			{"BorderTypeNone", "None", ""},
			{"BorderTypeFixedSingle", "FixedSingle", ""},
			{"BorderTypeInset", "Inset", ""},
			{"BorderCircleColor", "BorderCircleColor", ""},
			{"Both", "Both", ""},
			{"Bottom", "Bottom", ""},
			{"BottomCenter", "BottomCenter", ""},
			{"BottomLeft", "BottomLeft", ""},
			{"BottomRight", "BottomRight", ""},		
			{"Breakpoints", "Breakpoints",""},
			{"ButtonWidth", "ButtonWidth", ""},
			{"Cancel", "Cancel", ""},
			{"Center", "Center", ""},
			{"_Center", "Center", ""},
			{"Change", "Change", ""},
			{"Changed", "Changed", ""},
			{"Checked", "Checked", ""},
			{"Circle", "Circle", ""},
			{"CircleColor", "CircleColor", ""},
			{"CircleRadius", "CircleRadius", ""},
			{"ClearTime", "ClearTime", ""},
			{"Clicked", "Clicked", ""},
			{"ClickTransparencyOn", "ClickTransparencyOn", ""},
			{"Color", "Color", ""},
			{"ColorSection", "ColorSection", ""},
			{"ColorSection Editor", "ColorSection Editor", ""},
			{"ColumnCount", "ColumnCount", ""},
			{"Columns", "Columns", ""},
			{"Columns Editor", "Columns Editor", ""},
			{"Confirmation", "Confirmation", ""},
			{"ControlSize", "Size", ""},
			{"CutawayNoBlink", "NoBlink", ""},
			{"CutawayBlink", "Blink", ""},		
			{"DataLocation", "DataLocation", ""},
			{"DataRecord", "DataRecord", ""},
			{"DataSource", "DataSource", ""},
			{"Date", "Date", ""},
			{"DateFormat", "DateFormat", ""},
			{"DateTime", "DateTime", ""},
			{"DateTimeFormat", "DateTimeFormat", ""},
			{"Deactivated", "Deactivated", ""},
			{"Decimal", "Decimal", ""},
			{"Defaults", "Defaults", ""},
			{"Digits", "Digits", ""},
			{"DigitHeight" , "DigitHeight", ""},
			{"DigitSpace" , "DigitSpace", ""},
			{"DigitWidth", "DigitWidth", ""},
			{"Direction", "Direction", ""},
			{"DiscreteValue", "DiscreteValue", ""},
			{"Divisions", "Divisions", ""},
			{"Dock", "Dock", ""},
			{"Double", "Double", ""},
			{"DoubleLowered", "DoubleLowered", ""},
			{"Down", "Down", ""},
			{"DoubleRaised", "DoubleRaised", ""},
			{"EmptyColor", "EmptyColor", ""},
			{"EnableFill", "EnableFill", ""},
			{"EnableMove", "EnableMove", ""},
			{"EnableSize", "EnableSize", ""},
			{"EndAngle", "EndAngle", ""},
			{"EndFill", "EndFill", ""},
			{"EndPosition", "EndPosition", ""},
			{"End_Size", "EndSize", ""},
			{"ExternalPointerRadius", "ExternalPointerRadius", ""},
			{"False", "False", ""},
			{"Fast_400", "Fast", ""},
			{"Flat", "Flat", ""},
			{"ForeColor", "ForeColor", ""},
			{"Fore_Color", "ForeColor", ""},
			{"Format", "Format", ""},
			{"FillColor", "FillColor", ""},
			{"Fill Color", "Fill Color", ""},
			{"FillColorMode", "FillColorMode", ""},
			{"Flip", "Flip", ""},
			{"Fixed3D", "Fixed3D", ""},
			{"FixedSingle", "FixedSingle", ""},
			{"Fixed Single", "Fixed Single", ""},
			{"FrameLowered", "FrameLowered", ""},
			{"FrameRaised", "FrameRaised", ""},
			{"From", "From", ""},
			{"From Basic Symbol", "From Basic Symbol", ""},
			{"From file browser", "From file browser", ""},
			{"From Symbol Factory", "From Symbol Factory", ""},
			{"GridColor", "GridColor", ""},
			{"Grids", "Grids", ""},
			{"Group", "Group", ""},
			{"Height", "Height", ""},
			{"Help", "Help", ""},
			{"Hold", "Hold", ""},
			{"Hollow", "Hollow", ""},
			{"HoldTime", "HoldTime", ""},
			{"Horizontal", "Horizontal", ""},
			{"Image", "Image", ""},
			{"ImageLayout", "ImageLayout", ""},
			{"InactiveBarColor", "InactiveBarColor", ""},
			{"InactiveColor", "InactiveColor", ""},
			{"InactiveColorSection", "InactiveColorSection", ""},
			{"Increment", "Increment", ""},
			{"Indent", "Indent", ""},
			{"Information", "Information", ""},
			{"InnerBorder", "InnerBorder", ""},
			{"Inset", "Inset", ""},
			{"InternalPointerRadius", "InternalPointerRadius", ""},
			{"InternalStorage", "InternalStorage", ""},
			{"Interval", "Interval", ""},
			{"Invisible", "Invisible", ""},
			{"IsIndicatorOnly", "IsIndicatorOnly", ""},
			{"Items", "Items", ""},
			{"Italic", "Italic", ""},
			{"Labels" , "Labels", ""},
			{"LabelsCount","LabelsCount", ""},
			{"LabelsPosition","LabelsPosition", ""},
			{"LabelsRadius","LabelsRadius", ""},
			{"LabelsVisible","LabelsVisible", ""},
			{"LatestAlarm","LatestAlarm", ""},
			{"Length", "Length", ""},
			{"LedColor", "LedColor", ""},
			{"Left", "Left", ""},
			{"Level", "Level", ""},
			{"LevelInt", "LevelInt", ""},
			{"LevelMax", "LevelMax", ""},
			{"LevelMin", "LevelMin", ""},
			{"Levels", "Levels", ""},
			{"Line", "Line", ""},
			{"LineWidth", "LineWidth", ""},
			{"LiquidColor", "LiquidColor", ""},
			{"Location", "Location", ""},
			{"_Location", "Location", ""},
			{"Locked", "Locked", ""},
			{"Lowered", "Lowered", ""},
			{"Maximum", "Maximum", ""},
			{"MaximumPercent", "MaximumPercent", ""},
			{"Medium_800", "Medium", ""},
			{"Members", "Members", ""},
			{"Message", "Message", ""},
			{"MiddleCenter", "MiddleCenter", ""},
			{"MiddleLeft", "MiddleLeft", ""},
			{"MiddleRight", "MiddleRight", ""},
			{"Minimum", "Minimum", ""},
			{"Misc", "Misc", ""},
			{"Misc.", "Misc.", ""},
			{"MultiColor", "MultiColor", ""},
			{"MultiColorFill", "MultiColorFill", ""},
			{"Name", "Name", ""},
			{"_Name", "Name", ""},
			{"No", "No", ""},
			{"NoBlink", "NoBlink", ""},
			{"None", "None", ""},
			{"NOTES", "NOTES", ""},
			{"OK", "OK", ""},
			{"Opaque", "Opaque", ""},
			{"Orientation", "Orientation", ""},
			{"Original", "Original", ""},
			{"OutterBorder", "OutterBorder", ""},
			{"Padding", "Padding", ""},
			{"Page", "Page", ""},
			{"PageNo", "PageNo", ""},
			{"PasswordChar", "PasswordChar", ""},
			{"Pen","Pen__", ""},
			{"Pen_","Pen", ""},
			{"PenCount","PenCount", ""},
			{"Pen Editor", "Pen Editor", ""},
			{"Pens", "Pens", ""},
			{"PerDot", "PerDot", ""},
			{"PerPage", "PerPage", ""},
			{"Point", "Point__", ""},
			{"Point1", "Point1", ""},
			{"Point2", "Point2", ""},
			{"Points", "Points", ""},
			{"Point Editor", "Point Editor", ""},
			{"Pointer", "Pointer", ""},
			{"PointerColor", "PointerColor", ""},
			{"PointerSize", "PointerSize", ""},
			{"PointerType", "PointerType", ""},
			{"Popup", "Popup", ""},
			{"Position", "Position", ""},
			{"Property Page", "Property Page", ""},
			{"'s Properties","__'s Properties", ""},
			{"Raised", "Raised", ""},
			{"Recipe", "Recipe", ""},
			{"Record", "Record", ""},
			{"Pressed", "Pressed", ""},
			{"RangeHi", "RangeHi", ""},
			{"RangeLow", "RangeLow", ""},
			{"Regular", "Regular", ""},
			{"Released", "Released", ""},
			{"Remove", "Remove", ""},
			{"RemovableDisk", "RemovableDisk", ""},
			{"ReverseScale", "ReverseScale", ""},
			{"Right", "Right", ""},
			{"Rotate", "Rotate", ""},
			{"Rotate0", "Rotate0", ""},
			{"Rotate90", "Rotate90", ""},
			{"Rotate180", "Rotate180", ""},
			{"Rotate270", "Rotate270", ""},
			{"Rotation", "Rotation", ""},
			{"RowCount", "RowCount", ""},
			{"Rows", "Rows", ""},
			{"Scale", "Scale", ""},
			{"ScaleDivisions" , "ScaleDivisions", ""},
			{"ScaleLabelDivisions" , "ScaleLabelDivisions", ""},
			{"ScaleSubDivisions" , "ScaleSubDivisions", ""},
			{"ScaleWidth" , "ScaleWidth", ""},
			{"ScreenHeight", "ScreenHeight", ""},
			{"ScreenWidth" , "ScreenWidth", ""},
			{"ScrollBarWidth", "ScrollBarWidth", ""},
			{"Section", "Section__", ""},
			{"Sections", "Sections", ""},
			{"SectionsColors", "SectionsColors", ""},
			{"SectionCount", "SectionCount", ""},
			{"Select Image", "Select Image", ""},
			{"SecurityLevel" , "SecurityLevel", ""},
			{"SegmentSpace", "SegmentSpace", ""},
			{"SegmentThickness", "SegmentThickness", ""},
			{"Select Color", "Select Color", ""},
			{"ShowSelect", "ShowSelect", ""},
			{"Shaded", "Shaded", ""},
			{"Size", "Size", ""},
			{"_Size", "Size", ""},
			{"Single", "Single", ""},
			{"SliderBarColor", "SliderBarColor", ""},
			{"SliderSize", "SliderSize", ""},
			{"Slow_1200", "Slow", ""},
			{"SmallButton", "SmallButton", ""},
			{"Smoothing", "Smoothing", ""},
			{"Solid", "Solid", ""},
			{"Space", "Space", ""},
			{"StartAngle", "StartAngle", ""},
			{"StartFill", "StartFill", ""},
			{"StartPosition", "StartPosition", ""},
			{"Start_Size", "StartSize", ""},
			{"Step", "Step", ""},
			{"Stretch", "Stretch", ""},
			{"Strikeout", "Strikeout", ""},
			{"String Collection Editor", "String Collection Editor", ""},
			{"StringDlgDesc", "Enter the string in the collection (one per line)", "1"},
			{"Style", "Style", ""},
			{"SweepAngle", "SweepAngle", ""},
			{"Square", "Square", ""},
			{"Symbols", "Symbols", ""},
			{"TagBinding", "TagBinding", ""},
			{"_TagBinding", "TagBinding", ""},
			{"TankColor", "TankColor", ""},
			{"Template", "Template", ""},
			{"Text", "Text", ""},
			{"_Text", "Text", ""},
			{"__Text", "Text", ""},
			{"TextAlign", "TextAlign", ""},
			{"TextColor", "TextColor", ""},
			{"TextFont", "TextFont", ""},
			{"Ticks", "Ticks", ""},
			{"TicksCount" , "TicksCount", ""},
			{"TicksLength" , "TicksLength", ""},
			{"TicksPosition" , "TicksPosition", ""},
			{"TicksRadius" , "TicksRadius", ""},
			{"TicksSubDivisionsCount" , "TicksSubDivisionsCount", ""},
			{"TicksVisible" , "TicksVisible", ""},
			{"Time", "Time", ""},
			{"TimeDate", "TimeDate", ""},
			{"Timing", "Timing", ""},
			{"Timing Editor", "Timing Editor", ""},
			{"TimeFormat", "TimeFormat", ""},
			{"TitleBar", "TitleBar", ""},
			{"To", "To", ""},
			{"Top", "Top", ""},
			{"TopCenter", "TopCenter", ""},
			{"TopLeft", "TopLeft", ""},
			{"TopRight", "TopRight", ""},
			{"TotalAngle", "TotalAngle", ""},
			{"Transparent", "Transparent", ""},
			{"TransparentColor", "TransparentColor", ""},
			{"Triangle", "Triangle", ""},
			{"True", "True", ""},
			{"Type", "Type", ""},
			{"Underline", "Underline", ""},
			{"Up", "Up", ""},
			{"UserID", "UserID", ""},
			{"Value", "Value", ""},
			{"ValueFont", "ValueFont", ""},
			{"ValuePosition", "ValuePosition", ""},
			{"Values", "Values", ""},
			{"Vertical", "Vertical", ""},
			{"Visible", "Visible", ""},
			{"_Visible", "Visible", ""},
			{"Visible_", "Visible", ""},
			{"Visibility", "Visibility", ""},
			{"WaterSurface", "WaterSurface", ""},
			{"Width", "Width", ""},
			{"WriteDesignTimeValue", "WriteDesignTimeValue", ""},
			{"Zoom", "Zoom", ""},
			{"ZoomMode", "ZoomMode", ""},
			{"Air Conditioning", "Air Conditioning", ""},
			{"Architectural", "Architectural", ""},
			{"Arrows", "Arrows", ""},
			{"ASHRAE Controls & Equipment", "ASHRAE Controls & Equipment", ""},
			{"ASHRAE Ducts", "ASHRAE Ducts", ""},
			{"ASHRAE Piping", "ASHRAE Piping", ""},
			{"Basic Shapes", "Basic Shapes", ""},
			{"Buildings", "Buildings", ""},
			{"Blowers Etc.", "Blowers Etc.", ""},
			{"Boilers", "Boilers", ""},
			{"3-D Pushbuttons Etc.", "3-D Pushbuttons Etc.", ""},
			{"Chemical", "Chemical", ""},
			{"Computer Hardware", "Computer Hardware", ""},
			{"Controllers", "Controllers", ""},
			{"Containers", "Containers", ""},
			{"Tank Cutaways", "Tank Cutaways", ""},
			{"Conveyors, Belt", "Conveyors, Belt", ""},
			{"Conveyors, Misc.", "Conveyors, Misc.", ""},
			{"Conveyors, Simple", "Conveyors, Simple", ""},
			{"Ducts", "Ducts", ""},
			{"Electrical", "Electrical", ""},
			{"Finishing", "Finishing", ""},
			{"Flexible Tubing", "Flexible Tubing", ""},
			{"Flow Meters", "Flow Meters", ""},
			{"Food", "Food", ""},
			{"Heating", "Heating", ""},
			{"HVAC", "HVAC", ""},
			{"Industrial Misc.", "Industrial Misc.", ""},
			{"International Symbols", "International Symbols", ""},
			{"ISA Symbols", "ISA Symbols", ""},
			{"ISA Symbols (3-D)", "ISA Symbols (3-D)", ""},
			{"Computer Keys", "Computer Keys", ""},
			{"Laboratory", "Laboratory", ""},
			{"Machining", "Machining", ""},
			{"Maps and Flags", "Maps and Flags", ""},
			{"General Mfg.", "General Mfg.", ""},
			{"Material Handling", "Material Handling", ""},
			{"Mining", "Mining", ""},
			{"Misc. Symbols 1", "Misc. Symbols 1", ""},
			{"Misc. Symbols 2", "Misc. Symbols 2", ""},
			{"Misc. Pipes", "Misc. Pipes", ""},
			{"Motors", "Motors", ""},
			{"Mixers", "Mixers", ""},
			{"Nature", "Nature", ""},
			{"Operator Interface", "Operator Interface", ""},
			{"Plant Facilities", "Plant Facilities", ""},
			{"Pipes", "Pipes", ""},
			{"Pumps", "Pumps", ""},
			{"Panels", "Panels", ""},
			{"Process Cooling", "Process Cooling", ""},
			{"Process Heating", "Process Heating", ""},
			{"Pulp & Paper", "Pulp & Paper", ""},
			{"Power", "Power", ""},
			{"Safety", "Safety", ""},
			{"Scales", "Scales", ""},
			{"Segmented Pipes", "Segmented Pipes", ""},
			{"Sensors", "Sensors", ""},
			{"Tanks", "Tanks", ""},
			{"Vehicles", "Vehicles", ""},
			{"Valves", "Valves", ""},
			{"Wire & Cable", "Wire & Cable", ""},
			{"Water & Wastewater", "Water & Wastewater", ""},
			{"SubDivisions", "SubDivisions", ""},
			{"Axis", "Axis", ""},
			{"X_Axis", "X Axis", ""},
			{"Y_Axis", "Y Axis", ""},
			{"Source", "Source", ""},
			{"Profile", "Profile__", "1"},
			{"Profiles", "Profiles", ""},
			{"ProfileCount", "Profile Count", ""},
			{"Profile Editor", "Profile Editor", ""},
			{"Soft Keyboard", "Soft Keyboard", ""},
			{"SoftKeyboardEnable", "Enable", ""},
			{"KeyboardAlign", "Alignment", ""},
			{"_TabIndex", "TabIndex", ""},
			{"Enable_", "Enable", ""},
			{"Loop", "Loop", ""},
			{"LoopInterval", "Loop Interval (ms)", ""},
			{"AllowChange", "Allow Change", ""},
			{"Rounding", "Rounding", ""},
			{"Unit", "Unit", ""},
			{"TagBitNo", "TagBitNo", ""},
			{"WordWrap", "Word Wrap", ""}

		};
		#endregion

		#region Private Members

		/// <summary>
		/// Opened by SetLanguage, read by GetString and closed by DeSelectLanguage; it stays null
		/// until a language is first set.
		/// </summary>
		IniFile m_CurINI;			// Current ini file
		/// <summary>
		/// -1 means no language has been chosen yet; SetLanguage compares against it to skip
		/// reselecting the same index.
		/// </summary>
		int     m_CurIdx = -1;		// Current language index
		string m_Path = "";		   // Current language file path
		string m_CurLang = "";	   // Current language name
		/// <summary>
		/// Static, so every new MyLanguage instance replaces the extra terms for all instances;
		/// SaveTerms skips it when null.
		/// </summary>
		static string[,] ExtTerms;
		/// <summary>
		/// Compared with the Infor/Version value of each file; files whose stored value is lower
		/// get their term sections filled in.
		/// </summary>
		public int SoftWareVer;
		#endregion
		#region Constructors

		/// <summary>
		/// Language names in display order as built by GetLangList; SetLanguage and GetCurLang
		/// index into this list.
		/// </summary>
		public List<string> m_List = new List<string>();

		/// <summary>
		/// Order matters: the folder must exist before UpdateLanguages scans it, and the debug
		/// flags are read only afterwards, so they stay false during this first update and take
		/// effect on later UpdateLanguages calls.
		/// </summary>
		public MyLanguage(string Path, string[,] extTerms, int Ver)
		{
			m_Path = Path;
			ExtTerms = extTerms;
			SoftWareVer = Ver;
			if (!Directory.Exists(m_Path))
			{
				Directory.CreateDirectory(m_Path);
			}
			UpdateLanguages();

			// The flag file is consulted only when the path contains "Debug" and the platform is
			// not Windows CE.
			if (m_Path.IndexOf("Debug") >= 0 )
			{
				if (Environment.OSVersion.Platform != PlatformID.WinCE)
					AddIniFlag();
			}
		}

		/// <summary>
		/// Makes sure the PanelStudio section of the flag file has both Language keys, writing 0
		/// for any missing key and saving only if one was added, then reads them back; only the
		/// value 1 turns a flag on, so 0 or 2 both leave it off.
		/// </summary>
		private void AddIniFlag()
		{
			IniFile iniTmp = new IniFile(@"C:\WINDOWS\BCFile.ini");
			bool l1 = !iniTmp.IsKeyExists("PanelStudio", "Language_UpdateTerms");
			bool l2 = !iniTmp.IsKeyExists("PanelStudio", "Language_ArrangeTerms");
			if (l1) iniTmp.WriteInteger("PanelStudio", "Language_UpdateTerms", 0);
			if (l2) iniTmp.WriteInteger("PanelStudio", "Language_ArrangeTerms", 0);
			if (l1 || l2)
				iniTmp.UpdateFile();
			m_DebugUpdate = iniTmp.ReadInteger("PanelStudio", "Language_UpdateTerms", 0) == 1;
			m_ArrangeTerms = iniTmp.ReadInteger("PanelStudio", "Language_ArrangeTerms", 0) == 1;
			iniTmp.CloseFile();
		}

		#endregion



		/// <summary>
		/// Closes the current language file when the object is collected.
		/// </summary>
		~MyLanguage()
		{
			DeSelectLanguage();
		}
	
		/// <summary>
		/// Closes the current file but keeps the reference, so GetString still goes through the
		/// same object until SetLanguage replaces it.
		/// </summary>
		public void DeSelectLanguage()
		{
			if (m_CurINI != null)
				m_CurINI.CloseFile();
		}

		/// <summary>
		/// Joins every Terms key as "[key]" into one string, then for each key removes its first
		/// bracketed occurrence and searches again; a second hit shows the key was listed twice.
		/// With keys A, B, A the string is "[A][B][A]", and removing the first "[A]" leaves
		/// "[B][A]", where "[A]" is still found. The method returns nothing and changes no fields.
		/// </summary>
		public void CheckForDuplicate()
		{
			string src = "";
			string des = "";
			int nLenX = Terms.GetLength(0);

			// The brackets make each search match a whole key, so "Text" cannot match inside
			// "[TextAlign]".
			for (int i = 0; i < nLenX; i++)
			{
				src += "[";
				src += Terms[i, 0];
				src += "]";
			}
			int index;
			for (int i = 0; i < nLenX; i++)
			{
				des = "[";
				des += Terms[i, 0];
				des += "]";
				// Every key was added in the first loop and each pass removes only its own entry,
				// so this search always finds a match before Remove is called.
				index = src.IndexOf(des);
				src = src.Remove(index, des.Length);
				index = src.IndexOf(des);
				if (index > 0)
					index = index;
			}
		}
	
		/// <summary>
		/// Closes the current file first but leaves m_CurIdx as it is, so a later SetLanguage with
		/// the same index must pass bforce = true to open the file again.
		/// </summary>
		public void UpdateLanguages()
		{
			DeSelectLanguage();
			string strFile;
			strFile = m_Path + "\\English.txt";
			// English.txt is created even in an empty folder, so the list below has at least one
			// entry once the file exists.
			if (!File.Exists(strFile))
			{
				SaveLangFile(strFile);
			}
			//Save
			GetLangList(m_Path, ref m_List);

			// English.txt goes through SaveLangFile again here; after a fresh write its version
			// already equals SoftWareVer, so the second call rewrites it only when m_DebugUpdate
			// is set.
			if (m_List.Count > 0)
			{
				for (int i = 0; i < m_List.Count; i++)
				{
					// strFile starts with a backslash here, so it can be appended to m_Path
					// directly.
					strFile = "\\" + m_List[i] + ".txt";
					SaveLangFile(m_Path +  strFile);
					if (m_ArrangeTerms)
					{
						ArrangeTerms(m_Path +  "\\" + strFile);
					}
				}
			}
		}
		/// <summary>
		/// Builds a fresh copy of the file in table order at strFile + ".new", copies each term's
		/// String value from the existing file into it, then replaces the existing file's text with
		/// the copy. Sections not in Terms or ExtTerms are dropped, and Hide keys, Readme and Infor
		/// come from the fresh copy.
		/// </summary>
		private void ArrangeTerms(string strFile)
		{
			//Save Temp
			string tempFile = strFile + ".new";
			// The temporary file is filled by SaveLangFile, so it gets the Readme notes, the
			// version and every term with its English default.
			SaveLangFile(tempFile);
			//copy the translation from others
			IniFile iniSrc = new IniFile(strFile);
			IniFile iniDes = new IniFile(tempFile);

			string[,] terms = MyLanguage.Terms;
			int nlen = terms.GetLength(0);
			string trans = "";
			for (int i = 0; i < nlen; i++)
			{
				// Copies whatever ReadString returns for the term in the old file, overwriting the
				// English default in the temporary copy.
				trans = iniSrc.ReadString(terms[i, 0], "String");
				iniDes.WriteString(terms[i, 0], "String", trans);
			}

			// Extra terms are copied the same way so their translations also survive the
			// rearrangement.
			terms = ExtTerms;
			nlen = terms.GetLength(0);
			for (int i = 0; i < nlen; i++)
			{
				trans = iniSrc.ReadString(terms[i, 0], "String");
				iniDes.WriteString(terms[i, 0], "String", trans);
			}

			//update the source file
			iniSrc.WriteText(iniDes.GetText());
			iniSrc.UpdateFile();
			iniSrc.CloseFile();
			iniDes.CloseFile();
			File.Delete(tempFile);
		}

		/// <summary>
		/// Returns an empty string when no language has been set; otherwise returns the String key
		/// of the section named by strTerm in the selected file.
		/// </summary>
		public string GetString(string strTerm)
		{
			if (m_CurINI == null)
				return "";
			return m_CurINI.ReadString(strTerm, "String");
		}

		/// <summary>
		/// Reads Infor/Version as an unsigned short and rewrites the file only when m_DebugUpdate
		/// is set, or when the platform is not Windows CE and that version is below SoftWareVer.
		/// For example, a stored version of 3 with SoftWareVer 4 triggers a rewrite; 4 with 4 does
		/// not.
		/// </summary>
		public void SaveLangFile(string strFile)
		{
			IniFile ini = new IniFile(strFile);
			ushort lang_index = (ushort)ini.ReadInteger("Infor", "Version");
			if (m_DebugUpdate || (Environment.OSVersion.Platform != PlatformID.WinCE && (lang_index < SoftWareVer)))
			{
				string secCur = "Readme";
				// Places the Readme section relative to the Infor section, holding Notes[0] under
				// key 1 and Notes[1] under key 2.
				ini.InsertSection(secCur, "1", MyLanguage.Notes[0], "Infor");
				ini.WriteString(secCur, "2", MyLanguage.Notes[1]);
				// Storing the current version stops the same file from being rewritten on the next
				// start unless SoftWareVer grows or the debug flag is set.
				ini.WriteInteger("Infor", "Version", SoftWareVer);
				// Built-in terms are written before the caller's extra terms; both calls keep
				// sections that already exist, so earlier translations are not overwritten.
				SaveTerms(ini, MyLanguage.Terms);
				SaveTerms(ini, ExtTerms);
				ini.UpdateFile();
			}
			ini.CloseFile();
		}

		/// <summary>
		/// Walks the table from its last row to its first and inserts each missing section relative
		/// to the one inserted in the previous step, starting from an empty anchor. Sections that
		/// already exist are not touched and do not move the anchor.
		/// </summary>
		private void SaveTerms(IniFile iniFile, string[,] terms)
		{
			if (terms == null) return;
			string Sec, Key, Val1, Val2;
			string cur = "";

			int j = 0;
			int nLenX = terms.GetLength(0);
			for (int i = 0; i < nLenX; i++)
			{
				j = nLenX - i - 1;
				Sec = terms[j, 0];
				Key = "String";
				Val1 = terms[j, 1];
				Val2 = terms[j, 2];
				// An existing section keeps its String value, which is how a translated file keeps
				// its translations when new terms are added.
				if (!iniFile.IsSecExists(Sec))
				{
					iniFile.InsertSection(Sec, Key, Val1, cur);
					cur = Sec;
				}
				Key = "Hide";
				// The Hide key is added only for rows with a non-empty third column and never
				// replaces a Hide value already in the file.
				if (Val2 != "" && !iniFile.IsKeyExists(Sec, Key))
				{
					iniFile.WriteString(Sec, Key, Val2);
				}
			}
		}


		/// <summary>
		/// Selects without forcing, so choosing the index already in use does nothing.
		/// </summary>
		public void SetLanguage(int index)
		{
			SetLanguage(index, false);
		}

		/// <summary>
		/// An index past the end falls back to 0. Unless bforce is true, the current index is kept
		/// and nothing is reopened; with an empty list the index is still stored but no file is
		/// opened.
		/// </summary>
		public void SetLanguage(int index, bool bforce)
		{
			if (index >= m_List.Count)
				index = 0;
			if (!bforce)
				if (m_CurIdx == index)
					return;

			m_CurIdx = index;
			DeSelectLanguage();
			if (m_List.Count == 0)
				return;
			
			m_CurLang = m_List[index];
			// The file is closed right after the IniFile is built, and GetString later reads
			// through this same object.
			m_CurINI = new IniFile(m_Path + "\\" + m_CurLang + ".txt");
			m_CurINI.CloseFile();
		}

		/// <summary>
		/// Rescans the folder before returning, so the array reflects files added or removed since
		/// construction.
		/// </summary>
		public string[] GetLangList()
		{
			GetLangList(m_Path, ref m_List);
			return m_List.ToArray();
		}

		/// <summary>
		/// Precondition: SetLanguage must have run with a non-empty list, because m_CurIdx starts
		/// at -1 and List indexing throws for it.
		/// </summary>
		public string GetCurLang()
		{
			return m_List[m_CurIdx];
		}

		/// <summary>
		/// Known language names go into LangList and all other .txt names into a side list;
		/// LangList is then put into DefaultLanguages order and the others are appended in folder
		/// order. With files Thai.txt, Custom.txt and English.txt, the result is English, Thai,
		/// Custom.
		/// </summary>
		private void GetLangList(string SrcDir, ref List<string> LangList)
		{
			if (LangList != null) LangList.Clear();
			string s;
			List<string> list = new List<string>();
			
			DirectoryInfo d = new DirectoryInfo(SrcDir);

			foreach (FileInfo f in d.GetFiles("*.txt"))
			{
				s = Path.GetFileNameWithoutExtension(f.FullName);
				if (DefaultLanguages.Contains(s))
				{
					LangList.Add(s); 
				}
				else
				{
					list.Add(s);
				}
			}
			SortLangList(ref LangList);
			LangList.AddRange(list.ToArray());
		}
		
		/// <summary>
		/// Rebuilds the list by walking DefaultLanguages and keeping only the names present, so the
		/// result follows that table's order and drops names not in it.
		/// </summary>
		private void SortLangList(ref List<string> LangLst)
		{
			List<string> lst = new List<string>(LangLst);
			LangLst.Clear();

			for (int i = 0; i < DefaultLanguages.Count; i++)
			{
				if (lst.Contains(DefaultLanguages[i]))
					LangLst.Add(DefaultLanguages[i]);
			}
		}

		/// <summary>
		/// Writes fixed instructions, with Product inserted in the update section, as the whole
		/// text of Description.txt in the given folder.
		/// </summary>
		public  void SaveReadMeFile(string Path, string Product)
		{
			string strRead = "";
			strRead += "Please follow the steps below for maintaining languages:\r\n";
			strRead += "\r\nAbout the language files:\r\n";
			strRead += " 1.The language files downloaded from recorder always be with file extention name '.txt' and unicode format.\r\n";
			strRead += " 2.It is recommended to use a plain text editor supporting unicode format to modify the recorder language files.\r\n";
			strRead += "\r\nHow to create a new language file: \r\n";
			strRead += " 1.Assume that you want to create ABC language string file for recorder.\r\n";
			strRead += " 2.Please copy from the existing file 'English.txt' to a new file 'ABC.lng'.\r\n";
			strRead += " 3.Open the file 'ABC.txt' with a plain text editor.\r\n";
			strRead += " 4.Translate all the strings reside on the right side of 'String=' from English into ABC language.\r\n";
			strRead += " 5.If there is any string like 'Width=|--~--|' in the next line of the string you are to translate, it means your ABC language string length is limited by the width of '|--~--|'!\r\n";
			strRead += " 6.Save all your modifications.\r\n";
			strRead += "\r\nHow to update language files of " + Product + ":\r\n";
			strRead += " 1.Update your new language files by using the function 'Update Language' of " + Product + ".\r\n";

			// A Description.txt in the language folder also matches the *.txt pattern used by
			// GetLangList, and because it is not in DefaultLanguages it would be listed after the
			// known languages.
			string file = Path + "\\" + "Description.txt";
			IniFile ini = new IniFile(file);
			ini.WriteText(strRead);
			ini.UpdateFile();
			ini.CloseFile();
		}
	}
}
