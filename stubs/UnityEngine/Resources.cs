// Stand-in for the Unity engine: Resources.Load from the Resources folder on disk, and the assets it gives (TextAsset, Sprite, AudioSource).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly HashSet<string> notText = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".meta", ".png"
        };

        public static string rootPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>
        /// A TextAsset from rootPath/path.* (any file that is not an image) or a Sprite
        /// from rootPath/path.png; null where there is none.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (path == null || type == null)
            {
                return null;
            }
            string full = Path.Combine(rootPath, path.Replace('\\', '/'));
            string directory = Path.GetDirectoryName(full);
            string fileName = Path.GetFileName(full);
            if (!Directory.Exists(directory))
            {
                return null;
            }
            List<string> files = new List<string>(Directory.GetFiles(directory));
            files.Sort(StringComparer.Ordinal);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string file in files)
                {
                    if (Path.GetFileNameWithoutExtension(file) == fileName && !notText.Contains(Path.GetExtension(file)))
                    {
                        TextAsset textAsset = new TextAsset();
                        textAsset.name = fileName;
                        textAsset.text = File.ReadAllText(file);
                        return textAsset;
                    }
                }
            }
            if (type.IsAssignableFrom(typeof(Sprite)))
            {
                foreach (string file in files)
                {
                    if (Path.GetFileName(file) == fileName + ".png")
                    {
                        Sprite sprite = new Sprite();
                        sprite.name = fileName;
                        return sprite;
                    }
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// There is no sound device: Play does nothing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void Play()
        {
        }
    }
}
