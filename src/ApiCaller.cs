/*
 * Holds fixed request paths for guest login, user login and crash reporting, plus one absolute
 * notification address.
 */
using UnityEngine;

public class ApiCaller : MonoBehaviour
{
	public const string API_GUEST_LOGIN = "/mem/guestMemberSet.asp";
	public const string API_USER_LOGIN = "/mem/loginAndroid.php";
	public const string API_CRASH_REPORT = "/etc/casinoClientErrorLog.asp";
	public const string FBNOTIFICATION = "http://notify.example/facebook/notifications.php";
}
