/*
 * Holds the label and image references for one leaderboard row.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialPlayerScrollItem : MonoBehaviour
{
    public Text placeLabel;
    public Text PlayerNameLabel;
    public Text ScoreLabel;
    public RawImage playersIcon;
}
