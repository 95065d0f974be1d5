/*
 * Picks a help line for a game type from that type's array: with brand false it returns the first
 * entry, otherwise a random entry other than the first. A type with no case returns an empty
 * string.
 */
using UnityEngine;


public class HelpMessage {	
	
	private static string[] ARVIDEOHELP = new string[] { "爱心小天使", "宝宝我最棒", "咕噜咕噜爱吃饭", "磕磕绊绊要独立", "快快乐乐幼儿园", "跑跑跳跳要安全", "亲亲好朋友" };
	private static string[] ARCARDHELP = new string[] { "爱心小天使", "宝宝我最棒", "咕噜咕噜爱吃饭", "磕磕绊绊要独立", "快快乐乐幼儿园", "跑跑跳跳要安全", "亲亲好朋友" };
	private static string[] STORYHELP = new string[] { "爱心小天使", "宝宝我最棒", "咕噜咕噜爱吃饭", "磕磕绊绊要独立", "快快乐乐幼儿园", "跑跑跳跳要安全", "亲亲好朋友" };

    public static string GetMessage(GameType type, bool brand = true)
	{
		string result = string.Empty;
		switch (type)
		{
            case GameType.ARCARD:
                if(!brand)
                {
                    result = ARCARDHELP[0];
                    break;
                }
                // Unity's int Random.Range excludes the upper bound, so with seven entries the
                // index is 1 to 6, and entry 0 is only reached through brand false.
                int ih = Random.Range(1, ARCARDHELP.Length);
                result = ARCARDHELP[ih];
                break;
            case GameType.ARVIDEO:
                if (!brand)
                {
                    result = ARVIDEOHELP[0];
                    break;
                }
                int i = Random.Range(1, ARVIDEOHELP.Length);
                result = ARVIDEOHELP[i];
                break;
			case GameType.STORY:
                if (!brand)
                {
                    result = STORYHELP[0];
                    break;
                }
				int s = Random.Range(1, STORYHELP.Length);
				result = STORYHELP[s];
				break;
			default:
				break;
		}
		return result;
	}
}
