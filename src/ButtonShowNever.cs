/*
 * Writes 1 under the configurable PlayerPrefs key whenever the attached object is clicked.
 */
using UnityEngine;

public class ButtonShowNever : MonoBehaviour {

    public string prefsKey = "loginToGP";

	void OnClick () {
        PlayerPrefs.SetInt(prefsKey, 1);
	}
}
