/*
 * Notification kinds as one-bit flags, so Alert, Sound and Badge combine by bitwise OR to 7.
 */
using UnityEngine;

public class IOSUIUserNotificationType  {
	
	
	public const int Alert = 1 << 2;
	
	public const int Sound = 1 << 1;
	
	public const int Badge = 1 << 0;

	
}
