public enum SKILLUSETYPE
{
	ONCHARGE,
	hero,
	singleFriendly
}
