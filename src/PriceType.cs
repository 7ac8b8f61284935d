// Gold is the name the buster and helmet cells use for the coin price.
public enum PriceType {
	Coins,
	Gold = Coins,
	BestScore,
	Hearts,
	HeadHits
}
