/// <summary>
/// The tower's sprite under Resources/Towers has the member's name.
/// </summary>
public enum TowerType
{
	None,
	BlackTower,
	CrystalTower,
	HeavyStoneTower,
	HeavyWoodenTower,
	LightStoneTower,
	LightWoodenTower,
	SolidWoodenTower
}
