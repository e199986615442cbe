using UnityEngine;

/// <summary>
/// Sign-up with Facebook and friend invitations; status tells the last result.
/// </summary>
public class FacebookManager : MonoBehaviour
{
	public static FacebookManager facebookManager;
	public string status = "Ready";

	void Awake()
	{
		facebookManager = this;
		FB.Init(OnInitComplete);
	}

	void OnInitComplete()
	{
		status = "FB.Init completed";
	}

	public void CallFBLogin()
	{
		FB.Login("email", LoginCallback);
	}

	void LoginCallback(FBResult result)
	{
		if (result.Error != null)
			status = "Error Response: " + result.Error;
		else if (!FB.IsLoggedIn)
			status = "Login cancelled by Player";
		else
		{
			status = "Login was successful!";
			FB.API("/me", Facebook.HttpMethod.GET, MeCallback);
		}
	}

	// The data storage signs the user up, or in, from the answer's json.
	void MeCallback(FBResult result)
	{
		if (result.Error != null)
		{
			status = "Error Response: " + result.Error;
			return;
		}
		DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.FacebookSignUp(result.Text));
	}

	public void CallAppRequestAsFriendSelector()
	{
		FB.AppRequest("Come and play with me", "Invite friends", AppRequestCallback);
	}

	void AppRequestCallback(FBResult result)
	{
		if (result.Error != null)
			status = "Error Response: " + result.Error;
		else
			status = "Success Response: " + result.Text;
	}
}
