/// <summary>
/// Names boss settings, Level through ShowMile, numbered from zero in order.
/// </summary>
public enum BossAttribute{
	Level,HP,AttackTime,BulletSpeed,Combo,SecondAttackTime,SecondBulletSpeed,SecondCombo,Reward,ShowMile
}
