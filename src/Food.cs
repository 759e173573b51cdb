/// <summary>
/// The foods a level offers; a food's pooled sprite is keyed "Food" followed by its value.
/// </summary>
public enum Food
{
	Burger,
	Fries,
	Soda,
	HotDog,
	Pizza,
	IceCream,
	Coffee,
	Donut
}
