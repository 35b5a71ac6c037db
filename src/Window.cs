/*
 * Runs one window's life cycle. Init fixes the animation durations. Show raises the show start and
 * end events around the show duration. Hide waits an optional delay, raises the hide events around
 * the hide duration, then destroys the game object. Windows is told as soon as hiding starts, so
 * the window leaves its list before it is gone.
 */
using System;
using System.Collections;
using UnityEngine;

[ExecuteInEditMode]
public class Window : MonoBehaviourExt
{
    public UnityEngine.UI.GraphicRaycaster raycaster;
    public Canvas canvas;

    [Serializable]
    public class Settings
    {
        public enum Type
        {
            Manual, Timed
        }

		public Type type;
		public float time;
		public bool depthIsStatic;
        public bool hideOnNullEvent;
        public ObreDor.Tweener animationTweener;
        /// <summary>
        /// When true, opening this window turns off UI events on the window below it.
        /// </summary>
        public bool registerCameraEvents = true;
        public bool animate = true;
        public float showSpeed = 1.0f;
        public float hideSpeed = 1.0f;
    }

    public event Action<Window> OnShowStart;
    public event Action<Window> OnHideStart;
    public event Action<Window> OnShowEnd;
    public event Action<Window> OnHideEnd;
    public event Action<Window, object> OnManualEvent;

	float showTime, hideTime;

    ObreDor.WindowType windowType;

    bool inited;

    public Settings settings;
    public Transform root;

    public ObreDor.WindowType GetWindowType()
    {
        return windowType;
    }

    #region Interraction

    public void TurnOffUIEvents()
    {
        if(raycaster != null)
        {
            raycaster.enabled = false;
        }
    }

    public void TurnOnUIEvents()
    {
        if(raycaster != null)
        {
            raycaster.enabled = true;
        }
    }

    #endregion

    public void Init(ObreDor.WindowType windowType)
    {
        // Later calls are ignored, so the window type and durations stay as first set.
        if(inited) return;

        this.windowType = windowType;

        // With animate off both phases take zero seconds; for example, a showSpeed of 1.0 gives a
        // showTime of 0 instead of 1.
        showTime = settings.animate ? settings.showSpeed : 0;
        hideTime = settings.animate ? settings.hideSpeed : 0;

        inited = true;
    }

    public void Show()
    {
        Init(windowType);

        StartCoroutine(ShowInternal());
    }

    IEnumerator ShowInternal()
    {
        SystemExtensions.CallCallback(OnShowStart, this);
        yield return new WaitForSeconds(showTime);
        SystemExtensions.CallCallback(OnShowEnd, this);

        // Timed windows close themselves time seconds after the show finishes.
        if(settings.type == Settings.Type.Timed)
        {
            Hide(settings.time);
        }
    }

    public void Hide(float delay)
    {
        StartCoroutine(HideInternal(delay));
    }

    public void Hide()
    {
        StartCoroutine(HideInternal(0));
    }

    IEnumerator HideInternal(float delay = 0.0f)
    {
        // The window leaves the registry at once, before any delay, so it no longer counts as open
        // while it hides.
        ObreDor.Windows.OnWindowHideStart(this);
    
        if (delay < 0f) 
		{
			delay = 0f;
		}

		if (delay > 0f) 
		{
			yield return StartCoroutine(WaitForSecondsFixed(delay));
		}

		SystemExtensions.CallCallback(OnHideStart, this);
		yield return new WaitForSeconds(hideTime);
		SystemExtensions.CallCallback(OnHideEnd, this);

		Destroy(gameObject);
    }

    public void SendEvent(object obj)
    {
        SystemExtensions.CallCallback(OnManualEvent, this, obj);
    }
}
