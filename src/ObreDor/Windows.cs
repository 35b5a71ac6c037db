/*
 * Tracks every opened window in a static list, gives each one a rising canvas sorting order, and
 * lets only the topmost window take UI input. Show loads a prefab from Resources, adds it to the
 * list and hooks its destroy event. OnWindowCreate then sets its depth and disables the previous
 * window's raycaster. Hiding removes a window from the list, and when it is destroyed the depth
 * counter drops and the new last window gets input back.
 */
namespace ObreDor
{
    using System;
    using UnityEngine;
    using System.Collections.Generic;

    [ExecuteInEditMode]
	public class Windows : MonoBehaviourExt
	{
		#region Public API

        public string[] typesStrings;

        #endregion

		public static Windows instance;

        #region Window atruibute

        /// <summary>
        /// Sorting orders go up by depthStep from here. With 20 and 1, the first window gets 21 and
        /// the second gets 22. Each destroyed window without a static depth lowers the counter by one
        /// step.
        /// </summary>
        private int currentDepth = 20;

        private int depthStep = 1;

		private static readonly List<Window> windows = new List<Window>();

        #endregion

        public void Awake()
		{
			// Only the first Windows component becomes the static instance and later ones are
			// ignored. The static helpers that read depth or prefab paths need it set.
			if(instance != null) return;
			instance = this;
		}

		static int GetNextDepth()
		{
			instance.currentDepth += instance.depthStep;
			return instance.currentDepth;
		}

		public static int GetCountCreated()
		{
			return windows.Count;
		}

		public static Window GetWindow(int index)
		{
			// Out-of-range indices, negative ones included, return null instead of throwing.
			if(index < 0 || windows.Count <= index) return null;
			return windows[index];
		}

        public static Window GetLastWindow()
        {
            var count = GetCountCreated();
            if (count == 0) return null;
            return windows[count - 1];
        }

		public static float GetDepthStep()
		{
			return instance.depthStep;
		}

		#region Callbacks

        public static void OnWindowHideStart(Window window)
        {
            windows.Remove(window);
        }

		public static void OnWindowDestroy(MonoBehaviourExt obj)
		{
			var win = obj as Window;
			if(win == null) return;

			// Static-depth windows never advanced the counter in OnWindowCreate, so they must not
			// lower it here either.
			if(!win.settings.depthIsStatic) instance.currentDepth -= instance.depthStep;
			win.OnDestroyEvent -= OnWindowDestroy;

            var countWindows = windows.Count;
			if(countWindows == 0)
			{
				OnAllWindowsClosed();
			}
			else
			{
                var window = windows[countWindows - 1];
                window.TurnOnUIEvents();
			}
		}

		public static void OnWindowCreate(Window window)
		{
			if(!window.settings.depthIsStatic)
			{
				window.canvas.sortingOrder = GetNextDepth();
			}

            window.transform.position = Vector3.zero;

            var count = windows.Count;

            Window prevWindow = null;
            // CreateInstance has already added the new window, so the previous one sits at count -
            // 2. With only one window there is no previous one.
            if(count > 1)
            {
                prevWindow = windows[count - 2];
            }

			if(prevWindow != null && window.settings.registerCameraEvents)
			{
				prevWindow.TurnOffUIEvents();                
			}
		}

		public static void OnAllWindowsClosed()
		{
		}

		#endregion

		#region Public static functions

		public static Window Show(WindowType windowType)
		{
			var window = CreateInstance(windowType);
			DontDestroyOnLoad(window);
			OnWindowCreate(window);
			window.Init(windowType);
			window.Show();
			return window;
		}

        #endregion

        #region Private static function

        static Window Instantiate_INTERNAL(WindowType windowType)
		{
			// The enum's integer value indexes typesStrings, which holds Resources paths, so the
			// array order must match WindowType.
			return Instantiate(Resources.Load<Window>(instance.typesStrings[(int)windowType]));
		}

		static Window CreateInstance(WindowType windowType)
		{
			var win = Instantiate_INTERNAL(windowType);
			win.OnDestroyEvent += OnWindowDestroy;
            windows.Add(win);
			return win;
		}

        #endregion
	}
}
