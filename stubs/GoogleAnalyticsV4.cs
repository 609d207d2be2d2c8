// Stand-in for the analytics plugin: prints the screen it would log and sends nothing.
public class GoogleAnalyticsV4
{
	public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
	public void LogScreen(string title)
	{
		System.Console.WriteLine("analytics: " + title);
	}
}
