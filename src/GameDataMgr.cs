using UnityEngine;

/// <summary>
/// Items and dolls that Scene1Mgr puts back at stage start; nothing saves them, so both start empty.
/// </summary>
public class GameData
{
	public string[] aItem = new string[0];
	public string[] aDolls = new string[0];
}

public class GameDataMgr : SystemMonoBehaviour<GameDataMgr>
{
	public GameData gamedata = new GameData ();
}
