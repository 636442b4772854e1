/// <summary>
/// The store package names of this build; the Amazon build uses the Amazon name for both.
/// </summary>
public static class ConstantsHelper
{
	public static string ANDROID_PACKAGE_NAME = "com.dozerstudio.pusher";
	public static string AMAZON_PACKAGE_NAME = "com.dozerstudio.pusher.amazon";
}
