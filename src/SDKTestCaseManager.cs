/*
 * Static test entry points that feed canned SDK callback payloads straight into
 * GameSDKManager.s_instance, so the game's handlers for Facebook login, scores and profiles,
 * Google Play leaderboards, rewarded video and country lookup can run without the real SDKs. Each
 * method builds one fixed string (a status word, a JSON document, an empty string or a country
 * code) and passes it to one OnMessage handler, the same entry the platform side would call.
 * Nothing is shared between methods, but every call needs GameSDKManager.s_instance to be set
 * already. The payloads also show the JSON shape those handlers are expected to parse.
 */
using UnityEngine;

/// <summary>
/// SDK测试运用用例
/// </summary>
public class SDKTestCaseManager
{
	// fb 登录后的回调消息
	public static void TestFBLoginSuccess() {
		// Success and failure go through the same handler and differ only by the word sent, true
		// here and fail in TestFBLoginFailed, so the handler must branch on the value.
		GameSDKManager.s_instance.OnMessageFacebookLogin("true"); // "true"
	}

	public static void TestFBLoginFailed() {
		GameSDKManager.s_instance.OnMessageFacebookLogin("fail");
	}

	public static void TestFBGetSelfInfoSuccess() {
		// 来源于FB AuthenticationController Class Object自己的FB成员ID
		string info = "{\"id\": \"100000000000045\",\"name\": \"Sam Carter\",\"picture\": {\"data\": {\"url\": \"https://img.example/avatar/fb_player.jpg\"}}}";
		// The profile nests the avatar address as picture.data.url, so a parser has to walk three
		// objects down to reach it.
		GameSDKManager.s_instance.OnMessageFBGetSelfInfo(info);
	}

	public static void TestFBGetSelfScoreSuccess() {
		// 来源于FB AuthenticationController Class Object自己的FB成员ID
		string score = "{\"data\": [{\"score\": 100,\"user\": {\"name\": \"Sam Carter\",\"id\": \"100000000000045\"}}]}";
		// The self score uses the same data-array shape as the ranking in
		// TestFBGetRankScoreSuccess, here with one entry, so one handler serves both cases.
		GameSDKManager.s_instance.OnMessageFacebookGetScore(score);
	}

	public static void TestFBUpSocreSuccess() {
		GameSDKManager.s_instance.OnMessageFacebookUpload("true");
	}

	public static void TestFBGetRankScoreSuccess() {
		// Seven entries sorted by score from 100 down to 80, with ids counting down by one, give
		// the handler a full list to rank.
		string info = "{\"data\": [{\"score\": 100,\"user\": {\"name\": \"Sam Carter\",\"id\": \"100000000000045\"}}, {\"score\": 95,\"user\": {\"name\": \"Lee Morgan\",\"id\": \"100000000000044\"}}, {\"score\": 92,\"user\": {\"name\": \"Kim Harper\",\"id\": \"100000000000043\"}}, {\"score\": 85,\"user\": {\"name\": \"Pat Quinn\",\"id\": \"100000000000042\"}}, {\"score\": 83,\"user\": {\"name\": \"Jo Turner\",\"id\": \"100000000000041\"}}, {\"score\": 81,\"user\": {\"name\": \"Max Fields\",\"id\": \"100000000000040\"}}, {\"score\": 80,\"user\": {\"name\": \"Ray Cole\",\"id\": \"100000000000039\"}}]}";
		GameSDKManager.s_instance.OnMessageFacebookGetScore(info);	
	}

	public static void TestFBGetNoneRankScoreSuccess() {		
		// An empty data array, rather than a missing field, is how the no-ranking case reaches the
		// same handler.
		string score = "{\"data\": []}";
		GameSDKManager.s_instance.OnMessageFacebookGetScore(score);
	}

	/// <summary>
	/// Maps a rank position to one canned profile: indexes 0 to 5 pick the ids of the first six
	/// entries in the ranking payload, and any other value, negatives included, falls through to
	/// the seventh id. For example, index 2 sends the profile whose id ends in 43, the third entry
	/// of that ranking.
	/// </summary>
	public static void TestFBGetRankUsrInfoSuccess(int index) {
		string rankUsrInfo = string.Empty;
		if (index == 0) {
			rankUsrInfo = "{\"id\": \"100000000000045\",\"name\": \"Sam Carter\",\"picture\": {\"data\": {\"url\": \"https://img.example/avatar/fb_player.jpg\"}}}";
		} else if (index == 1) {
			rankUsrInfo = "{\"id\": \"100000000000044\",\"name\": \"Sam Carter\",\"picture\": {\"data\": {\"url\": \"https://img.example/avatar/fb_player.jpg\"}}}";
		} else if (index == 2) {
			rankUsrInfo = "{\"id\": \"100000000000043\",\"name\": \"Sam Carter\",\"picture\": {\"data\": {\"url\": \"https://img.example/avatar/fb_player.jpg\"}}}";
		} else if (index == 3) {
			rankUsrInfo = "{\"id\": \"100000000000042\",\"name\": \"Sam Carter\",\"picture\": {\"data\": {\"url\": \"https://img.example/avatar/fb_player.jpg\"}}}";
		} else if (index == 4) {
			rankUsrInfo = "{\"id\": \"100000000000041\",\"name\": \"Sam Carter\",\"picture\": {\"data\": {\"url\": \"https://img.example/avatar/fb_player.jpg\"}}}";
		} else if (index == 5) {
			rankUsrInfo = "{\"id\": \"100000000000040\",\"name\": \"Sam Carter\",\"picture\": {\"data\": {\"url\": \"https://img.example/avatar/fb_player.jpg\"}}}";
		} else {
			rankUsrInfo = "{\"id\": \"100000000000039\",\"name\": \"Sam Carter\",\"picture\": {\"data\": {\"url\": \"https://img.example/avatar/fb_player.jpg\"}}}";
		}
		GameSDKManager.s_instance.OnMessageFacebookGetUserInfo(rankUsrInfo);
	}
	
