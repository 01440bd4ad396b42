using System;
using System.Windows.Forms;
using System.IO;

namespace Startup
{
	/// <summary>
	/// Summary description for LangFuncs.
	/// </summary>
	public class LangFuncs
	{
		public static bool  SavingXml = false;
		public static bool  LoadingXml = false;
		public static MyLanguage  m_LangCtrl = null;
		public static String s_Key = "__";

		/// <summary>
		/// Only the first call creates the language object; later calls are ignored, whatever path
		/// they pass.
		/// </summary>
		public static void CreateLanguage(String Path, String[,] ExtTerms, int Ver)
		{
			if(m_LangCtrl == null)
			{
				m_LangCtrl = new MyLanguage(Path, ExtTerms, Ver);
			}
		}

		public static String[] GetLanguageList()
		{
			if(m_LangCtrl != null)
				return m_LangCtrl.GetLangList();
			else
				return null;
		}

		public static void SetLanguage(int index)
		{
			if(m_LangCtrl != null)
				m_LangCtrl.SetLanguage(index);
		}

		/// <summary>
		/// Returns "" until CreateLanguage has run. A term that yields "" falls back to the term
		/// itself.
		/// </summary>
		public static String GetString(String strTerm)
		{		
			if(m_LangCtrl == null) return "";

			string str = m_LangCtrl.GetString(strTerm);
			if(str == "")
				str = strTerm;			
			return str;
		}

		public static String GetString(String strTerm, String Key1)
		{
			return GetString(strTerm, Key1, "", "");
		}

		public static String GetString(String strTerm, String Key1, String Key2)
		{
			return GetString(strTerm, Key1, Key2, "");
		}

		/// <summary>
		/// Each non-empty key replaces the first "__" after the keys already inserted, in order, so a
		/// key's own "__" stays. An empty key is skipped, so the next key fills that marker.
		/// "Copy __ to __" with "A", "B" gives "Copy A to B".
		/// </summary>
		public static String GetString(String strTerm, String Key1, String Key2, String Key3)
		{
			string str = GetString(strTerm);
			int index = 0;
			int next = 0;
			if (Key1 != ""){
				index = str.IndexOf(s_Key, next);
				if (index >= 0){
					str = str.Remove(index, s_Key.Length);
					str = str.Insert(index, Key1);
					next = index + Key1.Length;
				}
			}
			if (Key2 != ""){
				index = str.IndexOf(s_Key, next);
				if (index >= 0){
					str = str.Remove(index, s_Key.Length);
					str = str.Insert(index, Key2);
					next = index + Key2.Length;
				}
			}		
			if (Key3 != ""){
				index = str.IndexOf(s_Key, next);
				if (index >= 0){
					str = str.Remove(index, s_Key.Length);
					str = str.Insert(index, Key3);
					next = index + Key3.Length;
				}
			}
			return str;
		}
	}
}
