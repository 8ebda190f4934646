/// <summary>
/// Shop item kinds valued 0 to 8; Subscriptions (5) and Subscription (6) are separate members with
/// different values.
/// </summary>
public enum ShopItemType
{
	Coins,
	Gems,
	VIP,
	Tickets,
	Cars,
	Subscriptions,
	Subscription,
	Packages,
	None
}
