/// <summary>
/// Names minion settings, Level through ShowRate, numbered from zero in order.
/// </summary>
public enum MinionAttribute{
	Level,HP,FlySpeed,StartAttackTime,AttackTime,BulletSpeed,Combo,Reward,ShowRate
}
