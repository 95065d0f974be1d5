/*
 * Plays a video file full screen on a handheld device, first switching to landscape-left and
 * allowing all four auto-rotations; any input cancels playback.
 */
using UnityEngine;

public class VideoManage  {

	private bool m_tracked = false;

	public void PlayMovie(string file)
	{
		m_tracked = true;

		ValnoniaDebug.Log (Time.time);

		ValnoniaDebug.Log ("开始播放视频+"+  file);

		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight  = true  ;  //允许屏幕横向

		string path = file;
		ValnoniaDebug.Log("视频的地址为+"+path);
		
		// The path is passed unchanged, with a black background.
		Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.CancelOnInput);
		
		m_tracked = true;

		ValnoniaDebug.Log (Time.time);
	}
}
