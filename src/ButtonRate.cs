/*
 * Forwards a click on the attached object to RateMeController.OpenURL.
 */
using UnityEngine;

public class ButtonRate : MonoBehaviour {

    void OnClick () {
        RateMeController.OpenURL();
    }
}
