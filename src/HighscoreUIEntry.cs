/*
 * Fills a leaderboard row from an IScore by substituting tokens in a serialized format, and
 * highlights the top three ranks.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
public class HighscoreUIEntry : MonoBehaviour {

	[SerializeField] Image highlightBackground;
	[SerializeField] Text text;
	[SerializeField] string format = "<color=silver>{{rank}}. {{name}}</color>\n<i>{{points}}</i>";
	public void Setup(IScore score, string userName)
	{
		// Names are cut to at most 18 characters, and "<br>" becomes a newline.
		text.text = format.Replace("{{rank}}",score.rank.ToString()).Replace("{{name}}",userName.Substring(0, Mathf.Min(userName.Length,18))).Replace("{{points}}",score.formattedValue).Replace("<br>","\n");
		Color highlightColor = highlightBackground.color;
		// Alpha is 1/rank, so rank 1 gives 1, rank 2 gives 0.5 and rank 3 about 0.33. Rank 4 or
		// higher gives 0, and the background is then destroyed.
		highlightColor.a = score.rank >= 4 ? 0f : 1f / score.rank;
		highlightBackground.color = highlightColor;
		if (highlightColor.a == 0f) Destroy(highlightBackground.gameObject);
	}

}
