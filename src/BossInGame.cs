//控制关卡类型
public enum BossInGame{																				
	/// <summary>
	/// NonPlane is zero, and Boss1 through Boss4 take the values one to four.
	/// </summary>
	NonPlane,Boss1,Boss2,Boss3,Boss4
}
