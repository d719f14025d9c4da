/*
 * Shares a game invitation through ShareSDK and reports how shares, sign-ins and user-info
 * requests turned out. Init must run first: it takes the ShareSDK component on the same object,
 * subscribes the three result handlers and copies the bundled share image to a file, because the
 * share content refers to an image path. Sharing picks its text, title and target platform from
 * the system language. Signing in to WeChat chains a user-info request, whose result is shown in
 * message.
 */
using System;
using System.Collections;
using Zalvora.Common;
using cn.sharesdk.unity3d;
using UnityEngine.UI;
using UnityEngine;
using System.IO;

[TMonoSingleton("[Tools]/ShareSDKHelper")]
public class ShareSDKHelper : TMonoSingleton<ShareSDKHelper>
{
    ShareSDK shareSdk;
    public Text message;
    
    public void Init()
    {
        shareSdk = GetComponent<ShareSDK>();
        // Subscribing with += means a second Init call makes each handler run twice per result.
        shareSdk.shareHandler += ShareResultHandler;
        shareSdk.authHandler += AuthResultHandler;
        shareSdk.showUserHandler += GetUserInfoResultHandler;
		String destPath = Application.persistentDataPath  + "/share.png";
		 // The image is written only once, and an existing file is kept, so a changed resource
		 // does not reach the shared file.
		 if (!File.Exists (destPath)) 
		{
			Texture2D tex = Resources.Load("share")  as Texture2D;
			File.WriteAllBytes(destPath, tex.EncodeToPNG());
		}
        
    }

    //分享文本、图片
    public void ShareToFriend()
    {
        ShareContent content = new ShareContent();
		// Both Chinese and ChineseSimplified get the Chinese wording, and every other language
		// gets English.
		if (Application.systemLanguage == SystemLanguage.Chinese ||Application.systemLanguage == SystemLanguage.ChineseSimplified) 
		{
			content.SetText("快来和我一起玩这个游戏吧！看谁跳得更快更高更远哦！");
			content.SetTitle("jump");
			Log.i("system lan is chinese!!!");
		}
		else
		{
			content.SetText("Come and play this game with me!Who can jump faster or farther!");
			content.SetTitle("jump");
			Log.i("system lan is english!!!");
		}
        content.SetImagePath(Application.persistentDataPath + "/share.png");
        content.SetUrl("https://play.google.com/store/apps/details?id=com.zalvora.game.jump");
        content.SetShareType(4);
		// Uses the same language test as above, so Chinese text always goes to WeChat Moments and
		// English text to Facebook.
		if (Application.systemLanguage ==SystemLanguage.Chinese||Application.systemLanguage == SystemLanguage.ChineseSimplified )
		{
			shareSdk.ShowShareContentEditor(PlatformType.WeChatMoments, content);    
		}
		else
		{
			shareSdk.ShowShareContentEditor(PlatformType.Facebook, content); 
		}
             
    }
    

    //分享文本、图片链接
    public void ShareToFriendMoments()
    {
        ShareContent content = new ShareContent();
		    content.SetText("快来和我一起玩这个游戏吧！");
			content.SetImageUrl("https://f1.webshare.mob.com/code/demo/img/4.jpg");
			content.SetTitle("标题title");
			content.SetShareType(4);


	        shareSdk.ShowShareContentEditor(PlatformType.WeChatMoments, content);


    }


    //分享结果回掉函数  
	void ShareResultHandler (int reqID, ResponseState state, PlatformType type, Hashtable result)
	{  
		if (state == ResponseState.Success) 
		{
			Log.i("share result :" + MiniJSON.jsonEncode (result));
		} 
		else if (state == ResponseState.Fail) 
		{
			// On failure the result table carries error_code and error_msg, which are logged.
			Log.e("fail! error code = " + result ["error_code"] + "; error msg = " + result ["error_msg"]);
		} 
		else if (state == ResponseState.Cancel) 
		{
			Log.i("cancel !");
		}
	}


    //授权
    public void OnAuthClick()
    {
        shareSdk.Authorize(PlatformType.WeChat);
    }

    //授权结果回掉函数
	void AuthResultHandler (int reqID, ResponseState state, PlatformType type, Hashtable result)
	{  
		if (state == ResponseState.Success) 
		{
			Log.i("authorize success !");
			
			// Success chains a user-info request for the same platform, and its answer arrives in
			// GetUserInfoResultHandler.
			shareSdk.GetUserInfo(type);   

		} 
		else if (state == ResponseState.Fail) 
		{
			Log.e("fail! error code = " + result ["error_code"] + "; error msg = " + result ["error_msg"]);
		} 
		else if (state == ResponseState.Cancel) 
		{
			Log.i("cancel !");
		}
    }



	void GetUserInfoResultHandler (int reqID, ResponseState state, PlatformType type, Hashtable result)
	{  
		if (state == ResponseState.Success) 
		{
			// Only a QQ profile is displayed; a success from any other platform leaves message
			// unchanged.
			if (type == PlatformType.QQ) 
			{
				message.text = MiniJSON.jsonEncode(result);
			}
		} 
		else if (state == ResponseState.Fail) 
		{
			message.text = "fail! error code = " + result ["error_code"] + "; error msg = " + result ["error_msg"];

		} 
		else if (state == ResponseState.Cancel) 
		{
			message.text = "cancel !";

		}
    }

}
