/// <summary>
/// What an item's price is counted in; Coins, the first value, is the default.
/// </summary>
public enum PriceType {
	Coins,
	BestScore,
	Hearts,
	HeadHits
}
