// Stand-in for the YouTube video plugin: hands the url back as the video's address.
public class YoutubeVideo
{
	public static readonly YoutubeVideo Instance = new YoutubeVideo();
	public string RequestVideo(string url, int quality) { return url; }
}
