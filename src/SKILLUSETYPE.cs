public enum SKILLUSETYPE
{
	ONCHARGE,
	// The skill book casts at once, without a target, the skills used on charge (every skill's default) by this name.
	hero = ONCHARGE,
	singleFriendly
}
