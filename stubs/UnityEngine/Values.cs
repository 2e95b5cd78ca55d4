// Stand-in for Unity's values and static services: vectors, Color, Mathf, Random, Time, Input,
// PlayerPrefs, Debug and Application, as far as Digit Drop's scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Mimics Unity's value types and static services just far enough for the game's scripts to run
    /// without the engine.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2(0f, 0f);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        // t is clamped to 0..1, as Unity does
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class ColorUtility
    {
        // "#RRGGBB" or "#RRGGBBAA"
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 1f);
            var hex = htmlString.TrimStart('#');
            // Only six or eight hex digits parse here; Unity also takes three- or four-digit forms
            // and color names such as red.
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex.Length == 6 ? hex + "FF" : hex, NumberStyles.HexNumber, null, out var v))
                return false;
            color = new Color((v >> 24) / 255f, ((v >> 16) & 255) / 255f, ((v >> 8) & 255) / 255f, (v & 255) / 255f);
            return true;
        }
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        static int _seed;

        // One seed gives one sequence
        public static int seed
        {
            get { return _seed; }
            set
            {
                _seed = value;
                generator = new System.Random(value);
            }
        }

        // max is left out; min when max <= min
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
        /// <summary>
        /// Max is never reached here, unlike Unity, whose float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second per frame, unlike Unity, which measures each frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public enum KeyCode { C, Space }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum PlayMode { StopSameLayer, StopAll }
    public struct LayerMask { }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches => Engine.touches;

        // Unity turns touches into the mouse: the button is up in the frame after the last touch ends
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    // Ints by key, in memory; in a file when the player names one, written at each change
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        internal static string file;

        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    // The console is standard error
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Engine.Error(exception.ToString());
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
    }
}
