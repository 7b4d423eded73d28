/// <summary>
/// Names level settings, Level through RandomSpawnTime, numbered from zero in order.
/// </summary>
public enum LevelAttribute{
	Level,ShowMiles,SpawnTime,RandomSpawnTime
}
