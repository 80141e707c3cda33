/*
 * Loads the GUI text table into LanguageData.m_dicLanguage_GUI from a tab-separated file,
 * preferring a copy in the persistent data folder over the one packed in Resources. It then has
 * the lobby and in-game label managers apply their text. Parsing stops at the first line that
 * contains a semicolon.
 */
using UnityEngine;



public class Language_Loader : MonoBehaviour {
	//===========================================Language_label_Manager===========================================//
	public Language_label_Manager_Lobby    m_cLanguage_label_Manager_Lobby;
    public Language_label_Manager_InGame   m_cLanguage_label_Manager_InGame;



	//===========================================Language_label_Manager===========================================//
	public void Initialize()
	{

		// Runs before the table is read, and the managers initialize after the read, so labels are
		// filled once the entries exist.
		LanguageData.Initialize ();

		//====================GUI====================//
		Load_Language_GUI ();

		if (m_cLanguage_label_Manager_Lobby != null) { 
			m_cLanguage_label_Manager_Lobby.Initialize ();
		}

		if( m_cLanguage_label_Manager_InGame != null)
		{
            m_cLanguage_label_Manager_InGame.Initialize();
		}



	
	}

	//===========================================Language_GUI===========================================//
	public void Load_Language_GUI()
	{
		Load_Table_File( Application.persistentDataPath + "/" + "0.Lang_GUI.txt" , "LanguageFile/" + "0.Lang_GUI" );
	}

	//===========================================Language_GUI===========================================//
	public void Load_Table_File(string strPersistentData_Path, string strResourceData_Path)
	{ 
		// A file in persistentDataPath takes priority; the Resources asset is used only when that
		// file is absent.
		if(System.IO.File.Exists(strPersistentData_Path)) 
		{ 
			System.IO.FileInfo file = new System.IO.FileInfo(strPersistentData_Path);

			System.IO.StreamReader sr = file.OpenText();

			string str = sr.ReadLine();
			
			// Reading ends at end of input or at the first line containing ';', and that line is
			// not parsed.
			while(str != null && !str.Contains(";")) 
			{
				Call_Parser(str);
				str = sr.ReadLine();
			}		 
			sr.Close(); 
		} 
		else 
		{ 

			// Resources paths leave out the extension, so this loads 0.Lang_GUI.txt from a
			// LanguageFile folder under Resources.
			TextAsset TextAsset_Buff =  Resources.Load(strResourceData_Path) as TextAsset; 
			
			if(TextAsset_Buff != null) 
			{ 
				
				System.IO.StringReader sr = new System.IO.StringReader(TextAsset_Buff.text);

				string str = sr.ReadLine();

				while(str != null && !str.Contains(";")) 
				{ 
					Call_Parser(str);
					str = sr.ReadLine();
				}			
			} 
			else 
			{ 
				Debug.Log("[ERROR] CAN'T FIND FILE!");
			} 
		} 
	}

	private void Call_Parser(string strData)
	{
		Parser_Language_GUI(strData);
		
	}


	//===========================================parser_guide_language===========================================//

	
	
	
	private void Parser_Language_GUI(string strData)
	{
		try {
			// Column 0 is ignored, column 1 is the id and columns 2 to 6 hold five languages. A
			// row with only 5 fields throws at index 5, is logged and is not added; the same
			// happens to any row that Add rejects.
			string[] strSplit = strData.Split ('\t');
			string strId;
			LanguageData.LANG_GUI langGUI;
			
			strId = strSplit [1];
			langGUI.strKor = strSplit [2];
			langGUI.strEng = strSplit [3];
			langGUI.strRusia = strSplit [4];
			langGUI.strIndonesia = strSplit [5];
			langGUI.strThai = strSplit [6];
			
			LanguageData.m_dicLanguage_GUI.Add (strId, langGUI);
		} 
		catch (System.Exception bubu) {
			Debug.Log (bubu);
		}
	}



}
