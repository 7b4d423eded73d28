/// <summary>
/// Chooses a data file by its int value; Plane3 passes PlaneInGame this way to readDataForLevel.
/// </summary>
public enum GameDataFile{
	NonFile,PlaneInGame,MinionInGame,BossInGame,LevelInGame
}
