namespace Startup
{
	using System;
	using System.IO;
	using System.Text;

	public class IniFile
	{
		private string m_FileName = "";
		private FileStream m_fs;
		private long m_FileLen;
		private string m_StrBuf = "";
		private string m_StrTmp = "";
		private ushort Header;

		public IniFile( string FileName)
		{
			m_FileName = FileName;
			byte[] Head = new byte[2];
			Header = 0;
			if( File.Exists( m_FileName))
			{
				FileAccess rw;
				rw = FileAccess.Read | FileAccess.Write;
				m_fs = File.Open( m_FileName, FileMode.Open, rw, FileShare.ReadWrite);
				m_FileLen = m_fs.Length;
				m_fs.Read(Head , 0, 2);
				Header = BitConverter.ToUInt16(Head, 0);
				if(Header == 0xFEFF)
				{
					byte[] ByteBuf = new byte[m_FileLen-2];
					Array.Clear(ByteBuf, 0, ByteBuf.Length);
					m_fs.Read(ByteBuf, 0, ByteBuf.Length);
					UnicodeEncoding u = new UnicodeEncoding();
					m_StrBuf = u.GetString(ByteBuf, 0, ByteBuf.Length);
				}
				else
				{
					byte[] ByteBuf = new byte[m_FileLen];
					Array.Clear(ByteBuf, 0, ByteBuf.Length);
					m_fs.Seek(0,0 );
					m_fs.Read(ByteBuf, 0, ByteBuf.Length);
					ASCIIEncoding ascii = new ASCIIEncoding();
					m_StrBuf = ascii.GetString( ByteBuf, 0, ByteBuf.Length);
				}
			}
			else
			{
				Header = 0xFEFF;
				m_fs = File.Open( m_FileName, FileMode.CreateNew, FileAccess.ReadWrite);
				m_fs.Write(BitConverter.GetBytes(Header), 0, 2);
			}
		}

		~IniFile()
		{
			m_fs.Close();
		}
		
		public bool IsSecExists( string strSec)
		{
			int i = FindSec( strSec);
			if( i < 0)
				return false;
			return true;

		}

		public int FindSec( string strSec)
		{
			if( strSec == "" || strSec == null) 
				return -1;
			strSec ="["+ strSec + "]";
			return m_StrBuf.IndexOf(strSec);
		}

		public bool IsKeyExists( string strSec, string strKey)
		{
			return (ReadString( strSec, strKey) != "" );
		}

		public int FindString( string strSec, string strKey)
		{
			m_StrTmp = m_StrBuf;
			strSec ="["+ strSec + "]";
			int i = 0 , ii = 0, iii = 0, iiii = 0;
			i = m_StrTmp.IndexOf( strSec);
			if( i >= 0)
			{
				iii = i;
				iiii = strSec.Length;
				ii = m_StrTmp.IndexOf( "[", i + iiii);
				if( ii < 0)
					ii = m_StrTmp.Length;
				m_StrTmp = m_StrTmp.Substring( i, ii-i);
				strKey = "\r\n" + strKey +"=";
				i = m_StrTmp.IndexOf( strKey);
				if( i >= 0)
					iii += i + 2;
				else
					iii = -1;
			}
			return  iii;
		}
		
		public string ReadString( string strSec, string strKey)
		{
			m_StrTmp = m_StrBuf;
			strSec ="["+ strSec + "]";
			string sTmp="";
			int i = 0 , ii = 0, iii = 0;
			i = m_StrTmp.IndexOf( strSec);
			if( i >= 0)
			{
				iii = strSec.Length;
				ii = m_StrTmp.IndexOf( "[", i + iii);
				if( ii < 0)
					ii = m_StrTmp.Length;
				m_StrTmp = m_StrTmp.Substring( i, ii-i);
				strKey = "\r\n" + strKey +"=";
				i = m_StrTmp.IndexOf( strKey);
				if( i >= 0)
				{
					ii = m_StrTmp.IndexOf( "\r\n", i + strKey.Length);
					if( ii < 0)
						ii = m_StrTmp.Length;
					i += strKey.Length;
					sTmp = m_StrTmp.Substring( i , ii - i);
				}
			}
			return sTmp;
		}

		public int ReadInteger( string strSec, string strKey)
		{
			return ReadInteger( strSec, strKey, 0);
		}
		public int ReadInteger( string strSec, string strKey, int defVal)
		{
			string sTmp = ReadString( strSec, strKey);
			if( sTmp == "")
				return defVal;
			return  int.Parse( sTmp);

		}

