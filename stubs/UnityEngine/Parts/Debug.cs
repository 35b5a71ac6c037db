// Part of the plain stand-in for the game engine: logging, device info, and gizmos drawn as log lines.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    /// <summary>
    /// Log sends each message to the console and to EngineHost.Log. LogError logs plainly, unlike
    /// Unity's error entry, and Gizmos calls log the shape, transformed point, extent and color
    /// instead of drawing anything.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Console.WriteLine(line);
            EngineHost.Log.Add(line);
        }

        public static void LogError(object message)
        {
            Log(message);
        }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

        public static string deviceModel { get { return Environment.MachineName; } }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
            Draw("DrawCube", center, size);
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
            Draw("DrawWireCube", center, size);
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
            Draw("DrawSphere", center, radius);
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Draw("DrawLine", from, matrix.MultiplyPoint3x4(to));
        }

        static void Draw(string shape, Vector3 at, object extent)
        {
            Debug.Log("Gizmos." + shape + " " + matrix.MultiplyPoint3x4(at) + " " + extent + " " + color);
        }
    }
}
