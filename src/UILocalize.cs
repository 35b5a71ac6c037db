/*
 * Sets the sibling Text to the localized string for key on Start and each later enable, first
 * adopting the Text's own text as key when none is set.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UILocalize : MonoBehaviour
{
	public string key;
	bool mStarted = false;

	public string value { set { if (!string.IsNullOrEmpty(value)) { var loc = GetComponent<Text>(); if (loc != null) loc.text = value; } } }

	void OnEnable() { if (mStarted) OnLocalize(); }
	
	void Start()
	{
		mStarted = true;
		OnLocalize();
	}

	void OnLocalize ()
	{
        if (string.IsNullOrEmpty(key))
        {
            var lbl = GetComponent<Text>();
            if (lbl != null) key = lbl.text;
        }
        if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
	}
}