	// ggp 登录后的回调消息
	public static void TestGGPLoginSuccess() {
		GameSDKManager.s_instance.OnMessageGoogleLogin("true");
	}

	public static void TestGGPLoginFailed() {
		GameSDKManager.s_instance.OnMessageGoogleLogin("fail");
	}

	public static void TestLoadGGPSelfLBSuccess() {
		// The Google Play self entry is a single data object, not an array, carrying headUri,
		// score, user and rank.
		string score = "{\"data\":{\"headUri\":\"http://img.example/avatar/gp_player3.jpg\",\"score\":11,\"user\":{\"id\":\"g10000000000000000003\",\"name\":\"Archery\"},\"rank\":9}}";
		GameSDKManager.s_instance.OnMessageLoadSelfGGPLB(score);
	}

	public static void TestUpdateGGPSelfLBSuccess() {
		string score = "{\"data\":{\"headUri\":\"http://img.example/avatar/gp_player1.png\",\"score\":11,\"user\":{\"id\":\"g10000000000000000001\",\"name\":\"TestPlayer10001\"},\"rank\":5}}";
		GameSDKManager.s_instance.OnMessageUpdateSelfGGPLB(score);
	}

	public static void TestSumbitScoreGGPSuccessSuccess() {
		GameSDKManager.s_instance.OnMessageGoogleLogin("true");
	}

	// player -玩家 rank 玩家排名 userid-对玩家的唯一编号 username-玩家名称
	public static void TestLoadGGPLBSuccess() {
		// Each entry carries its own rank field, 1 to 6 here, so ordering can come from the
		// payload rather than from array position.
		string score = "{\"data\":[{\"headUri\":\"http://img.example/avatar/gp_player1.png\",\"score\":100,\"user\":{\"id\":\"g10000000000000000001\",\"name\":\"Dana Brooks\"},\"rank\":1},{\"headUri\":\"http://img.example/avatar/gp_player1.png\",\"score\":95,\"user\":{\"id\":\"g10000000000000000002\",\"name\":\"TestPlayer10001\"},\"rank\":2},{\"headUri\":\"http://img.example/avatar/gp_player1.png\",\"score\":93,\"user\":{\"id\":\"g10000000000000000001\",\"name\":\"Chris Lane\"},\"rank\":3}, {\"headUri\":\"http://img.example/avatar/gp_player1.png\",\"score\":80,\"user\":{\"id\":\"g10000000000000000001\",\"name\":\"Robin Hale\"},\"rank\":4}, {\"headUri\":\"http://img.example/avatar/gp_player1.png\",\"score\":70,\"user\":{\"id\":\"g10000000000000000001\",\"name\":\"Taylor Reed\"},\"rank\":5}, {\"headUri\":\"http://img.example/avatar/gp_player1.png\",\"score\":66,\"user\":{\"id\":\"g10000000000000000001\",\"name\":\"Jamie Ford\"},\"rank\":6}]}";
		GameSDKManager.s_instance.OnMessageLoadGGPLB(score);
	}

	public static void TestLoadGGPLBNoneSuccess() {
		// 找不到到用户相关数据
		string score = "none";
		// The bare word none is not JSON, so a handler receiving it has to check for it before
		// parsing.
		GameSDKManager.s_instance.OnMessageLoadGGPLB(score);
	}

	public static void TestLoadGGPOneSuccess() {
		// 找到自己的排名信息，直接通过逻辑获取自己的排名数据
		string score = "{ \"data\":[{\"headUri\":\"http://img.example/avatar/gp_player2.png\",\"score\":77,\"user\":{\"id\":\"g10000000000000000001\",\"name\":\"TestPlay\"},\"rank\":1}]}";
		// The one-player lookup uses the array form with exactly one element.
		GameSDKManager.s_instance.OnMessageLoadGGPOnePlayer(score);
	}

	public static void TestLoadGGPOneNoneSuccess() {
		// 通过存储于服务端数据来加载玩家
		string score = string.Empty;
		GameSDKManager.s_instance.OnMessageLoadGGPLB(score);
	}

	// 观看视频广告
	public static void TestViewAdvSuccess() {
		// Reward results arrive as the strings 1 and 0, not as booleans.
		GameSDKManager.s_instance.OnMessageVideoReward("1");
	}

	public static void TestViewAdvFailed() {
		GameSDKManager.s_instance.OnMessageVideoReward("0"); // 未看完视频
	}

	public static void TestQueryContrySuccess() {
	}

	public static void TestCountryCodeSuccess() {
		GameSDKManager.s_instance.OnMessageQueryCountry("CN");
	}
}