		public void WriteString( string strSec, string strKey, string strValue)
		{
			bool Sexists = false, Kexists = false;      
			strSec = "["+ strSec + "]";      
			strKey += "=";      
			int i = 0, ii = 0, iii = 0, iiii = 0, x = 0;      
			i = m_StrBuf.IndexOf( strSec);      
			if( i >= 0)      
			{         
				Sexists = true;         
				ii = m_StrBuf.IndexOf( "[", i + strSec.Length);         
				if( ii < 0)            
				ii = m_StrBuf.Length;         
				m_StrTmp = m_StrBuf.Substring( i, ii-i);         
				strKey = "\r\n" + strKey;         
				iii = m_StrTmp.IndexOf( strKey);         
				if( iii >= 0)         
				{            
					Kexists =  true;            
					iii += strKey.Length;            
					iiii = m_StrTmp.IndexOf( "\r\n", iii);            
					x = iii;            
					if( iiii < 0)               
						iiii = m_StrTmp.Length;            
					int nLen = iiii - iii;            
					x += i;            
					m_StrTmp = m_StrBuf.Substring( x, nLen);            
					m_StrBuf = m_StrBuf.Remove( x, nLen);         
				}else            
					x = ii;         
				strKey = strKey.Remove( 0, 2);      
			}      
			if( !Sexists)      
			{         
				m_StrBuf += strSec + "\r\n" + strKey + strValue+ "\r\n";      
			}else      
			{         
				if( !Kexists)            
				m_StrBuf = m_StrBuf.Insert( x , strKey + strValue + "\r\n");         
				else            
					m_StrBuf = m_StrBuf.Insert( x, strValue);      
			}   
		}

		public void WriteInteger(string strSec, string strKey, int Value)
		{
			WriteString( strSec, strKey, Value.ToString ());
		}

		public void InsertSection( string strSec, string strKey, string strValue, string strBefore)
		{
			if( IsSecExists( strSec))
			{
				WriteString( strSec, strKey, strValue);
				return;
			}
			strSec = "["+ strSec+ "]\r\n";
			strKey += "=" + strValue +"\r\n";
			int i = FindSec( strBefore);
			if( i < 0)
			{
				if( m_StrBuf.Length  > 0)
				{
					string sTmp = m_StrBuf.Substring( m_StrBuf.Length - 2, 2);
					if( sTmp != "\r\n")
						m_StrBuf += "\r\n";
				}
				m_StrBuf += strSec + strKey;
			}
			else
				m_StrBuf = m_StrBuf.Insert( i, strSec + strKey);
		}

		public void InsertString( string strSec, string strKey, string strValue, string strBefore)
		{
			int i = FindString( strSec, strBefore);
			if( strBefore == "" || i < 0)
			{
				WriteString( strSec, strKey, strValue );
				return;
			}
			m_StrBuf = m_StrBuf.Insert( i-1, strKey + "=" + strValue + "\r\n");
		}
		
		public void EraseSection( string strSec)
		{
			int i = 0, ii=0;
			strSec = "["+ strSec + "]";
			i = m_StrBuf.IndexOf( strSec);
			if( i >= 0)
			{
				ii = m_StrBuf.IndexOf( "[" , i + strSec.Length);
				if( ii < 0)
					ii = m_StrBuf.Length;
				m_StrBuf = m_StrBuf.Remove( i, ii-i);
			}
		}

		public void WriteText( string strText)
		{
			m_StrBuf = strText;
		}

		public string GetText()
		{		
			return m_StrBuf;
		}

		public void UpdateFile()
		{
			
			if(Header == 0xFEFF)
			{
				m_fs.Seek(2, SeekOrigin.Begin);
				UnicodeEncoding u = new UnicodeEncoding();
				byte[] ByteBuf = u.GetBytes(m_StrBuf);
				m_fs.Write(ByteBuf, 0, ByteBuf.Length);
				m_fs.SetLength(ByteBuf.Length + 2);
				m_fs.Flush();
			}
			else
			{
				
				m_fs.Seek(0,0);
				ASCIIEncoding ascii = new ASCIIEncoding();
				byte[] ByteBuf = ascii.GetBytes(m_StrBuf);
				m_fs.Write(ByteBuf, 0, ByteBuf.Length);
				m_fs.SetLength(ByteBuf.Length);
				m_fs.Flush();
			}
		}

		public void CloseFile()
		{
			m_fs.Close();
		}
		
	}

}
