/// <summary>
/// Names the purchase platforms and the two purchasable packs.
/// </summary>
public enum PurchasePlatform
{
	Default,
	Migu,
	WoStore,
	PlayCn,
	MobileMarket
}

public enum PurchasePack
{
	PurchasePackSuper,
	PurchasePackMicroCubes
}
