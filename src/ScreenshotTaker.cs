using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screenshot taker
/// </summary>
public class ScreenshotTaker : MonoBehaviour {}
