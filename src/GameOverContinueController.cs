/*
 * Runs the game-over screen. On enable it offers a revive button for a short countdown, but only
 * while attempts remain and a video can be shown; otherwise it shows the other buttons. Update
 * runs the countdown and, after 3 seconds, swaps to the other buttons and shows the login button
 * if no one is logged in. Revive plays a video, and only a finished one spends an attempt and
 * respawns through the game controller. Social login handling is subscribed in Start and removed
 * in OnDestroy; it fills up to three leaderboard entries.
 */
using System;
using System.Collections.Generic;
using ObreDor.Social;
using UnityEngine;
using UnityEngine.UI;


public class GameOverContinueController : MonoBehaviour {
    public float timeRevive;


    public Transform reviveButton;
    public Transform otherButtons;
    public Transform thisCanvas;
    public Transform LoginVK;
    public SocialPlayerScrollItem[] miniTop;

    public RoadCrossing.RCGGameController gameController;
    private float timer = 0;

    /// <summary>
    /// Revives left for this object's lifetime; each finished video takes one, and at zero OnEnable
    /// stops offering the revive button.
    /// </summary>
    private int attempts = 3;
    /// <summary>
    /// Gates the countdown in Update; it is cleared while a video plays or whenever no revive is
    /// offered.
    /// </summary>
    private bool timeSpend = true;
    void Start() {
        attempts = 3;

        SocialNetworkManager.CurrentSocial.LoggedIn += CurrentSocialOnLoggedIn;
    }

    void OnEnable() {
        if (attempts <= 0) {
            timeSpend = false;
            reviveButton.gameObject.SetActive(false);
            otherButtons.gameObject.SetActive(true);
            return;
        }
        else {
            timeSpend = true;
        }

        if ( ! VideoManager.CanShowVideo()) {
            reviveButton.gameObject.SetActive(false);
            otherButtons.gameObject.SetActive(true);

            // Stopping the countdown keeps Update from switching the buttons; they are already
            // switched here.
            timeSpend = false;
        }
        else {
            reviveButton.gameObject.SetActive(true);
            otherButtons.gameObject.SetActive(false);
        }

        // Each enable restarts the 3-second window from zero.
        timer = 0;

        // Login may already have happened before this enable, so the handler runs directly to
        // refresh the entries.
        if (SocialNetworkManager.CurrentSocial.IsLoggedIn) {
            CurrentSocialOnLoggedIn(SocialNetworkManager.CurrentSocial);
        }
    }

    private void CurrentSocialOnLoggedIn(ISocialNetwork socialNetwork)
    {
        if (this == null) {
            return;
        }

        LoginVK.gameObject.SetActive(false);

        // Both requests differ only in the final flag and both feed UpdateUsers, so whichever
        // answers last leaves its entries showing.
        InstancePool.Get<ServerLeaderboards>().GetFriendTops(res => {
            if (!res.HasError) {
                if (this != null) {
                    UpdateUsers(res.value);
                }
            }
        }, false);

        InstancePool.Get<ServerLeaderboards>().GetFriendTops(res => {
            if (!res.HasError) {
                if (this != null) {
                    UpdateUsers(res.value);
                }
            }
        }, true);
    }

    void OnDestroy() {
        SocialNetworkManager.CurrentSocial.LoggedIn -= CurrentSocialOnLoggedIn;
    }

    private void UpdateUsers(List<LeaderboardUser> list)
    {
        // Caps the entries at three: a list of 5 fills all three slots, while a list of 2 fills
        // two and leaves the third as it was.
        int count = Mathf.Min(3, list.Count);

        if (miniTop == null) {
            return;
        }

        for (int i = 0; i < count; i++) {
            miniTop[i].gameObject.SetActive(true);

            LeaderboardUser leaderboardUser = list[i];
            Texture icon = null;
            leaderboardUser.GetTexture(texture => {
                icon = texture;
            });
            miniTop[i].PlayerNameLabel.text = leaderboardUser.displayName;
            miniTop[i].ScoreLabel.text = leaderboardUser.maxResultTrack1.ToString();
            miniTop[i].playersIcon.texture = icon;
        }
    }

    void Update() {
        if (timeSpend) timer += Time.deltaTime;
        
        // Once past 3 seconds this swap repeats every frame; only OnEnable resets the timer.
        if (timer > 3) {
            reviveButton.gameObject.SetActive(false);
            otherButtons.gameObject.SetActive(true);

            if ( ! SocialNetworkManager.CurrentSocial.IsLoggedIn) {
                LoginVK.gameObject.SetActive(true);
            }
        }
    }

    public void Revive() {
        // Freezes the countdown so the revive button stays up while the video plays.
        timeSpend = false;

        VideoManager.ShowVideo(result => {
            if (result == UnityEngine.Advertisements.ShowResult.Finished) {
                attempts--;
                thisCanvas.gameObject.SetActive(false);
                gameController.gameCanvas.gameObject.SetActive(true);
                gameController.RespawnRevive();
            }
            else {
                // A skipped or failed video resumes the countdown from where it stopped, without
                // spending an attempt.
                timeSpend = true;
            }
        });
    }

}
