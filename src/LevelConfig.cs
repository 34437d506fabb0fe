/*
 * Reads a level table through a lazily created singleton and returns its Content, Type, Note and
 * Background columns as strings. RefreshData simply reruns InitData, since no parsed cache is kept
 * here.
 */
using System;
using System.Collections.Generic;

public class LevelConfig : IData
{
	private const string CONFIG_PATH = "Data/Config/Level/LevelConfig/LevelConfig.csv";
	private static LevelConfig instance;
	private LevelConfig()
	{
		InitData(CONFIG_PATH);
	}
	public static LevelConfig Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LevelConfig();
			}
			return instance;
		}
	}

	public void RefreshData()
	{
		InitData(CONFIG_PATH);
	}

	public string GetContent(int Id)
	{
		return GetProperty("Content", Id);
	}

	public List<string> GetSectionIDList( int levelID )
	{
		// For example, Content "3|5|9" yields ["3","5","9"], and the ids stay unparsed strings.
		string[] idArray = GetContent( levelID ).Split('|');
		List<string> idList = new List<string>();
		for (int i = 0; i < idArray.Length; ++ i)
		{
			idList.Add(idArray[i]);
		}
		return idList;
	}

	public string GetTypeData(int Id)
	{
		return GetProperty( "Type", Id );
	}
	
	public string GetNote(int id)
	{
		return GetProperty( "Note", id );
	}
	
	public string GetBackground(int id)
	{
		return GetProperty( "Background", id );
	}
}
