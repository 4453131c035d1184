/*
 * Connects the menus to the Facebook SDK. After initialisation or a login attempt, DealWithFBMenus
 * shows the logged-in or logged-out dialog and, when logged in, requests the first name and a
 * 128-pixel profile picture. The name is stored in the profile and starts the FacebookLoginPopup
 * countdown. The picture fills both the dialog image and the main-menu avatar. Sharing and invites
 * open SDK dialogs and start a login first when needed, and game time pauses while the SDK hides
 * the game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class FBScript : MonoBehaviour
{
    public GameObject DialogLoggedIn;
    public GameObject DialogLoggedOut;
    public GameObject DialogUsername;
    public GameObject DialogProfilePic;
    public GameObject PlayerMainMenuProfilePic;

    void Awake()
    {
       // Init is asynchronous: SetInit runs once the SDK is ready, and OnHideUnity runs whenever
       // the SDK covers or uncovers the game.
       FB.Init(SetInit, OnHideUnity);
    }

    void SetInit()
    {

        if (FB.IsLoggedIn)
        {
            Debug.Log("FB is logged in");
        }
        else
        {
            Debug.Log("FB is not logged in");
        }
        DealWithFBMenus(FB.IsLoggedIn);
    }

    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Setting timeScale to 0 stops time-scaled gameplay while the game is hidden; 1
            // resumes it.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }


    public void FBlogin()
    {
        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        // Only the public_profile read permission is requested, and the outcome arrives in
        // AuthCallBack.
        FB.LogInWithReadPermissions(permissions, AuthCallBack);
    }

    void AuthCallBack(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                Debug.Log("FB is logged in");
            }
            else
            {
                Debug.Log("FB is not logged in");
            }
            DealWithFBMenus(FB.IsLoggedIn);
        }
    }

    /// <summary>
    /// The two Graph requests run independently, so their callbacks may arrive in either order.
    /// </summary>
    void DealWithFBMenus(bool isLoggedIn)
    {
        if (isLoggedIn)
        {
            DialogLoggedIn.SetActive(true);
            DialogLoggedOut.SetActive(false);

            FB.API("/me?fields=first_name", HttpMethod.GET, DisplayUsername);
            FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, DisplayProfilePic);
        }
        else
        {
            DialogLoggedIn.SetActive(false);
            DialogLoggedOut.SetActive(true);
        }
    }

    void DisplayUsername(IResult result)
    {
        Text UserName = DialogUsername.GetComponent<Text>();

        if (result.Error == null)
        {
            // The first name overwrites the stored profile name, and setting the static flag
            // starts the FacebookLoginPopup countdown.
            Persistence.currentProfiles.user.name = (string)result.ResultDictionary["first_name"];
            UserName.text = Persistence.currentProfiles.user.name;

            FacebookLoginPopup.popupTimerStart = true;
        }
        else
        {
            Debug.Log(result.Error);
            // A failed name lookup logs the user out and falls back to the logged-out dialog.
            FB.LogOut();
            DealWithFBMenus(false);
        }
    }

    void DisplayProfilePic(IGraphResult result)
    {
        if (result.Texture != null)
        {
            Image ProfilePic = DialogProfilePic.GetComponent<Image>();

            // The 128×128 rect matches the picture size requested in DealWithFBMenus, and the
            // default Vector2 puts the pivot at the bottom-left corner; each Image gets its own
            // sprite from the same texture.
            ProfilePic.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
            Image MainMenuProfile = PlayerMainMenuProfilePic.GetComponent<Image>();
            MainMenuProfile.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());

            MainMenuProfile.enabled = true;
        }
    }

    public void ShareWithFriends()
    {

        string title = "WarBot";
        string description = "Check out this game";

        if (FB.IsLoggedIn)
        {
            FB.ShareLink(
        contentURL: new System.Uri("https://play.google.com/store/apps/details?id=com.ZalroBex.WarBot"),
        contentTitle: title,
        contentDescription: description,
        photoURL: new System.Uri("https://media.example/robot_face.jpg"),
        callback: null);
        }
        else
        {
            // FBlogin returns before login completes, so the share dialog below opens without
            // waiting for AuthCallBack.
            FBlogin();

            FB.ShareLink(
        contentURL: new System.Uri("https://play.google.com/store/apps/details?id=com.ZalroBex.WarBot"),
        contentTitle: title,
        contentDescription: description,
        photoURL: new System.Uri("https://media.example/robot_face.jpg"),
        callback: null);
            Debug.Log("FB is not logged in");
        }
    }

    public void InviteFriends()
    {
        string title = "Invite your friends to join you";
        if (FB.IsLoggedIn)
        {
            // Only the message and title are supplied; the other arguments are null or empty and
            // no callback is given.
            FB.AppRequest(
            "This game is great, join me",
            null,
            null,
            null,
            null,
            string.Empty,
            title,
            null
            );
        }
        else
        {
            FBlogin();

            FB.AppRequest(
"This game is great, join me",
null,
null,
null,
null,
string.Empty,
title,
null
);
            Debug.Log("FB is not logged in");
        }
    }
    private void FeedCallback()
    {

    }
}
