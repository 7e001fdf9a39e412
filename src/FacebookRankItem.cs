using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// One row of the Facebook friends ranking (FacebookRankLayer). The children are those of the
/// Facebook rows in ChallengeRankingManager: txtRank, txtName, txtResult and imgHead.
/// </summary>
public class FacebookRankItem : MonoBehaviour {

	/// <summary>
	/// The ranking passed in is 0-based; the row shows it plus 1.
	/// </summary>
	public void SetRanking(int ranking)
	{
		transform.Find("txtRank").GetComponent<Text>().text = (ranking + 1).ToString();
	}

	public void SetName(string name)
	{
		transform.Find("txtName").GetComponent<Text>().text = name;
	}

	public void SetScore(int score)
	{
		transform.Find("txtResult").GetComponent<Text>().text = score.ToString();
	}

	//加载头像
	public void downloadPicture(string url)
	{
		Image imgHead = transform.Find("imgHead").GetComponent<Image>();
		StartCoroutine(GETTexture(url, imgHead));
	}

	private IEnumerator GETTexture(string picURL, Image headImage)
	{
		WWW wwwTexture = new WWW(picURL);
		yield return wwwTexture;

		if (wwwTexture.error != null)
		{
			Debug.Log("error :" + wwwTexture.error);
		}
		else
		{
			Texture2D tempTexture = wwwTexture.texture;
			if (tempTexture == null || headImage == null)
			{
				Debug.Log("error : load head image failed");
				yield break;
			}
			headImage.sprite = Sprite.Create(tempTexture, new Rect(0, 0, tempTexture.width, tempTexture.height), new Vector2(0.5f, 0.5f));
		}
	}
}
