/// <summary>
/// Indices into a stage's gPopupChild and gDropItem, also used as hint slots.
/// </summary>
public enum OBJ_PRF
{
	CASHREGISTER = 0,
	CHANDELIER = 1,
	HAT = 2,
	CLOCKWORKTOY = 3,
	WOODBOX = 4,
	REFRIGERATOR = 5,
	TSUBOMARU = 6,
	DRAWER_PINK = 7,
	DRAWER_BROWN = 8,
	SHELF = 9,
}
